/*
 * Stores a value under a key, or appends it after a comma to the value already there. Putting "1"
 * and then "2" under one key leaves "1,2".
 */
using System.Collections.Generic;

namespace TelmeRo.Extensions.Dictionary
{
    public static class DictionaryExtensions
    {
        public static void AddOrUpdate(this IDictionary<string, string> dictionary, string key, string value)
        {
            if (dictionary.TryGetValue(key, out var currentValue))
                dictionary[key] = currentValue + "," + value;
            else if (!dictionary.ContainsKey(key))
                dictionary[key] = value;
        }
    }
}
