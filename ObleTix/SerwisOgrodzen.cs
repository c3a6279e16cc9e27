/*
 * Builds fence elements and returns fence-related sizes for a pattern given by its name.
 * GetElementKonstrukcji picks one pattern class from a fixed name table, constructs it from the
 * xml object and lets that class produce the element. The allowance, profile width, hinge and
 * strip queries each create a new WzorMain and pass their arguments on, so no state is kept
 * between calls. Cap heights come from a table inside this class.
 */
using System;

namespace ObleTix
{
    public class SerwisOgrodzen
    {
        public SerwisOgrodzen()
        {

        }

        /// <summary>
        /// Builds the element for one pattern. Wzor is matched exactly and case-sensitively against
        /// the cases below, and the chosen class is constructed with the xml object. The result
        /// comes from that class's own GetElementKonstrukcji, so all geometry is decided there and
        /// this method only selects.
        /// </summary>
        public Konstrukcje.ElementKonstrukcji GetElementKonstrukcji(Object xml, string Wzor)
        {
            Wzory.IWzory wzor;

            // Case labels mix spellings: some have spaces and suffixes ("Malachit 100/P-20",
            // "Trawertyn MX Plus"), others are joined ("BerylAL", "SodalitMD1"). The caller must
            // pass exactly these forms.
            switch (Wzor)
            {
                case "Agat":
                    wzor = new Wzory.Agat.AgatMain(xml);
                    break;
                case "Malachit 100/P-20":
                    wzor = new Wzory.Malachit100.Malachit100Main(xml);
                    break;
                case "Malachit 80/P-40":
                    wzor = new Wzory.Malachit80.Malachit80Main(xml);
                    break;
                case "Malachit 60/P-40":
                    wzor = new Wzory.Malachit60.Malachit60Main(xml);
                    break;
                case "Malachit 120/P-20":
                    wzor = new Wzory.Malachit120.Malachit120Main(xml);
                    break;
                case "Opal":
                    wzor = new Wzory.Opal.OpalMain(xml);
                    break;
                case "Ametyst":
                    wzor = new Wzory.Ametyst.AmetystMain(xml);
                    break;
                case "Beryl":
                    wzor = new Wzory.Beryl.BerylMain(xml);
                    break;
                case "Jantar":
                    wzor = new Wzory.Jantar.JantarMain(xml);
                    break;
                case "Jaspis":
                    wzor = new Wzory.Jaspis.JaspisMain(xml);
                    break;
                case "Onyks":
                    wzor = new Wzory.Onyks.OnyksMain(xml);
                    break;
                case "Rubin 1":
                    wzor = new Wzory.Rubin1.Rubin1Main(xml);
                    break;
                case "Rubin 2":
                    wzor = new Wzory.Rubin2.Rubin2Main(xml);
                    break;
                case "Szafir 3":
                    wzor = new Wzory.Szafir3.Szafir3Main(xml);
                    break;
                case "Szmaragd":
                    wzor = new Wzory.Szmaragd.SzmaragdMain(xml);
                    break;
                case "Trawertyn":
                    wzor = new Wzory.Trawertyn.TrawertynMain(xml);
                    break;
                case "Trawertyn MX":
                    wzor = new Wzory.TrawertynMX.TrawertynMXMain(xml);
                    break;
                case "Trawertyn MX Plus":
                    wzor = new Wzory.TrawertynMXPlus.TrawertynMXPlusMain(xml);
                    break;
                case "Trawertyn Plus":
                    wzor = new Wzory.TrawertynPlus.TrawertynPlusMain(xml);
                    break;
                case "Turkus":
                    wzor = new Wzory.Turkus.TurkusMain(xml);
                    break;
                case "MOF1F":
                    wzor = new Wzory.MOF1F.MOF1FMain(xml);
                    break;
                case "MOF2F":
                    wzor = new Wzory.MOF2F.MOF2FMain(xml);
                    break;
                case "MOF1G":
                    wzor = new Wzory.MOF1G.MOF1GMain(xml);
                    break;
                case "MOF2G":
                    wzor = new Wzory.MOF2G.MOF2GMain(xml);
                    break;
                case "KWARC":
                    wzor = new Wzory.Kwarc.KwarcMain(xml);
                    break;
                case "Panele":
                    wzor = new Wzory.Panele.PaneleMain(xml);
                    break;
                // From SlupStalowy to SlupMurowany, the names select post and box classes from the
                // Inne namespace rather than pattern Main classes, but they go through the same
                // IWzory call.
                case "SlupStalowy":
                    wzor = new Wzory.Inne.Slupek(xml);
                    break;
                case "CenterBox":
                    wzor = new Wzory.Inne.CenterBox(xml);
                    break;
                case "PaxBox":
                    wzor = new Wzory.Inne.PaxBox(xml);
                    break;
                case "PortaLux":
                    wzor = new Wzory.Inne.Portalux(xml);
                    break;
                case "SlupMurowany":
                    wzor = new Wzory.Inne.SlupekMurowany(xml);
                    break;
                case "SystemUniwersalny":
                    wzor = new Wzory.SystemUniwersalny.SystemUniwersalnyMain(xml);
                    break;
                case "BerylAL":
                    wzor = new Wzory.BerylAL.BerylALMain(xml);
                    break;
                case "MalachitAL100":
                    wzor = new Wzory.MalachitAL100.MalachitAL100Main(xml);
                    break;
                case "MalachitAL140":
                    wzor = new Wzory.MalachitAL140.MalachitAL140Main(xml);
                    break;
                case "SodalitMD1":
                    wzor = new Wzory.SodalitMD1.SodalitMD1Main(xml);
                    break;
                case "SodalitMD3":
                    wzor = new Wzory.SodalitMD3.SodalitMD3Main(xml);
                    break;
                case "SodalitMD4":
                    wzor = new Wzory.SodalitMD4.SodalitMD4Main(xml);
                    break;
                case "SodalitMD7":
                    wzor = new Wzory.SodalitMD7.SodalitMD7Main(xml);
                    break;
                case "SodalitMD8":
                    wzor = new Wzory.SodalitMD8.SodalitMD8Main(xml);
                    break;
                case "TrawertynAL200":
                    wzor = new Wzory.TrawertynAL200.TrawertynAL200Main(xml);
                    break;
                case "TrawertynAL400":
                    wzor = new Wzory.TrawertynAL400.TrawertynAL400Main(xml);
                    break;
                // Any other name, including null or a different spelling such as "agat" or
                // "Rubin1", builds an Agat element instead of raising an exception.
                default:
                    wzor = new Wzory.Agat.AgatMain(xml);
                    break;
            }

            return wzor.GetElementKonstrukcji();
        }

