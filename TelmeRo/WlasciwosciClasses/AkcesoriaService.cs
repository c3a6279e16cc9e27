/*
 * Keeps one static list of accessories that the whole application shares. FillAkcesoriaFromDB
 * loads the list from the CenyAkcesoriaDodatkowe table, UpdateWarstwaJezykowa fills in translated
 * names, and UpdateCeny recomputes the converted prices. A refill builds a new list, so the two
 * update methods must be called again after it.
 */
using System.Collections.Generic;
using System.Data;
using TelmeRo.DBService;
using TelmeRo.Extensions.Double;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.ElementyInne;

namespace TelmeRo.WlasciwosciClasses
{
    public class AkcesoriaService
    {
        public static List<Akcesorium> ListaAkcesoriow = new List<Akcesorium>();

        public static void FillAkcesoriaFromDB()
        {
            // Building a new list, rather than clearing the old one, drops any names and prices
            // set on the earlier items.
            ListaAkcesoriow = new List<Akcesorium>();
            using (var conn = new SQLLiteServiceCennik(true))
            {
                DataTable dt = conn.GetDataTableQuery("select nazwa_excel, NazwaAplikacyjna, IdWarstwyJezykowej, Jednostka, Cena from CenyAkcesoriaDodatkowe");
                foreach (DataRow row in dt.Rows)
                {
                    ListaAkcesoriow.Add(new Akcesorium(row));
                }
            }
        }

        public static void UpdateWarstwaJezykowa(Dictionary<string, string> slownik)
        {
            foreach (var akcnaleznosc in ListaAkcesoriow)
            {
                // Items with no id, or with an id missing from the dictionary, keep their previous
                // translated name.
                if (!string.IsNullOrEmpty(akcnaleznosc.IdWarstwyJezykowej) && slownik.ContainsKey(akcnaleznosc.IdWarstwyJezykowej))
                {
                    akcnaleznosc.NazwaWarstwaJezykowa = slownik[akcnaleznosc.IdWarstwyJezykowej];
                }
            }
        }

        public static void UpdateCeny(WalutaAplikacji waluta, decimal kursWalutowy, bool CzyCenyJakoBrutto)
        {
            var cena = new Cena(waluta, kursWalutowy);

            ListaAkcesoriow.ForEach(r => r.CenaPoKursie = cena.GetCenaPoKursie(r.Cena));
            ListaAkcesoriow.ForEach(r => r.CenaRazemPoKursie = cena.GetCenaPoKursie(r.CenaRazem));
            // In the gross case the net values set just above are overwritten with VAT added. The
            // VAT rate is read from ProjektService.projekt, which must be loaded before this
            // method is called.
            if (CzyCenyJakoBrutto)
            {
                ListaAkcesoriow.ForEach(r => r.CenaPoKursie = cena.GetCenaPoKursie(r.Cena).WithVat(ProjektService.projekt.pricesGlobal.vat));
                ListaAkcesoriow.ForEach(r => r.CenaRazemPoKursie = cena.GetCenaPoKursie(r.CenaRazem).WithVat(ProjektService.projekt.pricesGlobal.vat));
            }
        }
    }
}
