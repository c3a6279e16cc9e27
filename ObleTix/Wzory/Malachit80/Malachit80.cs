/*
 * Builds the drawing and parts list of a Malachit80 horizontal-bar pattern as an
 * ElementKonstrukcji made of frame profiles, channels, filling bars and fittings. Malachit80Main
 * either chooses a concrete model from the XML element type and forwards to it, or acts as the
 * base whose protected state (dimensions, bar counts, offsets) Furtka and Przeslo fill in. Each
 * concrete constructor must decode the XML first, then derive its dimensions, then count its bars,
 * because each step reads fields set by the one before. GetElementKonstrukcji records the bar
 * count and runs SprawdzPoprawnosc. It then either returns a placeholder for individual design or
 * adds each part at coordinates measured from PktWstaw, where Y grows downward.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows.Media.Media3D;
using System.Windows.Media;

namespace ObleTix.Wzory.Malachit80
{
    /// <summary>
    /// Gate leaf: a framed wing between a hinge space (DZawias) and a lock space (DZamek) inside
    /// the overall width L, filled with horizontal bars and fitted with hinges, lock, optional pull
    /// handle, masking angle and mailbox.
    /// </summary>
    public class Furtka : Malachit80Main
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call, so each call returns a new element rather
        /// than adding to an earlier one.
        /// </summary>
        ElementKonstrukcji elemFurtka;
        RodzajAntaba antaba;
        /// <summary>
        /// Distance of each hinge from the top and from the bottom of the gate; set to 185 in
        /// LiczParametry.
        /// </summary>
        int odsuniecieZawias;
        public Furtka(object xml)
        {
            // Must run first, because LiczParametry reads L, H and the mounting type that decoding
            // sets.
            DekodujParametryXML(xml);
            LiczParametry();
            // PoliczProfileWypelnienia runs twice, once for each tuple item; each run resets o1
            // and rozstaw to 40 before counting, so both runs read the same inputs.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Fills in the geometry fields that GetElementKonstrukcji and the bar count read: rail and
        /// bar sizes, hinge and lock spaces, the clear leaf width So, the lock height Hk and the
        /// pull-handle size.
        /// </summary>
        void LiczParametry()
        {
            // dekodujParametryXml(xml) wywolane w konstruktorze wczesniej;
            szerCeownik = 35;
            // Gaps of 5 at the top and bottom between the overall height H and the leaf rails,
            // used below to place the top and bottom rails.
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 80;
            rozstaw = 40;
            // Runs before the hinge space is read from GetPrzestrzenNaZawias.
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            DRamy = 40;
            DRamyDol = DRamy;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Clear width between the two side profiles: L minus both side spaces and two 40-wide
            // stiles, e.g. L = 1000 with DZawias 30 and DZamek 50 gives So = 1000 - 160 = 840.
            So = L - (DZamek + DZawias + 2 * DRamy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So = So - 20;
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            // Lock height above the bottom: for H up to 1210 it drops by the shortfall below 1210
            // (H = 1000 gives 940 - 210 = 730), below 1690 it is 1020, and from 1690 up it is
            // 1110.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690)
                Hk = 1020;
            else
                Hk = 1110;
            // Pull-handle size by height: up to 1210 a600, up to 1330 a680; any H above 1330
            // reaches the last test and gets a800.
            if (H <= 1210)
                antaba = RodzajAntaba.a600;
            else if (H <= 1330)
                antaba = RodzajAntaba.a680;
            else if (H > 1300)
                antaba = RodzajAntaba.a800;
        }

        (int, int) PoliczProfileWypelnienia()
        {
            // Offset of the first bar from the bottom rail and gap between bars; the same fields
            // are read again when bars and mailbox are placed.
            o1 = 40;
            rozstaw = 40;
            return PoliczMalachit_60_80(o1, rozstaw, TypElementu.Furtka);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // The bar count goes into the element before validation, so it is present even when
            // the placeholder is returned.
            elemFurtka = new ElementKonstrukcji();


            // The nonstandard count is used only when no standard bars fit and a nonstandard count
            // exists; otherwise ilPret is stored, even if it is zero.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            { DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych); }
            else
            { DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret); }

            // On any validation failure the element holds only the error code, the bar count and
            // the individual-design placeholder, with no geometry.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }
            // Left outer edge of the leaf frame: when hinges are on the left it starts after the
            // hinge space, and when hinges are on the right it starts after the lock space. Any
            // other direction leaves it at PktWstaw.X.
            double x = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                x = PktWstaw.X + DZawias;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                x = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    x = x + 20;
            }

            // Full-height left stile of the leaf; its bottom edge is the bottom of the overall
            // height H.
            ProfilRamy furtkaLewyProfil = new ProfilLewy()
            {
                XWstaw = x,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(furtkaLewyProfil);

            // End cap centred on the top of the left stile, at half the frame width.
            ZakonczenieKsztaltownikowNOFPoziome furtkaLewyProfilPoziomaNakladka = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(x + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(furtkaLewyProfilPoziomaNakladka);

            // The right stile starts after the left stile and the clear width So, so the leaf
            // spans 2 * DRamy + So.
            ProfilRamy furtkaPrawyProfil = new ProfilPrawy()
            {
                XWstaw = x + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(furtkaPrawyProfil);

            ZakonczenieKsztaltownikowNOFPoziome furtkaPrawyProfilPoziomaNakladka = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(x + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(furtkaPrawyProfilPoziomaNakladka);

            // Top rail between the stiles; its bottom edge sits odsunYGora + DRamy (45) below the
            // top.
            ProfilRamy furtkaGornySkrzydlo = new ProfilGorny()
            {
                XWstaw = x + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemFurtka.AddToList(furtkaGornySkrzydlo);

            // Bottom rail between the stiles, with its bottom edge odsunYDol (5) above the bottom
            // of H.
            ProfilRamy furtkaDolnySkrzydlo = new ProfilDolny()
            {
                XWstaw = x + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemFurtka.AddToList(furtkaDolnySkrzydlo);


            // Vertical channels stand on the bottom rail against each stile and hold the bar ends;
            // Hprofile is their drawn and real length.
            CeownikWypelnieniaPionowy furtkalewyceownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = x + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };
            elemFurtka.AddToList(furtkalewyceownik);

            // The right channel is moved in by its own width so that its outer face touches the
            // right stile.
            CeownikWypelnieniaPionowy furtkaPrawyceownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = x + DRamy + So - (szerCeownik),
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };
            elemFurtka.AddToList(furtkaPrawyceownik);

            //wypelnienie poziome
            double y = 0;
            // Bars are laid from the bottom up: the first sits o1 above the bottom rail and each
            // next one is 120 (rozstaw 40 + bar 80) higher, e.g. H = 1200 puts bottom edges at
            // 1115, 995, 875 below the top.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    y = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                }
                else y = y - (rozstaw + szerProfilWyp);

                KsztaltownikPoziomy poziomyProfil;

                // With a channel colour that differs from the product colour, all bars are grey
                // when the bar count equals IloscCeownikow; otherwise only indices above ilPret -
                // 2 - IloscCeownikow and below ilPret - 1 are grey. For example, 8 bars and 2
                // channels give i = 5 and 6, the band just under the top bar.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    // Drawn length is the clear width between the channels; cut length adds
                    // wsuniecieProfliWyp (30) at each end for the part inside the channels, e.g.
                    // So = 900 gives 830 drawn and 890 cut.
                    poziomyProfil = new KsztaltownikPoziomy()
                    {
                        XWstaw = x + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - (2 * szerCeownik),
                        DlugoscRzeczywista = So - (2 * szerCeownik) + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    poziomyProfil = new KsztaltownikPoziomy()
                    {
                        XWstaw = x + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - (2 * szerCeownik),
                        DlugoscRzeczywista = So - (2 * szerCeownik) + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else
                {
                    poziomyProfil = new KsztaltownikPoziomy()
                    {
                        XWstaw = x + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - (2 * szerCeownik),
                        DlugoscRzeczywista = So - (2 * szerCeownik) + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    };
                }


                elemFurtka.AddToList(poziomyProfil);
            }
            // Channel-strip mounting adds a 20-wide full-height channel at each outer end of L,
            // outside the hinge and lock spaces.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikTwor = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikTwor);
                CeownikMontazowyZawias ceownikZawiasy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikZawiasy);
            }
            Zawias zawias1, zawias2;
            // Points stay at (0, 0) and zawiasyPrawe stays false when the direction is none of the
            // four handled below.
            Point p1 = new Point(0, 0), p2 = new Point(0, 0);
            bool zawiasyPrawe = false;
            double xZawias = PktWstaw.X;
            // Hinges on the left: measured from the left edge of L, moved in 20 for channel strips
            // or by the whole hinge space for 180-degree hinges.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xZawias = xZawias + 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZawias = xZawias + DZawias;
                }
                // Two hinges, each odsuniecieZawias (185) in from the top and from the bottom,
                // e.g. H = 1500 puts them at 185 and 1315.
                p1 = new Point(xZawias, PktWstaw.Y + odsuniecieZawias);
                p2 = new Point(xZawias, PktWstaw.Y + H - odsuniecieZawias);

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Hinges on the right: the same offsets, measured inward from the right edge of L.
                xZawias = PktWstaw.X + L;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xZawias = xZawias - 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZawias = xZawias - DZawias;
                }
                zawiasyPrawe = true;
                p1 = new Point(xZawias, PktWstaw.Y + odsuniecieZawias);
                p2 = new Point(xZawias, PktWstaw.Y + H - odsuniecieZawias);
            }
            zawias1 = new Zawias()
            {
                pktWstawienia = p1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            zawias2 = new Zawias()
            {
                pktWstawienia = p2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            // Both hinges share one mounting type, hinge kind, side and hinge space; only their
            // points differ.
            elemFurtka.AddToList(zawias1);
            elemFurtka.AddToList(zawias2);
            //zawiasy wklejane - kotwy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                // Glued-in hinges also get an anchor at each hinge point.
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = p1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                Kotwa kotwa2 = new Kotwa()
                {
                    PktWstawienia = p2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa1);
                elemFurtka.AddToList(kotwa2);
            }

            Point chwytakDol = new Point(0, 0), chwytakGora = new Point(0, 0);
            bool zamekPoPrawej = false;
            // Same lock-side space as DZamek, used here to reach past the leaf edge to the keeper.
            double przestrzenDlaChwytaka = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // Hinges on the left put the lock on the right: the lock point is 23 in from the
                // leaf's right outer edge, and the keeper is past that edge by the lock-side
                // space, both Hk above the bottom (H = 1500, Hk = 1020 gives 480 below the top).
                zamekPoPrawej = true;
                chwytakDol = new Point(x + (2 * DRamy) + So - 23, PktWstaw.Y + H - Hk);
                chwytakGora = new Point(x + (2 * DRamy) + So + przestrzenDlaChwytaka, chwytakDol.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                  kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Mirror of the case above: 23 in from the leaf's left edge, keeper to the left of
                // it across the lock space.
                chwytakDol = new Point(x + 23, PktWstaw.Y + H - Hk);
                chwytakGora = new Point(x - przestrzenDlaChwytaka, chwytakDol.Y);
            }



            // The lock gets the point as it stands here, before the handle branch below reassigns
            // chwytakDol.
            Zamek zamek = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = chwytakDol
            };
            elemFurtka.AddToList(zamek);
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
               kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // The pull handle sits 20 in from the leaf edge instead of the lock's 23, at
                    // the same height.
                    chwytakDol = new Point(x + (2 * DRamy) + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                      kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    chwytakDol = new Point(x + 20, PktWstaw.Y + H - Hk);
                }

                Antaba antabaFurtka = new Antaba()
                {
                    pktWstawienia = chwytakDol,
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = antaba
                };
                elemFurtka.AddToList(antabaFurtka);
            }

            // The keeper goes on the post side across the lock gap, at chwytakGora.
            ChwytakFurtki chwytakFurtki = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = chwytakGora
            };
            elemFurtka.AddToList(chwytakFurtki);

            // The masking angle is placed at the left edge of L only for P_PO; every other
            // direction puts it 70 wide, ending at the right outer edge of the hinge space past
            // the leaf.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                MaskownicaZawiasow kat1 = new MaskownicaZawiasow()
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ?
                    x - DZawias : x + (2 * DRamy) + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(kat1);
            }

            // Up to H = 1600 the mailbox point is the top rail's lower edge. Above that it is the
            // upper edge of the ninth bar from the bottom minus the mailbox height: 5 + 40 + 40 +
            // 8 * 40 + 9 * 80 = 1125, so H = 1800 gives 675 minus that height below the top.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {

                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yDol, yDoPrzyczepu;
                if (H <= 1600)
                {
                    yDoPrzyczepu = PktWstaw.Y + odsunYGora + DRamy;
                    yDol = yDoPrzyczepu;
                }
                else
                {
                    yDoPrzyczepu = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    yDol = yDoPrzyczepu;
                }
                yDol = yDoPrzyczepu;
                // Horizontal position is worked out inside the leaf, starting after the left stile
                // and across the clear width So.
                double x1 = WyznaczXPolozeniaSkrzynka(x + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new Point(x1, yDol);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);

            }


            return elemFurtka;
        }
    }
    /// <summary>
    /// Holds the size fields shared by the Malachit80 models and the validation they run; built
    /// from XML it wraps one concrete model, and built empty it is the base a subclass fills.
    /// </summary>
    public class Malachit80Main : WzorMain_Malachity, Wzory.IWzory
    {
        /// <summary>
        /// Set only by the XML constructor; subclass instances override GetElementKonstrukcji and
        /// leave it null.
        /// </summary>
        private readonly IWzory m;
        /// <summary>
        /// Channel width and how far each bar end goes into a channel, set by the subclasses'
        /// LiczParametry.
        /// </summary>
        protected int szerCeownik, wsuniecieProfliWyp;
        /// <summary>
        /// Called implicitly by the Furtka and Przeslo constructors, so building a subclass does
        /// not start a second dispatch.
        /// </summary>
        public Malachit80Main() { }
        public Malachit80Main(object xml)
        {
            // For a type not listed here m stays null, and GetElementKonstrukcji on this wrapper
            // then throws a NullReferenceException.
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    break;
                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    break;
                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure sets BladWzoru and returns false, so
        /// only that error is reported.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            if (!CzyPoprawneWymiary() || CzyLuk)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }
            if (!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }

            // A zero bar count sets an error code but does not stop; if the mailbox cutout check
            // then passes, the method returns true with that code still set.
            if (ilPret == 0) elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// Fence section between two posts: full-height channels at both ends, a shortened top rail, a
    /// bottom rail, horizontal bars, connecting brackets, a cutout for an installation box and an
    /// optional mailbox.
    /// </summary>
    public class Przeslo : Malachit80Main //listwa 35.35mm
    {
        ElementKonstrukcji elemPrzeslo;
        public Przeslo(object xml)
        {
            // Same required order as Furtka: decode, derive sizes, then count bars.
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        void LiczParametry()
        {
            // dekodujParametryXml(xml) wywolane w konstruktorze wczesniej;

            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 80;
            rozstaw = 40;
            // With no hinge or lock space, the clear width is L minus the two 35-wide channels,
            // e.g. L = 2000 gives So = 1930.
            So = L - (2 * szerCeownik);
            DRamy = 40;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
        }
        (int, int) PoliczProfileWypelnienia()
        {
            o1 = 40;
            rozstaw = 40;
            return PoliczMalachit_60_80(o1, rozstaw, TypElementu.Przeslo);
        }
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            { DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych); }
            else
            { DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret); }
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            //gorny profil ramy
            ProfilRamy przeslogornyProfil = new ProfilGorny()
            {
                XWstaw = PktWstaw.X + 55,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = L - 110,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(przeslogornyProfil);

            //dolny profil ramy
            ProfilRamy przeslodolnyProfil = new ProfilDolny()
            {
                XWstaw = PktWstaw.X + szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = DRamyDol
            };
            elemPrzeslo.AddToList(przeslodolnyProfil);

            //ceowniki
            CeownikWypelnieniaPionowy przeslolewyCeownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - 55,
                DlugoscRzeczywista = H - 55,
                RysowacWypelnienie = true,
            };
            elemPrzeslo.AddToList(przeslolewyCeownik);

            CeownikWypelnieniaPionowy przeslonPrawyCeownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X + L - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - 55,
                DlugoscRzeczywista = H - 55,
                RysowacWypelnienie = true,
            };
            elemPrzeslo.AddToList(przeslonPrawyCeownik);

            // Connecting brackets sit 5 outside each end of L at the top, for joining to the
            // posts.
            UchwytLaczeniowyMalachit uchwytLewy = new UchwytLaczeniowyMalachit()
            {
                pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPoLewejStronieElementu = true
            };
            elemPrzeslo.AddToList(uchwytLewy);

            UchwytLaczeniowyMalachit uchwytPrawy = new UchwytLaczeniowyMalachit()
            {
                pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPoLewejStronieElementu = false
            };
            elemPrzeslo.AddToList(uchwytPrawy);


            //wypelnienie poziome
            double y = 0;
            // Bar spacing and grey colouring follow the same rules as in Furtka; the bars span So
            // between the end channels, and their cut length adds 30 at each end.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    y = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                }
                else y = y - (rozstaw + szerProfilWyp);

                KsztaltownikPoziomy poziomyProfil;

                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    poziomyProfil = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    poziomyProfil = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else
                {
                    poziomyProfil = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    };
                }



                elemPrzeslo.AddToList(poziomyProfil);
            }
            // The cutout is always added, using whatever position and size the inherited cutout
            // fields hold.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {

                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yDol, yDoPrzyczepu;
                if (H <= 1600)
                {
                    yDoPrzyczepu = PktWstaw.Y + odsunYGora + DRamy;
                    yDol = yDoPrzyczepu;
                }
                else
                {
                    yDoPrzyczepu = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    yDol = yDoPrzyczepu;
                }
                yDol = yDoPrzyczepu;
                // Unlike Furtka, the mailbox position is worked out from the section's left edge
                // and not from inside a frame.
                double x = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new Point(x, yDol);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);

            }

            return elemPrzeslo;
        }
    }

}
