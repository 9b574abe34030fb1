using System;
using System.Globalization;

namespace QBTools.util
{
    class MoneyFormat
    {
        /// <summary>
        /// Currency formatting without the currency symbol, so a negative amount keeps its sign.
        /// Example: $12.50 becomes 12.50 and ($12.50) becomes (12.50).
        /// </summary>
        public static string format(float amount)
        {
            NumberFormatInfo noSymbol = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
            noSymbol.CurrencySymbol = "";
            return String.Format(noSymbol, "{0:C}", amount);
        }

    }
}
