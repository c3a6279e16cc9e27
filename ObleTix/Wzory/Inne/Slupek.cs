/*
 * Builds the drawing model of a post from an XML parameter block. SlupekMain turns the XML's child
 * elements into a name-to-text dictionary and fills protected fields from it. Slupek's constructor
 * runs that decoding, so GetElementKonstrukcji reads state that is already filled. For the jaspis
 * cross-section, Slupek hands its decoded fields to a SlupekJaspis, which assembles the post from
 * frame profiles, bars, an ornament and an optional base plate. For any other section it draws the
 * post from RysujSlupek and, for a posesyjny post, adds a cap chosen by Daszek.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Inne
{
    public partial class Slupek : SlupekMain, IWzory
    {
        /// <summary>
        /// Replaced on each GetElementKonstrukcji call, so every call returns a new element instead
        /// of adding onto the previous one.
        /// </summary>
        private ElementKonstrukcji elemSlup;
        /// <summary>
        /// Corner points of the post outline, set by WyznaczPktCharakterystyczne: the Dol points
        /// lie Dlugosc further along Y than the Gora points, and the P points lie Szerokosc to the
        /// right of the L points.
        /// </summary>
        private Point LDol;
        private Point LGora;
        private Point PDol;
        private Point PGora;
        /// <summary>
        /// Post width, used for the right-hand corners and to place the cap horizontally at
        /// PktWstaw.X + Szerokosc / 2.
        /// </summary>
        private double Szerokosc;


        /// <summary>
        /// The decoded fields are the only input GetElementKonstrukcji reads, so they must be
        /// filled here before any build.
        /// </summary>
        public Slupek(object xml)
        {
            DekodujParametryXML(xml);
        }

        /// <summary>
        /// Chooses a build path by cross-section. Jaspis hands the whole post to SlupekJaspis. Any
        /// other section draws primitives from RysujSlupek and, for a posesyjny post, adds a cap.
        /// </summary>
        public ElementKonstrukcji GetElementKonstrukcji()
        {
            elemSlup = new ElementKonstrukcji();

            if (this.Przekroj == PrzekrojSlupa.jaspis)
            {
                // Passes the decoded state to SlupekJaspis through its public fields, which are
                // all it reads. czySasiadPrzeslem becomes czyPrzeslowy, which selects the upright
                // section string and how the extra rail is placed.
                SlupekJaspis sj = new SlupekJaspis()
                {
                    typMontazu = TypMontazuSlupa
                    ,
                    czyPrzeslowy = this.czySasiadPrzeslem
                    ,
                    DlugoscSlupkaJaspis = this.Dlugosc
                    ,
                    WysElementuSasiedniegoDoGruntu = this.wysElementuSasiedniegoDoGruntu
                    ,
                    WysPrzeslaZPodmurowka = this.wysPrzeslaSasiedniego
                    ,
                    PktWstaw = new Point(this.PktWstaw.X, this.PktWstaw.Y)
                    ,
                    SlupZSasiedniejStrony = this.SlupZSasiedniejStrony
                };
                // Nests the jaspis element as a child instead of merging its primitives, so no cap
                // is added on this path even for a posesyjny post.
                elemSlup.AddToList(sj.GetElementKonstrukcji());
            }
            else
            {
                elemSlup.AddToListaPrymitywow(RysujSlupek());

                // Only posesyjny posts get a cap; a post of any other kind stays without one.
                if (this.RodzajSlupka == RodzajSlupka.posesyjny)
                {
                    // The cap is anchored at the midpoint of the top edge. For example, PktWstaw
                    // (100, 0) with Szerokosc 80 gives (140, 0).
                    Point p = new Point(this.PktWstaw.X + this.Szerokosc / 2, this.PktWstaw.Y);
                    DaszekSlupa daszek = WstawDaszekWPunkcie(p);

                    // For D6Zaslepka and ALUZaslepka, only the cap's l member is merged into this
                    // element's primitive list. Every other cap type is added whole as a child
                    // element.
                    if (this.Daszek == DaszekDlaSlupa.D6Zaslepka || this.Daszek == DaszekDlaSlupa.ALUZaslepka)
                    {
                        elemSlup.AddToListaPrymitywow(daszek.l);
                    }
                    else
                    {
                        elemSlup.AddToList(daszek);
                    }
                }
            }

            return elemSlup;
        }

        private void WyznaczPktCharakterystyczne()
        {
            LDol = new Point(PktWstaw.X, PktWstaw.Y + Dlugosc);
            LGora = new Point(PktWstaw.X, PktWstaw.Y);
            PDol = new Point(PktWstaw.X + Szerokosc, PktWstaw.Y + Dlugosc);
            PGora = new Point(PktWstaw.X + Szerokosc, PktWstaw.Y);
        }

        /// <summary>
        /// Maps Daszek to a cap object built for the current cross-section at the given point. d
        /// stays null for any Daszek value that has no case here.
        /// </summary>
        private DaszekSlupa WstawDaszekWPunkcie(Point pktWstawieniaDaszku)
        {
            DaszekSlupa d = null;
            switch (this.Daszek)
            {
                case DaszekDlaSlupa.D0Zaslepka: d = new D0Zaslepka(Przekroj, pktWstawieniaDaszku); break;
                case DaszekDlaSlupa.D1Kula: d = new D1Kula(Przekroj, pktWstawieniaDaszku); break;
                case DaszekDlaSlupa.D2Koperta: d = new D2Koperta(Przekroj, pktWstawieniaDaszku); break;
                case DaszekDlaSlupa.D6Zaslepka: d = new D6Zaslepka(Przekroj, pktWstawieniaDaszku); break;
                case DaszekDlaSlupa.ALUZaslepka: d = new ALUZaslepka(Przekroj, pktWstawieniaDaszku); break;
                case DaszekDlaSlupa.LED: d = new LED(Przekroj, pktWstawieniaDaszku); break;
            }

            return d;
        }


    }


    /// <summary>
    /// Assembles the jaspis post from a top profile and a left upright. When SlupZSasiedniejStrony
    /// is false, it also adds a right upright, four or five rails, three bars, an ornament and, for
    /// non-buried mounting, a base plate. Callers must set the public fields before
    /// GetElementKonstrukcji. Every offset is a fixed number relative to PktWstaw.
    /// </summary>
    public class SlupekJaspis : IWzory
    {
        public double DlugoscSlupkaJaspis;
        public bool czyPrzeslowy;
        public TypMontazuSlupa typMontazu;
        public double WysElementuSasiedniegoDoGruntu;
        public double WysPrzeslaZPodmurowka;
        public Point PktWstaw;
        public bool SlupZSasiedniejStrony;
        /// <summary>
        /// Replaced on each call, so repeated calls do not accumulate parts.
        /// </summary>
        private ElementKonstrukcji elem;

        public ElementKonstrukcji GetElementKonstrukcji()
        {
            elem = new ElementKonstrukcji();

            // Uprights beside a panel (czyPrzeslowy) get the 2.0 wall section string, all others
            // the 3.0 one.
            string przekrojProfiluPionowego = czyPrzeslowy ? "60x60x2.0" : "60x60x3.0";

            // All three bars share this list as their collision list; it stays empty unless the
            // extra rail below is built.
            List<Poprzeczka> listaPrzeszkodDlaTaghijahPrzeszkody = new List<Poprzeczka>();

            double dlugoscSlupa;


            // A buried post is 120 longer than the neighbouring element's height above ground;
            // otherwise the given length is used. For example, a neighbour height of 1500 gives
            // 1620.
            if (this.typMontazu == TypMontazuSlupa.wkopany)
            {
                dlugoscSlupa = (this.WysElementuSasiedniegoDoGruntu + 120);
            }
            else
            {
                dlugoscSlupa = DlugoscSlupkaJaspis;
            }

            // Bar length is the post length minus 420; with 1620 that is 1200. The rails are
            // placed so the bars exactly fill the span from Y + 380 to the top of the bottom rail.
            double dlugoscPretow = dlugoscSlupa - 380 - 10 - 30;

            // Starts 20 left of PktWstaw.X with its lower edge at Y + 60, where the uprights
            // begin. It is 340 long when the full post is drawn, or 100 when SlupZSasiedniejStrony
            // leaves only the left upright.
            ProfilRamyPoziomy prp = new Konstrukcje.Rama.ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X - 20,
                SzerokoscProfil = 60,
                YDolnejKrawedzi = PktWstaw.Y + 60,
                PrzekrojProfil = "80x60",
                DlugoscProfil = this.SlupZSasiedniejStrony ? 100 : 340,
                CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                CieciePrawoWartosc = 10,
                CiecieLewo = SposobCieciaProfiliPoziomych.Dolem,
                CiecieLewoWartosc = 10,
                RysowacWypelnienie = true
            };
            elem.AddToList(prp);


            // Runs from Y + 60, just under the top profile, down to Y + dlugoscSlupa, which is why
            // its length is dlugoscSlupa - 60.
            ProfilRamyPionowy ppKaleftJaspisowy = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + dlugoscSlupa,
                DlugoscProfil = dlugoscSlupa - 60,
                SzerokoscProfil = 60,
                PrzekrojProfil = przekrojProfiluPionowego,
                RysowacWypelnienie = true
            };
            elem.AddToList(ppKaleftJaspisowy);

            // With SlupZSasiedniejStrony set, only the top profile and left upright are built;
            // everything in this block is skipped, base plate included.
            if (!this.SlupZSasiedniejStrony)
            {
                // Placed at X + 240, this upright leaves a 180 gap after the 60-wide left upright.
                // That is the same span the 180-long rails fill from X + 60.
                ProfilRamyPionowy ppKaleftPrawy = new ProfilRamyPionowy()
                {
                    XWstaw = PktWstaw.X + 240,
                    YDolnejKrawedzi = PktWstaw.Y + dlugoscSlupa,
                    DlugoscProfil = dlugoscSlupa - 60,
                    SzerokoscProfil = 60,
                    PrzekrojProfil = przekrojProfiluPionowego,
                    RysowacWypelnienie = true
                };
                elem.AddToList(ppKaleftPrawy);

                // Rails are 30 deep and YDolnejKrawedzi is their lower edge. This rail spans Y +
                // 120 to Y + 150, and the next spans Y + 350 to Y + 380, which is where the bars
                // begin.
                ProfilRamyPoziomy prp2 = new Konstrukcje.Rama.ProfilRamyPoziomy()
                {
                    XWstaw = PktWstaw.X + 60,
                    SzerokoscProfil = 30,
                    YDolnejKrawedzi = PktWstaw.Y + 120 + 30,
                    PrzekrojProfil = "30x50",
                    DlugoscProfil = 180,                    
                    RysowacWypelnienie = true
                };
                elem.AddToList(prp2);

                ProfilRamyPoziomy prp3 = new Konstrukcje.Rama.ProfilRamyPoziomy()
                {
                    XWstaw = PktWstaw.X + 60,
                    SzerokoscProfil = 30,
                    YDolnejKrawedzi = PktWstaw.Y + 350 + 30,
                    PrzekrojProfil = "30x50",
                    DlugoscProfil = 180,                    
                    RysowacWypelnienie = true
                };
                elem.AddToList(prp3);

                // The ornament is placed at X + 150, the horizontal centre of the 180 gap between
                // the uprights.
                ObleTix.Konstrukcje.Wypelnienie.JaspisSlupElOzd je = new Konstrukcje.Wypelnienie.JaspisSlupElOzd(new Point(PktWstaw.X + 150, PktWstaw.Y + 242.22));
                elem.AddToList(je);


                // Lower edge at Y + 410 + dlugoscPretow, which is dlugoscSlupa - 10. With 1620
                // that is Y + 1610, and its top at Y + 1580 is exactly where the bars end.
                ProfilRamyPoziomy prp4 = new Konstrukcje.Rama.ProfilRamyPoziomy()
                {
                    XWstaw = PktWstaw.X + 60,
                    SzerokoscProfil = 30,
                    YDolnejKrawedzi = PktWstaw.Y + 380 + dlugoscPretow + 30,
                    PrzekrojProfil = "30x50",
                    DlugoscProfil = 180,
                    RysowacWypelnienie = true
                };
                elem.AddToList(prp4);




                // ge is how far the extra rail rises above the bars' lower end. It is 220 for a
                // post not beside a panel. Beside a panel it is the neighbour height minus the
                // panel height minus 40; for example, 1500 and 1200 give 260. When the panel
                // height is 0, both the rail and its obstacle are omitted.
                double ge = 0;
                if (czyPrzeslowy == false || 
                    (czyPrzeslowy == true && WysPrzeslaZPodmurowka != 0))
                {
                    if (czyPrzeslowy == false)
                    {
                        ge = 220;
                    }
                    else if (czyPrzeslowy == true && WysPrzeslaZPodmurowka != 0)
                    {
                        ge = WysElementuSasiedniegoDoGruntu - WysPrzeslaZPodmurowka - 30 - 10;
                    }

                    // The extra rail's lower edge lies ge above the bars' lower end. With the bars
                    // ending at Y + 1580 and ge 260, it lies at Y + 1320.
                    ProfilRamyPoziomy prp5 = new Konstrukcje.Rama.ProfilRamyPoziomy()
                    {
                        XWstaw = PktWstaw.X + 60,
                        SzerokoscProfil = 30,
                        YDolnejKrawedzi = PktWstaw.Y + 380 + dlugoscPretow - ge,
                        PrzekrojProfil = "30x50",
                        DlugoscProfil = 180,
                        RysowacWypelnienie = true
                    };
                    elem.AddToList(prp5);

                    // Describes the same rail as an obstacle for the bars. X, Dp 180 and Gp 30
                    // match prp5, and wysokoscMontazu is its upper edge, 30 above the lower one.
                    Poprzeczka pop = new Konstrukcje.Poprzeczki.Poprzeczka()
                    {
                        X = PktWstaw.X + 60
                        ,
                        Dp = 180
                        ,
                        Gp = 30
                        ,
                        wysokoscMontazu = PktWstaw.Y + 380 + dlugoscPretow - ge - 30
                    };

                    listaPrzeszkodDlaTaghijahPrzeszkody.Add(pop);
                }

                // Adds three 20x20 bars at X + 100, X + 150 and X + 200. Each is dlugoscPretow
                // long and ends at the top of the bottom rail, and all of them receive the same
                // obstacle list.
                for (int j = 0; j < 3; j++)
                {
                    KsztaltownikPionowy kp = new Konstrukcje.Wypelnienie.KsztaltownikPionowy()
                    {
                        XWstaw = PktWstaw.X + 60 + 40 + j * 50,
                        YDolnejKrawedziKszt = PktWstaw.Y + 380 + dlugoscPretow,
                        DlugoscKszt = dlugoscPretow,
                        DlugoscRzeczywista = dlugoscPretow,
                        Przekroj = "20x20",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,                        
                        PoprzeczkiKolizyjne = listaPrzeszkodDlaTaghijahPrzeszkody
                    };

                    elem.AddToList(kp);
                }

                // A base plate is drawn only for non-buried mounting and only inside this block,
                // so a post with SlupZSasiedniejStrony never gets one.
                if (this.typMontazu != TypMontazuSlupa.wkopany)
                {
                    ObleTix.Rysunek.Ksztalt ks = new Rysunek.Ksztalt(true);

                    // Builds a closed 400 by 8 rectangle centred at X + 150, with its top edge at
                    // the uprights' lower end. The four lines are added in order around the
                    // outline.
                    double szKszt = 400;
                    double xObw = PktWstaw.X + 150 - (szKszt / 2);
                    double yObw = PktWstaw.Y + dlugoscSlupa;
                    ks.DodajDoObwiedni(new Rysunek.Linia(new Point(xObw, yObw)
, new Point(xObw + szKszt, yObw), false));                    

                    ks.DodajDoObwiedni(new Rysunek.Linia(new Point(xObw + szKszt, yObw)
, new Point(xObw + szKszt, yObw + 8), false));

                    ks.DodajDoObwiedni(new Rysunek.Linia(new Point(xObw + szKszt, yObw + 8)
, new Point(xObw, yObw + 8), false));

                    ks.DodajDoObwiedni(new Rysunek.Linia(new Point(xObw, yObw + 8)
, new Point(xObw, yObw), false));

                    ks.NazwaWarstwyDXF = "PROFILE";
                    elem.AddToListaPrymitywow(ks);
                }
            }

            return elem;
        }
    }


    /// <summary>
    /// Shared XML decoding for post patterns. DekodujParametryXML fills the protected fields that
    /// subclasses build from. A field keeps its previous value when its key is missing or its text
    /// matches none of the recognised options.
    /// </summary>
    public class SlupekMain
    {
        /// <summary>
        /// Set from TypElementu; in this class it only decides whether the Centerbox keys are read.
        /// </summary>
        TypSlupa typSlupa;

        protected string NazwaUlicy;
        protected string NazwaUlicy2;
        protected string NumerDomu;
        protected string Panel;
        protected string Szyfrator;
        protected string Adapter;
        protected string RodzajElementu;
        protected double WysokoscBlachyGornej;
        protected double WysokoscBlachyDolnej;
        protected string ZestawDomofon;


        protected RodzajSlupka RodzajSlupka;
        protected double Dlugosc;
        protected PrzekrojSlupa Przekroj;
        protected DaszekDlaSlupa Daszek;
        protected TypMontazuSlupa TypMontazuSlupa;
        protected TypSlupka TypSlupka;
        protected CenterBoxDomofon DomofonCenterBox;
        protected double WysokoscCalegoCenterBox;
        protected bool CzyPrzetloczony;

        protected bool DomofonAco;
        /// <summary>
        /// Stays at the origin when PktWstawienia is absent.
        /// </summary>
        protected Point PktWstaw = new Point(0, 0);
        protected double SzerokoscSlupa;
        protected double SzerokoscPortaLux;

        protected double wysElementuSasiedniegoDoGruntu;
        protected bool czySasiadPrzeslem;
        protected double wysPrzeslaSasiedniego;
        protected string kierunekZadaszenia;

        protected bool SlupZSasiedniejStrony;

        protected string kolorPortalux;
        protected string kolorPortaluxDekoracja;

        protected double dodatkowePrzesunieciePoY;


        /// <summary>
        /// Parses xml.ToString() as one element and maps each direct child's local name to its text
        /// value. A repeated child name makes Dictionary.Add throw, and malformed text makes
        /// XElement.Parse throw.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> GetSlownikFromXML(object xml)
        {
            System.Xml.Linq.XElement xELeent = System.Xml.Linq.XElement.Parse(xml.ToString());
            System.Collections.Generic.Dictionary<string, string> slownikWynikowy
                = new System.Collections.Generic.Dictionary<string, string>();
            foreach (System.Xml.Linq.XElement elem in xELeent.Elements())
            {
                slownikWynikowy.Add(elem.Name.LocalName, elem.Value);
            }
            return slownikWynikowy;
        }

        /// <summary>
        /// Each known key is read on its own, so keys may come in any order and any may be missing.
        /// Enum-like values are compared after ToLower, so letter case does not matter, except for
        /// DomofonACO, which must equal Tak exactly.
        /// </summary>
        protected void DekodujParametryXML(object xml)
        {
            System.Collections.Generic.Dictionary<string, string> paramsXML = GetSlownikFromXML(xml);

            if (paramsXML.ContainsKey("TypElementu"))
            {
                if (paramsXML["TypElementu"].ToLower() == "Slup".ToLower())
                {
                    typSlupa = TypSlupa.SlupStalowy;
                }

                if (paramsXML["TypElementu"].ToLower() == "SlupMurowany".ToLower())
                {
                    typSlupa = TypSlupa.SlupMurowany;
                }

                // CenterBox and PaxBox both map to Centerbox.
                if (paramsXML["TypElementu"].ToLower() == "CenterBox".ToLower() || paramsXML["TypElementu"].ToLower() == "PaxBox".ToLower())
                {
                    typSlupa = TypSlupa.Centerbox;
                }

                // Matched against the enum's own name. Its Szerokosc goes into SzerokoscPortaLux,
                // and the general Szerokosc read further down also puts it into SzerokoscSlupa.
                if (paramsXML["TypElementu"].ToLower() == TypSlupa.Portalux.ToString().ToLower())
                {
                    typSlupa = TypSlupa.Portalux;
                    if (paramsXML.ContainsKey("Szerokosc") && paramsXML.ContainsKey("TypElementu"))
                    {
                        this.SzerokoscPortaLux = Utils.ConvertStringToDouble(paramsXML["Szerokosc"]);
                    }
                    if (paramsXML.ContainsKey("NumerDomu"))
                    {
                        NumerDomu = paramsXML["NumerDomu"];
                    }
                    if (paramsXML.ContainsKey("Kolor"))
                        kolorPortalux = paramsXML["Kolor"];
                    if (paramsXML.ContainsKey("KolorCeownikow"))
                        kolorPortaluxDekoracja = paramsXML["KolorCeownikow"];
                }

                // Centerbox-only keys. A missing street name becomes an empty string, while other
                // missing keys leave their fields unchanged.
                if (typSlupa == TypSlupa.Centerbox)
                {
                    if (paramsXML.ContainsKey("NumerDomu"))
                    {
                        NumerDomu = paramsXML["NumerDomu"];
                    }
                    if (paramsXML.ContainsKey("NazwaUlicy"))
                    {
                        NazwaUlicy = paramsXML["NazwaUlicy"];
                    }
                    else
                    {
                        NazwaUlicy = "";
                    }

                    if (paramsXML.ContainsKey("NazwaUlicy2"))
                    {
                        NazwaUlicy2 = paramsXML["NazwaUlicy2"];
                    }
                    else
                    {
                        NazwaUlicy2 = "";
                    }


                    if (paramsXML.ContainsKey("Panel"))
                    {
                        Panel = paramsXML["Panel"];
                    }
                    if (paramsXML.ContainsKey("Szyfrator"))
                    {
                        Szyfrator = paramsXML["Szyfrator"];
                    }
                    if (paramsXML.ContainsKey("Adapter"))
                    {
                        Adapter = paramsXML["Adapter"];
                    }
                    if (paramsXML.ContainsKey("WysokoscBlachyDolnej"))
                    {
                        WysokoscBlachyDolnej = Utils.ConvertStringToDouble(paramsXML["WysokoscBlachyDolnej"]);
                    }

                    if (paramsXML.ContainsKey("WysokoscBlachyGornej"))
                    {
                        WysokoscBlachyGornej = Utils.ConvertStringToDouble(paramsXML["WysokoscBlachyGornej"]);
                    }

                    if (paramsXML.ContainsKey("ZestawDomofon"))
                    {
                        ZestawDomofon = paramsXML["ZestawDomofon"];
                    }

                }
            }

            if (paramsXML.ContainsKey("RodzajSlupka"))
            {
                if (paramsXML["RodzajSlupka"].ToLower() == "posesyjny")
                {
                    this.RodzajSlupka = RodzajSlupka.posesyjny;
                }
                else if (paramsXML["RodzajSlupka"].ToLower() == "panelowy")
                {
                    this.RodzajSlupka = RodzajSlupka.panelowy;
                }
            }


            // Post length along Y, used by the drawing code for the outline and, for jaspis, as
            // the non-buried length.
            if (paramsXML.ContainsKey("Dlugosc"))
            {
                this.Dlugosc = Utils.ConvertStringToDouble(paramsXML["Dlugosc"]);
            }


            if (paramsXML.ContainsKey("DomofonACO"))
            {
                if (paramsXML["DomofonACO"] == "Tak")
                {
                    this.DomofonAco = true;
                }
                else
                {
                    this.DomofonAco = false;
                }
            }


            if (paramsXML.ContainsKey("Szerokosc"))
            {
                this.SzerokoscSlupa = Utils.ConvertStringToDouble(paramsXML["Szerokosc"]);
            }

            if (paramsXML.ContainsKey("PktWstawienia"))
            {
                PktWstaw = Utils.ConvertStringToPoint(paramsXML["PktWstawienia"]);
            }

            if (paramsXML.ContainsKey("PrzekrojSlupka"))
            {
                if (paramsXML["PrzekrojSlupka"].ToLower() == "x60")
                {
                    this.Przekroj = PrzekrojSlupa.x60;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x60x40")
                {
                    this.Przekroj = PrzekrojSlupa.x60x40;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x80")
                {
                    this.Przekroj = PrzekrojSlupa.x80;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x100")
                {
                    this.Przekroj = PrzekrojSlupa.x100;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x120")
                {
                    this.Przekroj = PrzekrojSlupa.x120;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x140")
                {
                    this.Przekroj = PrzekrojSlupa.x140;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x160")
                {
                    this.Przekroj = PrzekrojSlupa.x160;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "x200")
                {
                    this.Przekroj = PrzekrojSlupa.x200;
                }
                else if (paramsXML["PrzekrojSlupka"].ToLower() == "jaspis")
                {
                    this.Przekroj = PrzekrojSlupa.jaspis;
                }
            }

            if (paramsXML.ContainsKey("RodzajDaszka"))
            {
                if (paramsXML["RodzajDaszka"].ToLower() == DaszekDlaSlupa.D0Zaslepka.ToString().ToLower())
                {
                    this.Daszek = DaszekDlaSlupa.D0Zaslepka;
                }
                else if (paramsXML["RodzajDaszka"].ToLower() == DaszekDlaSlupa.D1Kula.ToString().ToLower())
                {
                    this.Daszek = DaszekDlaSlupa.D1Kula;
                }
                else if (paramsXML["RodzajDaszka"].ToLower() == DaszekDlaSlupa.D2Koperta.ToString().ToLower())
                {
                    this.Daszek = DaszekDlaSlupa.D2Koperta;
                }
                else if (paramsXML["RodzajDaszka"].ToLower() == DaszekDlaSlupa.LED.ToString().ToLower())
                {
                    this.Daszek = DaszekDlaSlupa.LED;
                }
                else if (paramsXML["RodzajDaszka"].ToLower() == DaszekDlaSlupa.D6Zaslepka.ToString().ToLower())
                {
                    this.Daszek = DaszekDlaSlupa.D6Zaslepka;
                }
                else if (paramsXML["RodzajDaszka"].ToLower() == DaszekDlaSlupa.ALUZaslepka.ToString().ToLower())
                {
                    this.Daszek = DaszekDlaSlupa.ALUZaslepka;
                }
            }

            if (paramsXML.ContainsKey("TypMontazu"))
            {
                if (paramsXML["TypMontazu"].ToLower() == "wkopany")
                {
                    this.TypMontazuSlupa = TypMontazuSlupa.wkopany;
                }
                else if (paramsXML["TypMontazu"].ToLower() == "stopa100")
                {
                    this.TypMontazuSlupa = TypMontazuSlupa.stopa100;
                }
                else if (paramsXML["TypMontazu"].ToLower() == "stopa250")
                {
                    this.TypMontazuSlupa = TypMontazuSlupa.stopa250;
                }
                else if (paramsXML["TypMontazu"].ToLower() == "stopajaspis")
                {
                    this.TypMontazuSlupa = TypMontazuSlupa.stopaJaspis;
                }
            }

            // nameof yields the key TypSlupka. Each option accepts two spellings, for example
            // posredni or posrednia.
            if (paramsXML.ContainsKey(nameof(TypSlupka)))
            {
                if (paramsXML[nameof(TypSlupka)].ToLower() == "posredni" ||
                    paramsXML[nameof(TypSlupka)].ToLower() == "posrednia")
                {
                    this.TypSlupka = TypSlupka.Posredni;
                }
                else if (paramsXML[nameof(TypSlupka)].ToLower() == "startowylewy" ||
                    paramsXML[nameof(TypSlupka)].ToLower() == "startowalewa")
                {
                    this.TypSlupka = TypSlupka.StartowyLewy;
                }
                else if (paramsXML[nameof(TypSlupka)].ToLower() == "startowyprawy" ||
                    paramsXML[nameof(TypSlupka)].ToLower() == "startowaprawa")
                {
                    this.TypSlupka = TypSlupka.StartowyPrawy;
                }
            }

            if (paramsXML.ContainsKey("Domofon"))
            {
                if (paramsXML["Domofon"].ToLower() == CenterBoxDomofon.brak.ToString().ToLower())
                {
                    this.DomofonCenterBox = CenterBoxDomofon.brak;
                }
                else if (paramsXML["Domofon"].ToLower() == CenterBoxDomofon.FAM_P.ToString().ToLower())
                {
                    this.DomofonCenterBox = CenterBoxDomofon.FAM_P;
                }
                else if (paramsXML["Domofon"].ToLower() == CenterBoxDomofon.FAM_PV.ToString().ToLower())
                {
                    this.DomofonCenterBox = CenterBoxDomofon.FAM_PV;
                }
                else if (paramsXML["Domofon"].ToLower() == CenterBoxDomofon.FAM_PV_HK.ToString().ToLower())
                {
                    this.DomofonCenterBox = CenterBoxDomofon.FAM_PV_HK;
                }
            }

            if (paramsXML.ContainsKey("WysokoscKompletnegoCenterBox"))
            {
                this.WysokoscCalegoCenterBox = Utils.ConvertStringToDouble(paramsXML["WysokoscKompletnegoCenterBox"]);
            }


            if (paramsXML.ContainsKey("Przetloczenie"))
            {
                // Any value other than false, in any letter case, counts as true, an empty element
                // included. The same rule applies to czySasiadPrzeslem and SlupZSasiedniejStrony.
                this.CzyPrzetloczony = paramsXML["Przetloczenie"].ToLower() != "false" ? true : false;
            }

            if (paramsXML.ContainsKey("wysElementuSasiedniegoDoGruntu"))
            {
                this.wysElementuSasiedniegoDoGruntu = Utils.ConvertStringToDouble(paramsXML["wysElementuSasiedniegoDoGruntu"]);
            }

            if (paramsXML.ContainsKey("czySasiadPrzeslem"))
            {
                this.czySasiadPrzeslem = paramsXML["czySasiadPrzeslem"].ToLower() != "false" ? true : false;
            }

            // wysPrzeslaSasiedniego is read only when czySasiadPrzeslem came out true, so
            // czySasiadPrzeslem has to be decoded first. Otherwise it keeps its previous value.
            if (this.czySasiadPrzeslem && paramsXML.ContainsKey("wysPrzeslaSasiedniego"))
            {
                this.wysPrzeslaSasiedniego = Utils.ConvertStringToDouble(paramsXML["wysPrzeslaSasiedniego"]);
            }

            if (paramsXML.ContainsKey("SlupZSasiedniejStrony"))
            {
                this.SlupZSasiedniejStrony = paramsXML["SlupZSasiedniejStrony"].ToLower() != "false" ? true : false;
            }

            if (paramsXML.ContainsKey("KierunekZadaszenia"))
            {
                this.kierunekZadaszenia = paramsXML["KierunekZadaszenia"];
            }
        }
    }




}