        /// <summary>
        /// The allowance is computed entirely by WzorMain.PoliczNaddatekPrzeciwwagi from these five
        /// arguments, which are passed on unchanged.
        /// </summary>
        public double GetNaddatekPrzeciwWagi(double szerokosc, double wysokosc, string Wzor, bool aluminium, string rodzajOgrodzenia)
        {
            Wzory.WzorMain wzor = new Wzory.WzorMain();
            return wzor.PoliczNaddatekPrzeciwwagi(szerokosc, wysokosc, Wzor, aluminium, rodzajOgrodzenia);
        }

        /// <summary>
        /// Returns a cap height from a fixed table keyed by cap type and post section. Each check
        /// returns as soon as its section matches. A cap type with no matching section in its block
        /// falls through to the later type checks, none of which can match, and so ends at return
        /// 0.
        /// </summary>
        public Double GetWysokoscDaszkaSlupa(DaszekDlaSlupa daszek, PrzekrojSlupa przekroj)
        {

            // The flat D0 cap differs by section: 22, 30, 35 for 60, 80, 100, then much
            // smaller 6.5 and 7 for 120 and 140.
            if (daszek == DaszekDlaSlupa.D0Zaslepka)
            {
                if (przekroj == PrzekrojSlupa.x60) return 22;
                if (przekroj == PrzekrojSlupa.x80) return 30;
                if (przekroj == PrzekrojSlupa.x100) return 35;
                if (przekroj == PrzekrojSlupa.x120) return 6.5;
                if (przekroj == PrzekrojSlupa.x140) return 7;
            }

            // The ball cap has entries only up to x120. With x140 it falls through and the method
            // returns 0.
            if(daszek == DaszekDlaSlupa.D1Kula)
            {
                if (przekroj == PrzekrojSlupa.x60) return 65;
                if (przekroj == PrzekrojSlupa.x80) return 85;
                if (przekroj == PrzekrojSlupa.x100) return 100;
                if (przekroj == PrzekrojSlupa.x120) return 125;
            }

            if(daszek == DaszekDlaSlupa.D2Koperta)
            {
                if (przekroj == PrzekrojSlupa.x60) return 18;
                if (przekroj == PrzekrojSlupa.x80) return 20;
                if (przekroj == PrzekrojSlupa.x140) return 20;
                // Any section not listed above gets 25, for example x100 or x120, so this cap type
                // never reaches the final return 0.
                return 25;
            }

            // Same height for every section: 25 plus 2.5, i.e. 27.5.
            if (daszek == DaszekDlaSlupa.LED) return 25+2.5;

            // 2021-11-09 dodanie zaslepki z tworzywa
            if (daszek == DaszekDlaSlupa.D6Zaslepka) return 5;

            // Reached for a cap type not handled above, or for D0Zaslepka or D1Kula with a section
            // that has no entry.
            return 0;
        }

