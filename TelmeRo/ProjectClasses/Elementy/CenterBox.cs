/*
 * Builds the order code and order description for a CenterBox element from its selected
 * properties. It also picks its symbol prefix, looks up post data in the database by that prefix,
 * and splits its height into lower and upper sheet heights. Each code and description helper reads
 * one property through GetWlasciwosc or GetWartoscWybrana, and the two public builders join their
 * results. GetWyciecieDomofonOpis maps the letters from GetWyciecieDomofonKod back to text, so the
 * two must keep the same set of letters.
 */
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using static TelmeRo.WlasciwosciClasses.Wlasciwosc;

namespace TelmeRo.ProjectClasses.Elementy
{
    public class CenterBox : ElementNieSlup
    {
        public static string prefix = "C";

        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            string kod = string.Empty;

            // Fixed layout: "NAKD_CB", embossing letter, "^_", adapter letter, cutout letter, two
            // address letters, "_", colours, "_^^^". For example, smooth, no adapter, Hikvision
            // with a one-button panel and a house number only gives "NAKD_CBG^_^MA^_" plus colours
            // plus "_^^^".
            kod = "NAKD_"
             + "CB"
             + this.GetPrzetloczenieKod()
             + "^_"
             + this.GetAdapterKod()
             + this.GetWyciecieDomofonKod()
             + this.GetAdresKod()
             + "_"
             + this.GetKolor1()
             + this.GetKolor2()
             + "_^^^";

            return kod;
        }

        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            List<string> opisy = new List<string>
            {
                "CenterBox | Opcje:",
                this.GetPrzetloczenieOpis(),
                this.GetWyciecieDomofonOpis() + this.GetAdresOpis() + GetGrawerOpis(),
                this.GetKolorOpis()
            };

