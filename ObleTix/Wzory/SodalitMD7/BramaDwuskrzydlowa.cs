/*
 * Builds the drawing of a two-leaf gate from XML parameters. The constructor decodes the
 * parameters, then LiczParametry derives the leaf widths, post heights, lock height, pull-handle
 * size and closing-angle size, and only after that PoliczPrety derives the bar count and margin
 * from the leaf's inner width. GetElementKonstrukcji reads those shared fields to place the
 * hinges, anchors, posts, rails, closing angle, bars, lock, hinge covers and mailbox into one
 * ElementKonstrukcji, mirroring the left leaf for the right one. Y grows downward: PktWstaw.Y is
 * the top of the gate and PktWstaw.Y + H is its bottom edge.
 */
using netDxf;
using netDxf.Entities;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Linq;
using System.Windows;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias;

namespace ObleTix.Wzory.SodalitMD7
{
    /// <summary>
    /// Most dimensions and options (L, H, PktWstaw, odsunYDol, wysPG, zamek, klamka and others) are
    /// inherited fields filled by DekodujParametryXML, and the fields computed here are also
    /// inherited.
    /// </summary>
    class BramaDwuskrzydlowa : SodalitMD7Main
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call, so repeated calls do not accumulate
        /// parts.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Keeps the masonry-post choice, because LiczParametry overwrites typMontazuFurtkaBrama
        /// and the original value is lost.
        /// </summary>
        private bool slupekMurkowy;
        RodzajAntaba antaba;

        /// <summary>
        /// The order is required: LiczParametry needs the decoded values, and PoliczPrety divides
        /// the SoL computed by LiczParametry.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        private void LiczParametry()
        {
            // Masonry posts are first mapped to the 180° hinge type, and the next check then turns
            // that into ordinary pin hinges, so the masonry case reaches the same hinge type as
            // 180° hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if(typMontazuFurtkaBrama==TypMontazuFurtkaBrama.zawiasy180)
            {
                //startowo zasymuluj zawias na "zwykłe zawiary"
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            // Opening toward the street overrides any earlier choice with glued pin hinges.
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            
            rozstaw = 100;
            rodzajZawiasow = RodzajZawiasu.M16;
            // DZawias is the clearance between the opening edge and the outer post on each side.
            // It grows by 40 for masonry posts to match the 40 mm mounting channel added later.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            if (slupekMurkowy) DZawias += 40;

            // Each leaf takes half the opening minus half the gap and one hinge clearance. For
            // example, with L = 4000, a gap of 20 and DZawias = 50, SsL = 2000 - 10 - 50 = 1940,
            // and the inner width SoL = 1940 - 2·60 = 1820.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            //Wysokości profili słupków
            if (CzyLuk)
            {
                // The outer posts are shortened by the arch rise, while the inner posts stay at
                // the full H.
                H1 = H - wysLuku;
            }
            else H1 = H;
            
            // Hk is the lock height measured up from the bottom edge. It is 1100, 1020 or 940 in
            // steps. Below 1210 it drops one-for-one, so H1 = 1150 gives 940 - 60 = 880.
            if (H1 > 1600)
                Hk = 1100;
            else if (H1 > 1300)
                Hk = 1020;
            else if (H1 > 1210)
                Hk = 940;
            else Hk = 940 - (1210 - H1);
            
            // The handle size uses the full H, not H1, and the ranges alternate: up to 1240 gives
            // a600, 1241–1300 gives a680, 1301–1320 gives a600, 1321–1380 gives a680, and above
            // that gives a800.
            if(H <= 1240) antaba = RodzajAntaba.a600;
            else if (H <= 1300) antaba = RodzajAntaba.a680;
            else if (H <= 1320) antaba = RodzajAntaba.a600;
            else if (H <= 1380) antaba = RodzajAntaba.a680;
            else antaba = RodzajAntaba.a800;
            
            // A 30x30 closing angle is used when there is a drive, or when the gate is prepared
            // for a drive and has no lock. Every other case gets the 60x41 angle.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }
            HkatownikDomyk = H;
        }

        /// <summary>
        /// Spaces the vertical bars at a fixed pitch across one leaf's inner width SoL and centres
        /// the pitch span.
        /// </summary>
        private void PoliczPrety()
        {
            // A leftover of at least 70 mm adds one more bar. For SoL = 1820, the result is 18
            // bars with a remainder of 20, so 18 stays, and o1 = (1820 - 17·100)/2 = 60. For SoL =
            // 1870, the remainder of 70 gives 19 bars and o1 = (1870 - 1800)/2 = 35.
            ilPret = (int)(SoL / rozstaw);
            if (SoL % rozstaw >= 70)
                ilPret++;
            // o1 is the distance from the inner edge of the outer post to the left edge of the
            // first bar, and the same distance remains after the last pitch.
            o1 = (SoL - ((ilPret - 1)) * rozstaw) / 2;
        }

        /// <summary>
        /// Returns a fully assembled gate, or, when SprawdzPoprawnosc rejects the element, only the
        /// primitives for an individual drawing.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            #region Modyfikacja elementów do ich opracowania
            // The drive crossbar position is recorded before the check, so it is already on the
            // element handed to SprawdzPoprawnosc. It is skipped only for manual gates.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            #endregion

            //Jeżeli jest na inny obiekt w bazie to przerzuć do listy
            #region Sprawdzenie czy jest opracowanie dla elementu w bazie
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                //Dodaj jeszcze do elementu budowlanego ręcznie dodany element
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                // Early exit: no generated parts are added in this case.
                return elemBD;
            }
            #endregion

