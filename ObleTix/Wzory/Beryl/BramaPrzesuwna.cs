/*
 * Builds a sliding-gate drawing from decoded XML parameters. The constructor decodes the input and
 * then runs LiczParametry, which fills the shared dimension fields: drawing width, counterweight,
 * start point, heights, guide post, direction factor, bracing angle and field split.
 * GetElementKonstrukcji reads only those fields. It validates, then adds the frame, reinforcing
 * uprights, louver fields with their channels, sub-field stiffeners, an optional valance, the lock
 * frame, lock, catcher and mailbox to one ElementKonstrukcji. Every X offset is multiplied by
 * wspKier, so one code path draws both opening directions. y1PCzworkaRamy is set while the first
 * field is drawn and is read afterwards by the lock frame, lock and catcher.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using Rama = ObleTix.Konstrukcje.Rama;
using Wypelnienie = ObleTix.Konstrukcje.Wypelnienie;
using PozostaleKonstrukcja = ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.Beryl
{
    class BramaPrzesuwna : BerylMain
    {
        /// <summary>
        /// Replaced with a new instance at the start of each GetElementKonstrukcji call, so
        /// repeated calls never accumulate primitives from earlier calls.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Top rail length: final drawing width So plus one frame depth plus the Lz allowance of
        /// 200, so So 4000 with DRamy 60 gives 4260.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// Number of half-width sub-fields, always twice ilePol in every branch of LiczParametry;
        /// only even indices get a stiffener.
        /// </summary>
        int ilPolMalych;
        /// <summary>
        /// Sub-field width: a field minus one stiffener depth, halved in double so an odd remainder
        /// keeps its half unit.
        /// </summary>
        double szerPolaMalego;
        /// <summary>
        /// When set, the first field is split around the lock frame and the lock is drawn.
        /// </summary>
        bool BramaZKlamka;
        /// <summary>
        /// Set only in the three-field case when the width left for fields leaves remainder 2 after
        /// division by 3; the first and last fields then each get one extra unit.
        /// </summary>
        bool SkrajnePolaWieksze;
        /// <summary>
        /// 1 for opening direction P and -1 otherwise; signed lengths and X offsets are multiplied
        /// by it so the mirrored gate uses the same formulas.
        /// </summary>
        int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            // Decoding must come first because LiczParametry reads L, H, Lc, DRamy and the option
            // fields it sets.
            DekodujParametryXML(xml);
            LiczParametry();
        }

        /// <summary>
        /// Steps run in dependency order: So is final before the counterweight length and top rail
        /// length use it, Ln before Ld, and Lprzeciwwaga before the bracing angle.
        /// </summary>
        void LiczParametry()
        {
            szerCeownik = 35;
            odsunYGora = 10;
            przeswitGorny = 5;
            // So holds the nominal width L until it is recomputed from L, Lc, the handle flag and
            // the run-on type after the section is chosen.
            So = L;
            // The valance is switched off before the heights are derived, so Hko comes from the
            // plain bottom profile height Hd.
            CzyFalbana = false;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome(); //Nei będziemy uzywali opcji z rury
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            // The counterweight length is taken from the drawing width truncated to an integer,
            // together with the pattern.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
            // Ld is the total length less one frame depth.
            Ld = Ln - DRamy;
            Hd = 80;
            Hc = H - Hn;
            // Clear height between the bottom zone and the top frame: with H 1500, Hn 80, Hd 80
            // and DRamy 60, Hko is 1280.
            Hko = H - Hn - Hd - DRamy;
            // With a valance, the bottom zone becomes the valance height plus two frame depths
            // (100 + 2 * 60 = 220), and that value replaces Hd in Hko.
            if (CzyFalbana != false)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }
            // Louver panels and channel uprights span the full clear height.
            HZaluzja = Hko;
            Lz = 200;
            LGornyProfilRamy = (int)So + DRamy + Lz;

            // The guide post is 100 taller than the gate.
            Hp = H + 100;
            // A drive selects the 140x140 guide post and 80x80 is used otherwise; Lp keeps the
            // matching side length as a number.
            if (NapedBramy == RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            }

            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }
            double a = H - DRamy;
            double b = Lprzeciwwaga;
            // Bracing angle is the rise H - DRamy over the counterweight length; H 1500, DRamy 60
            // and Lprzeciwwaga 1440 give atan(1), 45 degrees. With a zero length, double division
            // gives infinity and the angle becomes 90 degrees.
            KatNaciagRadiany = Math.Atan(a / b);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // Default is one field spanning the whole drawing width, split by its stiffener into
            // two sub-fields.
            ilePol = 1;
            szerPola = (int)So;
            ilPolMalych = 2;
            szerPolaMalego = (szerPola - DRamy) / 2d;
            // From L 5000 upward there are three fields sharing the width left after two
            // reinforcing uprights, with integer division: So 5501 and DRamy 60 give 5381 / 3 =
            // 1793, remainder 2, so the outer fields get 1794.
            if (L >= 5000)
            {
                ilePol = 3;
                szerPola = (int)(So - 2 * DRamy) / 3;
                if ((So - 2 * DRamy) % 3 == 2)
                    SkrajnePolaWieksze = true;
                ilPolMalych = 6;
                szerPolaMalego = (szerPola - DRamy) / 2d;
            }
            else if (L >= 3000)
            {
                // From L 3000 to 4999 there are two fields, each half the width less half a frame
                // depth with integer halves: So 3600 and DRamy 60 give 1800 - 30 = 1770.
                ilePol = 2;
                szerPola = (int)So / 2 - DRamy / 2;
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2d;
            }
        }

        /// <summary>
        /// Positions are measured from PktStartBrama with Y growing downwards; the top rail sits at
        /// Y + DRamy and the carrier's lower edge at Y + H.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // The real width So + Lc is stored before validation, so the fallback result carries
            // it too.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));
            // On failed validation the element holds only the individual-design placeholder and no
            // geometry.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // The bottom carrier spans the total length Ln along the foot of the gate.
            Rama.ProfilRamy r1 = new Rama.ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",//Ln * Profile
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };
            elemBP.AddToList(r1);

            // The front upright is Lc wide and rises Hc from the top of the carrier.
            Rama.ProfilRamy r2 = new Rama.ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",//Hc * Profile
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(r2);

            // With a valance, two bottom rails with opposite right-end cuts enclose the valance
            // strip, and a 220-long upright closes the far end; without one, a single bottom
            // profile of height Hd is used.
            if (CzyFalbana)
            {
                Rama.ProfilRamyPoziomy r3 = new Rama.ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",//(Ln - Lc) * Profile
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(r3);
                Rama.ProfilRamyPoziomy r31 = new Rama.ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(r31);
                // For wspKier 1 this upright sits at X + Ln - Lc, otherwise at X - Ln.
                Rama.ProfilRamyPionowy rp11 = new Rama.ProfilRamyPionowy()//rysowany dla ramy po lewej
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieDolWartosc = DRamy,
                };
                elemBP.AddToList(rp11);
            }
            else
            {
                Rama.ProfilRamy r3 = new Rama.ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",//(Ln - Lc) * Profile
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(r3);
            }


            Rama.ProfilRamy r4, r5, r6, r7;

            // The end upright stands at Lc + So from the start and rises Hko from the top of the
            // bottom zone.
            r4 = new Rama.ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",//Hko * Profile
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            elemBP.AddToList(r4);

            // The top rail starts at the front upright and, being So + DRamy + Lz long, extends Lz
            // beyond the outer face of the end upright.
            r5 = new Rama.ProfilGorny()
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy,
            };
            elemBP.AddToList(r5);

            // The diagonal brace runs from the far end of the carrier at X + Ln to the top rail
            // just outside the end upright, at the angle from LiczParametry.
            r6 = new Rama.ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",//(Hko - DRamy)x(H - DRamy)
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(r6);
            // Three fields need two reinforcing uprights. With szerPola 1793, DRamy 60 and wsp 1,
            // they sit at Lc + 1794 and Lc + 3647, which leaves the middle field at exactly 1793.
            if (ilePol > 2)
            {
                double wsp = 0;
                if (SkrajnePolaWieksze)
                    wsp = 1;

                r7 = new Rama.ProfilRamyPionowyWzmacniajacy()//rodzaj profilu taki jak przy dolnej belce
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola + wsp) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
                };
                elemBP.AddToList(r7);
                ElementKonstrukcji r8 = new Rama.ProfilRamyPionowyWzmacniajacy()//rodzaj profilu taki jak przy dolnej belce
                {
                    XWstaw = PktStartBrama.X + (Lc + ((szerPola + wsp / 2) * 2 + DRamy)) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
                };
                elemBP.AddToList(r8);
            }
            else if (ilePol > 1)
            {
                // Two fields need one reinforcing upright, placed right after the first field
                // width.
                ElementKonstrukcji r72 = new Rama.ProfilRamyPionowyWzmacniajacy()//rodzaj profilu taki jak przy dolnej belce
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
                };
                elemBP.AddToList(r72);
            }

            // This is the running X of the current field's first channel. When mirrored, it starts
            // one channel width further out because channel widths are passed unsigned.
            double xObecny = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerCeownik);
            // Height of the lock frame, used for its upright lengths and as the gap between its
            // two rails.
            double yCzworkaRamy = 290;
            ZaluzjaBeryl zaluzja = null;
            double xcPCzworkaRamy = 0;
            double y1PCzworkaRamy = 0;
            // Each field gets a louver panel and two side channels; f adds the extra unit to the
            // outer fields when SkrajnePolaWieksze is set.
            for (int i = 0; i < ilePol; i++)
            {
                int f = 0;
                if (SkrajnePolaWieksze)
                    if (i == 0 || i == ilePol - 1)
                        f = 1;
                // The louver width is the field width less both channels, signed by direction; the
                // last argument marks only the first field, and only when a handle is drawn.
                zaluzja = new ZaluzjaBeryl(wspKier == 1 ? xObecny + szerCeownik : xObecny, PktWstaw.Y + odsunYGora + DRamy - przeswitGorny, wspKier * (szerPola + f - 2 * szerCeownik), HZaluzja, odsunYGora, TypElementu.BramaPrzesuwna, CzyFalbana, i == 0 && BramaZKlamka);
                elemBP.AddToList(zaluzja);
                // The lock frame's rail line y1PCzworkaRamy is derived once, from the first
                // louver's segment data.
                if (BramaZKlamka && i == 0)
                {
                    if (!CzyFalbana)
                    {
                        y1PCzworkaRamy = PktStartBrama.Y + yCzworkaRamy + DRamy + odsunYGora + zaluzja.wysSegmentZaluzji + zaluzja.ileBlachNizejRamka * zaluzja.wysSegmentZaluzjiWidoczny;
                        if (zaluzja.iloscSegmentow <= 3)
                            y1PCzworkaRamy -= 30;
                    }
                    else
                    {
                        // With a valance, two and three segments use fixed offsets of 0 and 50
                        // past yCzworkaRamy + DRamy; more segments use the segment formula.
                        if (zaluzja.iloscSegmentow == 2)
                            y1PCzworkaRamy = PktStartBrama.Y + yCzworkaRamy + DRamy;
                        else if (zaluzja.iloscSegmentow == 3)
                            y1PCzworkaRamy = PktStartBrama.Y + yCzworkaRamy + DRamy + 50;
                        else
                            y1PCzworkaRamy = PktStartBrama.Y + yCzworkaRamy + DRamy + odsunYGora + zaluzja.wysSegmentZaluzji + zaluzja.ileBlachNizejRamka * zaluzja.wysSegmentZaluzjiWidoczny;
                    }
                }

                if (!BramaZKlamka || i != 0)
                {
                    //a belka wstawiona w wysokości standardowej żaluzji, reszta belek kończy się w wysokości żaluzji
                    Wypelnienie.CeownikWypelnieniaPionowy belka = new Wypelnienie.CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xObecny,
                        YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = HZaluzja,
                        DlugoscRzeczywista = HZaluzja,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(belka);
                }
                else //i== 0
                {
                    // In the handle field, the first channel is split into three parts: from the
                    // bottom zone to y1PCzworkaRamy, a 290-long piece beside the lock frame, and
                    // from the frame's far rail line up to PktWstaw.Y + DRamy.
                    double yStop = CzyFalbana == false ? (PktStartBrama.Y + H - Hn - Hd) : (PktStartBrama.Y + H - Hn - HDolZFalbana);
                    Wypelnienie.CeownikWypelnieniaPionowy belka = new Wypelnienie.CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xObecny,
                        YDolnejKrawedzi = yStop,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yStop - y1PCzworkaRamy,
                        DlugoscRzeczywista = yStop - y1PCzworkaRamy,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(belka);
                    Wypelnienie.CeownikWypelnieniaPionowy belkaZamka = new Wypelnienie.CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xObecny + wspKier * 155,//+155 w przypadku rozmiaru pola na żaluzje 35 mm
                        YDolnejKrawedzi = y1PCzworkaRamy,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yCzworkaRamy,
                        DlugoscRzeczywista = yCzworkaRamy,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(belkaZamka);
                    Wypelnienie.CeownikWypelnieniaPionowy belka3 = new Wypelnienie.CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xObecny,
                        YDolnejKrawedzi = y1PCzworkaRamy - yCzworkaRamy,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = y1PCzworkaRamy - (PktWstaw.Y + DRamy) - yCzworkaRamy,
                        DlugoscRzeczywista = y1PCzworkaRamy - (PktWstaw.Y + DRamy) - yCzworkaRamy,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(belka3);
                }

                // The second channel sits against the far side of the field, one channel width in
                // from its edge.
                Wypelnienie.CeownikWypelnieniaPionowy belka2 = new Wypelnienie.CeownikWypelnieniaPionowy()
                {
                    XWstaw = xObecny + wspKier * (szerPola + f - szerCeownik),
                    YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = HZaluzja,
                    DlugoscRzeczywista = HZaluzja,
                    RysowacWypelnienie = true,
                };
                elemBP.AddToList(belka2);

                // Each step covers the field width, the outer-field extra and one reinforcing
                // upright: 1770 + 0 + 60 = 1830.
                xObecny += wspKier * (szerPola + f + DRamy);//przejscie na nowe pole
            }

            double xObecnyProfMalych = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);//minusy wynikaja z tego, że wszystkie rysowane profile trzeba
                                                                                         //cofnąc o wspKier w stosunku do podanej wartości
            for (int i = 0; i < ilPolMalych; i++)
            {
                // Positions alternate between field middles (even i) and reinforcing uprights (odd
                // i), so only even i gets a 60x20 stiffener, one per field.
                if (i % 2 == 0)
                {
                    Rama.ProfilRamyPionowy rg = new Rama.CeownikWzmacniajacyPionowyBezWypelnienia()//rodzaj profilu taki jak przy dolnej belce
                    {
                        XWstaw = xObecnyProfMalych,
                        YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = HZaluzja
                    };
                    elemBP.AddToList(rg);
                }

                // With a valance, every position, odd ones included, gets a 100-long post and a
                // valance strip filling the sub-field before it.
                if (CzyFalbana)
                {
                    Rama.ProfilRamyPionowy r9k1 = new Rama.ProfilRamyPionowy()
                    {
                        XWstaw = xObecnyProfMalych,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(r9k1);

                    Wypelnienie.Falbana f = new Wypelnienie.Falbana()
                    {
                        XWstaw = xObecnyProfMalych - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1 ? true : false
                    };
                    elemBP.AddToList(f);
                }

                // Each step is one sub-field plus one profile depth.
                xObecnyProfMalych += wspKier * (DRamy + szerPolaMalego);
            }

            // The lock frame is built from 60x40 profiles beside the front upright: rails at
            // y1PCzworkaRamy and 290 less the 40 profile thickness from it, and an upright 155
            // along; the split channel closes the other side.
            if (BramaZKlamka)
            {
                xcPCzworkaRamy = PktStartBrama.X + wspKier * Lc;
                Rama.ProfilRamyPoziomy r9k = new Rama.ProfilRamyPoziomy()//górny profil czworki ramy wokol zamka
                {
                    XWstaw = xcPCzworkaRamy,
                    YDolnejKrawedzi = y1PCzworkaRamy,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(r9k);
                Rama.ProfilRamyPoziomy r9k1 = new Rama.ProfilRamyPoziomy()//dolny profil czworki ramy wokol zamka
                {
                    XWstaw = xcPCzworkaRamy,
                    YDolnejKrawedzi = y1PCzworkaRamy - yCzworkaRamy + 40,//40 to grubość profilu
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(r9k1);
                // For wspKier 1 the upright is pulled 40 back from the 155 end so its width stays
                // inside the frame; when mirrored it starts at the end point.
                Rama.ProfilRamyPionowy r9k111 = new Rama.ProfilRamyPionowy()//prawy profil czworki ramy wokol zamka (lub profil zaczepu)
                {
                    XWstaw = wspKier == 1 ? xcPCzworkaRamy + 155 - 40 : xcPCzworkaRamy + wspKier * 155,//kierunek musu sie zgadzać zeekstrakcjonowanymi argumentami dla zamka
                    YDolnejKrawedzi = y1PCzworkaRamy,
                    DlugoscProfil = yCzworkaRamy,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieGoraWartosc = wspKier * 40,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieDolWartosc = 40
                };
                elemBP.AddToList(r9k111);
            }

            if (BramaZKlamka)
            {
                // The lock is placed 120 past the frame's far rail line and is marked as on the
                // right when mirrored.
                PozostaleKonstrukcja.Zamek r10 = new PozostaleKonstrukcja.Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new System.Windows.Point(xcPCzworkaRamy, y1PCzworkaRamy - yCzworkaRamy + 120),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(r10);
            }

            // The catcher is drawn for a front run-on when there is a lock; with no
            // handle it reads the Y left at zero.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // The catcher is 20 wide; for direction P it sits 20 before the start X and
                // otherwise at it, 105 past the frame's far rail line.
                PozostaleKonstrukcja.ChwytakBramyPS r11 = new ChwytakBramyPS()
                {
                    pktWstawienia = new System.Windows.Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P == true ? PktStartBrama.X - 20 : PktStartBrama.X, y1PCzworkaRamy - yCzworkaRamy + 105),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };
                elemBP.AddToList(r11);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // zaluzja still holds the last field's panel, since the loop runs at least once
                // because ilePol is at least 1.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // Counts back 8 segments with a valance or 9 without from the louver's insertion
                // Y, then subtracts the box height.
                double yG = zaluzja.pktWstawienia.Y + (zaluzja.iloscSegmentow - (CzyFalbana == true ? 8 : 9)) * zaluzja.wysSegmentObliczony - skrzynka.GetWysokoscSkrzynki;//wynika to ze wyskości zaluzji
                double yProfilGorny = PktWstaw.Y + odsunYGora + DRamy; //suwak przysłania żaluzje
                // Above H 1500 the larger Y of the louver-derived level and the top rail edge is
                // used; lower gates always use the top rail edge.
                double ySkrzynki = H > 1500 ? Math.Max(yG, yProfilGorny) : yProfilGorny;
                // X is derived from the start offset by one frame depth, the box width and So, for
                // a horizontal pattern.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new System.Windows.Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }
            return elemBP;
        }
    }
}
