/*
 * Keeps a project's list of extra accessories, serialized to XML as Akcesorium items. Dodaj stores
 * a copy of each incoming accessory with its quantity and total filled in, and merges it into a
 * matching entry's quantity instead of adding a duplicate row. SetNowaIlosc and Usun then change
 * or drop stored entries. UpdateCeny refreshes each entry's converted prices from its base prices,
 * while GetWartosc and GetWartoscPoKursie sum the base totals.
 */
using TelmeRo.Extensions.Double;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses.ElementyInne;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    public class AkcesoriaDodatkowe
    {
        [XmlArrayItem(typeof(Akcesorium))]
        public List<Akcesorium> akcesoria = new List<Akcesorium>();

        public void Dodaj(Akcesorium akcesorium)
        {
            // Null input, and an AkcesoriumUzytkownika without a NazwaWarstwaJezykowa, are ignored
            // and leave the list unchanged.
            if (akcesorium == null || (akcesorium.Nazwa == WlasciwosciClasses.NazwaAkcesoriumEnum.AkcesoriumUzytkownika && akcesorium.NazwaWarstwaJezykowa == null))
            {
                return;
            }
            // Quantity and total are filled in on the result of Copy, not on the argument itself.
            Akcesorium akcesoriumToAdd = akcesorium.Copy();
            FillIloscCena(akcesoriumToAdd);
            // Entries with a non-zero Nazwa merge by Nazwa alone. For example, adding an item with
            // Ilosc 0 to a stored entry of quantity 2 gives 3, because the copy's Ilosc was first
            // raised to 1.
            IEnumerable<Akcesorium> pasujaceAkcesoria = akcesoria.Where(r => r.Nazwa.Equals(akcesoriumToAdd.Nazwa) && r.Nazwa != 0);
            if (pasujaceAkcesoria.Any())
            {
                pasujaceAkcesoria.First().ZwiekszIlosc(akcesoriumToAdd.Ilosc);
            }
            else
            {
                // Entries with Nazwa 0 merge only when both NazwaWarstwaJezykowa and CenaPoKursie
                // match, so the same text at two prices stays as two rows.
                pasujaceAkcesoria = akcesoria.Where(r => object.Equals(r.NazwaWarstwaJezykowa, akcesoriumToAdd.NazwaWarstwaJezykowa) && r.Nazwa == 0 && r.CenaPoKursie.Equals(akcesoriumToAdd.CenaPoKursie));
                if (pasujaceAkcesoria.Any())
                {
                    pasujaceAkcesoria.First().ZwiekszIlosc(akcesoriumToAdd.Ilosc);
                }
                else
                {
                    akcesoria.Add(akcesoriumToAdd);
                }
            }
        }

        private void FillIloscCena(Akcesorium akcesorium)
        {
            // A zero quantity becomes 1 before SetCenaRazem computes the total from it.
            if (akcesorium.Ilosc == 0)
            {
                akcesorium.Ilosc = 1;
            }
            akcesorium.SetCenaRazem();
        }

        public void Usun(Akcesorium akcesorium)
        {
            akcesoria.Remove(akcesorium);
        }

        public void SetNowaIlosc(Akcesorium akcesorium, int nowaIlosc)
        {
            // Only the first match is updated, and its total is recomputed. For Nazwa 0 the
            // converted price must also match. With no match, nothing changes.
            IEnumerable<Akcesorium> pasujaceAkcesoria = akcesoria.Where(r => r.Nazwa.Equals(akcesorium.Nazwa) && r.NazwaWarstwaJezykowa == akcesorium.NazwaWarstwaJezykowa && (r.Nazwa != 0 || r.CenaPoKursie.Equals(akcesorium.CenaPoKursie)));
            if (pasujaceAkcesoria.Any())
            {
                pasujaceAkcesoria.First().Ilosc = nowaIlosc;
                pasujaceAkcesoria.First().SetCenaRazem();
            }
        }

        public void UpdateCeny(WalutaAplikacji waluta, decimal kursWalutowy, bool CzyCenyJakoBrutto)
        {
            Cena cena = new Cena(waluta, kursWalutowy);
            akcesoria.ForEach(r => r.CenaPoKursie = cena.GetCenaPoKursie(r.Cena));
            akcesoria.ForEach(r => r.CenaRazemPoKursie = cena.GetCenaPoKursie(r.CenaRazem));
            // Both converted prices are always set from Cena and CenaRazem first; with
            // CzyCenyJakoBrutto they are computed again and overwritten with the project's global
            // VAT added.
            if (CzyCenyJakoBrutto)
            {
                akcesoria.ForEach(r => r.CenaPoKursie = cena.GetCenaPoKursie(r.Cena).WithVat(ProjektService.projekt.pricesGlobal.vat));
                akcesoria.ForEach(r => r.CenaRazemPoKursie = cena.GetCenaPoKursie(r.CenaRazem).WithVat(ProjektService.projekt.pricesGlobal.vat));
            }
        }

        public bool HasAkcesoria()
        {
            return akcesoria != null && akcesoria.Count > 0;
        }

        public double GetWartosc()
        {
            // Sums the unconverted CenaRazem values, so an empty list gives 0.
            double wartosc = 0;
            foreach (Akcesorium akcesorium in akcesoria)
            {
                wartosc += akcesorium.CenaRazem;
            }
            return wartosc;
        }

        public double GetWartoscPoKursie()
        {
            // Uses the application-wide currency and rate, which need not be the ones last passed
            // to UpdateCeny.
            Cena cena = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
            return cena.GetCenaPoKursie(GetWartosc());
        }
    }
}
