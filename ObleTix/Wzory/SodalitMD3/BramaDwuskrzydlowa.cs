/*
 * Builds the drawing of a two-leaf gate from parameters decoded out of an XML object. The
 * constructor runs three steps in a fixed order: decode the parameters, derive the leaf, hinge,
 * lock and closing-angle sizes, then count the bars from the leaf width. Every result is kept in
 * inherited fields and in the three private fields, not passed between methods.
 * GetElementKonstrukcji later reads that state to add hinges, frame profiles, crossbars, the
 * closing angle, bars, lock, masking profiles and a mailbox to one ElementKonstrukcji, mirroring
 * each left-leaf part for the right leaf. PoliczPrety needs SoL and rozstaw, so it must run after
 * LiczParametry.
 */
using System;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.SodalitMD3
{
    /// <summary>
    /// Two-leaf gate pattern for the SodalitMD3 family; all sizes are set once by the constructor
    /// and only read when the element is built.
    /// </summary>
    class BramaDwuskrzydlowa : SodalitMD3Main
    {
        #region Zmienne

        /// <summary>
        /// Element being assembled; GetElementKonstrukcji creates a new one on each call, so
        /// calling it again does not stack parts onto an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Remembers masonry-post mounting after LiczParametry overwrites typMontazuFurtkaBrama; it
        /// adds 40 to the hinge space, moves the hinges 40 inward and adds the two 40-wide mounting
        /// channels.
        /// </summary>
        private bool slupekMurkowy;
        /// <summary>
        /// Pull-handle size chosen from H in LiczParametry; used only when the handle type is
        /// Antaba.
        /// </summary>
        private RodzajAntaba antaba;

        #endregion Zmienne

        #region Konstruktor

        public BramaDwuskrzydlowa(object xml)
        {
            // Decoding must come first, because both calculation steps read the dimensions and
            // options it fills in.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        #endregion Konstruktor

        #region Metody

        /// <summary>
        /// Derives every construction size from the decoded L, H and options, and stores them in
        /// fields for PoliczPrety and GetElementKonstrukcji.
        /// </summary>
        private void LiczParametry()
        {
            // The flag is captured before the mounting type is replaced, because afterwards
            // typMontazuFurtkaBrama no longer shows that a masonry post was chosen.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            #region Parametry konstrukcyjne

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            // Opening towards the street switches to glued pin hinges, whatever mounting type the
            // lines above left in place.
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Konstrukcje.PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;

            // Fixed sections for this pattern: 40-wide infill bars, 60-deep frame profiles and
            // bars spaced 100 apart, measured between their left edges.
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            DRamy = 60;

            ProfilPoprzeczki = "60x60x2.0";

            PrzekrojKonstrukcji = "60x60x2.0";

            rozstaw = 100;


            rodzajZawiasow = RodzajZawiasu.M16;

            // The gap between the two leaves is used in the leaf width here and later to place the
            // closing angle and the lock about the gate centre.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            // The 40 added for a masonry post matches the width of the mounting channels drawn at
            // both gate edges.
            DZawias = GetPrzestrzenNaZawias();
            if (slupekMurkowy)
                DZawias += 40;

            // Each leaf gets half the opening, minus half the gap and the hinge space. With
            // L=3000, SMiedzySkrzydl=20 and DZawias=50, SsL=1500-10-50=1440, and the infill width
            // SoL=1440-2*60=1320.
            SsL = (L / 2) - (SMiedzySkrzydl / 2) - DZawias;


            SsP = SsL;
            SoL = SsL - (DRamy * 2);
            SoP = SoL;

            // H1 is the height of the outer, hinge-side posts; with an arch they are lowered by
            // the arch height, while the inner posts keep the full H.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            // Lock height from the bottom is stepped above 1210 and falls one-for-one below it.
            // For example, H1=1150 gives Hk=940-60=880, and H1=1400 gives 1020.
            if (H1 > 1600)
                Hk = 1100;
            else if (H1 > 1300)
                Hk = 1020;
            else if (H1 > 1210)
                Hk = 940;
            else
                Hk = (940 - (1210 - H1));


            // The handle size depends on H, not H1, and the ranges alternate. H=1310 gives a600,
            // H=1350 gives a680 and anything above 1380 gives a800.
            if (H <= 1240)
                antaba = RodzajAntaba.a600;
            else if (H <= 1300)
                antaba = RodzajAntaba.a680;
            else if (H <= 1320)
                antaba = RodzajAntaba.a600;
            else if (H <= 1380)
                antaba = RodzajAntaba.a680;
            else
                antaba = RodzajAntaba.a800;

            #region Katownik domkniecia
            // The closing angle depends on the drive. Without a drive, or a pre-drive setup with a
            // lock chosen, it is the 60x41 profile, and those are the same cases in
            // which the lock is drawn below. All other cases get the lighter 30x30.
            switch (NapedBramy)
            {
                case RodzajNapeduBramy.Naped:
                    LKatownikDomyk = 30;
                    ProfilKatownikDomyk = "30x30";
                    break;
                case RodzajNapeduBramy.PodNaped:                    
                    if(zamek == RodzajZamka.brak)
                    {
                        LKatownikDomyk = 30;
                        ProfilKatownikDomyk = "30x30";
                    }
                    else
                    {
                        LKatownikDomyk = 60;
                        ProfilKatownikDomyk = "60x41";
                    }
                    break;
                case RodzajNapeduBramy.Reczna:
                default:
                    LKatownikDomyk = 60;
                    ProfilKatownikDomyk = "60x41";                    
                    break;
            }
            #endregion Katownik domkniecia

            // The closing angle always runs the full gate height, arched or not.
            HkatownikDomyk = H;
            #endregion Parametry konstrukcyjne
        }

        /// <summary>
        /// Counts the bars that fit across one leaf and centres them. With SoL=1320 and
        /// rozstaw=100, the remainder 20 is under 70, so there are 13 bars and o1=(1320-1200)/2=60.
        /// With SoL=1375, the remainder 75 adds a 14th bar, and o1=(1375-1300)/2=37.5.
        /// </summary>
        private void PoliczPrety()
        {
            // The cast drops the fractional part, so only whole spacings count before the
            // remainder test.
            ilPret = (int)(SoL / rozstaw);
            if (((SoL % rozstaw) >= 70))
                ilPret = ilPret + 1;
            o1 = (SoL - ((ilPret - 1) * rozstaw)) / 2;
        }

        /// <summary>
        /// Assembles the complete gate drawing from the fields set by the constructor. The left
        /// leaf is built first, then its mirror on the right, followed by shared parts and the
        /// optional lock, masking profiles and mailbox.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            #region Parametry globalne
            #region NapedBramy

            // The drive crossbar position is recorded before validation, so it is present even
            // when the element falls back to the individual-design drawing.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            #endregion NapedBramy
            #endregion Parametry globalne

            // If validation fails, the returned element holds only the individual-design marker
            // plus any value already recorded, and no gate parts.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            #region Lewe skrzydlo bramy

            // The left outer post starts right after the hinge space; this X anchors every other
            // left-leaf part.
            double XPozycjiZawiasaLewegoSkrzydla = PktWstaw.X + DZawias;
            Point pktPozycjaZawiasLSDolnego = new Point(0, 0),
                pktPozycjaZawiasLSGornego = new Point(0, 0);

            // Hinges sit at the gate edge, moved 40 inward by a masonry post.
            double XZawiasuLewy = PktWstaw.X;
            if (slupekMurkowy)
                XZawiasuLewy += 40;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                XZawiasuLewy += DZawias;

            // Both left hinges share one X. With H=1500 and DRamy=60, their Y values are 900 and
            // 1380 below PktWstaw.Y. The first is 40 above the level used for the middle 80x20
            // crossbar.
            pktPozycjaZawiasLSDolnego = new Point(XZawiasuLewy, PktWstaw.Y + (H / 2) + DRamy + 90 - 40);
            pktPozycjaZawiasLSGornego = new Point(XZawiasuLewy, PktWstaw.Y + H - DRamy - 60);

            elemBD.AddToList(new Zawias()
            {
                pktWstawienia = pktPozycjaZawiasLSDolnego,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            });
            // Anchors are added only for the glued hinge type, at the same points as their hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa() { PktWstawienia = pktPozycjaZawiasLSDolnego, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false });
            }
            elemBD.AddToList(new Zawias()
            {
                pktWstawienia = pktPozycjaZawiasLSGornego,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            });
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa() { PktWstawienia = pktPozycjaZawiasLSGornego, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false });
            }
            // The outer post ends at the bottom edge (Y+H) and is H1 long, so with an arch its top
            // is lowered; the end cap below is placed at that lowered top.
            elemBD.AddToList(new ProfilZewSL()
            {
                XWstaw = XPozycjiZawiasaLewegoSkrzydla,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });
            // The cap is centred on the post by offsetting its point by half the frame depth.
            elemBD.AddToList(new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(XPozycjiZawiasaLewegoSkrzydla + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            });
            // The inner post stands past the infill width, at the leaf's centre-side edge, and
            // keeps the full height H.
            elemBD.AddToList(new ProfilWewSL()
            {
                XWstaw = XPozycjiZawiasaLewegoSkrzydla + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });
            elemBD.AddToList(new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(XPozycjiZawiasaLewegoSkrzydla + DRamy + SoL + (DRamy / 2), PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            });
            #region Dolny prostokatny
            // The bottom crossbar spans only the infill width between the two posts, raised by
            // odsunYDol from the gate's bottom edge.
            elemBD.AddToList(new ProfilDolny()
            {
                XWstaw = XPozycjiZawiasaLewegoSkrzydla + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 180,
            });
            // The middle 80x20 crossbar sits a fixed distance below half the height; the lower
            // hinges are derived from the same level.
            elemBD.AddToList(new ProfilDolny()
            {
                XWstaw = XPozycjiZawiasaLewegoSkrzydla + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + (H / 2) + DRamy + 90,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
                SzerokoscProfil = 80,
            });
            #endregion Dolny prostokatny
            #endregion Lewe skrzydlo bramy

            #region Prawe skrzydlo bramy

            // Mirror of the left leaf: L - DZawias - DRamy is the left edge of the right outer
            // post, so the post ends exactly at the hinge space.
            double XPozycjiZawiasaPrawegoSkrzydla = PktWstaw.X + L - DZawias - DRamy;
            Point pktPozycjaZawiasPSDolnego = new Point(0, 0),
                pktPozycjaZawiasPSGornego = new Point(0, 0);

            // The right hinge X starts at the far gate edge and is moved inward by the same
            // amounts as on the left.
            double XZawiasuPrawy = PktWstaw.X + L;
            if (slupekMurkowy)
                XZawiasuPrawy -= 40;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                XZawiasuPrawy -= DZawias;

            pktPozycjaZawiasPSDolnego = new Point(XZawiasuPrawy, PktWstaw.Y + (H / 2) + DRamy + 90 - 40);
            pktPozycjaZawiasPSGornego = new Point(XZawiasuPrawy, PktWstaw.Y + H - DRamy - 60);

            elemBD.AddToList(new Zawias()
            {
                pktWstawienia = pktPozycjaZawiasPSDolnego,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            });
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa() { PktWstawienia = pktPozycjaZawiasPSDolnego, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true });
            }
            elemBD.AddToList(new Zawias()
            {
                pktWstawienia = pktPozycjaZawiasPSGornego,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            });
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa() { PktWstawienia = pktPozycjaZawiasPSGornego, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true });
            }

            elemBD.AddToList(new ProfilZewSP()
            {
                XWstaw = XPozycjiZawiasaPrawegoSkrzydla,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });
            elemBD.AddToList(new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(XPozycjiZawiasaPrawegoSkrzydla + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            });

            // Because SsP = SoP + 2*DRamy, this X equals XPozycjiZawiasaPrawegoSkrzydla - SoP -
            // DRamy, which puts the inner post just left of the right infill span.
            elemBD.AddToList(new ProfilWewSP()
            {
                XWstaw = XPozycjiZawiasaPrawegoSkrzydla + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });
            elemBD.AddToList(new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(XPozycjiZawiasaPrawegoSkrzydla + DRamy - SsP + (DRamy / 2), PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            });
            #region Dolny prostokatny
            // The negative length pairs with an XWstaw at the right outer post, whose infill lies
            // to its left, unlike the left leaf's positive SoL.
            elemBD.AddToList(new ProfilDolny()
            {
                XWstaw = XPozycjiZawiasaPrawegoSkrzydla,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 180,
            });
            elemBD.AddToList(new ProfilDolny()
            {
                XWstaw = XPozycjiZawiasaPrawegoSkrzydla,
                YDolnejKrawedzi = PktWstaw.Y + (H / 2) + DRamy + 90,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
                SzerokoscProfil = 80,
            });
            #endregion Dolny prostokatny
            #endregion Prawe skrzydlo bramy

            #region CeownikMontazowy
            // The mounting channels take the 40 reserved at each gate edge; they have the
            // outer-post height H1.
            if (slupekMurkowy)
            {
                elemBD.AddToList(new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                });
                elemBD.AddToList(new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                });
            }
            #endregion CeownikMontazowy

            #region Katownik domkniecia - do generacji KatownikBoczny

            Point pktPoczatkowyKatownikaDomykajacego = new Point(0, 0);
            // The closing angle is placed against the gap on one side depending on the active
            // leaf. With L=3000, gap 20 and LKatownikDomyk=60, its X is 1450 for an active left
            // leaf and 1490 otherwise.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            { pktPoczatkowyKatownikaDomykajacego = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2) - LKatownikDomyk, PktWstaw.Y + H); }
            else
            { pktPoczatkowyKatownikaDomykajacego = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2), PktWstaw.Y + H); }

            elemBD.AddToList(new KatownikDomykajacy()
            {
                XWstaw = pktPoczatkowyKatownikaDomykajacego.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktPoczatkowyKatownikaDomykajacego.Y
            });
            #endregion Katownik domkniecia - do generacji KatownikBoczny

            #region Wypelnienia            
            // Width between the two outer posts, covering both infills, both inner posts and the
            // gap. The arch is laid over this width so that both leaves share one curve.
            double Dlugosc = L - (2 * DZawias) - (2 * DRamy);

            LukWzoru lk;

            if (CzyLuk)
                lk = new LukWzoru(150, Dlugosc, H);
            else
                lk = new LukWzoru(0, Dlugosc, H);

            // Each pass draws bar i of the left leaf and its mirror on the right; both use the
            // same dlPret, so the arch stays symmetric.
            for (int i = 0; i < ilPret; i++)
            {

                double dlPret = H;
                double xPos = 0;

                // odleglosc do srodka poczatkowej sztabki
                xPos = Dlugosc / 2 - o1 - (i * rozstaw) - (szerProfilWyp / 2);
                // obliczenia wysokosci sztabki w zalezności od położenia na osi X
                dlPret = lk.LiczDlugoscProfiluWPozycji(xPos);

                ZakonczeniePreta zakonczenieL = new ZakonczeniePreta(new Point(XPozycjiZawiasaLewegoSkrzydla + DRamy + o1 + (i * rozstaw), PktWstaw.Y + H - dlPret))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };
                // The chosen end piece decides how much the bar is shortened below, so it must be
                // selected before the bar is built.
                zakonczenieL = zakonczenieL.WybierzZakonczeniePreta();

                KsztaltownikPionowy wypelnienieL = new KsztaltownikPionowy()
                {
                    DlugoscKszt = dlPret - zakonczenieL.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XPozycjiZawiasaLewegoSkrzydla + DRamy + o1 + (i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                // A closed ending drops the end caps, shortens the bar by 2*DRamy+10 and raises
                // its bottom by DRamy+5. This leaves a DRamy+5 clearance at each end, inside the
                // frame.
                if (CzyZakonczenieZamkniete)
                {
                    wypelnienieL.DlugoscKszt = wypelnienieL.DlugoscKszt - (2 * DRamy + 10);
                    wypelnienieL.YDolnejKrawedziKszt = wypelnienieL.YDolnejKrawedziKszt - (DRamy + 5);
                }

                elemBD.AddToList(wypelnienieL);

                if (!CzyZakonczenieZamkniete)
                    elemBD.AddToList(zakonczenieL);


                // The right bar is placed by subtracting the same offsets from the right outer
                // post's X, mirroring the left bar.
                ZakonczeniePreta zakonczenieP = new ZakonczeniePreta(new Point(XPozycjiZawiasaPrawegoSkrzydla - o1 - (i * rozstaw), PktWstaw.Y + H - dlPret))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };
                zakonczenieP = zakonczenieP.WybierzZakonczeniePreta();

                KsztaltownikPionowy wypelnienieP = new KsztaltownikPionowy()
                {
                    DlugoscKszt = dlPret - zakonczenieP.SkrocPretODlugosc(),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XPozycjiZawiasaPrawegoSkrzydla - o1 - (i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                if (CzyZakonczenieZamkniete)
                {
                    wypelnienieP.DlugoscKszt = wypelnienieP.DlugoscKszt - (2 * DRamy + 10);
                    wypelnienieP.YDolnejKrawedziKszt = wypelnienieP.YDolnejKrawedziKszt - (DRamy + 5);
                }

                elemBD.AddToList(wypelnienieP);

                if (!CzyZakonczenieZamkniete)
                    elemBD.AddToList(zakonczenieP);
            }

            // The lock and handle are drawn only when no drive is fitted, or on a pre-drive setup
            // with a lock chosen.
            if ((NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak)))
            {
                #region Zagarniacz prawy
                #region Zagarniacz
                Point PktPoczatkowyZamek = new Point(0, 0);
                bool ZamekPoPrawej = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    PktPoczatkowyZamek = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2) - 24.54, PktWstaw.Y + H - Hk);
                    ZamekPoPrawej = true;
                }
                else
                {
                    PktPoczatkowyZamek = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2) + 24.54, PktWstaw.Y + H - Hk);
                    ZamekPoPrawej = false;
                }
                elemBD.AddToList(new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = ZamekPoPrawej,
                    pktWstawienia = PktPoczatkowyZamek
                });
                #endregion Zagarniacz

                #region Antaba
                // The pull handle uses the same point as the lock and the same side rule, and
                // takes the size chosen from H.
                if (klamka == RodzajKlamki.Antaba)
                {
                    elemBD.AddToList(new Antaba() { pktWstawienia = PktPoczatkowyZamek, antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L, antaba = antaba });
                }
                #endregion Antaba
                #endregion Zagarniacz prawy
            }


            #endregion Wypelnienia            

            #region Katownik bokowy
            // The masking profiles come out flush with the gate edges: left at
            // XPozycjiZawiasaLewegoSkrzydla - DZawias = PktWstaw.X, right at PktWstaw.X + L - 80,
            // each 80 wide and H1 tall.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                #region Katowniki maskujace zawiasy
                elemBD.AddToList(new MaskownicaZawiasow()
                {
                    XWstaw = XPozycjiZawiasaLewegoSkrzydla - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                });
                elemBD.AddToList(new MaskownicaZawiasow()
                {
                    XWstaw = XPozycjiZawiasaPrawegoSkrzydla + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                });
                #endregion Katowniki maskujace zawiasy
            }
            #endregion Katownik bokowy


            #region Skrzynka na listy
            // The mailbox goes on the leaf whose position enum name contains "SL", otherwise on
            // the right leaf. By default its Y is wysPG + DRamy below the top.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                double YPolSkrzynki = PktWstaw.Y + wysPG + DRamy;
                double XPolSkrzynki = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;

                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = XPozycjiZawiasaLewegoSkrzydla + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else
                {
                    xStartSkrzydla = XPozycjiZawiasaPrawegoSkrzydla;
                    szerokoscSkrzydla = SoP;
                }


                // With a closed ending the mailbox height is overridden by H band. It is placed
                // 1450 above the bottom edge for 1500 < H <= 1600 or H > 1800, and just below the
                // top frame and wysPG2 for 1600 < H <= 1800. At H <= 1500 it keeps the default.
                if (this.CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        YPolSkrzynki = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        YPolSkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        YPolSkrzynki = PktWstaw.Y + H - 1450;
                }

                // The X is worked out from the chosen leaf's start X, the box width and the leaf's
                // infill width.
                XPolSkrzynki = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrzynka.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.pionowy, 0);


                skrzynka.pktWstawienia = new Point(XPolSkrzynki, YPolSkrzynki);
                skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;

                elemBD.AddToList(skrzynka);
            }
            #endregion Skrzynka na listy


            return elemBD;
        }

        #endregion Metody
    }
}