            // Empty parts are dropped before joining so no stray spaces appear. The third entry
            // always starts with "Wycięcie:", so it is never dropped, and its cutout, address and
            // engraving parts are joined with no separator.
            return String.Join(" ", opisy.Where(x => !String.IsNullOrEmpty(x)).ToArray());
        }

        /// <summary>
        /// Brown, silver and gold sets all map to "W", unlike GetWyciecieDomofonKod, where brown
        /// gives "D". Every other value falls through to "B". The Domofon property must exist,
        /// since its selected value is read directly.
        /// </summary>
        private string GetDomofon()
        {
            switch (GetWlasciwosc(NazwaWlasciwosciEnum.Domofon).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.ZestawBrazowy:
                case WartosciWlasciwosciEnum.ZestawSrebrny:
                case WartosciWlasciwosciEnum.ZestawZloty:
                    return "W";
                case WartosciWlasciwosciEnum.ZestawKlienta:
                    return "N";
            }

            return "B";
        }

        private string GetDomofonOpis()
        {
            Wlasciwosc w = GetWlasciwosc(NazwaWlasciwosciEnum.Domofon);
            // The text comes from the record of the selected value, not from the enum name.
            return "Domofon:["+w.GetRekordWartoscWlasciwosciWybranej().Wartosc+"]";
        }

        private string GetPanelOpis()
        {
            Wlasciwosc w = GetWlasciwosc(NazwaWlasciwosciEnum.Panel);

            // An absent Panel property and an explicit Brak both produce no description part.
            if (w == null || w.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
                return "";
           
            return "Panel:[" + w.GetRekordWartoscWlasciwosciWybranej().Wartosc + "]";
        }

        private string GetPrzetloczenieKod()
        {
            // Any value other than the two handled ones gives "^", which keeps this position one
            // character wide in the order code.
            switch (GetWlasciwosc(NazwaWlasciwosciEnum.Przetloczenie).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.BezPrzetloczenia: return "G";
                case WartosciWlasciwosciEnum.ZPrzetloczeniem: return "P";
            }
            return "^";
        }

        public string GetPrzetloczenieOpis()
        {
            Wlasciwosc w = GetWlasciwosc(NazwaWlasciwosciEnum.Przetloczenie);
            string opis = "";

            if (w != null)
            {
                if (w.WartoscWybrana == WartosciWlasciwosciEnum.BezPrzetloczenia)
                {
                    opis = "Typ:[Gładki]";
                }
                else if (w.WartoscWybrana == WartosciWlasciwosciEnum.ZPrzetloczeniem)
                {
                    opis = "Typ:[Z przetłoczeniami]";
                }
            }

            return opis;
        }

        public string GetWyciecieDomofonKod()
        {
            // Hikvision splits on the Panel choice: a one-button keypad gives "M", anything else
            // gives "H". A Domofon value not listed here throws, which also breaks
            // GetWyciecieDomofonOpis and GetKodForZamowienie, so new values need a case here.
            switch (GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon))
            {
                case WartosciWlasciwosciEnum.ZestawBrazowy:
                    return "D";
                case WartosciWlasciwosciEnum.ZestawSrebrny:
                case WartosciWlasciwosciEnum.ZestawZloty:
                    return "W";
                case WartosciWlasciwosciEnum.ZestawKlienta:
                    return "N";
                case WartosciWlasciwosciEnum.Brak:
                    return "^";
                case WartosciWlasciwosciEnum.ZestawHikvision:
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.Panel) == WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk)
                        return "M";
                    return "H";
                default:
                    throw new NotImplementedException(String.Format("Brak konfiguracji kodu zamówienia wycięcia dla Domofon: {0}", GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon)));
            }
        }

        public string GetWyciecieDomofonOpis()
        {
            string opis = "Wycięcie:";
            // Any adapter other than Brak and INOX is described as RAL, matching the "R" fallback
            // in GetAdapterKod.
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.Adapter) != WartosciWlasciwosciEnum.Brak)
            {
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.Adapter) == WartosciWlasciwosciEnum.INOX)
                {
                    opis += "[Adapter INOX]";
                }
                else
                {
                    opis += "[Adapter RAL]";
                }
            }
            // The "^" code (no intercom) adds no bracket, so the text may be just "Wycięcie:" or
            // that label with an adapter only.
            switch (GetWyciecieDomofonKod())
            {
                case "D":
                    opis += "[Pod domofon ACO]";
                    break;
                case "W":
                    opis += "[Pod wideodomofon ACO]";
                    break;
                case "N":
                    opis += "[Pod niestandardowy domofon]";
                    break;
                case "H":
                    opis += "[Pod wideodomofon Hikvision]";
                    break;
                case "M":
                    opis += "[Pod wideodomofon modułowy Hikvision]";
                    break;
            }

            return opis;
        }

        /// <summary>
        /// True when there is no intercom or when one of the listed Vidos models is chosen. Every
        /// other value gives false.
        /// </summary>
        private bool CzyAdapter()
        {
            switch (GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon))
            {
                case WartosciWlasciwosciEnum.Brak:
                    return true;
                case WartosciWlasciwosciEnum.Vidos_S560W:
                case WartosciWlasciwosciEnum.Vidos_S563B:
                case WartosciWlasciwosciEnum.Vidos_S562W_C:
                case WartosciWlasciwosciEnum.Vidos_S566B_C:
                case WartosciWlasciwosciEnum.Vidos_S567B_C:
                    return true;
            }
            return false;
        }

        public string GetAdapterKod()
        {
            // Brak and INOX have their own letters. Every other adapter value, including ones
            // added later, becomes "R".
            switch (GetWartoscWybrana(NazwaWlasciwosciEnum.Adapter))
            {
                case WartosciWlasciwosciEnum.Brak:
                    return "^";
                case WartosciWlasciwosciEnum.INOX:
                    return "A";
            }

            return "R";
        }

        /// <summary>
        /// Checks the same NumerDomu text as CzyJestNrDomu. A missing property and an empty text
        /// both count as no address.
        /// </summary>
        private bool CzyJestAdres()
        {
            Wlasciwosc w = GetWlasciwosc(NazwaWlasciwosciEnum.NumerDomu);

            if (w == null)
                return false;

            if (String.IsNullOrEmpty(w.WartoscWybranaTekst))
                return false;
            
            return true;
        }

        private bool CzyJestNrDomu()
        {
            Wlasciwosc w = GetWlasciwosc(NazwaWlasciwosciEnum.NumerDomu);

            if (w == null)
                return false;

            if (String.IsNullOrEmpty(w.WartoscWybranaTekst))
                return false;
            
            return true;
        }

        private bool CzyJestGrawer()
        {
            // Engraving presence is taken from the street name text being non-empty, not from a
            // separate option.
            Wlasciwosc w = GetWlasciwosc(NazwaWlasciwosciEnum.NazwaUlicy);

            if (w == null)
                return false;

            if (String.IsNullOrEmpty(w.WartoscWybranaTekst))
                return false;
            return true;
        }

        /// <summary>
        /// Always returns two characters: the first is "A" or "^" for a house number, the second
        /// "G" or "^" for a street engraving. For example, a number without a street gives "A^", a
        /// street alone gives "^G", and neither gives "^^".
        /// </summary>
        public string GetAdresKod()
        {
            string kod = "";
            if (CzyJestNrDomu())
            {
                kod = "A";
                if (CzyJestGrawer())
                {
                    kod = kod + "G";
                }
                else
                {
                    kod = kod + "^";
                }
            }
            else if (CzyJestGrawer())
            {
                kod = "^G";
            }
            else
            {
                kod = "^^";
            }
            return kod;
        }

        public string GetAdresOpis()
        {
            if (!CzyJestNrDomu())
                return string.Empty;

            return String.Format("[Adres]");
        }

        public string GetGrawerOpis()
        {
            if (!CzyJestGrawer())
                return string.Empty;

            return String.Format("[Grawer]");
        }

        #region Konstruktory
        public CenterBox() : base()
        {

        }

        public CenterBox(bool wersjaPosesja)
        {
            this.WersjaPosesja = wersjaPosesja;
        }
        #endregion

        #region Skladnik
        /// <summary>
        /// For the non-posesja case this static form repeats prefix ("CC"), while the instance
        /// overloads append prefixPanelowe instead.
        /// </summary>
        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            if (wersjaPosesja == true)
            {
                return prefix;
            }
            else
            {
                return prefix + prefix;
            }
        }

        public override string GetPrefix(bool wersjaPosesja)
        {
            if (wersjaPosesja == true)
            {
                return prefix;
            }
            else
            {
                return prefix + prefixPanelowe;
            }
        }

        /// <summary>
        /// Reads the WersjaPosesja state set by the constructor. The result is used as
        /// symbol_elementu in both database lookups below.
        /// </summary>
        public override string GetPrefix()
        {
            if (WersjaPosesja == true)
            {
                return prefix;
            }
            else
            {
                return prefix + prefixPanelowe;
            }
        }

        public override double GetSzerokoscElementu()
        {
            // Width is the selected Szerokosc value. GetWymiarA returns the same number, while
            // GetWymiarB is fixed at 120.
            return GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc);
        }

        public double GetWymiarA()
        {
            return GetSzerokoscElementu();
        }

        public double GetWymiarB()
        {
            return 120;
        }

        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            // The prefix is inserted straight into the filter. For a posesja element this gives
            // symbol_elementu='C'.
            List<string> zapytaniaWhere = new List<string>
            {
                "symbol_elementu='" + GetPrefix() + "'"
            };
            return ElementNieSlup.GetWydluzenieSlupaFromDB(zapytaniaWhere);
        }

        public override PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            List<string> zapytaniaWhere = new List<string>
            {
                "symbol_elementu='" + GetPrefix() + "'"
            };
            return ElementNieSlup.GetPrzekrojSlupaFromDB(zapytaniaWhere);
        }

        public override string GetPolishName()
        {
            return "CenterBox";
        }

        public Dictionary<string, double> GetWysokosciBlach()
        {
            double wysokosc = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc);
            double blachaDolna = 0;
            double blachaGorna = 0;


            // Worked values: height 1000 gives 0/0. Height 1500 falls to the second branch, giving
            // lower 300 and upper 0. Height 1720 gives upper 50 and lower 470. Height 1900 gives
            // lower 500 and upper 200.
            if(wysokosc < 1250)
            {
                blachaDolna = 0;
                blachaGorna = 0;
            }
            else if(wysokosc >= 1200 && wysokosc <= 1700) { 
                blachaDolna = wysokosc-1200;
                blachaGorna = 0;
            }
            else if(wysokosc > 1700 && wysokosc <= 1750)
            {
                blachaGorna = 50;
                blachaDolna = (wysokosc - 50) - 1200;
            }
            else if(wysokosc > 1750)
            {
                blachaDolna = 500;
                blachaGorna = (wysokosc - 500) - 1200;
            }

            // Callers read the results by these exact key names.
            return new Dictionary<string, double>
            {
                { "BlachaDolna", blachaDolna},
                { "BlachaGorna", blachaGorna}
            };
        }

        #endregion
    }
}
