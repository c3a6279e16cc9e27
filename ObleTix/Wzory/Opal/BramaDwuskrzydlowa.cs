/*
 * Builds the drawing model of a two-leaf vertical-bar frame as one ElementKonstrukcji, with the
 * two leaves mirrored across the total width L. The constructor decodes the XML parameters, then
 * LiczParametry sets the frame section, leaf widths, lock height and closing-angle size in
 * inherited fields. PoliczPrety then picks the bar count, spacing and edge offset that
 * GetElementKonstrukcji later reads. GetElementKonstrukcji places frame profiles, hinges, bars,
 * the central ornament panels, the closing angle and the optional lock, masks and mailbox at
 * coordinates derived from PktWstaw, with Y growing downward from the top edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.Opal
{
    class BramaDwuskrzydlowa : OpalMain
    {

        /// <summary>
        /// Replaced with a new instance on every GetElementKonstrukcji call, so elements from an
        /// earlier call are not carried over.
        /// </summary>
        ElementKonstrukcji elemBD;

        /// <summary>
        /// Allows the bar count to be changed by one only once per instance; PoliczRozstaw sets
        /// ilPret to 0 if a second change would be needed.
        /// </summary>
        private bool juzZmienianoIloscPretow = false;
        
        /// <summary>
        /// The order matters: LiczParametry reads H, L, drive and lock settings filled by
        /// DekodujParametryXML, and PoliczPrety needs SoL from LiczParametry.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            
            
        }








        /// <summary>
        /// Sets every dimension that PoliczPrety and GetElementKonstrukcji depend on. The hinge
        /// type must be resolved first because GetPrzestrzenNaZawias supplies DZawias, which the
        /// leaf widths subtract.
        /// </summary>
        void LiczParametry()
        {
            #region parametry bramy i furtki

            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";

            // Starting bar spacing, and also the value PoliczRozstaw resets to when it changes the
            // bar count.
            rozstaw = 112.2;

            WyznaczRodzajZawiasowBDWzoryPionowe();

            // && binds tighter than ||, so a 40 section is chosen for any L up to 5000, or for L
            // up to 5500 when H is at most 1700; for example H = 1800 and L = 5200 give the 50x50
            // section.
            if (H <= 1700 && L <= 5500 || H > 1700 && L <= 5000)
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();




            DZawias = GetPrzestrzenNaZawias();

            // Each leaf gets half the width minus half the gap and one hinge allowance; with L =
            // 4000, SMiedzySkrzydl = 20 and DZawias = 30 this is 2000 - 10 - 30 = 1960.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;

            // Subtracts both vertical frame profiles; continuing the example with DRamy = 40, SoL
            // = 1960 - 80 = 1880, the span the bars and top and bottom profiles fill.
            SoL = SsL - DRamy * 2;
            SoP = SoL;


         



            // Hk is the lock height measured up from the bottom edge (see the lock point,
            // PktWstaw.Y + H - Hk). H = 1200 gives 1030 - 70 = 960; H = 1290 gives 1030; H = 1400
            // gives 1030 - 110 = 920; H = 1600 gives 1030. Between H = 1310 and 1311 the value
            // drops from 1030 to 831.
            if (H < 1270)
            {
                Hk = 1030 - (1270 - H);
            }
            else if (H >= 1270 && H <= 1310)
            {
                Hk = 1030;
            }
            else if (H > 1310 && H < 1510)
            {
                Hk = 1030 - (1510 - H);
            }
            else if (H >= 1510)
            {
                Hk = 1030;
            }

            // && binds tighter than ||, so the 30x30 angle is used for any powered gate, or for
            // PodNaped only when there is no lock; every other combination gets 60x41.
            if (NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak)
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }


            // The closing angle runs the full height of the gate.
            HkatownikDomyk = H;


            // Gaps kept above the top frame profile and below the bottom one; the bar length and
            // the cross-bar height both subtract them.
            odsunYDol = 5;
            odsunYGora = 5;

            #endregion






        }




        /// <summary>
        /// The limits 42.5 and 144.2 bound the edge offset o1 that PoliczRozstaw accepts.
        /// </summary>
        void PoliczPrety()
        {
            o1_ZakresMin = 42.5;
            o1_ZakresMax = 144.2;


            // Truncates toward zero: SoL = 1880 gives 1880 / 112.2 = 16.76, so 16 bars.
            ilPret = (int)(SoL / rozstaw);

            PoliczRozstaw();


        }

        /// <summary>
        /// Computes the edge offset o1 for the current ilPret and rozstaw and calls itself until o1
        /// falls within range. Spacing moves in 1 mm steps within 108.2 to 114.2, and the bar count
        /// is changed at most once, with spacing reset to 112.2. A second needed change sets ilPret
        /// to 0, so no bars are drawn.
        /// </summary>
        void PoliczRozstaw()
        {

            // Centres the bar group: with SoL = 1880, 16 bars and spacing 112.2, o1 = (1880 - 15 *
            // 112.2) / 2 = 98.5 on each side.
            o1 = Math.Round((SoL - ((ilPret - 1) * rozstaw)) / 2, 2);

            o1bis = o1;

            // When a lock is drawn, the lock-side offset o1bis must reach the lock minimum. The
            // shortfall moves to o1, keeping the total unchanged: o1 = 98.5 with LAKQ gives a
            // shortfall of 9, so o1 = 89.5 and o1bis = 107.5.
            if(RysujZamekBramaDwuskrzydlowa())
            {
                double minOdleglosc = 0;
                if (zamek == RodzajZamka.LAKQ)
                {
                    minOdleglosc = 107.5;
                }
                else
                {
                    minOdleglosc = 97.5;
                }
                if(o1bis < minOdleglosc)
                {
                    // o1 and o1bis are still equal here, so measuring the shortfall from o1
                    // matches the test on o1bis.
                    double roznica = Math.Round(minOdleglosc - o1, 2);
                    o1 = Math.Round(o1 - roznica, 2);
                    o1bis = Math.Round(o1bis + roznica, 2);
                }
            }

            // An offset that is too large is reduced first by widening the spacing (112.2 to 113.2
            // to 114.2), and only after that by adding a bar.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= (112.2 + 2))
                {
                    // A second change of bar count would be needed, so ilPret is zeroed and the
                    // loop in GetElementKonstrukcji draws no bars.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret++;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;

                }
                else
                {

                    rozstaw = (rozstaw + 1);

                }
                // After this call returns, the lower-bound check below still runs on whatever o1
                // the nested call left.
                PoliczRozstaw();

            }

            // An offset that is too small narrows the spacing (down to 108.2) before a bar is
            // removed. With a lock and SoL = 1700, 15 bars, LAKQ: o1 = 64.6 shifts to 21.7. At
            // 111.2 it is 71.6, shifting to 35.7. At 110.2 it is 78.6, shifting to 49.7, which is
            // accepted.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= (112.2 - 4))
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret--;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;

                }
                else
                {
                    rozstaw = (rozstaw - 1);
                }
                PoliczRozstaw();

            }

        }






        /// <summary>
        /// Returns a new element on each call. If SprawdzPoprawnosc fails, the element holds only
        /// the individual-design primitives. Otherwise it holds the left leaf, then the right leaf
        /// mirrored from X + L, then bars, ornament panels, optional fixing channels, the closing
        /// angle and the optional lock, masks and mailbox.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {

            elemBD = new ElementKonstrukcji();

            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // The stored value equals the distance of PoprzeczkaDodatkowa's height from the
                // bottom edge (H minus this value). It is added before validation, so it is
                // present even when the fallback is returned.
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, odsunYDol + (2 * DRamy) + 200);

            }



            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }




            // Outer left vertical starts after the hinge allowance DZawias and spans the full
            // height, with its bottom edge at PktWstaw.Y + H.
            ProfilZewSL wRamaZewSL = new ProfilZewSL()
            {
                XWstaw = PktWstaw.X + DZawias,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            elemBD.AddToList(wRamaZewSL);



            // Inner left vertical sits at X + DZawias + DRamy + SoL, so the leaf ends at X +
            // DZawias + SsL = X + L/2 - SMiedzySkrzydl/2, the left side of the central gap.
            ProfilWewSL wRamaWewSL = new ProfilWewSL()
            {
                XWstaw = PktWstaw.X + DZawias + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            elemBD.AddToList(wRamaWewSL);



            // Y grows downward here: the top profile's lower edge is odsunYGora + DRamy below
            // PktWstaw.Y, and the bottom profile's is odsunYDol above the bottom edge.
            ProfilGornySL wRamaGornaSL = new ProfilGornySL()
            {
                XWstaw = PktWstaw.X + DZawias + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
            };

            elemBD.AddToList(wRamaGornaSL);



            ProfilDolnySL wRamaDolnaSL = new ProfilDolnySL()
            {
                XWstaw = PktWstaw.X + DZawias + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
            };

            elemBD.AddToList(wRamaDolnaSL);






            // The 25-wide cross bar sits wysPrzestrzenElOzd below the top frame; the same 25 and
            // wysPrzestrzenElOzd are subtracted from the bar length dlKszt.
            Poprzeczka wPoprzeczkaGorna = new PoprzeczkaGorna()
            {
                X = PktWstaw.X + DRamy + DZawias,
                Dp = SoL,
                Gp = 25,
                PrzekrojProfilPoprzeczki = "25x25x1.5",
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPrzestrzenElOzd
            };

            elemBD.AddToList(wPoprzeczkaGorna);











            // Cross bars the left-leaf bars must take into account; it stays empty for a manual
            // gate.
            List<Poprzeczka> poprzeczkiKolizyjneSL = new List<Poprzeczka>();







            #region Ssacz lewa


            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Placed 200 above the bottom frame profile; its top edge is odsunYDol + 2 * DRamy
                // + 200 above the bottom, matching the dictionary value set earlier.
                Poprzeczka poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = PktWstaw.X + DRamy + DZawias,
                    wysokoscMontazu = PktWstaw.Y + H - odsunYDol - DRamy - 200 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    
                };
                elemBD.AddToList(poprzeczkaDodatkowa);
                poprzeczkiKolizyjneSL.Add(poprzeczkaDodatkowa);

            }


            Point pktZawiasuGorny = new Point(0, 0);
            Point pktZawiasuDolny = new Point(0, 0);
            Point pktZawiasuSrodkowy = new Point(0, 0);
            // Hinge X is the left edge, shifted 20 for the channel strip (the channel width drawn
            // later) or by DZawias for zawiasy180.
            double tempX = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                tempX = tempX + 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                tempX = tempX + DZawias;
            }

            // Top and bottom hinges sit 200 from the top and bottom edges; the same points are
            // reused for the anchors.
            pktZawiasuGorny = new Point(tempX, (PktWstaw.Y) + 200);
            pktZawiasuDolny = new Point(tempX, (PktWstaw.Y + H) - 200);

            // The middle hinge height depends on CzyLuk, using wysLuku and wysPG, or wysPG and
            // wysPG2, plus half the frame section.
            pktZawiasuSrodkowy = new Point(tempX, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            Zawias wZawiasGorny = new Zawias()
            {
                pktWstawienia = pktZawiasuGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(wZawiasGorny);

            // An anchor is added at each hinge point only for zawiasyWklejane.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZawiasuGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                };
                elemBD.AddToList(k1);
            }




            Zawias wZawiasDolny = new Zawias()
            {
                pktWstawienia = pktZawiasuDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(wZawiasDolny);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZawiasuDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                };
                elemBD.AddToList(k1);
            }






            // The middle hinge is only added for H > 1700 and L > 5500, a case that always also
            // has the 50 section.
            if (H > 1700 && L > 5500)
            {
                Zawias wZawiasSrodkowy = new Zawias()
                {
                    pktWstawienia = pktZawiasuSrodkowy,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(wZawiasSrodkowy);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa k1 = new Kotwa()
                    {
                        PktWstawienia = pktZawiasuSrodkowy,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false,
                    };
                    elemBD.AddToList(k1);
                }
            }


            #endregion






            #region Ssacz prawa



            // X of the left edge of the right outer vertical, X + L - DZawias - DRamy; every
            // right-leaf part is placed relative to it.
            double XssPRZ = PktWstaw.X + L - DZawias - DRamy;



            ProfilZewSP wRamaZewSP = new ProfilZewSP()
            {
                XWstaw = XssPRZ,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            elemBD.AddToList(wRamaZewSP);



            // XssPRZ + DRamy - SsP equals XssPRZ - SoP - DRamy, so the right leaf starts at X +
            // L/2 + SMiedzySkrzydl/2, mirroring the left leaf across the gap.
            ProfilWewSP wRamaWewSP = new ProfilWewSP()
            {
                XWstaw = XssPRZ + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            elemBD.AddToList(wRamaWewSP);



            // The negative length makes the top and bottom profiles run leftward from XssPRZ over
            // the opening width SoP.
            ProfilGornySP wRamaGornaSP = new ProfilGornySP()
            {
                XWstaw = XssPRZ,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
            };

            elemBD.AddToList(wRamaGornaSP);



            ProfilDolnySP wRamaDolnaSP = new ProfilDolnySP()
            {
                XWstaw = XssPRZ,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
            };

            elemBD.AddToList(wRamaDolnaSP);




            Poprzeczka wPoprzeczkaGornaSP = new PoprzeczkaGorna()
            {
                X = XssPRZ,
                Dp = -SoP,
                Gp = 25,
                PrzekrojProfilPoprzeczki = "25x25x1.5",
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPrzestrzenElOzd
            };

            elemBD.AddToList(wPoprzeczkaGornaSP);




            List<Poprzeczka> poprzeczkiKolizyjneSP = new List<Poprzeczka>();


            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Starts at XssPRZ - SoP with a positive length, so it covers the same span as the
                // negative-length profiles above.
                Poprzeczka poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = XssPRZ - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - odsunYDol - DRamy - 200 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji

                };
                elemBD.AddToList(poprzeczkaDodatkowa);
                poprzeczkiKolizyjneSP.Add(poprzeczkaDodatkowa);

            }


            // Mirrors the left-hinge X rules from the right edge X + L, subtracting instead of
            // adding.
            tempX = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                tempX = tempX - 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                tempX = tempX - DZawias;
            }

            pktZawiasuGorny = new Point(tempX, (PktWstaw.Y) + 200);
            pktZawiasuDolny = new Point(tempX, ((PktWstaw.Y + H) - 200));

            pktZawiasuSrodkowy = new Point(tempX, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);


            Zawias wZawiasGornySP = new Zawias()
            {
                pktWstawienia = pktZawiasuGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(wZawiasGornySP);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZawiasuGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                };
                elemBD.AddToList(k1);
            }




            Zawias wZawiasDolnySP = new Zawias()
            {
                pktWstawienia = pktZawiasuDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(wZawiasDolnySP);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = pktZawiasuDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                };
                elemBD.AddToList(k1);
            }





            if (H > 1700 && L > 5500)
            {
                Zawias wZawiasSrodkowyP = new Zawias()
                {
                    pktWstawienia = pktZawiasuSrodkowy,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(wZawiasSrodkowyP);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa k1 = new Kotwa()
                    {
                        PktWstawienia = pktZawiasuSrodkowy,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true,
                    };
                    elemBD.AddToList(k1);
                }
            }


            #endregion





            #region wypelnienie

            // Bar length fills the space between the bottom frame and the 25 cross bar: with H =
            // 1500, DRamy = 40 and wysPrzestrzenElOzd = 300 it is 1500 - 5 - 5 - 80 - 300 - 25 =
            // 1085.
            double dlKszt = H - odsunYDol - odsunYGora - (DRamy * 2) - wysPrzestrzenElOzd - 25;


            // Runs zero times when PoliczRozstaw set ilPret to 0.
            for (int i = 0; i < ilPret; i++)
            {
                // Bar i is o1 + i * rozstaw from the inner face of the left outer vertical.
                KsztaltownikPionowy _wztp = new KsztaltownikPionowy()
                {
                    DlugoscKszt = dlKszt,
                    RysowacWypelnienie = true,
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjneSL,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + DRamy + o1 + (i * rozstaw) + DZawias,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                    Przekroj = ProfilWypelnienia

                };

                elemBD.AddToList(_wztp);




                // The mirror bar is the same distance leftward from XssPRZ, so both leaves use the
                // left-side o1.
                KsztaltownikPionowy _wztp2 = new KsztaltownikPionowy()
                {
                    DlugoscKszt = dlKszt,
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjneSP,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = XssPRZ - (o1 + (i * rozstaw)),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                    Przekroj = ProfilWypelnienia

                };

                elemBD.AddToList(_wztp2);




            }


            #endregion


            #region oslona napedu


            // Each side rail runs from a frame vertical to one of the 25-wide posts flanking the
            // central opening: with SoL = 1880 and szerPrzestrzenElOzd = 400 it is (1880 - 400 -
            // 50) / 2 = 715.
            double _dlOslonyNap = ((SoL - szerPrzestrzenElOzd) - 50) / 2;

            // The ornament is centred on the left leaf opening, 215 below PktWstaw.Y; this block
            // is added whatever the drive setting.
            OpalElOzd _e1 = new OpalElOzd(new Point(((PktWstaw.X + DRamy + DZawias) + (SoL / 2)), PktWstaw.Y + 215));

            elemBD.AddToList(_e1);


            // Left post ends at the opening's left side (centre - width/2), and the post at the
            // next step starts at its right side, so the rails of length _dlOslonyNap meet them
            // exactly.
            ProfilRamyPionowy _r1 = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + DRamy + DZawias + (SoL / 2) - (szerPrzestrzenElOzd / 2) - 25,
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = (PktWstaw.Y + DRamy + odsunYGora) + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = 25
            };
            elemBD.AddToList(_r1);


            ProfilRamyPionowy _r11 = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + DRamy + DZawias + (SoL / 2) + (szerPrzestrzenElOzd / 2),
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = (PktWstaw.Y + DRamy + odsunYGora) + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = 25
            };
            elemBD.AddToList(_r11);




            // Two 15x15 rails at 103.5 + 15 and 221.5 + 15 below the top of the space under the
            // top frame, left of the opening.
            ProfilRamyPoziomy _r2 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + DRamy + DZawias,
                DlugoscProfil = _dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
            };
            elemBD.AddToList(_r2);


            ProfilRamyPoziomy _r3 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + DRamy + DZawias,
                DlugoscProfil = _dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
            };
            elemBD.AddToList(_r3);






            // The matching rails on the right run leftward from the inner vertical's face, using a
            // negative length.
            ProfilRamyPoziomy _r4 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + DRamy + DZawias + SoL,
                DlugoscProfil = -_dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
            };
            elemBD.AddToList(_r4);


            ProfilRamyPoziomy _r5 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + DRamy + SoL + DZawias,
                DlugoscProfil = -_dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
            };
            elemBD.AddToList(_r5);





            #endregion




            #region oslona napedu drugie skrzydło



            // Same layout centred on the right leaf; it reuses _dlOslonyNap because SoP is set
            // equal to SoL.
            OpalElOzd _e2 = new OpalElOzd(new Point(((PktWstaw.X + L - DZawias - DRamy) - (SoP / 2)), PktWstaw.Y + 215));

            elemBD.AddToList(_e2);


            ProfilRamyPionowy _r11a = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + L - DZawias - DRamy - (SoP / 2) - (szerPrzestrzenElOzd / 2) - 25,
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = (PktWstaw.Y + DRamy + odsunYGora) + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = 25
            };
            elemBD.AddToList(_r11a);


            ProfilRamyPionowy _r11b = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + L - DZawias - DRamy - (SoP / 2) + (szerPrzestrzenElOzd / 2),
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = (PktWstaw.Y + DRamy + odsunYGora) + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = 25
            };
            elemBD.AddToList(_r11b);




            // Rails from XssPRZ run leftward (negative length), and rails from XssPRZ - SoP run
            // rightward.
            ProfilRamyPoziomy _r2a = new ProfilRamyPoziomy()
            {
                XWstaw = XssPRZ,
                DlugoscProfil = -_dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
            };
            elemBD.AddToList(_r2a);


            ProfilRamyPoziomy _r3a = new ProfilRamyPoziomy()
            {
                XWstaw = XssPRZ,
                DlugoscProfil = -_dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
            };
            elemBD.AddToList(_r3a);






            ProfilRamyPoziomy _r4a = new ProfilRamyPoziomy()
            {
                XWstaw = XssPRZ - SoP,
                DlugoscProfil = _dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
            };
            elemBD.AddToList(_r4a);


            ProfilRamyPoziomy _r5a = new ProfilRamyPoziomy()
            {
                XWstaw = XssPRZ - SoP,
                DlugoscProfil = _dlOslonyNap,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
            };
            elemBD.AddToList(_r5a);
















            #endregion






            // The 20-wide channels sit flush with both outer edges, matching the 20 offset applied
            // to the hinge points.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {


                CeownikMontazowyZawias CeownikZawiasu1 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(CeownikZawiasu1);

                CeownikMontazowyZawias CeownikZawiasu2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(CeownikZawiasu2);





            }





            #region domyk

            Point pktKatownikaDomykajackiego = new Point(0, 0);

            // With the left leaf active, the angle's right edge meets the right side of the gap (X
            // + L/2 + SMiedzySkrzydl/2); otherwise its left edge starts at the left side of the
            // gap.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktKatownikaDomykajackiego = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                pktKatownikaDomykajackiego = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            }



            KatownikDomykajacy _kd = new KatownikDomykajacy()
            {
                XWstaw = pktKatownikaDomykajackiego.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktKatownikaDomykajackiego.Y
            };

            elemBD.AddToList(_kd);


            #endregion











            // Same condition PoliczRozstaw used when widening the lock-side offset o1bis.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                Point pktZamek = new Point(0, 0);

                bool zamekPoPrawej = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock sits on the inner vertical of the active leaf (its gap-facing face
                    // minus DRamy), at height Hk above the bottom edge.
                    pktZamek = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    pktZamek = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }

                Zamek zamekBramy = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = pktZamek

                };

                elemBD.AddToList(zamekBramy);

            }



            #region kształtki maskujace zawiasy

            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // XWstaw reduces to PktWstaw.X, so this 80-wide mask is flush with the left edge.
                MaskownicaZawiasow mask1 = new MaskownicaZawiasow()
                {
                    XWstaw = PktWstaw.X+DZawias - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(mask1);


                // Reduces to X + L - 80, so this mask is flush with the right edge.
                MaskownicaZawiasow mask2 = new MaskownicaZawiasow()
                {
                    XWstaw = XssPRZ + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(mask2);


            }


            #endregion




            #region skrzynka pocztowa




            // The mailbox's top edge sits at the lower edge of the top frame profile.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double _yPolozeniaSkrzynki = (PktWstaw.Y) + (DRamy) + odsunYGora;
                double _xPocztowa = 0;
                double dl = 0;
                double wstawX = 0;
                // Any PolozenieSkrzynki value whose name contains "SL" selects the left leaf, and
                // every other value selects the right leaf.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    wstawX = PktWstaw.X + DRamy + DZawias;
                    dl = SoL;
                }
                else
                {
                    // For the right leaf the reference X is the right end of the opening (XssPRZ),
                    // not its left end as on the left leaf.
                    wstawX = XssPRZ;
                    dl = SoP;
                }

                _xPocztowa = WyznaczXPolozeniaSkrzynka(wstawX, skrzynka.GetSzerokoscSkrzynki, dl, RodzajWzoru.pionowy, 0);


                skrzynka.pktWstawienia = new Point(_xPocztowa, _yPolozeniaSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBD.AddToList(skrzynka);
            }





            #endregion












            return elemBD;




        }




    }



}