        /// <summary>
        /// wariantAgat defaults to an empty string and is passed to WzorMain as given. The width is
        /// entirely WzorMain's result.
        /// </summary>
        public double GetSzerokoscKsztaltownikaCzolowegoBramyPrzesuwnej(double szerokosc, double wysokosc, string Wzor, string wariantAgat = "")
        {
            Wzory.WzorMain wzor = new Wzory.WzorMain();
            return wzor.ZnajdzSzerokoscProfiluCzolowegoBramyPrzesuwnej(szerokosc, wysokosc, Wzor, wariantAgat);
        }

        /// <summary>
        /// Mirrors the front-profile query above, asking WzorMain for the end profile with the same
        /// arguments.
        /// </summary>
        public double GetSzerokoscKsztaltownikaKoncowegoBramyPrzesuwnej(double szerokosc, double wysokosc, string Wzor, string wariantAgat="")
        {
            Wzory.WzorMain wzor = new Wzory.WzorMain();
            return wzor.ZnajdzSzerokoscProfiluKoncowegoBramyPrzesuwnej(szerokosc, wysokosc, Wzor, wariantAgat);
        }

        /// <summary>
        /// Only Furtka and BramaDwuskrzydlowa have a lookup, and WzorMain's result is turned into
        /// text with ToString. Every other element type returns an empty string without consulting
        /// the pattern.
        /// </summary>
        public string GetRodzajZawiasow(double szerokosc, double wysokosc, string Wzor, TypElementu typElementu)
        {
            Wzory.WzorMain wzor = new Wzory.WzorMain();

            if (typElementu == TypElementu.Furtka)
            {
                return wzor.ZnajdzRodzajZawiasowFurtka(szerokosc, wysokosc, Wzor).ToString();
            }

            if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                return wzor.ZnajdzRodzajZawiasowBramaSkrzydlowa(szerokosc, wysokosc, Wzor).ToString();
            }

            return "";
        }

        /// <summary>
        /// Returns WzorMain's answer for the pattern unchanged, with no fallback here.
        /// </summary>
        public string GetListwaCeownikowa(string Wzor)
        {
            Wzory.WzorMain wzor = new Wzory.WzorMain();
            return wzor.ZnajdzPrzekrojListwyCeownikowej(Wzor);
        }

    }
}
