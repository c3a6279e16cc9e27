/*
 * Computes the price of a single project element by querying a SQLite price-list database through
 * SQLLiteServiceCennik. FillPrice is the entry point. GetCenaPodstawowa picks a base-price method
 * from the element's concrete type and its WersjaPosesja flag, a post surcharge is added, and
 * GetDoplatyPozostale builds the component list. GetDoplatyPozostale gathers "name|value"
 * identifiers from the element's selected properties into one list, which the private Get* helpers
 * extend in place, and then reads every matching CenyDoplatyRazem row as a SkladnikCeny. Every
 * query opens its own SQLLiteServiceCennik inside a using block, so no connection or cached result
 * is shared between calls.
 */
using TelmeRo.DBService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using static TelmeRo.ApplicationSettings;

namespace TelmeRo.Prices
{
    /// <summary>
    /// Holds no price data of its own. Every value it returns is looked up per call from the
    /// price-list tables, so repeated calls on the same element query the database again.
    /// </summary>
    public class PricesService
    {
        public bool CzyCenaJakoBrutto = true;

        /// <summary>
        /// Does nothing for a null element. Otherwise it replaces el.cena with a fresh Cena built
        /// from ApplicationSettings.waluta and kursWalutowy, so any earlier price and its
        /// components are discarded. The base price must be set first, because the surcharge is
        /// added onto it. FillCenaCalosci is called last, after both cenaPodstawowa and skladniki
        /// hold their final values.
        /// </summary>
        public void FillPrice(ProjectClasses.Elementy.Element el)
        {
            if (el == null)
                return;
            el.cena = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy)
            {
                cenaPodstawowa = GetCenaPodstawowa(el)
            };
            // The surcharge is nonzero only for a SlupStalowy whose SlupBramowyFurtkowy is Tak. It
            // is added after GetCenaPodstawowa has rounded to two decimals, and the sum is not
            // rounded again.
            el.cena.cenaPodstawowa += GetDoplataZaDomyslneOtworyWSlupieBramowymFurtkowym(el);
            // Each component is one CenyDoplatyRazem row whose
            // "nazwa_aplikacyjna|identyfikator_aplikacyjny" matched an identifier built from the
            // element. An element that matches nothing gets an empty list.
            el.cena.skladniki = GetDoplatyPozostale(el);
            el.cena.FillCenaCalosci(el.GetWlasciwosciSkrocone());
        }

        /// <summary>
        /// Applies only to a BramaPrzesuwna; any other element gives 0. When the gate reports that
        /// its default leading-post canopy is included in its price and the opening is not
        /// Automatyczny, the result is 0. Otherwise it looks up a price keyed by the post section
        /// suffix: "D2_&lt;suffix&gt;" for non-automatic opening and "LED_&lt;suffix&gt;_pom" for
        /// Automatyczny.
        /// </summary>
        private double BramaPrzesuwnaCenaDaszkaDomyślnegoDoOdjeciaJesliWybranoInny(ProjectClasses.Elementy.Element el)
        {
            if (!(el is ProjectClasses.Elementy.BramaPrzesuwna))
                return 0;

            // SposobOtwierania and SlupProwadzacyPrzekroj are dereferenced below without null
            // checks, so a BramaPrzesuwna reaching this method must carry both properties.
            var wlSposobOtwierania = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania);

            if (((el as ProjectClasses.Elementy.BramaPrzesuwna).CzyDaszekSlupaProwadzacegoJestDomyslnymWliczanymWceneBramy()) && (wlSposobOtwierania.WartoscWybrana != WlasciwosciClasses.WartosciWlasciwosciEnum.Automatyczny))
                return 0;

