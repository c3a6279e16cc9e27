/*
 * Builds the drawing of a Malachit 60 sliding gate as one ElementKonstrukcji: frame profiles,
 * diagonal brace, vertical channels, horizontal bars, an optional lock box, catcher and mailbox.
 * The constructor decodes the XML parameters, runs LiczParametry to derive every size and count,
 * and then stores the bar counts. GetElementKonstrukcji reads those fields, most of them inherited
 * from Malachit60Main, and adds parts in drawing coordinates. Y grows downward, so the gate's
 * bottom edge is PktStartBrama.Y + H and upward offsets are subtracted. wspKier (+1 or -1)
 * multiplies every horizontal offset and signed length, which mirrors the whole drawing for the
 * other opening direction.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Malachit60
{
    /// <summary>
    /// The constructor must finish before GetElementKonstrukcji is called, because drawing reads
    /// the values that LiczParametry and the bar count leave in fields.
    /// </summary>
    public class BramaPrzesuwna : Malachit60Main
    {
        /// <summary>
        /// Replaced by a new element on each GetElementKonstrukcji call, so repeated calls do not
        /// add parts to an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Top rail length: the opening width So plus one frame depth plus the 200 tail Lz, so the
        /// rail runs past the end post; e.g. So 3000 and DRamy 60 give 3260.
        /// </summary>
        private int LGornyProfilRamy = 0;
        /// <summary>
        /// Stays 0 unless L exceeds 3500; then four narrow fields are used, and their half-field
        /// posts and skirts are drawn in GetElementKonstrukcji.
        /// </summary>
        private int ilPolMalych = 0;
        private double szerPolaMalego = 0;
        /// <summary>
        /// Index of the horizontal bar where the lock box sits, from 2 to 6 by gate height; it
        /// keeps 1 when no lock is chosen.
        /// </summary>
        private int ProfilZamek = 1;
        private bool BramaZKlamka = false;
        /// <summary>
        /// Direction sign: +1 for opening direction P and -1 otherwise.
        /// </summary>
        private int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            // Decoding comes first, so LiczParametry and the bar count work on the decoded sizes
            // and options.
            DekodujParametryXML(xml);
            LiczParametry();
            // Item1 is the standard bar count and Item2 the non-standard one;
            // GetElementKonstrukcji records the second only when the first is 0.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;

        }

        private void LiczParametry()
        {
            // Channel width, bar height and gap between bars; the bar loop advances by rozstaw +
            // szerProfilWyp, which is 100 per bar.
            szerCeownik = 35;

            szerProfilWyp = 60;

            rozstaw = 40;

            szerDolnyProfilWypelnienia = szerProfilWyp;

            CzyFalbana = false; 

            if(zamek != RodzajZamka.brak)
            {
                // Picks the bar index for the lock from H, e.g. H 850 gives 2, H 1000 gives 4, and
                // any H from 1210 up gives 6.
                if (H <= 850)
                    ProfilZamek = 2;
                else if (H < 970)
                    ProfilZamek = 3;
                else if (H < 1090)
                    ProfilZamek = 4;
                else if (H < 1210)
                    ProfilZamek = 5;
                else if (H >= 1210)
                    ProfilZamek = 6;
            }

            // Computed before So and PktStartBrama, because both helpers take it as an argument.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            // So, the drawn opening width, feeds the counterweight length, the top rail, the field
            // widths and the X of the end post.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            
            Hn = 80;
            
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            // Ld is the total length minus one frame depth.
            Ld = Ln - DRamy;
            
            Hd = 80;
            
            // Height of the front profile, which stands on top of the 80-high bearing beam Hn.
            Hc = H - Hn;

            // Clear height between the bottom and top rails, e.g. H 1500 with DRamy 60 gives 1500
            // - 80 - 80 - 60 = 1280; with a skirt, HDolZFalbana (100 + 2 * DRamy) replaces Hd.
            Hko = H - Hn - Hd - DRamy;

            if(CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }
            
            Lz = 200;
            
            LGornyProfilRamy = (int)So + DRamy + Lz;
            
            // The guide post is 100 taller than the gate; its section and width Lp grow from 80 to
            // 140 when a drive is fitted.
            Hp = H + 100;

            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }

            // Only direction P gives +1; every other value mirrors the drawing with -1.
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }

            // Angle of the diagonal brace from its rise H - DRamy and run Lprzeciwwaga; the rise
            // is a double, so the division is not integral. E.g. rise 1440 over 1440 gives
            // atan(1), 45 degrees.
            double bokTrojkataPrzeciwwaga = H - DRamy;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // One field spans So; from L 3000 a middle post splits it, e.g. So 3200 and DRamy 60
            // give 1570 + 60 + 1570.
            ilePol = 1;
            szerPola = (int)So;
            if (L >= 3000)
            {
                ilePol = 2;
                szerPola = (int)So / 2 - DRamy / 2;
            }
            // Above L 3500, each of the two fields is split again around a post of depth DRamy,
            // e.g. (1570 - 60) / 2 = 755.
            if(L > 3500)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2;
            }
        }

        private (int,int) PoliczProfileWypelnienia()
        {
            // o1 is the gap below the first bar: 5 with a skirt, 35 otherwise; the count itself
            // comes from PoliczMalachit_60_80.
            o1 = CzyFalbana ? 5 : o1 = 35;
            rozstaw = 40;

            return PoliczMalachit_60_80(o1, rozstaw, TypElementu.BramaPrzesuwna);
        }

        /// <summary>
        /// Counts bars over Hko with o1 25 at each end. It keeps the quotient plus one only when
        /// the remainder is exactly 60, that is when 60-high bars and 40 gaps fill the height
        /// exactly (13 bars and 12 gaps make 1260, so Hprofile 1310). Any other remainder returns
        /// 0.
        /// </summary>
        private int PoliczProfileWypelnienia2()
        {
            Hprofile = Hko;
            o1 = CzyFalbana ? 5 : o1 = 25;
            
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));

            dynamic temp = ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp));

            if (temp == 60)
                ilPret += 1;
            else
                ilPret = 0;

            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            
            // A zero standard count with a non-zero non-standard count means the height needs
            // non-standard bars, so that count is reported instead.
            if(ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);

            // Real width is the opening plus the front profile width Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // When validation fails, only the individual-design drawing is added and returned,
            // with the two values above already recorded.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // Bearing beam along the bottom edge over the full length Ln; the signed length draws
            // it left of the start point when wspKier is -1.
            ProfilRamy prof0 = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };


            elemBP.AddToList(prof0);

            // Front profile Lc wide, standing on the beam, with its bottom edge Hn above the gate
            // bottom.
            ProfilRamy prof1 = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };

            elemBP.AddToList(prof1);

            // With a skirt, two rails of depth DRamy enclose a band Hfalbana high above the beam,
            // and a 220-long post closes it at the far end.
            if(CzyFalbana)
            {
                ProfilRamy prof2 = new ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy
                };

                elemBP.AddToList(prof2);

                ProfilRamy prof3 = new ProfilDolny()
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

                elemBP.AddToList(prof3);

                ProfilRamy prof4 = new ProfilRamyPionowy()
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
                    CiecieDolWartosc = DRamy
                };

                elemBP.AddToList(prof4);
            }
            else
            {
                // Without a skirt, a single bottom rail Hd high runs from the front profile to the
                // gate end.
                ProfilRamy prof2 = new ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };

                elemBP.AddToList(prof2);
            }

            // End post at Lc + So from the start, rising Hko from the top of the bottom rail (or
            // skirt) to the top rail.
            ProfilRamy prof5 = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
            };

            elemBP.AddToList(prof5);

            // Top rail hangs DRamy below the gate top and runs LGornyProfilRamy from the front
            // profile.
            ProfilRamy prof6 = new ProfilGorny()
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier ,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };

            elemBP.AddToList(prof6);

            // Diagonal brace from the bottom at the gate end Ln up to the top corner just past the
            // end post at Lc + DRamy + So, drawn at the angle from LiczParametry.
            ProfilRamy prof7 = new ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };

            elemBP.AddToList(prof7);

            // The middle post sits at Lc + szerPola, so both fields get the same width.
            if (ilePol > 1)
            {
                ProfilRamy prof8 = new ProfilRamyPionowyWzmacniajacy()
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                };

                elemBP.AddToList(prof8);
            }

            // X of the first narrow-field post: one narrow width past the front profile, e.g. Lc +
            // 755.
            double XZero = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);

            for (int i = 0;i<ilPolMalych;i++)
            {
                // Dashed channels go only on even i, so four narrow fields give two, at the middle
                // of each main field: with 755 and DRamy 60, at Lc + 755 and Lc + 2385.
                if (i %2 == 0)
                {
                    ProfilRamy prof9 = new CeownikWzmacniajacyPionowy()
                    {
                        XWstaw = XZero,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true
                    };

                    elemBP.AddToList(prof9);
                }

                // With a skirt, every narrow field gets a 100-long post below the bottom rail and
                // a skirt panel filling the narrow width to its left (mirrored when wspKier is
                // -1).
                if (CzyFalbana)
                {
                    ProfilRamy prof10 = new ProfilRamyPionowy()
                    {
                        XWstaw = XZero,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true,
                    };

                    elemBP.AddToList(prof10);

                    Falbana falbana = new Falbana()
                    {
                        XWstaw = XZero - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };

                    elemBP.AddToList(falbana);
                }

                // Steps one post depth plus one narrow width to the next post position.
                XZero += wspKier * (DRamy + szerPolaMalego);

            }

            double WspXKlamka = 0;

            double WspYKlamka = 0;

            // The lock box sits on the first field next to the front profile.
            if (BramaZKlamka)
            {
                WspXKlamka = PktStartBrama.X + wspKier * Lc;
                WspYKlamka = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                // Raises the box to the lock bar, e.g. o1 35 and ProfilZamek 4 give 35 + 3 * 40 +
                // 4 * 60 + 15 = 410 above the bottom of the bars.
                WspYKlamka -= (o1 + (ProfilZamek - 1) * rozstaw + ProfilZamek * szerProfilWyp + 15);

                // Lock box: two 155-long rails 40 high, the upper one's bottom edge 210 above the
                // lower one, closed by a 250-long post on the side away from the front profile.
                ProfilRamy prof11 = new ProfilRamyPoziomy()
                {
                    XWstaw = WspXKlamka,
                    YDolnejKrawedzi = WspYKlamka,
                    DlugoscProfil = 155 * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 40
                };


                elemBP.AddToList(prof11);

                ProfilRamy prof12 = new ProfilRamyPoziomy()
                {
                    XWstaw = WspXKlamka,
                    YDolnejKrawedzi = WspYKlamka - 250 + 40,
                    DlugoscProfil = 155 * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 40
                };

                elemBP.AddToList(prof12);

                ProfilRamy prof13 = new ProfilRamyPionowy()
                {
                    XWstaw = wspKier == 1 ? WspXKlamka + 155 - 40 : WspXKlamka + wspKier * 155,
                    YDolnejKrawedzi = WspYKlamka,
                    DlugoscProfil = 250,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieGoraWartosc = wspKier * 40,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieDolWartosc = 40
                };

                elemBP.AddToList(prof13);

            }

            // Left edge of the first field's front channel; when mirrored, the channel's own width
            // is added so it still touches the front profile.
            double XCeownika = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerCeownik);
               
            for (int i = 0; i < ilePol; i++)
            {
                // In the lock field the front channel is split: one piece from the bar bottom up
                // to the box, a 250 piece on the far side of the box, and one from the box top to
                // the top rail.
                if(BramaZKlamka &&  i == 0)
                {
                    double _wspYKlamka = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                    CeownikWypelnieniaPionowy ceownik2 = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = XCeownika,
                        YDolnejKrawedzi = _wspYKlamka,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = _wspYKlamka - WspYKlamka,
                        DlugoscRzeczywista =  _wspYKlamka - WspYKlamka,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(ceownik2);

                    CeownikWypelnieniaPionowy ceownik3 = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = XCeownika + wspKier * 155,
                        YDolnejKrawedzi = WspYKlamka,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 250,
                        DlugoscRzeczywista = 250,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(ceownik3);

                    CeownikWypelnieniaPionowy ceownik4 = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = XCeownika,
                        YDolnejKrawedzi = WspYKlamka - 250,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = WspYKlamka - (PktWstaw.Y + DRamy) - 250,
                        DlugoscRzeczywista = WspYKlamka - (PktWstaw.Y + DRamy) - 250,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(ceownik4);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceownik1 = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = XCeownika,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(ceownik1);
                }


                // Channel on the other side of the field, so bars span szerPola minus two channel
                // widths.
                CeownikWypelnieniaPionowy ceownik = new CeownikWypelnieniaPionowy()
                {
                    XWstaw = XCeownika + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true
                };

                elemBP.AddToList(ceownik);


                double WspYPrzemieszczanie = 0;

                double szerKszt = 0;

                double wspXOpr = 0;

                double dlRzecz = 0;

                // Bar bottoms: the first sits o1 above the base, each next one 100 higher, since
                // the lower bar and other bars are both 60 high here.
                for(int j = 0; j<ilPret; j++)
                {
                    if(j == 0)
                    {
                        WspYPrzemieszczanie = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                        WspYPrzemieszczanie -= o1;
                    }
                    else if( j == 1)
                    {
                        WspYPrzemieszczanie -= (rozstaw + szerDolnyProfilWypelnienia);
                    }
                    else
                    {
                        WspYPrzemieszczanie -= (rozstaw + szerProfilWyp);
                    }
                    
                    if(BramaZKlamka && i == 0)
                    {
                        // The lock bar and the one above it stop at the lock box, so they are 155
                        // shorter, start past the box, and add the insertion allowance once
                        // instead of twice.
                        if( j == ProfilZamek || j == ProfilZamek + 1)
                        {
                            szerKszt = szerPola - 2 * szerCeownik - 155;

                            dlRzecz = szerKszt + wsuniecieProfliWyp;

                            wspXOpr = wspKier == 1 ? XCeownika + szerCeownik + 155 : XCeownika - 155;
                        }
                        else
                        {
                            szerKszt = szerPola - 2 * szerCeownik;

                            dlRzecz = szerKszt + 2 * wsuniecieProfliWyp;

                            wspXOpr = wspKier == 1 ? XCeownika + szerCeownik : XCeownika;
                        }
                    }
                    else
                    {
                        szerKszt = szerPola - 2 * szerCeownik;

                        dlRzecz = szerKszt + 2 * wsuniecieProfliWyp;

                        wspXOpr = wspKier == 1 ? XCeownika + szerCeownik : XCeownika;
                    }

                    // With a channel colour that differs from the product colour, all bars are
                    // grey when the bar count equals IloscCeownikow; otherwise a band below the
                    // top bar is grey, e.g. 12 bars and 3 channels colour j 8, 9 and 10.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        KsztaltownikPoziomy ksztalt = new KsztaltownikPoziomy()
                        {
                            XWstaw = wspXOpr,
                            YDolnejKrawedzi = WspYPrzemieszczanie,
                            DlugoscKszt = wspKier * szerKszt,
                            DlugoscRzeczywista = dlRzecz,
                            Przekroj = "100x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = j == 0 ? szerDolnyProfilWypelnienia : szerProfilWyp,
                            Kolor = Brushes.DarkGray
                        };

                        elemBP.AddToList(ksztalt);
                    }
                    else if(KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > (ilPret - 2 - IloscCeownikow) && j < ilPret - 1)
                    {
                        KsztaltownikPoziomy ksztalt = new KsztaltownikPoziomy()
                        {
                            XWstaw = wspXOpr,
                            YDolnejKrawedzi = WspYPrzemieszczanie,
                            DlugoscKszt = wspKier * szerKszt,
                            DlugoscRzeczywista = dlRzecz,
                            Przekroj = "100x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = j == 0 ? szerDolnyProfilWypelnienia : szerProfilWyp,
                            Kolor = Brushes.DarkGray
                        };

                        elemBP.AddToList(ksztalt);
                    }
                    else
                    {
                        KsztaltownikPoziomy ksztalt = new KsztaltownikPoziomy()
                        {
                            XWstaw = wspXOpr,
                            YDolnejKrawedzi = WspYPrzemieszczanie,
                            DlugoscKszt = wspKier * szerKszt,
                            DlugoscRzeczywista = dlRzecz,
                            Przekroj = "100x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = j == 0 ? szerDolnyProfilWypelnienia : szerProfilWyp,
                        };

                        elemBP.AddToList(ksztalt);
                    }
                }

                // Skips the field and the middle post to reach the next field's front channel.
                XCeownika += wspKier * (szerPola + DRamy);
            }


            // The lock symbol is placed 145 above the lower box rail's bottom edge (250 - 105), on
            // the right for the mirrored gate.
            if (BramaZKlamka)
            {
                Konstrukcje.PozostaleKonstrukcja.Zamek zamekBramy = new Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = wspKier ==1 ? false : true,
                    pktWstawienia = new Point(WspXKlamka, WspYKlamka - 250 + 105),
                    ZamekBramyPrzesuwnej = true
                };

                elemBP.AddToList(zamekBramy);

            }

            // The catcher needs both a front run-on and a lock, since it is placed at the
            // lock height WspYKlamka - 145.
            if(NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chwytak = new ChwytakBramyPS()
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, 
                    WspYKlamka - 250 + 105),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };

                elemBP.AddToList(chwytak);
            }

            if ((SkrzynkaPocztowa != SkrzynkaListy.brak))
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double TempHko = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                double wspYSkrzynka;
                // Gates up to 1600 high put the mailbox right under the top rail; taller ones put
                // its bottom above the ninth bar, e.g. o1 35 gives 35 + 320 + 540 = 895 above the
                // bars' base.
                if (H <= 1600)
                {
                    wspYSkrzynka = PktWstaw.Y + DRamy;
                }
                else
                    wspYSkrzynka = TempHko - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;

                // The X comes from the helper, which takes a start one frame depth in from the
                // front, the box width and the opening width So.
                double wspXSkrzynka = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(wspXSkrzynka, wspYSkrzynka);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }


            // Returns the element with every part added above.
            return elemBP; 
        }




    }
}
