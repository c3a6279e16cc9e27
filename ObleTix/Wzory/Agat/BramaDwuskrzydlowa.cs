/*
 * Builds the drawing model of a two-leaf gate filled with vertical bars, both leaves made from the
 * same sizes and the right leaf mirrored from the gate's right edge. The constructor runs three
 * steps in a fixed order. It decodes the XML, then derives frame depth, leaf widths, rail heights,
 * lock height and closing angle into inherited fields, and finally fits the bar count and spacing
 * to the inner leaf width. GetElementKonstrukcji reads only those fields and adds profiles, rails,
 * hinges, the closing angle, bars, lock, hinge covers and an optional mailbox to one
 * ElementKonstrukcji. Y grows downward: bottom edges sit at PktWstaw.Y + H and the top at
 * PktWstaw.Y.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace ObleTix.Wzory.Agat
{
    /// <summary>
    /// Both leaves share one width (SsL = SsP) and one inner width (SoL = SoP), so one bar layout
    /// (ilPret, o1, rozstaw) serves both leaves.
    /// </summary>
    class BramaDwuskrzydlowa : AgatMain
    {
        /// <summary>
        /// Rebuilt from scratch on every GetElementKonstrukcji call, so repeated calls do not pile
        /// up elements.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Allows the bar count to change only once per instance. Nothing here clears it, so a
        /// second out-of-range result zeroes ilPret and no bars are drawn.
        /// </summary>
        private bool juzZmienianoIloscPretow;

        /// <summary>
        /// The order matters. PoliczPrety derives the bar count from SoL and the starting rozstaw,
        /// and LiczParametry sets both.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Derives every size GetElementKonstrukcji needs from H, L, the fill variant, the ending
        /// type and the drive and lock choices.
        /// </summary>
        private void LiczParametry()
        {
            UstawProfilWypelnienia(); //dobór odpowiedniego przekroju kształtownika wypełnienia w zależności od wymiarów danego okna
            // Starting bar pitch. PoliczRozstaw moves it in steps of 1 within about 108.2 to
            // 114.2, and resets it to this value when it changes the bar count.
            rozstaw = 112.2; //dystans (odległość) od siebie dwóch profili kształtowników wypełnienia
            WyznaczRodzajZawiasowBDWzoryPionowe();
            // Picks the frame depth DRamy. For example, H = 1500 and L = 5200 take the first
            // branch (30, or 40 for v15_15). H = 1800 with the same L fails both tests, because L
            // > 5000, and gets 50.
            if ((H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                if (WariantAgat == WariantWypelnieniaAgat.v15_15)
                {
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
                else
                {
                    DRamy = 30;
                    PrzekrojKonstrukcji = "50x30x2.0";
                }
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            // Each leaf is half the width, less half the gap and one hinge space. With L = 4000, a
            // gap of 20 and a hinge space of 40, SsL = 2000 - 10 - 40 = 1950, and with DRamy = 30
            // the space between the two uprights is SoL = 1950 - 60 = 1890.
            SsL = L / 2.0 - SMiedzySkrzydl / 2.0 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;
            // With an arch, the outer uprights are shortened by the arch height, while the inner
            // uprights keep the full H.
            if (CzyLuk == true)
                H1 = H - wysLuku;
            else
                H1 = H;
            // wysPG is the top rail's distance from the top, and wysPD places the bottom rail at H
            // - wysPD. wysPG2 is the further drop from the top rail to the extra rail.
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = (WariantAgat == WariantWypelnieniaAgat.v15_15) ? 235 : 250;
            // A closed ending pulls the top and bottom rails to within 5 of the edges and
            // recomputes the extra rail's drop to include DRamy.
            if (CzyZakonczenieZamkniete == true)
            {
                wysPG = 5;
                wysPD = 5 + DRamy;
                if (WariantAgat == WariantWypelnieniaAgat.v15_15)
                    wysPG2 = DRamy == 40 ? 230 + DRamy : 220 + DRamy;
                else
                    wysPG2 = DRamy == 30 ? 245 + DRamy : 225 + DRamy;
            }
            // Hk is the lock height measured up from the bottom edge, and it drops one for one
            // when H1 is short. With a closed ending and H1 = 1100, Hk = 1030 - 80 = 950. With an
            // open ending and H1 = 1200, Hk = 1030 - 90 = 940.
            if (CzyZakonczenieZamkniete == true)
                if (H1 < 1180)
                    Hk = 1030 - (1180 - H1);
                else
                    Hk = 1030;
            else if (H1 < 1290)
                Hk = 1030 - (1290 - H1);
            else
                Hk = 1030 - 0;
            // A drive, or a drive-ready gate with no lock, uses the narrow 30x30 closing angle;
            // every other case gets the 60x41 one.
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
            // The closing angle always spans the full height H, arch or not.
            HkatownikDomyk = H;
        }
        /// <summary>
        /// Sets the allowed side margin range and a first bar count before PoliczRozstaw tunes the
        /// spacing.
        /// </summary>
        private void PoliczPrety()
        {
            o1_ZakresMin = 42.5;
            o1_ZakresMax = 144.2;
            // The cast truncates. For example, SoL = 1890 gives 1890 / 112.2 = 16.84, so 16 bars.
            ilPret = (int)(SoL / rozstaw);
            PoliczRozstaw();
        }
        /// <summary>
        /// Fits ilPret bars at pitch rozstaw into SoL. It recurses while the hinge-side margin o1
        /// is outside o1_ZakresMin..o1_ZakresMax, first nudging the pitch, then changing the count
        /// once.
        /// </summary>
        private void PoliczRozstaw()
        {
            // Centres the bars, giving equal margins o1 (hinge side) and o1bis (meeting side). For
            // SoL = 1890 with 16 bars: (1890 - 15 × 112.2) / 2 = (1890 - 1683) / 2 = 103.5.
            o1 = Math.Round((SoL - (ilPret - 1) * rozstaw) / 2.0, 2);
            o1bis = o1;
            // With a lock, the meeting-side margin must be at least 107.5 for LAKQ and 97.5
            // otherwise, to clear the lock.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                double o1_Nowy = 0;
                if (zamek == RodzajZamka.LAKQ)
                    o1_Nowy = 107.5;
                else
                    o1_Nowy = 97.5;
                if (o1bis < o1_Nowy)
                {
                    // The shift keeps o1 + o1bis constant, so bars only slide toward the hinge.
                    // From 103.5 with LAKQ, ile = 4, giving o1 = 99.5 and o1bis = 107.5.
                    double ile = Math.Round(o1_Nowy - o1, 2);
                    o1 = Math.Round(o1 - ile, 2);
                    o1bis = Math.Round(o1bis + ile, 2);
                }
            }
            // The margin is too wide. A larger pitch spreads the bars further. Only once the pitch
            // reaches 114.2 is one bar added and the pitch reset.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    // The count was already changed once and the spacing still fails, so the leaf
                    // gets no bars instead of looping without end.
                    if (juzZmienianoIloscPretow == true)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret++;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw++;
                // These are fields, not locals, so after the recursive call returns, the check
                // below sees the final o1, which is already in range.
                PoliczRozstaw();
            }
            // The margin is too narrow, so the pitch is reduced. For example, SoL = 1800 with LAKQ
            // gives 16 bars and o1 = 58.5, shifted to 9.5. Pitches 111.2, 110.2 and 109.2 then
            // give 24.5, 39.5 and 54.5, and the last is accepted.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow == true)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret--;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw--;
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Builds the full gate. It draws the left leaf, then mirrors each part for the right leaf
        /// from XrPR, then adds shared parts: channels, closing angle, bars, lock, covers and
        /// mailbox.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            //ELEMENT NADRZĘDNY
            elemBD = new ElementKonstrukcji();
            // For a drive, this records the drive rail's distance from the bottom edge, wysPD +
            // 100 (200 with a closed ending) + DRamy, which matches where that rail is drawn
            // below.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + (CzyZakonczenieZamkniete == true ? 200 : 100) + DRamy);
            // Sizes outside this pattern's limits yield only a placeholder drawing, and none of
            // the parts below are added.
            if (SprawdzPoprawnosc(ref elemBD) == false) //Sprawdza czy dane konstrukcji nie są zbyt duże lub zbyt wąskie dla tego wzoru
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania()); //jeżeli wymiary przekraczają maksymalne wymiary to obiekt zostanie narysowany jako nie standardowy (kolor czerwony)
                return elemBD;
            }
            // Left edge of the left leaf's outer upright, one hinge space in from the insertion
            // point.
            double XrPL = PktWstaw.X + DZawias;
            //ELEMENTY KONSTRUKCJI
            //profil pionowy rama lewa zewnętrzna
            Konstrukcje.Rama.ProfilRamy profZewL = new Konstrukcje.Rama.ProfilZewSL() { XWstaw = XrPL, DlugoscProfil = H1, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            // The outer upright is H1 long with its bottom at PktWstaw.Y + H, so its top, where
            // the cap goes, is at PktWstaw.Y + H - H1.
            elemBD.AddToList(profZewL);
            //zaślepienie profilu pionowego rama lewa zewnętrzna
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe zakKszt = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe() { pktWstawienia = new Point(XrPL + DRamy / 2, PktWstaw.Y + H - H1), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 10 };
            elemBD.AddToList(zakKszt);
            //profil pionowy rama prawa wewnętrzna
            Konstrukcje.Rama.ProfilRamy profZewP = new Konstrukcje.Rama.ProfilWewSL() { XWstaw = XrPL + DRamy + SoL, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            // The inner upright sits just past the SoL span, is full height H, and is capped at
            // PktWstaw.Y.
            elemBD.AddToList(profZewP);
            //zaślepienie profilu pionowego rama prawa wewnętrzna
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe zakKszt2 = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe() { pktWstawienia = new Point(XrPL + DRamy + SoL + DRamy / 2, PktWstaw.Y), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 10 };
            elemBD.AddToList(zakKszt2);
            //listy dodatkowe
            List<Poprzeczka> poprzeczkiZaksztaltowankiPoziome = new List<Poprzeczka>();
            //poprzeczki dolne i górne w skrzydle L
            Poprzeczka poprGLewe = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = XrPL + DRamy,
                wysokoscMontazu = CzyLuk == true ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprGLewe);
            // Rails enter the list that bars receive as PoprzeczkiKolizyjne only with an open
            // ending. With a closed ending, the bars are instead shortened to fit between the
            // rails.
            if (CzyZakonczenieZamkniete == false)
                poprzeczkiZaksztaltowankiPoziome.Add(poprGLewe);
            // The bottom rail's top edge sits wysPD above the bottom edge.
            Poprzeczka poprDLewe = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = XrPL + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprDLewe);
            if (CzyZakonczenieZamkniete == false)
                poprzeczkiZaksztaltowankiPoziome.Add(poprDLewe);
            //poprzeczki dodatkowe
            if (H > 1700 || (CzyZakonczenieZamkniete == true && H > 1600))
            {
                // This extra rail is for tall leaves: above 1700, or above 1600 with a closed
                // ending. It sits wysPG2 below the top rail, and lower still by the arch height
                // when arched.
                Poprzeczka poprDodL = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = XrPL + DRamy,
                    wysokoscMontazu = CzyLuk == true ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprDodL);
                poprzeczkiZaksztaltowankiPoziome.Add(poprDodL);
            }
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // The drive rail sits 100 + DRamy above the bottom rail's position, or 200 + DRamy
                // with a closed ending.
                Poprzeczka poprDodL = new PoprzeczkaDodatkowa() { Dp = SoL, Gp = DRamy, X = XrPL + DRamy, wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji };
                if (CzyZakonczenieZamkniete == true)
                    poprDodL = new PoprzeczkaDodatkowa() { Dp = SoL, Gp = DRamy, X = XrPL + DRamy, wysokoscMontazu = PktWstaw.Y + H - wysPD - 200 - DRamy, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji };
                elemBD.AddToList(poprDodL);
                poprzeczkiZaksztaltowankiPoziome.Add(poprDodL);
            }
            //Wyznaczenie punktu wstawienia dla lewego skrzydła ZAWIAS GÓRNY
            Point pDG = new Point(0, 0);
            Point pDS = new Point(0, 0);
            Point pDD = new Point(0, 0);
            // Hinge x starts at the gate's outer edge. It moves in by the 20-wide channel, or by
            // the whole hinge space for 180-degree hinges.
            double ZawGDx = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                ZawGDx += 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                ZawGDx += DZawias;
            // The top and extra hinge points are centred on their rails' depth, DRamy / 2 below
            // each rail's mounting height.
            if (CzyLuk == true)
                pDG = new Point(ZawGDx, PktWstaw.Y + wysLuku + wysPG + DRamy / 2);
            else
                pDG = new Point(ZawGDx, PktWstaw.Y + wysPG + DRamy / 2);
            // Despite the S in its name, pDS is the bottom hinge, centred on the bottom rail.
            pDS = new Point(ZawGDx, PktWstaw.Y + H - wysPD + DRamy / 2);
            if (CzyLuk == true)
                pDD = new Point(ZawGDx, PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2);
            else
                pDD = new Point(ZawGDx, PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);
            // A closed ending ignores the rail positions and uses fixed hinge heights: 200 from
            // the top, 200 from the bottom and 500 from the top.
            if (CzyZakonczenieZamkniete == true)
            {
                pDG = new Point(ZawGDx, PktWstaw.Y + 200);
                pDS = new Point(ZawGDx, PktWstaw.Y + H - 200);
                pDD = new Point(ZawGDx, PktWstaw.Y + 500);
            }//elementy konstrukcji: zawias górny, dolny i dodatkowy
            // The top and bottom hinges are always drawn. The third, on pDD, is added only for
            // gates over 1700 high and 5500 wide.
            Zawias zawGL = new Zawias() { pktWstawienia = pDG, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawGL);
            // Only glued hinges get an anchor drawn at the same point as the hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kGL = new Kotwa() { PktWstawienia = pDG, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kGL);
            }
            Zawias zawDL = new Zawias() { pktWstawienia = pDS, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawDL);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kDL = new Kotwa() { PktWstawienia = pDS, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kDL);
            }
            if (H > 1700 && L > 5500)
            {
                Zawias zawDodL2 = new Zawias() { pktWstawienia = pDD, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
                elemBD.AddToList(zawDodL2);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kDodL2 = new Kotwa() { PktWstawienia = pDD, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                    elemBD.AddToList(kDodL2);
                }
            }
            //profil pionowy rama prawa zewnętrzna
            double XrPR = PktWstaw.X + L - DZawias - DRamy;
            // Left edge of the right leaf's outer upright, mirroring XrPL from the gate's right
            // edge.
            Konstrukcje.Rama.ProfilRamy profZewPP = new Konstrukcje.Rama.ProfilZewSP() { XWstaw = XrPR, DlugoscProfil = H1, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(profZewPP);
            //zaślepienie profilu pionowego rama prawa zewnętrzna
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe zakKsztPP = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe() { pktWstawienia = new Point(XrPR + DRamy / 2, PktWstaw.Y + H - H1), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 10 };
            elemBD.AddToList(zakKsztPP);
            //profil pionowy rama lewa wewnętrzna
            Konstrukcje.Rama.ProfilRamy profZewLP = new Konstrukcje.Rama.ProfilWewSP() { XWstaw = XrPR + DRamy - SsP, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            // XrPR + DRamy - SsP equals XrPR - SoP - DRamy because SsP = SoP + 2 × DRamy, so this
            // inner upright ends exactly where the right leaf's rails begin.
            elemBD.AddToList(profZewLP);
            //zaślepienie profilu pionowego rama lewa wewnętrzna
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe sl = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPionowe() { pktWstawienia = new Point(XrPR + DRamy - SsP + DRamy / 2, PktWstaw.Y), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 10 };
            elemBD.AddToList(sl);
            //listy dodatkowe
            List<Poprzeczka> poprzeczkiZaksztaltowankiPoziomePP = new List<Poprzeczka>();
            //poprzeczki dolne i górne w skrzydle P
            Poprzeczka poprGLP = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = XrPR - SoP,
                wysokoscMontazu = CzyLuk == true ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            // Right-leaf rails run from XrPR - SoP to XrPR, filling the span between the two right
            // uprights. They follow the same collision-list rule as the left leaf.
            elemBD.AddToList(poprGLP);
            if (CzyZakonczenieZamkniete == false)
                poprzeczkiZaksztaltowankiPoziomePP.Add(poprGLP);
            Poprzeczka poprDLP = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = XrPR - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprDLP);
            if (CzyZakonczenieZamkniete == false)
                poprzeczkiZaksztaltowankiPoziomePP.Add(poprDLP);
            //poprzeczki dodatkowe
            if (H > 1700 || (CzyZakonczenieZamkniete == true && H > 1600))
            {
                Poprzeczka poprDodP = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = XrPR - SoP,
                    wysokoscMontazu = CzyLuk == true ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprDodP);
                poprzeczkiZaksztaltowankiPoziomePP.Add(poprDodP);
            }
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka poprDodP = new PoprzeczkaDodatkowa() { Dp = SoP, Gp = DRamy, X = XrPR - SoP, wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji };
                if (CzyZakonczenieZamkniete == true)
                    poprDodP = new PoprzeczkaDodatkowa() { Dp = SoP, Gp = DRamy, X = XrPR - SoP, wysokoscMontazu = PktWstaw.Y + H - wysPD - 200 - DRamy, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji };
                elemBD.AddToList(poprDodP);
                poprzeczkiZaksztaltowankiPoziomePP.Add(poprDodP);
            }//Wyznaczenie punktu wstawienia dla prawego skrzydła ZAWIAS GÓRNY
            Point pDGP = new Point(0, 0);
            Point pDSP = new Point(0, 0);
            Point pDDP = new Point(0, 0);
            // The right hinge x is mirrored: it starts at the gate's right edge and moves left by
            // the channel width or the hinge space.
            double ZawGDxP = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                ZawGDxP -= 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                ZawGDxP -= DZawias;
            if (CzyLuk == true) pDGP = new Point(ZawGDxP, PktWstaw.Y + wysLuku + wysPG + DRamy / 2);
            else pDGP = new Point(ZawGDxP, PktWstaw.Y + wysPG + DRamy / 2);
            pDSP = new Point(ZawGDxP, PktWstaw.Y + H - wysPD + DRamy / 2);
            if (CzyLuk == true) pDDP = new Point(ZawGDxP, PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2);
            else pDDP = new Point(ZawGDxP, PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);
            if (CzyZakonczenieZamkniete == true)
            {
                pDGP = new Point(ZawGDxP, PktWstaw.Y + 200);
                pDSP = new Point(ZawGDxP, PktWstaw.Y + H - 200);
                pDDP = new Point(ZawGDxP, PktWstaw.Y + 500);
            }			//elementy konstrukcji: zawias górny, dolny i dodatkowy
            Zawias zawGP = new Zawias() { pktWstawienia = pDGP, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawGP);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kGP = new Kotwa() { PktWstawienia = pDGP, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kGP);
            }
            Zawias zawDP = new Zawias() { pktWstawienia = pDSP, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawDP);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kDP = new Kotwa() { PktWstawienia = pDSP, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kDP);
            }
            if (H > 1700 && L > 5500)
            {
                Zawias zawDodP2 = new Zawias() { pktWstawienia = pDDP, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
                elemBD.AddToList(zawDodP2);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kDodP2 = new Kotwa() { PktWstawienia = pDDP, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                    elemBD.AddToList(kDodP2);
                }
            }
            // Channel-strip mounting adds one 20-wide channel flush with each outer edge of the
            // gate, H1 long.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cmz = new CeownikMontazowyZawias() { XWstaw = PktWstaw.X, DlugoscCeownik = H1, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(cmz);
                CeownikMontazowyZawias cmz2 = new CeownikMontazowyZawias() { XWstaw = PktWstaw.X + L - 20, DlugoscCeownik = H1, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(cmz2);
            }
            // The closing angle sits flush against the inner upright of the leaf that is not
            // active and reaches across the gap. Centre + gap / 2 is the right leaf's inner face,
            // and centre - gap / 2 is the left leaf's.
            Point pskl = new Point(0, 0);
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                pskl = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            else
                pskl = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            Konstrukcje.Rama.ProfilRamy rk = new Konstrukcje.Rama.KatownikDomykajacy() { XWstaw = pskl.X, DlugoscProfil = H, PrzekrojProfil = ProfilKatownikDomyk, RysowacWypelnienie = true, SzerokoscProfil = LKatownikDomyk, YDolnejKrawedzi = pskl.Y };
            elemBD.AddToList(rk);
            //RĄK PRZEKŁADKI
            double SMiedzy = L - 2.0 * DZawias - 2 * DRamy;
            // SMiedzy is the span between the two outer uprights' inner faces. LukWzoru turns a
            // bar's horizontal offset within that span into the bar length at that position.
            LukWzoru lw = CzyLuk == true ? new LukWzoru(150, SMiedzy, H) : new LukWzoru(0, SMiedzy, H);
            // Each pass draws one bar in each leaf at mirrored offsets. When ilPret is 0, no bars
            // are drawn.
            for (int i = 0; i < ilPret; i++)
            {
                double dlProfWyp = H;
                double dlObr = 0;
                // This is the horizontal distance from the middle of SMiedzy to bar i. Because the
                // right bar mirrors it, the same length serves both.
                dlObr = SMiedzy / 2 - o1 - i * rozstaw - szerProfilWyp / 2;
                dlProfWyp = lw.LiczDlugoscProfiluWPozycji(dlObr);
                // The tip sits at the bar's top, and the bar is shortened by whatever length that
                // tip type takes up.
                ZakonczeniePreta grot = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(XrPL + DRamy + o1 + i * rozstaw, PktWstaw.Y + H - dlProfWyp)) { grot = ZakonczeniePretow };
                grot = grot.WybierzZakonczeniePreta();
                KsztaltownikPionowy profW = new Konstrukcje.Wypelnienie.KsztaltownikPionowy()
                {
                    DlugoscKszt = dlProfWyp - grot.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczkiZaksztaltowankiPoziome,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XrPL + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                // A closed ending fits the bar inside the rails. With DRamy = 40 the bar loses 90
                // and its bottom rises by 45. The tip is not drawn.
                if (CzyZakonczenieZamkniete == true)
                {
                    profW.DlugoscKszt -= (2 * DRamy) + 10;
                    profW.YDolnejKrawedziKszt -= DRamy + 5;
                }
                elemBD.AddToList(profW);
                if (CzyZakonczenieZamkniete == false)
                    elemBD.AddToList(grot);
                ZakonczeniePreta grot2 = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(XrPR - (o1 + i * rozstaw), PktWstaw.Y + H - dlProfWyp)) { grot = ZakonczeniePretow };
                grot2 = grot2.WybierzZakonczeniePreta();
                KsztaltownikPionowy profW2 = new Konstrukcje.Wypelnienie.KsztaltownikPionowy()
                {
                    DlugoscKszt = dlProfWyp - grot2.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczkiZaksztaltowankiPoziomePP,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XrPR - (o1 + i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                if (CzyZakonczenieZamkniete == true)
                {
                    profW2.DlugoscKszt -= (2 * DRamy) + 10;
                    profW2.YDolnejKrawedziKszt -= DRamy + 5;
                }
                elemBD.AddToList(profW2);
                if (CzyZakonczenieZamkniete == false)
                    elemBD.AddToList(grot2);
            }//Zamek
            // The lock goes on the active leaf's inner upright, Hk above the bottom edge. zamekPoP
            // is true when the lock sits on the left leaf, at the edge that faces right.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                Point pZL = new Point(0, 0);
                bool zamekPoP = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pZL = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy, PktWstaw.Y + H - Hk);
                    zamekPoP = true;
                }
                else
                {
                    pZL = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                    zamekPoP = false;
                }
                Zamek zam = new Konstrukcje.PozostaleKonstrukcja.Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoP,
                    pktWstawienia = pZL
                };
                elemBD.AddToList(zam);
            }
            // Two 80-wide covers sit flush with the outer edges, at PktWstaw.X and at PktWstaw.X +
            // L - 80, over the hinge spaces.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa() == true)
            {
                MaskownicaZawiasow mk = new MaskownicaZawiasow() { XWstaw = XrPL - DZawias, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H1, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(mk);
                MaskownicaZawiasow mk2 = new MaskownicaZawiasow() { XWstaw = XrPR + DRamy + DZawias - 80, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H1, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(mk2);
            }
            // By default the mailbox sits just below the top rail, and its x is chosen within the
            // leaf selected below.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double xSkrzynki = 0;
                double ySkrzynki = CzyLuk == true ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double szerokoscPola = 0;
                double xPola = 0;
                // Any position whose name contains SL puts the box in the left leaf's inner span.
                // Every other position uses the right leaf.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = XrPL + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = XrPR;
                    szerokoscPola = SoP;
                }
                // With a closed ending, heights over 1500 move the box: 1450 above the bottom
                // edge, or just below the extra rail's drop for 1600 to 1800. At 1500 or less, it
                // keeps the default.
                if (CzyZakonczenieZamkniete == true)
                {
                    if (H > 1500 && H <= 1600)
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        ySkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        ySkrzynki = PktWstaw.Y + H - 1450;
                }
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }
            return elemBD;
        }
    }
}
