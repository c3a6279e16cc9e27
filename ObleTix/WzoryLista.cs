/*
 * Tells whether a pattern name is vertical using static lists of lowercase names. The lists hold
 * both spaced and joined spellings, such as "rubin 1" and "rubin1".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleTix
{
    public class WzoryLista
    {
        public static List<string> ListaWzoryPionowe = new List<string>()
        { "agat", "ametyst", "jantar", "jaspis", "onyks", "opal", "rubin1", "rubin2", "szafir3", "rubin 1", "rubin 2", "szafir 3", "szmaragd", "kwarc", "system uniwersalny", "sodalitmd1", "sodalitmd3", "sodalitmd4", "sodalitmd7", "sodalitmd8" };

        public static List<string> ListaWzoryPoziome = new List<string>()
        { "malachit 100/p-20","malachit 80/p-40","malachit 60/p-40","malachit 120/p-20","malachit100","malachit80","malachit60","malachit120"
            ,"trawertyn","trawertynmx","trawertynmxplus","trawertynplus","trawertyn mx", "trawertyn mx plus", "trawertyn plus","turkus","beryl","mof1f","mof2f",
            "mof1g", "mof2g","berylal","malachital100","malachital140","trawertynal200","trawertynal400"};

        /// <summary>
        /// Starts empty. Names added to it later are reported as not vertical.
        /// </summary>
        public static List<string> ListaWzorowModulowe = new List<string>();

        /// <summary>
        /// Lowercases first, so "Agat" matches "agat". The vertical list wins. Modular names,
        /// horizontal names, "panele" or an empty string give false, and an unknown name throws
        /// NotImplementedException. Null throws earlier, from ToLower.
        /// </summary>
        public static bool czyWzorPionowy(string wzor)
        {
            wzor = wzor.ToLower();

            if (ListaWzoryPionowe.Contains(wzor)) return true;
            else if (ListaWzorowModulowe.Contains(wzor)) return false;
            else if (ListaWzoryPoziome.Contains(wzor)) return false;
            else if (wzor == "panele") return false;
            else if (string.IsNullOrEmpty(wzor)) return false;
            else throw new NotImplementedException("Nie znaleziono wzoru " + wzor + " w klasie WzoryLista");
        }
    }
}
