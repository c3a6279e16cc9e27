/*
 * Builds the order code, the order description and several mounting and foundation values for a
 * fence span element, which comes in three forms: aluminium, "posesja" (steel spans) and panel.
 * Code and description first check whether the prefix from GetPrefix contains "AL". That prefix
 * depends on the global project's active segment, not on the element itself; otherwise the
 * instance's WersjaPosesja flag chooses between the steel and panel forms. The width, slack and
 * foundation methods read the element's own properties. The two database lookups build lists of
 * filter strings and pass them to inherited query helpers.
 */
using TelmeRo;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TelmeRo.ProjectClasses.Elementy
{
    public class Przeslo : ElementNieSlup
    {
        /// <summary>
        /// Base symbol that is combined with "AL_" or prefixPanelowe, e.g. the Aluminium system
        /// gives "AL_E" and Stal gives just "E".
        /// </summary>
        private static readonly string prefix = "E";
        /// <summary>
        /// Assembles an underscore-separated code with StringBuilder; elLewy and elPrawy are not
        /// used here. Example for aluminium:
        /// "A"+"PR"+"A"+"_"+type+"_"+height+"_"+width+"_"+colour1+colour2+"_"+channel colours, then
        /// the supplementary code, giving "APRA_…".
        /// </summary>
        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            // Read once here but dereferenced only in the posesja branch, which therefore assumes
            // the element has a RodzajOgrodzenia property.
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            StringBuilder kod = new StringBuilder();
            // Matches the "AL_E" prefix returned for the Aluminium system; the check uses global
            // project state, so the aluminium layout wins even when WersjaPosesja is set.
            if (GetPrefix().Contains("AL"))
            {
                kod.Append("A");
                kod.Append("PR");
                kod.Append("A");
                kod.Append("_");
                kod.Append(GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak));
                kod.Append("_");
                kod.Append(GetWysokosc());
                kod.Append("_");
                kod.Append(GetSzerokosc());
                kod.Append("_");
                kod.Append(GetKolor1());
                kod.Append(GetKolor2());
                kod.Append("_");
                kod.Append(GetKolorCeownikow1());
                kod.Append(GetKolorCeownikow2());

                // Aluminium passes true to the supplementary-code lookup, the posesja branch
                // passes false.
                kod.Append(GetKodUzupelniajacyCSVFromDB(true));
            }
            else
            {
                if (WersjaPosesja)
                {
                    kod.Append(GetSystem());
                    kod.Append("PR");
                    kod.Append(GetWykonczenie());
                    kod.Append("_");
                    // For the universal system the type segment is requested with
                    // SystemUniwersalny, and a literal "R" follows the shape.
                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        kod.Append(GetTypOgrodzenia(WartosciWlasciwosciEnum.SystemUniwersalny));
                        kod.Append(GetKsztalt());
                        kod.Append("R");
                    }
                    else
                    {
                        kod.Append(GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak));
                        kod.Append(GetKsztalt());
                    }
                    kod.Append("_");
                    kod.Append(GetWysokosc());
                    kod.Append("_");
                    kod.Append(GetSzerokosc());
                    kod.Append("_");
                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        // Only the universal system gets this extra fixed segment before the
                        // colours. It is mutually exclusive with the grot segment below because
                        // both tests compare the same selected value.
                        kod.Append("^^^^_");
                    }
                    // The grot segment and its separator are written only for NOF vertical fences
                    // whose pattern is not KWARC.
                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe && GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                    {
                        kod.Append(GetGroty());
                        kod.Append("_");
                    }
                    kod.Append(GetKolor1());
                    kod.Append(GetKolor2());
                    kod.Append("_");
                    kod.Append(GetKolorCeownikow1());
                    kod.Append(GetKolorCeownikow2());
                    // Non-universal spans take their closing segment from the database; universal
                    // spans end with the literal "^^^" instead.
                    if (rodzajOgrodzenia.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        kod.Append(GetKodUzupelniajacyCSVFromDB(false));
                    }
                    else
                    {
                        kod.Append("^^^");
                    }
                }
                else
                {
                    // Panel layout: system, "PR", finish, then the three-character fill family and
                    // the one-character variant. Examples: FortisSpecjal gives "FORS" and Fox3W
                    // gives "FOX^".
                    kod.Append(GetSystem());
                    kod.Append("PR");
                    kod.Append(GetWykonczenie());
                    kod.Append("_");
                    kod.Append(GetTypWypelnieniaPrzemysl1());
                    kod.Append(GetTypWypelnieniaPrzemysl2());
                    kod.Append("_");
                    kod.Append(GetTypWypelnieniaPrzemysl3());
                    kod.Append("_");
                    kod.Append(GetWysokosc());
                    kod.Append("_");
                    // Panels use the default width rather than the selected width used by the
                    // other two layouts.
                    kod.Append(GetSzerokoscDomyslna());
                    kod.Append("_");
                    kod.Append(GetOczko());
                    kod.Append("_");
                    kod.Append(GetKolor1());
                    kod.Append(GetKolor2());
                    kod.Append("_");
                    kod.Append(GetIlosc());
                    // The panel code always ends with the quantity followed by "^^".
                    kod.Append("^^");
                }
            }
            return kod.ToString();
        }

        /// <summary>
        /// Collects description words in a list and joins them with spaces. A "|" and "Opcje:"
        /// separate the base description from its options, and the branching mirrors
        /// GetKodForZamowienie.
        /// </summary>
        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            List<string> opis = new List<string>();
            if (GetPrefix().Contains("AL"))
            {
                opis.Add(GetSystemOpis());
                opis.Add("przęsło aluminiowe");
                opis.Add(GetWzorOpis());
                opis.Add(GetWymiarOpis());
                opis.Add(GetWyciecieOpis());
                opis.Add("|");
                opis.Add("Opcje:");
                opis.Add(GetKolorOpis() + GetKolorCeownikowOpis());
            }
            else
            {
                if (WersjaPosesja)
                {
                    opis.Add(GetSystemOpis());
                    // Universal spans replace the pattern text with the fixed words "Przęsło
                    // UNIWERSALNE".
                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        opis.Add("Przęsło");
                        opis.Add("UNIWERSALNE");
                    }
                    else
                    {
                        opis.Add("przęsło");
                        opis.Add(GetWzorOpis());
                    }
                    opis.Add(GetWymiarOpis());
                    opis.Add(GetWyciecieOpis());
                    opis.Add("|");
                    opis.Add("Opcje:");
                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        // Universal spans always describe their filling as "[Profil]" instead of
                        // calling GetTypOpis.
                        opis.Add("Wypełnienie:[Profil]");
                        opis.Add(GetKolorOpis() + GetKolorCeownikowOpis());
                    }
                    else
                    {
                        // The type text is left out for the KWARC pattern, matching the code
                        // branch that omits groty for it.
                        if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                        {
                            opis.Add(GetTypOpis());
                        }
                        if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe)
                        {
                            opis.Add(GetGrotOpis());
                        }
                        opis.Add(GetKolorOpis() + GetKolorCeownikowOpis());
                    }
                }
                else
                {
                    opis.Add("Panel");
                    // Assumes the Wypelnienie property exists; it is dereferenced without a null
                    // check.
                    opis.Add(GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie).GetWartoscWybranaForReport(true));
                    opis.Add(GetWymiarOpis());
                    opis.Add("|");
                    opis.Add("Opcje:");
                    opis.Add(GetOpcjeWykonczenie());
                    opis.Add(GetOpisDrut());
                    opis.Add(GetOpisOczko());
                    opis.Add(GetKolorOpisPanelowe());
                }
            }
            // Drops exact empty strings so helpers returning "" leave no double spaces. Null
            // entries are not removed, and string.Join renders them as empty text.
            opis.RemoveAll((x) => ("" == x));
            return string.Join(" ", opis.ToArray());
        }
        /// <summary>
        /// Maps the selected fill to a three-character family segment: Fortis variants give "FOR",
        /// Fox variants give "FOX", 2D gives "656". A missing property or any other fill gives
        /// "^^^", so the segment is three characters in every case.
        /// </summary>
        public string GetTypWypelnieniaPrzemysl1()
        {
            //FOX + FOR
            Wlasciwosc wlasciwoscWypelnienie = GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie);
            if (wlasciwoscWypelnienie == null)
            {
                return "^^^";
            }
            else
            {
                switch (wlasciwoscWypelnienie.WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.Fortis2W:
                    case WartosciWlasciwosciEnum.Fortis4W:
                    case WartosciWlasciwosciEnum.FortisSpecjal:
                        //panele fortis
                        return "FOR";
                    case WartosciWlasciwosciEnum.Fox2W:
                    case WartosciWlasciwosciEnum.Fox3W:
                    case WartosciWlasciwosciEnum.FoxSpecjal:
                        //panele fox
                        return "FOX";
                    case WartosciWlasciwosciEnum.PodwojnieZgrzewane2D:
                        //panele 2d
                        return "656";
                    default:
                        return "^^^";
                }
            }
        }
        /// <summary>
        /// Supplies the single character after the family code. It is "S" only for FortisSpecjal
        /// and FoxSpecjal and "^" otherwise, including when the property is missing.
        /// </summary>
        public string GetTypWypelnieniaPrzemysl2()
        {
            //FOX + FOR
            Wlasciwosc wlasciwoscWypelnienie = GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie);
            if (wlasciwoscWypelnienie == null)
            {
                return "^";
            }
            else
            {
                switch (wlasciwoscWypelnienie.WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.Fortis2W:
                    case WartosciWlasciwosciEnum.Fortis4W:
                    case WartosciWlasciwosciEnum.Fox2W:
                    case WartosciWlasciwosciEnum.Fox3W:
                    case WartosciWlasciwosciEnum.PodwojnieZgrzewane2D:
                        return "^";
                    case WartosciWlasciwosciEnum.FortisSpecjal:
                    case WartosciWlasciwosciEnum.FoxSpecjal:
                        return "S";
                    default:
                        return "^";
                }
            }
        }
        /// <summary>
        /// Derives wire sizes by searching the fill's report text in lower case. Fortis is tested
        /// before Fox and Fox before 2D, so the first match wins. When nothing matches, the result
        /// is "Drut:[]", which is not empty and therefore survives the filter in
        /// GetOpisForZamowienie.
        /// </summary>
        public string GetOpisDrut()
        {
            string wypelnienie = GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie).GetWartoscWybranaForReport(true);
            string drut = "";
            if (wypelnienie.ToLower().Contains("fortis"))
            {
                drut = "5/5";
            }
            else if (wypelnienie.ToLower().Contains("fox"))
            {
                drut = "4/4";
            }
            else if (wypelnienie.ToLower().Contains("2d"))
            {
                drut = "6/5/6";
            }
            return "Drut:[" + drut + "]";
        }
        public Przeslo() : base()
        {
        }
        /// <summary>
        /// The flag chosen here drives the posesja/panel branching in code, description and
        /// database filters. The aluminium choice still comes from the project through GetPrefix.
        /// </summary>
        public Przeslo(bool wersjaPosesja) : base()
        {
            WersjaPosesja = wersjaPosesja;
        }
        /// <summary>
        /// Has no aluminium form: true gives "E", false gives "E" plus prefixPanelowe.
        /// </summary>
        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            if (wersjaPosesja)
            {
                return prefix;
            }
            return prefix + prefixPanelowe;
        }
        /// <summary>
        /// Unknown system values fall back to the plain "E" prefix, the same result as Stal.
        /// </summary>
        public static string GetPrefixStatic(SystemOgrodzen systemOgrodzen)
        {
            switch (systemOgrodzen)
            {
                case SystemOgrodzen.Stal:
                    return prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;
                case SystemOgrodzen.Panele:
                    return prefix + prefixPanelowe;
                default:
                    return prefix;
            }
        }
        /// <summary>
        /// Same mapping as GetPrefixStatic(bool); it ignores the instance's own state.
        /// </summary>
        public override string GetPrefix(bool wersjaPosesja)
        {
            if (wersjaPosesja)
            {
                return prefix;
            }
            return prefix + prefixPanelowe;
        }
        /// <summary>
        /// Reads the global ProjektService.projekt, so a project with an outline must exist. The
        /// active segment's system overrides the project-wide system, and the project system is
        /// used only when no segment is active.
        /// </summary>
        public override string GetPrefix()
        {
            Podstawowe.Odcinek o = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            SystemOgrodzen systemOgrodzen = o != null ? o.SystemOgrodzen : ProjektService.projekt.SystemOgrodzen;
            switch (systemOgrodzen)
            {
                case SystemOgrodzen.Stal:
                    return prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;
                case SystemOgrodzen.Panele:
                    return prefix + prefixPanelowe;
                default:
                    return prefix;
            }
        }
        /// <summary>
        /// Adds the mounting slack on both sides, e.g. a selected width of 2000 with the fallback
        /// slack of 20 gives 2000 + 2*20 = 2040. It returns 0 when the element has no width
        /// property.
        /// </summary>
        public override double GetSzerokoscElementu()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc) != null)
            {
                return GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble + (2 * GetLuzMontazowy());
            }
            return 0;
        }
        /// <summary>
        /// Uses a fallback chain of selected number, then default number, then 20. The property
        /// itself must exist, because it is dereferenced before any check.
        /// </summary>
        public double GetLuzMontazowy()
        {
            Wlasciwosc luzMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy);
            if (luzMontazowy.CzyJestWartoscWybranaDouble())
            {
                return GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy).WartoscWybranaDouble;
            }
            if (luzMontazowy.IsWartoscDomyslnaDouble())
            {
                return GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy).GetWartoscDomyslnaDouble();
            }
            return 20;
        }
        /// <summary>
        /// Returns the downward slack range: 5 for patterns outside the five listed aluminium ones
        /// when the fence is NOF vertical or the holder is U6, else 0. Because &amp;&amp; binds
        /// tighter than ||, the two null-checked tests are alternatives. The pattern property must
        /// exist.
        /// </summary>
        public double ZakresLuzuWDol()
        {
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            Wlasciwosc uchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy);
            Wlasciwosc wzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            if (wzor.WartoscWybrana != WartosciWlasciwosciEnum.BerylAL &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.MalachitAL100 &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.MalachitAL140 &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.TrawertynAL200 &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.TrawertynAL400)
            {
                // Example: a non-aluminium pattern with holder U6 and any fence kind returns 5.
                if (rodzajOgrodzenia != null && rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe || uchwytMontazowy != null && uchwytMontazowy.WartoscWybrana == WartosciWlasciwosciEnum.U6)
                {
                    return 5;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the upward slack range: 0 only for a U6 holder with a non-aluminium pattern, 5
        /// in every other case. So U6 with a non-aluminium pattern gives down 5, up 0.
        /// </summary>
        public double ZakresLuzuWGore()
        {
            Wlasciwosc uchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy);
            Wlasciwosc wzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            if (uchwytMontazowy != null && uchwytMontazowy.WartoscWybrana == WartosciWlasciwosciEnum.U6 && wzor.WartoscWybrana != WartosciWlasciwosciEnum.BerylAL &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.MalachitAL100 &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.MalachitAL140 &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.TrawertynAL200 &&
                wzor.WartoscWybrana != WartosciWlasciwosciEnum.TrawertynAL400)
            {
                return 0;
            }
            return 5;
        }
        /// <summary>
        /// Computes the visible foundation height as total height minus burial depth, e.g. a height
        /// of 30 with a depth of 10 gives 20. It returns 0 when the element has no foundation.
        /// </summary>
        public override double GetPomurowkaNadZiemia()
        {
            if (!HasPodmurowka())
            {
                return 0;
            }
            Wlasciwosc wymiarPod = GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki);
            Wlasciwosc sekcjaPod = GetWlasciwosc(NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki);
            if (wymiarPod.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
            {
                // Assumes the burial-depth property exists whenever a foundation dimension is
                // chosen.
                return WysokoscPodmurowki() - sekcjaPod.WartoscWybranaDouble;
            }
            return 0;
        }
        /// <summary>
        /// Reads the height from the enum member name itself. The name is split on 'x', and
        /// underscores are removed from the first part before parsing, so a name like "_30x20"
        /// yields 30.
        /// </summary>
        public override double WysokoscPodmurowki()
        {
            Wlasciwosc wymiarPod = GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki);
            if (wymiarPod != null && wymiarPod.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
            {
                string[] splits = wymiarPod.WartoscWybrana.ToString().Split('x');
                if (splits.Length != 0)
                {
                    // double.Parse uses the current culture and throws if the first part is not
                    // numeric.
                    return double.Parse(splits[0].Replace("_", string.Empty));
                }
            }
            return 0;
        }
        /// <summary>
        /// An explicit BezPodmurowki choice wins; otherwise a foundation exists only when a
        /// dimension other than Brak is selected.
        /// </summary>
        public override bool HasPodmurowka()
        {
            Wlasciwosc rodzajPod = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki);
            if (rodzajPod != null)
            {
                if (rodzajPod.WartoscWybrana == WartosciWlasciwosciEnum.BezPodmurowki)
                {
                    return false;
                }
            }
            Wlasciwosc wymiarPod = GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki);
            return wymiarPod != null && wymiarPod.WartoscWybrana != WartosciWlasciwosciEnum.Brak;
        }
        /// <summary>
        /// Builds filter conditions for the post-extension lookup. Every case filters on the prefix
        /// and on a height range that contains Wysokosc. Universal spans add the fence kind; the
        /// others add one fill-related column, as chosen below. Wysokosc is inserted with
        /// string.Format, so its text follows the current culture.
        /// </summary>
        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            List<string> where = new List<string>();
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                where.Add(string.Format("symbol_elementu='{0}'", GetPrefix()));
                where.Add(string.Format("wysokosc_od<={0}", Wysokosc));
                where.Add(string.Format("wysokosc_do>={0}", Wysokosc));
                where.Add(string.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
            }
            else
            {
                where.Add(string.Format("symbol_elementu='{0}'", GetPrefix()));
                where.Add(string.Format("wysokosc_od<={0}", Wysokosc));
                where.Add(string.Format("wysokosc_do>={0}", Wysokosc));
                // WersjaPosesja is tested before the prefix, so a posesja element filters by Wzor
                // even when the project system is Panele. The last branch covers the remaining
                // prefixes, such as "AL_E", and filters by Wypelnienie.
                if (WersjaPosesja)
                {
                    where.Add(string.Format("wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString()));
                }
                else if (GetPrefix() == prefix + prefixPanelowe)
                {
                    where.Add(string.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
                }
                else
                {
                    where.Add(string.Format("wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wypelnienie).ToString()));
                }
            }
            return GetWydluzenieSlupaFromDB(where);
        }
        /// <summary>
        /// Builds filters for the post cross-section lookup in the same way. Posesja spans filter
        /// by both fence kind and pattern, while other non-universal spans filter by Wypelnienie.
        /// </summary>
        public override PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            List<string> where = new List<string>();
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                where.Add(string.Format("symbol_elementu='{0}'", GetPrefix()));
                where.Add(string.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
                where.Add(string.Format("wysokosc_od<={0}", Wysokosc));
                where.Add(string.Format("wysokosc_do>={0}", Wysokosc));
            }
            else
            {
                where.Add(string.Format("symbol_elementu='{0}'", GetPrefix()));
                where.Add(string.Format("wysokosc_od<={0}", Wysokosc));
                where.Add(string.Format("wysokosc_do>={0}", Wysokosc));
                if (WersjaPosesja)
                {
                    where.Add(string.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
                    where.Add(string.Format("wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString()));
                    // The variant filter is added only when the property exists and its selected
                    // value is not Brak; HasWlasciwosc is checked first so GetWartoscWybrana is
                    // not called on a missing property.
                    if (HasWlasciwosc(NazwaWlasciwosciEnum.WariantWypelnienia))
                    {
                        if (GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia) != WartosciWlasciwosciEnum.Brak)
                        {
                            where.Add(string.Format("wariant_wypelnienia='{0}'", GetWariantWypelnienia()));
                        }
                    }
                }
                else
                {
                    where.Add(string.Format("wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wypelnienie).ToString()));
                }
            }
            return GetPrzekrojSlupaFromDB(where);
        }

        /// <summary>
        /// The display name depends only on WersjaPosesja, so aluminium spans that are not posesja
        /// are named "Panel".
        /// </summary>
        public override string GetPolishName()
        {
            if (WersjaPosesja)
            {
                return "Przęsło";
            }
            return "Panel";
        }
    }
}
