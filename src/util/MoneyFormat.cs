using System;

namespace QBTools.util
{
    class MoneyFormat
    {
        /// <summary>
        /// Currency formatting with the first character dropped, which assumes a one-character
        /// currency symbol at the start. Example: $12.50 becomes 12.50.
        /// </summary>
        public static string format(float str)
        {
            return String.Format("{0:C}", str).Substring(1);
        }

    }
}
