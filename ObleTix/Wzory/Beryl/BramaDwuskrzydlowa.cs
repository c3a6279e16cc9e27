/*
 * Builds the drawing of a two-leaf Beryl gate as a list of construction elements. The constructor
 * decodes the XML parameters and then works out every dimension into inherited fields: frame
 * profile size, leaf widths, louvre height, handle height, closing angle and field count.
 * GetElementKonstrukcji reads those fields to place profiles, filler channels, louvres, supports,
 * hinges, anchors, the closing angle, the lock and the letterbox into a new ElementKonstrukcji.
 * The left leaf is laid out rightwards from the insertion point, and the right leaf leftwards from
 * its outer upright using negated lengths and widths. Y grows downward, so "YDolnejKrawedzi"
 * values near PktWstaw.Y + H are the bottom of the gate.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Beryl
{
    class BramaDwuskrzydlowa : BerylMain
    {
        /// <summary>
        /// Result container. GetElementKonstrukcji creates a new one on each call, so repeated
        /// calls never carry over elements from an earlier drawing.
        /// </summary>
        ElementKonstrukcji elemBD;
        /// <summary>
        /// Distance of the upper hinge below the top edge and of the lower hinge above the bottom
        /// edge. LiczParametry sets it to 185.
        /// </summary>
        int odsuniecieZawias;
        /// <summary>
        /// Height (Gp) of the extra crossbars, which are drawn only when NapedBramy is not Reczna.
        /// LiczParametry sets it to 60.
        /// </summary>
        int DPoprzeczkiPodNaped;

        public BramaDwuskrzydlowa(object xml)
        {
            // LiczParametry reads H, L, NapedBramy and zamek, so it must run after the XML has
            // been decoded.
            DekodujParametryXML(xml);
            LiczParametry();
        }

        void LiczParametry()
        {
            szerCeownik = 35;

            odsunYDol = 5;
            odsunYGora = 5;

            szerProfilWyp = 200;  //szerokość profilu wypełnienia

            rozstaw = 10;
            przeswitGorny = 5;

            WyznaczRodzajZawiasowBDWzoryPoziome();

            // Because && binds tighter than ||, a manual gate gets the 40 mm frame when H ≤ 1630
            // and L ≤ 5500, or when H > 1630 and L ≤ 5000. For example, H = 1800 and L = 5200 fail
            // both tests and get 50x50x2.0.
            if (NapedBramy == RodzajNapeduBramy.Reczna)
            {
                if (H <= 1630 && L <= 5500 || H > 1630 && L <= 5000)
                {
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
                else
                {
                    DRamy = 50;
                    PrzekrojKonstrukcji = "50x50x2.0";
                }
            }
            else
            {
                // For driven gates the section text is 60x40, but DRamy stays 40, so all layout
                // arithmetic uses a 40 mm profile width.
                DRamy = 40;
                PrzekrojKonstrukcji = "60x40x2.0";
            }

            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;


            // Leaf span is half the width minus half the gap and the hinge space; the clear span
            // SoL removes both uprights. For example, with L = 4000, a 20 mm gap, DZawias = 30 and
            // DRamy = 40: SsL = 2000 − 10 − 30 = 1960 and SoL = 1880. With H = 1500, HZaluzja =
            // 1500 − 10 − 80 = 1410. Dividing by 2d keeps the half gap fractional.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;
            HZaluzja = H - odsunYGora - odsunYDol - 2 * DRamy;

            // Handle height Hk falls one for one with H below 1210, so H = 1000 gives 940 − 210 =
            // 730. Above 1210 it is 1020 up to but excluding 1630, and 1110 from 1630 upward.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1630)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }

            // The narrow 30 mm angle is used for a full drive, or for PodNaped without a lock.
            // Every other case gets the 50 mm angle, whose section follows DRamy.
            // GetElementKonstrukcji uses the matching lock tests to choose between the cut angle
            // and the plain one.
            if (NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak)
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0";
            }

            HkatownikDomyk = H;
            DPoprzeczkiPodNaped = 60;

            // Two fields share one vertical support, so each field's width is the clear span minus
            // two 35 mm channels and one DRamy, halved. For example, (1880 − 70 − 40) / 2 = 885.
            ilePol = 2;
            szerPola = (SoL - 2 * szerCeownik - DRamy) / 2d;

            // Gates wider than 4500 get three fields and two supports, so two DRamy widths are
            // taken off before dividing by 3.
            if (L > 4500)
            {
                ilePol = 3;
                szerPola = (SoL - 2 * szerCeownik - 2 * DRamy) / 3d;
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // elemBD is passed by ref, so whatever the check leaves in it is returned together
            // with the individual-design drawing. Nothing else is built when the check fails.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // Only driven gates draw crossbars, and they use the second formula. It goes up from
            // the bottom by odsunYDol, DRamy, o1, one slat pitch (10 + 200) and half a slat (100).
            // For example, with Y = 0, H = 2000 and DRamy = 40, this gives 1645 − o1.
            double wysMontazuPoprzeczki = PktWstaw.Y + H - 335;
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                wysMontazuPoprzeczki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 1 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2;
            }

            //lewe skrzydło
            //profil lewy zewnętrzny skrzydła
            ProfilRamy prz1 = new ProfilZewSL
            {
                XWstaw = PktWstaw.X + DZawias,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The outer upright starts DZawias right of the insertion point, leaving the hinge
            // space free. It runs the full height H, with its lower edge at the gate bottom.
            elemBD.AddToList(prz1);

            //profil lewy wewnętrzny skrzydła
            ProfilRamy prw = new ProfilWewSL
            {
                XWstaw = PktWstaw.X + DZawias + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The inner upright sits after the outer upright and the clear span, so the left leaf
            // covers DZawias to DZawias + SsL.
            elemBD.AddToList(prw);

            //profil górny lewego skrzydła
            ProfilRamy prgl = new ProfilGornySL
            {
                XWstaw = PktWstaw.X + DZawias + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // The top and bottom rails fill only SoL between the uprights and always use
            // 40x40x2.0, whatever PrzekrojKonstrukcji is. The top rail's lower edge is odsunYGora
            // + DRamy below the top.
            elemBD.AddToList(prgl);

            //profil dolny lewego skrzydła
            ProfilRamy prdl = new ProfilDolnySL
            {
                XWstaw = PktWstaw.X + DZawias + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            elemBD.AddToList(prdl);

            //wypełnienie skrzydła lewego dla zawiasu równego DZawias przy zawiasie - poczatkujace i koncowe
            CeownikWypelnieniaPionowy cwpl1 = RysujCeownikWypelnienia(
                (PktWstaw.X + DZawias + DRamy),
                (PktWstaw.Y + H - odsunYDol - DRamy),
                HZaluzja,
                szerCeownik,
                "Ceownik 35x35 + Ceownik 25x20");
            // Filler channels stand on the bottom rail, at PktWstaw.Y + H − odsunYDol − DRamy, and
            // have length HZaluzja. One touches each upright, and the louvre fits between them.
            elemBD.AddToList(cwpl1);

            CeownikWypelnieniaPionowy cwpl2 = RysujCeownikWypelnienia(
                (PktWstaw.X + DZawias + DRamy + SoL - szerCeownik),
                (PktWstaw.Y + H - odsunYDol - DRamy),
                HZaluzja,
                szerCeownik,
                "Ceownik 35x35 + Ceownik 25x20");

            elemBD.AddToList(cwpl2);

            // The louvre starts right of the first channel and przeswitGorny below the top rail,
            // with width SoL minus both channels.
            ZaluzjaBeryl zbl = new ZaluzjaBeryl(
                (DZawias + DRamy + szerCeownik + PktWstaw.X),
                (PktWstaw.Y + odsunYGora + DRamy + przeswitGorny),
                (SoL - 2 * szerCeownik),
                HZaluzja,
                odsunYGora,
                TypElementu.BramaDwuskrzydlowa,
                false,
                false);

            elemBD.AddToList(zbl);

            // Cursor at the left edge of the current field. Each pass moves it by one field plus
            // one support width.
            double xMaxZaluzja = (PktWstaw.X + DZawias + DRamy + szerCeownik);

            //podpory poziome lewego skrzydła
            for (int i = 0; i < ilePol; i++)
            {
                // Supports go only between fields, so there are ilePol − 1 of them. With two
                // fields and the 885 example, one support sits at x0 + 885.
                if (i < ilePol - 1)
                {
                    //pionowa podpora poziomej podpory
                    ProfilRamyPionowy ppppl = new CeownikWzmacniajacyPionowyBezWypelnienia
                    {
                        XWstaw = xMaxZaluzja + szerPola,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                        PrzekrojProfil = "40x10x1.5",
                        SzerokoscProfil = DRamy,
                        DlugoscProfil = H - odsunYDol - odsunYGora - 2 * DRamy
                    };

                    elemBD.AddToList(ppppl);
                }
                //poprzeczka tylko przy nedzie
                if (NapedBramy != RodzajNapeduBramy.Reczna)
                {
                    Poprzeczka poppl = new PoprzeczkaDodatkowa
                    {
                        Dp = szerPola,
                        Gp = DPoprzeczkiPodNaped,
                        X = xMaxZaluzja,
                        wysokoscMontazu = wysMontazuPoprzeczki,
                        RysowacWypelnienie = false,
                        RysowacKrawedziePrzerywana = true,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    };
                    elemBD.AddToList(poppl);
                }

                // For example, x0 becomes x0 + 885 + 40, which is the start of the next field
                // after the support.
                xMaxZaluzja = xMaxZaluzja + szerPola + DRamy;
            }

            //zawiasy górny, dolny lewego skrzydła
            Point pktWstawZl3 = new Point(0, 0);
            Point pktWstawZl4 = new Point(0, 0);
            // Hinge x starts at the insertion point. listwyCeownikowe shifts it past the 20 mm
            // mounting channel drawn further down, and zawiasy180 shifts it by the hinge space.
            // Other mount types keep PktWstaw.X.
            double pw3x = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                pw3x = pw3x + 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                pw3x = pw3x + DZawias;
            }
            // With Y = 0 and H = 2000, the hinges sit at y = 185 and y = 1815.
            pktWstawZl3 = new Point(pw3x, ((PktWstaw.Y) + odsuniecieZawias));
            pktWstawZl4 = new Point(pw3x, ((PktWstaw.Y + H) - odsuniecieZawias));

            Zawias zl1 = new Zawias
            {
                pktWstawienia = pktWstawZl3,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zl1);

            // Glued hinges get an anchor at exactly the same point as each hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji k1 = new Kotwa
                {
                    PktWstawienia = pktWstawZl3,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(k1);
            }

            Zawias zl2 = new Zawias
            {
                pktWstawienia = pktWstawZl4,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zl2);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji k1 = new Kotwa
                {
                    PktWstawienia = pktWstawZl4,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(k1);
            }

            //XPunktu prawego profilu skrzydła
            double xMaxSP = PktWstaw.X + L - DZawias - DRamy;

            //profil zewnętrzny prawego skrzydła
            ProfilRamy prze = new ProfilZewSP
            {
                XWstaw = xMaxSP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // xMaxSP = PktWstaw.X + L − DZawias − DRamy, the left edge of the right outer upright,
            // which mirrors the left leaf's outer upright.
            elemBD.AddToList(prze);

            //profil wewnętrzny prawego skrzydła
            ProfilRamy przd = new ProfilWewSP
            {
                XWstaw = xMaxSP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // xMaxSP + DRamy − SsP equals PktWstaw.X + L − DZawias − SsP, the left edge of the
            // right leaf.
            elemBD.AddToList(przd);

            //profil górny prawego skrzydła
            ProfilRamy przgp = new ProfilGornySP
            {
                XWstaw = xMaxSP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // The negative length −SoP makes the rail run leftwards from xMaxSP. The right leaf
            // keeps such negated lengths and widths for its rails, louvre, supports and crossbars.
            elemBD.AddToList(przgp);

            //profil dolny prawego skrzydła
            ProfilRamy przdp = new ProfilDolnySP
            {
                XWstaw = xMaxSP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(przdp);

            //wypełnienie prawego skrzydła - początkujące i końcowe
            CeownikWypelnieniaPionowy cwpp1 = RysujCeownikWypelnienia(
                xMaxSP - szerCeownik,
                PktWstaw.Y + H - odsunYDol - DRamy,
                HZaluzja,
                szerCeownik,
                "Ceownik 35x35 + Ceownik 25x20");
            // The first channel ends at the outer upright. The second starts at xMaxSP − SoP,
            // which is the right edge of the inner upright (xMaxSP − SoP − DRamy + DRamy).
            elemBD.AddToList(cwpp1);

            CeownikWypelnieniaPionowy cwpp2 = RysujCeownikWypelnienia(
                xMaxSP - SoP,
                PktWstaw.Y + H - odsunYDol - DRamy,
                HZaluzja,
                szerCeownik,
                "Ceownik 35x35 + Ceownik 25x20");

            elemBD.AddToList(cwpp2);

            // The louvre is anchored at the first channel's left edge, and its negated width
            // extends it leftwards towards the inner upright.
            ZaluzjaBeryl zbp = new ZaluzjaBeryl(
                (xMaxSP - szerCeownik),
                (PktWstaw.Y + odsunYGora + DRamy + przeswitGorny),
                (-(SoP - 2 * szerCeownik)),
                HZaluzja,
                odsunYGora,
                TypElementu.BramaDwuskrzydlowa,
                false,
                false);

            elemBD.AddToList(zbp);

            // Cursor at the right edge of the current field. It moves left by one field plus one
            // support each pass.
            double xMinZaluzja = xMaxSP - szerCeownik;

            //podpory poziome prawego skrzydła
            for (int i = 0; i < ilePol; i++)
            {

                if (i < ilePol - 1)
                {
                    //pionowa podpora poziomej podpory
                    ProfilRamyPionowy ppppp = new CeownikWzmacniajacyPionowyBezWypelnienia
                    {
                        XWstaw = xMinZaluzja - szerPola,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                        PrzekrojProfil = "40x10x1.5",
                        SzerokoscProfil = -DRamy,
                        DlugoscProfil = H - odsunYDol - odsunYGora - 2 * DRamy
                    };
                    elemBD.AddToList(ppppp);
                }

                //poprzeczka tylko przy nedzie
                if (NapedBramy != RodzajNapeduBramy.Reczna)
                {
                    Poprzeczka poppp = new PoprzeczkaDodatkowa
                    {
                        Dp = -szerPola,
                        Gp = DPoprzeczkiPodNaped,
                        X = xMinZaluzja,
                        wysokoscMontazu = wysMontazuPoprzeczki,
                        RysowacWypelnienie = false,
                        RysowacKrawedziePrzerywana = true,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    };
                    elemBD.AddToList(poppp);
                }

                // Mirrors the left-leaf step. For example, x1 becomes x1 − 885 − 40.
                xMinZaluzja = xMinZaluzja - szerPola - DRamy;
            }

            //zawiasy górny, dolny prawego skrzydła
            Point pktWstawZp3 = new Point(0, 0);
            Point pktWstawZp4 = new Point(0, 0);
            // Mirrors the left hinges from the right edge: subtract the 20 mm channel or the hinge
            // space.
            double pw1x = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                pw1x = pw1x - 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                pw1x = pw1x - DZawias;
            }
            pktWstawZp3 = new Point(pw1x, ((PktWstaw.Y) + odsuniecieZawias));
            pktWstawZp4 = new Point(pw1x, ((PktWstaw.Y + H) - odsuniecieZawias));

            Zawias zp1 = new Zawias
            {
                pktWstawienia = pktWstawZp3,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zp1);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji k3 = new Kotwa
                {
                    PktWstawienia = pktWstawZp3,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(k3);
            }

            Zawias zp2 = new Zawias
            {
                pktWstawienia = pktWstawZp4,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zp2);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji k4 = new Kotwa
                {
                    PktWstawienia = pktWstawZp4,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(k4);
            }

            //listwy montażowe
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {

                // The 20 mm mounting channels sit at both outer ends. This matches the 20 mm hinge
                // shift applied for listwyCeownikowe.
                CeownikMontazowyZawias cm1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = (PktWstaw.Y) + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cm1);

                CeownikMontazowyZawias cm2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = (PktWstaw.Y) + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cm2);
            }

            //katowniki domykające skrzydła
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                KatownikDomykajacyWyciety kdl = new KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L
                ? xMaxSP + DRamy - SsP
                : PktWstaw.X + DZawias + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(kdl);
            }
            else
            {

                //lewy katownik domykający
                Point ptWsKLD = new Point();

                // With SsL as computed, the right leaf's inner edge is at PktWstaw.X + L/2 +
                // gap/2, so an angle starting LKatownikDomyk before it ends flush with that edge.
                // In the other case the angle starts at the left leaf's inner edge.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    ptWsKLD = new Point(((PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d) - LKatownikDomyk), (PktWstaw.Y + H));
                }
                else
                {
                    ptWsKLD = new Point(((PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d)), (PktWstaw.Y + H));
                }

                ProfilRamy pkl = new KatownikDomykajacy
                {
                    XWstaw = ptWsKLD.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = ptWsKLD.Y
                };
                elemBD.AddToList(pkl);
            }

            //maskownice i antabka
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point ptWstZm = new Point();
                bool czyZamekPodPrawej = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    ptWstZm = new Point((PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - 24.54), (PktWstaw.Y + H - Hk));
                    czyZamekPodPrawej = true;
                }
                else
                {
                    ptWstZm = new Point((PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + 24.54), (PktWstaw.Y + H - Hk));
                    czyZamekPodPrawej = false;
                }

                Zamek zm1 = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = czyZamekPodPrawej,
                    pktWstawienia = ptWstZm
                };
                elemBD.AddToList(zm1);

                // An Antaba handle reuses the lock's insertion point, and its side follows the
                // same active-leaf test.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba aiz1 = new Antaba
                    {
                        pktWstawienia = ptWstZm,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    elemBD.AddToList(aiz1);
                }
            }

            //rysowanie maskownic zawiasów
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The 80 mm masking channels cover both outer ends. The right one starts at xMaxSP
                // + DRamy + DZawias − 80 = PktWstaw.X + L − 80, so it ends flush with the gate
                // width.
                MaskownicaZawiasow mzl = new MaskownicaZawiasow
                {
                    XWstaw = PktWstaw.X,
                    YDolnejKrawedzi = (PktWstaw.Y + H),
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(mzl);

                MaskownicaZawiasow mzp = new MaskownicaZawiasow
                {
                    XWstaw = xMaxSP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = (PktWstaw.Y + H),
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(mzp);
            }

            // Both leaves use the right louvre's segment data. yTMP puts the box bottom
            // (iloscSegmentow − 10) segment heights below that louvre's insertion Y. For example,
            // with Y 100, 20 segments of 70 and a box 300 high, yTMP = 100 + 700 − 300 = 500. For
            // H > 1500, Math.Max keeps the box from rising above the top rail's lower edge; lower
            // gates always put it there.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yTMP = zbp.pktWstawienia.Y + (zbp.iloscSegmentow - 10) * zbp.wysSegmentObliczony - skrzynka.GetWysokoscSkrzynki;
                double yProfilGorny = PktWstaw.Y + odsunYGora + DRamy;
                double ySkrzynki = H > 1500 ? Math.Max(yTMP, yProfilGorny) : yProfilGorny;
                double xSkrzynki, xPola, szerokoscPola;

                // The leaf is chosen from the enum value's name: any name containing "SL" uses the
                // left leaf, and every other value uses the right.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = PktWstaw.X + DZawias + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    // For the right leaf xPola is the right edge and the width is the leaf span,
                    // which matches the mirrored right-leaf drawing.
                    xPola = xMaxSP;
                    szerokoscPola = SoP;
                }

                // WyznaczXPolozeniaSkrzynka gets the field edge and width chosen above, with the
                // horizontal pattern type and 0 as its last argument.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Sets the drawn and the real length to the same value. YWstaw becomes the channel's lower
        /// edge, so callers pass the top of the bottom rail.
        /// </summary>
        CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            CeownikWypelnieniaPionowy cb = new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista=Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
            return cb;
        }
    }
}
