/*
 * Escapes text for XML output and tests a string for characters that are not allowed in file
 * names.
 */
using System;
using System.Text;

namespace QBTools.util
{
    class XmlFormat
    {
        public static string FormatForOutput(string str)
        {
            StringBuilder str_edit = new StringBuilder(str);
            // The ampersand is replaced first; done later, it would turn the &lt; just made into
            // &amp;lt;.
            str_edit.Replace("&", "&amp;");
            str_edit.Replace(">", "&gt;");
            str_edit.Replace("<", "&lt;");
            str_edit.Replace("\"", "&quot;");
            str_edit.Replace("'", "&apos;");
            return str_edit.ToString();
        }

        /// <summary>
        /// Returns true on the first listed character found, and false for an empty string.
        /// </summary>
        public static bool InvalidFile(string str)
        {
            char[] invalidPathChars = { '\\', '/', ':', '?', '*', '<', '>', '\"', '|', };
            char[] chars = str.ToCharArray();
            foreach (char c in chars)
            {
                foreach (char invalidPathChar in invalidPathChars)
                {
                    if (c == invalidPathChar) return true;
                }
            }
            return false;
        }
    }
}
