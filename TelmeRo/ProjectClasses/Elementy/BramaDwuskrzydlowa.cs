/*
 * Builds the order code and the order description text for a two-leaf gate element, and the filter
 * conditions used to look up post extension and post cross-section. It picks one of three layouts:
 * aluminium when GetPrefix contains "AL", then the WersjaPosesja layout, and otherwise the panel
 * layout. GetPrefix reads the active segment of the shared project, so the output of the code and
 * description methods depends on which segment is active when they are called. The left and right
 * neighbour elements are read only in the SystemUniwersalny posesja branch, for the post code and
 * post description. Leaf widths are derived from the width, gate kind, active leaf and active-leaf
 * width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.ProjectClasses.Elementy
{
    public class BramaDwuskrzydlowa : ElementNieSlup
    {
        /// <summary>
        /// Base element symbol. The static and instance prefix methods either return it alone, put
        /// "AL_" before it, or add prefixPanelowe after it.
        /// </summary>
        private static readonly string prefix = "D";

        #region KOD+OPIS

        /// <summary>
        /// Concatenates code segments in a fixed order. A getter that returns "" drops only its own
        /// letters, while the literal "_" separators stay, so the number of separators in each
        /// layout does not change. The aluminium check comes first, so an aluminium segment uses
        /// the aluminium layout whatever WersjaPosesja holds.
        /// </summary>
        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            // Read once and reused by the three SystemUniwersalny checks and the NOFpionowe check
            // in the posesja branch.
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);

            string str = string.Empty;

            // GetPrefix depends on the project's active segment rather than on this element, so
            // the same gate can give different codes depending on which segment is active.
            if (GetPrefix().Contains("AL"))
            {
                // Aluminium layout starts with the literals "A", "DS", "A", "_", which give
                // "ADSA_". Type, height and width follow, separated by "_". Then the direction,
                // active-leaf, operation and gate-kind letters run together, then colours, channel
                // colours, profile spacing and GetKodUzupelniajacyCSVFromDB(true).
                str += "A";
                str += "DS";
                str += "A";
                str += "_";
                str += GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak);
                str += "_";
                str += GetWysokosc();
                str += "_";
                str += GetSzerokosc();
                str += "_";
                str += GetKierunek2();
                str += GetSkrzydloCzynneKod();
                str += GetObsluga();
                str += GetRodzajBramySkrzydlowej();
                str += "_";
                str += GetKolor1();
                str += GetKolor2();
                str += "_";
                str += GetKolorCeownikow1();
                str += GetKolorCeownikow2();
                str += GetRozstawProfiliAL();
                str += GetKodUzupelniajacyCSVFromDB(true);
            }
            else if (WersjaPosesja)
            {
                // Posesja layout starts with system, "DS", finish and "_", the same opening as the
                // panel layout.
                str += GetSystem();
                str += "DS";
                str += GetWykonczenie();
                str += "_";

                // The universal system asks for the type with SystemUniwersalny and appends "R"
                // after the shape. Every other fence kind asks with Brak and adds no letter.
                if(rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    str += GetTypOgrodzenia(WartosciWlasciwosciEnum.SystemUniwersalny);
                    str += GetKsztalt();
                    str += "R";
                }
                else
                {
                    str += GetTypOgrodzenia(WartosciWlasciwosciEnum.Brak);
                    str += GetKsztalt();
                }

                str += "_";
                str += GetWysokosc();
                str += "_";
                str += GetSzerokosc();


                // Only universal gates get a post segment. For example, a left neighbour of
                // 100x100x2 and no right neighbour give "_16^^" here.
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    str += "_";
                    str += GetSlupyKod(elLewy,elPrawy);
                }

                str += "_";

                // The groty segment, with its own trailing "_", appears only for NOFpionowe with a
                // pattern other than KWARC. Otherwise the direction letter follows the preceding
                // "_" directly.
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe && GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                {
                    str += GetGroty();
                    str += "_";
                }

                str += GetKierunek2();

                // Universal gates get GetKierunek2, which is always "U" for them, then a fixed
                // "PRS" and their colours. A literal "^^^" stands where other gates carry channel
                // colours and the supplementary code, e.g. "...UPRS_" + colours + "_^^^".
                if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    str += "P";
                    str += "R";
                    str += "S";
                    str += "_";
                    str += GetKolor1();
                    str += GetKolor2();
                    str += "_";
                    str += "^^^";
                }
                else
                {
                    str += GetSkrzydloCzynneKod();
                    str += GetObsluga();
                    str += GetRodzajBramySkrzydlowej();
                    str += "_";
                    str += GetKolor1();
                    str += GetKolor2();
                    str += "_";
                    str += GetKolorCeownikow1();
                    str += GetKolorCeownikow2();

                    str += GetKodUzupelniajacyCSVFromDB(false);
                }
            }
            else
            {
                // The panel layout uses two direction letters: GetKierunek1 is always "U" and
                // GetKierunek2 is "U" or "P". GetNietypowosc is always "S". Quantity and cut-out
                // come last.
                str += GetSystem();
                str += "DS";
                str += GetWykonczenie();
                str += "_";
                str += GetTypOgrodzeniaPrzemysl();
                str += GetWypelnieniaPrzemysl();
                str += "_";

                str += GetWysokosc();
                str += "_";
                str += GetSzerokosc();
                str += "_";
                str += GetKierunek1();
                str += GetKierunek2();
                str += GetObsluga();
                str += GetNietypowosc();
                str += "_";
                str += GetKolor1();
                str += GetKolor2();
                str += "_";
                str += GetIlosc();
                str += GetWyciecie();
            }

            return str;
        }

        /// <summary>
        /// Constant first direction letter, used only by the panel layout.
        /// </summary>
        private string GetKierunek1()
        {
            return "U";
        }
        /// <summary>
        /// The universal system always gives "U". Otherwise only PO gives "P", and any other
        /// KierunekOtwierania value gives "U".
        /// </summary>
        private string GetKierunek2()
        {
            if(GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                return "U";
            }

            if(GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana != WartosciWlasciwosciEnum.PO)
            {
                return "U";
            }
            else
            {
                return "P";
            }
        }

        /// <summary>
        /// Maps SposobOtwierania to one letter: PodNaped "A", Automatyczny "T", Reczna "R". Any
        /// other value gives "", which shortens the code without moving separators.
        /// </summary>
        private string GetObsluga()
        {
            string wynik = "";
            switch (GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.PodNaped:
                    wynik = "A";
                    break;
                case WartosciWlasciwosciEnum.Automatyczny:
                    wynik = "T";
                    break;
                case WartosciWlasciwosciEnum.Reczna:
                    wynik = "R";
                    break;
            }

            return wynik;
        }

        /// <summary>
        /// Constant letter placed after the operation letter in the panel code.
        /// </summary>
        private string GetNietypowosc()
        {
            return "S";
        }

        /// <summary>
        /// Gate-kind letter: Asymetryczna "A", Jednoskrzydlowa "J", Symetryczna "S". Any other
        /// value gives "".
        /// </summary>
        private string GetRodzajBramySkrzydlowej()
        {
            WartosciWlasciwosciEnum rb = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajBramy).WartoscWybrana;

            string str = "";

            switch(rb)
            {
                case WartosciWlasciwosciEnum.Asymetryczna:
                    str = "A";
                    break;
                case WartosciWlasciwosciEnum.Jednoskrzydlowa:
                    str = "J";
                    break;
                case WartosciWlasciwosciEnum.Symetryczna:
                    str = "S";
                    break;

            }

            return str;
        }

        /// <summary>
        /// Only asymmetric gates add a word. The other kinds give "", which GetOpisForZamowienie
        /// drops before joining.
        /// </summary>
        private string GetRodzajBramySkrzydlowejOpis()
        {
            WartosciWlasciwosciEnum rb = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajBramy).WartoscWybrana;

            string str = "";

            if(rb == WartosciWlasciwosciEnum.Asymetryczna)
            {
                str = "asymetryczna";
            }

            return str;
        }


        /// <summary>
        /// Collects description pieces in the same branch order as GetKodForZamowienie, with
        /// aluminium first, then posesja, then panel. "|" and "Opcje:" are added as separate
        /// pieces, so they appear as words between the main data and the options.
        /// </summary>
        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            Wlasciwosc rodzajOgrodzenia = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);

            List<string> slownik = new List<string>();

            if (GetPrefix().Contains("AL"))
            {
                slownik.Add(GetSystemOpis());
                // Single-leaf gates are labelled "brama JS" and every other kind, including
                // asymmetric, "brama DS". The universal posesja branch uses the capitalised
                // "Brama" instead.
                if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) == WartosciWlasciwosciEnum.Jednoskrzydlowa)
                {
                    slownik.Add("brama JS");
                }
                else
                {
                    slownik.Add("brama DS");
                }

                slownik.Add(GetWzorOpis());
                slownik.Add(GetWymiarOpis());
                slownik.Add(GetRodzajBramySkrzydlowejOpis());
                slownik.Add(GetWyciecieOpis());

                slownik.Add("|");
                slownik.Add("Opcje:");
                slownik.Add(GetSkrzydloCzynneOpis());
                slownik.Add(GetKierunekOpis());
                slownik.Add(GetObslugaOpis());
                slownik.Add(GetNapedOpis());
                slownik.Add(GetZamekKlamki());
                // Hinge texts are joined into one piece with no space between them; the colour and
                // channel-colour texts are joined the same way.
                slownik.Add(GetZawiasy180Opis(this) + GetMontazZawiasowOpis(this));
                slownik.Add(GetKolorOpis() + GetKolorCeownikowOpis());
            }
            else if (WersjaPosesja)
            {
                slownik.Add(GetSystemOpis());

                if(rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    if(GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) == WartosciWlasciwosciEnum.Jednoskrzydlowa)
                    {
                        slownik.Add("Brama JS");
                    }
                    else
                    {
                        slownik.Add("Brama DS");
                    }
                    slownik.Add("UNIWERSALNA");
                }
                else
                {
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) == WartosciWlasciwosciEnum.Jednoskrzydlowa)
                    {
                        slownik.Add("brama JS");
                    }
                    else
                    {
                        slownik.Add("brama DS");
                    }
                    slownik.Add(GetWzorOpis());
                }

                slownik.Add(GetWymiarOpis());
                slownik.Add(GetRodzajBramySkrzydlowejOpis());
                slownik.Add(GetWyciecieOpis());

                slownik.Add("|");
                slownik.Add("Opcje:");

                if(rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    // Universal gates use fixed infill and direction texts. GetObslugaOpis also
                    // returns "Obsługa:[Ręczna]" for them whatever SposobOtwierania holds.
                    slownik.Add("Wypełnienie:[Profil]");
                    // Either neighbour may be null here, as in GetSlupyKod.
                    slownik.Add(GetSlupyOpis(elLewy, elPrawy));
                    slownik.Add("Kierunek:[Uniwersalna]");
                    slownik.Add(GetObslugaOpis());
                    slownik.Add(GetKolorOpis() + GetKolorCeownikowOpis());
                }
                else
                {
                    // The type text is left out for the KWARC pattern, and the groty text is added
                    // for every NOFpionowe gate.
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                    {
                        slownik.Add(GetTypOpis());
                    }

                    if (rodzajOgrodzenia.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe)
                    {
                        slownik.Add(GetGrotOpis());
                    }

                    slownik.Add(GetSkrzydloCzynneOpis());
                    slownik.Add(GetKierunekOpis());
                    slownik.Add(GetObslugaOpis());
                    slownik.Add(GetNapedOpis());
                    slownik.Add(GetZamekKlamki());
                    slownik.Add(GetZawiasy180Opis(this) + GetMontazZawiasowOpis(this));
                    slownik.Add(GetKolorOpis() + GetKolorCeownikowOpis());
                }
                
                
            }
            else
            {
                // The panel description starts with a fixed "Brama DS", the fence kind's report
                // text and the dimensions, whatever the gate kind.
                slownik.Add("Brama DS");
                slownik.Add(GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).GetWartoscWybranaForReport(false));
                slownik.Add(GetWymiarOpis());

                slownik.Add("|");
                slownik.Add("Opcje:");
                slownik.Add(GetOpcjeWykonczenie());
                slownik.Add(GetWypelnieniePaneloweOpis());
                slownik.Add(GetKierunekOpis());
                slownik.Add(GetObslugaOpis());
                slownik.Add(GetZawiasyOpisPrzemyslowe(this));
                slownik.Add(GetMontazOpisPrzemyslowe(this));
                slownik.Add(GetNapedOpis());
                slownik.Add(GetKolorOpisPanelowe());
            }

            // Dropping "" pieces before the join keeps empty getters from leaving double spaces
            // between words.
            slownik.RemoveAll(x=>x == "");

            // Joins the remaining pieces with one space each, e.g. "brama DS" then "|" then
            // "Opcje:" give "brama DS | Opcje:".
            return string.Join(" ", slownik.ToArray());
        }

        /// <summary>
        /// Gives two characters per side. A null neighbour gives "^^"; 100x100 (x2 or x3) gives
        /// "16", 140x140 (x3 or x4) gives "86" and 60x60x2 gives "66". Any other section, such as
        /// 120x120 or 80x80, gives "", so the segment shrinks. Example: left 140x140x4 and right
        /// 60x60x2 give "8666".
        /// </summary>
        private string GetSlupyKod(Element elLewy, Element elPrawy)
        {
             string prawy = "";
             string lewy = "";

            if (elLewy != null)
            {
                switch (elLewy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum._100x100x2:
                    case WartosciWlasciwosciEnum._100x100x3:
                        lewy = "16";
                        break;
                    case WartosciWlasciwosciEnum._140x140x3:
                    case WartosciWlasciwosciEnum._140x140x4:
                        lewy = "86";
                        break;
                    case WartosciWlasciwosciEnum._60x60x2:
                        lewy = "66";
                        break;
                }
            }
            else
            {
                lewy = "^^";
            }

            if (elPrawy != null)
            {
                switch (elPrawy.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum._100x100x2:
                    case WartosciWlasciwosciEnum._100x100x3:
                        prawy = "16";
                        break;
                    case WartosciWlasciwosciEnum._140x140x3:
                    case WartosciWlasciwosciEnum._140x140x4:
                        prawy = "86";
                        break;
                    case WartosciWlasciwosciEnum._60x60x2:
                        prawy = "66";
                        break;
                }
            }
            else
            {
                prawy = "^^";
            }

            return lewy + prawy;
        }

        #region OPIS

        /// <summary>
        /// With the null-conditional, a null neighbour switches on null, matches no case and leaves
        /// "". The size and "[Zaślepka D6]" are added only when both sides give the same text. Two
        /// null neighbours, or two unlisted sections, also compare equal, which gives
        /// "Słupy:[Zaślepka D6]". Different sizes give just "Słupy:".
        /// </summary>
        private string GetSlupyOpis(Element elLewy, Element elPrawy)
        {
            string prawy = "";
            string lewy = "";

            switch (elLewy?.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum._140x140x3:
                case WartosciWlasciwosciEnum._140x140x4:
                    lewy = "[140x140]";
                    break;
                case WartosciWlasciwosciEnum._120x120x2:
                case WartosciWlasciwosciEnum._120x120x3:
                    lewy = "[120x120]";
                    break;
                case WartosciWlasciwosciEnum._100x100x2:
                case WartosciWlasciwosciEnum._100x100x3:
                    lewy = "[100x100]";
                    break;
                case WartosciWlasciwosciEnum._80x80x2:
                case WartosciWlasciwosciEnum._80x80x3:
                    lewy = "[80x80]";
                    break;
                case WartosciWlasciwosciEnum._60x60x2:
                    lewy = "[60x60]";
                    break;
            }

            switch (elPrawy?.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum._140x140x3:
                case WartosciWlasciwosciEnum._140x140x4:
                    prawy = "[140x140]";
                    break;
                case WartosciWlasciwosciEnum._120x120x2:
                case WartosciWlasciwosciEnum._120x120x3:
                    prawy = "[120x120]";
                    break;
                case WartosciWlasciwosciEnum._100x100x2:
                case WartosciWlasciwosciEnum._100x100x3:
                    prawy = "[100x100]";
                    break;
                case WartosciWlasciwosciEnum._80x80x2:
                case WartosciWlasciwosciEnum._80x80x3:
                    prawy = "[80x80]";
                    break;
                case WartosciWlasciwosciEnum._60x60x2:
                    prawy = "[60x60]";
                    break;
            }


            if(prawy == lewy)
            {
                return "Słupy:" + prawy + "[Zaślepka D6]";
            }
            else
            {
                return "Słupy:";
            }
            
        }

        /// <summary>
        /// Any active-leaf value other than L or P gives empty brackets. GetSkrzydloCzynneKod
        /// returns "" for the same case.
        /// </summary>
        private string GetSkrzydloCzynneOpis()
        {
            string skrzydlo = string.Format("Skrzydło czynne:[{0}]", new Func<string>(() =>
            {
                switch (GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynne).WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.L:
                        return "Lewe";
                    case WartosciWlasciwosciEnum.P:
                        return "Prawe";
                    default:
                        return "";
                }
            })());
            return skrzydlo;
        }

        /// <summary>
        /// Only the two Marantec values and the two ROGER under-drive values produce text. Any
        /// other Naped value returns "", which the description drops.
        /// </summary>
        private string GetNapedOpis()
        {
            WartosciWlasciwosciEnum naped = GetWartoscWybrana(NazwaWlasciwosciEnum.Naped);
            switch (naped)
            {
                case WartosciWlasciwosciEnum.Marantec515:
                    return "Napęd:[Marantec 515]";
                case WartosciWlasciwosciEnum.Marantec515L:
                    return "Napęd:[Marantec 515L]";
                case WartosciWlasciwosciEnum.PodNapedRoger100:
                case WartosciWlasciwosciEnum.PodNapedRoger82:
                    return "[Pod napęd ROGER]";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// The two systems treat values other than PO and UL differently. Posesja calls anything
        /// but PO "Na ulicę", while panel calls anything but UL "Na posesję". For a third value,
        /// posesja gives "Na ulicę" and panel gives "Na posesję".
        /// </summary>
        private string GetKierunekOpis()
        {
            var w = GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana;
            if (WersjaPosesja)
            {
                return w != WartosciWlasciwosciEnum.PO ? "Kierunek:[Na ulicę]" : "Kierunek:[Na posesję]";
            }
            else
            {
                return w == WartosciWlasciwosciEnum.UL ? "Kierunek:[Na ulicę]" : "Kierunek:[Na posesję]";
            }

        }

        /// <summary>
        /// For posesja, the universal system is always manual. Automatic operation shows the
        /// Wartosc of the selected RodzajNapedu record, and any other operation shows the Wartosc
        /// of the selected SposobOtwierania record. Panel gates use fixed labels, with Automatyczny
        /// shown as "TOP".
        /// </summary>
        private string GetObslugaOpis()
        {
            Wlasciwosc obsluga = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);

            if (WersjaPosesja)
            {
                if(GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    return "Obsługa:[Ręczna]";
                }

                if (obsluga.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                {
                    Wlasciwosc napedObslugaOpis = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajNapedu);
                    return "Obsługa:[" + napedObslugaOpis.GetRekordWartoscWlasciwosciWybranej().Wartosc + "]";
                }
                else
                {
                    return "Obsługa:[" + obsluga.GetRekordWartoscWlasciwosciWybranej().Wartosc + "]";
                }
            }
            else
            {
                if(obsluga.WartoscWybrana == WartosciWlasciwosciEnum.PodNaped)
                {
                    return "Obsługa:[Pod napęd]";
                }
                else if(obsluga.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                {
                    return "Obsługa:[TOP]";
                }
                else
                {
                    return "Obsługa:[Ręczna]";
                }
            }
        }
        /// <summary>
        /// Tests the Zawiasy value's enum member name for the lowercase substring "listwa". The
        /// match is case-sensitive, so only names containing exactly that text give "na listwach".
        /// </summary>
        private string GetCzyNaSlupach()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.Zawiasy).WartoscWybrana.ToString().Contains("listwa"))
            {
                return "na listwach";
            }
            else
            {
                return "na słupach";
            }
        }

        /// <summary>
        /// Same L/P mapping as GetSkrzydloCzynneOpis, but it returns the bare letter for the code.
        /// </summary>
        private string GetSkrzydloCzynneKod()
        {
            switch (GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynne).WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.L:
                    return "L";
                case WartosciWlasciwosciEnum.P:
                    return "P";
                default:
                    return "";
            }
        }

        #endregion OPIS

        #endregion KOD+OPIS

        #region CONTRUCTOR

        /// <summary>
        /// Leaves WersjaPosesja as the base constructor sets it.
        /// </summary>
        public BramaDwuskrzydlowa() : base()
        {

        }

        /// <summary>
        /// WersjaPosesja selects between the posesja and panel branches in the code, description,
        /// database filters and leaf-width methods.
        /// </summary>
        public BramaDwuskrzydlowa(bool wersjaPosesja) : base()
        {
            WersjaPosesja = wersjaPosesja;
        }

        /// <summary>
        /// Gives "D" for posesja and prefix plus prefixPanelowe otherwise. It never gives the
        /// aluminium prefix; the SystemOgrodzen overload covers that.
        /// </summary>
        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            if(wersjaPosesja == false)
            {
                return prefix + prefixPanelowe;
            }

            return prefix;
        }

        /// <summary>
        /// Stal and any unlisted system give the plain prefix; only Aluminium and Panele change it.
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
        /// Depends only on the flag, not on the active segment, and never returns the "AL_" form.
        /// </summary>
        public override string GetPrefix(bool wersjaPosesja) //przeładowana metoda używana tam gdzie jest wiadomo którym systemem operujemy, unikamy mylących nazw
        {

            if (wersjaPosesja)
            {
                return prefix;
            }
            else
            {
                return prefix + prefixPanelowe;
            }
        }

        /// <summary>
        /// With no active segment the null-coalescing falls back to Panele, so the result is prefix
        /// plus prefixPanelowe. Stal and any system other than Panele and Aluminium give the plain
        /// prefix.
        /// </summary>
        public override string GetPrefix() //przeładowana metoda używana tam gdzie jest wiadomo którym systemem operujemy, unikamy mylących nazw
        {
            switch (ProjektService.projekt.obrys.GetAktywnyOdcinek()?.SystemOgrodzen ?? SystemOgrodzen.Panele)
            {
                case SystemOgrodzen.Panele:
                    return prefix + prefixPanelowe;
                case SystemOgrodzen.Aluminium:
                    return "AL_" + prefix;
                default:
                    return prefix;

            }
                
        }

        /// <summary>
        /// Zwraca szerokość lewego skrzydła bramy.
        /// </summary>
        /// <returns>double</returns>
        public double GetSzerokoscSkrzydloPoLewej()
        {
            return GetSzerokoscSkrzydla(WartosciWlasciwosciEnum.L);
        }

        /// <summary>
        /// Right-leaf counterpart of GetSzerokoscSkrzydloPoLewej, passing P as the side.
        /// </summary>
        public double GetSzerokoscSkrzydloPoPrawej()
        {
            return GetSzerokoscSkrzydla(WartosciWlasciwosciEnum.P);
        }

        /// <summary>
        /// True only for PO, with no check of the system; GetKierunekOpis, by contrast, treats a
        /// value that is neither PO nor UL differently in each system.
        /// </summary>
        public bool KierunekOtwieraniaDoPosesji()
        {

            return GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PO;
        }
        #endregion CONSTRUCTOR

        #region METODY
        /// <summary>
        /// Builds condition strings for GetWydluzenieSlupaFromDB. Universal gates match the height
        /// range against Wysokosc plus WysokoscPodmurowki and filter on fence kind. The other
        /// branch uses plain Wysokosc.
        /// </summary>
        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            if (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                List<string> where = new List<string>();
                // This local hides the static field of the same name and holds GetPrefix(), so the
                // symbol follows the active segment.
                string prefix = GetPrefix();
                where.Add($"symbol_elementu='{prefix}'");
                where.Add($"wysokosc_od<={Wysokosc + WysokoscPodmurowki()}");
                where.Add($"wysokosc_do>={Wysokosc + WysokoscPodmurowki()}");
                where.Add($"Rodzaj_ogrodzenia='{GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()}'");
                return GetWydluzenieSlupaFromDB(where);
            }
            else
            {
                List<string> where = new List<string>();
                string prefix = GetPrefix();
                where.Add($"symbol_elementu='{prefix}'");
                where.Add($"wysokosc_od<={Wysokosc}");
                where.Add($"wysokosc_do>={Wysokosc}");

                // Posesja gates filter on Wzor as wypelnienie and on gate kind "DS", or "DS TOP"
                // when operation is automatic. Panel gates filter on fence kind instead.
                if (WersjaPosesja)
                {
                    where.Add($"wypelnienie='{GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString()}'");
                    string rodzajBramy = "DS";
                    if (GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        rodzajBramy += " TOP";
                    }

                    where.Add($"Rodzaj_bramy='{rodzajBramy}'");
                }
                else
                {
                    where.Add($"Rodzaj_ogrodzenia='{GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()}'");
                }


                return GetWydluzenieSlupaFromDB(where);
            }


        }

        /// <summary>
        /// Symbol, fence kind and height filters apply to every gate. Width filters are added only
        /// for posesja gates that are not universal.
        /// </summary>
        public override PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            List<string> where = new List<string>()
            {
                $"symbol_elementu='{GetPrefix()}'",
                $"Rodzaj_ogrodzenia='{GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString()}'",
                $"wysokosc_od<={Wysokosc}",
                $"wysokosc_do>={Wysokosc}"
            };

            // Default compared width, which is used only when the gate kind matches none of the
            // switch cases.
            string szer = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();

            if (WersjaPosesja && GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                string rodzajBramy = "DS";

                if (GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                {
                    rodzajBramy += " TOP";
                }

                where.Add($"Rodzaj_bramy='{rodzajBramy}'");

                where.Add($"wypelnienie='{GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString()}'");

                // Single-leaf doubles the width, asymmetric doubles the longer leaf, and symmetric
                // uses the width as is. Example: width 4 with an active leaf of 1.5 gives a longer
                // leaf of 2.5, so szer is "5".
                switch (GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy))
                {
                    case WartosciWlasciwosciEnum.Jednoskrzydlowa:
                        szer = (GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) * 2).ToString();
                        break;
                    case WartosciWlasciwosciEnum.Asymetryczna:
                        szer = (PoliczSzerDluzszegoSkrzydla() * 2).ToString();
                        break;
                    case WartosciWlasciwosciEnum.Symetryczna:
                        szer = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
                        break;
                }
                where.Add($"szerokosc_od<={szer}");
                where.Add($"szerokosc_do>={szer}");
                return GetPrzekrojSlupaFromDB(where);
            }
            else
            {
                return GetPrzekrojSlupaFromDB(where);
            }
        }
        /// <summary>
        /// Fixed display name, independent of system or gate kind.
        /// </summary>
        public override string GetPolishName()
        {
            return "Brama dwuskrzydłowa";
        }

        /// <summary>
        /// The other leaf is the total width minus the active width, and the larger of the two is
        /// returned, with ties going to the active leaf. Example: width 3 with active 1.2 gives
        /// 1.8. If the active width exceeds the total, the other leaf is negative and the active
        /// width is returned.
        /// </summary>
        private double PoliczSzerDluzszegoSkrzydla()
        {
            double szer = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc);

            double skrzydloCzynneSzer = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);

            double drugieSkrzydlo = szer - skrzydloCzynneSzer;

            if (skrzydloCzynneSzer >= drugieSkrzydlo)
            {
                return skrzydloCzynneSzer;
            }
            else
            {
                return drugieSkrzydlo;
            }
        }

        /// <summary>
        /// The width is split by gate kind, using GetSzerokoscElementu as the total.
        /// </summary>
        private double GetSzerokoscSkrzydla(WartosciWlasciwosciEnum oznaczenieStronySkrzydla)
        {
            var rodzajBramy = GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy);
            var skrzydloCzynne = GetWartoscWybrana(NazwaWlasciwosciEnum.SkrzydloCzynne);
            var skrzydloCzynneSzerokosc = GetWartoscWybranaDouble(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);

            // Panel gates always split evenly, whatever RodzajBramy holds, because !WersjaPosesja
            // is checked first.
            if (rodzajBramy == WartosciWlasciwosciEnum.Symetryczna || !WersjaPosesja)
            {
                return GetSzerokoscElementu() / 2;
            }
            // Single-leaf: the active side gets the full width and the other side 0.
            if (rodzajBramy == WartosciWlasciwosciEnum.Jednoskrzydlowa)
            {
                if (skrzydloCzynne == oznaczenieStronySkrzydla)
                {
                    return GetSzerokoscElementu();
                }
                else return 0;
            }

            // Asymmetric: the active side gets SkrzydloCzynneSzerokosc and the other side the
            // remainder. Example: width 4 with active L at 1.5 gives left 1.5 and right 2.5.
            if (rodzajBramy == WartosciWlasciwosciEnum.Asymetryczna)
            {
                if (skrzydloCzynne == oznaczenieStronySkrzydla)
                {
                    return skrzydloCzynneSzerokosc;
                }
                return GetSzerokoscElementu() - skrzydloCzynneSzerokosc;
            }

            // Reached only by a posesja gate whose kind is none of the three handled above.
            return -10000;
        }
        #endregion METODY



    }
}
