/*
 * Builds the drawing model of a two-wing gate with horizontal filling bars. The constructor
 * decodes the XML input, and LiczParametry turns it into fixed profile sizes, wing and field
 * widths, handle height and closing-angle section, all kept in inherited members and a few fields
 * here. GetElementKonstrukcji reads those values and fills one ElementKonstrukcji in a fixed
 * order. First come the bar-count entry and the left wing, with its hinges, uprights, bottom rail,
 * optional reinforcing post and filling. Then the right wing, mirrored from X + L with some
 * lengths negated. Then the mounting channels, closing angle, lock, hinge covers and letter box.
 * RysujProfilPionowy builds every vertical filling post for both wings.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Pozostale = ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.MalachitAL140
{
    /// <summary>
    /// An instance holds the settings for one gate; all parameter work happens in the constructor,
    /// so GetElementKonstrukcji can be called afterwards and builds a fresh element on every call.
    /// </summary>
    public class BramaDwuskrzydlowa : MalachitAL140Main
    {
        /// <summary>
        /// Reassigned at the start of each GetElementKonstrukcji call, passed by ref to
        /// SprawdzPoprawnosc and returned to the caller, so it only ever holds the most recent
        /// drawing.
        /// </summary>
        ElementKonstrukcji elemBD;

        readonly bool profilPoziomyWypelnieniaRomb = true; //czy na ptofilu wypelnienia poziomego(104x20) rysowac ściecia romb
        readonly double profilRombDlugoscSciecia = 20;  //dlugosc sciecia na profilu wypelnienia poziomego(104x20) dla rombów
        readonly Brush kolorAntaby = Brushes.Gray;

        /// <summary>
        /// Vertical hinge offsets set in LiczParametry: the upper hinge sits 180 below the
        /// insertion point, the lower one 185 above the bottom edge, and the optional third one 185
        /// + 360 = 545 below the insertion point.
        /// </summary>
        int odsuniecieZawiasDolny;
        int odsuniecieZawiasGorny;

        /// <summary>
        /// Width of the lock-side upright of each wing (80), narrower than the hinge-side upright
        /// DRamy (180); SoL subtracts both from the wing width.
        /// </summary>
        int DRamyProfilSrodkowy;

        /// <summary>
        /// Set when the mounting type arrives as slupekMurkowy; LiczParametry rewrites the type
        /// itself, so this flag is what keeps the extra 40 added to DZawias and to the hinge X
        /// positions.
        /// </summary>
        bool slupekMurkowy;

        public BramaDwuskrzydlowa(dynamic xml) //konstruktor w obiekcie dynamic, by metody dzialaly tez dla typów potmoków(czy podczas rysowania przykladowej bramy), oraz dla typ u RamaGlowna - Brama - dodatkowe zakonczenie preta dla belki dolnej
        {
            // Order matters: LiczParametry needs the decoded values, and the bar counts are taken
            // after it so they see rozstaw and wysokoscScietejCzesciProfila as set there;
            // PoliczProfileWypelnienia runs twice, once for each member of its tuple.
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().ilPret;
            ilPretNiestandardowych = PoliczProfileWypelnienia().ilPretNiestandardowych;
        }

        /// <summary>
        /// Turns the decoded input into drawing dimensions; the mounting-type rewrites come first
        /// because GetElementKonstrukcji reads the final typMontazuFurtkaBrama to choose hinge
        /// positions and anchors.
        /// </summary>
        private void LiczParametry()
        {
            #region Obsługa slupka murkowego
            // slupekMurkowy becomes zawiasy180 plus the flag; because the next check runs after
            // this one, such a gate ends with zawiasyTrzpieniowe, or with
            // zawiasyTrzpienioweWklejane if the direction test below applies.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy) {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            #endregion

            #region Obsługa różnicy typów zawiasów 
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            //aktualnie zawiasy 180 sa tozsame z zawiasami trzpieniowymi na otwór (czyli zawiasy trzepieniowe montowane do nadproza i slupka bramy

            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice) {
                // This test is independent of the branches above: any mounting type is replaced by
                // zawiasyTrzpienioweWklejane when the reported opening direction is NaUlice.
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }
            #endregion

            //ustalenie parametrów bramy
            szerokoscProfilu = 40;
            // Fixed sizes: 5 clearance top and bottom, a gap of 20 between the first and second
            // bar (rozstaw 20 between later ones), a 20 chamfer on a 140 filling profile, so the
            // drawn bar height later is 140 - 20 = 120.
            odsunYDol = 5;
            odsunYGora = 5;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            wysokoscScietejCzesciProfila = 20;
            szerProfilWyp = 140; // Malachit AL140
            rozstaw = 20.0;
            WyznaczRodzajZawiasowBDWzoryPoziome();

            /*szerokosc ramy*/
            DRamy = 180;
            DRamyProfilSrodkowy = 80;
            // The bottom rail width equals the hinge-side upright; DRamyDol is also what the
            // filling posts and the reinforcing post subtract from H to find their bottom edges.
            DRamyDol = DRamy;
            /*wsuniecie profili wypelnienia do osi ram z kazdej strony z osobna*/
            wsuniecieProfliWyp = 30;

            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;

            /*szerokosc miedzy skrzydlami*/
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            /*dystans zawias od przekroju poprzecznego*/
            DZawias = GetPrzestrzenNaZawias();
            // A masonry-post mount gets 40 more hinge space here, and the same 40 is added again
            // to the hinge X in GetElementKonstrukcji.
            if (slupekMurkowy) {
                DZawias += 40;
            }
            /*szer pola z punktu widzenia skrzyzowania profili*/ //obsluga glownej ramy
            SsL = L / 2 - SMiedzySkrzydl / 2.0 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy - DRamyProfilSrodkowy;
            SoP = SoL;

            // wysokosc klamki od dolu
            if (H <= 1210) {
                // Handle height above the bottom edge drops one for one with H on low gates: H =
                // 1000 gives 940 - 210 = 730, H = 1210 gives 940.
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1690) {
                // Strictly between 1210 and 1690 the height is fixed at 1020; H equal to 1690
                // falls to the last branch and gets 1110.
                Hk = 1020;
            }
            else {
                Hk = 1110;
            }

            // && binds tighter than ||, so the 30 angle is used when NapedBramy is Naped, or when
            // it is PodNaped and zamek is brak; every other case gets the 50 angle.
            if (NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak) {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else {
                LKatownikDomyk = 50;
                // DRamy is set to 180 above, so this picks 50x53x3.0.
                ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0";
            }
            // The closing angle runs the full gate height.
            HkatownikDomyk = H;

            ilePol = 1;
            szerPola = SoL;
            // Gates wider than 5000 split each wing into two fields with a reinforcing post of
            // width DRamy between them, and szerPola = SoL / 2 - DRamy / 2 keeps field + post +
            // field equal to SoL. For L = 6000, gap 20, DZawias 60: SoL = 2670, szerPola = 1335 -
            // 90 = 1245, and 1245 + 180 + 1245 = 2670.
            if (L > 5000) {
                ilePol = 2;
                szerPola = SoL / 2 - DRamy / 2; /*pole obejmujace rozstaw od strony skosu do wnetrza skrzydla*/
            }
        }

        /// <summary>
        /// Gets from the inherited PoliczMalachit_100AL the number of horizontal bars, which
        /// GetElementKonstrukcji uses as its bar loop count, and the non-standard bar count, from
        /// o1, the spacing and the chamfer height.
        /// </summary>
        private (int ilPret, int ilPretNiestandardowych) PoliczProfileWypelnienia()
        {
            return PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila, TypElementu.BramaDwuskrzydlowa);
        }

        /// <summary>
        /// Builds a new element on each call from the values computed in the constructor; nothing
        /// here changes those values, so repeated calls give the same content.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // Local copy of the constructor's bar count; it drives both bar loops and the colour
            // tests.
            int ilPretCalk = ilPret;

            // The count is added before validation, so it is present even in the early-return
            // result.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPretCalk); //zawsze dodajemy na pierwszym miejscu w slowniku

            // On failed validation the element gets, after the count entry, only the
            // individual-design drawing and no geometry.
            if (!SprawdzPoprawnosc(ref elemBD)) {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            } /*sprawdzamy poprawnosc danych */

            // Y grows downwards here: bottom edges are given as PktWstaw.Y + H, and bars are
            // placed by subtracting from that.
            var posY = PktWstaw.Y;
            var posX = PktWstaw.X;

            double pktY = 0;
            // X of the left wing's hinge-side upright: the hinge space DZawias lies between the
            // insertion point and the wing.
            double xZawias = PktWstaw.X + DZawias;

            Point pktZ = new Point(0, 0);
            Point pktR = new Point(0, 0);
            Point pktDolZaw = new Point(0, 0);

            // Left hinge X starts at the wall line and moves right by 40 for a masonry post and by
            // DZawias when the type is zawiasy180.
            double odsuniecieZawiasyPolozenieOdSciany = PktWstaw.X;
            if (slupekMurkowy) {
                odsuniecieZawiasyPolozenieOdSciany += 40;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) {
                odsuniecieZawiasyPolozenieOdSciany += DZawias;
            }
            
            // With H = 2000 the upper and lower hinges sit at Y + 180 and Y + 1815, and the
            // optional third at Y + 545, which is 365 below the upper one.
            pktZ = new Point(odsuniecieZawiasyPolozenieOdSciany, PktWstaw.Y + odsuniecieZawiasGorny);
            pktR = new Point(odsuniecieZawiasyPolozenieOdSciany, PktWstaw.Y + H - odsuniecieZawiasDolny);
            pktDolZaw = new Point(odsuniecieZawiasyPolozenieOdSciany, PktWstaw.Y + odsuniecieZawiasDolny + 360);
            
            // Each hinge gets the same settings apart from position and side; the opening
            // direction is read again for each one.
            var Z = new Zawias()
            {
                pktWstawienia = pktZ,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany,
            };
            elemBD.AddToList(Z);

            // Anchors are added only for the exact zawiasyWklejane value, one per hinge at the
            // same point; zawiasyTrzpienioweWklejane, set in LiczParametry, is a separate value
            // and adds none.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane) {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZ,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                };
                elemBD.AddToList(k1);
            }

            Z = new Zawias()
            {
                pktWstawienia = pktR,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany,
            };
            elemBD.AddToList(Z);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane) {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktR,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                };
                elemBD.AddToList(k1);
            }

            /*montaz do przekroju poprzecznego - zawias lewy dolny*/
            if (H > 1690 && L > 5500) /*rysowane zawytyczne szerszych bram - do tego sa wymagane three zawiasy*/ {
                // A third hinge on each side only when the gate is both taller than 1690 and wider
                // than 5500; a gate exactly 1690 high gets two.
                Z = new Zawias()
                {
                    pktWstawienia = pktDolZaw,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    PrzestrzenNaZawias = DZawias,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    ZawiasWspawany = CzyZawiasWspawany,
                };
                elemBD.AddToList(Z);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane) {
                    Kotwa k1 = new Kotwa()
                    {
                        PktWstawienia = pktDolZaw,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false,
                    };
                    elemBD.AddToList(k1);
                }
            }

            //rama skrzydla 
            /*stojacy*/
            ProfilRamy Lprofile = new ProfilZewSL()
            {
                XWstaw = xZawias,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            // The hinge-side upright spans the full height; its parametric end cap is centred on
            // it at the top line Y, and the result of WybierzZakonczeniePreta, cast back, is the
            // object that gets added.
            var Lzak = new Pozostale.ZakonczeniePreta(new Point(xZawias + DRamy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias,
            };
            Lzak = (Pozostale.ZakonczeniePreta)Lzak.WybierzZakonczeniePreta();

            elemBD.AddToList(Lprofile);
            elemBD.AddToList(Lzak);

            // The lock-side upright starts at xZawias + DRamy + SoL and is 80 wide, so the wing
            // ends at xZawias + SsL, which is X + L/2 - gap/2, half the gap left of the centre
            // line.
            ProfilRamy Wprofile = new ProfilWewSL()
            {
                XWstaw = xZawias + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            var Wzak = new Pozostale.ZakonczeniePreta(new Point(xZawias + DRamy + SoL + DRamyProfilSrodkowy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam,
            };
            Wzak = (Pozostale.ZakonczeniePreta)Wzak.WybierzZakonczeniePreta();

            elemBD.AddToList(Wprofile);
            elemBD.AddToList(Wzak);

            /*dolny*/
            ProfilRamy Dprofile = new ProfilDolnySL()
            {
                XWstaw = xZawias + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };

            // The bottom rail covers only the field between the uprights, SoL long from the hinge
            // upright's inner face, with its bottom edge 5 above the gate bottom.
            elemBD.AddToList(Dprofile);

            /*profil wzmacniajacy*/
            ProfilRamy Dprofile3;

            // The reinforcing post stands at the end of the first field, uses the filling height
            // Hprofile, and has its bottom edge at Y + H - 5 - 180.
            if (ilePol > 1) {
                Dprofile3 = new ProfilRamyPionowyWzmacniajacySL()
                {
                    XWstaw = xZawias + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = posY + H - odsunYDol - DRamyDol,
                };
                elemBD.AddToList(Dprofile3);
            }

            /*profile wypelniajace*/
            double Xpoczatkowe = xZawias + DRamy;

            // The field loop runs once or twice; each pass draws the two posts bounding the field,
            // then its horizontal bars, then moves Xpoczatkowe past the field and the reinforcing
            // post.
            CeownikWypelnieniaPionowy profil;
            Pozostale.ZakonczeniePreta Ds;

            /*rysowanie poczatkowego profila 40x40 przy skosie oraz sprawdzenie, czy nie trzeba rysowac kolejnego w polowie po mniejszym skosie*/
            for (int a = 0; a < ilePol; a++) /*ograniczenie ilosci rysowanych par profili do dwoch*/ {
                /*rysowanie poczatkowego profila 40x40 przy skosie*/
                profil = RysujProfilPionowy(Xpoczatkowe, posY + H - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                // Each post gets a parametric end cap centred on it at the top line, with height
                // wysZaslepProfilWypel.
                Ds = new Pozostale.ZakonczeniePreta(new Point(Xpoczatkowe + szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };
                Ds = (Pozostale.ZakonczeniePreta)Ds.WybierzZakonczeniePreta();

                elemBD.AddToList(profil);
                elemBD.AddToList(Ds);

                /*rysowanie profila po drugiej stronie pola*/
                profil = RysujProfilPionowy(Xpoczatkowe + szerPola - szerokoscProfilu, posY + H - DRamyDol, Hprofile, szerokoscProfilu, "Ceownik 35x35 + Ceownik 25x20");
                // The far post's left edge is szerPola - 40 from the field start, so both posts
                // lie inside szerPola; its cap centre is 20 in from the field end.
                Ds = new Pozostale.ZakonczeniePreta(new Point(Xpoczatkowe + szerPola - szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };
                Ds = (Pozostale.ZakonczeniePreta)Ds.WybierzZakonczeniePreta();

                elemBD.AddToList(profil);
                elemBD.AddToList(Ds);

                /*profile poziome - kazde-osobny z nastepnym 20mm wzl*/
                pktY = 0.0;
                // Drawn bar height: 140 - 20 = 120.
                double szerpofil = szerProfilWyp - wysokoscScietejCzesciProfila;

                for (int i = 0; i < ilPretCalk; i++) {
                    // Bars are placed from the bottom upwards: the first bottom edge is 200 above
                    // the gate bottom (DRamyDol 180 + 20), and each later one moves up by bar
                    // height plus gap, 120 + 20 = 140. With posY = 0 and H = 1500 the bottom edges
                    // fall at 1300, 1160, 1020 and so on.
                    if (i == 0) {
                        pktY = posY + H - DRamyDol - wysokoscScietejCzesciProfila;
                    }
                    else if (i == 1) {
                        pktY -= odstepMiedzyProfilemPierwszymDrugim + szerpofil;
                    }
                    else {
                        pktY -= rozstaw + szerpofil;
                    }

                    KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();
                    // When the channel colour is set and differs from the product colour, every
                    // bar is darkened if the bar count equals IloscCeownikow; otherwise the next
                    // branch darkens only bars with index above ilPretCalk - 2 - IloscCeownikow
                    // and below ilPretCalk - 1. With 10 bars and 3 channels that is i = 6, 7 and
                    // 8, the three just under the top bar.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow) {
                        // Drawn length is the field minus both 40 posts; the real length adds the
                        // 30 insertion at each end. For szerPola = 1670: drawn 1590, real 1650.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = Xpoczatkowe + szerokoscProfilu,
                            YDolnejKrawedzi = pktY,
                            DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerpofil,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego,
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPretCalk - 2 - IloscCeownikow && i < ilPretCalk - 1) {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = Xpoczatkowe + szerokoscProfilu,
                            YDolnejKrawedzi = pktY,
                            DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerpofil,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego,
                        };
                    }
                    else {
                        // All other bars keep the default colour; this differs from the branches
                        // above only by not setting Kolor.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = Xpoczatkowe + szerokoscProfilu,
                            YDolnejKrawedzi = pktY,
                            DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerpofil,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego,
                        };
                    }
                    // Bars go into the element bottom first; after the loop the field start moves
                    // by szerPola + DRamy, past the reinforcing post to the second field.
                    elemBD.AddToList(ksztaltownikWypelnienia);
                }

                /*szer pola wzrastajace z kazdym przebiegiem petli*/
                Xpoczatkowe += szerPola + DRamy; /*przejscie przez pole wzmacniajace po profilu wzmacniajacym*/
            }

            //skrzydlo prawe
            /*rysowanie prawego skrzydla*/
            double XSkosu = PktWstaw.X + L - DZawias - DRamy;
            /*zawias drugi - montaz od strony prawej*/
            pktZ = new Point(0, 0);
            // XSkosu, set just above, is X + L - DZawias - DRamy: the left edge of the right
            // hinge-side upright, mirroring xZawias from the far end. The hinge points are reset
            // and rebuilt for this side.
            pktR = new Point(0, 0);
            pktDolZaw = new Point(0, 0);

            // Right hinges are measured from X + L inwards, subtracting the same 40 and DZawias
            // that the left side adds.
            odsuniecieZawiasyPolozenieOdSciany = PktWstaw.X + L;
            if (slupekMurkowy) {
                odsuniecieZawiasyPolozenieOdSciany -= 40;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) {
                odsuniecieZawiasyPolozenieOdSciany -= DZawias;
            }

            pktZ = new Point(odsuniecieZawiasyPolozenieOdSciany, PktWstaw.Y + odsuniecieZawiasGorny);
            pktR = new Point(odsuniecieZawiasyPolozenieOdSciany, PktWstaw.Y + H - odsuniecieZawiasDolny);
            pktDolZaw = new Point(odsuniecieZawiasyPolozenieOdSciany, PktWstaw.Y + odsuniecieZawiasDolny + 360);

            // The same two or three hinges and anchors as on the left, with ZawiasyPrawe true.
            Z = new Zawias()
            {
                pktWstawienia = pktZ,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,
            };
            elemBD.AddToList(Z);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane) {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZ,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                };
                elemBD.AddToList(k1);
            }

            Z = new Zawias()
            {
                pktWstawienia = pktR,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,
            };
            elemBD.AddToList(Z);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane) {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktR,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                };
                elemBD.AddToList(k1);
            }

            /*montaz do przekroju poprzecznego - zawias prawy dolny*/
            if (H > 1690 && L > 5500) /*rysowane zawytyczne szerszych bram - do tego sa wymagane three zawiasy*/ {
                Z = new Zawias()
                {
                    pktWstawienia = pktDolZaw,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany,
                };
                elemBD.AddToList(Z);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane) {
                    Kotwa k1 = new Kotwa()
                    {
                        PktWstawienia = pktDolZaw,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true,
                    };

                    elemBD.AddToList(k1);
                }
            }

            /*rama skrzydla prawa*/
            Lprofile = new ProfilZewSP()
            {
                XWstaw = PktWstaw.X + (PktWstaw.X + L - DZawias - DRamy - posX),
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            // The right upright's XWstaw, PktWstaw.X + (PktWstaw.X + L - DZawias - DRamy - posX),
            // reduces to XSkosu because posX holds PktWstaw.X; its cap is centred on it like the
            // left one.
            Lzak = new Pozostale.ZakonczeniePreta(new Point(XSkosu + DRamy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias,
            };
            Lzak = (Pozostale.ZakonczeniePreta)Lzak.WybierzZakonczeniePreta();

            elemBD.AddToList(Lprofile);
            elemBD.AddToList(Lzak);

            // XSkosu + DRamy - SsP equals X + L/2 + gap/2, so the right lock-side upright starts
            // half the gap right of the centre line, mirroring the left wing's inner edge.
            Wprofile = new ProfilWewSP()
            {
                XWstaw = PktWstaw.X + (PktWstaw.X + L - DZawias - DRamy - posX) + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            Wzak = new Pozostale.ZakonczeniePreta(new Point(XSkosu + DRamy - SsP + DRamyProfilSrodkowy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam,
            };
            Wzak = (Pozostale.ZakonczeniePreta)Wzak.WybierzZakonczeniePreta();

            elemBD.AddToList(Wprofile);
            elemBD.AddToList(Wzak);

            // The right bottom rail is given its start at XSkosu with length -SoP, the negated
            // field width, where the left rail had a positive SoL from its left end.
            Dprofile = new ProfilDolnySP()
            {
                XWstaw = PktWstaw.X + L - DZawias - DRamy,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };

            elemBD.AddToList(Dprofile);

            /*profil wzmacniajacy*/
            if (ilePol > 1) {
                // The right reinforcing post sits szerPola + DRamy left of XSkosu, mirroring the
                // left one at the end of the first field.
                ProfilRamy Dprofile4 = new ProfilRamyPionowyWzmacniajacySP()
                {
                    XWstaw = XSkosu - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = posY + H - odsunYDol - DRamyDol,
                };

                elemBD.AddToList(Dprofile4);
            }

            /*profile wypelniajace*/
            Xpoczatkowe = XSkosu;

            // Mirrored loop: Xpoczatkowe starts at XSkosu and steps left; the hinge-side post
            // starts 40 left of it and the far post szerPola left of it, and both posts are
            // labelled Profil 40x40.
            CeownikWypelnieniaPionowy profilki;
            Pozostale.ZakonczeniePreta sd;

            /*rysowanie poczatkowego profila 40x40 przy skosie oraz sprawdzenie, czy nie trzeba rysowac kolejnego w polowie po mniejszym skosie*/
            for (int a = 0; a < ilePol; a++) /*ograniczenie ilosci rysowanych par profili do dwoch*/ {
                /*rysowanie poczatkowego profila 40x40 przy skosie*/
                profilki = RysujProfilPionowy(Xpoczatkowe - szerokoscProfilu, posY + H - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                sd = new Pozostale.ZakonczeniePreta(new Point(Xpoczatkowe - szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };

                sd = (Pozostale.ZakonczeniePreta)sd.WybierzZakonczeniePreta();

                elemBD.AddToList(profilki);
                elemBD.AddToList(sd);

                /*rysowanie profila 40x40 po drugiej stronie pola*/
                profilki = RysujProfilPionowy(Xpoczatkowe - szerPola, posY + H - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                sd = new Pozostale.ZakonczeniePreta(new Point(Xpoczatkowe - szerPola + szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };

                sd = (Pozostale.ZakonczeniePreta)sd.WybierzZakonczeniePreta();

                elemBD.AddToList(profilki);
                elemBD.AddToList(sd);

                /*profile poziome - kazde-osobny z nastepnym 20mm wzl*/
                pktY = 0.0;
                // Same 120 drawn bar height as on the left.
                double szerprof = szerProfilWyp - wysokoscScietejCzesciProfila;
                // Bar Y positions repeat the left wing's, so the bars of both wings line up; each
                // bar starts 40 left of Xpoczatkowe with a negated drawn length, while the real
                // length stays positive and equal to the left wing's.
                for (int i = 0; i < ilPretCalk; i++) {
                    if (i == 0) {
                        pktY = posY + H - DRamyDol - wysokoscScietejCzesciProfila;
                    }
                    else if (i == 1) {
                        pktY -= odstepMiedzyProfilemPierwszymDrugim + szerprof;
                    }
                    else {
                        pktY -= rozstaw + szerprof;
                    }

                    KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();
                    // Same colour rule as on the left wing, so matching bars on both wings share a
                    // colour.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow) {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = Xpoczatkowe - szerokoscProfilu,
                            YDolnejKrawedzi = pktY,
                            DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerprof,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego,
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPretCalk - 2 - IloscCeownikow && i < ilPretCalk - 1) {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = Xpoczatkowe - szerokoscProfilu,
                            YDolnejKrawedzi = pktY,
                            DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerprof,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego,
                        };
                    }
                    else {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = Xpoczatkowe - szerokoscProfilu,
                            YDolnejKrawedzi = pktY,
                            DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerprof,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego,
                        };
                    }
                    // After the bars, moving left by szerPola + DRamy steps over the right
                    // reinforcing post into the second field.
                    elemBD.AddToList(ksztaltownikWypelnienia);
                }

                /*szer pola wzrastajace z kazdym przebiegiem petli*/
                Xpoczatkowe -= szerPola + DRamy; /*przejscie przez pole wzmacniajace po profilu wzmacniajacym*/
            }

            //montaz listew montazowych - tylko wtedy kiedy montaz nie jest przez ceowniki maskowniczea, czy zawias z ceownika pracujacego i korpusu
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) {
                // For channel-strip mounting a 20-wide channel is drawn at each outer end over the
                // full height, at X and at X + L - 20.
                CeownikMontazowyZawias cm = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(cm);
                CeownikMontazowyZawias cm2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(cm2);
            }

            //montaz komponentów - zamka, antaby oraz elementów polaczeniowych skrzydel miedzy soba.
            if (NapedBramy == RodzajNapeduBramy.Reczna || NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak) {
                /*obsluga katownika domykajacego z wycieciem pod zamek*/
                KatownikDomykajacyWyciety KDW = new KatownikDomykajacyWyciety()
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.P ? XSkosu + DRamy - SsP : xZawias + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk,
                };
                // Manual gates, and drive-ready gates that have a lock, get the cut closing angle
                // that takes the handle height; it starts at the active wing's inner edge: X + L/2
                // + gap/2 for the right, xZawias + SsL = X + L/2 - gap/2 for the left.
                elemBD.AddToList(KDW);
            }
            else {
                // Otherwise a plain closing angle: for an active right wing the start is shifted
                // left of the right wing's inner edge by the angle width, e.g. L = 4000, gap 20
                // and the 30 angle give 2010 - 30 = 1980 from X; for an active left wing it starts
                // at the left wing's inner edge.
                Point pX = new Point(0, 0);

                if (AktywneSkrzydloBD == SkrzydloAktywne.P) {
                    pX = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2.0 - LKatownikDomyk, PktWstaw.Y + H);
                }
                else {
                    pX = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2.0, PktWstaw.Y + H);
                }

                KatownikDomykajacy KD = new KatownikDomykajacy()
                {
                    XWstaw = pX.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = pX.Y,
                };
                elemBD.AddToList(KD);
            }

            // Same condition as the cut angle, so the lock and antaba come only with it. The lock
            // point is Hk above the bottom edge: H = 1500 gives Hk = 1020 and Y + 480. An active
            // right wing puts it left of the gap with zamekPoPrawej true, an active left wing
            // right of the gap with it false.
            if (NapedBramy == RodzajNapeduBramy.Reczna || NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak) {
                /*zalamanie matownika pod zamek*/
                Point pt = new Point(0, 0);
                bool czyZamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.P) {
                    pt = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2.0 - 24.54, PktWstaw.Y + H - Hk);
                    czyZamekPoPrawej = true;
                }
                else {
                    pt = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2.0 + 24.54, PktWstaw.Y + H - Hk);
                    czyZamekPoPrawej = false;
                }
                Zamek zamekBramy = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = czyZamekPoPrawej,
                    pktWstawienia = pt,
                };
                elemBD.AddToList(zamekBramy);
                // The antaba shares the lock point; its side flag is true when the left wing is
                // active.
                if (klamka == RodzajKlamki.Antaba) {
                    Antaba antaba = new Antaba()
                    {
                        pktWstawienia = pt,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    };
                    elemBD.AddToList(antaba);
                }
            }

            //maskownice zawiasow - montaz ceownikow maskujacych zawiasy
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa()) {
                // Hinge covers, 80 wide and full height, sit flush with each outer end: xZawias -
                // DZawias is X, and XSkosu + DRamy + DZawias - 80 is X + L - 80.
                MaskownicaZawiasow ceownikMaskujacy = new MaskownicaZawiasow()
                {
                    XWstaw = xZawias - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceownikMaskujacy);

                ceownikMaskujacy = new MaskownicaZawiasow()
                {
                    XWstaw = XSkosu + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceownikMaskujacy);
            }

            /*skrzynka na listy*/
            if (SkrzynkaPocztowa != SkrzynkaListy.brak) {
                // For H up to 1600 the box Y is DRamy + 5 below the top; for taller gates it is
                // the box height above Y + H - (1605 + o1), where 1605 is 5 + 180 plus eight
                // spacings of 20 and nine 140 profiles.
                Pozostale.SkrzynkaNaListy skrzynka = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double posSkrzynkaY;

                /*obliczenie posrednie postionowania skrzynki w pionie dla bramy*/
                if (H <= 1600) {
                    posSkrzynkaY = PktWstaw.Y + odsunYGora + DRamy;
                }
                else {
                    posSkrzynkaY = PktWstaw.Y + H - (odsunYDol + DRamy + o1 + 8 * rozstaw + 9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                }

                double pSkrzynka = 0;
                double pX2 = 0;
                double sPola2 = 0;

                // A position whose name contains SL uses the left field's start and width; any
                // other uses XSkosu and SoP, the right field's hinge-side end, as the right wing's
                // loop does.
                if (PolozenieSkrzynki.ToString().Contains("SL")) {
                    pX2 = xZawias + DRamy;
                    sPola2 = SoL;
                }
                else {
                    pX2 = XSkosu;
                    sPola2 = SoP;
                }

                pSkrzynka = WyznaczXPolozeniaSkrzynka(pX2, skrzynka.GetSzerokoscSkrzynki, sPola2, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(pSkrzynka, posSkrzynkaY);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Wraps one vertical filling post: YWstaw becomes its bottom edge and the drawn and real
        /// lengths are both Dlugosc; it only builds the object, and the caller adds it to the
        /// element and its end cap.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujProfilPionowy(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            CeownikWypelnieniaPionowy profil = new CeownikWypelnieniaPionowy()
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc,
            };

            return profil;
        }


    }
}
