/*
 * Gives the decimal separator of the current thread's culture and parses a double with several
 * fallbacks, so that both comma and dot decimals are accepted whatever the culture is.
 */
using System;
using System.Threading;
using System.Globalization;

namespace TelmeRo.SystemMethods
{
    public class NumberMethods
    {
        public static string GetNumberDecimalSeparator()
        {
            return Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }
        public static bool GetDouble(string input, out double d)
        {
            if (double.TryParse(input, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
            {
                return true;
            }
            else if (double.TryParse(input.Replace(",", ".").Replace(" ", "").Replace('\u00a0'.ToString(), string.Empty), NumberStyles.Float, CultureInfo.CurrentCulture, out d))
            {
                return true;
            }
            else if (double.TryParse(input.Replace(".", ",").Replace(" ", "").Replace('\u00a0'.ToString(), string.Empty), NumberStyles.Float, CultureInfo.CurrentCulture, out d))
            {
                return true;
            }
            else if (double.TryParse(input, out d))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
