/*
 * Builds the drawing of a SzmaragdMain design with vertical bars and one ornamental group. The
 * constructor reads the XML parameters and then derives the sizes in a fixed order: LiczParametry
 * sets widths and heights, PoliczPrety spreads the bars over the clear width So, and
 * PoliczElementOzdobny decides how many single bars come before the four-bar ornamental group.
 * GetElementKonstrukcji then uses these shared fields to add primitives to one ElementKonstrukcji:
 * uprights and their end caps, crossbars, optional channels, hinges and anchors, the bars, the
 * lock with its catch, and an optional mailbox. Left and right placements are mirrored according
 * to kierunekOtwierania.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.Szmaragd
{
    /// <summary>
    /// The fields set by the constructor are read again by GetElementKonstrukcji, so that method
    /// depends on the constructor having run all four steps.
    /// </summary>
    class Furtka : SzmaragdMain
    {
        /// <summary>
        /// Created anew on every GetElementKonstrukcji call and passed by ref to SprawdzPoprawnosc,
        /// so each call returns its own independent element.
        /// </summary>
        ElementKonstrukcji elemFurtka;

        /// <summary>
        /// The call order matters: PoliczPrety needs szerProfilWyp, So and ileOzdobnych from
        /// LiczParametry, and PoliczElementOzdobny needs ilPret from PoliczPrety.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczElementOzdobny();
        }

        /// <summary>
        /// The axis distance from the handle is 100 + 15/2 = 107.5 for a LAKQ lock and 90 + 7.5 =
        /// 97.5 otherwise, because szerProfilWyp was already set to 15.
        /// </summary>
        private void PoliczPrety()
        {
            double a = 0;
            if (zamek == RodzajZamka.LAKQ)
                a = 100 + szerProfilWyp / 2;
            else
                a = 90 + szerProfilWyp / 2;
            // The spacing limits are given in millimetres: the first bar axis must fall within
            // 42.5 to 114.2, and the spacing stays within 108.2 to 114.2 around a nominal 112.2.
            RozmieszczeniePretow pk = new RozmieszczeniePretow()
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = szerProfilWyp,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 3,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = ileOzdobnych,
                odlegloscDoOsiPretaOdKlamki = a,
                typElementu = RozmieszczeniePretow.TypElementu.furtka
            };

            pk.Policz();
            // These outputs overwrite the nominal rozstaw of 112.2 set in LiczParametry, so later
            // drawing uses the spacing the calculator actually picked.
            ilPret = pk.iloscPretow;
            rozstaw = pk.rozstaw;

            // o1 and o1bis measure from opposite ends, and GetElementKonstrukcji chooses between
            // them according to which side the hinges are on.
            o1 = pk.odlegloscDoOsiPierszegoPreta;
            o1bis = pk.odlegloscDoOsiOstatniegoPreta;
        }

        private void LiczParametry()
        {
            szerProfilWyp = 15;
            DRamy = 40;

            ProfilPoprzeczki = "40x40x2.0";
            ProfilWypelnienia = "15x15";
            PrzekrojKonstrukcji = "40x40x2.0";
            rozstaw = 112.2;
            wysPG = 150;

            wysPG2 = 235;

            // The bottom crossbar sits 100 above the bottom edge plus the frame depth, so it is
            // 140 for DRamy = 40.
            wysPD = 100 + DRamy;

            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            // Both gaps must be known before So is computed, so the hinge type has to be decided
            // first.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            // So is the clear width between the two uprights; for example, L = 1000, DZawias = 50
            // and DZamek = 30 give So = 1000 − (50 + 30 + 80) = 790.
            So = L - (DZawias + DZamek + 2 * DRamy);

            // With listwyCeownikowe the clear width shrinks by a further 20.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            // H1 is the upright height below the arch; the uprights are drawn up from the bottom
            // edge, so an arch shortens them by wysLuku.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            // Hk is the lock height, 1030, reduced by the same amount H1 falls short of 1290; for
            // example, H1 = 1200 gives Hk = 1030 − 90 = 940.
            if (H1 < 1290)
                Hk = 1030 - (1290 - H1);
            else
                Hk = 1030;

            LiczPolozenieElementuOzdobnego();

            ileOzdobnych = 1;
        }

        /// <summary>
        /// Integer division splits the bars left over outside the four-bar group into two sides;
        /// for example, ilPret = 9 gives (9 − 4) / 2 = 2, and since 2·2 ≠ 5, L_UL and P_PO raise it
        /// to 3 so the odd bar goes before the group.
        /// </summary>
        private void PoliczElementOzdobny()
        {
            if (ileOzdobnych == 1)
            {
                // ilePretowZewnetrznych is the loop index at which GetElementKonstrukcji draws the
                // ornamental group instead of a single bar.
                ilePretowZewnetrznych = (ilPret - 4) / 2;
                if (ilePretowZewnetrznych * 2 != ilPret - 4)
                    if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
                        ilePretowZewnetrznych++;

                ilePretowPomiedzy = 0;
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // When the parameters fail the check, only the placeholder primitive from
            // RysujDoIndywidualnegoOpracowania is returned and nothing else is drawn.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Xmin is the left outer edge of the left upright, offset by the gap on whichever side
            // is on the left; for direction values outside the four handled ones it stays at
            // PktWstaw.X.
            double Xmin = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                Xmin = PktWstaw.X + DZawias;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                Xmin = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) Xmin += 20;
            }
            //Profile pionowe
            ProfilLewy l = new ProfilLewy()
            {
                XWstaw = Xmin,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(l);

            // The end cap is centred on the upright (DRamy / 2) at its top, PktWstaw.Y + H − H1,
            // since Y grows downward from the insertion point.
            ZakonczenieKsztaltownikowNOFPionowe z1 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(Xmin + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(z1);

            // The right upright starts So past the inner face of the left one, so So is exactly
            // the space the crossbars and bars fill.
            ProfilPrawy p = new ProfilPrawy()
            {
                XWstaw = Xmin + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(p);

            ZakonczenieKsztaltownikowNOFPionowe z2 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(Xmin + DRamy + So + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(z2);


            // Every crossbar is also collected here and passed to the bars as PoprzeczkiKolizyjne.
            List<Poprzeczka> poprzeczki = new List<Poprzeczka>();
            //Poprzeczki
            Poprzeczka pg = new PoprzeczkaGorna()
            {
                Dp = So,
                Gp = DRamy,
                X = Xmin + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pg);
            poprzeczki.Add(pg);
            // Measured up from the bottom edge by wysPD, which is 140 with the values set in
            // LiczParametry.
            Poprzeczka pd = new PoprzeczkaDolna()
            {
                Dp = So,
                Gp = DRamy,
                X = Xmin + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pd);
            poprzeczki.Add(pd);

            // Gates taller than 1700 get an extra crossbar wysPG + wysPG2 = 385 below the top,
            // shifted down by wysLuku when there is an arch.
            if (H > 1700)
            {
                Poprzeczka pdod = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = Xmin + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(pdod);
                poprzeczki.Add(pdod);
            }

            if (CzyDodatkowaPoprzeczka)
            {
                Poprzeczka pdod = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = Xmin + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(pdod);
                poprzeczki.Add(pdod);
            }

            //Ceownik montażowy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The two 20-wide channels sit flush with both outer edges, at PktWstaw.X and
                // PktWstaw.X + L − 20, and span the upright height H1.
                CeownikMontazowyZawias cm = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cm);
                cm = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cm);
            }

            //Zawiasy
            Point pktZ = new Point(0, 0);
            Point pktZ2 = new Point(0, 0);
            bool lewo = false;
            double xz = PktWstaw.X;
            // For P_PO and L_UL the hinges are on the left edge, moved inward by the channel width
            // or by DZawias for zawiasy180; the other branch mirrors this from the right edge
            // PktWstaw.X + L.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xz += 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xz += DZawias;

                // Each hinge is centred vertically on a crossbar: the upper one at wysPG + DRamy /
                // 2 (plus the arch height) and the lower one at the bottom crossbar's centre.
                pktZ = new Point(xz, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
                pktZ2 = new Point(xz, PktWstaw.Y + H - wysPD + DRamy / 2);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xz = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xz -= 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xz -= DZawias;

                // lewo is true when the hinges are on the right edge, and it is passed on as
                // ZawiasyPrawe.
                lewo = true;
                pktZ = new Point(xz, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
                pktZ2 = new Point(xz, PktWstaw.Y + H - wysPD + DRamy / 2);
            }
            Zawias z3 = new Zawias()
            {
                pktWstawienia = pktZ,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = lewo,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(z3);

            Zawias z4 = new Zawias()
            {
                pktWstawienia = pktZ2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = lewo,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(z4);

            // Anchors are added only for zawiasyWklejane and reuse the two hinge points.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZ,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = lewo
                };
                elemFurtka.AddToList(k1);
                Kotwa k2 = new Kotwa()
                {
                    PktWstawienia = pktZ2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = lewo
                };
                elemFurtka.AddToList(k2);
            }

            //Wypełnienie

            double o1F = 0;
            // Bars are always laid out from the left upright, so the first-bar offset is o1 when
            // the hinges are on the left and o1bis when they are on the right.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                o1F = o1;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                o1F = o1bis;

            double So2 = So;

            //luk
            LukWzoru lw = CzyLuk ? new LukWzoru(150, So2, H) : new LukWzoru(0, So2, H);


            // xAddX is the running x offset of the next bar from the first bar's axis; it advances
            // by rozstaw for a single bar and by the whole group width for the ornamental group.
            double xAddX = 0;
            for (int i = 0; i < ilPret; i++)
            {
                //liczenie kolizji
                double x1LiczenieDelty = Xmin + DRamy + o1F + i * rozstaw;
                double XoSrodekLiczenieDelty = Xmin + DRamy + So / 2;
                double deltaDlaLiczeniaDlugosciPreta = WyznaczDeltaDlaRysowaniaPretow(x1LiczenieDelty, XoSrodekLiczenieDelty, TypElementu.Furtka, 0);
                //luk
                double ld = lw.LiczDlugoscProfiluWPozycji((So2 / 2 - o1F - i * rozstaw) + deltaDlaLiczeniaDlugosciPreta);

                // At this index four bars are drawn together at a fixed 112.2 pitch instead of
                // rozstaw, and the ornament is placed between them.
                if (i == ilePretowZewnetrznych)
                {
                    //Wyliczenie co do pręta
                    var odstepyPretow = new List<System.Tuple<double, double>>();
                    for (int j = 0; j < 4; j++)
                    {
                        double x1 = Xmin + DRamy + o1F + xAddX + j * 112.2;
                        //liczenie kolizji
                        double deltaDlaLiczeniaDlugosciPreta1 = WyznaczDeltaDlaRysowaniaPretow(x1, XoSrodekLiczenieDelty, TypElementu.Furtka, 0);


                        //luk
                        double ld1 = lw.LiczDlugoscProfiluWPozycji((So2 / 2 - o1F - xAddX - j * 112.2) + deltaDlaLiczeniaDlugosciPreta1);

                        //Pręty
                        ZakonczeniePreta pr1 = new ZakonczeniePreta(new Point(Xmin + DRamy + o1F + xAddX + j * 112.2, PktWstaw.Y + H - ld1))
                        {
                            grot = ZakonczeniePretow
                        };
                        pr1 = pr1.WybierzZakonczeniePreta();
                        elemFurtka.AddToList(pr1);

                        // Each tuple stores the bar length less the end piece's shortening,
                        // together with the bar's x; the list is handed to SzmaragdPretyElOzd as
                        // the per-bar lengths.
                        Tuple<double, double> t1 = new Tuple<double, double>(ld1 - pr1.SkrocPretODlugosc(),
                            Xmin + DRamy + o1F + xAddX + j * 112.2);
                        odstepyPretow.Add(t1);
                    }

                    // 168.3 is 1.5 × 112.2, the midpoint between the first and fourth bar of the
                    // group at 0 and 336.6, and DlugoscKszt takes the longest of the four lengths.
                    SzmaragdPretyElOzd b = new SzmaragdPretyElOzd()
                    {
                        PoprzeczkiKolizyjne = poprzeczki,
                        XWstaw = Xmin + DRamy + o1F + xAddX + 168.3,

                        DlugoscKszt = odstepyPretow.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = odstepyPretow,

                        LustrzaneOdbicie = true,

                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemFurtka.AddToList(b);
                    // Together with the loop's own increment this consumes four indices; then
                    // xAddX moves 336.6 to the fourth bar plus rozstaw, so the next bar follows at
                    // normal spacing.
                    i += 3;
                    xAddX += 336.6;
                    xAddX += rozstaw;
                }
                else
                {
                    //Pręty
                    ZakonczeniePreta pr = new ZakonczeniePreta(
                        new Point(Xmin + DRamy + o1F + xAddX, PktWstaw.Y + H - ld))
                    {
                        grot = ZakonczeniePretow
                    };
                    // WybierzZakonczeniePreta can return a different end piece, so its shortening
                    // is read from the returned object when the bar length is set.
                    pr = pr.WybierzZakonczeniePreta();
                    KsztaltownikPionowy ksztp = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = ld - pr.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczki,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = Xmin + DRamy + o1F + xAddX,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia
                    };
                    elemFurtka.AddToList(ksztp);
                    elemFurtka.AddToList(pr);

                    xAddX += rozstaw;
                }
            }

            //Zamek i chwytak zamka

            Point pktZaLewy = new Point(0, 0);//Zamek
            Point pktZaPrawy = new Point(0, 0);//Chwytak
            bool doRysowania = false;
            // dp is the gap reserved on the lock side, and the catch is placed that far beyond the
            // upright's outer face.
            double dp = GetPrzestrzenNaZderzakFurtka();

            // With hinges on the left the lock goes at the inner face of the right upright (Xmin +
            // DRamy + So) and the catch at Xmin + 2·DRamy + So + dp; the other branch mirrors this
            // on the left upright.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                doRysowania = true;
                // The lock height is Hk measured up from the bottom edge PktWstaw.Y + H.
                pktZaLewy = new Point(Xmin + DRamy + So, PktWstaw.Y + H - Hk);

                pktZaPrawy = new Point(Xmin + 2 * DRamy + So + dp, pktZaLewy.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pktZaLewy = new Point(Xmin + DRamy, PktWstaw.Y + H - Hk);

                pktZaPrawy = new Point(Xmin - dp, pktZaLewy.Y);
            }

            // zamekPoPrawej is true only in the hinges-on-left branch; the lock and the catch
            // share the same flag and y.
            Zamek zm = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = doRysowania,
                pktWstawienia = pktZaLewy
            };
            elemFurtka.AddToList(zm);

            ChwytakFurtki ch = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = doRysowania,
                pktWstawienia = pktZaPrawy
            };
            elemFurtka.AddToList(ch);

            //skrzynka
            if (SkrzynkaPocztowa != 0)
            {
                SkrzynkaNaListy sk = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // The mailbox is placed just below the top crossbar, which is wysPG plus the frame
                // depth measured from the insertion point, shifted down by the arch height when there is an arch.
                double y = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                // The x position is derived from the inner face of the left upright, the mailbox
                // width, So and the first-bar offset, so the mailbox lines up with the bar layout.
                double x = WyznaczXPolozeniaSkrzynka(Xmin + DRamy, sk.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, o1F);
                sk.pktWstawienia = new Point(x, y);
                sk.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(sk);
            }

            return elemFurtka;
        }
    }
}
