/*
 * Builds the drawing of a single-leaf gate in the Jaspis pattern. The constructor calls three
 * steps in a fixed order: DekodujParametryXML fills the input dimensions, LiczParametry derives
 * the inner width So, the lock height Hk and the hinge and lock clearances, and PoliczPrety uses
 * So to get the bar count, spacing and edge distances. GetElementKonstrukcji first checks those
 * results. It then uses kierunekOtwierania to place the frame, crossbars, vertical bars with one
 * decorative element, hinges, anchors, lock, catch and an optional mailbox into one
 * ElementKonstrukcji. Y grows downward from PktWstaw, so PktWstaw.Y + H is the bottom edge.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Wzory.Jaspis
{
    class Furtka : JaspisMain
    {

        /// <summary>
        /// Created anew on every GetElementKonstrukcji call, so each call returns a fresh set of
        /// parts.
        /// </summary>
        ElementKonstrukcji elemFurtka;
        bool juzZmienianoIloscPretow;
        /// <summary>
        /// The order matters: LiczParametry needs L and H from the XML, and PoliczPrety needs the
        /// So that LiczParametry computes.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Hands the inner width So to RozmieszczeniePretow and copies back the bar count, the
        /// spacing and the distances to the first and last bar axes. GetElementKonstrukcji lays out
        /// the bars from these values, and SprawdzPoprawnosc rejects a count of zero.
        /// </summary>
        private void PoliczPrety()
        {
            double odlegloscOsPreta = 0;
            // Distance from the handle to the nearest bar axis: 107.5 for the LAKQ lock, 97.5 for
            // any other lock.
            if (zamek == RodzajZamka.LAKQ)
            {
                odlegloscOsPreta = 100 + 6 + 1.5;
            }
            else
            {
                odlegloscOsPreta = 97.5;
            }

            // The spacing may vary between 108.2 and 114.2 around a nominal 112.2, and the edge
            // distance must stay between 42.5 and 114.2. There is one field and one decorative
            // element.
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = szerProfilWyp,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki=odlegloscOsPreta
            };

            rozmieszczeniePretow.Policz();
            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
        }

        private void PoliczRozstaw()
        {
            o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2, 2); ; //odleg³oœæ do pocz¹tkowej osi miêdzy pierwszym a drugim polem pr¹ta i przed ostatni¹
            o1bis = o1;
            double odlegloscOsPreta = zamek == RodzajZamka.LAKQ ? 100 + 6 + 1.5 : 97.5;
            if (o1bis < odlegloscOsPreta)
            {
                double zwiekszenieOsi = Math.Round((odlegloscOsPreta) - o1, 2);
                o1 = Math.Round((o1 - zwiekszenieOsi), 2);
                o1bis = Math.Round(o1bis + zwiekszenieOsi, 2);
            }

            if (o1 > o1_ZakresMax)
            {
                // zwiekszmy ilosc pretow i dalej liczmy rozstaw pretow
                if (rozstaw >= 114.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0; //t¹ warunek jest tylko po to by siê program nie zapêtla³
                        return;
                    }
                    ilPret += 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw += 1;
                }
                PoliczRozstaw();
            }
            if (o1 < o1_ZakresMin)
            {
                // zmniejszmy ilosc pretow i dalej liczmy rozstaw pretow
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0; //t¹ warunek jest tylko po to by siê program nie zapêtla³
                        return;
                    }
                    ilPret -= 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw -= 1;
                }
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Fixes the profile sizes and derives the geometry that both PoliczPrety and
        /// GetElementKonstrukcji read. It must run after the XML is decoded.
        /// </summary>
        private void LiczParametry()
        {
            szerProfilWyp = 20;
            ProfilWypelnienia = "20x20x1.5";
            DRamy = 30; //mm //szerokoœæ profilu ramy
            PrzekrojKonstrukcji = "50x30x2.0";
            rozstaw = 112.2;
            // Run before the two clearance getters, which may depend on the hinge type it sets.
            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Inner width between the two side posts. For example, L = 1000 with DZawias = 40 and
            // DZamek = 30 gives So = 1000 - (40 + 30 + 60) = 870, or 850 with the channel strips.
            So = L - (DZawias + DZamek + 2 * DRamy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So = So - 20;  // miejsce na listwe ceownikow¹ 20 mm


            // Hk is the lock height measured up from the bottom edge. Examples: H = 1200 gives
            // 1030 - 70 = 960; H from 1270 to 1310 gives 1030; H = 1400 gives 1030 - 110 = 920; H
            // of 1510 or more gives 1030.
            if (H < 1270)
                Hk = 1030 - (1270 - H);
            else if (H >= 1270 && H <= 1310)
                Hk = 1030;
            else if (H > 1310 && H < 1510)
                Hk = 1030 - (1510 - H);
            else if (H >= 1510)
                Hk = 1030;

            //wspó³rzêdne u góry i do³u furtki 
            odsunYDol = 5;
            // Gaps of 5 at top and bottom shift the horizontal profiles inward and shorten the
            // bars by the same amount.
            odsunYGora = 5;

            // Height of the field between the top profile and the upper crossbar. The short bars
            // stop below this crossbar.
            wysPG = 200;

            // Computes YPolozeniaElementuOzdobnego, which the decorative bar element uses below.
            LiczPolozenieElementuOzdobnego();
        }

        /// <summary>
        /// Returns only the error placeholder if validation fails. Otherwise it adds every part
        /// with absolute coordinates computed from PktWstaw, DRamy, So and the clearances.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            List<Poprzeczka> listaPoprzeczek = new List<Poprzeczka>();
            // When the check fails, elemFurtka already carries the error code set inside
            // SprawdzPoprawnosc.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }
            double pocztekKonstrukcji = PktWstaw.X;
            // P_PO is drawn like L_UL, with hinges on the left. Any other direction value leaves
            // pocztekKonstrukcji at PktWstaw.X with no offset.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                //zawiasy wstawione 

                pocztekKonstrukcji = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                //zamek beda wstawione - wiec od prawej strony lekko przesuwamy wzor

                pocztekKonstrukcji = PktWstaw.X + DZamek;

                // The extra 20 matches the 20 subtracted from So in LiczParametry, so the frame
                // starts just past the channel strip.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    pocztekKonstrukcji = pocztekKonstrukcji + 20; // przesuwamy na miejsce ceownika mocowanego pod zawiasy
            }

            // The side posts run the full height H, with their bottom edge at PktWstaw.Y + H.
            ProfilRamy profilLewy = new ProfilLewy
            {
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                XWstaw = pocztekKonstrukcji,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemFurtka.AddToList(profilLewy);

            // The right post starts after the left post (DRamy) and the inner width So.
            ProfilRamy profilPrawy = new ProfilPrawy
            {
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                XWstaw = pocztekKonstrukcji + DRamy + So,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemFurtka.AddToList(profilPrawy);

            // The horizontal profiles fit between the posts and so are So long. The bottom one is
            // raised by odsunYDol.
            ProfilRamy profilDolny = new ProfilDolny
            {
                XWstaw = pocztekKonstrukcji + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            elemFurtka.AddToList(profilDolny);
            // The upper crossbar sits wysPG below the top profile. It is added to listaPoprzeczek
            // so that the bars can detect collisions with it.
            Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna
            {
                X = pocztekKonstrukcji + DRamy,
                Dp = So,
                Gp = DRamy,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPG
            };
            elemFurtka.AddToList(poprzeczkaGorna);
            listaPoprzeczek.Add(poprzeczkaGorna);
            ProfilRamy profilGorny = new ProfilGorny
            {
                XWstaw = pocztekKonstrukcji + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            elemFurtka.AddToList(profilGorny);

            //poprzeczka dodatkowa 
            if (CzyDodatkowaPoprzeczka)
            {
                // Optional crossbar placed wysPD2 above the bottom edge. It is also registered as
                // a collision crossbar for the bars.
                Poprzeczka poprzeczkaDodatkowa = new PoprzeczkaDodatkowa
                {
                    Dp = So,
                    Gp = DRamy,
                    X = pocztekKonstrukcji + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(poprzeczkaDodatkowa);
                listaPoprzeczek.Add(poprzeczkaDodatkowa);

            }

            //Pretki
            double zmianaX = 1;
            // Bars are measured from the lock side. For P_PO or L_UL the lock is on the right, so
            // positions start at the right post's inner edge and move left (zmianaX = -1). For the
            // other pair they start at the left post and move right.
            double xPocztek = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zmianaX = -1;
                xPocztek = pocztekKonstrukcji + DRamy + So;

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                zmianaX = 1;
                xPocztek = pocztekKonstrukcji + DRamy;

            }
            // Index of the first bar taken up by the decorative element. Examples: ilPret = 7
            // gives 3, ilPret = 8 gives 3, and the element is drawn at i = 2. For 1 or 2 bars the
            // test below can never match, so no decorative element is drawn.
            int ilPretyPrzedOz = ilPret % 2 != 0 ? ilPret / 2 : ilPret / 2 - 1;
            double jakZmiana = 0;
            // Odd indices get full-height bars, even indices get short bars that stop under the
            // upper crossbar, and one index range is replaced by the decorative element.
            for (int i = 0; i < ilPret; i++)
            {
                // The decorative element replaces three bar positions and is centred 112.2 past
                // the first of them.
                if (i == ilPretyPrzedOz - 1)//element ozdobny pozwala nam na cel ³adniejszego wzoru powiêkszyæ odleg³oœæ pomiedzy drugim pr¹tem 
                {
                    // a pr¹tem przed ozdobnym o wartoœæ rozstaw
                    ElementKonstrukcji pretElOzd = new JaspisPretyElOzd
                    {
                        DlugoscKszt = H - 2 * DRamy - odsunYDol - odsunYGora,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = xPocztek + zmianaX * (o1bis + jakZmiana + 112.2),//o1 jest = o1bis
                        PoprzeczkiKolizyjne = listaPoprzeczek,
                        Przekroj = "20x30",
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                        PretDlugiPrzyOzdobnym = i % 2 == 0,
                        PolozenieYElementuOzdobnego = YPolozeniaElementuOzdobnego,
                    };
                    elemFurtka.AddToList(pretElOzd);
                    // Skips the other two positions it replaces, and advances the offset by two
                    // fixed 112.2 gaps. For ilPret = 7 and rozstaw = 112.2, bar 1 is at 112.2, the
                    // element at 336.6 and bar 5 at 561.
                    i = i + 2;
                    jakZmiana = jakZmiana + 224.4;
                }
                else if (i % 2 != 0)
                {

                    // Full-height bar that runs between the top and bottom profiles, passing the
                    // crossbars.
                    ElementKonstrukcji pret = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H - 2 * DRamy - odsunYDol - odsunYGora,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = xPocztek + zmianaX * (o1bis + jakZmiana),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                        Przekroj = "20x20x1.5",
                        PoprzeczkiKolizyjne = listaPoprzeczek
                    };
                    elemFurtka.AddToList(pret);
                }
                else //wyst¹pi tyla razy jak iloœæ elementów ozdobnych
                {
                    // The length also subtracts wysPG and one DRamy, so the bar ends at the upper
                    // crossbar instead of reaching the top profile.
                    ElementKonstrukcji pret = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H - 2 * DRamy - wysPG - DRamy - odsunYDol - odsunYGora,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = xPocztek + zmianaX * (o1bis + jakZmiana),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                        Przekroj = "20x20x1.5",
                        PoprzeczkiKolizyjne = listaPoprzeczek,
                        WystajePonadPoprzeczkeGorna = false
                    };
                    elemFurtka.AddToList(pret);
                }
                // Applied after every branch, including the decorative one, so the step after the
                // element is 224.4 + rozstaw.
                jakZmiana = jakZmiana + rozstaw;
            }

            //Ceowniki montazowe pod zawiasy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // With channel strips, one 20-wide channel is placed at each outer edge of the
                // total width L, matching the 20 taken from So.
                CeownikMontazowyZawias ceownikMontazowyZawiasLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikMontazowyZawiasLewy);

                CeownikMontazowyZawias ceownikMontazowyZawiasPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikMontazowyZawiasPrawy);
            }


            //Zawiasy
            Point z1Pkt = new Point(0, 0);
            Point z2Pkt = new Point(0, 0);


            bool zawiasyPrawe = false;

            //trzeba pamiêtaæ, ¿e jakby furak by³a otwierana lewa to musimy wstawiæ jakby po jej lewej stronie zawiasy dlatego xWstaw jest tak dziwnie liczone
            double xWstawZawId = PktWstaw.X;
            // Hinges go on the side opposite the lock. Their x is moved inward from the outer edge
            // by the 20 channel or by DZawias for 180-degree hinges.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xWstawZawId = xWstawZawId + 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xWstawZawId = xWstawZawId + DZawias;
                // The two hinges sit 250 below the top edge and 210 above the bottom edge.
                z1Pkt = new Point(xWstawZawId, PktWstaw.Y + 250);
                z2Pkt = new Point(xWstawZawId, PktWstaw.Y + H - 210);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Right-side hinges are measured back from the right outer edge PktWstaw.X + L.
                xWstawZawId = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xWstawZawId = xWstawZawId - 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xWstawZawId = xWstawZawId - DZawias;
                zawiasyPrawe = true;
                z1Pkt = new Point(xWstawZawId, PktWstaw.Y + 250);
                z2Pkt = new Point(xWstawZawId, PktWstaw.Y + H - 210);
            }


            // Both hinges share every setting except their insertion point.
            Zawias z1 = new Zawias
            {
                pktWstawienia = z1Pkt,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(z1);
            Zawias z2 = new Zawias
            {
                pktWstawienia = z2Pkt,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemFurtka.AddToList(z2);

            // Anchors are only added for glued-in hinges, one at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa
                {
                    PktWstawienia = z1Pkt,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa1);

                Kotwa kotwa2 = new Kotwa
                {
                    PktWstawienia = z2Pkt,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa2);
            }



            //Zamka
            Point zamekPkt = new Point(0, 0);
            Point chPkt = new Point(0, 0);

            bool zamekPrawy = false;
            // The same clearance as DZamek, used to place the catch outside the frame.
            double dzZamek = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPrawy = true;
                // The lock sits on the inner edge of the lock-side post at height Hk above the
                // bottom. The catch is placed past that post's outer edge by the stop clearance.
                zamekPkt = new Point(pocztekKonstrukcji + DRamy + So, PktWstaw.Y + H - Hk);
                chPkt = new Point(pocztekKonstrukcji + 2 * DRamy + So + dzZamek, zamekPkt.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                zamekPkt = new Point(pocztekKonstrukcji + DRamy, PktWstaw.Y + H - Hk);
                // Left-side catch: dzZamek to the left of the left post's outer edge.
                chPkt = new Point(pocztekKonstrukcji - dzZamek, zamekPkt.Y);
            }

            Zamek zamekFurtki = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawy,
                pktWstawienia = zamekPkt
            };
            elemFurtka.AddToList(zamekFurtki);

            ChwytakFurtki chwytak = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawy,
                pktWstawienia = chPkt
            };
            elemFurtka.AddToList(chwytak);

            // The mailbox is placed just below the top profile. Its x comes from the inner width,
            // starting at the left post's inner edge.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki = PktWstaw.Y + DRamy + odsunYGora;
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(pocztekKonstrukcji + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }



            return elemFurtka;
        }

    }
}
