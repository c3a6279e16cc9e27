using System.Collections.Generic;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Extensions
{
    public static class StringCopyExtensions
    {
        /// <summary>
        /// Kopia tekstu (null dla null).
        /// </summary>
        public static string Copy(this string value)
        {
            return value == null ? null : new string(value.ToCharArray());
        }
    }
}

namespace TelmeRo.WlasciwosciClasses
{
    public static class ListaWlasciwosciExtensions
    {
        /// <summary>
        /// Nowa lista z kopiami właściwości, więc zmiany w kopii nie dotykają oryginału.
        /// </summary>
        public static List<Wlasciwosc> Copy(this List<Wlasciwosc> lista)
        {
            List<Wlasciwosc> wlasciwosci = new List<Wlasciwosc>();
            foreach (var el in lista)
            {
                wlasciwosci.Add(el.Copy());
            }
            return wlasciwosci;
        }
    }
}
