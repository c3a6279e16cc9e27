/*
 * Adds a case-insensitive membership test to string lists by comparing the lowercased form of each
 * entry with the lowercased search text.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRo.SystemExtension
{
    public static class ListExtension
    {
        public static bool ContainsIgnoreCase(this List<string> lista, string text)
        {
            // An empty list returns false without touching text.
            if (lista.Count == 0) { return false; }

            // A null text, or a null entry that gets reached, throws NullReferenceException.
            if (lista.Where(r => r.ToLower().Equals(text.ToLower())).Any())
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
