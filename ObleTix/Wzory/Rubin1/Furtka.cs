/*
 * Builds a vertical-bar gate drawing from decoded XML settings. The constructor fixes the order of
 * work: it decodes the parameters, then derives the frame sizes, the clear width So and the handle
 * height, then spaces the bars. GetElementKonstrukcji reads those stored results to add shapes in
 * this order: stiles, crossbars, optional channel rails, hinges and anchors, bars with one
 * decorative three-bar group, then lock, catch and mailbox. The opening direction decides the
 * hinge side, where the bars start measuring from and which stile carries the lock. A
 * PoliczRozstaw routine can recompute the spacing recursively, changing the bar count at most
 * once.
 */
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Rubin1
{
    class Furtka : Rubin1Main
    {
        /// <summary>
        /// Created anew on every GetElementKonstrukcji call, so repeated calls never add to shapes
        /// from an earlier call.
        /// </summary>
        ObleTix.Konstrukcje.ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Zmienna pomocnicza liczy czy juz dodanoPretJakUbrakloMiejsca.
        /// </summary>
        bool juzZmienianoIloscPretow = false;

        /// <summary>
        /// The steps must keep this order. PoliczPrety reads So, szerProfilWyp and zamek, and
        /// LiczParametry only sets the first two after DekodujParametryXML has filled L, H and the
        /// other settings.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);

            //Przliczamy
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Delegates bar layout to RozmieszczeniePretow and copies its count, spacing and both end
        /// offsets into ilPret, rozstaw, o1 and o1bis, which GetElementKonstrukcji then reads. Only
        /// odlegloscDoOsiPretaOdKlamki depends on the lock type; every other setting is fixed here.
        /// </summary>
        void PoliczPrety()
        {
            double odlDoKlamki = 0;

            // LAKQ locks use 107.5 and every other lock type uses 97.5.
            if (zamek == RodzajZamka.LAKQ)
            {
                odlDoKlamki = 107.5;
            }
            else
            {
                odlDoKlamki = 97.5;
            }

            var rozPretow = new RozmieszczeniePretow
            {
                So = this.So,
                szerokoscPreta = this.szerProfilWyp,
                szerokoscPretaWzmocnieniowego = this.szerProfilWyp,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = odlDoKlamki,
                typElementu = RozmieszczeniePretow.TypElementu.furtka
            };

            // Policz must run before the result fields are read, because they hold no layout until
            // then.
            rozPretow.Policz();

            ilPret = rozPretow.iloscPretow;
            rozstaw = rozPretow.rozstaw;
            o1 = rozPretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozPretow.odlegloscDoOsiOstatniegoPreta;
        }

        /// <summary>
        /// Centres ilPret bars at spacing rozstaw inside So, then nudges either the spacing or the
        /// bar count until o1 lies within the o1 range. Example: So 800, 7 bars, spacing 112.2
        /// gives o1 = (800 - 673.2) / 2 = 63.4.
        /// </summary>
        void PoliczRozstaw()
        {
            //Liczymy o1 na nowo
            o1 = Math.Round((So - ((ilPret - 1) * rozstaw)) / 2, 2);
            //Musimy uzupełnić odległość o1bis
            o1bis = o1;

            // Same lock-dependent value as in PoliczPrety.
            double odlDoKlamki = 0;

            if (zamek == RodzajZamka.LAKQ)
            {
                odlDoKlamki = 107.5;
            }
            else
            {
                odlDoKlamki = 97.5;
            }

            //Jak jest mniejsza od odległości do klamki
            if (o1bis < odlDoKlamki)
            {
                //odl od zac furtki
                var delta = Math.Round(odlDoKlamki - o1,2);

                //przesuwamy obie rzeczy o delta
                o1 = Math.Round(o1 - delta,2);
                o1bis = Math.Round(o1bis+delta,2);
            }

            // Above the range, each call widens the spacing by 1 and recalculates. Once the
            // spacing reaches 114.2, one bar is added instead and the spacing is reset to 112.2.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    // The flag limits the bar count to one change. A second need sets ilPret to 0,
                    // which leaves the drawing loop with no bars.
                    if (juzZmienianoIloscPretow)
                    {
                        //ERROR NIE da się dopasować
                        ilPret = 0;
                        return;
                    }
                    else
                    {
                        ilPret++;
                        rozstaw = 112.2;
                        juzZmienianoIloscPretow = true;
                    }
                }
                else
                    rozstaw++;
                //Powrot na początek
                PoliczRozstaw();
            }
            // This check mirrors the one above. A spacing still above 108.2 is narrowed by 1;
            // otherwise one bar is removed and the spacing is reset. The check also runs after the
            // recursive call above has returned.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        //ERROR NIE da się dopasować
                        ilPret = 0;
                        return;
                    }
                    else
                    {
                        ilPret--;
                        rozstaw = 112.2;
                        juzZmienianoIloscPretow = true;
                    }
                    
                }
                else
                    rozstaw--;
                //Powrot na początek
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Fixes the profile sizes and crossbar heights, then derives the clear width between
        /// stiles, the stile height and the handle height.
        /// </summary>
        void LiczParametry()
        {
            szerProfilWyp = 15;
            DRamy = 40;
            ProfilPoprzeczki = "40x40x2.0";
            ProfilWypelnienia = "15x15";
            PrzekrojKonstrukcji = "40x40x2.0";

            // This is the starting spacing. PoliczPrety replaces it with the computed value.
            rozstaw = 112.2;

            wysPG = 150;
            wysPG2 = 235;
            // The bottom crossbar is measured from the bottom edge and includes the frame depth,
            // so it equals 140.
            wysPD = 100 + DRamy;

            // The hinge kind has to be chosen before GetPrzestrzenNaZawias can size the hinge
            // clearance.
            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            //Odejmujemy Dzamek i Dzawias oraz obie ramy
            So = this.L - (DZawias + DZamek+ (2* DRamy));

            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }


            //Wysokość profilu ramy
            if (CzyLuk)
            {
                H1 = H - this.wysLuku;
            }
            else
            {
                H1 = H;
            }

            //Gabaryt klamki
            if (H1 < 1290)
            {
                Hk = 1030 - (1290 - H1);
            }
            else
            {
                Hk = 1030;
            }

            // Runs last, after every size it might need is set.
            LiczPolozenieElementuOzdobnego();

        }

        /// <summary>
        /// The decorative group sits near the middle, counted from the hinge side. Example: with 7
        /// bars, a left-hinged gate (P_PO, L_UL) gives index 7 / 2 - 1 = 2, and the other sides
        /// give 7 - 3 - 2 = 2. With 8 bars they give 3 and 2. Any other opening direction never
        /// marks a bar.
        /// </summary>
        bool CzyJestToPierwszyPretElemOzdobnego(int ilPretow, int biezacyIndexPreta)
        {

            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (biezacyIndexPreta == ilPretow / 2 - 1)
                    return true;
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                if (biezacyIndexPreta == (ilPretow) - (ilPretow / 2) - 2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// When the check fails, the element carries only the individual-development drawing.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new Konstrukcje.ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // X is the outer edge of the left stile. It skips the hinge clearance when the hinges
            // are on the left, and otherwise skips the lock clearance plus the 20 channel width.
            var X = PktWstaw.X;
            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                X = PktWstaw.X + DZawias;
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                X = PktWstaw.X + DZamek;

                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    X += 20;
                }
            }


            // Both stiles hang down from the bottom edge PktWstaw.Y + H, so with an arch their
            // tops sit lower than the top edge.
            var profilL = new ProfilLewy()
            {
                XWstaw = X,
                DlugoscProfil = H1,
                SzerokoscProfil = this.DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + H,
                PrzekrojProfil = this.PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profilL);

            // The end cap is centred on the stile at its top, H1 above the bottom.
            var zakonczenieL = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(X + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = this.DRamy,
                WysokoscZakonczenia = 15,
            };
            elemFurtka.AddToList(zakonczenieL);

            // The right stile starts after the left stile and the clear width.
            var profilP = new ProfilPrawy()
            {
                XWstaw = X + DRamy + this.So,
                DlugoscProfil = H1,
                SzerokoscProfil = this.DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + H,
                PrzekrojProfil = this.PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profilP);

            var zakonczenieP = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(X + DRamy + this.So + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = this.DRamy,
                WysokoscZakonczenia = 15,
            };
            elemFurtka.AddToList(zakonczenieP);


            // Collects every crossbar so the bars and the decorative group can treat them as
            // collision obstacles.
            var poprzeczki = new List<Poprzeczka>();
            //Poprzeczka górna
            var pGorna = new PoprzeczkaGorna()
            {
                Dp = this.So,
                Gp = this.DRamy,
                X = X + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki            };
            elemFurtka.AddToList(pGorna);
            poprzeczki.Add(pGorna);

            //Poprzeczka dolna
            var pDolna = new PoprzeczkaDolna()
            {
                Dp = this.So,
                Gp = this.DRamy,
                X = X + DRamy,
                wysokoscMontazu = this.PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pDolna);
            poprzeczki.Add(pDolna);

            // Gates taller than 1700 get a second upper crossbar a further wysPG2 below the top
            // one.
            if (H > 1700)
            {
                var pDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = this.So,
                    Gp = this.DRamy,
                    X = X + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(pDodatkowa);
                poprzeczki.Add(pDodatkowa);
            }
            // An optional extra crossbar is placed wysPD2 above the bottom edge.
            if (CzyDodatkowaPoprzeczka)
            {
                var pDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = this.So,
                    Gp = this.DRamy,
                    X = X + DRamy,
                    wysokoscMontazu = this.PktWstaw.Y + H - this.wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(pDodatkowa);
                poprzeczki.Add(pDodatkowa);
            }

            // One 20-wide channel is set at each outer edge of the full width L. This is why So
            // and the lock-side X were reduced by 20.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                var cL = new CeownikMontazowyZawias()
                {
                    XWstaw = this.PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(cL);

                var cP = new CeownikMontazowyZawias()
                {
                    XWstaw = this.PktWstaw.X + this.L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(cP);
            }

            //Wyznaczmy infomracje odnośnie zawiasów (potrzebne do kotew i oczek)
            Point pktZawiasOdMontazuSlupek = new Point(0, 0);
            Point pktZawiasOdMontazuPoprzeczka = new Point(0, 0);
            bool zawiasyPrawe = false;

            // The hinges sit on the outer edge of the hinge side, moved inward by the channel
            // width or by DZawias for 180 hinges. Their heights match the centres of the top and
            // bottom crossbars.
            double xZawias = PktWstaw.X;
            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xZawias += 20;
                }
                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZawias += DZawias;
                }
                pktZawiasOdMontazuSlupek = new Point(xZawias, CzyLuk?PktWstaw.Y+this.wysLuku+wysPG + this.DRamy / 2: PktWstaw.Y + wysPG + this.DRamy / 2);
                pktZawiasOdMontazuPoprzeczka = new Point(xZawias, PktWstaw.Y + H - wysPD + this.DRamy / 2);
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // For right hinges the measurement starts from the right outer edge and the
                // offsets subtract.
                xZawias = PktWstaw.X + L;
                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xZawias -= 20;
                }
                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZawias -= DZawias;
                }
                zawiasyPrawe = true;           
                pktZawiasOdMontazuSlupek = new Point(xZawias, CzyLuk ? PktWstaw.Y + this.wysLuku+wysPG + this.DRamy / 2 : PktWstaw.Y + wysPG + this.DRamy / 2);
                pktZawiasOdMontazuPoprzeczka = new Point(xZawias, PktWstaw.Y + H - wysPD + this.DRamy / 2);
            }

            // The two hinges differ only in their insertion point. The top one is placed from the
            // upper crossbar and the bottom one from the lower crossbar.
            var zawias1 = new Zawias
            {
                pktWstawienia = pktZawiasOdMontazuSlupek,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawias1);

            var zawias2 = new Zawias
            {
                pktWstawienia = pktZawiasOdMontazuPoprzeczka,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawias2);

            // Only glued hinges get anchors, one at each hinge point.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {

                var kotwaGora = new Kotwa
                {
                    PktWstawienia = pktZawiasOdMontazuSlupek,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe= zawiasyPrawe,
                };
                elemFurtka.AddToList(kotwaGora);

                var kotwaDol = new Kotwa
                {
                    PktWstawienia = pktZawiasOdMontazuPoprzeczka,
                    RodzajZawiasu= rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };
                elemFurtka.AddToList(kotwaDol);
            }


            // Bars are laid out left to right. The first offset is o1 when the hinges are on the
            // left, and o1bis otherwise.
            double startWypXOdRamy = 0;
            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                startWypXOdRamy = o1;
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                startWypXOdRamy = o1bis;
            }
            double s = this.So;

            // The arch is 150 high when the gate is arched; with 0 every bar gets the plain
            // length.
            var luk = CzyLuk?new LukWzoru(150,s,this.H):new LukWzoru(0, s, this.H);

            var x = 0d;
            // x is the running distance of the current bar from the first bar axis. The index i
            // counts bars, including the three in the decorative group.
            for (int i = 0; i < ilPret; i++)
            {
                //Zanim policzymy przeanalizujemy czy ten pręt nie jest elementem ozdobnym - bo jeżeli to tak - trzeba będzie zrobić element ozdobny
                var deltaElemOzdobnego = 0.0;

                var temptX = X + DRamy + startWypXOdRamy + x;
                // X0 is the centre of the clear width. The delta moves the position used for the
                // arch length toward or away from that centre.
                var X0 = X + DRamy + So / 2.0;
                deltaElemOzdobnego = WyznaczDeltaDlaRysowaniaPretow(temptX, X0, TypElementu.Furtka, 0);

                //Liczymy dla pręta
                var s4poPrzesunieciuNaSrodek = (this.So / 2.0) - startWypXOdRamy - x + deltaElemOzdobnego;
                var f = luk.LiczDlugoscProfiluWPozycji(s4poPrzesunieciuNaSrodek);

                // The decorative group takes three bar slots spaced 112.2 apart, whatever value
                // rozstaw holds.
                if (CzyJestToPierwszyPretElemOzdobnego(ilPret, i))
                {

                    var listaNadmiarowychDlugosci = new List<Tuple<double, double>>();
                    //To jest element ozdobny
                    for (int j = 0; j < 3; j++)
                    {
                        // Each of the three bars gets its own centre offset and arch length,
                        // because they stand at different distances from the centre.
                        temptX = X + DRamy + startWypXOdRamy + x + (j * 112.2);
                        deltaElemOzdobnego = WyznaczDeltaDlaRysowaniaPretow(temptX, X0, TypElementu.Furtka, 0);

                        var sPix = (this.So / 2.0) - startWypXOdRamy - x - (j* 112.2) + deltaElemOzdobnego;
                        var f2 = luk.LiczDlugoscProfiluWPozycji(sPix);

                        var zakonczeniePreta = new ZakonczeniePreta(new System.Windows.Point(X + DRamy + startWypXOdRamy + x + (j * 112.2), PktWstaw.Y + H - f2))
                        {
                            grot = ZakonczeniePretow
                        };
                        zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();
                        elemFurtka.AddToList(zakonczeniePreta);

                        //Lista do liczenia dlugosci KSZT do tego CHWYCIWATKą
                        listaNadmiarowychDlugosci.Add(new Tuple<double, double>(f2 - zakonczeniePreta.SkrocPretODlugosc(), X + DRamy + startWypXOdRamy+ x + (j * 112.2)));
                    }
                    //WAŻNE AZEBY USTAWIC X na 2 gi bo bedzie krzywo.


                    var rubinPretyElOzd = new RubinPretyElOzd
                    {
                        PoprzeczkiKolizyjne = poprzeczki,
                        XWstaw = X + DRamy + startWypXOdRamy + x + 112.2,
                        DlugoscKszt = listaNadmiarowychDlugosci.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = this.PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = listaNadmiarowychDlugosci,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemFurtka.AddToList(rubinPretyElOzd);

                    //Chcemy zejsc 3 rzozstawy
                    i = i + 2;

                    // This moves past the group, then on by one normal spacing. With rozstaw 110,
                    // x grows by 334.4.
                    x = x + 2 * 112.2 + rozstaw;
                }
                else
                {
                    var zakonczeniePreta = new ZakonczeniePreta(new System.Windows.Point(X + DRamy + startWypXOdRamy + x, PktWstaw.Y + H - f))
                    {
                        grot = ZakonczeniePretow
                    };
                    zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                    // A plain bar runs from the bottom edge, shortened by the length its tip takes
                    // up.
                    var pionowy = new KsztaltownikPionowy
                    {
                        DlugoscKszt = f - zakonczeniePreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczki,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = X + DRamy + startWypXOdRamy + x,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia,
                    };
                    elemFurtka.AddToList(pionowy);
                    elemFurtka.AddToList(zakonczeniePreta);

                    // Each plain bar advances the next one by the computed spacing.
                    x = x + rozstaw;
                }
            }
            
            Point pktWstZamGoraFurtka = new Point(0, 0);
            Point pktWstChwytakDolFurtka = new Point(0,0);

            // This is the same clearance that was subtracted from L as DZamek.
            var ileDodac = GetPrzestrzenNaZderzakFurtka();

            if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // From here, zawiasyPrawe means "lock on the right". With left hinges the lock
                // sits on the right stile; with right hinges it is set to false.
                zawiasyPrawe = true;
                // The lock sits on the inner face of the right stile, Hk above the bottom edge.
                // The catch goes past the stile's outer face by the lock clearance, at the same
                // height.
                pktWstZamGoraFurtka = new Point(X + this.DRamy + this.So, this.PktWstaw.Y + H - this.Hk);
                pktWstChwytakDolFurtka = new Point(X + this.DRamy + this.DRamy + this.So + ileDodac, pktWstZamGoraFurtka.Y);
            }
            else if (this.kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                zawiasyPrawe = false;
                // With the hinges on the right, the lock sits at the inner face of the left stile.
                // The catch sits left of the stile's outer edge by the same clearance.
                pktWstZamGoraFurtka = new Point(X + this.DRamy, this.PktWstaw.Y + H - this.Hk);
                pktWstChwytakDolFurtka = new Point(X - ileDodac, pktWstZamGoraFurtka.Y);
            }

            var zamekFurtki = new Zamek
            {
                czyElektrozaczep = this.CzyElektrozaczep,
                rodzajKlamki = this.klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zawiasyPrawe,
                pktWstawienia = pktWstZamGoraFurtka
            };
            elemFurtka.AddToList(zamekFurtki);

            var chwytak = new ChwytakFurtki
            {
                czyElektrozaczep = this.CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zawiasyPrawe,
                pktWstawienia = pktWstChwytakDolFurtka
            };
            elemFurtka.AddToList(chwytak);

            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                // The mailbox top is placed just below the top crossbar, including the arch
                // height.
                var Y = CzyLuk ? this.PktWstaw.Y + wysLuku + wysPG + this.DRamy : this.PktWstaw.Y + wysPG + this.DRamy;
                // The horizontal position comes from a shared routine that is given the clear
                // span, the box width and the first bar offset.
                var xSkrzynki = WyznaczXPolozeniaSkrzynka(X + this.DRamy, skrzynka.GetSzerokoscSkrzynki, this.So, RodzajWzoru.pionowy, startWypXOdRamy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, Y);
                skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }


    }
}