            double xStartPoz;
            Point pktStart, pktStart2;

            #region Budowa skrzydlo Lewe
            //Poziom dolny
            xStartPoz = PktWstaw.X + DZawias;
            pktStart = new Point(0, 0);
            pktStart2 = new Point(0, 0);
            Point podstawaOtworu;
            // Hinge X sits at the opening edge, shifted inward by the 40 mm masonry channel when
            // there is one.
            double xpodstawaOtworu = PktWstaw.X;

            if (slupekMurkowy)
                xpodstawaOtworu += 40;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xpodstawaOtworu += DZawias;

            // The first hinge sits 40 above the bottom edge of the middle rail, which lies at H/2
            // + 150 from the top.
            podstawaOtworu = new Point(xpodstawaOtworu, PktWstaw.Y + H / 2 + 150 - 40);

            // PrzestrzenNaZawias uses GetPrzestrzenNaZawias() directly, so it excludes the extra
            // 40 that was added to DZawias for masonry posts.
            Zawias zawiasDoSliw = new Zawias
            {
                pktWstawienia = podstawaOtworu,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasDoSliw);

            // The second hinge sits 120 above the bottom of the gate.
            pktStart = new Point(xpodstawaOtworu, PktWstaw.Y + H - 120);
            // Anchors are added only for glued hinges, one per hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaSliwa = new Kotwa
                {
                    PktWstawienia = podstawaOtworu,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaSliwa);
            }
            Zawias zawiasDol = new Zawias
            {
                pktWstawienia = pktStart,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasDol);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDol = new Kotwa
                {
                    PktWstawienia = pktStart,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaDol);
            }

            // The outer post is H1 long with its bottom at the gate bottom, so its top is at
            // PktWstaw.Y + H - H1. The end cap that follows is placed there, centred on the post.
            ProfilZewSL slupLewyZew = new ProfilZewSL
            {
                XWstaw = xStartPoz,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(slupLewyZew);
            ZakonczenieKsztaltownikowAluminium ZzewSL = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(xStartPoz + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemBD.AddToList(ZzewSL);

            // The inner post starts right after the inner width SoL and runs the full height, so
            // its cap sits at PktWstaw.Y.
            ProfilWewSL slupLewyWew = new ProfilWewSL
            {
                XWstaw = xStartPoz + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(slupLewyWew);
            ZakonczenieKsztaltownikowAluminium ZwewSL = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(xStartPoz + DRamy + SoL + DRamy / 2, PktWstaw.Y ),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemBD.AddToList(ZwewSL);

            // The bottom rail is 180 deep, lifted by odsunYDol, and spans only the inner width
            // between the two posts.
            ProfilDolny profilPoz1 = new ProfilDolny
            {
                XWstaw = xStartPoz + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 180
            };
            elemBD.AddToList(profilPoz1);
            // The bottom edge of the middle rail lies 150 below mid-height. The hinge positions
            // above are derived from this same value.
            ProfilDolny profilPoz2 = new ProfilDolny
            {
                XWstaw = xStartPoz + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 80
            };
            elemBD.AddToList(profilPoz2);

            #endregion
            #region Budowa skrzydlo Prawe
            //Poziom dolny
            double xStartPozP = PktWstaw.X + L - DZawias - DRamy;
            pktStart = new Point(0, 0);
            pktStart2 = new Point(0, 0);

            // Mirror of the left hinge X, measured inward from the right opening edge.
            xpodstawaOtworu = PktWstaw.X + L;
            if (slupekMurkowy)
                xpodstawaOtworu -= 40;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xpodstawaOtworu -= DZawias;

            podstawaOtworu = new Point(xpodstawaOtworu, PktWstaw.Y + H / 2 + 150 - 40);
            Zawias zawiasDoSlim = new Zawias
            {
                pktWstawienia = podstawaOtworu,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasDoSlim);
            
            pktStart2 = new Point(xpodstawaOtworu, PktWstaw.Y + H - 120);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaSlim = new Kotwa
                {
                    PktWstawienia = podstawaOtworu,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaSlim);
            }
            Zawias zawiasDol2 = new Zawias
            {
                pktWstawienia = pktStart2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasDol2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDol2 = new Kotwa
                {
                    PktWstawienia = pktStart2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaDol2);
            }
            ProfilZewSP SPZew = new ProfilZewSP
            {
                XWstaw = xStartPozP,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(SPZew);
            ZakonczenieKsztaltownikowAluminium ZzewSP = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(xStartPozP + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemBD.AddToList(ZzewSP);

            // The outer post's right edge is xStartPozP + DRamy = PktWstaw.X + L - DZawias. Going
            // SsP to the left from there reaches the leaf's inner edge, where this post starts.
            ProfilWewSP SPWew = new ProfilWewSP
            {
                XWstaw = xStartPozP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(SPWew);
            ZakonczenieKsztaltownikowAluminium ZwewSP = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(xStartPozP + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemBD.AddToList(ZwewSP);
            // XWstaw is the right post's left edge and the length is passed as -SoP. This mirrors
            // the left rail, which starts at the inner edge with +SoL.
            ProfilDolny profilPoz3 = new ProfilDolny
            {
                XWstaw = xStartPozP,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 180
            };
            elemBD.AddToList(profilPoz3);
            ProfilDolny profilPoz4 = new ProfilDolny
            {
                XWstaw = xStartPozP,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 80
            };
            elemBD.AddToList(profilPoz4);
            // Masonry mounting channels are 40 wide, H1 long, and flush with both opening edges.
            // This matches the +40 shift of the hinge points.
            if (slupekMurkowy)
            {
                CeownikMontazowyZawias slupLMurkowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                    
                };
                elemBD.AddToList(slupLMurkowy);
                CeownikMontazowyZawias slupPMurkowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X+L-40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(slupPMurkowy);
            }
            #endregion

            #region Element domykający między skrzydłami 
            Point pktDomykajacyBD;
            pktDomykajacyBD = new Point(0, 0);
            // The angle is placed from the centre gap. With the left leaf active, its right edge
            // meets L/2 + gap/2, the inner edge of the right leaf. Otherwise its left edge starts
            // at L/2 - gap/2, the inner edge of the left leaf.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktDomykajacyBD = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                pktDomykajacyBD = new Point(PktWstaw.X + L/2 - SMiedzySkrzydl/2, PktWstaw.Y + H);
            }
            KatownikDomykajacy obs3 = new KatownikDomykajacy
            {
                XWstaw = pktDomykajacyBD.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktDomykajacyBD.Y,
            };
            elemBD.AddToList(obs3);
            #endregion

            #region Energentry bramy
            // sW is the clear width between the two outer posts, and the arch profile is evaluated
            // over it.
            double sW = L - 2 * DZawias - 2 * DRamy;


            LukWzoru lW;
            if (CzyLuk == true)
            {
                // The arch passed here has a fixed rise of 150, while H1 uses wysLuku.
                lW = new LukWzoru(150, sW, H);
            }
            else lW = new LukWzoru(0, sW, H);

            
            
            for (int i = 0; i < ilPret; i++)
            {
                double dlKszt = H;
                double Xd = 0;

                // Xd is the distance from the centre of sW to the centre of bar i. The left edge
                // of bar i lies o1 + i·rozstaw from the post, so its centre is szerProfilWyp/2
                // further in. The mirrored right-leaf bar sits at the same distance, so one length
                // serves both.
                Xd = sW / 2 - o1 - i * rozstaw - szerProfilWyp / 2;


                dlKszt = lW.LiczDlugoscProfiluWPozycji(Xd);


                // The end cap sits at the top of the bar, dlKszt above the bottom edge.
                ZakonczeniePreta zPret = new ZakonczeniePreta(new Point(xStartPoz + DRamy + o1 + i * rozstaw, PktWstaw.Y + H - dlKszt) )
                                {
                                    grot = Grot.AL,
                                    szerokoscZaslepki = szerProfilWyp 
                                };
                // The selected end may be a different object. Its shortening is subtracted from
                // the bar length so that bar and cap together reach the arch line.
                zPret = zPret.WybierzZakonczeniePreta();
                KsztaltownikPionowy obs4 = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlKszt - zPret.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xStartPoz + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                // A closed finish keeps the bar inside the frame. Lifting the bottom by DRamy + 5
                // and cutting the length by 2·DRamy + 10 moves the top down by DRamy + 5, which
                // leaves a 5 mm gap at each rail.
                if (CzyZakonczenieZamkniete)
                {
                    obs4.DlugoscKszt -= 2 * DRamy + 10;
                    obs4.YDolnejKrawedziKszt -= DRamy + 5;
                }
                elemBD.AddToList(obs4);

                //DODAJ ZAKOŃCZENIE KSZTAŁTOWNIKÓW TYLKO JEŻELI NIE JEST ZAMKNIĘTE
                if (!CzyZakonczenieZamkniete)
                    elemBD.AddToList(zPret);

                // The mirror of bar i: its right edge lies o1 + i·rozstaw left of the right outer
                // post, so its left edge is szerProfilWyp further left.
                ZakonczeniePreta zPret2 = new ZakonczeniePreta(new Point(xStartPozP - (o1 + i * rozstaw) - szerProfilWyp, PktWstaw.Y + H - dlKszt))
                                    {
                                        grot = Grot.AL,
                                        szerokoscZaslepki = szerProfilWyp
                                    };
                zPret2 = zPret2.WybierzZakonczeniePreta();
                KsztaltownikPionowy obs5 = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlKszt - zPret2.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xStartPozP - (o1 + i * rozstaw) - szerProfilWyp,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                if (CzyZakonczenieZamkniete)
                {
                    obs5.DlugoscKszt -= 2 * DRamy + 10;
                    obs5.YDolnejKrawedziKszt -= DRamy + 5;
                }
                elemBD.AddToList(obs5);
                //DODAJ ZAKOŃCZENIE KSZTAŁTOWNIKÓW TYLKO JEŻELI NIE JEST ZAMKNIĘTE
                if (!CzyZakonczenieZamkniete)
                    elemBD.AddToList(zPret2);
            }
            #endregion
            #region Naped bramy
            // A lock is drawn for manual gates and for drive-ready gates that have a lock. For
            // both of these, LiczParametry chose the 60 mm closing angle.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point pozZamka = new Point(0, 0);
                bool zPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock sits 24.54 in from the active leaf's inner edge at height Hk. When
                    // the left leaf is active, the lock is flagged as being on its right side.
                    pozZamka = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.54, PktWstaw.Y + H - Hk);
                    zPrawej = true;
                }

                else
                {
                    pozZamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + 24.54, PktWstaw.Y + H - Hk);
                    zPrawej = false;
                }
                Zamek zamekBD = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zPrawej,
                    pktWstawienia = pozZamka
                };

                elemBD.AddToList(zamekBD);
                //Dodaj antabe
                if (klamka == RodzajKlamki.Antaba)
                {
                    // The handle shares the lock's insertion point, and its side flag follows the
                    // same active-leaf rule as the lock.
                    Antaba antabaBD = new Antaba
                    {
                        pktWstawienia = pozZamka,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L,
                        antaba = antaba
                    };
                    elemBD.AddToList(antabaBD);
                }
            }
            #endregion
            #region Maskownice Zawiasow jesli trzba

            // The covers are 80 wide. The left one starts at xStartPoz - DZawias = PktWstaw.X, and
            // the right one at xStartPozP + DRamy + DZawias - 80 = PktWstaw.X + L - 80, so both
            // are flush with the opening edges.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow mzL = new MaskownicaZawiasow
                {
                    XWstaw = xStartPoz - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(mzL);

                MaskownicaZawiasow mzP = new MaskownicaZawiasow
                {
                    XWstaw = xStartPozP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(mzP);
            }
            #endregion
            #region Model skrzynki pocztowej
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // By default the mailbox starts one frame depth plus wysPG below the top.
                double yStartPozSkrzynki = PktWstaw.Y + wysPG + DRamy;
                double xStartPozSkrzynki = 0;
                double rozpiecieRamy = 0;
                double xSprawdzWstawienia = 0;
                // The leaf is chosen by whether the position enum's name contains "SL". Every
                // other value uses the right leaf's reference X and width.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xSprawdzWstawienia = xStartPoz + DRamy;
                    rozpiecieRamy = SoL;
                }
                else
                {
                    xSprawdzWstawienia = xStartPozP;
                    rozpiecieRamy = SoP;
                }
                // With a closed finish, the vertical position depends on H ranges. When H is 1500
                // or less, the default above stays.
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        yStartPozSkrzynki = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        yStartPozSkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        yStartPozSkrzynki = PktWstaw.Y + H-1450;
                }
                // The horizontal position comes from the base-class helper, using the mailbox
                // width and the chosen leaf span.
                xStartPozSkrzynki = WyznaczXPolozeniaSkrzynka(xSprawdzWstawienia, skrzynka.GetSzerokoscSkrzynki, rozpiecieRamy, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xStartPozSkrzynki, yStartPozSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }


            #endregion
            return elemBD;
        }
    }
}
