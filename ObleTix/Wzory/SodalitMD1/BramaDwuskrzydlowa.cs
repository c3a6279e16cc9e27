/*
 * Turns XML gate parameters into the drawing geometry of a two-leaf gate with vertical bar infill.
 * The constructor decodes the XML, then LiczParametry sets the hinge mode, profile sizes, leaf
 * widths, lock height, handle size and closing angle, and then PoliczPrety works out the bar count
 * and edge offset from the leaf's clear width. GetElementKonstrukcji reads all of these fields to
 * fill a new ElementKonstrukcji with hinges, frame profiles, caps, crossbars, bars, lock, handle
 * and optional parts. The left leaf is built outward from the left edge, and the right leaf
 * mirrors it by offsets taken leftward from its outer stile. The order matters: the bar
 * calculation needs SoL and rozstaw, and drawing needs both steps done first.
 */
using netDxf;
using netDxf.Blocks;
using netDxf.Tables;
using ObleTix.Konstrukcje;
using ObleTix.Wzory;
using ObleTix.Wzory.SodalitMD1;
using System;
using System.CodeDom;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows;
using Pozostale = ObleTix.Konstrukcje.Pozostale;
using PozostaleKonstrukcja = ObleTix.Konstrukcje.PozostaleKonstrukcja;
using Rama = ObleTix.Konstrukcje.Rama;
using Wypelnienie = ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.SodalitMD1
{
    /// <summary>
    /// Two-leaf gate of the SodalitMD1 family; all sizes are computed once in the constructor and
    /// stored in inherited fields.
    /// </summary>
    class BramaDwuskrzydlowa : SodalitMD1Main
    {
        /// <summary>
        /// Replaced by a fresh element on every GetElementKonstrukcji call, so repeated calls do
        /// not add parts to an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Set only in LiczParametry, before the mounting type is overwritten, so afterwards it is
        /// the only record of the masonry post choice; it adds 40 to the hinge space, shifts hinge
        /// points 40 inward and draws the two 40 wide mounting channels.
        /// </summary>
        private bool slupekMurkowy; // czy slupek murowany
        /// <summary>
        /// Chosen in LiczParametry from the full height H, not from H1, and passed to the handle
        /// drawn next to the lock.
        /// </summary>
        private RodzajAntaba antaba; // rodzaj antaby        
        /// <summary>
        /// Order is required: LiczParametry needs the decoded values, and PoliczPrety needs SoL and
        /// rozstaw from LiczParametry.
        /// </summary>
        public BramaDwuskrzydlowa(Object xml)
        {
            // Przydzielenie wartości z xmla  
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();

        }

        /// <summary>
        /// Rewrites the mounting type, fixes the profile set, and derives leaf widths and heights
        /// from L, H and the hinge space; the handle size is picked from H in bands (up to 1240
        /// a600, up to 1300 a680, up to 1320 a600, up to 1380 a680, above that a800).
        /// </summary>
        void LiczParametry()
        {
            // Wybór zawiasów do montażu czy są to zawiasy do furtek na słupkach stalowych, czy murowanych, czy do brami.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                // The flag is stored before the mounting type is replaced, because the later steps
                // only see the rewritten type.
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;   // na słupek murowany chowany za słupek
            }

            // Runs after the block above, so a masonry post also ends up with pin hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }

            // Opening towards the street overrides every earlier choice and switches to glued pin
            // hinges.
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;


            // Fixed profile set for this pattern; DRamy is the frame profile width used in nearly
            // every x offset below, and rozstaw is the bar pitch.
            szerProfilWyp = 60;
            ProfilWypelnienia = "60x80x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            rozstaw = 120; // rozstaw sztachet
            rodzajZawiasow = RodzajZawiasu.M16;

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            // Space left for hinges on each side; the extra 40 for a masonry post matches the
            // width of the mounting channel drawn at each edge.
            DZawias = GetPrzestrzenNaZawias();

            if (slupekMurkowy)
                DZawias += 40;

            // Each leaf gets half the opening minus half the gap minus the hinge space; for
            // example L 4000, gap 20 and DZawias 60 give 2000 - 10 - 60 = 1930, and SoL = 1930 - 2
            // * 60 = 1810 is the clear width between the leaf's two stiles.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;

            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // With an arch, H1 is the height of the hinge-side stiles, shortened by wysLuku, while
            // inner stiles keep the full H; H1 also sets the lock height Hk just below, and under
            // 1210 it drops by the shortfall, so H1 1100 gives 940 - 110 = 830.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            // wysokosc zamka 

            if (H1 > 1600) Hk = 1100;
            else if (H1 > 1300) Hk = 1020;
            else if (H1 > 1210) Hk = 940;
            else Hk = 940 - (1210 - H1);


            //wysokosc antaby
            if (H <= 1240) antaba = RodzajAntaba.a600;
            else if (H <= 1300) antaba = RodzajAntaba.a680;
            else if (H <= 1320) antaba = RodzajAntaba.a600;
            else if (H <= 1380) antaba = RodzajAntaba.a680;
            else antaba = RodzajAntaba.a800;

            // Czy rysować katownik domykający
            if (NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak)
            {
                // Because && binds before ||, Naped alone is enough here, while PodNaped needs the
                // lock to be brak; those cases get the narrow 30x30 angle, every other case the 60
                // wide 60x41 one.
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }

            // The closing angle always spans the full gate height, also with an arch.
            HkatownikDomyk = H;
        }

        /// <summary>
        /// Bar count is the whole number of pitches that fit into SoL, plus one bar if the
        /// remainder is at least 70; o1 centres the row, so SoL 1810 and pitch 120 give 15 bars
        /// (remainder 10) and o1 = (1810 - 14 * 120) / 2 = 65.
        /// </summary>
        void PoliczPrety()
        {
            // Parametry pretów wypełnienia
            ilPret = (Int32)(SoL / rozstaw);
            if (SoL % rozstaw >= 70)
            {
                ilPret += 1;
            }
            o1 = (SoL - (ilPret - 1) * rozstaw) / 2;
        }

        /// <summary>
        /// Validation runs first; on failure only the placeholder for individual design is added
        /// and returned, with no geometry computed.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            // The drive crossbar position, wysPD + 100 + DRamy, is recorded before validation, so
            // even the placeholder result carries it.
            if(NapedBramy != RodzajNapeduBramy.Reczna)
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100+ DRamy);

            if (SprawdzPoprawnosc(ref elemBD) == false)
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // Z lewej su3
            Double xLSuZ = PktWstaw.X + DZawias;

            Point punktOtworDolZaw = new Point(0, 0);
            Point punktOtworoGoraZaw = new Point(0, 0);
            // xL is the x of the hinge insertion points, starting at the left edge and moved 40
            // inward for a masonry post.
            Double xL = PktWstaw.X;

            if (slupekMurkowy)
                xL += 40;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                xL += DZawias;
            }

           
            // Y grows downward from PktWstaw.Y to the bottom at PktWstaw.Y + H, so the upper hinge
            // sits 40 above the lower edge of the middle crossbar (H / 2 + 150) and the lower
            // hinge 120 above the gate bottom.
            punktOtworoGoraZaw = new Point(xL, PktWstaw.Y + H / 2 + 150 - 40);
            punktOtworDolZaw = new Point(xL, PktWstaw.Y + H - 120);

            // zawiasy z lewej - góra  
            PozostaleKonstrukcja.Zawias zawiasLGora = new PozostaleKonstrukcja.Zawias()
            {
                pktWstawienia = punktOtworoGoraZaw,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zawiasLGora);

            // Anchors are added only for this mounting type, one at each hinge point, on the same
            // side as the hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwaL = new PozostaleKonstrukcja.Kotwa()
                {
                    PktWstawienia = punktOtworoGoraZaw,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };

                elemBD.AddToList(kotwaL);
            }

            //zawiasy z lewej dół
            PozostaleKonstrukcja.Zawias zawiasLDol = new PozostaleKonstrukcja.Zawias()
            {
                pktWstawienia = punktOtworDolZaw,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zawiasLDol);


            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwaDol = new PozostaleKonstrukcja.Kotwa()
                {
                    PktWstawienia = punktOtworDolZaw,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };

                elemBD.AddToList(kotwaDol);
            }


            // Z lewej skrzydło otwierane
            Rama.ProfilRamy profilLew = new Rama.ProfilZewSL()
            {
                XWstaw = xLSuZ,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilLew);

            // Z lewej nasadka góra
            Pozostale.ZakonczenieKsztaltownikowAluminium nasadkaIpeLmG =
                new Pozostale.ZakonczenieKsztaltownikowAluminium()
                {
                    pktWstawienia = new Point(xLSuZ + DRamy / 2, PktWstaw.Y + H - H1),
                    SzerokoscZakonczenia = DRamy,
                    WysokoscZakonczenia = 4,
                };
            elemBD.AddToList(nasadkaIpeLmG);

            //  Z lewej nieruchoma
            Rama.ProfilRamy profilIpeLw = new Rama.ProfilWewSL()
            {
                XWstaw = xLSuZ + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilIpeLw);

            // nasadka
            Pozostale.ZakonczenieKsztaltownikowAluminium nasadkaIpeLm =
            new Pozostale.ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(xLSuZ + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };
            elemBD.AddToList(nasadkaIpeLm);

            // poprzeczka dolna
            Rama.ProfilRamy poprzDolnaLew = new Rama.ProfilDolny()
            {
                XWstaw = xLSuZ + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 180
            };
            elemBD.AddToList(poprzDolnaLew);

            // poprzeczka środkowa
            Rama.ProfilRamy poprzNadolnaLew = new Rama.ProfilDolny()
            {
                XWstaw = xLSuZ + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 80
            };
            elemBD.AddToList(poprzNadolnaLew);


            // Z Prawej su3
            Double xPSuP = PktWstaw.X + L - DZawias - DRamy;

            punktOtworDolZaw = new Point(0, 0);
            punktOtworoGoraZaw = new Point(0, 0);

            // Hinge points of the right leaf are mirrored from the right edge, moved inward by the
            // same amounts as on the left.
            xL = PktWstaw.X + L;
            if (slupekMurkowy)
                xL -= 40;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                xL -= DZawias;
            }

            punktOtworoGoraZaw = new Point(xL, PktWstaw.Y + H / 2 + 150 - 40);
            punktOtworDolZaw = new Point(xL, PktWstaw.Y + H - 120);

            // zawiasy z Prawej - góra  
            PozostaleKonstrukcja.Zawias zawiasPGora = new PozostaleKonstrukcja.Zawias()
            {
                pktWstawienia = punktOtworoGoraZaw,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zawiasPGora);


            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwaP = new PozostaleKonstrukcja.Kotwa()
                {
                    PktWstawienia = punktOtworoGoraZaw,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaP);

            }


            //zawiasy z Prawej dół
            PozostaleKonstrukcja.Zawias zawiasPDol = new PozostaleKonstrukcja.Zawias()
            {
                pktWstawienia = punktOtworDolZaw,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zawiasPDol);


            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwaDolP = new PozostaleKonstrukcja.Kotwa()
                {
                    PktWstawienia = punktOtworDolZaw,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };

                elemBD.AddToList(kotwaDolP);
            }

            // Z prawej skrzydło otwierane
            Rama.ProfilRamy profilLewP = new Rama.ProfilZewSP()
            {
                XWstaw = xPSuP,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilLewP);

            // Z Prawej nasadka góra
            Pozostale.ZakonczenieKsztaltownikowAluminium nasadkaIpeLmGP =
                new Pozostale.ZakonczenieKsztaltownikowAluminium()
                {
                    pktWstawienia = new Point(xPSuP + DRamy / 2, PktWstaw.Y + H - H1),
                    SzerokoscZakonczenia = DRamy,
                    WysokoscZakonczenia = 4,
                };
            elemBD.AddToList(nasadkaIpeLmGP);

            //  Z Prawej nieruchoma
            Rama.ProfilRamy profilIpeLwP = new Rama.ProfilWewSP()
            {
                XWstaw = xPSuP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilIpeLwP);

            // nasadka
            Pozostale.ZakonczenieKsztaltownikowAluminium nasadkaIpeLmP =
            new Pozostale.ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(xPSuP + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };
            elemBD.AddToList(nasadkaIpeLmP);

            // poprzeczka dolna
            Rama.ProfilRamy poprzDolnaLewP = new Rama.ProfilDolny()
            {
                XWstaw = xPSuP,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 180
            };
            elemBD.AddToList(poprzDolnaLewP);

            // poprzeczka środkowa
            Rama.ProfilRamy poprzNadolnaLewP = new Rama.ProfilDolny()
            {
                XWstaw = xPSuP,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 80
            };
            elemBD.AddToList(poprzNadolnaLewP);

            // The two channels are 40 wide, flush with the left and right edges, and as tall as
            // H1; this matches the 40 added to the hinge space.
            if (slupekMurkowy)
            {
                // Ceowniki montażowe z boków furtki 
                PozostaleKonstrukcja.CeownikMontazowyZawias ceownikMontZawiasLew = new PozostaleKonstrukcja.CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontZawiasLew);


                PozostaleKonstrukcja.CeownikMontazowyZawias ceownikMontZawiasPraw = new PozostaleKonstrukcja.CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontZawiasPraw);
            }

            // Katownik domykający
            Point punkWstawienia = new Point(0, 0);
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                // The closing angle is fixed to the active leaf. With the left leaf active it is
                // set back by its own width from the right edge of the gap. With the right leaf
                // active it starts at the left edge of the gap.
                punkWstawienia = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                punkWstawienia = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            }

            // Drawn from the point chosen above, with the width and section set in LiczParametry
            // by drive and lock.
            Rama.ProfilRamy katDm = new Rama.KatownikDomykajacy()
            {

                XWstaw = punkWstawienia.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = punkWstawienia.Y

            };
            elemBD.AddToList(katDm);

            // Wypelnienie
            Double szerWyp = L - 2 * DZawias - 2 * DRamy;

            LukWzoru luk;
            // Without an arch the curve has height 0, so every bar still gets its length from the
            // same call.
            if (CzyLuk)
                luk = new LukWzoru(150, szerWyp, H);
            else
                luk = new LukWzoru(0, szerWyp, H);

            for (Int32 i = 0; i < ilPret; i++)
            {
                Double DlugoscProfilu = H;
                Double odleglosc = 0;

                // Offset of the bar from the middle of szerWyp, less half a bar width; for i 0 it
                // is 1880 - 65 - 30 = 1785, and the mirrored right-hand bar uses the same value,
                // so both get the same length.
                odleglosc = szerWyp / 2 - o1 - i * rozstaw - szerProfilWyp / 2;
                DlugoscProfilu = luk.LiczDlugoscProfiluWPozycji(odleglosc);

                // na lewo od słuopka
                // zakończenie 1
                Pozostale.ZakonczeniePreta zalL = new Pozostale.ZakonczeniePreta(new Point(
                    xLSuZ + DRamy + o1 + i * rozstaw, PktWstaw.Y + H - DlugoscProfilu))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp,
                };

                // The chooser can return another end object, so it is reassigned before its
                // shortening length is read.
                zalL = zalL.WybierzZakonczeniePreta();

                // sztacheta 1
                Wypelnienie.KsztaltownikPionowy sztachLw = new Wypelnienie.KsztaltownikPionowy()
                {
                    DlugoscKszt = DlugoscProfilu - zalL.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xLSuZ + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                // With closed ends the bar loses 2 * DRamy + 10 and its bottom rises by DRamy + 5;
                // with DRamy 60 that is 130 shorter and raised 65, so it clears a DRamy profile by
                // 5 at each end, and no end cap is added.
                if (CzyZakonczenieZamkniete)
                {
                    sztachLw.DlugoscKszt -= 2 * DRamy + 10;
                    sztachLw.YDolnejKrawedziKszt -= DRamy + 5;
                }

                elemBD.AddToList(sztachLw);

                if (!CzyZakonczenieZamkniete)
                    elemBD.AddToList(zalL);

                // na prawo od słupka
                // zakończenie 1
                Pozostale.ZakonczeniePreta zalP = new Pozostale.ZakonczeniePreta(new Point(
                xPSuP - (o1 + i * rozstaw), PktWstaw.Y + H - DlugoscProfilu))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp,
                };

                zalP = zalP.WybierzZakonczeniePreta();

                // sztacheta 1
                Wypelnienie.KsztaltownikPionowy sztachLwP = new Wypelnienie.KsztaltownikPionowy()
                {
                    DlugoscKszt = DlugoscProfilu - zalP.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xPSuP - (o1 + i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                if (CzyZakonczenieZamkniete)
                {
                    sztachLwP.DlugoscKszt -= 2 * DRamy + 10;
                    sztachLwP.YDolnejKrawedziKszt -= DRamy + 5;
                }

                elemBD.AddToList(sztachLwP);

                if (!CzyZakonczenieZamkniete)
                    elemBD.AddToList(zalP);
            }

            // For Reczna, Naped and PodNaped this draws the lock exactly in the cases where
            // LiczParametry chose the 60x41 closing angle.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // zamki i antaby
                // Zamek

                Point punktWstawieniaZamek = new Point(0, 0);
                Boolean zamekPoPrawej = false;
                // The lock goes 24.540 from the gap edge on the active leaf, Hk above the bottom,
                // and zamekPoPrawej is set true for the left leaf.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    punktWstawieniaZamek = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.540,
                        PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    punktWstawieniaZamek = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + 24.540,
                        PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }

                PozostaleKonstrukcja.Zamek zamekk = new PozostaleKonstrukcja.Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = punktWstawieniaZamek
                };

                elemBD.AddToList(zamekk);


                // The handle shares the lock point and follows the same side rule as the lock.
                if (klamka == RodzajKlamki.Antaba)
                {
                    // Antaby
                    PozostaleKonstrukcja.Antaba an1 = new PozostaleKonstrukcja.Antaba()
                    {
                        pktWstawienia = punktWstawieniaZamek,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L ? true : false,
                        antaba = antaba,
                    };
                    elemBD.AddToList(an1);
                }

            }

         
            // The left masking channel starts at xLSuZ - DZawias, which is PktWstaw.X, and the
            // right one at PktWstaw.X + L - 80, so both are 80 wide and flush with the outer
            // edges.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // 2 ceowniki + czy rysować katownik
                PozostaleKonstrukcja.MaskownicaZawiasow zawiasOZLew = new PozostaleKonstrukcja.MaskownicaZawiasow()
                {
                    XWstaw = xLSuZ - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(zawiasOZLew);

                PozostaleKonstrukcja.MaskownicaZawiasow zawiasOZPraw = new PozostaleKonstrukcja.MaskownicaZawiasow()
                {
                    XWstaw = xPSuP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(zawiasOZPraw);

            }

            if(SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Pozostale.SkrzynkaNaListy skrzynka = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The default height is just below the top crossbar zone, PktWstaw.Y + wysPG +
                // DRamy.
                Double YPunktWstawieniaSkrzynki = PktWstaw.Y + wysPG + DRamy;
                Double XPunktWstawieniaSkrzynki = 0;
                int szerokoscSkrzynki = skrzynka.GetSzerokoscSkrzynki;
                double szerokoscStrefy = 0;
                double wspolrzednaXposadzki = 0;


                // The side is chosen by the enum name: a value containing "SL" puts the box on the
                // left leaf's clear width, and any other value puts it on the right one, starting
                // at xPSuP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    wspolrzednaXposadzki = xLSuZ + DRamy;
                    szerokoscStrefy = SoL;
                }
                else   
                {
                    wspolrzednaXposadzki = xPSuP;
                    szerokoscStrefy = SoP;
                }

                // With closed ends the height depends on H: up to 1500 the default stays, above
                // 1500 up to 1600 and above 1800 the box sits 1450 above the bottom, and in
                // between it goes under wysPG2.
                if(CzyZakonczenieZamkniete)
                {
                    if(H > 1500 && H <= 1600)
                    {
                        YPunktWstawieniaSkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if(H > 1600 && H <= 1800)
                    {
                        YPunktWstawieniaSkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if(H > 1800)
                    {
                        YPunktWstawieniaSkrzynki = PktWstaw.Y + H - 1450;
                    }
                }

                // X is found inside the chosen zone from the zone start, zone width and box width.
                XPunktWstawieniaSkrzynki = WyznaczXPolozeniaSkrzynka(wspolrzednaXposadzki, szerokoscSkrzynki, szerokoscStrefy, RodzajWzoru.pionowy, 0);

                skrzynka.pktWstawienia = new Point(XPunktWstawieniaSkrzynki, YPunktWstawieniaSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }
    }

}
