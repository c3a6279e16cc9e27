/*
 * Holds the shared state and helper calculations for drawing a fence element: a span, wicket,
 * double-leaf gate or sliding gate. Parameters arrive as one flat XML element; its direct children
 * are read into a name-to-text dictionary and decoded into protected fields by DekodujParametryXML
 * or the smaller DekodujParametryXMLPanele. Most other methods read those fields, so decoding must
 * come first. The helpers choose hinge size, hinge and lock clearances, frame sections and
 * sliding-gate counterweights, check sizes against ranges in an embedded XML resource, and build
 * outline and component lists. Several public Znajdz and Policz methods overwrite L, H and Wzor
 * before computing, so they change the instance's state.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Properties;
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace ObleTix.Wzory
{
    /// <summary>
    /// Fields come in two groups: values decoded from the parameter XML, and values filled in by
    /// calculation helpers (So, DRamy, Lc, o1, rozstaw, ilPret and others). Nothing resets them
    /// between calls. Each method therefore sees whatever the last decode or calculation left
    /// behind, including the L, H and Wzor written by the public lookup methods.
    /// </summary>
    public class WzorMain
    {
        /// <summary>
        /// Zmienna pomocnicza, która pozwala informować, że parametr wejściowe z XMLa nie pozwalają narysować wybranego elementu.
        /// </summary>
        protected bool WymusBladRysowania = false;

        /// <summary>
        /// Insertion point read from PktWstawienia; the outline methods draw from it.
        /// RysujDoIndywidualnegoOpracowania moves its Y down by 150 on this field itself when the
        /// top is arched.
        /// </summary>
        protected Point PktWstaw = new Point(0, 0);

        /// <summary>
        /// Start corner of a sliding-gate leaf. RysujDoIndywidualnegoOpracowania uses its X instead
        /// of PktWstaw.X for sliding gates, and subtracts the leaf length Ln from it when the gate
        /// opens to the left.
        /// </summary>
        protected Point PktStartBrama = new Point(0, 0);

        /// <summary>
        /// Element kind, set only by the two decoders from the TypElementu child. It selects
        /// branches in the hinge-clearance, letter-box position, dimension-range and 180-degree
        /// direction logic. Unrecognised or missing text leaves its previous value, which is the
        /// enum default on a fresh instance.
        /// </summary>
        private TypElementu typElementu;

        protected string Wzor;

        protected string RodzajOgrodzenia;

        protected int L;                           // szerokość

        protected int H;                           // wysokość

        /// <summary>
        /// Filled by RysujDoIndywidualnegoOpracowania with H minus the 150 arc rise when CzyLuk is
        /// set, or H itself otherwise, and used there as the height of the straight sides.
        /// </summary>
        protected int H1;                          // Wysokość mniejsza o 150*

        protected Grot ZakonczeniePretow;

        protected Grot ZakonczeniePretowDolnych;

        protected bool CzyDodatkowaPoprzeczka;              // Czy wystąpi poprzeczka dodatkowa

        protected int wysPG = 150;                 // Wysokość montażu poprzeczki górnej

        protected int wysPG2 = 250;                // Wysokość montażu poprzeczki górnej2

        protected int wysPD = 125;                 // Wysokość montażu poprzeczki dolnej

        protected int wysPD2 = 0;                  // Wysokość montażu poprzeczki dolnej2

        protected double wysPSr = 0;

        protected bool CzyLuk;                      // czy górna zaokrąglona krawędź

        protected int wysLuku = 150;                // wysokość luku


        protected WzorPanel WzorPanel;

        protected string PrzekrojKonstrukcji = "";

        protected bool CzyZakonczenieZamkniete = false;

        protected WariantWypelnieniaAgat WariantAgat;

        protected RodzajKlamki klamka;

        protected RodzajZamka zamek;

        protected double Hk;

        protected double Hant = 0;

        protected KierunekOtwieraniaFurtka kierunekOtwierania;

        protected bool CzyElektrozaczep = false;

        /// <summary>
        /// Set to brak by DekodujParametryXML whenever the XML gives no mounting type or a
        /// self-closer other than brak is selected, so a self-closer always overrides the mounting.
        /// </summary>
        protected TypMontazuFurtkaBrama typMontazuFurtkaBrama;

        /// <summary>
        /// Hinge size, chosen by the WyznaczRodzajZawiasow methods and not by the decoders.
        /// GetPrzestrzenNaZawias looks it up, so one of those methods must run first or the enum
        /// default is used.
        /// </summary>
        protected RodzajZawiasu rodzajZawiasow;

        protected SamozamykaczFurtka Samozamykacz = SamozamykaczFurtka.brak;

        protected SkrzydloAktywne AktywneSkrzydloBD;

        protected RodzajNapeduBramy NapedBramy;

        protected KierunekOtwieraniaBP kierunekOtwieraniaBP = KierunekOtwieraniaBP.L;

        protected KierunekOtwieraniaBD kierunekOtwieraniaBD;

        protected Najazd NajazdBP;

        /// <summary>
        /// Entry-post text from SlupNajazdowy. Only the exact text 0 counts as no post in the
        /// sliding-gate start-point and drawn-width calculations; any other text, including null,
        /// counts as a post.
        /// </summary>
        protected string SlupNajazdowy;

        /// <summary>
        /// Set by DekodujParametryXML only when ZawiasWspawany is exactly the lowercase text true.
        /// GetPrzestrzenNaZawias branches on it for the 90-degree hinge mounting.
        /// </summary>
        public bool CzyZawiasWspawany { get; private set; }

        #region Parametry liczone

        /// <summary>
        /// Odległość pomiędzy środkami słupków dla skrzydła otwieranego
        /// </summary>
        protected double So = 0; // Odległość pomiędzy środkami słupków dla skrzydła otwieranego

        //Odległość pomiędzy środkami słupków dla skrzydła otwieranego lewego
        protected double SoL = 0;

        //Odległość pomiędzy środkami słupków dla skrzydła otwieranego prawego
        protected double SoP = 0;

        //Odległość pomiędzy środkami słupków dla skrzydła stałego lewego
        protected double SsL = 0;

        //Odległość pomiędzy środkami słupków dla skrzydła stałego prawego
        protected double SsP = 0;

        //Odległość pomiędzy słupkami bramy dwuskrzydłowej
        protected double SMiedzySkrzydl = 0;

        /// <summary>
        /// Długość kwadratów w ramie pionowej
        /// </summary>
        protected int DRamy; // 40 x 40

        /// <summary>
        /// Wysokość montażu górnej poprzeczki dodatkowej
        /// </summary>
        protected int DPoprzeczki;

        /// <summary>
        /// Długość boków kwadratów w ramie czołowej - listwa 40x20x2.0 60x20x2.0
        /// </summary>
        protected int DRamyCzolowy;

        /// <summary>
        /// Długość boku kątownika w pozycji ukośnej
        /// </summary>
        protected int DKontow; // 40, 50

        /// <summary>
        /// Długość ramy pionowej
        /// </summary>
        protected int Ln;

        /// <summary>
        /// Długość boków ramy skrzydła
        /// </summary>
        protected int Hn;

        /// <summary>
        /// Długość poprzeczki dolnej Podkład
        /// </summary>
        protected int Ld;

        /// <summary>
        /// Wysokość montażu poprzeczki dolnej Podkład
        /// </summary>
        protected int Hd;

        /// <summary>
        /// Długość boków ramy czołowej
        /// </summary>
        protected int Lc;  // 40, 50 40x20

        /// <summary>
        /// Wysokość montażu pionowej ramy czołowej
        /// </summary>
        protected int Hc;


        #region Brama przesuwna

        /// <summary>
        /// Odległość spodu poprzeczki dolnej od ziemi
        /// </summary>
        protected int Hko;

        /// <summary>
        /// Odległość spodu poprzeczki dolnej od ziemi
        /// </summary>
        protected int Lpd;

        /// <summary>
        /// Długość przeciwwagi
        /// </summary>
        protected int Lprzeciwwaga;

        /// <summary>
        /// Odległość pomiędzy czołem prowadnicy a osią krawędzi wypełnienia
        /// </summary>
        protected int Lz;

        //Wysokość prowadnicy
        protected int Hp;

        protected string PrzekrojSlupaProwadzacego;    // Przekrój słupka prowadzącego bramę przesuwną.

        protected int Lp;

        /// <summary>
        /// Odległość słupków skrzydła bramy przesuwnej
        /// </summary>
        protected int Lnp;

        #endregion

        protected string ProfilPoprzeczki;              // Przekrój poprzeczki

        protected string ProfilWypelnienia;             // Przekrój pręta wypełnienia

        protected string KolorCeownikow { get; set; }

        protected string KolorWyrobu;

        protected int ilePol;

        protected double szerPola;

        protected double szerProfilWyp { get; set; }

        protected double szerWypelnienia { get; set; }

        /// <summary>
        /// Number of infill bars accepted by ZmieniajLiczRozstaw. WyznaczXPolozeniaSkrzynka uses it
        /// to reach the last bar when it places a letter box at the far end of a gate leaf.
        /// </summary>
        public int ilPret = 0;

        public int ilPretNiestandardowych = 0;

        protected int IloscCeownikow { get; set; }

        //Odległość od słupka do pierwszego pręta skrzynki
        protected double o1;

        //Odległość od słupka do pierwszego pręta skrzynki na bramach przesuwnych
        protected double o1bis;

        //Odległość pomiędzy układami wypełnienia
        protected double rozstaw;

        //Minimalne rozstawienie układów wypełnienia
        protected double rozstawMin = 0;

        //Maksymalne rozstawienie układów wypełnienia
        protected double rozstawMax = 0;

        //MAksymalna odległość do pierwszego wypełnienia od ramy
        protected double o1_ZakresMax = 0;

        //Minimalna odległość do pierwszego wypełnienia od ramy
        protected double o1_ZakresMin = 0;

        /// <summary>
        /// Letter-box type from SkrzynkaNaListy. Unless it is brak, the decoder also reads the box
        /// position, and only the inna type keeps its free-text dimensions.
        /// </summary>
        protected SkrzynkaListy SkrzynkaPocztowa;

        /// <summary>
        /// Starts as lewo and is read only when a letter box is present; unknown text converts to
        /// srodek. For a double-leaf gate its enum name is also tested for the SP suffix to pick
        /// the leaf direction.
        /// </summary>
        protected PolozenieSkrzynkiNaListy PolozenieSkrzynki = PolozenieSkrzynkiNaListy.lewo;

        protected string SkrzynkaPocztowaInnaWymiary = "";

        protected double DZawias;

        //Długość zamka
        protected int DZamek;

        //Wysokość katownika na domyk
        protected int HkatownikDomyk;

        //Szerokość katownika na domyk
        protected int LKatownikDomyk;

        //Profil katownika na domyk
        protected string ProfilKatownikDomyk;
        #endregion

        #region szczególne parametry
        protected string StringSkrzynkaPocztowa;

        protected string StringPanelNazwaWzoru;

        /// <summary>
        /// When set, DekodujParametryXML reads the cut-out X, height and width. When not set, those
        /// three fields keep whatever values they already had.
        /// </summary>
        protected bool CzyWyciacPrzesloPodSkrzynke = false;

        /// <summary>
        /// Compared with PktWstaw.X + L in BladWstawieniaWycieciaPodSkrzynkeInstalacyjna, so it is
        /// in the same drawing coordinates as the insertion point, not relative to the element.
        /// </summary>
        protected double XWycieciaPodSkrzynke;

        protected double WysWycieciaPodSkrzynke;

        protected double SzerWycieciaPodSkrzynke;

        /// <summary>
        /// Starts as symetryczna. Text that matches none of the three names leaves the current
        /// value.
        /// </summary>
        protected RodzajBramySkrzydlowej RodzajBramy = RodzajBramySkrzydlowej.symetryczna;

        protected int odsunYDol = 0;

        protected int odsunYGora = 0;

        protected double YPolozeniaElementuOzdobnego = 0;

        protected double wysPrzesloOdniesieniaElementOzdobny = 0;

        protected List<object> DodatkoweSzczegoly = new List<object>();

        protected bool KatownikMaskujacyZawiasy = false;

        protected bool KatownikMaskujacyZderzak = false;
        #endregion

        protected double KatNaciagRadiany;

        protected double KatNaciagStopnie = 0.0;

        protected bool CzyFalbana = false;

        protected int Hfalbana = 0;

        protected int HDolZFalbana = 0;

        /// <summary>
        /// Reads only the TypElementu child and compares it case-insensitively. The text segment, a
        /// missing child and any unrecognised text all yield Przeslo. Unlike the decoders, it
        /// returns the kind without storing it in typElementu, and it parses the whole XML again to
        /// do so.
        /// </summary>
        protected TypElementu ZwrocTypElementuXML(Object xml)
        {
            Dictionary<string, string> slownikXML = GetSlownikFromXML(xml);
            if (slownikXML.ContainsKey("TypElementu"))
            {
                if (slownikXML["TypElementu"].ToLower() == "bramaprzesuwna")
                {
                    return TypElementu.BramaPrzesuwna;
                }
                else if (slownikXML["TypElementu"].ToLower() == "bramadwuskrzydlowa")
                {
                    return TypElementu.BramaDwuskrzydlowa;
                }
                else if (slownikXML["TypElementu"].ToLower() == "furtka")
                {
                    return TypElementu.Furtka;
                }
                else if (slownikXML["TypElementu"].ToLower() == "segment")
                {
                    return TypElementu.Przeslo;
                }

            }

            return TypElementu.Przeslo;
        }

        /// <summary>
        /// Parses the argument's text as one XML element and maps the local name of each direct
        /// child to its Value, which joins all nested text. Attributes and the root name are
        /// ignored. A repeated child name makes Dictionary.Add throw ArgumentException, and text
        /// that is not well-formed XML makes XElement.Parse throw.
        /// </summary>
        private Dictionary<string, string> GetSlownikFromXML(Object xml)
        {
            XElement element = XElement.Parse(xml.ToString());

            Dictionary<string, string> slownikXML = new Dictionary<string, string>();

            foreach (XElement Node in element.Elements())
            {
                slownikXML.Add(Node.Name.LocalName, Node.Value);
            }

            return slownikXML;
        }

        /// <summary>
        /// Copies each recognised child of the parameter element into its field. A missing child
        /// leaves that field's current value, so decoding a second document on the same instance
        /// mixes in earlier values. Wzor must be present, because the ametyst and agat checks index
        /// it directly and would throw KeyNotFoundException. Some blocks read fields set by earlier
        /// ones (self-closer before mounting, box type before position), so their order matters.
        /// </summary>
        protected void DekodujParametryXML(Object xml)
        {
            Dictionary<string, string> slownikXML = GetSlownikFromXML(xml);

            if (slownikXML.ContainsKey("Wzor"))
            {
                Wzor = slownikXML["Wzor"].ToString();
            }

            if (slownikXML.ContainsKey("RodzajOgrodzenia"))
            {
                RodzajOgrodzenia = slownikXML["RodzajOgrodzenia"].ToString();
            }

            // Each name is compared case-insensitively. Unrecognised text leaves typElementu
            // unchanged, and segment maps to Przeslo.
            if (slownikXML.ContainsKey("TypElementu"))
            {
                if (slownikXML["TypElementu"].ToLower() == "BramaPrzesuwna".ToLower())
                {
                    typElementu = TypElementu.BramaPrzesuwna;
                }

                if (slownikXML["TypElementu"].ToLower() == "BramaDwuskrzydlowa".ToLower())
                {
                    typElementu = TypElementu.BramaDwuskrzydlowa;
                }

                if (slownikXML["TypElementu"].ToLower() == "Furtka".ToLower())
                {
                    typElementu = TypElementu.Furtka;
                }
                if(slownikXML["TypElementu"].ToLower() == "Segment".ToLower())
                {
                    typElementu = TypElementu.Przeslo;
                }
            }

            if (slownikXML.ContainsKey("Wysokosc"))
            {
                H = Utils.ConvertStringToInt(slownikXML["Wysokosc"]);
            }

            if (slownikXML.ContainsKey("Szerokosc"))
            {
                L = Utils.ConvertStringToInt(slownikXML["Szerokosc"]);
            }

            if (slownikXML.ContainsKey("PktWstawienia"))
            {
                PktWstaw = Utils.ConvertStringToPoint(slownikXML["PktWstawienia"]);
            }

            // This comparison is case-sensitive: only the exact text true sets the arched top. The
            // same holds for ZakonczenieZamkniete below, while the extra-rail, electric-strike and
            // forced-error flags are lower-cased first.
            if (slownikXML.ContainsKey("ZakonczenieWypukle"))
            {
                CzyLuk = slownikXML["ZakonczenieWypukle"] == "true" ? true : false;
            }

            if (slownikXML.ContainsKey("ZakonczenieZamkniete"))
            {
                CzyZakonczenieZamkniete = slownikXML["ZakonczenieZamkniete"] == "true" ? true : false;
            }

            if (slownikXML.ContainsKey("CzyWystapiPoprzeczkaDodatkowa"))
            {
                CzyDodatkowaPoprzeczka = slownikXML["CzyWystapiPoprzeczkaDodatkowa"].ToLower() == "true" ? true : false;
            }

            if (slownikXML.ContainsKey("WysMontazuPoprzeczkiDodatkowej"))
            {
                wysPD2 = Utils.ConvertStringToInt(slownikXML["WysMontazuPoprzeczkiDodatkowej"]);
            }

            if (slownikXML.ContainsKey("ZakonczeniePreta"))
            {
                ZakonczeniePretow = ConvertStringNaGrot(slownikXML["ZakonczeniePreta"]);
            }

            // The lower-bar end cap is read only for the ametyst pattern. For other patterns
            // ZakonczeniePretowDolnych keeps its earlier value.
            if (slownikXML["Wzor"].ToLower() == "ametyst")
            {
                if (slownikXML.ContainsKey("ZakonczeniePretaDolnego"))
                {
                    ZakonczeniePretowDolnych = ConvertStringNaGrot(slownikXML["ZakonczeniePretaDolnego"]);
                }
            }

            if (slownikXML.ContainsKey("KierunekOtwieraniaFurtka"))
            {
                kierunekOtwierania = ConvertStringNaKierunekOtwieraniaFurtka(slownikXML["KierunekOtwieraniaFurtka"]);
            }

            if (slownikXML.ContainsKey("RodzajKlamki"))
            {
                klamka = ConvertStringNaRodzajKlamki(slownikXML["RodzajKlamki"]);
            }

            if (slownikXML.ContainsKey("RodzajZamka"))
            {
                zamek = ConvertStringNaRodzajZamka(slownikXML["RodzajZamka"]);
            }

            if (slownikXML.ContainsKey("CzyElektrozaczep"))
            {
                CzyElektrozaczep = slownikXML["CzyElektrozaczep"].ToLower() == "true" ? true : false;
            }

            // The Agat fill variant is read only for the agat pattern. Other patterns keep the
            // previous WariantAgat, which the sliding-gate section routines also test.
            if (slownikXML["Wzor"].ToLower() == "agat")
            {
                if (slownikXML.ContainsKey("WariantWypelnienia"))
                {
                    WariantAgat = ConvertStringNaWariantWypelnieniaAgat(slownikXML["WariantWypelnienia"]);
                }
            }

            // Text other than brak, tiger or mammoth leaves Samozamykacz unchanged; on a fresh
            // instance it starts as brak.
            if (slownikXML.ContainsKey("Samozamykacz"))
            {
                if(slownikXML["Samozamykacz"].ToLower() == "brak")
                {
                    Samozamykacz = SamozamykaczFurtka.brak;
                }
                else if(slownikXML["Samozamykacz"].ToLower() == "tiger")
                {
                    Samozamykacz = SamozamykaczFurtka.tiger;
                }
                else if(slownikXML["Samozamykacz"].ToLower() == "mammoth")
                {
                    Samozamykacz = SamozamykaczFurtka.mammoth;
                }
            }
            
            // This block must follow the self-closer block. With tiger or mammoth selected, the
            // mounting type is forced to brak even if the XML names one, and GetPrzestrzenNaZawias
            // then returns the self-closer clearance for every kind except the double-leaf gate.
            if (slownikXML.ContainsKey("TypMontazuFurtkaBrama") && Samozamykacz == SamozamykaczFurtka.brak)
            {
                typMontazuFurtkaBrama = ConvertStringNaTypMontazuFurtkaBrama(slownikXML["TypMontazuFurtkaBrama"]);
            }
            else
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.brak;
            }

            // Only p, in either case, selects the right leaf. Every other value, including empty
            // text, selects L.
            if (slownikXML.ContainsKey("SkrzydloAktywne"))
            {
                if (slownikXML["SkrzydloAktywne"].ToLower() == "p")
                {
                    AktywneSkrzydloBD = SkrzydloAktywne.P;
                }
                else
                {
                    AktywneSkrzydloBD = SkrzydloAktywne.L;
                }
            }

            if (slownikXML.ContainsKey("KolorCeownikow"))
            {
                KolorCeownikow = slownikXML["KolorCeownikow"];
            }

            if (slownikXML.ContainsKey("IloscCeownikow"))
            {
                // int.Parse throws FormatException on empty or non-numeric text, so a malformed
                // channel count stops the whole decode.
                IloscCeownikow = int.Parse(slownikXML["IloscCeownikow"]);
            }

            if (slownikXML.ContainsKey("Kolor"))
            {
                KolorWyrobu = slownikXML["Kolor"];
            }

            // podnaped and naped are matched case-insensitively. Any other text, including empty,
            // means a manual gate, which decides the leaf gap, the lock drawing and the dimension
            // check.
            if (slownikXML.ContainsKey("RodzajNapeduBramy"))
            {
                if (slownikXML["RodzajNapeduBramy"].ToLower() == "PodNaped".ToLower())
                {
                    NapedBramy = RodzajNapeduBramy.PodNaped;
                }
                else if (slownikXML["RodzajNapeduBramy"].ToLower() == "Naped".ToLower())
                {
                    NapedBramy = RodzajNapeduBramy.Naped;
                }
                else
                {
                    NapedBramy = RodzajNapeduBramy.Reczna;
                }
            }

            // Only p selects the right-hand slide direction; any other text gives L, which is also
            // the field's initial value.
            if (slownikXML.ContainsKey("KierunekOtwieraniaPS"))
            {
                if (slownikXML["KierunekOtwieraniaPS"].ToLower() == "p")
                {
                    kierunekOtwieraniaBP = KierunekOtwieraniaBP.P;
                }
                else
                {
                    kierunekOtwieraniaBP = KierunekOtwieraniaBP.L;
                }
            }


            // Only odczola selects front entry; any other text gives side entry. Front entry
            // combined with SlupNajazdowy of 0 triggers the inward start-point and width
            // corrections.
            if (slownikXML.ContainsKey("Najazd"))
            {
                if (slownikXML["Najazd"].ToLower() == "odczola")
                {
                    NajazdBP = Najazd.OdCzola;
                }
                else
                {
                    NajazdBP = Najazd.Boczny;
                }
            }

            if (slownikXML.ContainsKey("SlupNajazdowy"))
            {
                SlupNajazdowy = slownikXML["SlupNajazdowy"];
            }

            // Only naulice selects opening to the street; anything else opens towards the
            // property. Opening to the street removes the hinge masking angles on double-leaf
            // gates.
            if (slownikXML.ContainsKey("KierunekOtwieraniaBD"))
            {
                if (slownikXML["KierunekOtwieraniaBD"].ToLower() == "naulice")
                {
                    kierunekOtwieraniaBD = KierunekOtwieraniaBD.NaUlice;
                }
                else
                {
                    kierunekOtwieraniaBD = KierunekOtwieraniaBD.NaPosesje;
                }
            }

            if (slownikXML.ContainsKey("WymusBladRysowania"))
            {
                WymusBladRysowania = slownikXML["WymusBladRysowania"].ToLower() == "true" ? true : false;
            }

            if (slownikXML.ContainsKey("SkrzynkaNaListy"))
            {
                SkrzynkaPocztowa = ConvertStringNaSkrzynkaNaListy(slownikXML["SkrzynkaNaListy"]);
            }

            // The position is read only when a box other than brak is selected. With no
            // SkrzynkaNaListy child, the check uses the field's current value.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                if (slownikXML.ContainsKey("SkrzynkaNaListyPolozenie"))
                {
                    PolozenieSkrzynki = ConvertStringNaPolozenieSkrzynkiNaListy(slownikXML["SkrzynkaNaListyPolozenie"]);
                }
            }

            // Free-text dimensions are kept only for the inna box type and reset to empty text
            // otherwise, so they do not survive a change of box type.
            if (SkrzynkaPocztowa == SkrzynkaListy.inna && slownikXML.ContainsKey("SkrzynkaNaListyInnaWymiary"))
            {
                SkrzynkaPocztowaInnaWymiary = slownikXML["SkrzynkaNaListyInnaWymiary"].ToString();
            }
            else
            {
                SkrzynkaPocztowaInnaWymiary = "";
            }

            if (slownikXML.ContainsKey("StringSkrzynkaPocztowa"))
            {
                StringSkrzynkaPocztowa = slownikXML["StringSkrzynkaPocztowa"].ToString();
            }

            if (slownikXML.ContainsKey("StringPanelNazwaWzoru"))
            {
                StringPanelNazwaWzoru = slownikXML["StringPanelNazwaWzoru"].ToString();
            }

            if (slownikXML.ContainsKey("CzyWyciacPodSkrzynke"))
            {
                CzyWyciacPrzesloPodSkrzynke = slownikXML["CzyWyciacPodSkrzynke"].ToLower() == "true" ? true : false;
            }

            if (CzyWyciacPrzesloPodSkrzynke)
            {
                if (slownikXML.ContainsKey("XWyciecia"))
                {
                    XWycieciaPodSkrzynke = Utils.ConvertStringToDouble(slownikXML["XWyciecia"]);
                }

                if (slownikXML.ContainsKey("WysWyciecia"))
                {
                    WysWycieciaPodSkrzynke = Utils.ConvertStringToDouble(slownikXML["WysWyciecia"]);
                }

                if (slownikXML.ContainsKey("SzerWyciecia"))
                {
                    SzerWycieciaPodSkrzynke = Utils.ConvertStringToDouble(slownikXML["SzerWyciecia"]);
                }
            }

            // Matched case-insensitively against three names. Unknown text leaves the current gate
            // kind, symetryczna on a fresh instance.
            if (slownikXML.ContainsKey("RodzajBramy"))
            {
                string rodzajBramyLower = slownikXML["RodzajBramy"].ToLower();
                if (rodzajBramyLower == "symetryczna")
                {
                    RodzajBramy = RodzajBramySkrzydlowej.symetryczna;
                }
                else if (rodzajBramyLower == "asymetryczna")
                {
                    RodzajBramy = RodzajBramySkrzydlowej.asymetryczna;
                }
                else if (rodzajBramyLower == "jednoskrzydlowa")
                {
                    RodzajBramy = RodzajBramySkrzydlowej.jednoskrzydlowa;
                }
            }

            if (slownikXML.ContainsKey("wysPrzesloOdniesieniaElementOzdobny"))
            {
                wysPrzesloOdniesieniaElementOzdobny = Utils.ConvertStringToDouble(slownikXML["wysPrzesloOdniesieniaElementOzdobny"]);
            }

            if (slownikXML.ContainsKey("ZawiasWspawany"))
            {
                CzyZawiasWspawany = slownikXML["ZawiasWspawany"] == "true" ? true : false;
            }

            // Both masking-angle flags are set only by the exact text True with a capital T. The
            // CzyRysowacKatownikMaskujacy methods return these fields as they are.
            if (slownikXML.ContainsKey("KatwonikMaskujacyZawiasy"))
            {
                KatownikMaskujacyZawiasy = slownikXML["KatwonikMaskujacyZawiasy"] == "True" ? true : false;
            }

            if (slownikXML.ContainsKey("KatownikMaskujacyZderzak"))
            {
                KatownikMaskujacyZderzak = slownikXML["KatownikMaskujacyZderzak"] == "True" ? true : false;
            }


        }

        /// <summary>
        /// Smaller decoder for panel patterns. It reads the kind, size, insertion point, panel
        /// pattern, wicket and sliding-gate direction and the forced-error flag. Unlike
        /// DekodujParametryXML, it has no block that indexes Wzor directly, so a missing Wzor child
        /// only leaves the field unchanged.
        /// </summary>
        protected void DekodujParametryXMLPanele(Object xml)
        {
            #region pomocnicze
            Dictionary<string, string> slownikXML = GetSlownikFromXML(xml);

            if (slownikXML.ContainsKey("Wzor"))
            {
                Wzor = slownikXML["Wzor"].ToString();
            }

            if (slownikXML.ContainsKey("TypElementu"))
            {
                if (slownikXML["TypElementu"].ToLower() == "BramaPrzesuwna".ToLower())
                {
                    typElementu = TypElementu.BramaPrzesuwna;
                }

                if (slownikXML["TypElementu"].ToLower() == "BramaDwuskrzydlowa".ToLower())
                {
                    typElementu = TypElementu.BramaDwuskrzydlowa;
                }

                if (slownikXML["TypElementu"].ToLower() == "Furtka".ToLower())
                {
                    typElementu = TypElementu.Furtka;
                }

                if (slownikXML["TypElementu"].ToLower() == "Segment".ToLower())
                {
                    typElementu = TypElementu.Przeslo;
                }
            }

            if (slownikXML.ContainsKey("Wysokosc"))
            {
                H = Utils.ConvertStringToInt(slownikXML["Wysokosc"]);
            }

            if (slownikXML.ContainsKey("Szerokosc"))
            {
                L = Utils.ConvertStringToInt(slownikXML["Szerokosc"]);
            }

            if (slownikXML.ContainsKey("PktWstawienia"))
            {
                PktWstaw = Utils.ConvertStringToPoint(slownikXML["PktWstawienia"]);
            }

            // Unknown panel names fall back to PodwojnieZgrzewane2D.
            if (slownikXML.ContainsKey("WzorPanelowe"))
            {
                WzorPanel = ConvertStringNaWzorPanel(slownikXML["WzorPanelowe"].ToString());
            }

            if (slownikXML.ContainsKey("KierunekOtwieraniaFurtka"))
            {
                kierunekOtwierania = ConvertStringNaKierunekOtwieraniaFurtka(slownikXML["KierunekOtwieraniaFurtka"]);
            }

            if (slownikXML.ContainsKey("WymusBladRysowania"))
            {
                WymusBladRysowania = slownikXML["WymusBladRysowania"].ToLower() == "true" ? true : false;
            }

            if (slownikXML.ContainsKey("KierunekOtwieraniaPS"))
            {
                if (slownikXML["KierunekOtwieraniaPS"].ToLower() == "p")
                {
                    kierunekOtwieraniaBP = KierunekOtwieraniaBP.P;
                }
                else
                {
                    kierunekOtwieraniaBP = KierunekOtwieraniaBP.L;
                }
                return;
            }

            #endregion
        }

        /// <summary>
        /// The text is upper-cased first, so p3 and P3 match alike. Unmatched text, including
        /// empty, falls back to P0, not Brak; only the explicit text brak gives a bar with no end
        /// cap.
        /// </summary>
        private Grot ConvertStringNaGrot(string wejscie)
        {
            Grot wyjscie;
            switch (wejscie.ToUpper())
            {
                case ("BRAK"):
                    wyjscie = Grot.Brak;
                    break;

                case ("P0"):
                    wyjscie = Grot.P0;
                    break;

                case ("P1"):
                    wyjscie = Grot.P1;
                    break;

                case ("P2"):
                    wyjscie = Grot.P2;
                    break;

                case ("P3"):
                    wyjscie = Grot.P3;
                    break;

                case ("P4"):
                    wyjscie = Grot.P4;
                    break;

                case ("P5"):
                    wyjscie = Grot.P5;
                    break;

                case ("P6"):
                    wyjscie = Grot.P6;
                    break;

                default:
                    wyjscie = Grot.P0;
                    break;

            }

            return wyjscie;
        }

        /// <summary>
        /// Case-insensitive. PO values open towards the property and UL values towards the street.
        /// Unmatched text gives L_PO.
        /// </summary>
        private KierunekOtwieraniaFurtka ConvertStringNaKierunekOtwieraniaFurtka(string wejscie)
        {
            KierunekOtwieraniaFurtka wyjscie;
            switch (wejscie.ToUpper())
            {
                case ("L_PO"):
                    wyjscie = KierunekOtwieraniaFurtka.L_PO;
                    break;

                case ("P_PO"):
                    wyjscie = KierunekOtwieraniaFurtka.P_PO;
                    break;

                case ("L_UL"):
                    wyjscie = KierunekOtwieraniaFurtka.L_UL;
                    break;

                case ("P_UL"):
                    wyjscie = KierunekOtwieraniaFurtka.P_UL;
                    break;

                default:
                    wyjscie = KierunekOtwieraniaFurtka.L_PO;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// Matched on lower-cased text. Unmatched text gives Klamka_Klamka, so a handle type is
        /// always set.
        /// </summary>
        private RodzajKlamki ConvertStringNaRodzajKlamki(string wejscie)
        {
            RodzajKlamki wyjscie;
            switch (wejscie.ToLower())
            {
                case ("klamka_klamka"):
                    wyjscie = RodzajKlamki.Klamka_Klamka;
                    break;

                case ("pochwyt_pochwyt"):
                    wyjscie = RodzajKlamki.Pochwyt_Pochwyt;
                    break;

                case ("klamka_pochwyt"):
                    wyjscie = RodzajKlamki.Klamka_Pochwyt;
                    break;

                case ("antaba"):
                    wyjscie = RodzajKlamki.Antaba;
                    break;

                case ("antaba800"):
                    wyjscie = RodzajKlamki.Antaba800;
                    break;

                case ("antaba1400"):
                    wyjscie = RodzajKlamki.Antaba1400;
                    break;

                default:
                    wyjscie = RodzajKlamki.Klamka_Klamka;
                    break;

            }

            return wyjscie;
        }

        /// <summary>
        /// The default is LAKY, so unknown text still yields a lock; only the text brak gives none.
        /// The lock choice decides the leaf gap, the stop clearance and whether motor-ready gates
        /// draw a lock.
        /// </summary>
        private RodzajZamka ConvertStringNaRodzajZamka(string wejscie)
        {
            RodzajZamka wyjscie;
            switch (wejscie.ToUpper())
            {
                case ("BRAK"):
                    wyjscie = RodzajZamka.brak;
                    break;
                case ("LAKY"):
                    wyjscie = RodzajZamka.LAKY;
                    break;

                case ("LAKQ"):
                    wyjscie = RodzajZamka.LAKQ;
                    break;

                case ("GNS"):
                    wyjscie = RodzajZamka.GNS;
                    break;

                case ("FORTYLOCK"):
                    wyjscie = RodzajZamka.FORTYLOCK;
                    break;

                default:
                    wyjscie = RodzajZamka.LAKY;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// Compares the full outer/inner size text exactly, with no case change or trimming.
        /// Anything else gives v15_15, the only variant that keeps the lighter sliding-gate frame.
        /// </summary>
        private WariantWypelnieniaAgat ConvertStringNaWariantWypelnieniaAgat(string wejscie)
        {
            WariantWypelnieniaAgat wyjscie;
            switch (wejscie)
            {
                case ("25x25/15x15"):
                    wyjscie = WariantWypelnieniaAgat.v15_15;
                    break;

                case ("50x30/20x20"):
                    wyjscie = WariantWypelnieniaAgat.v20_20;
                    break;

                case ("50x30/25x25"):
                    wyjscie = WariantWypelnieniaAgat.v25_25;
                    break;

                default:
                    wyjscie = WariantWypelnieniaAgat.v15_15;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// Maps five names case-insensitively, and unmatched text gives zawiasy90. The pin-hinge
        /// mountings tested in GetPrzestrzenNaZawias are not produced by this converter.
        /// </summary>
        private TypMontazuFurtkaBrama ConvertStringNaTypMontazuFurtkaBrama(string wejscie)
        {
            TypMontazuFurtkaBrama wyjscie;
            switch (wejscie.ToLower())
            {
                case ("zawiasy90"):
                    wyjscie = TypMontazuFurtkaBrama.zawiasy90;
                    break;

                case ("zawiasy180"):
                    wyjscie = TypMontazuFurtkaBrama.zawiasy180;
                    break;

                case ("listwyceownikowe"):
                    wyjscie = TypMontazuFurtkaBrama.listwyCeownikowe;
                    break;

                case ("zawiasywklejane"):
                    wyjscie = TypMontazuFurtkaBrama.zawiasyWklejane;
                    break;

                case ("slupekmurkowy"):
                    wyjscie = TypMontazuFurtkaBrama.slupekMurkowy;
                    break;

                default:
                    wyjscie = TypMontazuFurtkaBrama.zawiasy90;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// Case-insensitive. Unknown text gives brak, which also stops the decoder from reading a
        /// box position.
        /// </summary>
        private SkrzynkaListy ConvertStringNaSkrzynkaNaListy(string wejscie)
        {
            SkrzynkaListy wyjscie;

            switch (wejscie.ToLower())
            {
                case ("brak"):
                    wyjscie = SkrzynkaListy.brak;
                    break;

                case ("typ3"):
                    wyjscie = SkrzynkaListy.Typ3;
                    break;

                case ("typ7"):
                    wyjscie = SkrzynkaListy.Typ7;
                    break;

                case ("typ8"):
                    wyjscie = SkrzynkaListy.Typ8;
                    break;

                case ("inna"):
                    wyjscie = SkrzynkaListy.inna;
                    break;

                default:
                    wyjscie = SkrzynkaListy.brak;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// The plain positions apply to spans and wickets, the SL and SP variants to the left and
        /// right leaves of a double-leaf gate, and odczola or odkonca to sliding gates. Unknown
        /// text gives srodek.
        /// </summary>
        private PolozenieSkrzynkiNaListy ConvertStringNaPolozenieSkrzynkiNaListy(string wejscie)
        {
            PolozenieSkrzynkiNaListy wyjscie;

            switch (wejscie.ToLower())
            {
                case "srodek":
                    wyjscie = PolozenieSkrzynkiNaListy.srodek;
                    break;

                case "lewo":
                    wyjscie = PolozenieSkrzynkiNaListy.lewo;
                    break;

                case "prawo":
                    wyjscie = PolozenieSkrzynkiNaListy.prawo;
                    break;

                case "srodeksl":
                    wyjscie = PolozenieSkrzynkiNaListy.srodekSL;
                    break;

                case "lewosl":
                    wyjscie = PolozenieSkrzynkiNaListy.lewoSL;
                    break;

                case "prawosl":
                    wyjscie = PolozenieSkrzynkiNaListy.prawoSL;
                    break;

                case "srodeksp":
                    wyjscie = PolozenieSkrzynkiNaListy.srodekSP;
                    break;

                case "lewosp":
                    wyjscie = PolozenieSkrzynkiNaListy.lewoSP;
                    break;

                case "prawosp":
                    wyjscie = PolozenieSkrzynkiNaListy.prawoSP;
                    break;

                case "odczola":
                    wyjscie = PolozenieSkrzynkiNaListy.odCzola;
                    break;

                case "odkonca":
                    wyjscie = PolozenieSkrzynkiNaListy.odKonca;
                    break;

                default:
                    wyjscie = PolozenieSkrzynkiNaListy.srodek;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// Case-insensitive match of the panel pattern names. Anything unrecognised gives
        /// PodwojnieZgrzewane2D.
        /// </summary>
        private WzorPanel ConvertStringNaWzorPanel(string wejscie)
        {
            WzorPanel wyjscie;

            switch (wejscie.ToLower())
            {
                case "podwojniezgrzewane2d":
                    wyjscie = WzorPanel.PodwojnieZgrzewane2D;
                    break;

                case "fox3w":
                    wyjscie = WzorPanel.Fox3W;
                    break;

                case "fox2w":
                    wyjscie = WzorPanel.Fox2W;
                    break;

                case "foxspecjal":
                    wyjscie = WzorPanel.FoxSpecjal;
                    break;

                case "fortis4w":
                    wyjscie = WzorPanel.Fortis4W;
                    break;

                case "fortis2w":
                    wyjscie = WzorPanel.Fortis2W;
                    break;

                case "fortisspecjal":
                    wyjscie = WzorPanel.FortisSpecjal;
                    break;

                default:
                    wyjscie = WzorPanel.PodwojnieZgrzewane2D;
                    break;
            }

            return wyjscie;
        }

        /// <summary>
        /// Metoda zwraca odstęp od wewnętrznej krawędzi słupka do środkowej osi wsporników zawiasu
        /// </summary>
        /// <returns></returns>
        protected double GetPrzestrzenNaZawias()
        {
            // The result is a lookup keyed by element kind, leaf gap, hinge size and mounting
            // type. Any combination without an entry returns 0. rodzajZawiasow must be chosen
            // beforehand by a WyznaczRodzajZawiasow method. Example: a double-leaf gate with
            // SMiedzySkrzydl 10, M16 hinges and zawiasy90 gives 60, and the same gate with any
            // other gap gives 57.5.
            double odstep = 0;

            // Double-leaf gates use two tables: one for a gap of exactly 10 between the leaf posts
            // and one for every other gap. The exact comparison on a double means 10.0001 already
            // uses the second table. In the second table the 90-degree, channel-strip and glued
            // values differ from the first by 2.5 mm.
            if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                ///Jeżeli odstęp pomiędzy słupkami rozdzielającymi skrzydła jest równy 10 mm.
                if (SMiedzySkrzydl == 10)
                {
                    switch (rodzajZawiasow)
                    {
                        case RodzajZawiasu.M16:
                            switch (typMontazuFurtkaBrama)
                            {
                                case (TypMontazuFurtkaBrama.zawiasy90):
                                    ///Odległość pomiędzy osiami wsporników zawiasu (tuleja zawiasu jest 9 mm z każdej strony od wewnętrznej krawędzi) i jego cyklinowaniem (2mm) oraz odkształceniami w słupkach przy spawaniu oś wsporników ~55mm
                                    if (CzyZawiasWspawany)
                                    {
                                        odstep = 60;
                                    }
                                    else
                                    {
                                        odstep = 60;
                                    }
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasy180):
                                    odstep = 20;
                                    break;

                                case (TypMontazuFurtkaBrama.listwyCeownikowe):
                                    odstep = 75;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyWklejane):
                                    odstep = 55;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyTrzpieniowe):
                                    odstep = 30;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane):
                                    odstep = 70;
                                    break;

                                default:
                                    break;
                            }
                            break;

                        case RodzajZawiasu.M20:
                            switch (typMontazuFurtkaBrama)
                            {
                                case (TypMontazuFurtkaBrama.zawiasy90):
                                    if (CzyZawiasWspawany)
                                        odstep = 80;
                                    else
                                    {
                                        odstep = 80;                                        
                                    }
                                    break;

                                case (TypMontazuFurtkaBrama.listwyCeownikowe):
                                    odstep = 90;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasy180):
                                    odstep = 25;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyWklejane):
                                    odstep = 70;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyTrzpieniowe):
                                    odstep = 30;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane):
                                    odstep = 70;
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    switch (rodzajZawiasow)
                    {
                        case RodzajZawiasu.M16:
                            switch (typMontazuFurtkaBrama)
                            {
                                case (TypMontazuFurtkaBrama.zawiasy90):
                                    if (CzyZawiasWspawany)
                                        odstep = 57.5;
                                    else
                                    {
                                        odstep = 57.5;
                                    }
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasy180):
                                    odstep = 20;
                                    break;

                                case (TypMontazuFurtkaBrama.listwyCeownikowe):
                                    odstep = 72.5;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyWklejane):
                                    odstep = 52.5;
                                    break;

                                // The exact, case-sensitive names BerylAL, MalachitAL100 and
                                // MalachitAL140 take 20 mm and every other pattern takes 30 mm.
                                // This name test appears only in the M16 table for gaps other than
                                // 10.
                                case (TypMontazuFurtkaBrama.zawiasyTrzpieniowe):
                                    if (Wzor == "BerylAL" || Wzor == "MalachitAL100" || Wzor == "MalachitAL140")
                                    {
                                        odstep = 20;
                                    }//Zawiasy Trzpieniowe ordynarne 20 mm
                                    else
                                    {
                                        odstep = 30;
                                    }
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane):
                                    odstep = 70;
                                    break;

                                default:
                                    break;
                            }
                            break;

                        // The M20 table for gaps other than 10 has no pin-hinge entries, so those
                        // mountings return 0 here.
                        case RodzajZawiasu.M20:
                            switch (typMontazuFurtkaBrama)
                            {
                                case (TypMontazuFurtkaBrama.zawiasy90):
                                    if (CzyZawiasWspawany)
                                        odstep = 77.5;
                                    else
                                    {
                                        odstep = 77.5;
                                    }
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasy180):
                                    odstep = 25;
                                    break;

                                case (TypMontazuFurtkaBrama.listwyCeownikowe):
                                    odstep = 92.5;
                                    break;

                                case (TypMontazuFurtkaBrama.zawiasyWklejane):
                                    odstep = 72.5;
                                    break;
                            }
                            break;
                    }
                }
            }
            else
            {
                // Every kind other than a double-leaf gate checks the self-closer first and
                // returns at once: tiger gives 15 and mammoth 25, whatever the hinge size or
                // mounting type.
                if (Samozamykacz == SamozamykaczFurtka.tiger)
                {
                    odstep = 15;
                    return odstep;
                }
                else if (Samozamykacz == SamozamykaczFurtka.mammoth)
                {
                    odstep = 25;
                    return odstep;
                }

                // Without a self-closer, M20 and M16 have separate tables, and the pin-hinge
                // mountings appear only for M16. A mounting missing from the table, such as brak
                // or slupekMurkowy, returns 0.
                if (rodzajZawiasow == RodzajZawiasu.M20)
                {
                    switch (typMontazuFurtkaBrama)
                    {
                        case (TypMontazuFurtkaBrama.zawiasy90):
                            odstep = 80;
                            break;

                        case (TypMontazuFurtkaBrama.zawiasy180):
                            odstep = 25;
                            break;

                        case (TypMontazuFurtkaBrama.listwyCeownikowe):
                            odstep = 90;
                            break;

                        case (TypMontazuFurtkaBrama.zawiasyWklejane):
                            odstep = 70;
                            break;
                    }

                }
                else if (rodzajZawiasow == RodzajZawiasu.M16)
                {
                    switch (typMontazuFurtkaBrama)
                    {
                        case (TypMontazuFurtkaBrama.zawiasy90):
                            odstep = 60;
                            break;

                        case (TypMontazuFurtkaBrama.zawiasy180):
                            odstep = 20;
                            break;

                        case (TypMontazuFurtkaBrama.listwyCeownikowe):
                            odstep = 75;
                            break;

                        case (TypMontazuFurtkaBrama.zawiasyWklejane):
                            odstep = 55;
                            break;

                        case (TypMontazuFurtkaBrama.zawiasyTrzpieniowe):
                            odstep = 30;
                            break;

                        case (TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane):
                            odstep = 70;
                            break;
                    }
                }
            }
            return odstep;
        }

        /// <summary>
        /// Metoda zwraca odstęp pomiędzy krawędzią wewnętrzną słupków dla skrzydła furtki lub skrzydeł bramy dwuskrzydłowej
        /// </summary>
        /// <returns></returns>
        protected int PoliczPrzestrzenNaZamekFurtkaBramaDwuskrzydlowa()
        {
            ///Jeżeli w furtka lub brama dwuskrzydłowa ma być zawiased na podwójnych formkach na zawiasy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The channel-strip mounting gives 90 - 30 = 60 mm. Every other mounting,
                // including brak, falls through to 90 - 50 = 40 mm.
                return 90 - 30;
            }

            return 90 - 50;
        }

        /// <summary>
        /// Metoda zwraca odległość pomiędzy w świetle pomiędzy skrzydłami otwieranymi w formie pojedyńczej.
        /// </summary>
        /// <returns></returns>
        protected double ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy()
        {
            // The gap depends first on the drive: motorized and motor-ready gates always get 10
            // mm. Manual gates depend on the lock: GNS gives 25, LAKY, LAKQ and FORTYLOCK give 35,
            // and brak or any other lock gives 0.
            double odstep = 0;

            switch (NapedBramy)
            {
                case RodzajNapeduBramy.Reczna:
                    switch (zamek)
                    {
                        case RodzajZamka.LAKY:
                        case RodzajZamka.LAKQ:
                        case RodzajZamka.FORTYLOCK:
                            // For a pattern name that contains Sodalit in any case, the break
                            // leaves the inner switch before 35 is assigned, so these locks give
                            // 0. Wzor must not be null here, or IndexOf throws.
                            if (Wzor.IndexOf("Sodalit", StringComparison.OrdinalIgnoreCase) >= 0)
                                break;
                            odstep = 35;
                            break;

                        case RodzajZamka.GNS:
                            odstep = 25;
                            break;
                    }
                    break;

                case RodzajNapeduBramy.Naped:
                case RodzajNapeduBramy.PodNaped:
                    odstep = 10;
                    break;
            }

            return odstep;
        }


        /// <summary>
        /// Metoda zwraca rodzaj zawiasu furtki (M16 lub M20)
        /// </summary>
        protected void WyznaczRodzajZawiasowFurtkaWzoryPionowe()
        {
            // Up to 1700 mm high, a wicket may be 1300 mm wide on M16 hinges; above that the width
            // limit drops to 1200. Example: H 1800 and L 1250 give M20, while H 1600 and L 1250
            // give M16. The result is stored in rodzajZawiasow, not returned.
            if ((H <= 1700 && L <= 1300) || (H > 1700 && L <= 1200))
            {
                rodzajZawiasow = RodzajZawiasu.M16;
            }
            else
            {
                rodzajZawiasow = RodzajZawiasu.M20;
            }
        }

        protected void WyznaczRodzajZawiasowFurtkaWzoryPoziome()
        {
            // Height limit at which the M16 width allowance drops from 1300 to 1200 mm. It is
            // chosen by substring of the lower-cased pattern name, and the first matching branch
            // wins. A name matching none leaves 0, so every positive H uses the 1200 mm limit.
            int HGraniczne = 0;

            // Any trawertyn name without plus takes the first branch, so trawertynmxplus and
            // trawertynplus reach their own limits only because of the plus exclusion. Wzor must
            // be set, or ToLower throws.
            if ((Wzor.ToLower().Contains("trawertynmx") || Wzor.ToLower().Contains("trawertyn")) && !Wzor.ToLower().Contains("plus"))
            {
                HGraniczne = 1570;
            }
            else if (Wzor.ToLower().Contains("trawertynmxplus"))
            {
                HGraniczne = 1610;
            }
            else if (Wzor.ToLower().Contains("trawertynplus"))
            {
                HGraniczne = 1630;
            }
            else if (Wzor.ToLower().Contains("malachit120"))
            {
                HGraniczne = 1670;
            }
            else if (Wzor.ToLower().Contains("malachit100") || Wzor.ToLower().Contains("malachit80"))
            {
                HGraniczne = 1690;
            }
            else if (Wzor.ToLower().Contains("beryl") || Wzor.ToLower().Contains("mof") || Wzor.ToLower().Contains("turkus")) ///Turkus spadł z wzorów dzielonych.
            {
                HGraniczne = 1700;
            }
            else if (Wzor.ToLower().Contains("malachit60"))
            {
                HGraniczne = 1730;
            }

            ///Dla berylala, malachitów aluminiowych pozostaje bez zmian.
            if (Wzor.ToLower().Contains("berylal") || Wzor.ToLower().Contains("malachital100") || Wzor.ToLower().Contains("malachital140"))
            {
                rodzajZawiasow = RodzajZawiasu.M16;
                return;
            }
            else if (H <= HGraniczne && L <= 1300 || H > HGraniczne && L <= 1200)
            {
                rodzajZawiasow = RodzajZawiasu.M16;
            }
            else
            {
                rodzajZawiasow = RodzajZawiasu.M20;
            }
        }

        /// <summary>
        /// Metoda zwraca rodzaj zawiasu bramy dwuskrzydłowej (M16 lub M20)
        /// </summary>
        protected void WyznaczRodzajZawiasowBDWzoryPionowe()
        {
            // Same rule as the wicket, with double-leaf widths: 2600 mm up to 1700 high and 2400
            // above. Example: H 1800 and L 2500 give M20, while H 1600 and L 2500 give M16.
            if ((H <= 1700 && L <= 2600) || (H > 1700 && L <= 2400))
            {
                rodzajZawiasow = RodzajZawiasu.M16;
            }
            else
            {
                rodzajZawiasow = RodzajZawiasu.M20;
            }
        }

        protected void WyznaczRodzajZawiasowBDWzoryPoziome()
        {
            // The height limits per pattern match WyznaczRodzajZawiasowFurtkaWzoryPoziome. Only
            // the width limits (2600 and 2400) and the list of names with fixed M16 hinges differ.
            int HGraniczne = 0;

            if ((Wzor.ToLower().Contains("trawertynmx") || Wzor.ToLower().Contains("trawertyn")) && !Wzor.ToLower().Contains("plus"))
            {
                HGraniczne = 1570;
            }
            else if (Wzor.ToLower().Contains("trawertynmxplus"))
            {
                HGraniczne = 1610;
            }
            else if (Wzor.ToLower().Contains("trawertynplus"))
            {
                HGraniczne = 1630;
            }
            else if (Wzor.ToLower().Contains("malachit120"))
            {
                HGraniczne = 1670;
            }
            else if (Wzor.ToLower().Contains("malachit100") || Wzor.ToLower().Contains("malachit80"))
            {
                HGraniczne = 1690;
            }
            else if (Wzor.ToLower().Contains("beryl") || Wzor.ToLower().Contains("mof") || Wzor.ToLower().Contains("turkus")) ///Turkus spadł z wzorów dzielonych.
            {
                HGraniczne = 1700;
            }
            else if (Wzor.ToLower().Contains("malachit60"))
            {
                HGraniczne = 1730;
            }
            ///Dla berylala, malachitów aluminiowych pozostaje bez zmian.
            if (Wzor.ToLower().Contains("berylal") || Wzor.ToLower().Contains("malachital100") || Wzor.ToLower().Contains("malachital140") ||
                Wzor.ToLower().Contains("trawertynal200") || Wzor.ToLower().Contains("trawertynal400"))
            {
                rodzajZawiasow = RodzajZawiasu.M16;
                return;
            }
            else if (H <= HGraniczne && L <= 2600 || H > HGraniczne && L <= 2400)
            {
                rodzajZawiasow = RodzajZawiasu.M16;
            }
            else
            {
                rodzajZawiasow = RodzajZawiasu.M20;
            }
        }

        /// <summary>
        /// Metoda wyznacza punkt startowy rysowania bramp przesuwnych, 
        /// tj. wyznacza punkt oznaczający lewy lub prawy dolny róg elementu bramy przesuwnej - skrzydła.
        /// </summary>
        /// <param name="szerokoscKsztaltownikaCzolowego"></param>
        /// <param name="szerokoscKsztaltownikaKoncowego"></param>
        /// <param name="CzyBramaZKlamka"></param>
        /// <returns></returns>
        protected Point WyznaczPunktStartowyBramaPrzesuwna(int szerokoscKsztaltownikaCzolowego, int szerokoscKsztaltownikaKoncowego, bool CzyBramaZKlamka = false)
        {
            // korekta is how far the start point moves inward from the insertion point for a
            // front-entry gate with no entry post: 50 mm, or 20 mm with a handle. These are the
            // same values WyznaczKorekteBramaPrzesuwnaOdCzola returns for the drawn width.
            int korekta = 50;

            if (CzyBramaZKlamka)
            {
                korekta = 20;
            }

            Point punktStartowy;

            // For P the start lies left of the insertion point by the front profile width. With
            // front entry and SlupNajazdowy exactly 0, it moves to X + korekta instead. Example: X
            // 0 and profile 60 give -60 normally, or 50 with that entry and no handle.
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) //Przesuw Prawy/Otwarcie Lewe
            {
                punktStartowy = new Point(PktWstaw.X - szerokoscKsztaltownikaCzolowego, PktWstaw.Y);
                if (NajazdBP == Najazd.OdCzola && SlupNajazdowy == "0")
                {
                    punktStartowy = new Point(PktWstaw.X + korekta, PktWstaw.Y);
                }
            }
            else
            {
                // For L the start lies right of X + L by the profile width. With front entry and
                // no entry post it moves inward to X + L - korekta. Example: X 0, L 4000, profile
                // 60 and no handle give 4060 normally, or 3950 with front entry and SlupNajazdowy
                // 0.
                punktStartowy = new Point(PktWstaw.X + L + szerokoscKsztaltownikaCzolowego, PktWstaw.Y);
                if (NajazdBP == Najazd.OdCzola)
                {
                    if (SlupNajazdowy != "0")
                    {
                        punktStartowy = new Point(PktWstaw.X + L + szerokoscKsztaltownikaCzolowego, PktWstaw.Y);
                    }
                    else
                    {
                        punktStartowy = new Point(PktWstaw.X + L - korekta, PktWstaw.Y);
                    }
                }

            }

            return punktStartowy;
        }

        /// <summary>
        /// Metoda wyznacza szerokość bramy przesuwnej na podstawie ustawionych parametrów, w celu narysowania obrysu bramy z wszystkim kształtownikami czołowymi
        /// </summary>
        /// <param name="Szerokosc"></param>
        /// <param name="szerokoscKsztaltownikaCzolowego"></param>
        /// <param name="CzyBramaZKlamka"></param>
        /// <param name="Najazd"></param>
        /// <returns></returns>
        protected int WyznaczSzerokoscRysowaniaBramaPrzesuwna(int Szerokosc, int szerokoscKsztaltownikaCzolowego, bool CzyBramaZKlamka, string Najazd)
        {
            // The drawn width is narrowed only for front entry without an entry post: both the
            // correction and the front profile width are removed. Example: width 4000, profile 60
            // and no handle give 4000 - 50 - 60 = 3890; with a handle, 3920. The entry arrives as
            // text and is tested with Contains, so any string holding OdCzola counts.
            if (Najazd.Contains("OdCzola"))
            {
                var korekta = WyznaczKorekteBramaPrzesuwnaOdCzola(CzyBramaZKlamka);

                if (SlupNajazdowy != "0")
                {
                    return Szerokosc;
                }
                else
                {
                    return Szerokosc - korekta - szerokoscKsztaltownikaCzolowego;
                }

            }
            else
            {
                return Szerokosc;
            }
        }

        /// <summary>
        /// Metoda zwraca wielkość korekty dla bramy przesuwnej, w zależności czy ma klamkę, czy nie.
        /// </summary>
        /// <param name="CzyBramaZKlamka"></param>
        /// <returns></returns>
        protected int WyznaczKorekteBramaPrzesuwnaOdCzola(bool CzyBramaZKlamka)
        {
            // A gate with a handle takes 20 mm and one without takes 50 mm, matching the offset
            // WyznaczPunktStartowyBramaPrzesuwna applies to the start point.
            if (CzyBramaZKlamka)
            {
                return 20;
            }
            else
            {
                return 50;
            }
        }


        protected List<ObiektRysunku> RysujDoIndywidualnegoOpracowania()
        {
            // Builds a plain closed outline: the top edge or arc, the right side, the bottom and
            // the left side. For a sliding gate, the leaf length Ln and PktStartBrama.X replace L
            // and PktWstaw.X, so both must be computed before this call.
            List<ObiektRysunku> templatka = new List<ObiektRysunku>();
            Point OdswiezonyPktWst = new Point(PktWstaw.X, PktWstaw.Y);
            double LLokalne = L;

            if (this.typElementu == TypElementu.BramaPrzesuwna)
            {
                LLokalne = Ln;
                OdswiezonyPktWst.X = PktStartBrama.X;

                // A left-opening sliding gate extends leftwards from its start point, so the
                // outline begins Ln before it.
                if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.L)
                {
                    OdswiezonyPktWst.X = PktStartBrama.X - LLokalne;
                }
            }

            // With an arched top, the straight sides are 150 mm shorter and the arc takes the
            // remaining rise of the total height H. Example: H 1500 gives sides of 1350.
            H1 = CzyLuk ? H - 150 : H;

            if (CzyLuk)
            {
                // This shifts the field PktWstaw itself, not a local copy. The sides start 150
                // below the original insertion Y, and any later use of PktWstaw on this instance
                // sees the moved point.
                PktWstaw.Y += 150;
                // G is the radius of a circle through a chord of length LLokalne with a rise of
                // 150: (150² + (L/2)²) / (2·150); Pow of Sqrt simply returns its argument.
                // Example: L 2000 gives (22500 + 1000000) / 300 ≈ 3408.3.
                double G = Math.Pow(Math.Sqrt(Math.Pow(150, 2) + 0.25 * Math.Pow(LLokalne, 2)), 2) / (2 * 150);

                // The arc gets a centre half-way along the top, the two top corners and the 150
                // rise. Without an arch, a straight top edge is drawn instead.
                templatka.Add(new Luk(new Point(OdswiezonyPktWst.X + (LLokalne / 2), PktWstaw.Y + G), new Point(OdswiezonyPktWst.X, PktWstaw.Y), new Point(OdswiezonyPktWst.X + LLokalne, PktWstaw.Y), G, 150));
            }
            else
            {
                templatka.Add(new Linia(new Point(OdswiezonyPktWst.X, PktWstaw.Y), new Point(OdswiezonyPktWst.X + LLokalne, PktWstaw.Y), false));
            }
            templatka.Add(new Linia(new Point(OdswiezonyPktWst.X + LLokalne, PktWstaw.Y), new Point(OdswiezonyPktWst.X + LLokalne, PktWstaw.Y + H1), false));
            templatka.Add(new Linia(new Point(OdswiezonyPktWst.X + LLokalne, PktWstaw.Y + H1), new Point(OdswiezonyPktWst.X, PktWstaw.Y + H1), false));
            templatka.Add(new Linia(new Point(OdswiezonyPktWst.X, PktWstaw.Y + H1), new Point(OdswiezonyPktWst.X, PktWstaw.Y), false));

            return templatka;
        }

        /// <summary>
        /// Draws a rectangle of width L and height H from PktWstaw for a panel span. A wicket is
        /// inset 15 mm on each side: the start X moves by 15 whichever way it opens, and the width
        /// loses 30. Example: L 1000 gives a 970 mm wide rectangle starting at X + 15.
        /// </summary>
        protected List<ObiektRysunku> RysujPrzesloLubFurtkaPanelowe(TypElementu typElem)
        {
            List<ObiektRysunku> obiektyPrzesloLubFurtkaPanelowe = new List<ObiektRysunku>();
            double odsunLewo = 15;
            double odsunPrawo = 15;

            double xPoczatek = PktWstaw.X;
            double szerokoscObiektu = L;

            if (typElem == TypElementu.Furtka)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    xPoczatek += odsunPrawo;
                }
                else
                {
                    xPoczatek += odsunLewo;
                }

                szerokoscObiektu = L - odsunLewo - odsunPrawo;
            }

            obiektyPrzesloLubFurtkaPanelowe.Add(new Linia(new Point(xPoczatek, PktWstaw.Y), new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y), false));

            obiektyPrzesloLubFurtkaPanelowe.Add(new Linia(new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y), new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y + H), false));

            obiektyPrzesloLubFurtkaPanelowe.Add(new Linia(new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y + H), false));

            obiektyPrzesloLubFurtkaPanelowe.Add(new Linia(new Point(xPoczatek, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y), false));

            return obiektyPrzesloLubFurtkaPanelowe;
        }

        /// <summary>
        /// Draws two rectangles of height H for a double-leaf panel gate. Each leaf is (L - 15 - 15
        /// - 30) / 2 wide, with 15 mm clear at each outer edge and 30 mm between the leaves.
        /// Example: L 3000 gives 1470 mm leaves spanning X+15 to X+1485 and X+1515 to X+2985.
        /// </summary>
        protected List<ObiektRysunku> RysujBramaDwuskrzydlowaPanelowa()
        {
            List<ObiektRysunku> obiektyBramyDwuskrzydlowejPanelowej = new List<ObiektRysunku>();
            double odsunLewo = 15;
            double odsunPrawo = 15;

            // Lewe skrzydło
            double xPoczatek = PktWstaw.X + odsunLewo;
            double szerokoscObiektu = (L - odsunLewo - odsunPrawo - 30) / 2;

            ///Lewe skrzydło
            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek, PktWstaw.Y), new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y), false));

            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y), new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y + H), false));

            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek + szerokoscObiektu, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y + H), false));

            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y), false));

            ///Prawe skrzydło
            xPoczatek = PktWstaw.X + L - odsunPrawo;

            // The right leaf is drawn leftwards from its outer edge, so its corners mirror the
            // left leaf's.
            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek, PktWstaw.Y), new Point(xPoczatek - szerokoscObiektu, PktWstaw.Y), false));

            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek - szerokoscObiektu, PktWstaw.Y), new Point(xPoczatek - szerokoscObiektu, PktWstaw.Y + H), false));

            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek - szerokoscObiektu, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y + H), false));

            obiektyBramyDwuskrzydlowejPanelowej.Add(new Linia(new Point(xPoczatek, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y), false));

            return obiektyBramyDwuskrzydlowejPanelowej;
        }

        /// <summary>
        /// Draws the sliding-leaf rectangle of length Ln and height H from the given start X; the
        /// parameter hides the field of the same name. Right-direction gates extend rightwards
        /// (sign +1) and left ones leftwards. Ln must already hold the leaf length, and Y comes
        /// from PktWstaw, not from the start point.
        /// </summary>
        protected List<ObiektRysunku> RysujBramaPrzesuwnaPanelowa(Point PktStartBrama)
        {
            List<ObiektRysunku> obiektyBramyPrzesuwnejPanelowej = new List<ObiektRysunku>();
            int przesuniecie;
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                przesuniecie = 1;
            else
                przesuniecie = -1;

            double xPoczatek = PktStartBrama.X;

            obiektyBramyPrzesuwnejPanelowej.Add(new Linia(new Point(xPoczatek, PktWstaw.Y), new Point(xPoczatek + przesuniecie * Ln, PktWstaw.Y), false));

            obiektyBramyPrzesuwnejPanelowej.Add(new Linia(new Point(xPoczatek + przesuniecie * Ln, PktWstaw.Y), new Point(xPoczatek + przesuniecie * Ln, PktWstaw.Y + H), false));

            obiektyBramyPrzesuwnejPanelowej.Add(new Linia(new Point(xPoczatek + przesuniecie * Ln, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y + H), false));

            obiektyBramyPrzesuwnejPanelowej.Add(new Linia(new Point(xPoczatek, PktWstaw.Y + H), new Point(xPoczatek, PktWstaw.Y), false));

            return obiektyBramyPrzesuwnejPanelowej;
        }

        /// <summary>
        /// Checks H and L against the minimum and maximum heights and widths stored for this
        /// pattern and element kind in the ZakresyWymiarow resource. For a motorized gate (Naped
        /// only, not PodNaped) the minimum height comes from HminTop instead. A missing entry or an
        /// unreadable value ends in the catch and returns false.
        /// </summary>
        public bool CzyPoprawneWymiary()
        {
            // The name must match a child element name under the pattern in the resource. For any
            // kind other than these four it stays empty and no entry will be found.
            string nazwaElementu = "";
            if (typElementu == TypElementu.Przeslo)
            {
                nazwaElementu = "Przeslo";
            }
            else if (typElementu == TypElementu.Furtka)
            {
                nazwaElementu = "Furtka";
            }
            else if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                nazwaElementu = "BramaDwuskrzydlowa";
            }
            else if (typElementu == TypElementu.BramaPrzesuwna)
            {
                nazwaElementu = "BramaPrzesuwna";
            }

            string nazwaWzoru = Wzor;

            // The System uniwersalny fence type is looked up under that fixed name, whatever
            // pattern Wzor holds.
            if (RodzajOgrodzenia == "SystemUniwersalny")
            {
                nazwaWzoru = "System uniwersalny";
            }

            ///Załadownaie zakresów szerokości dla poszczególnych gabarytów.
            XmlDocument document = new XmlDocument();
            // The resource text is parsed on every call: first into XmlDocument, then converted to
            // XDocument through XmlNodeReader for the LINQ queries.
            document.LoadXml(Resources.ZakresyWymiarow);

            XDocument xDoc = XDocument.Load(new XmlNodeReader(document));

            // Each query walks xml, Wzory and Wzor, keeps the Wzor elements whose Nazwa attribute
            // equals nazwaWzoru exactly, then takes every descendant named after the element kind
            // and reads one child's value. The queries are lazy and run only when ToArray is
            // called in the try block; a missing child yields null.
            var minWysokoscOgrodzeniem = xDoc.Descendants("xml")
            .Descendants("Wzory")
            .SelectMany(c => c.Descendants("Wzor"), (c, w) => new { c = c, w = w })
            .Where(c => (string)c.w.Attribute("Nazwa") == nazwaWzoru)
            .SelectMany(c => c.w.Descendants(nazwaElementu), (c, ww) => new { c, ww })
            .Select(w => (string)w.ww.Element("Hmin"));

            var maxWysokoscOgrodzeniemDlaSuwaczkow = xDoc.Descendants("xml")
            .Descendants("Wzory")
            .SelectMany(c => c.Descendants("Wzor"), (c, w) => new { c = c, w = w })
            .Where(c => (string)c.w.Attribute("Nazwa") == nazwaWzoru)
            .SelectMany(c => c.w.Descendants(nazwaElementu), (c, ww) => new { c, ww })
            .Select(w => (string)w.ww.Element("Hmax"));

            var minSzerokoscOgrodzeniaMinimalna = xDoc.Descendants("xml")
            .Descendants("Wzory")
            .SelectMany(c => c.Descendants("Wzor"), (c, w) => new { c = c, w = w })
            .Where(c => (string)c.w.Attribute("Nazwa") == nazwaWzoru)
            .SelectMany(c => c.w.Descendants(nazwaElementu), (c, ww) => new { c, ww })
            .Select(w => (string)w.ww.Element("Lmin"));

            var maxSzerokoscOgrodzeniaMinimalna = xDoc.Descendants("xml")
            .Descendants("Wzory")
            .SelectMany(c => c.Descendants("Wzor"), (c, w) => new
            {
                c = c,
                w = w
            })
            .Where(c => (string)c.w.Attribute("Nazwa") == nazwaWzoru)
            .SelectMany(c => c.w.Descendants(nazwaElementu), (c, ww) => new { c, ww })
            .Select(w => (string)w.ww.Element("Lmax"));

            var wysokoscMinimalnaNaped = xDoc.Descendants("xml")
            .Descendants("Wzory")
            .SelectMany(c => c.Descendants("Wzor"), (c, w) => new { c = c, w = w })
            .Where(c => (string)c.w.Attribute("Nazwa") == nazwaWzoru)
            .SelectMany(c => c.w.Descendants(nazwaElementu), (c, ww) => new { c, ww })
            .Select(w => (string)w.ww.Element("HminTop"));

            try
            {
                // Only the first match of each query is used. If nothing matches, indexing an
                // empty array throws IndexOutOfRangeException and the catch returns false.
                int minWysokoscOgrodzenia = Utils.ConvertStringToInt(minWysokoscOgrodzeniem.ToArray()[0]);
                if (typElementu == TypElementu.BramaDwuskrzydlowa || typElementu == TypElementu.BramaPrzesuwna)
                {
                    if (NapedBramy == RodzajNapeduBramy.Naped)
                    {
                        minWysokoscOgrodzenia = Utils.ConvertStringToInt(wysokoscMinimalnaNaped.ToArray()[0]);
                    }
                }
                int maxWysokoscOgrodzenia = Utils.ConvertStringToInt(maxWysokoscOgrodzeniemDlaSuwaczkow.ToArray()[0]);
                int minSzerokoscOgrodzenia = Utils.ConvertStringToInt(minSzerokoscOgrodzeniaMinimalna.ToArray()[0]);
                int maxSzerokoscOgrodzenia = Utils.ConvertStringToInt(maxSzerokoscOgrodzeniaMinimalna.ToArray()[0]);

                // The bounds are inclusive: H equal to Hmin or Hmax passes. Example: with Hmin
                // 1000 and Hmax 2000, H 2050 returns false whatever L is.
                if ((H < minWysokoscOgrodzenia) || (H > maxWysokoscOgrodzenia) || (L < minSzerokoscOgrodzenia) || (L > maxSzerokoscOgrodzenia))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda wyznacza deltę - odległość od osi pręta do osi wypełnienia elementu (czyli mur. furtka, brama) Pozytywna wartość delta to przesunięcie pręta w prawo, ujemna - przesunięcie pręta w lewo.
        /// </summary>
        /// <param name="XSrodkaPreta"></param>
        /// <param name="XSrodkaWypelnieniaElementu"></param>
        /// <param name="typElementu"></param>
        /// <param name="szerokoscProfiluWypelnienia"></param>
        /// <returns></returns>
        public double WyznaczDeltaDlaRysowaniaPretow(double XSrodkaPreta, double XSrodkaWypelnieniaElementu, TypElementu typElementu, double szerokoscProfiluWypelnienia = 0)
        {
            // Shifts a bar's drawing X relative to its centre, depending on which side of the
            // infill centre it lies. With a 20 mm profile, a span gives 0 left of centre, 10 at
            // the centre and 20 right of it. A wicket or sliding gate gives -10 on the left and
            // +10 at or right of centre, and a double-leaf gate always gives -10.
            double delta = 0;

            // A zero argument means the instance's szerProfilWyp is used, so an explicit width of
            // 0 cannot be passed. The parameter typElementu hides the field, so the caller chooses
            // the branch. The centre cases need exact equality of two doubles.
            double szerProfilWyp = szerokoscProfiluWypelnienia == 0 ? this.szerProfilWyp : szerokoscProfiluWypelnienia;

            if (typElementu == TypElementu.Przeslo)
            {
                if (XSrodkaPreta < XSrodkaWypelnieniaElementu)
                {
                    delta = 0;
                }
                else if (XSrodkaPreta == XSrodkaWypelnieniaElementu)
                {
                    delta = szerProfilWyp / 2;
                }
                else if (XSrodkaPreta > XSrodkaWypelnieniaElementu)
                {
                    delta = szerProfilWyp;
                }
            }
            else if (typElementu == TypElementu.Furtka || typElementu == TypElementu.BramaPrzesuwna)
            {
                if (XSrodkaPreta < XSrodkaWypelnieniaElementu)
                {
                    delta = -szerProfilWyp / 2;
                }
                else if (XSrodkaPreta == XSrodkaWypelnieniaElementu)
                {
                    delta = szerProfilWyp / 2;
                }
                else if (XSrodkaPreta > XSrodkaWypelnieniaElementu)
                {
                    delta = szerProfilWyp / 2;
                }
            }
            else if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                delta = -szerProfilWyp / 2;
            }

            return delta;
        }


        /// <summary>
        /// Adds the value only when the key is absent. An existing entry is kept and the new value
        /// is dropped, so the first caller to set a key wins.
        /// </summary>
        public void DodajWartoscDoSlownikaZmienneElementy(ElementKonstrukcji el, ZmienneElementy zmienneElementy, object wartosc)
        {
            if (!el.ZmienneElementy.ContainsKey(zmienneElementy))
            {
                el.ZmienneElementy.Add(zmienneElementy, wartosc);
            }
        }

        /// <summary>
        /// Chooses a counterweight table in this order: System uniwersalny (from either argument),
        /// then aluminium, which uses the horizontal table, then vertical patterns and turkus, then
        /// kwarc, and all remaining patterns use the horizontal table. Example: a clear width of
        /// 4200 for a vertical steel pattern gives 1500.
        /// </summary>
        public int WyznaczDlugoscPrzeciwwagi(
            int szerokoscWSwietleBramy,
            string Wzor,
            bool aluminium = false,
            string rodzajOgrodzenia = "")
        {

            if (rodzajOgrodzenia == "SystemUniwersalny" ||Wzor == "SystemUniwersalny")
            {
                return WyznaczDlugoscPrzeciwwagiDlaSystemUniwersalny(szerokoscWSwietleBramy);
            }
            if (aluminium)
            {
                return WyznaczDlugoscPrzeciwwagiDlaNOF_Poziome(szerokoscWSwietleBramy);
            }
            else
            {
                // The vertical branch takes patterns the list reports as vertical, except kwarc,
                // plus turkus by name. kwarc then gets its own table. Wzor must not be null, or
                // ToLower throws.
                if ((WzoryLista.czyWzorPionowy(Wzor) && Wzor.ToLower() != "kwarc") || Wzor.ToLower() == "turkus")
                {
                    return WyznaczDlugoscPrzeciwwagiDlaNOF_Pionowe(szerokoscWSwietleBramy);
                }
                else if (Wzor.ToLower() == "kwarc")
                {
                    return WyznaczDlugoscPrzeciwwagiDlaKwarc(szerokoscWSwietleBramy);
                }
                else
                {
                    return WyznaczDlugoscPrzeciwwagiDlaNOF_Poziome(szerokoscWSwietleBramy);
                }
            }

        }

        /// <summary>
        /// The counterweight grows 100 mm per 500 mm of clear width, from 1300 for widths up to
        /// 3500 to 1800 for widths up to 6000. Wider openings match no step and return 0. Example:
        /// 4001 gives 1500.
        /// </summary>
        private int WyznaczDlugoscPrzeciwwagiDlaNOF_Pionowe(int szerokoscWSwietleBramy)
        {
            int przeciwwaga = 0;

            if(szerokoscWSwietleBramy <= 3500)
            {
                przeciwwaga = 1300;
            }
            else if(szerokoscWSwietleBramy <= 4000)
            {
                przeciwwaga = 1400;
            }
            else if (szerokoscWSwietleBramy <= 4500)
            {
                przeciwwaga = 1500;
            }
            else if (szerokoscWSwietleBramy <= 5000)
            {
                przeciwwaga = 1600;
            }
            else if (szerokoscWSwietleBramy <= 5500)
            {
                przeciwwaga = 1700;
            }
            else if (szerokoscWSwietleBramy <= 6000)
            {
                przeciwwaga = 1800;
            }

            return przeciwwaga;
        }

        /// <summary>
        /// Same steps as the vertical table but 300 mm longer, ending at 2100 for widths up to
        /// 5800. Above 5800 the counterweight fills what remains of 8000 after the opening plus 40
        /// and 60. Example: 6000 gives 8000 - 6100 = 1900, and 7000 gives 900. The result falls 1
        /// mm per mm of width, reaching 0 at 7900 and going negative beyond.
        /// </summary>
        private int WyznaczDlugoscPrzeciwwagiDlaNOF_Poziome(int szerokoscWSwietleBramy)
        {
            int przeciwwaga = 0;

            if (szerokoscWSwietleBramy <= 3500)
            {
                przeciwwaga = 1600;
            }
            else if (szerokoscWSwietleBramy <= 4000)
            {
                przeciwwaga = 1700;
            }
            else if (szerokoscWSwietleBramy <= 4500)
            {
                przeciwwaga = 1800;
            }
            else if (szerokoscWSwietleBramy <= 5000)
            {
                przeciwwaga = 1900;
            }
            else if (szerokoscWSwietleBramy <= 5500)
            {
                przeciwwaga = 2000;
            }
            else if (szerokoscWSwietleBramy <= 5800)
            {
                przeciwwaga = 2100;
            }
            else if(szerokoscWSwietleBramy>5800)
            {
                int miejscePrzeciwwagi = 8000 - (szerokoscWSwietleBramy+40+60);
                przeciwwaga = miejscePrzeciwwagi;
            }


            return przeciwwaga;
        }

        /// <summary>
        /// Starts at 1600 for clear widths up to 3500 and steps up by 100 per 500 mm; widths above
        /// 6000 match no step and return 0.
        /// </summary>
        private int WyznaczDlugoscPrzeciwwagiDlaKwarc(int szerokoscWSwietleBramy)
        {
            int przeciwwaga = 0;

            if (szerokoscWSwietleBramy <= 3500)
            {
                przeciwwaga = 1600;
            }
            else if (szerokoscWSwietleBramy <= 4000)
            {
                przeciwwaga = 1700;
            }
            else if (szerokoscWSwietleBramy <= 4500)
            {
                przeciwwaga = 1800;
            }
            else if (szerokoscWSwietleBramy <= 5000)
            {
                przeciwwaga = 1900;
            }
            else if (szerokoscWSwietleBramy <= 5500)
            {
                przeciwwaga = 2000;
            }
            else if (szerokoscWSwietleBramy <= 6000)
            {
                przeciwwaga = 1900;
            }

            return przeciwwaga;
        }

        private int WyznaczDlugoscPrzeciwwagiDlaAluminium(int szerokoscWSwietleBramy)
        {
            int przeciwwaga = 0;

            if (szerokoscWSwietleBramy <= 3000)
            {
                przeciwwaga = 1300;
            }
            else if (szerokoscWSwietleBramy <= 4000)
            {
                przeciwwaga = 1400;
            }
            else if (szerokoscWSwietleBramy <= 4500)
            {
                przeciwwaga = 1500;
            }
            else if (szerokoscWSwietleBramy <= 5000)
            {
                przeciwwaga = 1600;
            }
            else if (szerokoscWSwietleBramy <= 5500)
            {
                przeciwwaga = 1700;
            }
            else if (szerokoscWSwietleBramy <= 6000)
            {
                przeciwwaga = 1800;
            }


            return przeciwwaga;
        }

        /// <summary>
        /// Same steps as the vertical steel table: 1300 up to 3500 wide, rising 100 per 500 mm to
        /// 1800 at 6000, and 0 above that.
        /// </summary>
        private int WyznaczDlugoscPrzeciwwagiDlaSystemUniwersalny(int szerokoscWSwietleBramy)
        {
            int przeciwwaga = 0;

            if(szerokoscWSwietleBramy <= 3500)
            {
                przeciwwaga = 1300;
            }
            else if(szerokoscWSwietleBramy <= 4000)
            {
                przeciwwaga = 1400;
            }
            else if (szerokoscWSwietleBramy <= 4500)
            {
                przeciwwaga = 1500;
            }
            else if (szerokoscWSwietleBramy <= 5000)
            {
                przeciwwaga = 1600;
            }
            else if (szerokoscWSwietleBramy <= 5500)
            {
                przeciwwaga = 1700;
            }
            else if (szerokoscWSwietleBramy <= 6000)
            {
                przeciwwaga = 1800;
            }

            return przeciwwaga;
        }

        /// <summary>
        /// Metoda zwraca całkowitą długość dla bramy przesuwnej
        /// </summary>
        /// <param name="aluminium"></param>
        /// <param name="rodzajOgrodzenia"></param>
        /// <returns></returns>
        public int PoliczCalkowitaDlugoscBramyPrzesuwnej(bool aluminium = false, string rodzajOgrodzenia = "")
        {
            // An empty argument falls back to the decoded RodzajOgrodzenia, so the System
            // uniwersalny counterweight is chosen without the caller passing it.
            if (rodzajOgrodzenia == string.Empty && RodzajOgrodzenia != string.Empty)
            {
                rodzajOgrodzenia = RodzajOgrodzenia;
            }

            // The total length is the truncated So, plus the frame and front profile widths, plus
            // the counterweight for width L. kwarc uses DRamyCzolowy in place of Lc and does not
            // pass the fence type on. So, DRamy and Lc (or DRamyCzolowy) must already be set.
            // Example: So 4000, DRamy 60, Lc 60, a horizontal steel pattern and L 4000 give 4000 +
            // 120 + 1700 = 5820.
            if (Wzor.ToLower() == "kwarc")
            {
                return (int)So + DRamyCzolowy + DRamy + WyznaczDlugoscPrzeciwwagi(L, Wzor, aluminium);
            }
            else
            {
                return (int)So + DRamy + Lc + WyznaczDlugoscPrzeciwwagi(L, Wzor, aluminium, rodzajOgrodzenia);

            }
        }

        /// <summary>
        /// Metoda zwraca naddatek na przeciwwagę dla bramy przesuwnej
        /// </summary>
        /// <param name="szerokosc"></param>
        /// <param name="wysokosc"></param>
        /// <param name="Wzor"></param>
        /// <param name="aluminium"></param>
        /// <param name="rodzajOgrodzenia"></param>
        /// <returns></returns>
        public int PoliczNaddatekPrzeciwwagi(double szerokosc, double wysokosc, string Wzor, bool aluminium, string rodzajOgrodzenia)
        {
            // Overwrites L, H and Wzor on this instance before computing, so later drawing on the
            // same object uses these values. The section routine sets DRamy, which is then added
            // to the counterweight. Example: a horizontal pattern 4000 wide gives DRamy 60 + 1700
            // = 1760.
            this.L = (int)szerokosc;
            this.H = (int)wysokosc;
            this.Wzor = Wzor;

            if (rodzajOgrodzenia == "SystemUniwersalny")
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaSystemUniwersalny();
            else if (WzoryLista.czyWzorPionowy(Wzor))
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            else
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();


            int przeciwwaga = WyznaczDlugoscPrzeciwwagi(L, Wzor, aluminium, rodzajOgrodzenia);

            return DRamy + przeciwwaga;
        }

        /// <summary>
        /// Metoda wyznacza część przekroju kształtownika czołowego bramy pionowej przesuwnej
        /// UWAGA!! Sprawdzone dokładnie dla wzorów: Trawertyn Plus; Malachit 120/130; Ametyst 80; Beryl; MOF; Szafir; Turkus=Sodalit; Jaspis; Topaz Slim
        ///            </summary>
        protected void WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe()
        {
            // The lighter section is kept for heights up to 1500 at any width, for 1500 to 1700
            // high up to 5500 wide, and above 1700 up to 5000 wide. Anything larger gets
            // 50x50x2.0. Example: H 1800 and L 5200 give DRamy 50.
            if (H <= 1500 || (H > 1500 && H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                // Within the lighter range, the agat 20 and 25 variants need a 50 frame, and the
                // section text gains the wall thickness only with a closed ending. Every other
                // fill gets 40x40x2.0. WariantAgat is decoded only for agat, so a value left from
                // an earlier agat decode still applies here.
                if (WariantAgat == WariantWypelnieniaAgat.v20_20 || WariantAgat == WariantWypelnieniaAgat.v25_25)
                {
                    DRamy = 50;
                    PrzekrojKonstrukcji = "50x50";
                    if (CzyZakonczenieZamkniete)
                    {
                        DRamy = 50;
                        PrzekrojKonstrukcji = "50x50x2.0";
                    }
                }
                else
                {
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            // turkus, szafir 3 and jaspis always take 50x50x2.0, overriding the size test. The
            // comparison uses the lower-cased whole name, so szafir 3 must include its space.
            if (Wzor.ToLower() == "turkus" || Wzor.ToLower() == "szafir 3" || Wzor.ToLower() == "jaspis")
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            // For vertical patterns the front profile width Lc equals the frame size, which the
            // front and end profile lookups rely on.
            Lc = DRamy;
        }

        protected void WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome()
        {
            // Horizontal patterns use one fixed 60x30x3.0 section whatever the size, with frame
            // and front profile both 60.
            DRamy = 60;
            PrzekrojKonstrukcji = "60x30x3.0";
            Lc = 60;
        }

        protected void WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaSystemUniwersalny()
        {
            // Same size test as the vertical steel patterns, but the agat 20 and 25 variants give
            // a 30 frame with a 50x30 section, not 50.
            if (H <= 1500 || (H > 1500 && H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                if (WariantAgat == WariantWypelnieniaAgat.v20_20 || WariantAgat == WariantWypelnieniaAgat.v25_25)
                {
                    DRamy = 30;
                    PrzekrojKonstrukcji = "50x30";
                }
                else
                {
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            if (Wzor.ToLower() == "turkus" || Wzor.ToLower() == "szafir 3" || Wzor.ToLower() == "jaspis")
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            Lc = DRamy;
        }

        /// <summary>
        /// Metoda wyznacza x-owe wstawienie skrzynki na listy.
        /// </summary>
        /// <param name="XStartowe"></param>
        /// <param name="szerokoscSkrzynki"></param>
        /// <param name="szerokoscWypelnienia"></param>
        /// <param name="rodzajWzoru"></param>
        /// <param name="odlegloscDoOsiPierwszegoPretaWypelnienia"></param>
        /// <returns></returns>
        protected double WyznaczXPolozeniaSkrzynka(double XStartowe, int szerokoscSkrzynki, double szerokoscWypelnienia, RodzajWzoru rodzajWzoru, double odlegloscDoOsiPierwszegoPretaWypelnienia = 0)
        {
            // Returns the X of the letter-box centre for the current element kind and
            // PolozenieSkrzynki. A position not handled for that kind leaves XStartowe. rozstaw
            // must already hold the bar spacing, because it divides the box width.
            double xWstawienia = XStartowe;

            // The box width is widened to an odd number of bar spacings: ilosc is the whole number
            // of spacings in the box, an even count adds one and an odd count adds two. Example:
            // with rozstaw 120, a 300 box has 2 spacings and widens to 360, and a 400 box has 3
            // and widens to 600.
            int ilosc = (int)(szerokoscSkrzynki / rozstaw);
            double szerSkrzynki = ((ilosc % 2) == 0) ? (ilosc + 1) * rozstaw : (ilosc + 2) * rozstaw;

            if (typElementu == TypElementu.Przeslo || typElementu == TypElementu.Furtka)
            {

                // For a span, the caller's distance to the first bar is replaced by o1; a wicket
                // uses the argument as passed.
                if (typElementu == TypElementu.Przeslo)
                {
                    odlegloscDoOsiPierwszegoPretaWypelnienia = this.o1;
                }

                if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.srodek)
                {
                    xWstawienia = XStartowe + szerokoscWypelnienia / 2;
                }

                // Vertical patterns align the box to the bars: lewo puts its widened left edge on
                // the first bar, and prawo puts its right edge the same distance from the far end.
                // Example: XStartowe 0, first bar 80 and widened width 360 give lewo 260. Other
                // patterns keep 200 mm from the infill edge using the real box width, and
                // szerokoscSkrzynki / 2 is integer division there.
                if (rodzajWzoru == RodzajWzoru.pionowy)
                {
                    if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.lewo)
                    {
                        xWstawienia = XStartowe + odlegloscDoOsiPierwszegoPretaWypelnienia + szerSkrzynki / 2;
                    }
                    else if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.prawo)
                    {
                        xWstawienia = XStartowe + szerokoscWypelnienia - odlegloscDoOsiPierwszegoPretaWypelnienia - szerSkrzynki / 2;
                    }
                }
                else
                {
                    if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.lewo)
                    {
                        xWstawienia = XStartowe + szerokoscSkrzynki / 2 + 200;
                    }
                    else if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.prawo)
                    {
                        xWstawienia = XStartowe + szerokoscWypelnienia - szerokoscSkrzynki / 2 - 200;
                    }
                }
            }
            else if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                // On a double-leaf gate the SP positions belong to the right leaf and are measured
                // leftwards (sign -1). So lewoSL and prawoSP sit next to the first bar of their
                // leaf, and prawoSL and lewoSP next to its last bar.
                int przesuniecie = 1;

                if (PolozenieSkrzynki.ToString().Contains("SP"))
                {
                    przesuniecie = -1;
                }

                if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.srodekSL || PolozenieSkrzynki == PolozenieSkrzynkiNaListy.srodekSP)
                {
                    xWstawienia = XStartowe + przesuniecie * (szerokoscWypelnienia / 2);
                }

                if (rodzajWzoru == RodzajWzoru.pionowy)
                {
                    if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.lewoSL || PolozenieSkrzynki == PolozenieSkrzynkiNaListy.prawoSP)
                    {
                        xWstawienia = XStartowe + przesuniecie * (o1 + szerSkrzynki / 2);
                    }
                    else if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.prawoSL || PolozenieSkrzynki == PolozenieSkrzynkiNaListy.lewoSP)
                    {
                        // The far position counts ilPret - 1 spacings from the first bar, so
                        // ilPret, o1 and rozstaw must describe the current leaf.
                        xWstawienia = XStartowe + przesuniecie * (o1 + (ilPret - 1) * rozstaw - szerSkrzynki / 2);
                    }
                }
                else
                {
                    if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.lewoSL || PolozenieSkrzynki == PolozenieSkrzynkiNaListy.prawoSP)
                    {
                        xWstawienia = XStartowe + przesuniecie * (szerokoscSkrzynki / 2 + 200);
                    }
                    else if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.prawoSL || PolozenieSkrzynki == PolozenieSkrzynkiNaListy.lewoSP)
                    {
                        xWstawienia = XStartowe + przesuniecie * (szerokoscWypelnienia - szerokoscSkrzynki / 2 - 200);
                    }
                }

            }
            else if (typElementu == TypElementu.BramaPrzesuwna)
            {
                // Sliding gates measure from the front towards the back, and a left-opening gate
                // extends leftwards (sign -1). odCzola and odKonca use o1bis in place of o1.
                int przesuniecie = 1;
                if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.L)
                    przesuniecie = -1;

                if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.srodek)
                {
                    xWstawienia = XStartowe + przesuniecie * (szerokoscWypelnienia / 2);
                }

                if (rodzajWzoru == RodzajWzoru.pionowy)
                {
                    if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.odCzola)
                    {
                        xWstawienia = XStartowe + przesuniecie * (o1bis + szerSkrzynki / 2);
                    }
                    else if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.odKonca)
                    {
                        xWstawienia = XStartowe + przesuniecie * (o1bis + (ilPret - 1) * rozstaw - szerSkrzynki / 2);
                    }
                }
                else
                {
                    if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.odCzola)
                    {
                        xWstawienia = XStartowe + przesuniecie * (szerokoscSkrzynki / 2 + 200);
                    }
                    else if (PolozenieSkrzynki == PolozenieSkrzynkiNaListy.odKonca)
                    {
                        xWstawienia = XStartowe + przesuniecie * (szerokoscWypelnienia - szerokoscSkrzynki / 2 - 200);
                    }
                }
            }

            return xWstawienia;
        }

        /// <summary>
        /// Metoda zwraca informację czy rysować zamek i klamkę bramy przesuwnej
        /// </summary>
        /// <returns></returns>
        protected bool CzyRysowacZamekKlamkaBramyPrzesuwnej()
        {
            // Manual gates always get a lock and handle, motor-ready gates only when a lock other
            // than brak is chosen, and motorized gates never.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                return true;
            }

            return false;
        }

        protected bool BladWstawieniaWycieciaPodSkrzynkeInstalacyjna()
        {
            // Reports an error when the installation cut-out ends beyond the element's right edge.
            // Example: PktWstaw.X 0, L 2000 and a cut at X 1800 of width 300 end at 2100 and
            // return true. The left edge and the height are not checked.
            if (XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke > PktWstaw.X + L)
            {
                return true;
            }
            return false;
        }

        protected List<ElementKonstrukcji> RysujPoprzeczkeNapedowaTrawertyn(
            double DlugoscPoprzeczki,
            double GruboscPoprzeczkiNapedowej,
            string ProfilPoprzeczkiNapedowej,
            double xWstawieniaPoprzeczki,
            double yWstawieniaPoprzeczki,
            double yDolnejKrawedziPodporPoprzeczki,
            double WysokoscPopdporPoprzeczki,

            bool skrzydloPrawe = false
            )
        {
            // Builds the drive rail as a bottom rail with two vertical stiffeners below it, all
            // dashed and unfilled. For the right leaf every length and width is negated, so the
            // parts extend leftwards from the insertion X.
            int przesuniecie = skrzydloPrawe ? -1 : 1;

            List<ElementKonstrukcji> komponentyPoprzeczkaNapedowa = new List<ElementKonstrukcji>();

            ObleTix.Konstrukcje.Poprzeczki.Poprzeczka poprzeczkaNapedowa = new ObleTix.Konstrukcje.Poprzeczki.PoprzeczkaDolna
            {
                Dp = przesuniecie * DlugoscPoprzeczki,
                Gp = GruboscPoprzeczkiNapedowej,
                X = xWstawieniaPoprzeczki,
                wysokoscMontazu = yWstawieniaPoprzeczki,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczkiNapedowej,
                RysowacWypelnienie = false,
                RysowacKrawedziePrzerywana = true
            };

            komponentyPoprzeczkaNapedowa.Add(poprzeczkaNapedowa);

            ///Rysowanie pionowar ram wzmacniających w poprzeczce napędowej.
            double deltaOdslon = (DlugoscPoprzeczki - 2 * GruboscPoprzeczkiNapedowej) / 3;

            // The two stiffeners split the rail into three equal gaps: deltaOdslon is the rail
            // length minus both profile widths, divided by 3. Example: a rail of 1000 with a 40
            // profile gives gaps of 306.67, stiffeners at X + 306.67 and X + 653.33, and 306.67
            // left to the far end.
            double xWstawieniaProfiluPionowegoWzmaniajacego = xWstawieniaPoprzeczki + przesuniecie * deltaOdslon;

            for (int i = 0; i < 2; i++)
            {
                ObleTix.Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacy profilPionowyWzmaniajacy =
            new ObleTix.Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacy
            {
                XWstaw = xWstawieniaProfiluPionowegoWzmaniajacego,
                DlugoscProfil = WysokoscPopdporPoprzeczki,
                SzerokoscProfil = przesuniecie * GruboscPoprzeczkiNapedowej,
                PrzekrojProfil = ProfilPoprzeczkiNapedowej,
                YDolnejKrawedzi = yDolnejKrawedziPodporPoprzeczki,
                RysowacWypelnienie = false,
                RysujPrzerywana = true

            };

                komponentyPoprzeczkaNapedowa.Add(profilPionowyWzmaniajacy);

                // Each step moves past one gap and one profile width, so the second stiffener
                // starts one gap after the first one ends.
                xWstawieniaProfiluPionowegoWzmaniajacego += przesuniecie * (deltaOdslon + GruboscPoprzeczkiNapedowej);
            }

            return komponentyPoprzeczkaNapedowa;
        }

        /// <summary>
        /// Builds one infill bar and its end cap. The cap is placed at the bar's top,
        /// YDolnejKrawedzi minus the length, and its own length is taken off the bar so the two
        /// together keep dlugoscPreta. The list holds the bar first, then the cap. The bar uses the
        /// instance's szerProfilWyp and ProfilWypelnienia, so those must be set.
        /// </summary>
        protected List<ElementKonstrukcji> RysujPretWypelnienia(
            double XWstawienia,
            double YDolnejKrawedzi,
            double dlugoscPreta,
            List<Poprzeczka> listaPoprzeczekKolizyjnych)
        {
            List<ElementKonstrukcji> elementyPret = new List<ElementKonstrukcji>();

            ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta zakonczeniePreta =
                new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(
                    new Point(XWstawienia, YDolnejKrawedzi - dlugoscPreta))
                {
                    grot = ZakonczeniePretow
                };

            // WybierzZakonczeniePreta returns the object to use for the chosen Grot. It replaces
            // the initial one before its length is read and before it is added to the list.
            zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();
            double skrocenieDlugosciPretaPrzezGrot = zakonczeniePreta.SkrocPretODlugosc();

            ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPionowy pret =
                    new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPionowy
                    {
                        DlugoscKszt = dlugoscPreta - skrocenieDlugosciPretaPrzezGrot,
                        PoprzeczkiKolizyjne = listaPoprzeczekKolizyjnych,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = XWstawienia,
                        YDolnejKrawedziKszt = YDolnejKrawedzi,
                        Przekroj = ProfilWypelnienia
                    };

            elementyPret.Add(pret);
            elementyPret.Add(zakonczeniePreta);

            return elementyPret;

        }

        /// <summary>
        /// Counts one masking angle for a wicket that opens towards the property (L_PO or P_PO)
        /// when the lower-cased pattern is in the horizontal list and is not a turkus variant.
        /// Every other case returns 0.
        /// </summary>
        public int IloscWystapienKatownikaMaskujacegoZawiasyFurtka()
        {
            int ilosc = 0;
            if ((kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO) || (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO))
            {
                if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()))
                {
                    if (!Wzor.ToLower().Contains("turkus"))
                    {
                        ilosc++;
                    }
                }
            }
            return ilosc;
        }

        /// <summary>
        /// Gates opening to the street return 0. Horizontal patterns other than turkus get 2;
        /// vertical patterns and turkus get 2 only with a motor (Naped). Any other combination,
        /// including a motor-ready gate, gets 0.
        /// </summary>
        public int IloscWystapienKatownikowMaskujacegoZawiasyBramySkrzydlowej()
        {
            bool CzyRysowac = false;

            if (kierunekOtwieraniaBD == KierunekOtwieraniaBD.NaUlice)
            {
                return 0;
            }

            if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()) && !Wzor.ToLower().Contains("turkus"))
            {
                CzyRysowac = true;
            }
            else if (WzoryLista.ListaWzoryPionowe.Contains(Wzor.ToLower()) || Wzor.ToLower().Contains("turkus"))
            {
                if (NapedBramy == RodzajNapeduBramy.Naped)
                {
                    CzyRysowac = true;
                }
            }

            if (!CzyRysowac)
            {
                return 0;
            }
            return 2;
        }


        /// <summary>
        /// Only asymetryczna and jednoskrzydlowa count as non-symmetric; symetryczna and any other
        /// value return true.
        /// </summary>
        public bool CzyBramaDwuskrzydlowaSymetryczna()
        {
            if (this.RodzajBramy == RodzajBramySkrzydlowej.asymetryczna || this.RodzajBramy == RodzajBramySkrzydlowej.jednoskrzydlowa)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overwrites L, H, Wzor and WariantAgat, picks the steel section for the listed pattern
        /// and returns the front profile width Lc. A pattern in neither list leaves Lc at its
        /// previous value. Example: any horizontal pattern returns 60.
        /// </summary>
        public double ZnajdzSzerokoscProfiluCzolowegoBramyPrzesuwnej(double szerokosc, double wysokosc, string Wzor, string wariantAgat)
        {
            L = (int)szerokosc;
            H = (int)wysokosc;
            this.Wzor = Wzor;
            this.WariantAgat = ConvertStringNaWariantWypelnieniaAgat(wariantAgat);

            if (WzoryLista.ListaWzoryPionowe.Contains(Wzor.ToLower()))
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            else if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()))
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            return Lc;
        }

        /// <summary>
        /// Works like the front-profile lookup but returns DRamy, the frame size. For listed
        /// patterns the two are equal, because both section routines set Lc to the same value as
        /// DRamy.
        /// </summary>
        public double ZnajdzSzerokoscProfiluKoncowegoBramyPrzesuwnej(double szerokosc, double wysokosc, string Wzor, string wariantAgat)
        {
            L = (int)szerokosc;
            H = (int)wysokosc;
            this.Wzor = Wzor;
            this.WariantAgat = ConvertStringNaWariantWypelnieniaAgat(wariantAgat);

            if (WzoryLista.ListaWzoryPionowe.Contains(Wzor.ToLower()))
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            else if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()))
                WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            return DRamy;
        }

        /// <summary>
        /// Depends only on the argument, not on instance state. Vertical patterns other than kwarc
        /// give 60x20x2.0, horizontal patterns and kwarc give 60x20x3.0, and a pattern in neither
        /// list keeps the 60x20x2.0 default.
        /// </summary>
        public string ZnajdzPrzekrojListwyCeownikowej(string Wzor)
        {
            string przekrój = "60x20x2.0";
            if (WzoryLista.ListaWzoryPionowe.Contains(Wzor.ToLower()) && Wzor.ToLower() != "kwarc")
            {
                przekrój = "60x20x2.0";
            }
            else if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()) || Wzor.ToLower() == "kwarc")
            {
                przekrój = "60x20x3.0";
            }
            return przekrój;
        }

        /// <summary>
        /// Overwrites L, H and Wzor and returns the wicket hinge size from the vertical or
        /// horizontal rule. For a pattern in neither list, rodzajZawiasow keeps its previous value.
        /// </summary>
        public RodzajZawiasu ZnajdzRodzajZawiasowFurtka(double szerokosc, double wysokosc, string Wzor)
        {
            L = (int)szerokosc;
            H = (int)wysokosc;
            this.Wzor = Wzor;
            if (WzoryLista.ListaWzoryPionowe.Contains(Wzor.ToLower()))
            {
                WyznaczRodzajZawiasowFurtkaWzoryPionowe();
            }
            else if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()))
            {
                WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            }
            return rodzajZawiasow;
        }

        /// <summary>
        /// Overwrites L, H and Wzor and returns the double-leaf hinge size. A pattern in neither
        /// list returns whatever rodzajZawiasow already held.
        /// </summary>
        public RodzajZawiasu ZnajdzRodzajZawiasowBramaSkrzydlowa(double szerokosc, double wysokosc, string Wzor)
        {
            L = (int)szerokosc;
            H = (int)wysokosc;
            this.Wzor = Wzor;

            if (WzoryLista.ListaWzoryPionowe.Contains(Wzor.ToLower()))
            {
                WyznaczRodzajZawiasowBDWzoryPionowe();
            }
            else if (WzoryLista.ListaWzoryPoziome.Contains(Wzor.ToLower()))
            {
                WyznaczRodzajZawiasowBDWzoryPoziome();
            }
            return rodzajZawiasow;
        }

        /// <summary>
        /// Same rule as CzyRysowacZamekKlamkaBramyPrzesuwnej, applied to the double-leaf gate:
        /// manual gates always get a lock, motor-ready gates only with a chosen lock.
        /// </summary>
        public bool RysujZamekBramaDwuskrzydlowa()
        {
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                return true;
            }
            return false;
        }

        public bool CzyBramaReczna()
        {
            if (NapedBramy == RodzajNapeduBramy.Reczna)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Centres the group of bars in the infill width: o1 is the margin left on each side by
        /// ilePretow bars spaced rozstawMiedzyPretami apart. o1 is stored even when it falls
        /// outside o1_ZakresMin to o1_ZakresMax, and the return value says whether it fits, bounds
        /// included. Example: infill 1000 with 8 bars at 120 gives (1000 - 840) / 2 = 80.
        /// </summary>
        protected bool ObliczOdlegloscDoPierwszegoPreta(int ilePretow, double rozstawMiedzyPretami)
        {
            this.o1 = (szerWypelnienia - (ilePretow - 1) * rozstawMiedzyPretami) / 2;
            if (o1 >= o1_ZakresMin && o1 <= o1_ZakresMax)
                return true;
            else return false;
        }

        /// <summary>
        /// Searches for a spacing that gives a valid o1 for a fixed bar count, in 1 mm steps: first
        /// up from rozstaw to rozstaw + oIleWGore, then down to rozstaw - oIleWDol. The first fit
        /// wins and is stored in rozstaw together with ilPret. Example: infill 1000, 8 bars,
        /// rozstaw 120 and range 60 to 75: 120 gives 80, 121 gives 76.5, and 122 gives 73, which is
        /// chosen.
        /// </summary>
        protected bool ZmieniajLiczRozstaw(int oIleWDol, int oIleWGore, int ilePretow)
        {

            for (double i = rozstaw; i <= rozstaw + oIleWGore; i++)
            {
                if (ObliczOdlegloscDoPierwszegoPreta(ilePretow, i))
                {
                    rozstaw = i;
                    ilPret = ilePretow;
                    return true;
                }
            }
            // On failure, rozstaw and ilPret are left unchanged, but o1 keeps the value computed
            // for the last spacing tried, rozstaw - oIleWDol.
            for (double i = rozstaw; i >= rozstaw - oIleWDol; i--)
            {
                if (ObliczOdlegloscDoPierwszegoPreta(ilePretow, i))
                {
                    rozstaw = i;
                    ilPret = ilePretow;
                    return true;
                }
            }
            return false;
        }

        protected bool CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa()
        {
            return KatownikMaskujacyZawiasy;
        }

        protected bool CzyRysowacKatownikMaskujacyFurtka()
        {
            return KatownikMaskujacyZawiasy;
        }

        protected bool CzyRysowacKatownikMaskujacyZderzakFurtka()
        {
            return KatownikMaskujacyZderzak;
        }

        /// <summary>
        /// An electric strike takes precedence and needs 40 mm. Otherwise a GNS lock needs 25 mm
        /// and any other lock, including none, 35 mm.
        /// </summary>
        protected int GetPrzestrzenNaZderzakFurtka()
        {
            if (CzyElektrozaczep)
            {
                return 40;
            }
            if (zamek == RodzajZamka.GNS)
            {
                return 25;
            }

            return 35;
        }

        /// <summary>
        /// Maps the gate or wicket opening direction to the two-way direction used for 180-degree
        /// hinges: the PO directions and NaPosesje give DoPosesji, and the UL directions and
        /// NaUlice give NaUlice. Other element kinds and any unlisted direction fall back to
        /// DoPosesji.
        /// </summary>
        protected KierunkiOtwierania GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
        {
            KierunkiOtwierania ko = KierunkiOtwierania.DoPosesji;

            if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                switch (this.kierunekOtwieraniaBD)
                {
                    case KierunekOtwieraniaBD.NaPosesje:
                        return KierunkiOtwierania.DoPosesji;
                    case KierunekOtwieraniaBD.NaUlice:
                        return KierunkiOtwierania.NaUlice;
                }
            }
            else if (typElementu == TypElementu.Furtka)
            {
                switch (kierunekOtwierania)
                {
                    case KierunekOtwieraniaFurtka.L_PO:
                    case KierunekOtwieraniaFurtka.P_PO:
                        return KierunkiOtwierania.DoPosesji;
                    case KierunekOtwieraniaFurtka.L_UL:
                    case KierunekOtwieraniaFurtka.P_UL:
                        return KierunkiOtwierania.NaUlice;
                }
            }

            return ko;
        }
    }
}
