/*
 * String helpers: one truncates to a maximum length, the other collapses runs of spaces into a
 * single space.
 */
using System;
using System.Linq;

namespace TelmeRo.Extensions.String
{
    public static class StringExtensions
    {

        public static string WithMaxLength(this string value, int maxLength)
        {
            if (value == null)
            {
                return null;
            }

            // Strings shorter than maxLength come back whole, and "abcdef" with 3 gives "abc"; a
            // negative maxLength makes Substring throw ArgumentOutOfRangeException.
            return value.Substring(0, Math.Min(value.Length, maxLength));
        }


        public static string UsunNadmiarowePrzerwy(this string value)
        {
            // Each pass halves runs of spaces, so four spaces become two and then one. Only the
            // space character is affected; tabs stay, and null input throws.
            while(value.Contains("  "))
            {
                value = value.Replace("  ", " ");
            }

            return value;
        }
    }
}
