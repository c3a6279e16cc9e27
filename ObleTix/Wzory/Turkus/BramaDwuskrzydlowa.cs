/*
 * Builds the drawing of a gate made of two mirrored leaves, a left one (SL/L) and a right one
 * (SP/P), as a single ElementKonstrukcji. The constructor works out all dimensions into inherited
 * fields in a fixed order, because each step reads what the one before it set.
 * GetElementKonstrukcji then reads those fields to add, for each leaf, its frame profiles, Zawias
 * with optional Kotwa, and horizontal infill bars for each field. It then adds the vertical piece
 * beside the lock, the mounting channels, the KatownikDomykajacy, the Zamek, the covers and the
 * mailbox. DlugoscPrzesla supplies each bar's length and shortens the bar at the lock on the
 * active leaf.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.Turkus
{
    /// <summary>
    /// Dimensional fields such as H, L, DRamy, rozstaw, o1, SoL, SoP and the helper methods come
    /// from TurkusMain. The constructor fills them in, and GetElementKonstrukcji only reads them.
    /// </summary>
    class BramaDwuskrzydlowa : TurkusMain
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call, so each call returns a new element rather
        /// than adding to an earlier one.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// This is the 1-based index, counted from the bottom, of the horizontal bar at the lock.
        /// It is stored as a double but compared with numPret + 1 in DlugoscPrzesla.
        /// </summary>
        private double numerPretaPoziomegoPrzyZamku;

        /// <summary>
        /// The xml object is handed unchanged to DekodujParametryXML.
        /// </summary>
        public BramaDwuskrzydlowa(object xml) : base()
        {
            // The order of these calls matters. LiczParametry reads H and L and sets rozstaw and
            // wysWypelnienia, which PoliczPrety needs for ilPret and o1. LiczPolozenieZamka needs
            // o1 and ilPret, PoliczIloscPol needs SoL, and the last step needs ilPret.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            LiczPolozenieZamka();
            PoliczIloscPol();
            WyznaczNumerPretaPoziomegoPrzyZamku();
        }
        private void WyznaczNumerPretaPoziomegoPrzyZamku()
        {
            // Below 1200 the lock bar is the second from the top (ilPret - 1); otherwise it is
            // fixed at bar 10. In both cases this matches the 0-based offsets (ilPret - 2) and 9
            // used for Hk in LiczPolozenieZamka.
            if (H < 1200)
                numerPretaPoziomegoPrzyZamku = ilPret - 1;
            else
                numerPretaPoziomegoPrzyZamku = 10;
        }
        /// <summary>
        /// Sets frame, spacing and leaf sizes from H and L. It must run before any method that
        /// reads wysWypelnienia, SoL or DRamy.
        /// </summary>
        private void LiczParametry()
        {
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 25;
            ProfilWypelnienia = "25x25x1.5";
            WyznaczRodzajZawiasowBDWzoryPionowe();
            // Because && binds tighter than ||, the 50 frame is used only when H <= 1700 with L >
            // 5500, or H > 1700 with L > 5000. For example, H=1800 and L=5200 gives DRamy=50,
            // while H=1500 and L=5200 gives 30.
            if (H <= 1700 && L <= 5500 || (H > 1700 && L <= 5000))
            {
                DRamy = 30;
                PrzekrojKonstrukcji = "50x30x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            rozstaw = 100;

            // This is the clear height between the inner faces of the top and bottom rails. For
            // example, H=1500 with DRamy=30 gives 1500-5-5-60=1430.
            wysWypelnienia = H - odsunYDol - odsunYGora - 2 * DRamy;
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            // Each leaf takes half of L, minus half the gap between the leaves and the DZawias
            // space at its outer edge. For example, L=4000 with a 20 gap and DZawias 50 gives
            // 2000-10-50=1940.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            // This is the clear width between a leaf's two vertical profiles: 1940-60=1880 with
            // DRamy 30.
            SoL = SsL - DRamy * 2;
            SoP = SsP - DRamy * 2;
            // A 40-wide KatownikDomykajacy, whose profile follows the frame depth, is used for
            // Naped, or for PodNaped with zamek brak. Reczna, and PodNaped with a lock, get the
            // 60-wide profile.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 40;
                ProfilKatownikDomyk = DRamy == 30 ? "40x20" : "40x40";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x51x3.0";
            }
            // The KatownikDomykajacy always spans the full gate height.
            HkatownikDomyk = H;
        }
        private void PoliczPrety()
        {
            // The cast truncates to whole spacings, so a 1430 clear height gives 14 bars.
            ilPret = (int)(wysWypelnienia / rozstaw);
            // o1 centres the bar group and is the distance from each rail's inner face to the
            // nearest bar centre. 14 bars leave 13 gaps of 100 = 1300, and the remaining 130
            // splits into o1 = 65 at each end.
            o1 = (wysWypelnienia - (ilPret - 1) * rozstaw) / 2;
        }
        private void LiczPolozenieZamka()
        {
            // Hk is measured up from the gate's bottom edge and is 20 above the centre of the lock
            // bar. For example, H=1000 with DRamy 30 gives ilPret 9 and o1 65, so Hk =
            // 30+5+65+700+20 = 820.
            if (H < 1200)
            {
                Hk = DRamy + odsunYDol + o1 + (ilPret - 2) * rozstaw + 20;
            }
            else
            {
                Hk = DRamy + odsunYDol + o1 + 9 * rozstaw + 20;
            }
        }
        private void PoliczIloscPol()
        {
            // Gates wider than 4000 split each leaf into two fields with a DRamy-wide middle
            // profile. Each field then gets (SoL - DRamy)/2, so SoL 2300 with DRamy 30 gives 1135.
            if (L <= 4000)
            {
                ilePol = 1;
                szerPola = SoL;
            }
            else
            {
                ilePol = 2;
                szerPola = (SoL - DRamy) / 2;
            }
        }
        /// <summary>
        /// Coordinates are offsets from PktWstaw with Y growing downward, so PktWstaw.Y + H is the
        /// bottom edge and YDolnejKrawedzi values are lower edges. It depends on the constructor
        /// having computed every dimension.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            // Any drive type except Reczna records PolozeniePoprzeczkiNapedowej, for example
            // 5+60+200=265 with DRamy 30. This happens before the validity check, so the value is
            // kept even when the check fails.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, odsunYDol + 2 * DRamy + 200);
            }
            // elemBD is passed by ref, so the element returned is whatever it holds after the
            // check. On failure it carries only the RysujDoIndywidualnegoOpracowania primitives.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // The left leaf begins after the DZawias space at the gate's left edge.
            double DSXWstaw = PktWstaw.X + DZawias;
            Konstrukcje.Rama.ProfilRamy prDS = new ProfilZewSL
            {
                XWstaw = DSXWstaw,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(prDS);

            // The inner vertical's right face lands at DSXWstaw + 2*DRamy + SoL = DSXWstaw + SsL,
            // which is the left side of the gap between the leaves.
            prDS = new ProfilWewSL
            {
                XWstaw = DSXWstaw + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,

                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(prDS);

            // The top and bottom rails fit between the two verticals with length SoL and are inset
            // by odsunYGora and odsunYDol from the gate's edges.
            prDS = new ProfilGornySL
            {
                XWstaw = DSXWstaw + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL
            };
            elemBD.AddToList(prDS);

            prDS = new ProfilDolnySL
            {
                XWstaw = DSXWstaw + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL
            };
            elemBD.AddToList(prDS);

            Point pktDSawiasGora = new Point(0, 0);
            Point pktDSzawiasDol = new Point(0, 0);
            Point pktDSzawiasGora = new Point(0, 0);

            // Zawias X starts at the left gate edge and is shifted by the 20-wide channel for
            // listwyCeownikowe or by DZawias for zawiasy180.
            double xStartZaw = PktWstaw.X;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                xStartZaw += 20;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xStartZaw += DZawias;

            // Because o1 centres the bars, o1 + rozstaw below the top rail is the centre of the
            // second bar from the top, and the lower point mirrors it from the bottom rail. The
            // point four spacings down is used only for large gates.
            pktDSawiasGora = new Point(xStartZaw, PktWstaw.Y + odsunYGora + DRamy + o1 + 1 * rozstaw);
            pktDSzawiasDol = new Point(xStartZaw, PktWstaw.Y + H - (odsunYDol + DRamy + o1 + 1 * rozstaw));
            pktDSzawiasGora = new Point(xStartZaw, PktWstaw.Y + odsunYGora + DRamy + o1 + 4 * rozstaw);

            // All left-leaf Zawias use ZawiasyPrawe = false and share the mounting, kind and
            // DZawias settings.
            Zawias zDS = new Zawias
            {
                pktWstawienia = pktDSawiasGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,
            };
            elemBD.AddToList(zDS);

            // Only zawiasyWklejane mounting adds a Kotwa, and it sits at the same point as its
            // Zawias.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDS = new Kotwa
                {
                    PktWstawienia = pktDSawiasGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaDS);
            }

            zDS = new Zawias
            {
                pktWstawienia = pktDSzawiasDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,
            };
            elemBD.AddToList(zDS);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDS = new Kotwa
                {
                    PktWstawienia = pktDSzawiasDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaDS);
            }

            // The third Zawias per leaf is added only when H > 1700 and L > 5500. Such gates
            // always have DRamy 50 from LiczParametry.
            if (H > 1700 && L > 5500)
            {
                zDS = new Zawias
                {
                    pktWstawienia = pktDSzawiasGora,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany,
                };
                elemBD.AddToList(zDS);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwaDS = new Kotwa
                    {
                        PktWstawienia = pktDSzawiasGora,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kotwaDS);
                }
            }

            // DPXWstaw is the left face of the right leaf's outer vertical, lying DZawias + DRamy
            // in from the gate's right edge.
            double DPXWstaw = PktWstaw.X + L - DZawias - DRamy;

            prDS = new ProfilZewSP
            {
                XWstaw = DPXWstaw,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(prDS);

            // Since SsP = SoP + 2*DRamy, DPXWstaw + DRamy - SsP is the right leaf's left edge,
            // which is the right side of the gap.
            prDS = new ProfilWewSP
            {
                XWstaw = DPXWstaw + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(prDS);

            // The right leaf's rails start at DPXWstaw with length -SoP, mirroring the left leaf's
            // rails, which start at their left end with +SoL.
            prDS = new ProfilGornySP
            {
                XWstaw = DPXWstaw,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
            };
            elemBD.AddToList(prDS);

            prDS = new ProfilDolnySP
            {
                XWstaw = DPXWstaw,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
            };
            elemBD.AddToList(prDS);

            Point pktDPzawiasGora = new Point(0, 0);
            Point pktDPzawiasDol = new Point(0, 0);
            Point pktDPzawiasGDS = new Point(0, 0);

            // The right-leaf Zawias X mirrors the left one, measured in from the right gate edge
            // with the same shifts.
            xStartZaw = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                xStartZaw -= 20;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xStartZaw -= DZawias;

            pktDPzawiasGora = new Point(xStartZaw, PktWstaw.Y + odsunYGora + DRamy + o1 + 1 * rozstaw);
            pktDPzawiasDol = new Point(xStartZaw, PktWstaw.Y + H - (odsunYDol + DRamy + o1 + 1 * rozstaw));
            pktDPzawiasGDS = new Point(xStartZaw, PktWstaw.Y + odsunYGora + DRamy + o1 + 4 * rozstaw);

            // All right-leaf Zawias use ZawiasyPrawe = true; the other settings match the left
            // leaf's.
            Zawias zDP = new Zawias
            {
                pktWstawienia = pktDPzawiasGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zDP);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDP = new Kotwa
                {
                    PktWstawienia = pktDPzawiasGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaDP);
            }

            zDP = new Zawias
            {
                pktWstawienia = pktDPzawiasDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zDP);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDP = new Kotwa
                {
                    PktWstawienia = pktDPzawiasDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaDP);
            }


            if (H > 1700 && L > 5500)
            {
                zDP = new Zawias
                {
                    pktWstawienia = pktDPzawiasGDS,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany,
                };
                elemBD.AddToList(zDP);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwaDP = new Kotwa
                    {
                        PktWstawienia = pktDPzawiasGDS,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kotwaDP);
                }
            }

            // sX walks rightward from the left leaf's inner face, and pX walks leftward from the
            // right leaf's outer vertical. Both advance by one field plus one middle profile per
            // field.
            double sX = DSXWstaw + DRamy;
            double pX = DPXWstaw;

            // For each field, every bar is added once per leaf. Field and bar numbers are passed
            // to DlugoscPrzesla as 1-based values.
            for (int pole = 0; pole < ilePol; pole++)
            {

                for (int numPret = 0; numPret < ilPret; numPret++)
                {
                    // For any drive except Reczna, the third bar from the bottom (numPret 2) is 50
                    // deep instead of 25. Its lower edge drops 12.5, so its centre line stays
                    // where a normal bar's would be.
                    if (numPret == 2 && NapedBramy != RodzajNapeduBramy.Reczna)
                    {
                        KsztaltownikPoziomy smDS = new KsztaltownikPoziomy
                        {
                            XWstaw = sX,
                            YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - szerProfilWyp / 2) - numPret * rozstaw + 12.5,
                            DlugoscKszt = DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.L, szerokoscPrzestrzeniNaZamek),
                            DlugoscRzeczywista = DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.L, szerokoscPrzestrzeniNaZamek),
                            RysowacWypelnienie = true,
                            Przekroj = ProfilWypelnienia,
                            SzerokoscKszt = szerProfilWyp + 25,
                        };
                        elemBD.AddToList(smDS);
                    }
                    else
                    {
                        KsztaltownikPoziomy smDS = new KsztaltownikPoziomy
                        {
                            XWstaw = sX,
                            YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - szerProfilWyp / 2) - numPret * rozstaw,
                            DlugoscKszt = DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.L, szerokoscPrzestrzeniNaZamek),
                            DlugoscRzeczywista = DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.L, szerokoscPrzestrzeniNaZamek),
                            RysowacWypelnienie = true,
                            Przekroj = ProfilWypelnienia,
                            SzerokoscKszt = szerProfilWyp,
                        };
                        elemBD.AddToList(smDS);
                    }


                    if (numPret == 2 && NapedBramy != RodzajNapeduBramy.Reczna)
                    {
                        // Right-leaf bars start at pX with a negative drawing length, while
                        // DlugoscRzeczywista keeps the positive cut length.
                        KsztaltownikPoziomy spDS = new KsztaltownikPoziomy
                        {
                            XWstaw = pX,
                            YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - szerProfilWyp / 2) - numPret * rozstaw + 12.5,
                            DlugoscKszt = -DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.P, szerokoscPrzestrzeniNaZamek),
                            DlugoscRzeczywista = DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.P, szerokoscPrzestrzeniNaZamek),
                            RysowacWypelnienie = true,
                            Przekroj = ProfilWypelnienia,
                            SzerokoscKszt = szerProfilWyp + 25,
                        };
                        elemBD.AddToList(spDS);
                    }
                    else
                    {
                        KsztaltownikPoziomy spDS = new KsztaltownikPoziomy
                        {
                            XWstaw = pX,
                            YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - szerProfilWyp / 2) - numPret * rozstaw,
                            DlugoscKszt = -DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.P, szerokoscPrzestrzeniNaZamek),
                            DlugoscRzeczywista = DlugoscPrzesla(pole + 1, numPret + 1, SkrzydloAktywne.P, szerokoscPrzestrzeniNaZamek),
                            RysowacWypelnienie = true,
                            Przekroj = ProfilWypelnienia,
                            SzerokoscKszt = szerProfilWyp,
                        };
                        elemBD.AddToList(spDS);
                    }
                }

                // With two fields, which happens only when L > 4000, this runs once and adds one
                // middle vertical per leaf spanning the clear height.
                if (ilePol > 1)
                {
                    if (pole < ilePol - 1)
                    {
                        // The left middle profile occupies sX - DRamy up to the new sX, so the
                        // next field's bars start right after it.
                        sX = sX + szerPola + DRamy;
                        prDS = new ProfilRamyPionowy
                        {
                            XWstaw = sX - DRamy,
                            YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                            DlugoscProfil = wysWypelnienia,
                            PrzekrojProfil = ProfilRamy,
                            RysowacWypelnienie = true,
                            SzerokoscProfil = DRamy,
                        };
                        elemBD.AddToList(prDS);

                        // The right middle profile starts at the new pX, and the next field's bars
                        // run leftward from there.
                        pX = pX - szerPola - DRamy;
                        prDS = new ProfilRamyPionowy
                        {
                            XWstaw = pX,
                            YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                            DlugoscProfil = wysWypelnienia,
                            PrzekrojProfil = ProfilRamy,
                            RysowacWypelnienie = true,
                            SzerokoscProfil = DRamy,
                        };
                        elemBD.AddToList(prDS);
                    }
                }
            }

            // The same condition decides the Zamek below and the shortened bar in DlugoscPrzesla,
            // so these three pieces appear together or not at all.
            if (NapedBramy == RodzajNapeduBramy.Reczna
                || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                double xstart = 0;

                // xstart sits szerokoscPrzestrzeniNaZamek plus half a bar width beyond the active
                // leaf's inner vertical, on the side away from the gap.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    xstart = PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy - szerokoscPrzestrzeniNaZamek -
                        szerProfilWyp / 2;
                }
                else
                {
                    xstart = PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy + szerokoscPrzestrzeniNaZamek +
                        szerProfilWyp / 2;
                }

                // The 0-based bar numerPretaPoziomegoPrzyZamku - 2 is the one below the lock bar,
                // and subtracting szerProfilWyp gives its top face. From there, dlskosa = 2*100 -
                // 25 = 175 reaches the lower face of the bar above the lock bar.
                double sprzekatna = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - szerProfilWyp / 2) -
                    (numerPretaPoziomegoPrzyZamku - 2) * rozstaw - szerProfilWyp;
                double dlskosa = rozstaw * 2 - szerProfilWyp;

                KsztaltownikPionowy sm = new KsztaltownikPionowy
                {
                    XWstaw = xstart,
                    YDolnejKrawedziKszt = sprzekatna,
                    DlugoscKszt = dlskosa,
                    DlugoscRzeczywista = dlskosa,
                    RysowacWypelnienie = true,
                    Przekroj = ProfilWypelnienia,
                    SzerokoscKszt = szerProfilWyp,
                };
                elemBD.AddToList(sm);
            }

            // For listwyCeownikowe, full-height 20-wide channels are added at both outer gate
            // edges, matching the 20 shift of the Zawias X.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cmz = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cmz);

                cmz = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cmz);
            }

            Point pktKatownikDomykajacyInst = new Point(0, 0);
            // The KatownikDomykajacy is flush with the inactive leaf's inner edge (L/2 ± gap/2)
            // and extends LKatownikDomyk across the gap toward the active leaf.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktKatownikDomykajacyInst = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                pktKatownikDomykajacyInst = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            }
            Konstrukcje.Rama.KatownikDomykajacy katDom = new Konstrukcje.Rama.KatownikDomykajacy
            {
                XWstaw = pktKatownikDomykajacyInst.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktKatownikDomykajacyInst.Y
            };
            elemBD.AddToList(katDom);

            // The Zamek sits on the outer face of the active leaf's inner vertical, Hk above the
            // bottom edge. zamekPoPrawej is true when the left leaf is active.
            if (NapedBramy == RodzajNapeduBramy.Reczna
                || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point pktZamek = new Point(0, 0);
                bool zamekPoPrawej = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktZamek = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    pktZamek = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                Konstrukcje.PozostaleKonstrukcja.Zamek zaBD = new Konstrukcje.PozostaleKonstrukcja.Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = pktZamek
                };
                elemBD.AddToList(zaBD);
            }
            // Adds two 80-wide covers, one starting at the left gate edge (DSXWstaw - DZawias =
            // PktWstaw.X) and one ending at the right edge (DPXWstaw + DRamy + DZawias =
            // PktWstaw.X + L).
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow maskZaw = new MaskownicaZawiasow
                {
                    XWstaw = (DSXWstaw - DZawias),
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(maskZaw);
                maskZaw = new MaskownicaZawiasow
                {
                    XWstaw = DPXWstaw + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(maskZaw);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy sn = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // yTopL puts the box's bottom on the top face of the 11th bar from the bottom
                // (0-based 10), and yTopS is the top rail's lower face.
                double yTopL = PktWstaw.Y + H - odsunYDol - DRamy - o1 - szerProfilWyp / 2 - 10 * rozstaw - sn.GetWysokoscSkrzynki;
                double yTopS = PktWstaw.Y + odsunYGora + DRamy;
                // Above 1500, the larger Y wins, which is the lower position, so the box never
                // rises above the top rail. Otherwise it hangs from the top rail.
                double yTop = H > 1500 ? Math.Max(yTopL, yTopS) : yTopS;

                double xstart;
                double szerokoscKomory;

                // Any PolozenieSkrzynki whose text contains SL uses the left leaf's clear span,
                // and every other value uses the right leaf's. For the right leaf, xstart is
                // DPXWstaw, the same start the right rails use.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xstart = DSXWstaw + DRamy;
                    szerokoscKomory = SoL;
                }
                else
                {
                    xstart = DPXWstaw;
                    szerokoscKomory = SoP;
                }

                double xSkrz = WyznaczXPolozeniaSkrzynka(xstart, sn.GetSzerokoscSkrzynki, szerokoscKomory,
                    RodzajWzoru.poziomy, 0);


                sn.pktWstawienia = new Point(xSkrz, yTop);
                sn.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(sn);
            }
            return elemBD;
        }
        /// <summary>
        /// Returns the bar's cut length, which is szerPola except for one bar: when a Zamek is
        /// drawn, bar numerPretaPoziomegoPrzyZamku in the active leaf's last field (the one next to
        /// the gap) loses szerokoscPrzestrzeniNaZamek plus one bar width. For example, szerPola
        /// 1880 with a 100 space gives 1755.
        /// </summary>
        private double DlugoscPrzesla(int numerPola, int numerPreta, SkrzydloAktywne skrzydloAktywne, double szerokoscPrzestrzeniNaZamek)
        {
            if (NapedBramy == RodzajNapeduBramy.Reczna
                || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // numerPola == ilePol picks the field nearest the gap on both leaves, because sX
                // and pX both walk inward from the outer edges.
                if (AktywneSkrzydloBD == skrzydloAktywne && numerPola == ilePol && numerPreta == numerPretaPoziomegoPrzyZamku)
                {
                    return szerPola - szerokoscPrzestrzeniNaZamek - szerProfilWyp;
                }
                else
                {
                    return szerPola;
                }
            }
            else
            {
                return szerPola;
            }
        }
    }
}
