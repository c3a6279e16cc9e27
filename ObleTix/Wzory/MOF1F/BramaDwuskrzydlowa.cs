/*
 * Builds the drawing model of a two-leaf gate from parameters decoded from XML. The constructor
 * decodes the parameters. LiczParametry then derives the frame section, leaf widths, handle height
 * and field layout, and PoliczProfileWypelnienia picks the bottom rail height at which the lower
 * infill module gets horizontal bars. GetElementKonstrukcji reads that shared state and fills a
 * new ElementKonstrukcji: first the left leaf frame, its hinges and modules, then the mirrored
 * right leaf built leftwards from the right edge, then mounting channels, closing angle, lock,
 * hinge masks and an optional mailbox. Y grows downwards and most profiles are placed by their
 * bottom edge, so PktWstaw.Y + H is the gate's lower edge.
 */
using System;
using System.Security.Permissions;
using System.Windows;

using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.MOF1F
{
    class BramaDwuskrzydlowa : MOF1FMain
    {
        /// <summary>
        /// Element being assembled; GetElementKonstrukcji replaces it with a fresh instance on each
        /// call, so repeated calls do not add parts to an earlier result.
        /// </summary>
        ElementKonstrukcji elemBD;
        /// <summary>
        /// Distance of the upper and lower hinges from the top and bottom edges; LiczParametry sets
        /// it again to the same 185.
        /// </summary>
        int odsuniecieZawias = 185;

        /// <summary>
        /// The three calls must stay in this order: LiczParametry reads the values decoded from the
        /// XML, and PoliczProfileWypelnienia starts its search from the DRamyDol that LiczParametry
        /// sets.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();

        }

        private void LiczParametry()
        {
            // 5-unit clearances above the top rail and below the bottom rail, used in every
            // vertical position below.
            odsunYDol = 5;
            odsunYGora = 5;

            WyznaczRodzajZawiasowBDWzoryPoziome();

            // Frame section from height and width: H=1500, L=5200 gives 40 because gates up to
            // 1690 high allow widths up to 5500, while H=1800, L=5200 exceeds the 5000 limit for
            // taller gates and gives 50.
            if ((H <= 1690 && L <= 5500) || ((H > 1690 && L <= 5000)))
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }
            // Bottom rail starts as tall as the other frame members; PoliczProfileWypelnienia may
            // raise it.
            DRamyDol = DRamy;

            odsuniecieZawias = 185;

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Each leaf takes half the opening minus half the gap and the hinge space, e.g.
            // L=4000, SMiedzySkrzydl=20, DZawias=30 give SsL = 2000 - 10 - 30 = 1960, and with
            // DRamy=40 the clear width between the stiles is SoL = 1960 - 80 = 1880; both leaves
            // are equal.
            SsL = ((L / 2) - (SMiedzySkrzydl / 2.0) - DZawias);
            SsP = SsL;
            SoL = SsL - (DRamy * 2);
            SoP = SoL;

            // Handle height Hk, measured up from the bottom edge: H=1000 gives 940 - 210 = 730,
            // H=1210 gives 940, heights strictly between 1210 and 1690 give 1020, and 1690 or more
            // gives 1110.
            if (H <= 1210) { Hk = 940 - (1210 - H); }
            else if (H > 1210 && H < 1690) { Hk = 1020; }
            else { Hk = 1110; }

            // A 30x30 closing angle for a driven gate, or for a drive-ready one without a lock;
            // otherwise a 50-wide angle whose second leg, 43 or 53, follows DRamy.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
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

            // Above 5000 each leaf is split into two fields by a reinforcing post: SoL=2300 and
            // DRamy=50 give szerPola = 1150 - 25 = 1125, and two fields plus one 50 post fill
            // exactly 2300.
            ilePol = 1; szerPola = SoL;
            if (L > 5000) { ilePol = 2; szerPola = (SoL / 2) - DRamy / 2; }

            // Passed to every lower infill module built in GetElementKonstrukcji.
            CzyJestPoprzeczkaNapedowa = NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped ? true : false;
        }

        /// <summary>
        /// Tries bottom rail heights from DRamyDol up to 80 in steps of 20 (40, 60, 80 for a 40
        /// frame; 50, 70 for a 50 frame). It keeps the first height at which a trial lower module
        /// reports any horizontal bars. If none works, DRamyDol keeps its start value and ilPret
        /// stays 0 from the last try.
        /// </summary>
        private void PoliczProfileWypelnienia()
        {
            for (double i = DRamyDol; i <= 80; i += 20)
            {
                // The module shrinks as the rail grows, e.g. H=1500, DRamy=40, i=40 gives 1500 - 5
                // - 40 - 510 - 40 - 5 - 40 = 860.
                double wys = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - i;
                Modul_F m = new Modul_F(new Point(PktWstaw.X, PktWstaw.Y + H - odsunYDol - i), szerPola, wys, TypElementu.BramaDwuskrzydlowa, false);
                ilPret = m.PoliczIloscProfiliPoziomych();

                // Breaking here leaves ilPret with the count for the chosen height, which
                // GetElementKonstrukcji stores in the element.
                if (ilPret != 0)
                {
                    DRamyDol = (int)i;
                    break;
                }
            }
        }

        /// <summary>
        /// Depends on the fields set by the constructor; if validation fails, the returned element
        /// holds only the drawing from RysujDoIndywidualnegoOpracowania.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            // The bar count is stored before validation, so it is present even when the gate is
            // rejected below.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            //Rama lewego skrzydła bramy
            double xWstaw = PktWstaw.X + DZawias;

            // xWstaw is the left leaf's outer edge, past the hinge space DZawias, and the leaf
            // spans xWstaw to xWstaw + 2*DRamy + SoL = xWstaw + SsL. Top and bottom rails sit
            // between the stiles and carry the 40x40x2.0 section label, while their drawn width
            // follows DRamy or DRamyDol.
            ProfilRamy profLewaG, profLewaS, profGora, profDol;
            profLewaG = new ProfilZewSL { XWstaw = xWstaw, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(profLewaG);

            profLewaS = new ProfilWewSL { XWstaw = xWstaw + DRamy + SoL, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(profLewaS);

            profGora = new ProfilGornySL { XWstaw = xWstaw + DRamy, DlugoscProfil = SoL, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemBD.AddToList(profGora);

            profDol = new ProfilDolnySL { XWstaw = xWstaw + DRamy, DlugoscProfil = SoL, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemBD.AddToList(profDol);

            // With two fields, the post stands right after the first field and spans between the
            // top and bottom rails.
            if (ilePol > 1)
            {
                ProfilRamy profPion = new ProfilRamyPionowyWzmacniajacySL { XWstaw = xWstaw + DRamy + szerPola, DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol };
                elemBD.AddToList(profPion);
            }

            //Zawiasy, listwy, ceowniki
            Point zaw1, zaw2, zaw3;
            zaw1 = new Point(0, 0); zaw2 = new Point(0, 0); zaw3 = new Point(0, 0);

            // Left hinge X: at the gate edge, 20 further in to sit on the 20-wide mounting channel
            // added later, or at the leaf edge for 180-degree hinges.
            double lewyPodprog = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) { lewyPodprog += 20; }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) { lewyPodprog += DZawias; }

            // Hinges sit 185 below the top and 185 above the bottom edge; the third point, 545
            // from the top, is used only for the largest gates.
            zaw1 = new Point(lewyPodprog, PktWstaw.Y + odsuniecieZawias);
            zaw2 = new Point(lewyPodprog, PktWstaw.Y + H - odsuniecieZawias);
            zaw3 = new Point(lewyPodprog, PktWstaw.Y + odsuniecieZawias + 360);

            Zawias z1 = new Zawias
            {
                pktWstawienia = zaw1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(z1);
            // Glued hinges get an anchor at the same point; this holds for every hinge on both
            // leaves.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa { PktWstawienia = zaw1, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(k1);
            }
            Zawias z2 = new Zawias
            {
                pktWstawienia = zaw2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(z2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k2opo = new Kotwa { PktWstawienia = zaw2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(k2opo);
            }
            // Third hinge only when both H > 1690 and L > 5500, which also means a 50 frame.
            if (H > 1690 && L > 5500)
            {
                Zawias z3 = new Zawias
                {
                    pktWstawienia = zaw3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(z3);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa k3opo = new Kotwa { PktWstawienia = zaw3, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                    elemBD.AddToList(k3opo);
                }
            }

            //Moduły i poziome profile ramy
            double x = xWstaw + DRamy;
            // ilePol is 1 or 2, so the loop always runs and poziom is non-null when the mailbox
            // code reads it.
            ProfilRamy poziom = null;
            // Each field gets an upper module in the fixed 510 band below the top rail, a
            // horizontal profile under it, and a lower module filling down to the bottom rail; x
            // then advances by the field plus the post width.
            for (int i = 0; i < ilePol; i++)
            {
                Modul_1 mod1 = new Modul_1(new Point(x, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaDwuskrzydlowa);
                elemBD.AddToList(mod1);

                poziom = new ProfilRamyPoziomy { XWstaw = x, DlugoscProfil = szerPola, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy };
                elemBD.AddToList(poziom);

                double wys = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                Modul_F mod2 = new Modul_F(new Point(x, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, wys, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa);
                elemBD.AddToList(mod2);

                x += szerPola + DRamy;
            }

            //Prawa część ramy
            double xWstawP = PktWstaw.X + L - DZawias - DRamy;
            // The right leaf mirrors the left. xWstawP is the left edge of the right outer stile,
            // DZawias in from the right edge. The inner stile starts SsP further left, at L/2 +
            // SMiedzySkrzydl/2, which leaves exactly the gap between the leaves.
            ProfilRamy profPrawaG, profPrawaS;
            profPrawaG = new ProfilZewSP { XWstaw = xWstawP, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(profPrawaG);

            profPrawaS = new ProfilWewSP { XWstaw = xWstawP + DRamy - SsP, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(profPrawaS);

            ProfilRamy profGoraP, profDolP;
            // The negative length makes these rails run leftwards from xWstawP across the clear
            // width SoP.
            profGoraP = new ProfilGornySP { XWstaw = xWstawP, DlugoscProfil = -SoP, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemBD.AddToList(profGoraP);

            profDolP = new ProfilDolnySP { XWstaw = xWstawP, DlugoscProfil = -SoP, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemBD.AddToList(profDolP);

            if (ilePol > 1)
            {
                // The post sits one field left of the outer stile, mirroring the left leaf's post.
                ProfilRamy profPionP = new ProfilRamyPionowyWzmacniajacySP { XWstaw = xWstawP - szerPola - DRamy, DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol };
                elemBD.AddToList(profPionP);
            }

            //zawiasy prawego skrzydła bramy
            zaw1 = new Point(0, 0); zaw2 = new Point(0, 0); zaw3 = new Point(0, 0);

            // Mirror of the left hinge X, measured inwards from the right edge.
            double prawyPodprog = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) { prawyPodprog -= 20; }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) { prawyPodprog -= DZawias; }

            zaw1 = new Point(prawyPodprog, PktWstaw.Y + odsuniecieZawias);
            zaw2 = new Point(prawyPodprog, PktWstaw.Y + H - odsuniecieZawias);
            zaw3 = new Point(prawyPodprog, PktWstaw.Y + odsuniecieZawias + 360);

            Zawias zp1 = new Zawias
            {
                pktWstawienia = zaw1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zp1);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kp1 = new Kotwa { PktWstawienia = zaw1, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kp1);
            }
            Zawias zp2 = new Zawias
            {
                pktWstawienia = zaw2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zp2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k2oppo = new Kotwa { PktWstawienia = zaw2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(k2oppo);
            }
            if (H > 1690 && L > 5500)
            {
                Zawias zp3 = new Zawias
                {
                    pktWstawienia = zaw3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zp3);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa k3oppo = new Kotwa { PktWstawienia = zaw3, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                    elemBD.AddToList(k3oppo);
                }
            }

            //Moduły i poziome profile ramy
            double xp = xWstawP;
            // Fields are laid out right to left: each module and profile starts szerPola left of
            // xp, then xp moves left by the field plus the post width.
            ProfilRamy pozP = null;
            for (int i = 0; i < ilePol; i++)
            {
                Modul_1 mod1 = new Modul_1(new Point(xp - szerPola, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaDwuskrzydlowa);
                elemBD.AddToList(mod1);

                pozP = new ProfilRamyPoziomy { XWstaw = xp - szerPola, DlugoscProfil = szerPola, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy };
                elemBD.AddToList(pozP);

                double wys = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                Modul_F mod2 = new Modul_F(new Point(xp - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, wys, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa);
                elemBD.AddToList(mod2);

                xp -= (szerPola + DRamy);
            }

            //Ceowniki na oznaczanie montażu zawiasów
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The channels are 20 wide, matching the 20 offset applied to hinge X for this
                // mounting type, and sit flush with both outer edges.
                CeownikMontazowyZawias c1 = new CeownikMontazowyZawias { XWstaw = PktWstaw.X, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(c1);
                CeownikMontazowyZawias c2 = new CeownikMontazowyZawias { XWstaw = PktWstaw.X + L - 20, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(c2);
            }

            //katownik domykający
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // Cut-out closing angle at the inner edge of the leaf opposite the active one. For
                // an active left leaf it starts at the right leaf's inner stile; otherwise it
                // starts at the left leaf's inner edge, xWstaw + SsL. LiczParametry set its width
                // and section from the same drive and lock settings.
                ProfilRamy katownik = new KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? xWstawP + DRamy - SsP : xWstaw + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(katownik);
            }
            else
            {
                Point katP = new Point(0, 0);
                // Plain angle at the gap. For an active left leaf it ends at the right leaf's
                // inner edge and reaches LKatownikDomyk leftwards; otherwise it starts at the left
                // leaf's inner edge.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L) { katP = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2.0 - LKatownikDomyk, PktWstaw.Y + H); }
                else { katP = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2.0, PktWstaw.Y + H); }

                ProfilRamy katownik = new KatownikDomykajacy { XWstaw = katP.X, DlugoscProfil = H, PrzekrojProfil = ProfilKatownikDomyk, RysowacWypelnienie = true, SzerokoscProfil = LKatownikDomyk, YDolnejKrawedzi = katP.Y };
                elemBD.AddToList(katownik);
            }

            //zamek i antaba
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // The lock point sits Hk above the bottom edge and 24.54 beyond the gap edge,
                // inside the active leaf; for an active left leaf that is the leaf's right side.
                Point zamP = new Point(0, 0);
                bool zzamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    zamP = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2.0 - 24.54, PktWstaw.Y + H - Hk);
                    zzamekPoPrawej = true;

                }
                else
                {
                    zamP = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2.0 + 24.54, PktWstaw.Y + H - Hk);
                    zzamekPoPrawej = false;
                }

                Zamek zam = new Zamek { czyElektrozaczep = false, rodzajKlamki = klamka, rodzajZamka = zamek, zamekPoPrawej = zzamekPoPrawej, pktWstawienia = zamP };
                elemBD.AddToList(zam);

                // The pull handle shares the lock point and side.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba { pktWstawienia = zamP, antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L ? true : false };
                    elemBD.AddToList(antaba);
                }
            }

            //Katowniki maskujące zawiasy bramy
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The masks cover the hinge zones at both outer edges: m3 starts at PktWstaw.X,
                // and m4 ends at PktWstaw.X + L because xWstawP + DRamy + DZawias equals the right
                // edge.
                MaskownicaZawiasow m3 = new MaskownicaZawiasow { XWstaw = xWstaw - DZawias, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(m3);

                MaskownicaZawiasow m4 = new MaskownicaZawiasow { XWstaw = xWstawP + DRamy + DZawias - 80, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(m4);
            }

            //skrzynka pocztowa
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // The mailbox defaults to just below the top rail. For H in (1500, 1700] it moves
                // down: at H=1600 with DRamy 40, poziom's edge is Y + 595, so a 300-high box gives
                // Y + 595 - 300 - 40 = Y + 255. Above 1700 it moves to the horizontal profile's
                // bottom edge, in the lower field.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, poziom.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - poziom.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, poziom.YDolnejKrawedzi);
                }

                double xSkrzynki, xPola, szerokoscPola;

                // Position names containing SL pick the left leaf's clear field; any other puts
                // the box in the right field, passed as its right end xWstawP and width SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = xWstaw + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = xWstawP;
                    szerokoscPola = SoP;
                }

                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }
            return elemBD;
        }

        /// <summary>
        /// Builds a vertical infill channel whose drawn and real lengths are both Dlugosc.
        /// </summary>
        CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
        }
    }
}
