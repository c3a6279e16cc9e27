/*
 * Builds the drawing of a single-leaf gate in the Rubin2 pattern. The constructor decodes the XML
 * parameters, fixes the profile sizes and derives the inner width So, the lock height Hk and the
 * ornament height. It then works out how many vertical bars fit and at what spacing.
 * GetElementKonstrukcji reads that stored state to add frame profiles, an optional crossbar, bars
 * split around the ornament on the middle bar, mounting channels, hinges, anchors, lock parts and
 * a mailbox to one ElementKonstrukcji. The same kierunekOtwierania test decides the hinge side,
 * where bars start and which side gets the lock.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Rubin2
{
    class Furtka : Rubin2Main
    {
        /// <summary>
        /// Container filled by GetElementKonstrukcji; it is replaced on every call.
        /// </summary>
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set once the recursive spacing search in PoliczRozstaw has added or removed a bar. It is
        /// never cleared, so a second attempt to change the count sets ilPret to 0 instead of
        /// changing it again.
        /// </summary>
        bool juzZmienianoIloscPretow;

        public Furtka(object xml)
        {
            // Order matters: LiczParametry needs the decoded H, L and mounting data, and
            // PoliczPrety needs So and szerProfilWyp from LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        void PoliczPrety()
        {
            // Clearance kept between the lock-side frame and the first bar axis: 97.5 + 10 = 107.5
            // for the LAKQ lock and 87.5 + 10 = 97.5 for any other lock.
            double odlagPierwszegoPreta_przyZakladceZamka = 0;
            if (zamek == RodzajZamka.LAKQ)
            { odlagPierwszegoPreta_przyZakladceZamka = 97.5 + 10; }
            else
            { odlagPierwszegoPreta_przyZakladceZamka = 87.5 + 10; }

            // Constraints for the bar layout: outer gap between 42.5 and 114.2, a spacing of 112.2
            // allowed to stretch between 108.2 and 114.2, one field with one ornament, and the
            // lock clearance above. The normal and reinforcing bars both use the filling width of
            // 15.
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = szerProfilWyp,
                o1_ZakresMin = 30 + 12.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = odlagPierwszegoPreta_przyZakladceZamka,
                typElementu = RozmieszczeniePretow.TypElementu.furtka
            };

            // Policz must run before the results are read; the four values copied here drive every
            // bar position in GetElementKonstrukcji.
            rozmieszczeniePretow.Policz();
            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
        }

        /// <summary>
        /// Alternative centred layout. It places ilPret bars at rozstaw around the middle of So,
        /// then adjusts the spacing or the count until the outer gap fits
        /// o1_ZakresMin..o1_ZakresMax, calling itself after each change.
        /// </summary>
        void PoliczRozstaw()
        {
            // Centres the bar group. For example, with So = 700, six bars at 112.2 span 561, so o1
            // = (700 - 561) / 2 = 69.5.
            o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2,2);
            o1bis = o1;

            //zeby pierwszy prety nie byl za blizko klamki
            double odlagPierwszegoPreta_przyZakladceZamka = 0;
            if (zamek == RodzajZamka.LAKQ)
            { odlagPierwszegoPreta_przyZakladceZamka = 97.5 + 10; }
            else
            { odlagPierwszegoPreta_przyZakladceZamka = 87.5 + 10; }

            // With a non-LAKQ lock the clearance is 97.5, so o1bis = 69.5 is too small. The
            // difference of 28 shifts the whole group, giving o1 = 41.5 and o1bis = 97.5.
            if (o1bis < odlagPierwszegoPreta_przyZakladceZamka)
            {
                //wysunac pierwszy i ostatni pret do srodka
                double roznica = Math.Round(odlagPierwszegoPreta_przyZakladceZamka - o1, 2);
                o1 = Math.Round(o1 - roznica, 2);
                o1bis = Math.Round(o1bis + roznica, 2);
            }

            // Gap too wide: the spacing grows by 1 per pass until it reaches 114.2, then one bar
            // is added and the spacing restarts from 112.2.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    // Only one change of bar count is allowed per object; a second one leaves
                    // ilPret at 0, which SprawdzPoprawnosc reports as a bar-spacing error.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret += 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else { rozstaw += 1; }
                PoliczRozstaw();
            }
            // Gap too narrow: the mirror of the case above, shrinking the spacing down to 108.2
            // and then dropping a bar. This check also runs after the recursive call above
            // returns, on the field values that call left behind.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret -= 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else { rozstaw -= 1; }
                PoliczRozstaw();
            }
        }

        void LiczParametry()
        {
            // Fixed section sizes for this pattern: 15 for the filling bars and 40 for the frame,
            // with 5 kept free above and below the frame.
            szerProfilWyp = 15;
            DRamy = 40;
            ProfilWypelnienia = "15x15x1.0";
            PrzekrojKonstrukcji = "40x40x2.0";
            rozstaw = 112.2;
            odsunYDol = 5;
            odsunYGora = 5;

            // Fills YPolozeniaElementuOzdobnego only when a reference panel height is set, so it
            // must run before the ornament height is chosen below.
            LiczPolozenieElementuOzdobnego();

            // Height between the inner edges of the top and bottom rails; for example, H = 1500
            // leaves 1500 - 5 - 5 - 80 = 1410.
            przestrzenWPionieDoWypelnienia = H - odsunYDol - odsunYGora - 2 * DRamy;
            // Without a reference height the ornament sits at half the gate height, measured from
            // PktWstaw.Y.
            if (YPolozeniaElementuOzdobnego == 0)
            { wysPolozeniaElemOzd = H / 2; }
            else
            { wysPolozeniaElemOzd = YPolozeniaElementuOzdobnego; }

            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Inner width between the side profiles once the hinge and lock spaces are taken off;
            // channel mounting takes a further 20 off.
            So = L - (DZawias + DZamek + 2 * DRamy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }

            // Hk is the lock height measured up from the gate bottom, since it is used as
            // PktWstaw.Y + H - Hk. Below 1270 it falls one for one, so H = 1200 gives 960. From
            // 1270 to 1310, and from 1510 up, it is 1030. In between it is 1030 - (1510 - H), so H
            // = 1400 gives 920.
            if (H < 1270)
            { Hk = 1030 - (1270 - H); }
            else
            {
                if (H >= 1270 && H <= 1310)
                { Hk = 1030; }
                else
                {
                    if (H > 1310 && H < 1510)
                    {
                        Hk = 1030 - (1510 - H);
                    }
                    else
                    {
                        if (H >= 1510)
                        { Hk = 1030; }
                    }
                }
            }

        }

        //funkcja rysujaca
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A new container is made on each call; poprzeczkiKolizyjne collects the crossbars
            // that the lower bar pieces are given.
            elemFurtka = new ElementKonstrukcji();
            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>();

            // On any failed check only the placeholder drawing is returned, with BladWzoru already
            // set by the check.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // X of the left side profile. For hinges on the left it is shifted by the hinge space;
            // otherwise it is shifted by the lock space, plus 20 for a channel. Any other
            // direction keeps PktWstaw.X.
            double odsuniecieRamyWzgledemListwyMontazowej = PktWstaw.X;
            // P_PO is drawn the same as L_UL.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                odsuniecieRamyWzgledemListwyMontazowej = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO)
            {
                odsuniecieRamyWzgledemListwyMontazowej = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    odsuniecieRamyWzgledemListwyMontazowej += 20;
                }
            }

            //rama
            ProfilRamy profilLewyFurtka = new ProfilLewy()
            {
                XWstaw = odsuniecieRamyWzgledemListwyMontazowej,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            // Y grows downward: the side profiles span the full height H, with their bottom edge
            // at PktWstaw.Y + H.
            elemFurtka.AddToList(profilLewyFurtka);

            ProfilRamy profilPrawyFurtka = new ProfilPrawy()
            {
                XWstaw = odsuniecieRamyWzgledemListwyMontazowej + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profilPrawyFurtka);

            // The bottom and top rails fit between the side profiles with length So, each kept 5
            // in from the outer gate edge.
            ProfilRamy profilDolnyFurtka = new ProfilDolny()
            {
                XWstaw = odsuniecieRamyWzgledemListwyMontazowej + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            elemFurtka.AddToList(profilDolnyFurtka);

            ProfilRamy profilGornyFurtka = new ProfilGorny()
            {
                XWstaw = odsuniecieRamyWzgledemListwyMontazowej + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemFurtka.AddToList(profilGornyFurtka);

            // Optional crossbar across the inner width, at wysPD2 above the gate bottom; it is
            // also registered as a collision for the lower bar pieces.
            if (CzyDodatkowaPoprzeczka)
            {
                Poprzeczka poprzeczkaFipFurtka = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = odsuniecieRamyWzgledemListwyMontazowej + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(poprzeczkaFipFurtka);
                poprzeczkiKolizyjne.Add(poprzeczkaFipFurtka);
            }

            //rozstaw
            int kierunekRozstawuZDanegoPunktu = 1;
            double XPunktuPoczatkowyFurtki = 0;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                kierunekRozstawuZDanegoPunktu = -1;
                XPunktuPoczatkowyFurtki = odsuniecieRamyWzgledemListwyMontazowej + DRamy + So;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                kierunekRozstawuZDanegoPunktu = +1;
                XPunktuPoczatkowyFurtki = odsuniecieRamyWzgledemListwyMontazowej + DRamy;
            }

            // Index of the ornament bar: the centre bar for an odd count and the left of the two
            // middle bars for an even one, so 5 and 6 bars both give index 2.
            int indexSrodkowegoPreta =
                (ilPret % 2 != 0)
                ? ilPret / 2
                : (ilPret / 2) - 1;

            // Default lengths of the upper and lower bar pieces. Each leaves 124.7 free on its
            // side of the ornament height and is measured from the inner edge of its rail.
            double Yodleglosc = wysPolozeniaElemOzd - 124.7 - (odsunYGora + DRamy);
            double YGlodleglosc = przestrzenWPionieDoWypelnienia - wysPolozeniaElemOzd - 124.7 + (odsunYDol + DRamy);
            double H1 = 0;
            double H2 = 0;
            double XoffsetRubin2 = 0;

            for (int i = 0; i < ilPret; i++)
            {
                // The ornament bar is split the same way, but uses half the actual ornament height
                // instead of 124.7.
                if (i == indexSrodkowegoPreta)
                {
                    // The two widths given to Rubin2ElOzd are the left and right parts of So
                    // around the bar axis. They swap with the stepping direction so that the first
                    // one is always the left part.
                    Rubin2ElOzd rubinDwaFurtka = kierunekRozstawuZDanegoPunktu == 1
                    ? new Rubin2ElOzd(new Point(XPunktuPoczatkowyFurtki + kierunekRozstawuZDanegoPunktu * (o1bis + XoffsetRubin2), PktWstaw.Y + wysPolozeniaElemOzd), o1bis + XoffsetRubin2, So - (o1bis + XoffsetRubin2))
                    : new Rubin2ElOzd(new Point(XPunktuPoczatkowyFurtki + kierunekRozstawuZDanegoPunktu * (o1bis + XoffsetRubin2), PktWstaw.Y + wysPolozeniaElemOzd), So - (o1bis + XoffsetRubin2), o1bis + XoffsetRubin2);

                    elemFurtka.AddToList(rubinDwaFurtka);
                    elemFurtka.AddToList(rubinDwaFurtka.GetProfilePrzyRubin2());
                    double Ysodleglosc = wysPolozeniaElemOzd - rubinDwaFurtka.wysRubin2 / 2 - (odsunYGora + DRamy);
                    double YGsodleglosc = przestrzenWPionieDoWypelnienia - wysPolozeniaElemOzd - rubinDwaFurtka.wysRubin2 / 2 + (odsunYDol + DRamy);
                    H1 = Ysodleglosc;
                    H2 = YGsodleglosc;
                }
                else
                {
                    H1 = Yodleglosc;
                    H2 = YGlodleglosc;
                }

                // The upper piece is anchored at the top rail inner edge with a negative length;
                // the lower piece is anchored at the bottom rail inner edge with a positive
                // length.
                KsztaltownikPionowy ksztaltownikFurtkaPrzed = new KsztaltownikPionowy()
                {
                    DlugoscKszt = -H1,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XPunktuPoczatkowyFurtki + kierunekRozstawuZDanegoPunktu * (o1bis + XoffsetRubin2),
                    YDolnejKrawedziKszt = PktWstaw.Y + odsunYGora + DRamy,
                    Przekroj = ProfilWypelnienia
                };
                elemFurtka.AddToList(ksztaltownikFurtkaPrzed);

                // Only the lower pieces receive the crossbar list.
                KsztaltownikPionowy ksztaltownikFurtkaPo = new KsztaltownikPionowy()
                {
                    DlugoscKszt = H2,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XPunktuPoczatkowyFurtki + kierunekRozstawuZDanegoPunktu * (o1bis + XoffsetRubin2),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                    Przekroj = ProfilWypelnienia,
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjne
                };
                elemFurtka.AddToList(ksztaltownikFurtkaPo);

                // The steps into and out of the ornament bar are fixed at 112.2 and all others use
                // rozstaw. With five bars at 113 the offsets are 0, 113, 225.2, 337.4 and 450.4.
                if (i == indexSrodkowegoPreta || i + 1 == indexSrodkowegoPreta)
                { XoffsetRubin2 += 112.2; }
                else
                { XoffsetRubin2 += rozstaw; }
            }

            //ceownik montażowy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The channels are 20 wide and full height, flush with both outer edges of the
                // opening L.
                CeownikMontazowyZawias ceownikMontZaw = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikMontZaw);

                CeownikMontazowyZawias ceownikMontZamek = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikMontZamek);
            }

            //zawiasy
            Point ZawiasGorny = new Point(0, 0);
            Point ZawiasDolny = new Point(0, 0);
            bool zawiasyPrawe = false; //UWAGA - zawiasy w moim rozumieniu, to nie fizyczny punkt zawiasu, ale wskazuje, po ktorej stronie furtki sa zawiasy
            double odsuniecieXOdKrawediciFurki = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                //zawiasy lewe, furtka lewa krawedz
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    odsuniecieXOdKrawediciFurki += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    odsuniecieXOdKrawediciFurki += DZawias;
                }
                ZawiasGorny = new Point(odsuniecieXOdKrawediciFurki, PktWstaw.Y + 10 + 190);
                ZawiasDolny = new Point(odsuniecieXOdKrawediciFurki, PktWstaw.Y + H - (10 + 190));
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                //zawiasy prawe, furtka prawa krawedz
                odsuniecieXOdKrawediciFurki = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    odsuniecieXOdKrawediciFurki -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    odsuniecieXOdKrawediciFurki -= DZawias;
                }
                zawiasyPrawe = true;
                ZawiasGorny = new Point(odsuniecieXOdKrawediciFurki, PktWstaw.Y + 10 + 190);
                ZawiasDolny = new Point(odsuniecieXOdKrawediciFurki, PktWstaw.Y + H - (10 + 190));
            }

            Zawias zawiasGorny = new Zawias()
            {
                pktWstawienia = ZawiasGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasGorny);

            Zawias zawiasDolny = new Zawias()
            {
                pktWstawienia = ZawiasDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasDolny);

            // Anchors are drawn only for zawiasyWklejane, at the same points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGorna = new Kotwa()
                {
                    PktWstawienia = ZawiasGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwaGorna);

                Kotwa kotwaDolna = new Kotwa()
                {
                    PktWstawienia = ZawiasDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwaDolna);
            }

            //zamki
            Point zderzakPkt = new Point(0, 0);
            Point chwytakPkt = new Point(0, 0);
            bool zamekPrawe = false;
            // This is the same value as DZamek, so the catch lands in the lock space outside the
            // frame.
            double offsetZderzaka = GetPrzestrzenNaZderzakFurtka();

            // The lock goes opposite the hinges. The striker sits at the inner face of the
            // lock-side profile and the catch offsetZderzaka beyond its outer face, both at Hk
            // above the bottom.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                //zamek prawy
                zamekPrawe = true;
                zderzakPkt = new Point(
                    odsuniecieRamyWzgledemListwyMontazowej + DRamy + So,
                    PktWstaw.Y + H - Hk
                    );
                chwytakPkt = new Point(
                    odsuniecieRamyWzgledemListwyMontazowej + 2 * DRamy + So + offsetZderzaka,
                    zderzakPkt.Y
                    );
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                //zamek lewy
                zderzakPkt = new Point(
                    odsuniecieRamyWzgledemListwyMontazowej + DRamy,
                    PktWstaw.Y + H - Hk
                );
                chwytakPkt = new Point(
                    odsuniecieRamyWzgledemListwyMontazowej - offsetZderzaka,
                    zderzakPkt.Y
                    );
            }

            Zamek zamekFurtki = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawe,
                pktWstawienia = zderzakPkt
            };
            elemFurtka.AddToList(zamekFurtki);

            ChwytakFurtki chwytakFurtki = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawe,
                pktWstawienia = chwytakPkt
            };
            elemFurtka.AddToList(chwytakFurtki);

            // For gates taller than 1700 the box is placed by its height plus 1250 up from the
            // gate bottom; for example, H = 1800 with a 400-high box gives PktWstaw.Y + 150. Lower
            // gates place it at the top rail inner edge.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double Yp = H > 1700
                    ? PktWstaw.Y + H - skrzynka.GetWysokoscSkrzynki - 1250 //1250 - min odleglosc dolnej krawedzi
                    : PktWstaw.Y + odsunYGora + DRamy;

                // The horizontal position is chosen within the inner width So, starting from the
                // left inner edge.
                double Xp = WyznaczXPolozeniaSkrzynka(
                        odsuniecieRamyWzgledemListwyMontazowej + DRamy,
                        skrzynka.GetSzerokoscSkrzynki,
                        So,
                        RodzajWzoru.pionowy,
                        0);

                skrzynka.pktWstawienia = new Point(Xp, Yp);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }
            return elemFurtka;
        }
    }
}
