/*
 * Builds the drawing element for a two-leaf gate from XML parameters. The constructor decodes the
 * parameters, derives frame, leaf and handle sizes, then searches for a bottom-rail height at
 * which the lower infill module yields horizontal profiles. GetElementKonstrukcji reads those
 * stored sizes and assembles one ElementKonstrukcji. The left leaf's frame, hinges and modules are
 * laid out rightwards from the insertion point, and the right leaf's mirrored parts leftwards from
 * the far edge. Optional mounting channels, a closing angle, a lock, hinge masks and a mailbox
 * follow. If SprawdzPoprawnosc fails, only a fallback drawing is returned.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.MOF2G
{
    /// <summary>
    /// Inputs such as H, L and PktWstaw, and all derived sizes, are fields not declared here, so
    /// they come from MOF2GMain or its bases and are shared by every method below.
    /// </summary>
    class BramaDwuskrzydlowa : MOF2GMain
    {
        /// <summary>
        /// Replaced by a new instance on every GetElementKonstrukcji call, so repeated calls never
        /// add parts to an earlier result.
        /// </summary>
        ElementKonstrukcji elemBD = null;
        /// <summary>
        /// Vertical distance of the top hinge below the top edge and of the bottom hinge above the
        /// bottom edge; set in LiczParametry.
        /// </summary>
        int odsuniecieZawias = 0;
        /// <summary>
        /// obsługuje bramę dwuskrzydłową w standardzie MO-F-2G
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            // The order matters: LiczParametry reads the decoded H and L, and
            // PoliczProfileWypelnienia needs szerPola, DRamy and DRamyDol from LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        private void LiczParametry()
        {
            odlegloscPoYDoWstawieniaModulu = 124.2;
            odsunYDol = 5; odsunYGora = 5;
            WyznaczRodzajZawiasowBDWzoryPoziome();

            // Frame section follows size, e.g. H=1600, L=5200 gives 40 mm, while H=1800, L=5200
            // fails both tests (L > 5000) and gives 50 mm.
            if ((H <= 1690 && L <= 5500) || (H > 1690 && L <= 5000)) { DRamy = 40; PrzekrojKonstrukcji = "40x40x2.0"; }
            else { DRamy = 50; PrzekrojKonstrukcji = "50x50x2.0"; }

            // The bottom rail starts at the frame depth; PoliczProfileWypelnienia may enlarge it
            // in 20 mm steps.
            DRamyDol = DRamy;

            odsuniecieZawias = 185;

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Each leaf gets half the width minus half the leaf gap and the hinge space, e.g.
            // L=4000, gap 30, DZawias 50 gives 2000-15-50=1935, and with DRamy=40 the opening SoL
            // is 1935-80=1855.
            SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // Handle height: H=1000 gives 940-210=730, H=1500 gives 1020, and H=1690 exactly falls
            // to the last branch (1110) because the middle test is strict.
            if (H <= 1210) { Hk = 940 - (1210 - H); }
            else if (H > 1210 && H < 1690) { Hk = 1020; }
            else { Hk = 1110; }

            // A powered gate, or one prepared for a drive with no lock, gets the 30 mm angle;
            // otherwise the 50 mm angle's second size tracks the frame depth (43 for 40, 53 for
            // 50).
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            { LKatownikDomyk = 30; ProfilKatownikDomyk = "30x30x3.0"; }
            else { LKatownikDomyk = 50; ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0"; }

            HkatownikDomyk = H;

            // Above 5000 the opening splits into two fields around a DRamy-wide reinforcement,
            // e.g. SoL=2300, DRamy=50 gives 1150-25=1125, and 1125*2+50=2300.
            ilePol = 1; szerPola = SoL;
            if (L > 5000) { ilePol = 2; szerPola = SoL / 2d - DRamy / 2; }
            // Passed to each lower Modul_G in GetElementKonstrukcji.
            CzyJestPoprzeczkaNapedowa = (NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped);
        }

        private void PoliczProfileWypelnienia()
        {
            // Tries DRamyDol, +20, … up to 80 (40,60,80 or 50,70) and keeps the first height that
            // gives a nonzero profile count; if none does, DRamyDol stays at DRamy and ilPret ends
            // as 0.
            for (double i = DRamyDol; i <= 80; i += 20)
            {
                // Height left for the lower module after the top offset, top rail, 510 upper band,
                // middle rail, bottom offset and candidate bottom rail, e.g. H=1500, DRamy=40,
                // i=40 gives 1500-5-40-510-40-5-40=860.
                double na = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - i;
                // This module only counts profiles and is not added to any element.
                Modul_G mod = new Modul_G(new Point(PktWstaw.X, PktWstaw.Y + H - odsunYDol - i), szerPola, na, TypElementu.BramaDwuskrzydlowa, false);
                ilPret = mod.PoliczIloscProfiliPoziomych();
                if (ilPret != 0) { DRamyDol = (int)i; return; }
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // The bar count is recorded before the check, so it is present in the fallback element
            // too.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret);
            // On failure only the individual-design drawing is added, and none of the parts below
            // are built.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }
            // The left leaf starts after the hinge space; Y grows downward, so every bottom edge
            // of a full-height part is PktWstaw.Y + H.
            double Xr = PktWstaw.X + DZawias;
            ProfilRamy ram = new ProfilZewSL()
            { XWstaw = Xr, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(ram);
            // Xr + DRamy + SoL equals Xr + SsL - DRamy, so the left leaf's outer faces are SsL
            // apart.
            ProfilRamy ram2 = new ProfilWewSL()
            { XWstaw = Xr + DRamy + SoL, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(ram2);
            // Both rails keep a 40x40x2.0 section whatever DRamy is, and span only the opening SoL
            // between the two verticals.
            ProfilGornySL ram3 = new ProfilGornySL() { XWstaw = Xr + DRamy, DlugoscProfil = SoL, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemBD.AddToList(ram3);
            // The bottom rail's width is the height chosen by PoliczProfileWypelnienia.
            ProfilDolnySL ram4 = new ProfilDolnySL() { XWstaw = Xr + DRamy, DlugoscProfil = SoL, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemBD.AddToList(ram4);

            // With two fields, the reinforcement stands right after the first field and spans
            // between the top and bottom rails.
            if (ilePol > 1)
            {
                ProfilRamyPionowyWzmacniajacySL ramWzmSL = new ProfilRamyPionowyWzmacniajacySL()
                {
                    XWstaw = Xr + DRamy + szerPola,
                    DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };
                elemBD.AddToList(ramWzmSL);
            }

            Point z_Sl, z_Sl1, z_Sl2;
            z_Sl = new Point(); z_Sl1 = new Point(); z_Sl2 = new Point();
            double Xz;
            // The hinge line moves in 20 mm for mounting channels (matching the 20 mm channels
            // added later) or by the hinge space for 180-degree hinges.
            Xz = PktWstaw.X; if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) { Xz += 20; }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) { Xz += DZawias; }
            // Top and bottom hinges sit 185 from each edge; the third point, 360 below the top
            // one, is used only for large gates.
            z_Sl = new Point(Xz, PktWstaw.Y + odsuniecieZawias);
            z_Sl1 = new Point(Xz, PktWstaw.Y + H - odsuniecieZawias);
            z_Sl2 = new Point(Xz, PktWstaw.Y + odsuniecieZawias + 360);
            Zawias zaw = new Zawias() { pktWstawienia = z_Sl, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zaw);
            // Glued hinges also get an anchor at the same insertion point, and the same applies to
            // each hinge below.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotSl = new Kotwa() { PktWstawienia = z_Sl, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kotSl);
            }
            Zawias zaw1 = new Zawias() { pktWstawienia = z_Sl1, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zaw1);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotSl1 = new Kotwa() { PktWstawienia = z_Sl1, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kotSl1);
            }
            // A third hinge needs both H > 1700 and L > 5500, e.g. H=1750, L=6000 qualifies, while
            // H=1700 does not.
            if (H > 1700 && L > 5500)
            {
                Zawias zaw2 = new Zawias() { pktWstawienia = z_Sl2, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = CzyZawiasWspawany };
                elemBD.AddToList(zaw2);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotSl2 = new Kotwa() { PktWstawienia = z_Sl2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                    elemBD.AddToList(kotSl2);
                }
            }

            // Walks rightwards: each pass moves past one field and one reinforcement width.
            double XMp = Xr + DRamy;
            ProfilRamyPoziomy prp = null;

            for (int i = 0; i < ilePol; i++)
            {
                // Upper module at the fixed 124.2 offset set in LiczParametry.
                Modul_2 mod = new Modul_2(new Point(XMp, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaDwuskrzydlowa, 0, 0, 0);
                elemBD.AddToList(mod);

                // The middle rail's bottom edge lies below the top rail and the 510 band; prp
                // keeps the last one for the mailbox placement.
                prp = new ProfilRamyPoziomy() { XWstaw = XMp, DlugoscProfil = szerPola, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy };
                elemBD.AddToList(prp);

                // The same formula as in PoliczProfileWypelnienia, now with the chosen DRamyDol.
                double na = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                Modul_G mod2 = new Modul_G(new Point(XMp, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, na, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa, 0, 0);
                elemBD.AddToList(mod2);

                XMp += szerPola + DRamy;
            }

            // XW mirrors Xr from the right edge and is the left face of the right outer vertical.
            double XW = PktWstaw.X + L - DZawias - DRamy;
            ProfilZewSP ramW = new ProfilZewSP() { XWstaw = XW, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(ramW);
            // XW + DRamy - SsP places the inner vertical so the right leaf's outer faces are SsP
            // apart.
            ProfilWewSP ramW1 = new ProfilWewSP() { XWstaw = XW + DRamy - SsP, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(ramW1);
            // The right rails start at XW with length -SoP, unlike the left rails, which start at
            // the opening's left side with +SoP.
            ProfilGornySP ramS3 = new ProfilGornySP() { XWstaw = XW, DlugoscProfil = -SoP, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemBD.AddToList(ramS3);
            ProfilDolnySP ramS4 = new ProfilDolnySP() { XWstaw = XW, DlugoscProfil = -SoP, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemBD.AddToList(ramS4);

            if (ilePol > 1)
            {
                // The reinforcement sits one field plus its own width left of XW.
                ProfilRamyPionowyWzmacniajacySP ramWzmSL = new ProfilRamyPionowyWzmacniajacySP()
                {
                    XWstaw = XW - szerPola - DRamy,
                    DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };
                elemBD.AddToList(ramWzmSL);
            }

            Point z_SP, z_SP1, z_SP2;
            z_SP = new Point(); z_SP1 = new Point(); z_SP2 = new Point();
            // Right hinges mirror the left ones, so the shifts are subtracted from the right edge.
            Xz = PktWstaw.X + L; if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) { Xz -= 20; }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) { Xz -= DZawias; }
            z_SP = new Point(Xz, PktWstaw.Y + odsuniecieZawias);
            z_SP1 = new Point(Xz, PktWstaw.Y + H - odsuniecieZawias);
            z_SP2 = new Point(Xz, PktWstaw.Y + odsuniecieZawias + 360);
            Zawias zaw3 = new Zawias() { pktWstawienia = z_SP, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zaw3);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotSp = new Kotwa() { PktWstawienia = z_SP, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kotSp);
            }
            Zawias zaw4 = new Zawias() { pktWstawienia = z_SP1, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zaw4);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotSp1 = new Kotwa() { PktWstawienia = z_SP1, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kotSp1);
            }
            if (H > 1700 && L > 5500)
            {
                Zawias zaw5 = new Zawias() { pktWstawienia = z_SP2, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = CzyZawiasWspawany };
                elemBD.AddToList(zaw5);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotSp2 = new Kotwa() { PktWstawienia = z_SP2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                    elemBD.AddToList(kotSp2);
                }
            }

            // Walks leftwards from XW: each module and rail starts at Xzal - szerPola.
            double Xzal = XW;
            for (int i = 0; i < ilePol; i++)
            {
                Modul_2 mod = new Modul_2(new Point(Xzal - szerPola, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaDwuskrzydlowa, 0, 0, 0);
                elemBD.AddToList(mod);

                ProfilRamyPoziomy pr = new ProfilRamyPoziomy() { XWstaw = Xzal - szerPola, DlugoscProfil = szerPola, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy };
                elemBD.AddToList(pr);

                double na = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                Modul_G mod2 = new Modul_G(new Point(Xzal - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, na, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa, 0, 0);
                elemBD.AddToList(mod2);

                Xzal = Xzal - szerPola - DRamy;
            }

            // 20 mm channels stand flush with both outer edges at full height.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cMz = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cMz);

                CeownikMontazowyZawias cMzPrawy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cMzPrawy);
            }

            // For a manual gate, or one prepared for a drive that has a lock, the cut angle goes
            // at the inner edge of the leaf opposite the active one: active L uses the right
            // leaf's inner vertical, active R uses Xr + SsL.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                KatownikDomykajacyWyciety kat = new KatownikDomykajacyWyciety()
                {
                    XWstaw = (AktywneSkrzydloBD == SkrzydloAktywne.L) ? XW + DRamy - SsP : Xr + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = (AktywneSkrzydloBD == SkrzydloAktywne.L),
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(kat);
            }
            else
            {
                Point pp = new Point();
                // Active L places the plain angle so it ends at L/2 + gap/2, the right leaf's
                // inner face; otherwise it starts at L/2 - gap/2, which equals Xr + SsL.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L) { pp = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H); }
                else { pp = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H); }
                ProfilRamy kp = new KatownikDomykajacy() { XWstaw = pp.X, DlugoscProfil = H, PrzekrojProfil = ProfilKatownikDomyk, RysowacWypelnienie = true, SzerokoscProfil = LKatownikDomyk, YDolnejKrawedzi = pp.Y };
                elemBD.AddToList(kp);
            }

            // The same condition as the cut angle, so a lock is drawn only together with the cut
            // angle.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point zPkt = new Point();
                bool zPrawy = false;
                // The lock sits 24.54 into the active leaf from the gap, at Hk above the bottom
                // edge; its side flag is set for the left leaf.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L) { zPkt = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - 24.54, PktWstaw.Y + H - Hk); zPrawy = true; }
                else { zPkt = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + 24.54, PktWstaw.Y + H - Hk); zPrawy = false; }

                Zamek z = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zPrawy,
                    pktWstawienia = zPkt
                };
                elemBD.AddToList(z);

                // An Antaba handle shares the lock's insertion point.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba()
                    {
                        pktWstawienia = zPkt,
                        antabaPoPrawej = (AktywneSkrzydloBD == SkrzydloAktywne.L)
                    };
                    elemBD.AddToList(antaba);
                }
            }

            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // Xr - DZawias is PktWstaw.X, and XW + DRamy + DZawias - 80 is PktWstaw.X + L -
                // 80, so both 80 mm masks are flush with the outer edges.
                MaskownicaZawiasow MZaw = new MaskownicaZawiasow()
                {
                    XWstaw = Xr - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(MZaw);

                MaskownicaZawiasow MZaw2 = new MaskownicaZawiasow()
                {
                    XWstaw = XW + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(MZaw2);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the mailbox sits just under the top rail; prp is set because ilePol
                // is at least 1.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;

                // For H in (1500,1700] the box's bottom meets the top of the middle rail; above
                // 1700 it starts at the rail's bottom edge. Math.Max keeps it from rising above
                // the top rail.
                if (H > 1500 && H <= 1700) { ySkrzynki = Math.Max(ySkrzynki, (prp.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - prp.SzerokoscProfil)); }
                else if (H > 1700) { ySkrzynki = Math.Max(ySkrzynki, prp.YDolnejKrawedzi); }

                double xSkrzynki, xPola, szerokoscPola;
                // The field is chosen from the enum name: a name containing SL uses the left
                // opening; any other name uses XW and SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL")) { xPola = Xr + DRamy; szerokoscPola = SoL; }
                else { xPola = XW; szerokoscPola = SoP; }
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki); skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa; elemBD.AddToList(skrzynka);
            }
            return elemBD;
        }

        /// <summary>
        /// Builds a vertical infill channel whose drawn and real lengths are both Dlugosc, with its
        /// bottom edge at YWstaw.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            CeownikWypelnieniaPionowy cep = new CeownikWypelnieniaPionowy()
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
            return cep;
        }
    }
}
