using TelmeRo;
using System;
using System.Collections.Generic;
using System.Windows;

namespace VelvoVo.Classes
{
    /// <summary>
    /// Klasa wspierająca pobieranie komunikatów dla odpowiedniego języka
    /// </summary>
    public class LanguageService
    {
        /// <summary>
        /// FindResource throws if the key is missing, and the "as" cast gives null if the resource
        /// is not a string, so the overloads below then fail on Replace.
        /// </summary>
        public static string GetString(string key)
        {
            return Application.Current.FindResource(key) as string;
        }

        /// <summary>
        /// Pobiera wartość danego klucza dla obecnego języka, fraza zawiera AAA które zastępuje parametrem
        /// </summary>
        public static string GetString(string key, string putString1)
        {
            // Every occurrence of AAA is replaced. For example, "Delete AAA?" with "gate" gives
            // "Delete gate?".
            return GetString(key).Replace("AAA", putString1);
        }

        /// <summary>
        /// Pobiera wartość danego klucza dla obecnego języka, fraza zawiera AAA i BBB zastępowane przez przekazane stringi
        /// </summary>
        public static string GetString(string key, string putString1, string putString2)
        {
            return GetString(key).Replace("AAA", putString1).Replace("BBB", putString2);
        }

        /// <summary>
        /// Zwraca wszystkie wartości klucze (dla tłumaczenia)
        /// </summary>
        public static Dictionary<string, string> GetAllForCurrent()
        {
            Dictionary<string, string> rezultat = new Dictionary<string, string>();

            // This returns an empty result instead of throwing when there is no application or
            // resource set, so it is usable outside a running WPF app.
            if (Application.Current == null || Application.Current.Resources == null || Application.Current.Resources.MergedDictionaries == null) return rezultat;

            foreach (ResourceDictionary item in Application.Current.Resources.MergedDictionaries)
            {
                // A dictionary is chosen by a source ending in "/<language>.xaml", compared
                // case-insensitively. A merged dictionary without a Source throws here.
                if (item.Source.ToString().ToLower().EndsWith("/" + ApplicationSettings.jezyk.ToString().ToLower() + ".xaml"))
                {
                    // The Keys property is read by reflection and cast to object[]; if it yields
                    // another collection type, keys becomes null and the loop throws.
                    var keys = typeof(ResourceDictionary).GetProperty("Keys").GetValue(item, null) as object[];

                    for (int i = 0; i < keys.Length; i++)
                    {
                        // Add throws on a key that appears twice across the matching dictionaries.
                        rezultat.Add(keys[i].ToString(), GetString(keys[i].ToString()));
                    }
                }
            }

            return rezultat;
        }
    }
}
