/*
 * Builds an order code and an order description for this element by concatenating fragments taken
 * from its selected property values. One of three layouts is chosen: aluminium when the prefix
 * contains "AL", Posesja when WersjaPosesja is true, and Przemysł otherwise. GetPrefix reads the
 * SystemOgrodzen of the active segment in the shared ProjektService.projekt, so the chosen layout,
 * the database filters and the SerwisOgrodzen calls all depend on that global state at the moment
 * of the call. Other methods size the element through SerwisOgrodzen and fill one reusable
 * SlupStalowy, kept in dodatkowySlupNajazdowy, from the element's own SlupNajazdowy* properties.
 */
using ObleTix;
using ObleTix.Konstrukcje;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Xml.Serialization;
using PrzekrojSlupa = TelmeRo.WlasciwosciClasses.PrzekrojSlupa;

namespace TelmeRo.ProjectClasses.Elementy
{
    /// <summary>
    /// The bool constructor sets WersjaPosesja, which selects between the Posesja and Przemysł
    /// layouts whenever the prefix lacks "AL". The parameterless constructor leaves WersjaPosesja
    /// at its base value.
    /// </summary>
    public class BramaPrzesuwna : ElementNieSlup
    {
        /// <summary>
        /// Every prefix variant starts with this value: it is used alone, as "AL_" + prefix, or as
        /// prefix + Element.prefixPanelowe.
        /// </summary>
        private static readonly string prefix = "P";
        /// <summary>
        /// Added to the vertical offset of the extra post in GetObiektDodatkowegoSlupaNajazdowego.
        /// With the default 0, that offset is 100 for a side approach, or minus half the post width
        /// for a front approach.
        /// </summary>
        public double luzPomiedzySlupami = 0d;
        /// <summary>
        /// Created on first need and then reused and refilled on every
        /// GetObiektDodatkowegoSlupaNajazdowego call. It is reset to null when SlupNajazdowy is
        /// Brak.
        /// </summary>
        public SlupStalowy dodatkowySlupNajazdowy;

        /// <summary>
        /// XmlIgnore keeps this field out of the serialized XML, so after deserialization it holds
        /// its initializer value Brak.
        /// </summary>
        [XmlIgnore]
        public WartosciWlasciwosciEnum MinimalnyPrzekrojSlupaProwadzacego = WartosciWlasciwosciEnum.Brak;

