/*
 * Builds the drawing of two hinged leaves that meet in the middle with a gap of SMiedzySkrzydl.
 * The constructor reads the XML parameters. LiczParametry fixes the profiles, the hinge mount and
 * the leaf widths, and PoliczPrety spaces the vertical bars; both store their results in inherited
 * fields. GetElementKonstrukcji then reads those fields and adds parts to one ElementKonstrukcji
 * in this order: hinges, stiles with end caps, rails, optional wall channels, the closing angle,
 * bars, lock and handle, hinge masks and a mailbox. Left parts are laid out rightwards from
 * PktWstaw.X + DZawias, and right parts leftwards from PktWstaw.X + L − DZawias.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.SodalitMD8
{
    /// <summary>
    /// Y grows downwards in this drawing: every bottom edge is PktWstaw.Y + H, and the stile tops
    /// sit at PktWstaw.Y or at PktWstaw.Y + H − H1.
    /// </summary>
    class BramaDwuskrzydlowa : SodalitMD8Main
    {
        /// <summary>
        /// A new element is created on each GetElementKonstrukcji call, so repeated calls never add
        /// parts to an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Remembered separately because LiczParametry overwrites the slupekMurkowy mount type.
        /// When set, it adds 40 to DZawias, moves the hinges 40 inwards and draws two 40-wide
        /// channels.
        /// </summary>
        private bool slupekMurkowy;
        /// <summary>
        /// Chosen in LiczParametry from the full height H and passed to the Antaba part when klamka
        /// is Antaba.
        /// </summary>
        private RodzajAntaba antaba;
        public BramaDwuskrzydlowa(Object xml)
        {
            // The order matters: LiczParametry reads L, H and the mount and drive settings decoded
            // here, and PoliczPrety needs the SoL and rozstaw that LiczParametry sets.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }
        private void LiczParametry()
        {
            // The mount type goes through a chain: slupekMurkowy becomes zawiasy180, and the next
            // check turns zawiasy180 into zawiasyTrzpieniowe. Finally, opening NaUlice forces
            // zawiasyTrzpienioweWklejane whatever the earlier result. After this method the field
            // can no longer hold zawiasy180.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }
            // These sizes are fixed for this pattern and do not depend on the input: bar width 40,
            // frame depth 60, bar pitch 120 and M16 hinges.
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x80x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            rozstaw = 120;
            rodzajZawiasow = RodzajZawiasu.M16;
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy(); ;
            // The hinge space is widened by the 40-wide wall channel so the leaves start after it.
            DZawias = GetPrzestrzenNaZawias();
            if(slupekMurkowy)
            {
                DZawias += 40;
            }
            // Both leaves get equal widths. For example, with L = 3000, SMiedzySkrzydl = 20 and
            // DZawias = 40, SsL = 1500 − 10 − 40 = 1450, and the opening between the stiles is SoL
            // = 1450 − 2·60 = 1330.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // H1 is the height of the outer stiles. With an arc they are shorter by wysLuku, while
            // the inner stiles keep the full H.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            // Hk is the lock height measured up from the bottom edge, picked in bands of H1. Below
            // 1210 it falls one for one with H1: H1 = 1100 gives 940 − 110 = 830.
            if (H1 > 1600)
            {
                Hk = 1100;
            }
            else if (H1 > 1300)
            {
                Hk = 1020;
            }
            else if (H1 > 1210)
            {
                Hk = 940;
            }
            else
            {
                Hk = 940 - (1210 - H1);
            }
            // The bands follow the full height H and are not monotonic: 1250 gives a680, 1310 goes
            // back to a600, 1350 gives a680 again, and anything above 1380 gives a800.
            if(H <= 1240)
            {
                antaba = RodzajAntaba.a600;
            }
            else if(H <= 1300)
            {
                antaba = RodzajAntaba.a680;
            }
            else if(H <= 1320)
            {
                antaba = RodzajAntaba.a600;
            }
            else if (H <= 1380)
            {
                antaba = RodzajAntaba.a680;
            }
            else 
            {
                antaba = RodzajAntaba.a800;
            }
            // For the Naped, PodNaped and Reczna drive values, the 60-wide angle is chosen exactly
            // when GetElementKonstrukcji also draws a lock; otherwise the 30-wide angle is used.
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

        private void PoliczPrety()
        {
            // The bar count is the number of whole pitches, plus one when the remainder is at
            // least 70. SoL = 1330 gives 11 with remainder 10, so 11 bars; SoL = 1270 gives 10
            // with remainder 70, so 11. Below SoL = 70 the count is 0 and no bars are drawn.
            ilPret = (int)(SoL / rozstaw);
            if (SoL % rozstaw >= 70)
            {
                ilPret++;
            }
            // o1 splits the space left over from (ilPret − 1) pitches equally on both sides. For
            // SoL = 1330: (1330 − 10·120) / 2 = 65. For SoL = 1270: (1270 − 1200) / 2 = 35.
            o1 = (SoL - (ilPret - 1) * rozstaw) / 2;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            #region dodanie zmiennych elementów 
            // Any powered or pre-powered drive records where the drive crossbar sits, wysPD + 100
            // + DRamy. This value is written before the validity check, so it is set before an
            // early return too.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            }
            #endregion
            // If validation fails, the element gets only the individual-design placeholder and
            // none of the parts below.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }


            double x;
            // x is reused for the right leaf later, so xLewe keeps the left outer stile's position
            // for the bars, the mailbox and the mask.
            x = PktWstaw.X + DZawias;
            double xLewe = x;
            Point punkt = new Point(0, 0);
            Point punkt2 = new Point(0, 0);
            Point punkt3 = new Point(0, 0);

            // The hinges sit on the outer edge, moved past the 40-wide wall channel when that
            // mount is used.
            double szerWys = PktWstaw.X;
            if (slupekMurkowy)
            {
                szerWys += 40;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                szerWys += DZawias;
            }
            // The upper hinge sits 40 above the middle rail's bottom edge (PktWstaw.Y + H/2 +
            // 150). The lower hinge sits 120 above the gate's bottom edge.
            punkt = new Point(szerWys, PktWstaw.Y + H / 2 + 150 - 40);
            punkt2 = new Point(szerWys, PktWstaw.Y + H - 120);
            // PrzestrzenNaZawias gets the raw hinge space without the +40 that DZawias carries for
            // wall channels.
            Zawias zawias1 = new Zawias {pktWstawienia = punkt, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = GetPrzestrzenNaZawias(), KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawias1);
            // Anchors are added only for the zawiasyWklejane mount, one per hinge, at the same
            // point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa { PktWstawienia = punkt, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kotwa1);
            }
            Zawias zawias2 = new Zawias { pktWstawienia = punkt2, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = GetPrzestrzenNaZawias(), KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawias2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa { PktWstawienia = punkt2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kotwa1);
            }
            // The outer stile is H1 tall and stands on the bottom edge, so with an arc its top is
            // lower than the inner stile's.
            ProfilZewSL Slewa = new ProfilZewSL
            {
                XWstaw = x,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(Slewa);
            // The cap is centred on the stile and sits at its top, PktWstaw.Y + H − H1.
            ZakonczenieKsztaltownikowAluminium zakonczenie = new ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x + DRamy / 2, PktWstaw.Y + H - H1), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(zakonczenie);

            // With PktWstaw.X = 0 and the example above, this stile starts at 40 + 60 + 1330 =
            // 1430 and ends at 1490, which is half the gap short of the centre at 1500.
            ProfilWewSL SLewa = new ProfilWewSL
            {
                XWstaw = x + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(SLewa);
            ZakonczenieKsztaltownikowAluminium zakonczenie1 = new ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x + DRamy + SoL + DRamy / 2, PktWstaw.Y), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(zakonczenie1);

            // Both horizontal profiles fill the opening SoL between the two stiles of this leaf.
            // The lower one is lifted by odsunYDol from the bottom edge.
            ProfilDolny PDolny = new ProfilDolny
            {
                XWstaw = x + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 180
            };
            elemBD.AddToList(PDolny);
            ProfilDolny PDolnyMocny = new ProfilDolny
            {
                XWstaw = x + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 80
            };
            elemBD.AddToList(PDolnyMocny);

            // This is the left edge of the right outer stile, the mirror of xLewe: in the example
            // 3000 − 40 − 60 = 2900.
            x = PktWstaw.X + L - DZawias - DRamy;
            punkt = new Point(0, 0);
            punkt2 = new Point(0, 0);
            // The hinge reference is measured from the right edge inwards, mirroring the left
            // side.
            szerWys = PktWstaw.X + L;
            if (slupekMurkowy)
            {
                szerWys -= 40;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                szerWys -= DZawias;
            }
            punkt = new Point(szerWys, PktWstaw.Y + H / 2 + 150 - 40);
            punkt2 = new Point(szerWys, PktWstaw.Y + H - 120);
            Zawias zawias3 = new Zawias { pktWstawienia = punkt, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = GetPrzestrzenNaZawias(), KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawias3);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa { PktWstawienia = punkt, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kotwa1);
            }
            Zawias zawias4 = new Zawias { pktWstawienia = punkt2, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = GetPrzestrzenNaZawias(), KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawias4);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa { PktWstawienia = punkt2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kotwa1);
            }
            ProfilZewSP SPrawa = new ProfilZewSP
            {
                XWstaw = x,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(SPrawa);
            ZakonczenieKsztaltownikowAluminium zakonczenie2 = new ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x + DRamy / 2, PktWstaw.Y + H - H1), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(zakonczenie2);

            // The stile lies SsP to the left of the right outer stile's far edge: 2960 − 1450 =
            // 1510, which is half the gap past the centre.
            ProfilWewSP wewSP = new ProfilWewSP
            {
                XWstaw = x + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(wewSP);
            ZakonczenieKsztaltownikowAluminium zakonczenie3 = new ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x + DRamy - SsP + DRamy / 2, PktWstaw.Y), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(zakonczenie3);

            // The length is −SoP, the mirror of the left leaf's +SoL. Measured from x = 2900, it
            // spans back to 1570, the far edge of the right inner stile.
            ProfilDolny PPrawy = new ProfilDolny
            {
                XWstaw = x,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 180
            };
            elemBD.AddToList(PPrawy);
            ProfilDolny PDolnyMocnyPrawy = new ProfilDolny
            {
                XWstaw = x,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 80
            };
            elemBD.AddToList(PDolnyMocnyPrawy);
            // The two channels take the 40 reserved in DZawias at each outer edge and are H1 tall
            // like the outer stiles.
            if (slupekMurkowy)
            {
                CeownikMontazowyZawias ceownik = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownik);
                CeownikMontazowyZawias ceownik1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L -40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownik1);
            }
            Point punkt4 = new Point(0, 0);
            // Either way the angle crosses the gap between the leaves. In the example, with active
            // L and width 60 it spans 1450–1510; otherwise it spans 1490–1550.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                punkt4 = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                punkt4 = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            }

            KatownikDomykajacy katownikDomykajacy = new KatownikDomykajacy
            {
                XWstaw = punkt4.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = punkt4.Y
            };
            elemBD.AddToList(katownikDomykajacy);
            double szer;
            // szer is the distance between the inner faces of the two outer stiles: 3000 − 80 −
            // 120 = 2800 in the example.
            szer = L - 2 * DZawias - 2 * DRamy;
            LukWzoru lw;
            // The arc height given to LukWzoru is the fixed 150, or 0 when there is no arc.
            if (CzyLuk)
            {
                lw = new LukWzoru(150, szer, H);
            }
            else
            {
                lw = new LukWzoru(0, szer, H);
            }
            for (int i = 0; i < ilPret; i++)
            {
                double wys = 0;
                double odsuniecie;
                // This is the distance from the bar's centre (left edge + 20) to the centre of
                // szer. LukWzoru turns it into the bar length, and the same length is used for the
                // right leaf's bar.
                odsuniecie = szer/2 - o1 - i * rozstaw - szerProfilWyp/2;
                wys = lw.LiczDlugoscProfiluWPozycji(odsuniecie);
                ZakonczeniePreta ZZP = new ZakonczeniePreta(new Point(xLewe + DRamy + o1 + i * rozstaw, PktWstaw.Y + H - wys)) { grot = Grot.AL, szerokoscZaslepki = szerProfilWyp };
                // WybierzZakonczeniePreta returns the end piece actually used, and the bar is
                // shortened by that piece's SkrocPretODlugosc.
                ZZP = ZZP.WybierzZakonczeniePreta();
                KsztaltownikPionowy PP = new KsztaltownikPionowy
                {
                    DlugoscKszt = wys - ZZP.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xLewe + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                // Closed ends shorten the bar by 130 and raise its bottom by 65. This leaves 65
                // clear at the bottom and 65 below the cap position at the top, and the end piece
                // is not drawn.
                if (CzyZakonczenieZamkniete)
                {
                    PP.DlugoscKszt -= 2 * DRamy + 10;
                    PP.YDolnejKrawedziKszt -= DRamy +5;
                }
                elemBD.AddToList(PP);
                if (!CzyZakonczenieZamkniete)
                {
                    elemBD.AddToList(ZZP);
                }
                // The right leaf's bar is placed o1 + i·rozstaw in from the inner face of the
                // right outer stile and gets the same length wys.
                ZakonczeniePreta ZZP2 = new ZakonczeniePreta(new Point(PktWstaw.X + L - DRamy - DZawias - o1 - i * rozstaw, PktWstaw.Y + H - wys)) { grot = Grot.AL, szerokoscZaslepki = szerProfilWyp };
                ZZP2 = ZZP2.WybierzZakonczeniePreta();
                KsztaltownikPionowy PPP = new KsztaltownikPionowy
                {
                    DlugoscKszt = wys - ZZP2.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + L - DRamy - DZawias - o1 - i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                if (CzyZakonczenieZamkniete)
                {
                    PPP.DlugoscKszt -= 2 * DRamy + 10;
                    PPP.YDolnejKrawedziKszt -= DRamy + 5;
                }
                elemBD.AddToList(PPP);
                if (!CzyZakonczenieZamkniete)
                {
                    elemBD.AddToList(ZZP2);
                }
            }
            // A lock is drawn for manual gates, and for pre-powered gates only when a lock type is
            // chosen.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point pktZ = new Point(0, 0);
                bool zamPrawa = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock sits 24.54 outside the active leaf's inner edge, at height Hk above
                    // the bottom edge. For active L it is left of the gap and flagged as
                    // right-hand.
                    pktZ = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.54, PktWstaw.Y + H - Hk);
                    zamPrawa = true;
                }
                else
                {
                    pktZ = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + 24.54 , PktWstaw.Y + H - Hk);
                    zamPrawa = false;
                }
                Zamek zamekPion = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamPrawa,
                    pktWstawienia = pktZ
                };
                elemBD.AddToList(zamekPion);
                // The handle shares the lock's point and takes the size chosen from H in
                // LiczParametry.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba ant = new Antaba
                    {
                        pktWstawienia = pktZ,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L,
                        antaba = antaba
                    };
                    elemBD.AddToList(ant);
                }
            }
            // The masks cover 80 at each outer edge, starting at PktWstaw.X and ending at
            // PktWstaw.X + L, with the outer stiles' height H1.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow ceownik = new MaskownicaZawiasow
                {
                    XWstaw = xLewe - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true


                };
                elemBD.AddToList(ceownik);
                MaskownicaZawiasow ceownik1 = new MaskownicaZawiasow
                {
                    XWstaw = x + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true

                };
                elemBD.AddToList(ceownik1);
            }
            // By default the mailbox's top is wysPG + DRamy below PktWstaw.Y.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrz = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki = PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = 0, xStartSkrzydla = 0, szerokoscSkrzydla = 0;
                // Any PolozenieSkrzynki value whose name contains "SL" puts the mailbox on the
                // left leaf; every other value uses the right one. Both starting points are the
                // inner faces of the outer stiles.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = xLewe + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else
                {
                    xStartSkrzydla = PktWstaw.X + L - DRamy - DZawias;
                    szerokoscSkrzydla = SoP;
                }

                // With closed ends, heights above 1500 move the mailbox. In the bands 1500–1600
                // and above 1800 its top is 1450 above the bottom edge, and for H = 2000 that is
                // PktWstaw.Y + 550. Between 1600 and 1800 its top is wysPG2 + 5 below the top
                // rail. A height of 1500 or less keeps the default.
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        ySkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                }
                // The horizontal position comes from the leaf start, the leaf width and the
                // mailbox width. The vertical position is the one worked out above.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrz.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.pionowy);
                skrz.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrz.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrz);
            }
            return elemBD;

        }
    }
}
