/*
 * Splits an "id description" string at its first space. getItemId keeps the part before the space,
 * and removeItemId keeps the trimmed part after it. A string with no space comes back unchanged
 * from both, and null input throws.
 */
using QBTools.db;
using System;

namespace QBTools.constants
{
    class QBUtil
    {

        public static string removeItemId(string itemIdAndDescription)
        {
            int index = itemIdAndDescription.IndexOf(" ");
            if (index < 0)
            {
                return itemIdAndDescription;
            }
            return itemIdAndDescription.Substring(index).Trim();
        }

        public static string getItemId(string itemIdAndDescription)
        {
            int index = itemIdAndDescription.IndexOf(" ");
            if (index < 0)
            {
                return itemIdAndDescription;
            }
            return itemIdAndDescription.Substring(0, index).Trim();
        }
    }
}
