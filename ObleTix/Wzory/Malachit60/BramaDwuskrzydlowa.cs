/*
 * Builds the drawing model of a two-leaf horizontal-slat gate from XML parameters. The constructor
 * decodes the parameters, derives frame sizes, leaf widths, handle height and closing-angle
 * profile, then asks the shared slat calculation for the slat counts. GetElementKonstrukcji reads
 * that state to emit frames, optional middle posts, filling channels, slats, hinges, closing
 * angle, lock, hinge covers and letter box into one ElementKonstrukcji. The right leaf mirrors the
 * left one, measured from the gate's right edge with negative lengths. The helper methods append
 * parts straight into the elemBD field, so they only work after GetElementKonstrukcji has created
 * it.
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
using BrushConverter = System.Windows.Media.BrushConverter;

namespace ObleTix.Wzory.Malachit60
{
    public class BramaDwuskrzydlowa : Malachit60Main
    {
        /// <summary>
        /// Element being filled by GetElementKonstrukcji; DodajCeownikiWypelnienia and DodajZawias
        /// add parts to it, so it must be created before they run.
        /// </summary>
        private ElementKonstrukcji elemBD;
        private int odsuniecieZawias; //odsunięcie zawiasa w pionie od brzegu furtki
        private int DPoprzeczkiPodNaped;

        /// <summary>
        /// Order matters: LiczParametry reads H, L, drive and lock values that DekodujParametryXML
        /// sets, and the slat count needs the widths and spacing set by LiczParametry.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Derives every size the drawing uses from H and L. Y grows downward, so offsets from
        /// PktWstaw.Y + H point up from the bottom edge.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 60;
            rozstaw = 40;
            WyznaczRodzajZawiasowBDWzoryPoziome();
            // Frame section is 40 up to L 5500 for H up to 1690, and up to L 5000 for taller
            // gates; otherwise it is 50. For example, H 1800 with L 5200 gives 50.
            if (H <= 1690 && L <= 5500 || H > 1690 && L <= 5000)
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            // Each leaf gets half the width minus half the gap and its hinge space. With L 4000, a
            // gap of 20 and a hinge space of 50, SsL = 2000 - 10 - 50 = 1940, and with DRamy 40
            // the opening SoL = 1940 - 80 = 1860.
            SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;
            // Handle height follows H. It is 940 at H 1210 and drops one for one below that, so H
            // 1000 gives 730. Between 1210 and 1690 it is 1020, and H exactly 1690 already gets
            // 1110.
            if (H <= 1210) Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690) Hk = 1020;
            else Hk = 1110;

            // A narrow 30x30 angle is used for a drive, or for drive-ready gates without a lock.
            // Otherwise a 50-wide angle is used, its section matching the 40 or 50 frame.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                if (DRamy == 40) ProfilKatownikDomyk = "50x43x3.0";
                else ProfilKatownikDomyk = "50x53x3.0";

            }

            HkatownikDomyk = H;
            DPoprzeczkiPodNaped = 80;
            ilePol = 1;
            szerPola = SoL;
            // Wide gates split each leaf into two fields with a post of DRamy between them. The
            // two fields plus the post fill SoL exactly: 2 * (1860 / 2 - 20) + 40 = 1860.
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2d - DRamy / 2;
            }
        }

        /// <summary>
        /// o1 and rozstaw are reset here before the shared Malachit 60/80 count. The count's first
        /// item is the standard slat count, the second the non-standard count.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 40;
            rozstaw = 40;
            return PoliczMalachit_60_80(o1, rozstaw, TypElementu.BramaDwuskrzydlowa);
        }

        /// <summary>
        /// Counts 60-wide slats at a 100 pitch in the height left between the frames and the two o1
        /// margins. Example: H 1530 with DRamy 40 gives Hprofile 1440 and 1360 / 100 = 13 with
        /// remainder 60, so one more slat fits (14). Any other remainder yields 0.
        /// </summary>
        private int PoliczProfileWypelnienia2()
        {
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
            o1 = 40;
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            dynamic temp = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);

            if (temp == 60) ilPret++;
            else ilPret = 0;
            return ilPret;
        }

        /// <summary>
        /// Lays out both leaves from PktWstaw. The left leaf starts after its hinge space and the
        /// right leaf is measured back from PktWstaw.X + L.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            // The slat count actually drawn falls back to the non-standard count when the standard
            // one is 0.
            int ilPretCalk = ilPret; //W przypadku gdy rozbijane na nierówne sekcje
            if (ilPret == 0 && ilPretNiestandardowych != 0) ilPretCalk = ilPretNiestandardowych;
            // With a drive, one slat slot is taken by the drive crossbar, so one slat fewer is
            // drawn.
            if (NapedBramy != RodzajNapeduBramy.Reczna) ilPretCalk--;
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPretCalk);
            // If the parameters fail validation, only the individual-design placeholder is
            // returned.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // For a manual gate this value has no effect on the filling channels, since
            // DodajCeownikiWypelnienia ignores it in that case.
            double wysokoscNapedu = PktWstaw.Y + H - 405; //nowe "0" do innych wysokości poprzeczek
            double Yopr = 0;
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Top of the 80-high drive crossbar, centred on the third slat slot. For H 1500
                // and DRamy 40 the offset from PktWstaw.Y is 1500 - 5 - 40 - 40 - 200 - 30 - 40 =
                // 1145, so the crossbar spans 1145 to 1225 around the slot centre at 1185.
                wysokoscNapedu = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2;
            }
            double X = PktWstaw.X + DZawias;
            //RAMY SKRZYDŁA LEWEGO
            ProfilRamy pr1 = new ProfilZewSL()
            { XWstaw = X, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(pr1);
            // The inner stile's right edge lands at X + SsL, which is PktWstaw.X + L/2 -
            // SMiedzySkrzydl/2, so the gap between the leaves stays centred.
            ProfilRamy pr2 = new ProfilWewSL()
            { XWstaw = X + DRamy + SoL, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(pr2);
            ProfilRamy pr3 = new ProfilGornySL()
            { XWstaw = X + DRamy, DlugoscProfil = SoL, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemBD.AddToList(pr3);
            ProfilRamy pr4 = new ProfilDolnySL()
            { XWstaw = X + DRamy, DlugoscProfil = SoL, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemBD.AddToList(pr4);

            //SŁUPKI POŚREDNIE SKRZYDŁO LEWE
            if (ilePol > 1)
            {
                ProfilRamyPionowy slupekL = new ProfilRamyPionowyWzmacniajacySL()
                { XWstaw = X + DRamy + szerPola, DlugoscProfil = Hprofile, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol };
                elemBD.AddToList(slupekL);
            }

            //WYPEŁNIENIE SKRZYDŁO LEWE
            double Xpol = X + DRamy;
            // Each pass fills one field: a drive crossbar if needed, a channel at both field
            // edges, then the slats between them. Xpol then steps over the field and the middle
            // post.
            for (int i = 0; i < ilePol; i++)
            {
                if (NapedBramy != RodzajNapeduBramy.Reczna)
                {
                    Poprzeczka poprzeczka = new PoprzeczkaDodatkowa()
                    { Dp = szerPola, Gp = DPoprzeczkiPodNaped, X = Xpol, wysokoscMontazu = wysokoscNapedu, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji };
                    elemBD.AddToList(poprzeczka);
                }
                DodajCeownikiWypelnienia(Xpol, wysokoscNapedu);
                DodajCeownikiWypelnienia(Xpol + szerPola - szerCeownik, wysokoscNapedu);

                Yopr = 0;
                // Slats are drawn only for the standard layout. With a non-standard count the
                // field gets its channels and crossbar but no slats.
                if (ilPretNiestandardowych == 0)
                {
                    for (int j = 0; j < ilPretCalk; j++)
                    {
                        // Slat 0 sits o1 above the bottom rail and each next slat one 100 pitch
                        // higher. With a drive, slot 2 is skipped for the crossbar, so slats 2 and
                        // up move one extra pitch.
                        if (j == 0) Yopr = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                        else Yopr -= rozstaw + szerProfilWyp;
                        if (NapedBramy != RodzajNapeduBramy.Reczna && j == 2) Yopr -= rozstaw + szerProfilWyp;

                        // The slat is drawn between the channels, but its real cut length adds
                        // wsuniecieProfliWyp at each end for the part inserted into the channels
                        // (30 + 30).
                        KsztaltownikPoziomy pret = new KsztaltownikPoziomy()
                        { XWstaw = Xpol + szerCeownik, YDolnejKrawedzi = Yopr, DlugoscKszt = szerPola - 2 * szerCeownik, DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp, Przekroj = "100x20x1.2", RysowacWypelnienie = true, SzerokoscKszt = szerProfilWyp };
                        if (CzyPretWKolorzeCeownikow(j, ilPretCalk)) pret.Kolor = System.Windows.Media.Brushes.DarkGray;
                        elemBD.AddToList(pret);
                    }
                }
                Xpol += szerPola + DRamy;
            }

            //ZAWIASY SKRZYDŁO LEWE
            double XZawiasu = PktWstaw.X;
            // The hinge x follows the mounting type: 20 in for the 20-wide channel strips added
            // below, or past the whole hinge space for 180-degree hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) XZawiasu += 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) XZawiasu += DZawias;
            // Hinges sit 185 from the top and bottom. A third one, 360 below the top hinge, is
            // added only for gates taller than 1730 and wider than 5500.
            Point zawias1LewePunktPocz = new Point(XZawiasu, PktWstaw.Y + odsuniecieZawias);
            Point zawias2LewePunktPocz = new Point(XZawiasu, PktWstaw.Y + H - odsuniecieZawias);
            Point zawias3LewePunktPocz = new Point(XZawiasu, PktWstaw.Y + odsuniecieZawias + 360);
            DodajZawias(zawias1LewePunktPocz, false);
            DodajZawias(zawias2LewePunktPocz, false);
            if (H > 1730 && L > 5500) DodajZawias(zawias3LewePunktPocz, false);

            //RAMY SKRZYDŁA PRAWEGO
            double XPrawe = PktWstaw.X + L - DZawias - DRamy;
            ProfilRamy polrama1P = new ProfilZewSP()
            { XWstaw = XPrawe, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(polrama1P);
            // This puts the inner stile's left edge at PktWstaw.X + L/2 + SMiedzySkrzydl/2,
            // mirroring the left leaf's inner edge.
            ProfilRamy polrama2P = new ProfilWewSP()
            { XWstaw = XPrawe + DRamy - SsP, DlugoscProfil = H, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(polrama2P);
            ProfilRamy polrama3P = new ProfilGornySP()
            { XWstaw = XPrawe, DlugoscProfil = -SoP, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemBD.AddToList(polrama3P);
            ProfilRamy polrama4P = new ProfilDolnySP()
            { XWstaw = XPrawe, DlugoscProfil = -SoP, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemBD.AddToList(polrama4P);

            //SŁUPKI POŚREDNIE SKRZYDŁO PRAWE
            if (ilePol > 1)
            {
                ProfilRamyPionowy slupekP = new ProfilRamyPionowyWzmacniajacySP()
                { XWstaw = XPrawe - szerPola - DRamy, DlugoscProfil = Hprofile, PrzekrojProfil = PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol };
                elemBD.AddToList(slupekP);
            }

            //WYPEŁNIENIE SKRZYDŁO PRAWE
            double XpolPrawe = XPrawe;
            for (int i = 0; i < ilePol; i++)
            {
                if (NapedBramy != RodzajNapeduBramy.Reczna)
                {
                    Poprzeczka poprzeczka = new PoprzeczkaDodatkowa()
                    { Dp = -szerPola, Gp = DPoprzeczkiPodNaped, X = XpolPrawe, wysokoscMontazu = wysokoscNapedu, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji };
                    elemBD.AddToList(poprzeczka);
                }
                // The mirrored channels go just inside the outer edge of the field and at its far
                // left edge, which is szerPola further left.
                DodajCeownikiWypelnienia(XpolPrawe - szerCeownik, wysokoscNapedu);
                DodajCeownikiWypelnienia(XpolPrawe - szerPola, wysokoscNapedu);

                Yopr = 0;
                if (ilPretNiestandardowych == 0)
                {
                    for (int j = 0; j < ilPretCalk; j++)
                    {
                        if (j == 0) Yopr = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                        else Yopr -= rozstaw + szerProfilWyp;
                        if (NapedBramy != RodzajNapeduBramy.Reczna && j == 2) Yopr -= rozstaw + szerProfilWyp;

                        KsztaltownikPoziomy pret = new KsztaltownikPoziomy()
                        { XWstaw = XpolPrawe - szerCeownik, YDolnejKrawedzi = Yopr, DlugoscKszt = -(szerPola - 2 * szerCeownik), DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp, Przekroj = "100x20x1.2", RysowacWypelnienie = true, SzerokoscKszt = szerProfilWyp };
                        if (CzyPretWKolorzeCeownikow(j, ilPretCalk)) pret.Kolor = System.Windows.Media.Brushes.DarkGray;
                        elemBD.AddToList(pret);
                    }
                }
                XpolPrawe -= szerPola + DRamy;
            }

            //ZAWIASY SKRZYDŁO PRAWE
            XZawiasu = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) XZawiasu -= 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) XZawiasu -= DZawias;
            Point zawias1PrawePunktPocz = new Point(XZawiasu, PktWstaw.Y + odsuniecieZawias);
            Point zawias2PrawePunktPocz = new Point(XZawiasu, PktWstaw.Y + H - odsuniecieZawias);
            Point zawias3PrawePunktPocz = new Point(XZawiasu, PktWstaw.Y + odsuniecieZawias + 360);
            DodajZawias(zawias1PrawePunktPocz, true);
            DodajZawias(zawias2PrawePunktPocz, true);
            if (H > 1730 && L > 5500) DodajZawias(zawias3PrawePunktPocz, true);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias listwaL = new CeownikMontazowyZawias()
                { XWstaw = PktWstaw.X, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(listwaL);
                CeownikMontazowyZawias listwaP = new CeownikMontazowyZawias()
                { XWstaw = PktWstaw.X + L - 20, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(listwaP);
            }

            //KĄTOWNIK DOMYKAJĄCY
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                KatownikDomykajacyWyciety katownik = new KatownikDomykajacyWyciety()
                { XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? XPrawe + DRamy - SsP : X + SsL, YDolnejKrawedzi = PktWstaw.Y + H, HKlamki = Hk, DlugoscProfil = H, RysowacWypelnienie = true, SzerokoscProfil = LKatownikDomyk, klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L, PrzekrojProfil = ProfilKatownikDomyk };
                elemBD.AddToList(katownik);
            }
            else
            {
                Point pktKatownika;
                // The plain angle sits inside the gap, against the inactive leaf. When the left
                // leaf is active, it ends at the right leaf's inner edge.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L) pktKatownika = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
                else pktKatownika = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);
                ProfilRamy katownik = new KatownikDomykajacy()
                { XWstaw = pktKatownika.X, DlugoscProfil = H, PrzekrojProfil = ProfilKatownikDomyk, RysowacWypelnienie = true, SzerokoscProfil = LKatownikDomyk, YDolnejKrawedzi = pktKatownika.Y };
                elemBD.AddToList(katownik);
            }

            //ZAMEK
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point pktZamka;
                bool zamekPoPrawej;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktZamka = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    pktZamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                Zamek zamekBramy = new Zamek()
                { czyElektrozaczep = false, rodzajKlamki = klamka, rodzajZamka = zamek, zamekPoPrawej = zamekPoPrawej, pktWstawienia = pktZamka };
                elemBD.AddToList(zamekBramy);
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba()
                    { pktWstawienia = pktZamka, antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L };
                    elemBD.AddToList(antaba);
                }
            }

            //MASKOWNICE ZAWIASÓW
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The two 80-wide covers span the outer edges of the gate: the left at PktWstaw.X,
                // the right ending at PktWstaw.X + L.
                MaskownicaZawiasow maskownicaL = new MaskownicaZawiasow()
                { XWstaw = X - DZawias, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(maskownicaL);
                MaskownicaZawiasow maskownicaP = new MaskownicaZawiasow()
                { XWstaw = XPrawe + DRamy + DZawias - 80, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(maskownicaP);
            }

            //SKRZYNKA POCZTOWA
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double Yskrzynki;
                // Gates up to 1600 high take the box just under the top rail. Taller gates place
                // it above the bottom rail by o1, nine slats and eight spacings, minus the box
                // height.
                if (H <= 1600) Yskrzynki = PktWstaw.Y + odsunYGora + DRamy;
                else Yskrzynki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;

                double XSkrzydla;
                double szerSkrzydla;
                // The leaf is picked by whether the position's enum name contains "SL"; any other
                // value uses the right leaf.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    XSkrzydla = X + DRamy;
                    szerSkrzydla = SoL;
                }
                else
                {
                    XSkrzydla = XPrawe;
                    szerSkrzydla = SoP;
                }
                double Xskrzynki = WyznaczXPolozeniaSkrzynka(XSkrzydla, skrzynka.GetSzerokoscSkrzynki, szerSkrzydla, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(Xskrzynki, Yskrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }
            //KONIEC RYSOWANIA BRAMY DWUSKRZYDŁOWEJ

            return elemBD;
        }

        #region divider for methods

        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc,
            string przekroj)
        {
            return new CeownikWypelnieniaPionowy()
            { XWstaw = XWstaw, YDolnejKrawedzi = YWstaw, DlugoscRys = Dlugosc, DlugoscRzeczywista = Dlugosc, RysowacWypelnienie = true, Przekroj = przekroj, SzerokoscRys = szerokosc };
        }

        /// <summary>
        /// A manual gate gets one channel over the full Hprofile. With a drive, the channel is
        /// split at the crossbar: one piece from the bottom rail up to the crossbar's lower edge,
        /// one from the crossbar's top edge up.
        /// </summary>
        private void DodajCeownikiWypelnienia(double xCeownika, double wysokoscNapedu)
        {
            double yDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol;
            if (NapedBramy == RodzajNapeduBramy.Reczna)
            {
                elemBD.AddToList(RysujCeownikWypelnienia(xCeownika, yDolnejKrawedzi, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20"));
            }
            else
            {
                // Length runs from the bottom rail up to wysokoscNapedu + 80, the crossbar's lower
                // edge. With the numbers above that is 1455 - 1225 = 230.
                elemBD.AddToList(RysujCeownikWypelnienia(xCeownika, yDolnejKrawedzi, yDolnejKrawedzi - (wysokoscNapedu + DPoprzeczkiPodNaped), szerCeownik, "Ceownik 35x35 + Ceownik 25x20"));
                // Starts at the crossbar's top edge. With Hprofile = H - 10 - 2 * DRamy (1410 for
                // H 1500) its length is 1410 - 40 - 200 - 30 - 40 = 1100, reaching the top rail at
                // offset 45.
                elemBD.AddToList(RysujCeownikWypelnienia(xCeownika, wysokoscNapedu, Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2, szerCeownik, "Ceownik 35x35 + Ceownik 25x20"));
            }
        }

        /// <summary>
        /// Says whether slat nrPreta, counted from the bottom, takes the channel colour instead of
        /// the product colour.
        /// </summary>
        private bool CzyPretWKolorzeCeownikow(int nrPreta, int iloscPretow)
        {
            if (KolorCeownikow == "Brak" || KolorWyrobu == KolorCeownikow) return false;
            // If the counts are equal, every slat is coloured. Otherwise the IloscCeownikow slats
            // just under the topmost one are coloured. With 12 slats and 2 channels, slats 9 and
            // 10 are coloured and 11 is not.
            return iloscPretow == IloscCeownikow || (nrPreta > iloscPretow - 2 - IloscCeownikow && nrPreta < iloscPretow - 1);
        }

        /// <summary>
        /// Every hinge carries the shared hinge space and opening direction. Glued hinges also get
        /// an anchor at the same point.
        /// </summary>
        private void DodajZawias(Point pktWstawienia, bool zawiasyPrawe)
        {
            Zawias zawias = new Zawias()
            { pktWstawienia = pktWstawienia, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = zawiasyPrawe, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(zawias);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa = new Kotwa()
                { PktWstawienia = pktWstawienia, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = zawiasyPrawe };
                elemBD.AddToList(kotwa);
            }
        }

        #endregion
    }
}