        /// <summary>
        /// Builds the code fragment by fragment, with "_" separating groups. For example, in the
        /// aluminium branch with KierunekOtwierania L and SposobOtwierania Reczna, the part after
        /// the width reads "_L^RS_". The neighbours elLewy and elPrawy are read only in the Posesja
        /// branch with SystemUniwersalny.
        /// </summary>
        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            // Read once and used only inside the Posesja branch. There every access goes through
            // WartoscWybrana, so a null result from GetWlasciwosc would throw there.
            Wlasciwosc wlasciwoscZwalidowana = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            string result = string.Empty;
            // GetPrefix returns "AL_P" only when the active segment is Aluminium. This branch
            // therefore follows the project's active segment rather than anything stored on this
            // element.
            if (this.GetPrefix().Contains("AL"))			// Ogrodzenie aluminiowe
            {
                result += "A";
                result += "PS";
                result += "A";
                result += "_";
                result += this.GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak); // w aluminiowym nie ma rodzajów ogrodzeń
                result += "_";
                result += this.GetWysokosc();
                result += "_";
                result += this.GetSzerokosc();
                result += "_";
                result += this.GetKierunek1();
                result += this.GetKierunek2();
                result += this.GetObsluga();
                result += this.GetNietypowosc();
                result += "_";
                result += this.GetKolor1();
                result += this.GetKolor2();
                result += "_";
                result += this.GetKolorCeownikow1();
                result += this.GetKolorCeownikow2();
                result += this.GetRozstawProfiliAL();
                result += this.GetKodUzupelniajacyCSVFromDB(true);
            }
            else if (this.WersjaPosesja == true)  // Posesja
            {
                result += this.GetSystem();
                result += "PS";
                result += this.GetWykonczenie();
                result += "_";
                // SystemUniwersalny passes its own value to GetTypOgrodzenia and appends "R" after
                // the shape. Every other kind passes Brak and gets no "R".
                if (wlasciwoscZwalidowana.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += this.GetTypOgrodzenia(WartosciWlasciwosciEnum.SystemUniwersalny);
                    result += this.GetKsztalt();
                    result += "R";
                }
                else
                {
                    result += this.GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak);
                    result += this.GetKsztalt();
                }
                result += "_";
                result += this.GetWysokosc();
                result += "_";
                result += this.GetSzerokosc();
                // This segment exists only for SystemUniwersalny. When GetSlupyKodUniwersalne
                // returns an empty string, the code still gets this "_", which produces "__" once
                // the next separator is added.
                if (wlasciwoscZwalidowana.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += "_";
                    result += this.GetSlupyKodUniwersalne(elLewy, elPrawy);
                }
                result += "_";
                // The grot segment brings its own trailing "_". It appears only for NOFpionowe
                // when Wzor is not KWARC, so for other combinations the direction letter follows
                // the width separator directly.
                if (wlasciwoscZwalidowana.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe && this.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                {
                    result += this.GetGroty();
                    result += "_";
                }
                result += this.GetKierunek1();
                // Non-universal gates get "^" plus the SposobOtwierania letter, while
                // SystemUniwersalny always gets the fixed "^R". GetKierunek1 already returns "U"
                // in the universal case.
                if (wlasciwoscZwalidowana.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += this.GetKierunek2();
                    result += this.GetObsluga();
                }
                else
                {
                    result += this.GetListwaZebata();
                    result += "R";
                }
                result += this.GetNietypowosc();
                result += "_";
                result += this.GetKolor1();
                result += this.GetKolor2();
                result += "_";
                // SystemUniwersalny replaces the channel colours and the supplementary database
                // code with the fixed "^^^".
                if (wlasciwoscZwalidowana.WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    result += this.GetKolorCeownikow1();
                    result += this.GetKolorCeownikow2();
                    result += this.GetKodUzupelniajacyCSVFromDB(false);
                }
                else
                {
                    result += "^^^";
                }
            }
            else				// Przemysł
            {
                result += this.GetSystem();
                result += "PS";
                result += this.GetWykonczenie();
                result += "_";
                result += this.GetTypOgrodzeniaPrzemysl();
                result += this.GetWypelnieniaPrzemysl();
                result += "_";
                result += this.GetWysokosc();
                result += "_";
                result += this.GetSzerokosc();
                result += "_";
                result += this.GetKierunek1();
                result += this.GetKierunek2();
                result += this.GetObsluga();
                result += this.GetNietypowosc();
                result += "_";
                result += this.GetKolor1();
                result += this.GetKolor2();
                result += "_";
                result += this.GetIlosc();
                result += this.GetWyciecie();
            }
            return result;
        }

        /// <summary>
        /// A fixed placeholder. Only the universal Posesja code uses it, followed by "R".
        /// </summary>
        private string GetListwaZebata()
        {
            return "^";
        }

        /// <summary>
        /// SystemUniwersalny takes precedence over the selected direction. Any direction other than
        /// L, including an unset one, yields "P".
        /// </summary>
        private string GetKierunek1()
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "U";
            }
            else if (this.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.L)
            {
                return "L";
            }
            else
            {
                return "P";
            }
        }

        /// <summary>
        /// Maps the post section to a fixed code. With opening P the left neighbour is read,
        /// otherwise the right one. A missing neighbour or an unmapped section gives
        /// an empty string, which still leaves the separator in the code.
        /// </summary>
        private string GetSlupyKodUniwersalne(Element elLewy, Element elPrawy)
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P)
            {
                if (elLewy != null)
                {
                    // Both sections whose part after "__" is 80x40x2 give "1616", and both ending
                    // in 80x60x2 give "8686". The part before "__" does not change the result.
                    switch (elLewy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum._80x40x2__80x40x2:
                        case WartosciWlasciwosciEnum._80x60x2__80x40x2:
                            return "1616";
                        case WartosciWlasciwosciEnum._80x40x2__80x60x2:
                        case WartosciWlasciwosciEnum._80x60x2__80x60x2:
                            return "8686";
                        default:
                            return "";
                    }
                }
            }
            else
            {
                if (elPrawy != null)
                {
                    switch (elPrawy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                    {
                        case WartosciWlasciwosciEnum._80x40x2__80x40x2:
                        case WartosciWlasciwosciEnum._80x60x2__80x40x2:
                            return "1616";
                        case WartosciWlasciwosciEnum._80x40x2__80x60x2:
                        case WartosciWlasciwosciEnum._80x60x2__80x60x2:
                            return "8686";
                        default:
                            return "";
                    }
                }
            }
            // Reached only when the neighbour chosen by the direction is null. The other neighbour
            // is never consulted as a fallback.
            return "";
        }

        /// <summary>
        /// A fixed "^" that fills the second direction position in every layout that calls it.
        /// </summary>
        private string GetKierunek2()
        {
            return "^";
        }

        /// <summary>
        /// Returns "A", "T" or "R" for the three listed values. Any other selection yields an empty
        /// string, which shortens the code by one character and shifts every later position.
        /// </summary>
        private string GetObsluga()
        {
            var result = "";
            switch (this.GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.PodNaped:
                    result = "A";
                    break;
                case WartosciWlasciwosciEnum.Automatyczny:
                    result = "T";
                    break;
                case WartosciWlasciwosciEnum.Reczna:
                    result = "R";
                    break;
            }
            return result;
        }

        /// <summary>
        /// A fixed "S" written after the direction and operation letters in every layout.
        /// </summary>
        private string GetNietypowosc()
        {
            return "S";
        }

        /// <summary>
        /// Collects description parts in order, drops the empty ones and joins the rest with single
        /// spaces. A "|" followed by "Opcje:" separates the main description from the options list.
        /// </summary>
        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            var wlasciwoscZwalidowana = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            var opis = new List<string>();

            if (GetPrefix().Contains("AL"))			// Ogrodzenie aluminiowe
            {
                opis.Add(this.GetSystemOpis());
                opis.Add("brama PS");
                opis.Add(this.GetWzorOpis());
                opis.Add(this.GetWymiarOpis());
                opis.Add(this.GetWyciecieOpis());
                opis.Add("|");
                opis.Add("Opcje:");
                opis.Add(this.GetKierunekOpis());
                opis.Add(this.GetObslugaOpis());
                opis.Add(this.GetZamekKlamki());
                // Concatenated without a separator, so the roof bracket follows the post bracket
                // directly, for example "Słup:[x][y]".
                opis.Add(this.GetSlupProwadzacyOpis() + this.GetDaszekNaSlupProwadzacyOpis());
                opis.Add(this.GetNajazdOpis());
                opis.Add(this.GetKolorOpis() + this.GetKolorCeownikowOpis());
            }
            else if (WersjaPosesja == true)			// Posesja
            {
                opis.Add(this.GetSystemOpis());
                // The universal variant uses fixed texts for direction, filling and roof.
                // GetObslugaOpis(true) always returns "Obsługa:[Ręczna]" here, because
                // WersjaPosesja is true in this branch.
                if (wlasciwoscZwalidowana.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    opis.Add("Brama PS");
                    opis.Add("UNIWERSALNA");
                }
                else
                {
                    opis.Add("brama PS");
                    opis.Add(this.GetWzorOpis());
                }
                opis.Add(this.GetWymiarOpis());
                opis.Add(this.GetWyciecieOpis());
                opis.Add("|");
                opis.Add("Opcje:");
                if (wlasciwoscZwalidowana.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    opis.Add("Kierunek:[Uniwersalna]");
                    opis.Add(this.GetObslugaOpis(true));
                    opis.Add("Wypełnienie:[Profil]");
                    opis.Add(this.GetSlupyOpis(elLewy, elPrawy));
                    opis.Add("Daszek:[Zaślepka D6]");
                    opis.Add(this.GetKolorOpis() + this.GetKolorCeownikowOpis());
                }
                else
                {
                    // Typ is omitted for the KWARC pattern. The grot text depends only on
                    // NOFpionowe here, while in the code it also requires the pattern not to be
                    // KWARC.
                    if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                    {
                        opis.Add(this.GetTypOpis());
                    }
                    if (wlasciwoscZwalidowana.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe)
                    {
                        opis.Add(this.GetGrotOpis());
                    }
                    opis.Add(this.GetKierunekOpis());
                    opis.Add(this.GetObslugaOpis());
                    opis.Add(this.GetZamekKlamki());
                    opis.Add(this.GetSlupProwadzacyOpis() + this.GetDaszekNaSlupProwadzacyOpis());
                    opis.Add(this.GetNajazdOpis());
                    opis.Add(this.GetKolorOpis() + this.GetKolorCeownikowOpis());
                }
            }
            else									// Przemysł
            {
                opis.Add("Brama PS");
                // The fence kind is written as its report text rather than as the raw enum value.
                opis.Add(GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).GetWartoscWybranaForReport(true));
                opis.Add(GetWymiarOpis());
                opis.Add("|");
                opis.Add("Opcje:");
                opis.Add(this.GetOpcjeWykonczenie());
                opis.Add(this.GetWypelnieniePaneloweOpis());
                opis.Add(this.GetKierunekOpis());
                opis.Add(this.GetObslugaOpis());
                opis.Add(this.GetKolorOpisPanelowe());

            }
            // Removes only exact empty strings, such as GetNajazdOpis with no matching value or
            // GetSlupyOpis with no neighbour. Join therefore leaves no double spaces in their
            // place.
            opis.RemoveAll(x => x == "");
            return string.Join(" ", opis.ToArray());
        }

        /// <summary>
        /// Removes every space from the Wartosc text of the selected Przekroj record. A null
        /// element gives an empty string instead of throwing.
        /// </summary>
        private string GetPrzekroj(Element element)
        {
            if (element != null)
            {
                return element.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).GetRekordWartoscWlasciwosciWybranej().Wartosc.Replace(" ", "");
            }
            return "";
        }


        /// <summary>
        /// The first two cases start with a space because the result is appended directly after
        /// "Obsługa:[...]" at the call site. The third case has no leading space and attaches to
        /// the closing bracket.
        /// </summary>
        private string GetNapedOpis()
        {
            switch (this.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped))
            {
                case WartosciWlasciwosciEnum.Marantec860:
                    return " Napęd:[Marantec 860]";
                case WartosciWlasciwosciEnum.Marantec861:
                    return " Napęd:[Marantec 861]";
                case WartosciWlasciwosciEnum.ROGER_TW90_600_HS:
                    return "[Pod napęd ROGER]";
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string when Najazd is neither of the two values, and the caller then
        /// drops it.
        /// </summary>
        private string GetNajazdOpis()
        {
            switch (GetWlasciwosc(NazwaWlasciwosciEnum.Najazd).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.NajazdBoczny:
                    return "Najazd:[Boczny]";
                case WartosciWlasciwosciEnum.OdCzolaSlupa:
                    return "Najazd:[Czołowy]";
            }
            return "";
        }

        /// <summary>
        /// Any direction other than L is described as Prawa.
        /// </summary>
        private string GetKierunekOpis()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana == WartosciWlasciwosciEnum.L)
            {
                return "Kierunek:[Lewa]";
            }
            else
            {
                return "Kierunek:[Prawa]";
            }
        }
        /// <summary>
        /// With WersjaPosesja true, an automatic gate shows the RodzajNapedu record text plus the
        /// drive text, and any other selection shows its own record text. Outside Posesja the
        /// labels are fixed, and everything except PodNaped and Automatyczny reads as Ręczna.
        /// </summary>
        private string GetObslugaOpis(bool uniwersalny = false)
        {
            Wlasciwosc wlasciwosc = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);

            if (this.WersjaPosesja == true)
            {
                if (uniwersalny == true)
                {
                    return "Obsługa:[Ręczna]";
                }

                if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                {
                    Wlasciwosc wlasciwoscEnum = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajNapedu);
                    return "Obsługa:[" + wlasciwoscEnum.GetRekordWartoscWlasciwosciWybranej().Wartosc + "]" + GetNapedOpis();
                }
                else
                {
                    return "Obsługa:[" + wlasciwosc.GetRekordWartoscWlasciwosciWybranej().Wartosc + "]";
                }
            }
            if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.PodNaped)
            {
                return "Obsługa:[Pod napęd z listwą]";
            }
            else if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
            {
                return "Obsługa:[TOP]";
            }
            return "Obsługa:[Ręczna]";
        }
        /// <summary>
        /// Chooses the neighbour the same way as GetSlupyKodUniwersalne: opening P reads elLewy,
        /// anything else reads elPrawy. Both brackets are filled from that one neighbour's section.
        /// </summary>
        private string GetSlupyOpis(Element elLewy, Element elPrawy)
        {
            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P)
            {
                if (elLewy != null)
                {
                    return "Słup prowadzący:[" + this.GetPrzekroj(elLewy) + "] Słup najazdowy:[" + this.GetPrzekroj(elLewy) + "]";
                }
            }
            else
            {
                if (elPrawy != null)
                {
                    return "Słup prowadzący:[" + this.GetPrzekroj(elPrawy) + "] Słup najazdowy:[" + this.GetPrzekroj(elPrawy) + "]";
                }
            }
            return "";
        }

        /// <summary>
        /// Uses the WartoscWybranaBiuroProjektowe text of SlupProwadzacyPrzekroj rather than the
        /// enum value.
        /// </summary>
        private string GetSlupProwadzacyOpis()
        {
            string opis = "";
            opis += "Słup:[" + this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj).WartoscWybranaBiuroProjektowe + "]";
            return opis;
        }

        /// <summary>
        /// Any ending other than LED is shown as its bracketed WartoscWybranaBiuroProjektowe text.
        /// For LED, an LED colour outside the three listed leaves kolorStr empty, giving "[Lampa
        /// LED ]".
        /// </summary>
        private string GetDaszekNaSlupProwadzacyOpis()
        {
            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie).WartoscWybrana != WartosciWlasciwosciEnum.LED)
            {
                return "[" + this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie).WartoscWybranaBiuroProjektowe + "]";
            }
            else
            {
                var kolor = this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed).WartoscWybrana;
                String kolorStr = "";
                if (kolor == WartosciWlasciwosciEnum.Pomaranczowy)
                    kolorStr = "pom.";
                else if (kolor == WartosciWlasciwosciEnum.Bialy)
                    kolorStr = "biała";
                else if (kolor == WartosciWlasciwosciEnum.BialoPomaranczowy)
                    kolorStr = "biało-pom.";
                return "[Lampa LED " + kolorStr + "]";
            }
        }


        /// <summary>
        /// Leaves WersjaPosesja at its base default. XmlSerializer, whose XmlIgnore attribute this
        /// class uses, needs a public parameterless constructor to create objects.
        /// </summary>
        public BramaPrzesuwna() : base()
        {
        }

        public BramaPrzesuwna(bool wersjaPosesja) : base()
        {
            this.WersjaPosesja = wersjaPosesja;
        }

        /// <summary>
        /// false gives "P" + prefixPanelowe and true gives "P". This overload never produces the
        /// "AL_" prefix.
        /// </summary>
        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            if (!wersjaPosesja)
            {
                return BramaPrzesuwna.prefix + Element.prefixPanelowe;
            }
            return BramaPrzesuwna.prefix;
        }

        /// <summary>
        /// Stal gives "P", Aluminium gives "AL_P" and Panele gives "P" + prefixPanelowe. Any
        /// unlisted system falls back to "P".
        /// </summary>
        public static string GetPrefixStatic(SystemOgrodzen systemOgrodzen)
        {
            switch (systemOgrodzen)
            {
                case SystemOgrodzen.Stal:
                    return BramaPrzesuwna.prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + BramaPrzesuwna.prefix;
                case SystemOgrodzen.Panele:
                    return BramaPrzesuwna.prefix + Element.prefixPanelowe;
            }
            return BramaPrzesuwna.prefix;
        }

        /// <summary>
        /// Ignores instance state and returns the same result as GetPrefixStatic(bool) for the same
        /// argument.
        /// </summary>
        public override string GetPrefix(bool wersjaPosesja)
        {
            if (!wersjaPosesja)
            {
                return BramaPrzesuwna.prefix + Element.prefixPanelowe;
            }
            return BramaPrzesuwna.prefix;
        }

        /// <summary>
        /// Reads the active segment of the global project, not this element. When no segment is
        /// active, Panele is used. Calling GetAktywnyOdcinek twice assumes the active segment does
        /// not change between the check and the read.
        /// </summary>
        public override string GetPrefix()
        {
            SystemOgrodzen systemOgrodzen = ProjektService.projekt.obrys.GetAktywnyOdcinek() != null ? ProjektService.projekt.obrys.GetAktywnyOdcinek().SystemOgrodzen : SystemOgrodzen.Panele;
            switch (systemOgrodzen)
            {
                case SystemOgrodzen.Stal:
                    return BramaPrzesuwna.prefix;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + BramaPrzesuwna.prefix;
                case SystemOgrodzen.Panele:
                    return BramaPrzesuwna.prefix + Element.prefixPanelowe;
            }
            return BramaPrzesuwna.prefix;
        }

        /// <summary>
        /// Both this method and KierunekOtwieraniaPrawy return false when the direction is neither
        /// L nor P.
        /// </summary>
        public bool KierunekOtwieraniaLewy()
        {
            return this.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L;
        }

        public bool KierunekOtwieraniaPrawy()
        {
            return this.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.P;
        }

        /// <summary>
        /// Takes the neighbour on the side opposite the opening: elPrawy for opening L, otherwise
        /// elLewy. When that neighbour is a SlupStalowy mounted with Montaz Stopa, Przeswit is
        /// forced to 100 and the method returns before the reset below.
        /// </summary>
        public override void UstawWlasciwosciNaPodstawieSasiadow(Element elLewy, Element elPrawy)
        {
            SlupStalowy slupStalowyZNajazdem = this.KierunekOtwieraniaLewy() ? elPrawy as SlupStalowy : elLewy as SlupStalowy;

            Wlasciwosc wlasciwoscPrzeswit = this.GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit);

            if (slupStalowyZNajazdem != null && slupStalowyZNajazdem.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.Stopa)
            {
                wlasciwoscPrzeswit.WartoscWybranaDouble = 100;
                return;
            }
            // Resets the selection to the default only when it equals exactly -10000 and differs
            // from the default. Any other non-default value, for example 50, is kept.
            if (wlasciwoscPrzeswit != null && wlasciwoscPrzeswit.GetWartoscDomyslnaDouble() != wlasciwoscPrzeswit.GetWartoscWybranaDouble() && wlasciwoscPrzeswit.GetWartoscWybranaDouble() == -10000)
            {
                wlasciwoscPrzeswit.SetWartoscDomyslnaToWybrana();
            }
        }

        /// <summary>
        /// The height passed to SerwisOgrodzen is the post-length height plus Przeswit. The AL flag
        /// again comes from GetPrefix, so it follows the active segment.
        /// </summary>
        public double SzerokoscPrzeciwwagi()
        {
            return new SerwisOgrodzen().GetNaddatekPrzeciwWagi(GetSzerokoscElementu(), GetWysokoscElementuForDlugoscSlupa() + GetPrzeswit(), GetWzor(), GetPrefix().Contains("AL"), GetRodzajOgrodzenia());
        }

        /// <summary>
        /// Uses the same width and height inputs as SzerokoscPrzeciwwagi, but passes the filling
        /// variant instead of the aluminium flag.
        /// </summary>
        public double SzerokoscKsztaltownikaCzolowego()
        {
            return new SerwisOgrodzen().GetSzerokoscKsztaltownikaCzolowegoBramyPrzesuwnej(GetSzerokoscElementu(), GetWysokoscElementuForDlugoscSlupa() + GetPrzeswit(), GetWzor(), GetWariantWypelnienia());
        }

        /// <summary>
        /// For example, a width of 4000 with a counterweight allowance of 1500 gives 5500.
        /// </summary>
        public double SzerokoscCalkowitaZPrzeciwwaga()
        {
            return GetSzerokoscElementu() + SzerokoscPrzeciwwagi();
        }

        /// <summary>
        /// Builds filter strings for the database lookup, with Wysokosc bounded as wysokosc_od
        /// &lt;= Wysokosc &lt;= wysokosc_do. For example, a Posesja gate with automatic operation
        /// adds Rodzaj_bramy='PS TOP', and a manual one adds 'PS'. SystemUniwersalny filters on
        /// Rodzaj_ogrodzenia without wypelnienie or Rodzaj_bramy.
        /// </summary>
        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            List<string> warunki = new List<string>();
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                warunki.Add(String.Format("symbol_elementu='{0}'", GetPrefix()));
                warunki.Add(String.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
                warunki.Add(String.Format("wysokosc_od<={0}", Wysokosc));
                warunki.Add(String.Format("wysokosc_do>={0}", Wysokosc));
            }
            else
            {
                warunki.Add(String.Format("symbol_elementu='{0}'", GetPrefix()));
                warunki.Add(String.Format("wysokosc_od<={0}", Wysokosc));
                warunki.Add(String.Format("wysokosc_do>={0}", Wysokosc));
                if (WersjaPosesja == true)
                {
                    warunki.Add(String.Format("wypelnienie='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString()));
                    string rodzajBramy = "PS";
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        rodzajBramy += " TOP";
                    }
                    warunki.Add(String.Format("Rodzaj_bramy='{0}'", rodzajBramy));
                }
                else
                {
                    warunki.Add(String.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()));
                }
            }

            return GetWydluzenieSlupaFromDB(warunki);
        }

        /// <summary>
        /// Throws InvalidOperationException when the property is missing. Otherwise it runs
        /// FastWayWarunekSpelniony on the element returned by Copy() rather than on this one, keeps
        /// the values whose WarunekSpelniony is set, and orders them by the integer before the
        /// first 'x'. For example, "80x40x2" sorts before "100x100x3". First() throws if no value
        /// qualifies, and int.Parse throws if the leading part is not an integer.
        /// </summary>
        public WartosciWlasciwosciEnum GetMinimalnyPrzekrojSlupaProwadzacego()
        {
            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj) == null)
            {
                throw new InvalidOperationException("Element " + this.ToString() + " nie posiada właściwości przekrój słupa prowadzącego");
            }
            Element elem2 = Copy();
            elem2.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj, true, false);
            return elem2.ListaWlasciwosci
                    .FirstOrDefault(w => w.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj).listaWartosci
                    .Where(p => p.WarunekSpelniony)
                    .ToList()
                    .OrderBy(w => int.Parse(w.Wartosc.ToString().Split('x')[0]))
                    .First().NazwaAplikacyjna;
        }

        /// <summary>
        /// Adds width bounds to the height bounds, so a row must cover both the selected Szerokosc
        /// and Wysokosc. Posesja also narrows the lookup by Rodzaj_bramy, using "PS" or "PS TOP".
        /// </summary>
        public override PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            List<string> warunki = new List<string>()
            {
                String.Format("symbol_elementu='{0}'", GetPrefix()),
                String.Format("Rodzaj_ogrodzenia='{0}'", GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()),
                String.Format("wysokosc_od<={0}", Wysokosc),
                String.Format("wysokosc_do>={0}", Wysokosc),
                String.Format("szerokosc_od<={0}", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString()),
                String.Format("szerokosc_do>={0}", GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString()),

            };


            if (this.WersjaPosesja == true)
            {
                string rodzajBramy = "PS";
                if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                {
                    rodzajBramy += " TOP";
                }
                warunki.Add(String.Format("Rodzaj_bramy='{0}'", rodzajBramy));
            }

            return GetPrzekrojSlupaFromDB(warunki);
        }

        public override string GetPolishName()
        {
            return "Brama przesuwna";
        }

        /// <summary>
        /// Parses the enum member name: underscores are removed, the text is split on 'x', and the
        /// first two parts become width and height. For example, _80x60x2 becomes "80x60x2", which
        /// gives (80, 60). A missing property returns (0, 0).
        /// </summary>
        public (double szerokoscWBazie,
                   double wysokoscWBazie) GetWymiaryPrzekrojuSlupaProwadzacego()
        {
            var tmpWlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj);
            if (tmpWlasciwosc == null)
            {
                return (0d, 0d);
            }
            var par = tmpWlasciwosc.WartoscWybrana.ToString().Replace("_", string.Empty).Split('x');
            return (double.Parse(par[0]), double.Parse(par[1]));
        }
        /// <summary>
        /// Works like the lead-post version but reads SlupNajazdowy. It also returns (0, 0) when
        /// the selection is Brak, which makes the offsets in GetObiektDodatkowegoSlupaNajazdowego
        /// reduce to their width terms.
        /// </summary>
        public (double szerokoscWBazie,
                   double wysokoscWBazie) GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego()
        {
            var tmpWlasciwosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy);
            if (tmpWlasciwosc == null || tmpWlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Brak)
            {
                return (0d, 0d);
            }
            var par = tmpWlasciwosc.WartoscWybrana.ToString().Replace("_", string.Empty).Split('x');
            return (double.Parse(par[0]), double.Parse(par[1]));
        }

        /// <summary>
        /// Returns true in three cases: a non-automatic gate with the D2Koperta ending, an
        /// automatic gate with an orange LED, or any SystemUniwersalny gate regardless of the other
        /// two properties.
        /// </summary>
        public bool CzyDaszekSlupaProwadzacegoJestDomyslnymWliczanymWceneBramy()
        {
            var wlasciwoscSposobuOtwarcia = this.GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
            var wlasciwoscRodzajOgrodzenia = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
            var wlasciwoscSlupaProwadzacegoZakonczenie = this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie);

            if (wlasciwoscSposobuOtwarcia.WartoscWybrana != WartosciWlasciwosciEnum.Automatyczny &&
              wlasciwoscSlupaProwadzacegoZakonczenie.WartoscWybrana == WartosciWlasciwosciEnum.D2Koperta)
            {
                return true;
            }
            if ((wlasciwoscSposobuOtwarcia.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny &&
                 wlasciwoscSlupaProwadzacegoZakonczenie.WartoscWybrana == WartosciWlasciwosciEnum.LED &&
                 this.GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed).WartoscWybrana == WartosciWlasciwosciEnum.Pomaranczowy) || wlasciwoscRodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// As a side effect, replaces this element's ZmienneElementy with those of the freshly
        /// built construction. Only a boxed double is accepted; any other type or null falls back
        /// to parsing GetSzerokosc(), which throws if that text is not a number.
        /// </summary>
        public double GetRzeczywistaSzerokoscElementu()
        {
            ElementKonstrukcji elementKonstrukcji = new SerwisOgrodzen().GetElementKonstrukcji(this.ZwrocKonstruktorRysowaniaXML(), this.GetWzorParser());
            ZmienneElementy = elementKonstrukcji.ZmienneElementy;
            object zmiennyElement = GetZmiennyElement(ObleTix.ZmienneElementy.RzeczywistaSzerokoscBP);
            if (zmiennyElement is double)
            {
                return (double)zmiennyElement;
            }
            return double.Parse(GetSzerokosc());
        }

        /// <summary>
        /// A selected Zamek gives 20, and Brak gives 50.
        /// </summary>
        public double ZwrocOdsuniecieSlupaOdZamka()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek) != WartosciWlasciwosciEnum.Brak)
                return BramaPrzesuwna.odsuniecieSlupaOdZamkaTak;
            else
                return BramaPrzesuwna.odsuniecieSlupaOdZamkaNie;
        }


        /// <summary>
        /// For a side approach, opening L shifts the post by the element width. Otherwise it shifts
        /// left by the post width, corrected by the gap between the real and nominal widths. For a
        /// front approach with opening P, post width 80 and Zamek Brak, the shift is -(80 + 50) =
        /// -130, and with luzPomiedzySlupami 0 the vertical offset is -40.
        /// </summary>
        public (SlupStalowy dodatkowySlupNajazdowy,
        double przesuniecieWLewo,
        double przesuniecieWDolLubGora) GetObiektDodatkowegoSlupaNajazdowego()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
            {
                double przesuniecieWLewo = 0;
                double przesuniecieWGoreLubDol;

                if (GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.NajazdBoczny)
                {
                    przesuniecieWLewo += KierunekOtwieraniaLewy() ? GetSzerokoscElementu() : -GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().szerokoscWBazie + (GetRzeczywistaSzerokoscElementu() - GetSzerokoscElementu());
                    przesuniecieWGoreLubDol = luzPomiedzySlupami + 100d;
                }
                else
                {
                    przesuniecieWLewo += KierunekOtwieraniaLewy() ? GetRzeczywistaSzerokoscElementu() + ZwrocOdsuniecieSlupaOdZamka() : -(GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().szerokoscWBazie + ZwrocOdsuniecieSlupaOdZamka());
                    przesuniecieWGoreLubDol = luzPomiedzySlupami - GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().szerokoscWBazie / 2;
                }

                // The same SlupStalowy is reused across calls. FillWithDefaults runs before the
                // copies below, so every call overwrites whatever the previous call set.
                if (dodatkowySlupNajazdowy == null)
                {
                    this.dodatkowySlupNajazdowy = new SlupStalowy(true);
                }

                ProjektService.projekt.obrys.FillWithDefaults(this.dodatkowySlupNajazdowy, false);
                // For Przekroj, Daszek, Montaz, RodzajStopy and TypStopy, the value list, the
                // selection and the BiuroProjektowe text all come from the matching SlupNajazdowy*
                // property. Wysokosc takes only the double, and Kolor takes only the selection and
                // text from the gate itself.
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).listaWartosci = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy).listaWartosci;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy).WartoscWybrana;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybranaBiuroProjektowe = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy).WartoscWybranaBiuroProjektowe;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyWysokosc).WartoscWybranaDouble;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek).listaWartosci = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyDaszek).listaWartosci;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek).WartoscWybrana = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyDaszek).WartoscWybrana;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Daszek).WartoscWybranaBiuroProjektowe = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyDaszek).WartoscWybranaBiuroProjektowe;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).listaWartosci = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyMontaz).listaWartosci;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybrana = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyMontaz).WartoscWybrana;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybranaBiuroProjektowe = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyMontaz).WartoscWybranaBiuroProjektowe;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy).listaWartosci = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyRodzajStopy).listaWartosci;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy).WartoscWybrana = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyRodzajStopy).WartoscWybrana;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy).WartoscWybranaBiuroProjektowe = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyRodzajStopy).WartoscWybranaBiuroProjektowe;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy).listaWartosci = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyTypStopy).listaWartosci;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy).WartoscWybrana = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyTypStopy).WartoscWybrana;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy).WartoscWybranaBiuroProjektowe = GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowyTypStopy).WartoscWybranaBiuroProjektowe;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybrana;
                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybranaBiuroProjektowe = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor).WartoscWybranaBiuroProjektowe;

                this.dodatkowySlupNajazdowy.GetWlasciwosc(NazwaWlasciwosciEnum.SlupBramowyFurtkowy).WartoscWybrana = WartosciWlasciwosciEnum.Tak;

                // Runs after all the values are assigned, so the height condition is evaluated
                // against the copied Wysokosc and the other copied settings.
                this.dodatkowySlupNajazdowy.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.Wysokosc, true, false);

                return (this.dodatkowySlupNajazdowy, przesuniecieWLewo, przesuniecieWGoreLubDol);
            }
            else
            {
                // Clears the field so that callers reading dodatkowySlupNajazdowy directly see
                // null when no extra post is configured.
                this.dodatkowySlupNajazdowy = null;
                return (this.dodatkowySlupNajazdowy, 0, 0);
            }
        }


        /// <summary>
        /// These are the distances returned by ZwrocOdsuniecieSlupaOdZamka. They enter the
        /// front-approach offset in GetObiektDodatkowegoSlupaNajazdowego.
        /// </summary>
        private const double odsuniecieSlupaOdZamkaTak = 20d;
        private const double odsuniecieSlupaOdZamkaNie = 50d;
    }
}