            var wlSlupProwadzacyPrzekroj = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj);

            // Takes the text after the first 'x' of the section enum name. For _120x120,
            // IndexOf('x') is 4 and Substring(5) gives "120". A name without 'x' gives IndexOf -1
            // and so the whole name.
            string pom = wlSlupProwadzacyPrzekroj.WartoscWybrana.ToString();

            int ile = pom.IndexOf('x');
            string przekrojSlupka = pom.Substring(ile + 1);

            if (wlSposobOtwierania.WartoscWybrana != WlasciwosciClasses.WartosciWlasciwosciEnum.Automatyczny)
            {
                // GetCenaFromDoplatyPozostale matches on identifikator_aplikacyjny alone, so the
                // key carries no property-name prefix here.
                return GetCenaFromDoplatyPozostale("D2_" + przekrojSlupka);
            }
            else
            {
                if(wlSposobOtwierania.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Automatyczny)
                {
                    return GetCenaFromDoplatyPozostale("LED_" + przekrojSlupka + "_pom");
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns a price only for a SlupStalowy whose SlupBramowyFurtkowy property exists and is
        /// Tak, and which is not a universal-system post. It queries CenyDoplatyRazem with the
        /// single identifier built from that property. It returns the row's cenaCennik only when
        /// exactly one row matches, so zero rows or several rows both give 0.
        /// </summary>
        public double GetDoplataZaDomyslneOtworyWSlupieBramowymFurtkowym(ProjectClasses.Elementy.Element el)
        {
            if (el is ProjectClasses.Elementy.SlupStalowy && el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupBramowyFurtkowy) != null && el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupBramowyFurtkowy).WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Tak)
            {
                if (el.CzySlupekSystemUniwersalny() == true)
                {
                    return 0;
                }
                List<string> listaIdentyfikatorow = new List<string>();
                List<SkladnikCeny> listaDoplat = new List<SkladnikCeny>();
                // For a Lancuch-type property this yields "SlupBramowyFurtkowy|Tak". For a
                // Zakres-type property it yields "SlupBramowyFurtkowy|SlupBramowyFurtkowy" or an
                // empty string.
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.SlupBramowyFurtkowy));
                // Wraps each identifier in single quotes and doubles any quote inside it, then
                // joins them with ", ". For example, ["A|B", "C|D'E"] becomes "'A|B', 'C|D''E'".
                string listaParam = String.Join(", ", listaIdentyfikatorow.Select(r => "'" + r.Replace("'", "''") + "'").ToArray());
                // The IN list is compared with the concatenation nazwa_aplikacyjna || '|' ||
                // identyfikator_aplikacyjny. Each identifier must therefore have exactly that
                // "name|id" form to match.
                string zapytanieSQLLite = String.Format("select * from CenyDoplatyRazem where nazwa_aplikacyjna||'|'|| identyfikator_aplikacyjny in ({0})", listaParam);
                // The service is disposed at the end of the using block, including on the early
                // returns inside it.
                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    DataTable dataTable = sqlLiteService.GetDataTableQuery(zapytanieSQLLite);

                    // A single matching row is required. An ambiguous match with two or more rows
                    // is treated the same as no match.
                    if (dataTable.Rows != null && dataTable.Rows.Count == 1)
                    {
                        return new SkladnikCeny(dataTable.Rows[0]).cenaCennik;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Builds the component identifier list in three stages. First come the directly selected
        /// property values, then the identifiers added by the helper methods. Finally, empty
        /// strings and identifiers excluded for the element's prefix are removed. It then runs one
        /// IN query over all remaining identifiers and returns one SkladnikCeny per matching row,
        /// in the order the DataTable holds them.
        /// </summary>
        public List<SkladnikCeny> GetDoplatyPozostale(ProjectClasses.Elementy.Element el)
        {
            List<SkladnikCeny> listaDoplat = new List<SkladnikCeny>();
            List<string> listaIdentyfikatorow = new List<string>();
            // GetWartoscWybrana returns an empty string for a missing property, a Brak value, or a
            // Zakres property with no satisfied condition. These blanks stay in the list until the
            // RemoveAll that drops them.
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Kolor));
            // SposobOtwierania is skipped for the universal system. For that system,
            // GetElektrozaczep, GetZestawMontazowyDS and GetElementyBramyPrzesuwnejUniwersalnej
            // add dedicated identifiers instead.
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) != WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania));
            }
            // RodzajStopy is priced only when the Montaz value is not DoZabetonowania.
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Montaz) != WlasciwosciClasses.WartosciWlasciwosciEnum.DoZabetonowania)
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajStopy));

            // TypMontazu is re-keyed by element type through the three-argument overload. A Furtka
            // yields "TypMontazuFurtka|<value>", a BramaDwuskrzydlowa yields
            // "TypMontazuBramaDS|<value>", and anything else keeps "TypMontazu|<value>". The
            // Furtka test runs first.
            if (el is ProjectClasses.Elementy.Furtka)
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.TypMontazu, WlasciwosciClasses.NazwaWlasciwosciEnum.TypMontazuFurtka));
            else if (el is ProjectClasses.Elementy.BramaDwuskrzydlowa)
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.TypMontazu, WlasciwosciClasses.NazwaWlasciwosciEnum.TypMontazuBramaDS));
            else
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.TypMontazu));

            // Same universal-system exclusion as SposobOtwierania. GetKlamka below applies the
            // same condition when it adds the shared "Klamka|Pochwyt" identifier.
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) != WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Klamka));
            }
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.DodatkoweOtwory));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.UchwytMontazowy));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Skrzynka));
            // The Domofon identifier is held back so that a Hikvision set can be replaced by a
            // variant key.
            string domofon = GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Domofon);

            // Matches only when Domofon is a Lancuch property whose value is ZestawHikvision. The
            // identifier then becomes "Domofon|ZestHikv" plus the suffix from szczegolyHikvision.
            // For example, DwaPrzyciski with WideomonitorBialy7_0 gives "Domofon|ZestHikv_2P_BM".
            if (domofon == "Domofon|ZestawHikvision")
            {
                listaIdentyfikatorow.Add("Domofon|ZestHikv" + this.szczegolyHikvision(el));
            }
            else
            {
                listaIdentyfikatorow.Add(domofon);
            }

            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.BlachaMaskujaca));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Wersja));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.WymiarPodmurowki));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.UchwytDoPlyt));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Naped));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Samozamykacz));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.KotwaWklejana));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.ListwaCeownikowa));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajBramy));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.PoprzeczkaDodatkowa));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.CentralaSterujaca));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.DomofonACO));
            // Each helper appends zero or more identifiers to the shared list according to its own
            // conditions. Because all identifiers end up in one IN clause, the order of these
            // calls does not change which rows are returned.
            GetSlupNajazdowy(el, listaIdentyfikatorow);
            GetSlupNajazdowyRodzajStopy(el, listaIdentyfikatorow);
            GetNiestandardowaWysokosc(el, listaIdentyfikatorow);
            GetKolorCeownikow(el, listaIdentyfikatorow);
            GetGroty(el, listaIdentyfikatorow);
            GetGrotyDolne(el, listaIdentyfikatorow);
            GetDaszek(el, listaIdentyfikatorow);
            GetDoplataZaZmianeSlupaProwadzacego(el, listaIdentyfikatorow);
            GetIdentyfikatorDaszkaBramyPrzesuwnejJesliNieDomyslny(el, listaIdentyfikatorow);
            GetNajazdBoczny(el, listaIdentyfikatorow);
            GetKlamka(el, listaIdentyfikatorow);
            GetFotokomorki(el, listaIdentyfikatorow);
            GetPilotyDodatkowe(el, listaIdentyfikatorow);
            GetDoplataZaWycieciePodSkrzynkaGazowa(el, listaIdentyfikatorow);
            GetDoplataZaWycieciePodSkrzynkePocztowa(el, listaIdentyfikatorow);
            GetKatownikNajBoczny(el, listaIdentyfikatorow);
            GetZestawMontazowyDS(el, listaIdentyfikatorow);
            GetElementyBramyPrzesuwnejUniwersalnej(el, listaIdentyfikatorow);
            GetElektrozaczep(el, listaIdentyfikatorow);
            // GetDoplataCenterboxZaNumerDomu and GetDoplataPortaluxZaNumerDomu can both add
            // "NumerDomu|NiePuste". GetDoplataCenterboxZaGrawer can repeat "NazwaUlicy|grawer".
            // Duplicates are harmless, because a row matching IN is returned once however often
            // its key is listed.
            GetDoplataCenterboxZaNumerDomu(el, listaIdentyfikatorow);
            GetDoplataPortaluxZaNumerDomu(el, listaIdentyfikatorow);
            GetDoplataCenterboxZaGrawer(el, listaIdentyfikatorow);
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.Zasilacz));
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.SterownikLED));

            // Removes the empty strings that GetWartoscWybrana and some helpers produce for absent
            // or Brak values. Without this, the IN list would contain '' entries.
            listaIdentyfikatorow.RemoveAll(x => x.Equals(""));

            // Runs after every helper, so an identifier added by a helper is excluded as well. The
            // exclusion list is rebuilt inside the predicate for each item, but its content
            // depends only on the element, so the result is the same.
            listaIdentyfikatorow.RemoveAll(x => GetDoplatyDoPominiecia(el).Contains(x));

            // Same quoting and joining as in GetDoplataZaDomyslneOtworyWSlupieBramowymFurtkowym.
            // The list is rebuilt from the filtered identifiers.
            string listaParam = String.Join(", ", listaIdentyfikatorow.Select(r => "'" + r.Replace("'", "''") + "'").ToArray());
            string zapytanieSQLLite = String.Format("select * from CenyDoplatyRazem where nazwa_aplikacyjna||'|'|| identyfikator_aplikacyjny in ({0})", listaParam);
            using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
            {
                DataTable dataTable = sqlLiteService.GetDataTableQuery(zapytanieSQLLite);
                // One SkladnikCeny is created per returned row. If several table rows share a key,
                // each of them becomes a separate component.
                foreach (DataRow dr in dataTable.Rows)
                {
                    listaDoplat.Add(new SkladnikCeny(dr));
                }
                return listaDoplat;
            }
        }

        /// <summary>
        /// Only prefixes containing the substring "AL" (an ordinal, case-sensitive match) get
        /// exclusions, and they exclude exactly these two identifiers. Every other element gets an
        /// empty list, so nothing is filtered.
        /// </summary>
        private List<string> GetDoplatyDoPominiecia(ProjectClasses.Elementy.Element el)
        {
            List<string> doPominiecia = new List<string>();

            if (el.GetPrefix().Contains("AL"))
            {
                doPominiecia.Add("TypMontazuFurtka|Zawiasy180");
                doPominiecia.Add("Klamka|Antaba");
            }

            return doPominiecia;
        }

        /// <summary>
        /// Builds the suffix for the Hikvision intercom key from two independent choices. The Panel
        /// value sets the first part and RodzajOdbiornika appends the second. For example,
        /// SzyfratorJedenPrzycisk with WideomonitorCzarny7_0 gives "_1P_KK_CM". A value not listed
        /// leaves its part empty, and if neither matches the result is "".
        /// </summary>
        string szczegolyHikvision(ProjectClasses.Elementy.Element el)
        {
            string paramHik = "";

            var wlPanel = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Panel);
            var wlRodzajOdbiornik = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOdbiornika);


            switch (wlPanel)
            {
                case WlasciwosciClasses.WartosciWlasciwosciEnum.JedenPrzycisk:
                    {
                        paramHik = "_1P";
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.DwaPrzyciski:
                    {
                        paramHik = "_2P";
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk:
                    {
                        paramHik = "_1P_KK";
                        break;
                    }
            }
            // The receiver part is appended with +=, so it is kept even when the panel switch
            // matched nothing. For example, that case with WideomonitorBialy7_0 gives just "_BM".
            switch (wlRodzajOdbiornik)
            {
                case WlasciwosciClasses.WartosciWlasciwosciEnum.WideomonitorCzarny7_0:
                    {
                        paramHik += "_CM";
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.WideomonitorBialy7_0:
                    {
                        paramHik += "_BM";
                        break;
                    }
            }

            return paramHik;
        }

        /// <summary>
        /// Adds a fixed identifier only for a Furtka in the universal system whose SposobOtwierania
        /// is Elektrozaczep. This replaces the plain SposobOtwierania identifier that
        /// GetDoplatyPozostale skips for that system.
        /// </summary>
        private void GetElektrozaczep(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el is ProjectClasses.Elementy.Furtka && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania) == WlasciwosciClasses.WartosciWlasciwosciEnum.Elektrozaczep)
            {
                listaIdentyfikatorow.Add("SposobOtwierania|Zderzak_UNI");
            }
        }

        /// <summary>
        /// A universal-system BramaPrzesuwna with Automatyczny opening always gets the same four
        /// fixed identifiers, regardless of its size or any other choice.
        /// </summary>
        private void GetElementyBramyPrzesuwnejUniwersalnej(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el is ProjectClasses.Elementy.BramaPrzesuwna && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania) == WlasciwosciClasses.WartosciWlasciwosciEnum.Automatyczny)
            {
                listaIdentyfikatorow.Add("ListwaZebata|ListwaZebataUNI");
                listaIdentyfikatorow.Add("Zaslepka|Zalepka_PS_UNI");
                listaIdentyfikatorow.Add("Naped|Roger_BM30_500");
                listaIdentyfikatorow.Add("Naped|Podstawa_Roger");
            }
        }

        /// <summary>
        /// Uses the same condition and adds the same identifier as GetElektrozaczep.
        /// </summary>
        private void GetZderzakFurtkiUniwersalnej(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el is ProjectClasses.Elementy.Furtka && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania) == WlasciwosciClasses.WartosciWlasciwosciEnum.Elektrozaczep)
            {
                listaIdentyfikatorow.Add("SposobOtwierania|Zderzak_UNI");
            }
        }

        /// <summary>
        /// Adds the mounting-set identifier only for a universal-system BramaDwuskrzydlowa with
        /// Automatyczny opening.
        /// </summary>
        private void GetZestawMontazowyDS(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el is ProjectClasses.Elementy.BramaDwuskrzydlowa && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania) == WlasciwosciClasses.WartosciWlasciwosciEnum.Automatyczny)
            {
                listaIdentyfikatorow.Add("Montaz|Zestaw_MontazowyDS");
            }
        }

        /// <summary>
        /// Adds the identifier only for a universal-system BramaPrzesuwna whose Najazd value is
        /// NajazdBoczny. The non-universal case is handled by GetNajazdBoczny.
        /// </summary>
        private void GetKatownikNajBoczny(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el is ProjectClasses.Elementy.BramaPrzesuwna && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Najazd) == WlasciwosciClasses.WartosciWlasciwosciEnum.NajazdBoczny)
            {
                listaIdentyfikatorow.Add("Katownik|Katownik_NajBoczny");
            }
        }

        /// <summary>
        /// A non-empty NumerDomu text adds "NumerDomu|NiePuste". Only then does a non-empty
        /// NazwaUlicy text also add "NazwaUlicy|grawer". A street name without a house number adds
        /// nothing here, although GetDoplataCenterboxZaGrawer still adds it on its own.
        /// </summary>
        private void GetDoplataCenterboxZaNumerDomu(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            var wlNumerDomu = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.NumerDomu);
            if (wlNumerDomu == null)
                return;

            // Only presence of text matters. The number's actual content never affects the price.
            if (String.IsNullOrEmpty(wlNumerDomu.WartoscWybranaTekst))
                return;

            listaIdentyfikatorow.Add("NumerDomu|NiePuste");

            var wlNazwaUlicy = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.NazwaUlicy);
            var wlNazwaUlicy2 = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.NazwaUlicy2);

            if ((wlNazwaUlicy == null) || (String.IsNullOrEmpty(wlNazwaUlicy.WartoscWybranaTekst)))
                return;

            listaIdentyfikatorow.Add("NazwaUlicy|grawer");
        }

        /// <summary>
        /// Adds "NumerDomu|NiePuste" under the same conditions as the first half of
        /// GetDoplataCenterboxZaNumerDomu. When both run, the key appears twice, which the IN query
        /// collapses.
        /// </summary>
        private void GetDoplataPortaluxZaNumerDomu(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            var wlNumerDomu = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.NumerDomu);
            if (wlNumerDomu == null)
                return;

            if (String.IsNullOrEmpty(wlNumerDomu.WartoscWybranaTekst))
                return;

            listaIdentyfikatorow.Add("NumerDomu|NiePuste");
        }

        /// <summary>
        /// Adds "NazwaUlicy|grawer" whenever NazwaUlicy has non-empty text, independent of any
        /// house number.
        /// </summary>
        private void GetDoplataCenterboxZaGrawer(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            var wlNazwaUlicy = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.NazwaUlicy);
            var wlNazwaUlicy2 = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.NazwaUlicy2);

            if (wlNazwaUlicy == null)
                return;

            if (String.IsNullOrEmpty(wlNazwaUlicy.WartoscWybranaTekst))
                return;

            listaIdentyfikatorow.Add("NazwaUlicy|grawer");
        }

        /// <summary>
        /// Builds the KolorCeownikow identifier from the colour value plus a suffix chosen by the
        /// element's Wzor. For example, MALACHIT80 with colour value C gives
        /// "&lt;NazwaAplikacyjna&gt;|C80". Every non-default branch dereferences wlKolorCeownikow
        /// without a null check, so those patterns require the KolorCeownikow property.
        /// </summary>
        private void GetKolorCeownikow(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            var wlKolorCeownikow = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.KolorCeownikow);
            // Falls back to the enum default when Wzor is absent. The value is read only in the
            // AL-pattern branch below.
            WlasciwosciClasses.WartosciWlasciwosciEnum wlWzor = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) != null ? el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor).WartoscWybrana : default(WlasciwosciClasses.WartosciWlasciwosciEnum);

            switch (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor))
            {
                case WlasciwosciClasses.WartosciWlasciwosciEnum.TrawertynMX:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}40", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MALACHIT60:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MOF1F:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MOF2F:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}60", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MALACHIT80:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MOF1G:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MOF2G:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.KWARC:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}80", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MALACHIT100:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}100", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MALACHIT120:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}120", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.Trawertyn:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}200", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                // For these four patterns the suffix is the pattern's own enum name, giving for
                // example "<NazwaAplikacyjna>|CBerylAL" for colour value C.
                case WlasciwosciClasses.WartosciWlasciwosciEnum.BerylAL:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MalachitAL100:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.MalachitAL140:
                case WlasciwosciClasses.WartosciWlasciwosciEnum.TrawertynAL200:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}{2}", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana, wlWzor));
                        break;
                    }
                // TrawertynAL400 deliberately shares the TrawertynAL200 key, so both widths are
                // priced from one row.
                case WlasciwosciClasses.WartosciWlasciwosciEnum.TrawertynAL400:
                    {
                        listaIdentyfikatorow.Add(String.Format("{0}|{1}TrawertynAL200", wlKolorCeownikow.NazwaAplikacyjna, wlKolorCeownikow.WartoscWybrana));
                        break;
                    }
                // Any other pattern uses the plain "KolorCeownikow|<value>" form, which is empty
                // for a missing property or Brak.
                default:
                    {
                        listaIdentyfikatorow.Add(this.GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.KolorCeownikow));
                        break;
                    }
            }

        }

        /// <summary>
        /// Adds a non-standard-height surcharge key only when Wzor exists,
        /// WlasciwosciCtrl.SprawdzCzyWartoscnmNiestandardowa returns true, and the pattern's enum
        /// name contains "Trawertyn" (so TrawertynMX and the AL variants qualify too). The key uses
        /// Wysokosc's NazwaAplikacyjna plus a type-specific suffix. Wysokosc, and for gates
        /// Szerokosc, are dereferenced without null checks.
        /// </summary>
        private void GetNiestandardowaWysokosc(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            var wzor = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor);
            if (wzor != null && TelmeRo.Controls.WlasciwosciCtrl.SprawdzCzyWartoscnmNiestandardowa(el))
            {
                if (wzor.WartoscWybrana.ToString().Contains("Trawertyn"))
                {
                    var wlWysokosc = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Wysokosc);
                    var wlSzerokosc = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Szerokosc);
                    if (el is ProjectClasses.Elementy.Przeslo)
                        listaIdentyfikatorow.Add(String.Format("{0}|NiestandardowePrzeslo", wlWysokosc.NazwaAplikacyjna));
                    else if (el is ProjectClasses.Elementy.Furtka)
                        listaIdentyfikatorow.Add(String.Format("{0}|NiestandardoweFurtka", wlWysokosc.NazwaAplikacyjna));
                    else if (el is ProjectClasses.Elementy.BramaDwuskrzydlowa)
                    {
                        // A BramaDwuskrzydlowa is charged only up to a width of 5000. For example,
                        // a width of 5000 adds the key, while 5001 adds nothing.
                        if (wlSzerokosc.WartoscWybranaDouble <= 5000)
                            listaIdentyfikatorow.Add(String.Format("{0}|NiestandardoweBramaDS<=5000", wlWysokosc.NazwaAplikacyjna));
                    }
                    else if (el is ProjectClasses.Elementy.BramaPrzesuwna)
                    {
                        // A BramaPrzesuwna splits at 4000. A width of 4000 gives the "<=4000" key
                        // and 4000.5 gives the ">4000" key, so every width gets one of the two.
                        if (wlSzerokosc.WartoscWybranaDouble <= 4000)
                            listaIdentyfikatorow.Add(String.Format("{0}|NiestandardoweBramaPS<=4000", wlWysokosc.NazwaAplikacyjna));
                        else if (wlSzerokosc.WartoscWybranaDouble > 4000)
                            listaIdentyfikatorow.Add(String.Format("{0}|NiestandardoweBramaPS>4000", wlWysokosc.NazwaAplikacyjna));
                    }
                }
            }

        }

        /// <summary>
        /// Always tries to add the SlupNajazdowy value, which is empty if the property is missing
        /// or Brak. Any real selection also adds "SlupBramowyFurtkowy|Tak", so the gate-post
        /// surcharge row is priced alongside it.
        /// </summary>
        private void GetSlupNajazdowy(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            listaIdentyfikatorow.Add(GetWartoscWybrana(el, WlasciwosciClasses.NazwaWlasciwosciEnum.SlupNajazdowy));

            WlasciwosciClasses.Wlasciwosc wlSlupNajazdowy = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupNajazdowy);
            if (wlSlupNajazdowy != null && wlSlupNajazdowy.WartoscWybrana != WlasciwosciClasses.WartosciWlasciwosciEnum.Brak)
                listaIdentyfikatorow.Add(String.Format("SlupBramowyFurtkowy|Tak"));
        }

        /// <summary>
        /// Unlike GetWartoscWybrana, this does no Brak or type filtering. Whenever the property
        /// exists, "RodzajStopy|" plus the string from GetWartoscWybranaAsString is added, so it
        /// shares the RodzajStopy price rows with the main foot selection.
        /// </summary>
        private void GetSlupNajazdowyRodzajStopy(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            WlasciwosciClasses.Wlasciwosc wlSlupNajazdowyRodzajStopy = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupNajazdowyRodzajStopy);
            if (wlSlupNajazdowyRodzajStopy != null)
            {
                string tmp = wlSlupNajazdowyRodzajStopy.GetWartoscWybranaAsString();
                listaIdentyfikatorow.Add("RodzajStopy|" + wlSlupNajazdowyRodzajStopy.GetWartoscWybranaAsString());
            }
        }

        /// <summary>
        /// Relies on the enum ordering: any value numerically between P1 and P6 inclusive is
        /// treated as a P1–P6 choice. P0 gets its own key. P1–P6 share one key whose suffix depends
        /// on Wzor (Ametyst, Onyks, Szafir3 or the generic key), and anything else adds nothing.
        /// </summary>
        private void GetGroty(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            WlasciwosciClasses.WartosciWlasciwosciEnum wlGroty = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Groty);
            if ((wlGroty == WlasciwosciClasses.WartosciWlasciwosciEnum.P0) || (wlGroty >= WlasciwosciClasses.WartosciWlasciwosciEnum.P1 && wlGroty <= WlasciwosciClasses.WartosciWlasciwosciEnum.P6))
            {
                if (wlGroty == WlasciwosciClasses.WartosciWlasciwosciEnum.P0)
                    listaIdentyfikatorow.Add("Groty|P0");
                else
                {
                    switch (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor))
                    {
                        case WlasciwosciClasses.WartosciWlasciwosciEnum.Ametyst: listaIdentyfikatorow.Add("Groty|P1P2P3P4P5P6_ametyst"); break;
                        case WlasciwosciClasses.WartosciWlasciwosciEnum.Onyks: listaIdentyfikatorow.Add("Groty|P1P2P3P4P5P6_onyks"); break;
                        case WlasciwosciClasses.WartosciWlasciwosciEnum.Szafir3: listaIdentyfikatorow.Add("Groty|P1P2P3P4P5P6_szafir3"); break;
                        default: listaIdentyfikatorow.Add("Groty|P1P2P3P4P5P6"); break;
                    }
                }
            }
        }

        /// <summary>
        /// Bottom finials are priced only for the Ametyst pattern. The same P0 versus P1–P6 range
        /// split as in GetGroty is used, with a single Ametyst key for P1–P6.
        /// </summary>
        private void GetGrotyDolne(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.Ametyst)
            {
                WlasciwosciClasses.WartosciWlasciwosciEnum wlGrotyDolne = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.GrotyDolne);
                if ((wlGrotyDolne == WlasciwosciClasses.WartosciWlasciwosciEnum.P0) || (wlGrotyDolne >= WlasciwosciClasses.WartosciWlasciwosciEnum.P1 && wlGrotyDolne <= WlasciwosciClasses.WartosciWlasciwosciEnum.P6))
                {
                    if (wlGrotyDolne == WlasciwosciClasses.WartosciWlasciwosciEnum.P0)
                        listaIdentyfikatorow.Add("GrotyDolne|P0");
                    else
                        listaIdentyfikatorow.Add("GrotyDolne|P1P2P3P4P5P6_ametyst");
                }
            }
        }

        /// <summary>
        /// Covers the non-universal BramaPrzesuwna with manual (Reczna) opening and NajazdBoczny.
        /// The universal-system variant is handled by GetKatownikNajBoczny.
        /// </summary>
        private void GetNajazdBoczny(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) != WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el is ProjectClasses.Elementy.BramaPrzesuwna)
                if (((el as ProjectClasses.Elementy.BramaPrzesuwna).GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania) == WlasciwosciClasses.WartosciWlasciwosciEnum.Reczna) && (el as ProjectClasses.Elementy.BramaPrzesuwna).GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Najazd) == WlasciwosciClasses.WartosciWlasciwosciEnum.NajazdBoczny)
                {
                    listaIdentyfikatorow.Add("Najazd|NajazdBoczny");
                }
        }

        /// <summary>
        /// Charges for a larger leading post on a non-automatic BramaPrzesuwna. Nothing is added
        /// when the selected SlupProwadzacyPrzekroj equals the gate's
        /// GetMinimalnyPrzekrojSlupaProwadzacego. For example, a minimum of _100x100 with a
        /// selection of _120x120 adds "SlupProwadzacyPrzekroj|_120x120".
        /// </summary>
        private void GetDoplataZaZmianeSlupaProwadzacego(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (!((el is ProjectClasses.Elementy.BramaPrzesuwna)))
                return;

            var wlSlupProwadzacyPrzekroj = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj);
            var wlSposobOtwierania = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania);

            if (((el as ProjectClasses.Elementy.BramaPrzesuwna).GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania) == WlasciwosciClasses.WartosciWlasciwosciEnum.Automatyczny))
                return;

            var wlSlupProwadzacyPrzekrojSlup = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj);
            if (wlSlupProwadzacyPrzekrojSlup == null)
                return;

            var bramaPs = (el as ProjectClasses.Elementy.BramaPrzesuwna);

            var minPrzekrojSlupa = bramaPs.GetMinimalnyPrzekrojSlupaProwadzacego();
            if (minPrzekrojSlupa == el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj))
                return;


            // Only the three listed sections have surcharge keys. Any other larger section adds
            // nothing.
            switch (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj))
            {
                case WlasciwosciClasses.WartosciWlasciwosciEnum._100x100:
                    listaIdentyfikatorow.Add("SlupProwadzacyPrzekroj|_100x100");
                    break;
                case WlasciwosciClasses.WartosciWlasciwosciEnum._120x120:
                    listaIdentyfikatorow.Add("SlupProwadzacyPrzekroj|_120x120");
                    break;
                case WlasciwosciClasses.WartosciWlasciwosciEnum._140x140:
                    listaIdentyfikatorow.Add("SlupProwadzacyPrzekroj|_140x140");
                    break;
                default:
                    return;
            }            
        }

        /// <summary>
        /// Applies only to a BramaPrzesuwna in WersjaPosesja. It builds "Daszek|" + end-type prefix
        /// + section suffix, plus an LED colour suffix for LED. For example, LED on _120x120 with
        /// BialoPomaranczowy gives "Daszek|LED_120_biala_pom". SlupProwadzacyZakonczenie and
        /// SlupProwadzacyPrzekroj are dereferenced without null checks.
        /// </summary>
        private void GetIdentyfikatorDaszkaBramyPrzesuwnejJesliNieDomyslny(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {

            if (!el.WersjaPosesja)
                return;

            if (!(el is ProjectClasses.Elementy.BramaPrzesuwna))
                return;

            var wlSlupProwadzacyZakonczenie = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie);
            var wlSposobOtwierania = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SposobOtwierania);
            var wlSlupProwadzacyPrzekroj = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj);


            var sPom = wlSlupProwadzacyPrzekroj.WartoscWybrana;


            // Same suffix extraction as in the canopy price method above: "_140x140" becomes
            // "140".
            string pom = wlSlupProwadzacyPrzekroj.WartoscWybrana.ToString();
            int ile = pom.IndexOf('x');
            string przekrojSlupka = pom.Substring(ile + 1);

            string daszek = "";

            var sss = wlSlupProwadzacyZakonczenie.WartoscWybrana;

            // An end type not listed here leaves the prefix empty, so the key becomes just the
            // section, such as "Daszek|120".
            switch (wlSlupProwadzacyZakonczenie.WartoscWybrana)
            {
                case WlasciwosciClasses.WartosciWlasciwosciEnum.D0Zaslepka:
                    {
                        daszek = "D0_";
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.D1Kula:
                    {
                        daszek = "D1_";
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.D2Koperta:
                    {
                        daszek = "D2_";
                        break;
                    }
                case WlasciwosciClasses.WartosciWlasciwosciEnum.LED:
                    {
                        daszek = "LED_";
                        break;
                    }
            }

            daszek += przekrojSlupka;

            // Only the LED end type takes a colour suffix, read from SlupProwadzacyKolorLed. Any
            // colour not listed adds no suffix.
            if (wlSlupProwadzacyZakonczenie.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.LED)
            {
                var wArtoscWybrana = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupProwadzacyKolorLed);

                switch (wArtoscWybrana)
                {
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.Bialy:
                        {
                            daszek += "_biala";
                            break;
                        }
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.BialoPomaranczowy:
                        {
                            daszek += "_biala_pom";
                            break;
                        }
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.Pomaranczowy:
                        {
                            daszek += "_pom";
                            break;
                        }
                }
            }
            // Uses the "Daszek|" name even for this gate. GetDaszek files the gate's extra post
            // under "SlupNajazdowyDaszek|", so the two keys cannot collide.
            listaIdentyfikatorow.Add("Daszek|" + daszek);
        }

        /// <summary>
        /// Adds the shared "Klamka|Pochwyt" key for three handle variants, in addition to the
        /// handle's own identifier added in GetDoplatyPozostale. The check is skipped for the
        /// universal system and for elements without a Klamka property.
        /// </summary>
        private void GetKlamka(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) != WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny && el.HasWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Klamka))
            {
                WlasciwosciClasses.WartosciWlasciwosciEnum wlKlamka = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Klamka);
                switch (wlKlamka)
                {
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.PochwytPochwyt:
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.KlamkaPochwyt:
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.LocinoxElektrozaczepPochwyt:
                        {
                            listaIdentyfikatorow.Add("Klamka|Pochwyt");
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fires only for a positive FotokomorkiIlosc. The key is chosen by drive first:
        /// ROGER_TW90_600_HS has its own photocell key, and ROGER_MONOS4 or ROGER_BE20 share
        /// another. Any other drive uses the selected FotokomorkiRodzaj enum name. The quantity
        /// itself is not part of the key.
        /// </summary>
        private void GetFotokomorki(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybranaDouble(WlasciwosciClasses.NazwaWlasciwosciEnum.FotokomorkiIlosc) > 0)
            {
                var fotkomRodzaj = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.FotokomorkiRodzaj);

                if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Naped) == WlasciwosciClasses.WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
                {
                    listaIdentyfikatorow.Add(String.Format("{0}|{1}", "FotokomorkiIlosc", "FotokomROGER_R90/F2ES"));
                }
                else if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Naped) == WlasciwosciClasses.WartosciWlasciwosciEnum.ROGER_MONOS4 || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Naped) == WlasciwosciClasses.WartosciWlasciwosciEnum.ROGER_BE20)
                {
                    listaIdentyfikatorow.Add(String.Format("{0}|{1}", "FotokomorkiIlosc", "FotokomROGER_R90/F4ESO"));
                }
                else
                {
                    listaIdentyfikatorow.Add(String.Format("{0}|{1}", "FotokomorkiIlosc", fotkomRodzaj.ToString()));
                }

            }
        }

        /// <summary>
        /// Fires only for a positive PilotyDodatkoweIlosc. The three listed drives share one remote
        /// key, and every other drive uses the generic "PilotyDodatkoweIlosc|PilotyDodatkoweIlosc"
        /// key.
        /// </summary>
        private void GetPilotyDodatkowe(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWartoscWybranaDouble(WlasciwosciClasses.NazwaWlasciwosciEnum.PilotyDodatkoweIlosc) > 0)
            {
                if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Naped) == WlasciwosciClasses.WartosciWlasciwosciEnum.ROGER_TW90_600_HS || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Naped) == WlasciwosciClasses.WartosciWlasciwosciEnum.ROGER_MONOS4 || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Naped) == WlasciwosciClasses.WartosciWlasciwosciEnum.ROGER_BE20)
                {
                    listaIdentyfikatorow.Add(String.Format("{0}|{1}", "PilotyDodatkoweIlosc", "PilotROGER_E80"));
                }
                else
                {
                    listaIdentyfikatorow.Add(String.Format("{0}|{1}", "PilotyDodatkoweIlosc", "PilotyDodatkoweIlosc"));
                }
            }
        }

        /// <summary>
        /// Builds a canopy key as end-type prefix + post dimension + LED colour suffix. A
        /// BramaPrzesuwna reads SlupNajazdowyDaszek and files the key under "SlupNajazdowyDaszek|",
        /// while other elements read Daszek under "Daszek|". For example, LED with TypLed Master,
        /// GetWymiarA 80 and KolorLed Bialy gives "Daszek|LED_Master_80_biala".
        /// </summary>
        private void GetDaszek(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            WlasciwosciClasses.Wlasciwosc wlDaszek = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Daszek);

            // For this gate the Daszek property is replaced entirely, so a gate without
            // SlupNajazdowyDaszek adds nothing even if it has Daszek.
            if (el is ProjectClasses.Elementy.BramaPrzesuwna)
                wlDaszek = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupNajazdowyDaszek);

            if (wlDaszek == null)
                return;

            string daszek = string.Empty;

            if (wlDaszek.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.D0Zaslepka)
            {
                daszek = "D0_";
            }
            else if (wlDaszek.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.D1Kula)
            {
                daszek = "D1_";
            }
            else if (wlDaszek.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.D2Koperta)
            {
                daszek = "D2_";
            }
            else if (wlDaszek.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.LED)
            {
                daszek = "LED_";
                var wlTyp = el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.TypLed);
                if (wlTyp != null && wlTyp.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Master)
                    daszek += "Master_";

            }
            else if (wlDaszek.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.D6Zaslepka)
            {
                daszek = "D6_";
            }

            // A non-gate element is cast to SlupStalowy, so any other element type carrying a
            // Daszek property would throw InvalidCastException here. The dimension is converted
            // with double.ToString, so whole numbers print without decimals.
            if (el is ProjectClasses.Elementy.BramaPrzesuwna)
            {
                daszek += ((double)(el as ProjectClasses.Elementy.BramaPrzesuwna).GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().Item1).ToString();
            }
            else
            {
                daszek += ((ProjectClasses.Elementy.SlupStalowy)el).GetWymiarA().ToString();
            }

            if (wlDaszek.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.LED)
            {
                WlasciwosciClasses.WartosciWlasciwosciEnum wArtoscWybrana = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.KolorLed);
                if (el is ProjectClasses.Elementy.BramaPrzesuwna)
                {
                    wArtoscWybrana = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupNajazdowyKolorLED);
                }
                if (wArtoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Bialy)
                {
                    daszek += "_biala";
                }
                else if (wArtoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.BialoPomaranczowy)
                {
                    daszek += "_biala_pom";
                }
                else if (wArtoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Pomaranczowy)
                {
                    daszek += "_pom";
                }

                // A universal-system gate/wicket post with an LED canopy also gets a separate D6
                // key built from the same GetWymiarA dimension.
                if (el.CzySlupekSystemUniwersalny() && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.SlupBramowyFurtkowy) == WlasciwosciClasses.WartosciWlasciwosciEnum.Tak)
                {
                    listaIdentyfikatorow.Add("Daszek|D6_" + ((ProjectClasses.Elementy.SlupStalowy)el).GetWymiarA().ToString());
                }
            }

            if (el is ProjectClasses.Elementy.BramaPrzesuwna)
            {
                listaIdentyfikatorow.Add("SlupNajazdowyDaszek|" + daszek);
            }
            else
            {
                listaIdentyfikatorow.Add("Daszek|" + daszek);
            }

        }

        /// <summary>
        /// Adds a surcharge key only when WycieciePodSkrzynke exists and is Tak. Przeslo uses its
        /// own key, while Furtka and both gate types share one. Other element types add nothing.
        /// </summary>
        private void GetDoplataZaWycieciePodSkrzynkaGazowa(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            {
                if (el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.WycieciePodSkrzynke) == null)
                    return;

                if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.WycieciePodSkrzynke) == WlasciwosciClasses.WartosciWlasciwosciEnum.Tak)
                {
                    if (el is ProjectClasses.Elementy.Przeslo)
                        listaIdentyfikatorow.Add("WycieciePodSkrzynkePrzeslo|Tak");
                    else if (el is ProjectClasses.Elementy.Furtka || el is ProjectClasses.Elementy.BramaDwuskrzydlowa || el is ProjectClasses.Elementy.BramaPrzesuwna)
                        listaIdentyfikatorow.Add("WycieciePodSkrzynkeFurtkaBrama|Tak");
                }
            }
        }

        /// <summary>
        /// Only the Typ3 and Inna values trigger the cut-out key. Przeslo uses its own key and the
        /// three gate/wicket types share one. The value itself is also priced through the plain
        /// Skrzynka identifier added in GetDoplatyPozostale.
        /// </summary>
        private void GetDoplataZaWycieciePodSkrzynkePocztowa(ProjectClasses.Elementy.Element el, List<string> listaIdentyfikatorow)
        {
            if (el.GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Skrzynka) == null)
                return;

            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Skrzynka) == WlasciwosciClasses.WartosciWlasciwosciEnum.Typ3 || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Skrzynka) == WlasciwosciClasses.WartosciWlasciwosciEnum.Inna)
            {
                if (el is ProjectClasses.Elementy.Przeslo)
                    listaIdentyfikatorow.Add("SkrzynkaPocztowaPrzeslo|Inna");
                else if (el is ProjectClasses.Elementy.Furtka || el is ProjectClasses.Elementy.BramaDwuskrzydlowa || el is ProjectClasses.Elementy.BramaPrzesuwna)
                    listaIdentyfikatorow.Add("SkrzynkaPocztowaFurtkaBrama|Inna");
            }
        }

        /// <summary>
        /// Returns the property enum name when the element has that property, otherwise an empty
        /// string. The selected value is not read.
        /// </summary>
        private string GetEnumNazwaWlasciwosci(ProjectClasses.Elementy.Element el, WlasciwosciClasses.NazwaWlasciwosciEnum nazwaWlasciwosci)
        {
            if (el.GetWlasciwosc(nazwaWlasciwosci) != null)
                return nazwaWlasciwosci.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Pobiera z właściwości wartość wybrana w formacie Nazwa.Aplikacyjna|Nazwa.Aplikacyjna
        /// </summary>
        /// <param name="el"></param>
        /// <param name="nazwaWlasciwosci"></param>
        /// <returns></returns>
        private string GetWartoscWybrana(ProjectClasses.Elementy.Element el, WlasciwosciClasses.NazwaWlasciwosciEnum nazwaWlasciwosci)
        {
            // For Lancuch properties the result is "<property>|<value enum name>", or "" for Brak.
            // Zakres properties give "<property>|<property>" only if some listaWartosci entry has
            // WarunekSpelniony. Every other type, or a missing property, gives "".
            var wl = el.GetWlasciwosc(nazwaWlasciwosci);
            if (wl == null)
                return string.Empty;

            if (wl.Typ == WlasciwosciClasses.TypWlasciwosci.Lancuch)
            {
                if (wl == null || wl.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Brak)
                    return string.Empty;
                string enumValue = wl.WartoscWybrana.ToString();

                // Outside WersjaPosesja, UchwytDoPlyt values lose the case-sensitive substrings
                // "Ocynk" and "duplex". Coating variants therefore fall onto one shared price key.
                if (el.WersjaPosesja == false)
                {
                    if (nazwaWlasciwosci == WlasciwosciClasses.NazwaWlasciwosciEnum.UchwytDoPlyt)
                    {
                        enumValue = enumValue.Replace("Ocynk", "").Replace("duplex", "");
                    }
                }

                return nazwaWlasciwosci.ToString() + "|" + enumValue;
            }
            else if (wl.Typ == WlasciwosciClasses.TypWlasciwosci.Zakres)
            {
                if (wl.listaWartosci.Any(q => q.WarunekSpelniony))
                    return nazwaWlasciwosci.ToString() + "|" + nazwaWlasciwosci.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the property under nazwaWlasciwosci but labels the key with nowaNazwaWlasciwosci,
        /// so one property can be priced under different table names. Unlike the two-argument
        /// overload, a Zakres property always yields the renamed pair without checking
        /// WarunekSpelniony, and no UchwytDoPlyt stripping is done.
        /// </summary>
        private string GetWartoscWybrana(ProjectClasses.Elementy.Element el, WlasciwosciClasses.NazwaWlasciwosciEnum nazwaWlasciwosci, WlasciwosciClasses.NazwaWlasciwosciEnum nowaNazwaWlasciwosci)
        {
            var wl = el.GetWlasciwosc(nazwaWlasciwosci);
            if (wl == null)
                return string.Empty;

            if (wl.Typ == WlasciwosciClasses.TypWlasciwosci.Lancuch)
            {
                if (wl == null || wl.WartoscWybrana == WlasciwosciClasses.WartosciWlasciwosciEnum.Brak)
                    return string.Empty;
                string enumValue = wl.WartoscWybrana.ToString();

                return nowaNazwaWlasciwosci.ToString() + "|" + enumValue;
            }
            else if (wl.Typ == WlasciwosciClasses.TypWlasciwosci.Zakres)
            {
                return nowaNazwaWlasciwosci.ToString() + "|" + nowaNazwaWlasciwosci.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Chooses the base-price source by WersjaPosesja and element type, and returns 0 when no
        /// branch applies. When WersjaPosesja is false, the panel-table methods are used per type.
        /// When it is true, SlupStalowy and CenterBox have their own methods, and other non-post
        /// elements use range prices with the per-m² table as fallback. The result is rounded to 2
        /// decimals.
        /// </summary>
        private double GetCenaPodstawowa(ProjectClasses.Elementy.Element el)
        {
            double cenaPodstawowa = 0;

            if (el == null)
                return cenaPodstawowa;

            if (el.WersjaPosesja == false)
            {
                // Type tests run in this order, and the first match wins.
                if (el is ProjectClasses.Elementy.Przeslo)
                {
                    cenaPodstawowa = GetCenaPanel(el);
                }
                else if (el is ProjectClasses.Elementy.BramaPrzesuwna)
                {
                    cenaPodstawowa = GetCenaBramaPrzesuwnaPanele(el);
                }
                else if (el is ProjectClasses.Elementy.BramaDwuskrzydlowa)
                {
                    cenaPodstawowa = GetCenaBramaDwuskrzydlowaPanele(el);
                }
                else if (el is ProjectClasses.Elementy.Furtka)
                {
                    cenaPodstawowa = GetCenaFurtkaPanele(el);
                }
                else if (el is ProjectClasses.Elementy.SlupStalowy)
                {
                    cenaPodstawowa = GetCenaSlupPanelowy(el);
                    // A zero from the panel-post table means no row was found, so the steel-post
                    // price is tried instead.
                    if (cenaPodstawowa == 0)
                    {
                        cenaPodstawowa = GetCenaSlupaStalowego(el);
                    }
                }
            }
            else if (el is ProjectClasses.Elementy.SlupStalowy)
            {
                cenaPodstawowa = GetCenaSlupaStalowego(el);
            }
            else if (el is ProjectClasses.Elementy.CenterBox)
            {
                cenaPodstawowa = this.GetCenterBoxCenaPodstawowa(el);
            }
            else if (!el.IsSlup())
            {
                cenaPodstawowa = GetZakresyPrice(el);
                // Zero from the range table is treated as no matching row, and the per-m² pricing
                // is used instead.
                if (cenaPodstawowa == 0)
                {
                    cenaPodstawowa = getCenaM2(el);
                }
            }

            return Math.Round(cenaPodstawowa, 2);
        }

        /// <summary>
        /// Looks up a price keyed by the post's Przekroj enum name, prefixed with "AL" when the
        /// element prefix contains "AL". It scales that price by the post height divided by 1000.
        /// For example, a looked-up 50 with height 2000 gives 100. Without a Przekroj property the
        /// result is 0.
        /// </summary>
        private double GetCenaSlupaStalowego(ProjectClasses.Elementy.Element el)
        {
            double cenaPodstawowa = 0;

            if (el.GetSlupStalowy().GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj) != null)
            {
                string przekrojSlupa = el.GetSlupStalowy().GetWlasciwosc(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj).WartoscWybrana.ToString();

                if (el.GetPrefix().Contains("AL"))
                {
                    przekrojSlupa = "AL" + przekrojSlupa;
                }
                cenaPodstawowa = this.GetCenaFromDoplatyPozostale(przekrojSlupa);
                cenaPodstawowa = cenaPodstawowa * el.GetSlupStalowy().GetWysokoscElementuForDrawing() / 1000.0;
            }

            return cenaPodstawowa;
        }

        /// <summary>
        /// Matches on identifikator_aplikacyjny alone, ignoring nazwa_aplikacyjna. A null
        /// identifier becomes "" and quotes are doubled. Callers in this class treat a result of 0
        /// as no price found and try a fallback.
        /// </summary>
        public double GetCenaFromDoplatyPozostale(string identyfikatorAplikacyjny)
        {
            string sql = String.Format("select cena from  CenyDoplatyRazem where identyfikator_aplikacyjny='{0}'", (identyfikatorAplikacyjny ?? string.Empty).Replace("'", "''"));
            using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
            {
                return sqlLiteService.GetDoubleValue(sql);
            }
        }

        /// <summary>
        /// Has two paths. A Przeslo whose pattern contains "SODALIT" is priced from the range table
        /// at a fixed reference width and scaled to its real width. Every other element uses
        /// Ceny_min_m2: rate per m² times width × height in metres, but never less than cena_min. A
        /// cena_min of -1 means no row, and the result is then 0.
        /// </summary>
        private double getCenaM2(ProjectClasses.Elementy.Element el)
        {
            string wzor = el.GetWzor().ToUpper();

            string sql = "";

            double cenaM2 = 0;

            if (el is ProjectClasses.Elementy.Przeslo && wzor.ToUpper().Contains("SODALIT"))
            {
                string nazwaZakresu = string.Format("{0}_{1}", el.GetPrefix(), wzor);
                double wysokosc = el.GetWysokoscElementuForDrawing();
                double szerokosc;

                // The reference width is 1000 for patterns containing "3" or "7", and 960
                // otherwise. For example, a range price of 300 for an element 2500 wide with
                // reference width 960 gives 300 × 2500 / 960 = 781.25.
                if (wzor.Contains("3") || wzor.Contains("7"))
                {
                    szerokosc = 1000;
                }
                else
                {
                    szerokosc = 960;
                }

                sql = string.Format("select cena from ceny_zakresy where upper(nazwa_zakresu) = '{0}' and (szer_min <= {1} and {1} <= szer_max) and (wys_min <= {2} and {2} <= wys_max )", nazwaZakresu.ToUpper(), szerokosc, wysokosc);

                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    cenaM2 = (sqlLiteService.GetDoubleValue(sql) * el.GetSzerokoscElementu()) / szerokosc;
                }
            }
            else
            {
                // MOF2G, MOF1F and MOF2F are all priced under the MOF1G row.
                if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.MOF2G || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.MOF1F || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.MOF2F)
                {
                    wzor = "MOF1G";
                }

                // AGAT is split by WariantWypelnienia into the AGAT2 and AGAT3 rows. Other
                // variants keep "AGAT".
                if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.AGAT && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.WariantWypelnienia) == WlasciwosciClasses.WartosciWlasciwosciEnum._50x30_20x20)
                {
                    wzor = "AGAT2";
                }
                else if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.AGAT && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.WariantWypelnienia) == WlasciwosciClasses.WartosciWlasciwosciEnum._50x30_25x25)
                {
                    wzor = "AGAT3";
                }

                sql = string.Format("select cena_min, cena_m2 from Ceny_min_m2 where upper(wzor)='{0}' and typelementu='{1}'", wzor.ToUpper(), el.GetPrefix());

                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    double[] wynikSqlLiteService = sqlLiteService.GetTwoDoubleValue(sql);

                    double cenaZaMetr = 0;
                    // -1 in the first slot is taken as no matching row, and the price stays 0.
                    if (wynikSqlLiteService[0] != -1)
                    {
                        double szerokosc = el.GetSzerokoscElementu() / 1000;

                        if (el is ProjectClasses.Elementy.Przeslo)
                        {
                            // A Przeslo is measured without its mounting clearance, like in
                            // GetZakresyPrice.
                            szerokosc = ((ProjectClasses.Elementy.Przeslo)el).GetSzerokoscBezLuzuMontazowego() / 1000;
                        }

                        double wysokosc = el.GetWysokoscElementuForDrawing() / 1000;
                        cenaZaMetr = wynikSqlLiteService[1] * szerokosc * wysokosc;

                        // The minimum price is a floor. For example, with a rate of 120, width
                        // 2000 and height 2000 the area price is 120 × 2 × 2 = 480, and a cena_min
                        // of 500 lifts it to 500.
                        if (cenaZaMetr < wynikSqlLiteService[0])
                        {
                            cenaZaMetr = wynikSqlLiteService[0];
                        }
                    }
                    cenaM2 = Math.Round(cenaZaMetr, 2);
                }
            }
            return cenaM2;
        }

        /// <summary>
        /// Looks up a price in ceny_zakresy for the row named "&lt;prefix&gt;_&lt;pattern&gt;"
        /// (compared in upper case) whose width and height ranges contain the element's size,
        /// bounds inclusive. The same MOF and AGAT remapping as getCenaM2 is applied. Returns 0
        /// when GetDoubleValue finds nothing, which makes GetCenaPodstawowa fall back to getCenaM2.
        /// </summary>
        private double GetZakresyPrice(ProjectClasses.Elementy.Element el)
        {
            double wysokosc = el.GetWysokoscElementuForDrawing();

            double szerokosc = el.GetSzerokoscElementu();

            // Przeslo and universal-system elements are matched on their width without mounting
            // clearance.
            if (el is ProjectClasses.Elementy.Przeslo || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                szerokosc = el.GetSzerokoscBezLuzuMontazowego();
            }

            string wzor = el.GetWzor().ToUpper();

            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.MOF2G || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.MOF1F || el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.MOF2F)
            {
                wzor = "MOF1G";
            }
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.AGAT && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.WariantWypelnienia) == WlasciwosciClasses.WartosciWlasciwosciEnum._50x30_20x20)
            {
                wzor = "AGAT2";
            }
            else if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.AGAT && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.WariantWypelnienia) == WlasciwosciClasses.WartosciWlasciwosciEnum._50x30_25x25)
            {
                wzor = "AGAT3";
            }

            // A universal-system element with no pattern is priced under "Uniwersalny". A Przeslo
            // width is then snapped up to a priced size: below 2000 becomes 2000, and strictly
            // between 2000 and 2500 becomes 2500. For example, 1800 becomes 2000 and 2200 becomes
            // 2500, while 2000 and widths of 2500 or more stay unchanged.
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wzor) == WlasciwosciClasses.WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia) == WlasciwosciClasses.WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                wzor = "Uniwersalny";

                if (el is ProjectClasses.Elementy.Przeslo)
                {
                    if (szerokosc > 2000 && szerokosc < 2500)
                        szerokosc = 2500;
                    else if (szerokosc < 2000)
                        szerokosc = 2000;
                }

            }

            string nazwaZakresu = string.Format("{0}_{1}", el.GetPrefix(), wzor);

            string sql = string.Format("select cena from ceny_zakresy where upper(nazwa_zakresu) = '{0}' and (szer_min <= {1} and {1} <= szer_max) and (wys_min <= {2} and {2} <= wys_max )", nazwaZakresu.ToUpper(), szerokosc, wysokosc);
            using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
            {
                return sqlLiteService.GetDoubleValue(sql);
            }
        }

        /// <summary>
        /// Requires an exact row match on the Wypelnienie enum name, the height, and the coating.
        /// The coating is "ZN" only when the Kolor value, in lower case, is "ocynk", so every other
        /// colour is priced as "DUPLEX".
        /// </summary>
        private double GetCenaPanel(ProjectClasses.Elementy.Element el)
        {
            double wysokosc = el.GetWysokoscElementuForDrawing();
            string wypelnienie = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wypelnienie).ToString();
            string wersja = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Kolor).ToString().ToLower() == "ocynk" ? "ZN" : "DUPLEX";

            string sql = string.Format("select cena from Ceny_panelowe_przeslo where Wypelnienie='{0}' and  Wysokosc={1} and Wersja='{2}'", wypelnienie, wysokosc, wersja);
            using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
            {
                return sqlLiteService.GetDoubleValue(sql);
            }
        }

        /// <summary>
        /// The branch is chosen by RodzajOgrodzenia. Solid and Specjal use Ceny_panelowe_min_m2:
        /// area in m² times cena_m2, floored at cena_min. Uniwersalny uses an exact row in
        /// Ceny_panelowe_furtki. Any other kind returns 0.
        /// </summary>
        private double GetCenaBramaPrzesuwnaPanele(ProjectClasses.Elementy.Element el)
        {
            double wysokosc = el.GetWysokoscElementuForDrawing();
            double szerokosc = el.GetSzerokoscElementu();
            WlasciwosciClasses.WartosciWlasciwosciEnum wypelnienie = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wypelnienie);
            string wersja = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Kolor).ToString().ToLower() == "ocynk" ? "ZN" : "DUPLEX";
            WlasciwosciClasses.WartosciWlasciwosciEnum wzor = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia);
            double cenaPanelu;
            if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Solid || wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Specjal)
            {
                List<string> kryteriaLista = new List<string>();
                kryteriaLista.Add("kolor = '" + wersja + "'");
                kryteriaLista.Add("Identyfikator = 'PS " + wzor.ToString().ToUpper() + "'");
                // Fill types not listed add no Identyfikator1 criterion, so the query then matches
                // on colour and identifier alone.
                if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.PanelFortis)
                {
                    kryteriaLista.Add("Identyfikator1 = '4W'");
                }
                else if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Panel2D)
                {
                    kryteriaLista.Add("Identyfikator1 = '2D'");
                }
                else if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil25x25diagonalnie || wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil15x15 || wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil20x20)
                {
                    kryteriaLista.Add("Identyfikator1 = 'P'");
                }

                if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Solid)
                {
                    // Only Solid adds a width band, split at 9000. A width of exactly 9000 falls
                    // in the lower band.
                    if (szerokosc <= 9000)
                    {
                        kryteriaLista.Add("Identyfikator2 = '6,00 - 08,99m'");
                    }
                    else
                    {
                        kryteriaLista.Add("Identyfikator2 = '9,00 - 12,00m'");
                    }
                }


                string sql = string.Format("select cena_min, cena_m2 from Ceny_panelowe_min_m2 where {0}", string.Join(" and ", kryteriaLista.ToArray()));
                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    double[] minimalaCennaM2 = sqlLiteService.GetTwoDoubleValue(sql);

                    // Dimensions are divided by 1000000 to give m². For example, height 1500 and
                    // width 5000 give 7.5 m², and at a rate of 100 that is 750 unless cena_min is
                    // higher.
                    cenaPanelu = Math.Round((wysokosc * szerokosc / 1000000) * minimalaCennaM2[1], 2);
                    if (cenaPanelu < minimalaCennaM2[0])
                    {
                        cenaPanelu = Math.Round(minimalaCennaM2[0], 2);
                    }
                }
            }
            else if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Uniwersalny)
            {
                List<string> kryteriaLista = new List<string>();
                kryteriaLista.Add("kolor = '" + wersja + "'");
                kryteriaLista.Add("wypelnienie = 'PS_U_P15'");
                // The table's wysokosc column is matched against the element's width, and its
                // szerokosc column against the element's height.
                kryteriaLista.Add("wysokosc = " + szerokosc.ToString());
                kryteriaLista.Add("szerokosc = " + wysokosc.ToString());
                string sql = string.Format("select cena from Ceny_panelowe_furtki where {0}", string.Join(" and ", kryteriaLista.ToArray()));
                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    cenaPanelu = Math.Round(sqlLiteService.GetDoubleValue(sql), 2);
                }
            }
            else
                return 0;

            return cenaPanelu;
        }

        /// <summary>
        /// Same structure as the sliding-gate method, but with "DS - &lt;kind&gt;" identifiers and
        /// "DS_U_P15" for Uniwersalny. There is no width band for Solid. Kinds other than Solid,
        /// Specjal and Uniwersalny return 0.
        /// </summary>
        private double GetCenaBramaDwuskrzydlowaPanele(ProjectClasses.Elementy.Element el)
        {
            double wysokosc = el.GetWysokoscElementuForDrawing();
            double szerokosc = el.GetSzerokoscElementu();
            WlasciwosciClasses.WartosciWlasciwosciEnum wypelnienie = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wypelnienie);
            string wersja = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Kolor).ToString().ToLower() == "ocynk" ? "ZN" : "DUPLEX";
            WlasciwosciClasses.WartosciWlasciwosciEnum wzor = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia);
            double cenaPanelu;
            if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Solid || wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Specjal)
            {
                List<string> kryteriaLista = new List<string>();
                kryteriaLista.Add("kolor = '" + wersja + "'");
                kryteriaLista.Add("Identyfikator = 'DS - " + wzor.ToString().ToUpper() + "'");
                if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.PanelFortis)
                {
                    kryteriaLista.Add("Identyfikator1 = '4W'");
                }
                else if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Panel2D)
                {
                    kryteriaLista.Add("Identyfikator1 = '2D'");
                }
                else if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil25x25diagonalnie || wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil15x15 || wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil20x20)
                {
                    kryteriaLista.Add("Identyfikator1 = 'P'");
                }

                string sql = string.Format("select cena_min, cena_m2 from Ceny_panelowe_min_m2 where {0}", string.Join(" and ", kryteriaLista.ToArray()));
                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    double[] minimalaCennaM2 = sqlLiteService.GetTwoDoubleValue(sql);

                    cenaPanelu = Math.Round((wysokosc * szerokosc / 1000000) * minimalaCennaM2[1], 2);
                    if (cenaPanelu < minimalaCennaM2[0])
                    {
                        cenaPanelu = Math.Round(minimalaCennaM2[0], 2);
                    }
                }
            }
            else if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Uniwersalny)
            {
                List<string> kryteriaLista = new List<string>();
                kryteriaLista.Add("kolor = '" + wersja + "'");
                kryteriaLista.Add("wypelnienie = 'DS_U_P15'");
                // As for the sliding gate, the wysokosc column is compared with the width and the
                // szerokosc column with the height.
                kryteriaLista.Add("wysokosc = " + szerokosc.ToString());
                kryteriaLista.Add("szerokosc = " + wysokosc.ToString());
                string sql = string.Format("select cena from Ceny_panelowe_furtki where {0}", string.Join(" and ", kryteriaLista.ToArray()));
                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    cenaPanelu = Math.Round(sqlLiteService.GetDoubleValue(sql), 2);
                }
            }
            else
                return 0;

            return cenaPanelu;
        }

        /// <summary>
        /// First tries an exact row in Ceny_panelowe_furtki, forcing width 1000 for Uniwersalny,
        /// and returns it if positive. Otherwise Solid and Specjal fall back to
        /// Ceny_panelowe_min_m2 with the area × rate, floored at the minimum. Every other kind
        /// returns the first lookup's non-positive result.
        /// </summary>
        private double GetCenaFurtkaPanele(ProjectClasses.Elementy.Element el)
        {
            double wysokosc = el.GetWysokoscElementuForDrawing();
            double szerokosc = el.GetSzerokoscElementu();
            WlasciwosciClasses.WartosciWlasciwosciEnum wypelnienie = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Wypelnienie);
            string wersja = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Kolor).ToString().ToLower() == "ocynk" ? "ZN" : "DUPLEX";
            WlasciwosciClasses.WartosciWlasciwosciEnum wzor = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajOgrodzenia);

            if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Uniwersalny)
            {
                szerokosc = 1000;
            }

            List<string> kryteriaLista = new List<string>();
            kryteriaLista.Add("kolor = '" + wersja + "'");

            kryteriaLista.Add("wysokosc = " + szerokosc.ToString());
            kryteriaLista.Add("szerokosc = " + wysokosc.ToString());

            // A kind other than these three adds no wypelnienie criterion, so that query matches
            // on colour and dimensions only.
            if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Solid)
                kryteriaLista.Add("wypelnienie = 'F_SOLID'");
            else if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Specjal)
                kryteriaLista.Add("wypelnienie = 'F_SPECJAL'");
            else if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Uniwersalny)
                if (wypelnienie == WlasciwosciClasses.WartosciWlasciwosciEnum.Profil15x15)
                {
                    kryteriaLista.Add("wypelnienie = 'F_U_P15'");
                }
                else
                {
                    kryteriaLista.Add("wypelnienie = 'F_UNI_0W'");
                }


            string sql = string.Format("select cena from Ceny_panelowe_furtki where {0}", string.Join(" and ", kryteriaLista.ToArray()));

            double cenaPanelu;
            using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
            {
                cenaPanelu = Math.Round(sqlLiteService.GetDoubleValue(sql), 2);
                if (cenaPanelu > 0)
                    return cenaPanelu;
            }

            // This fallback uses the element's real width, because only Uniwersalny had its width
            // forced to 1000.
            if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Solid || wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Specjal)
            {
                kryteriaLista = new List<string>();
                kryteriaLista.Add("kolor = '" + wersja + "'");
                if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Solid)
                {
                    kryteriaLista.Add("Identyfikator = 'F SOLID'");
                }
                else if (wzor == WlasciwosciClasses.WartosciWlasciwosciEnum.Specjal)
                {
                    kryteriaLista.Add("Identyfikator = 'F SPECJAL'");
                }

                sql = string.Format("select cena_min, cena_m2 from Ceny_panelowe_min_m2 where {0}", string.Join(" and ", kryteriaLista.ToArray()));
                using (SQLLiteServiceCennik sqlLiteService = new SQLLiteServiceCennik(true))
                {
                    double[] minimalaCennaM2 = sqlLiteService.GetTwoDoubleValue(sql);

                    cenaPanelu = Math.Round((wysokosc * szerokosc / 1000000) * minimalaCennaM2[1], 2);
                    if (cenaPanelu < minimalaCennaM2[0])
                    {
                        cenaPanelu = Math.Round(minimalaCennaM2[0], 2);
                    }
                    return cenaPanelu;
                }
            }
            else
                return cenaPanelu;
        }

        /// <summary>
        /// Builds a key from the Przekroj enum name with underscores removed and 'x' replaced by
        /// '_', then the height, then "_ZN" or "_DUPLEX". For example, _100x100 at 2000 in Ocynk
        /// gives "100_100_2000_ZN". If that finds no price (0), it retries once with the height
        /// raised by 100, as in "100_100_2100_ZN".
        /// </summary>
        public double GetCenaSlupPanelowy(ProjectClasses.Elementy.Element el)
        {
            WlasciwosciClasses.WartosciWlasciwosciEnum przekroj = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj);
            double wysokosc = el.GetWartoscWybranaDouble(WlasciwosciClasses.NazwaWlasciwosciEnum.Wysokosc);
            WlasciwosciClasses.WartosciWlasciwosciEnum kolor = el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Kolor);
            string s = przekroj.ToString().Replace("_", String.Empty).Replace("x", "_");
            s = s + "_" + wysokosc.ToString();
            // Only the Ocynk colour gives "_ZN". Every other colour, including a missing one,
            // gives "_DUPLEX".
            if (kolor == WlasciwosciClasses.WartosciWlasciwosciEnum.Ocynk)
            {
                s += "_ZN";
            }
            else
            {
                s += "_DUPLEX";
            }
            double cena = GetCenaFromDoplatyPozostale(s);
            if (cena == 0)
            {
                s = przekroj.ToString().Replace("_", String.Empty).Replace("x", "_");
                s = s + "_" + (wysokosc + 100).ToString();
                if (kolor == WlasciwosciClasses.WartosciWlasciwosciEnum.Ocynk)
                {
                    s += "_ZN";
                }
                else
                {
                    s += "_DUPLEX";
                }
                cena = GetCenaFromDoplatyPozostale(s);
            }
            return cena;
        }

        /// <summary>
        /// ElementPaxBox is priced under the fixed key "PaczkoBox". Other boxes get "FPR_" or
        /// "FGL_" according to Przetloczenie, followed by a Domofon suffix. For example,
        /// ZPrzetloczeniem with ZestawSrebrny gives "FPR_ZWYC". A Domofon value not listed leaves
        /// the bare prefix as the key.
        /// </summary>
        private double GetCenterBoxCenaPodstawowa(ProjectClasses.Elementy.Element el)
        {
            string identyfikator = string.Empty;
            if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.RodzajElementu) == WlasciwosciClasses.WartosciWlasciwosciEnum.ElementPaxBox)
            {
                identyfikator = "PaczkoBox";
            }
            else
            {
                if (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Przetloczenie) == WlasciwosciClasses.WartosciWlasciwosciEnum.ZPrzetloczeniem)
                {
                    identyfikator = "FPR_";
                }
                else
                {
                    identyfikator = "FGL_";
                }
                switch (el.GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Domofon))
                {
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.Brak:
                        identyfikator += "BEZWYC";
                        break;
                    // All four ready-made intercom sets share the same cut-out suffix, including
                    // Hikvision.
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.ZestawBrazowy:
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.ZestawSrebrny:
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.ZestawZloty:
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.ZestawHikvision:
                        identyfikator += "ZWYC";
                        break;
                    case WlasciwosciClasses.WartosciWlasciwosciEnum.ZestawKlienta:
                        identyfikator += "NIESWYC";
                        break;
                }
            }
            return this.GetCenaFromDoplatyPozostale(identyfikator);
        }

        public void CloseConnection()
        {

        }

    }
}
