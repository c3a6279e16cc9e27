/*
 * Builds the drawing model of a two-wing gate with vertical filling bars and a central decorative
 * element. The constructor reads the parameters from XML and derives the frame sizes, heights and
 * profile sections in LiczParametry. Only then does it lay out the bars, because the bar layout
 * needs the wing clear width SoL and the lock type. GetElementKonstrukcji later turns this shared
 * state into primitives. The left wing is drawn from the left post rightwards and the right wing
 * is mirrored from the right post leftwards, followed by hinges, bars, mounting parts, the closing
 * angle, the lock, hinge masks and the mailbox.
 */
namespace ObleTix.Wzory.Jaspis
{
    using ObleTix.Konstrukcje;
    using ObleTix.Konstrukcje.Pozostale;
    using ObleTix.Konstrukcje.PozostaleKonstrukcja;
    using ObleTix.Konstrukcje.Poprzeczki;
    using ObleTix.Konstrukcje.Rama;
    using ObleTix.Konstrukcje.Wypelnienie;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    /// <summary>
    /// Inherits the gate dimensions, options and helper methods from JaspisMain. Y grows downwards
    /// here, since bottom edges are placed at PktWstaw.Y + H, so offsets from the bottom are
    /// subtracted from that value.
    /// </summary>
    class BramaDwuskrzydlowa : JaspisMain
    {
        /// <summary>
        /// Holds the element assembled by GetElementKonstrukcji. Each call replaces it with a new
        /// instance, so an element returned earlier is not extended by a later call.
        /// </summary>
        ElementKonstrukcji elemBD;
        /// <summary>
        ///  zmienna uzywana przy liczeniu prztow
        /// </summary>
        bool juzZmienianoIloscPretow = false;
        /// <summary>
        /// The order of the three calls matters. LiczParametry reads H, L, the drive and the lock
        /// settings decoded from XML, and PoliczPrety reads SoL and szerProfilWyp, which
        /// LiczParametry sets.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }
        /// <summary>
        /// Hands the bar layout for one wing to RozmieszczeniePretow, using the left wing's clear
        /// width SoL. The right wing reuses the same result because SoP is set equal to SoL.
        /// </summary>
        private void PoliczPrety()
        {
            // The spacing limits passed in are 108.2 to 114.2 with 112.2 preferred, and the first
            // bar offset is limited to 42.5 to 114.2. Handle clearance is 107.5 for LAKQ, 97.5 for
            // LAKY and 0 for any other lock. szerokoscPreta comes from szerProfilWyp (20) and
            // szerokoscPretaWzmocnieniowego is fixed at 40.
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow
            {
                So = SoL,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 107.5 : zamek == RodzajZamka.LAKY ? 97.5 : 0
            };
            // Results are read only after Policz has run. ilPret, rozstaw and o1 then drive the
            // bar loop in GetElementKonstrukcji, and o1bis is copied from
            // odlegloscDoOsiOstatniegoPreta.
            rozmieszczeniePretow.Policz();
            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
        }
        private void PoliczRozstaw()
        {
            /// liczy rozstaw i o1

            o1 = Math.Round(((SoL - (ilPret - 1) * rozstaw) / 2), 2);

            o1bis = o1;

            // poprawaaaa ZAMKA
            if (RysujZamekBramaDwuskrzydlowa())
            {
                double o1zaminus = 0;

                if (zamek == RodzajZamka.LAKQ)
                {
                    o1zaminus = 107.5;
                }
                else
                {
                    o1zaminus = 97.5;
                }

                if (o1bis < o1zaminus)
                {
                    double roz = Math.Round(o1zaminus - o1, 2);
                    o1 = Math.Round(o1 - roz, 2);
                    o1bis = Math.Round(o1bis + roz, 2);
                }
            }

            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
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
                else
                {
                    rozstaw -= 1;
                }
                PoliczRozstaw();
            }
        }
        /// <summary>
        /// Sets the fixed offsets and profiles, then derives the per-wing widths and heights from H
        /// and L. Example: L = 4000 with a returned gap of 20, a hinge space of 40 and a 30 frame
        /// gives SsL = 2000 - 10 - 40 = 1950 and SoL = 1950 - 60 = 1890.
        /// </summary>
        private void LiczParametry()
        {
            odsunYDol = 5;
            odsunYGora = 5;

            szerProfilWyp = 20;
            ProfilWypelnienia = "20x20x1.5";

            // This is only the starting spacing; PoliczPrety passes its own limits and overwrites
            // rozstaw with the computed value.
            rozstaw = 112.2;
            WyznaczRodzajZawiasowBDWzoryPionowe();
            // The lighter 50x30 frame is used for gates up to 1700 high and 5500 wide, or for
            // taller gates up to 5000 wide. For example, H = 1800 with L = 5200 fails both tests
            // and gets the 50x50 frame with DRamy = 50.
            if ((H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                DRamy = 30;
                PrzekrojKonstrukcji = "50x30x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            DZawias = GetPrzestrzenNaZawias();
            // SsL is the outer width of one wing: half the opening minus half the gap and the
            // hinge space. SoL then removes the two vertical frame profiles. The right wing copies
            // both values, so the two wings get equal widths.
            SsL = (L / 2 - SMiedzySkrzydl / 2d - DZawias);
            SsP = SsL;
            SoL = (SsL - (DRamy * 2));
            SoP = SoL;

            // With an arch, H1 is the height without the arch rise.
            H1 = CzyLuk ? H - wysLuku : H;
            wysPG = 200;
            
            // Hk is the lock height measured up from the bottom. Gates lower than 1290 lower it by
            // the shortfall; for example, H = 1200 without an arch gives 1030 - 90 = 940.
            Hk = H < 1290 ? 1030 - (1290 - H1) : 1030;

            // A drive, or a pre-drive setup without a lock, gets the 40-wide closing angle sized
            // to the frame depth. Every other case, manual gates included, gets the 60-wide
            // 60x51x3.0 angle.
            if ((NapedBramy == RodzajNapeduBramy.Naped) || ((NapedBramy == RodzajNapeduBramy.PodNaped) && (zamek == RodzajZamka.brak)))
            {
                LKatownikDomyk = 40;
                ProfilKatownikDomyk = DRamy == 30 ? "40x20" : "40x40";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x51x3.0";
            }
            HkatownikDomyk = H;

            LiczPolozenieElementuOzdobnego();
        }
        /// <summary>
        /// Assembles all gate primitives into a new ElementKonstrukcji. The crossbars of each wing
        /// are collected in their own list, which is filled before the bar loop creates the bars
        /// that receive it as PoprzeczkiKolizyjne.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            List<Poprzeczka> poprzKolizyjneGODSL = new List<Poprzeczka>();
            List<Poprzeczka> poprzKolizyjneGODSP = new List<Poprzeczka>();

            elemBD = new ElementKonstrukcji();

            // The drive crossbar position is stored before validation, so it is present even for
            // the individual-design fallback. With a 30 frame it is 5 + 60 + 200 = 265 from the
            // bottom, matching the drive crossbars placed further down.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, odsunYDol + 2 * DRamy + 200);

            // When validation fails, only the individual-design drawing is added, and the element
            // is returned without frame, hinges or bars.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            //  skrzydło lewe 

            double qGODSLlewaRama = PktWstaw.X + DZawias;
            //  lewa profil ramy
            ProfilRamy ProfilZewSL = new ProfilZewSL
            {
                XWstaw = qGODSLlewaRama,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The left wing starts after the hinge space. Its outer profile spans the full height
            // H at PktWstaw.X + DZawias, and its inner profile sits DRamy + SoL further right.
            elemBD.AddToList(ProfilZewSL);

            //  prawa profil ramy
            ProfilRamy ProfilWewSL = new ProfilWewSL
            {
                XWstaw = qGODSLlewaRama + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(ProfilWewSL);

            //  górny profil ramy
            ProfilRamy ProfilGornySL = new ProfilGornySL
            {
                XWstaw = qGODSLlewaRama + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL
            };
            // Top and bottom profiles fit between the two verticals with length SoL. The top one
            // has its bottom edge odsunYGora + DRamy below the top, and the bottom one has its
            // bottom edge at H - odsunYDol.
            elemBD.AddToList(ProfilGornySL);
            //  dolny profil ramy
            ProfilRamy ProfilDolnySL = new ProfilDolnySL
            {
                XWstaw = qGODSLlewaRama + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL
            };
            elemBD.AddToList(ProfilDolnySL);

            //  górna poprzeczka ramy
            Poprzeczka PoprzeczkaGornaSL = new PoprzeczkaGorna
            {
                X = qGODSLlewaRama + DRamy,
                Dp = SoL,
                Gp = DRamy,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPG,
            };
            // The top crossbar lies wysPG (200) below the top profile and is registered as a
            // collision crossbar for the left wing's bars.
            elemBD.AddToList(PoprzeczkaGornaSL);
            poprzKolizyjneGODSL.Add(PoprzeczkaGornaSL);
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Its wysokoscMontazu is H - odsunYDol - 2*DRamy - 200, the same distance from the
                // bottom that was stored as PolozeniePoprzeczkiNapedowej.
                Poprzeczka PoprzeczkaDodatSL = new PoprzeczkaDodatkowa
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = qGODSLlewaRama + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - odsunYDol - DRamy - 200 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(PoprzeczkaDodatSL);
                poprzKolizyjneGODSL.Add(PoprzeczkaDodatSL);
            }

            // All left hinges share one X on the post line. That X is PktWstaw.X, moved 20 right
            // for channel mounting, which matches the channel width, or moved by DZawias for
            // 180-degree hinges.
            Point PktStrzalkiPlus20 = new Point(0, 0);
            Point PktStrzalki = new Point(0, 0);
            Point PktZaw1 = new Point(0, 0);

            double qZawGODSLlewaRama = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                qZawGODSLlewaRama = qZawGODSLlewaRama + 20;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                qZawGODSLlewaRama = qZawGODSLlewaRama + DZawias;

            // Hinge points are 250 below the top, 210 above the bottom and, for the middle hinge,
            // 550 below the top (250 + 300).
            PktStrzalkiPlus20 = new Point(qZawGODSLlewaRama, PktWstaw.Y + 250);
            PktStrzalki = new Point(qZawGODSLlewaRama, PktWstaw.Y + H - 210);
            PktZaw1 = new Point(qZawGODSLlewaRama, PktStrzalkiPlus20.Y + 300);

            //  dół
            Zawias Zawias = new Zawias
            {
                pktWstawienia = PktStrzalkiPlus20,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(Zawias);
            // Glued hinges get an anchor at the same point as the hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa Kotwa = new Kotwa
                {
                    PktWstawienia = PktStrzalkiPlus20,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(Kotwa);
            }

            //  gora
            Zawias ZawiasG = new Zawias
            {
                pktWstawienia = PktStrzalki,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(ZawiasG);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa Kotwa = new Kotwa
                {
                    PktWstawienia = PktStrzalki,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(Kotwa);
            }
            //  srodkowy
            if (H > 1700 && L > 5500)
            {
                // A third hinge is added only for gates taller than 1700 and wider than 5500, for
                // example H = 1800 with L = 6000. Such gates always have the 50x50 frame chosen in
                // LiczParametry.
                Zawias Zawias3 = new Zawias
                {
                    pktWstawienia = PktZaw1,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(Zawias3);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa Kotwa = new Kotwa
                    {
                        PktWstawienia = PktZaw1,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(Kotwa);
                }
            }


            //  skrzydło prawe 

            double qGODSLprawaRama = PktWstaw.X + L - DZawias - DRamy;
            //  lewa profil ramy
            ProfilRamy ProfilZewSP = new ProfilZewSP
            {
                XWstaw = qGODSLprawaRama,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The right wing mirrors the left. qGODSLprawaRama is the left edge of its outer
            // profile, which is DZawias + DRamy in from the right end of L.
            elemBD.AddToList(ProfilZewSP);
            //  prawa profil ramy
            ProfilRamy ProfilWewSP = new ProfilWewSP
            {
                XWstaw = qGODSLprawaRama + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The inner profile lands at qGODSLprawaRama + DRamy - SsP. Because SsP = SoP +
            // 2*DRamy, this equals qGODSLprawaRama - SoP - DRamy.
            elemBD.AddToList(ProfilWewSP);

            //  górny profil ramy
            ProfilRamy ProfilGornySP = new ProfilGornySP
            {
                XWstaw = qGODSLprawaRama,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP
            };
            // Top and bottom profiles start at the outer profile and use the negative length -SoP.
            // They therefore run leftwards over the same span that SoL covers on the left wing.
            elemBD.AddToList(ProfilGornySP);
            //  dolny profil ramy
            ProfilRamy ProfilDolnySP = new ProfilDolnySP
            {
                XWstaw = qGODSLprawaRama,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP
            };
            elemBD.AddToList(ProfilDolnySP);

            //  górna poprzeczka ramy
            Poprzeczka PoprzeczkaGornaSP = new PoprzeczkaGorna
            {
                X = qGODSLprawaRama,
                Dp = -SoP,
                Gp = DRamy,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPG,
            };
            // The top crossbar also uses -SoP and goes into the right wing's collision list.
            elemBD.AddToList(PoprzeczkaGornaSP);
            poprzKolizyjneGODSP.Add(PoprzeczkaGornaSP);
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {

                // The drive crossbar covers the same span the other way round: it starts at
                // qGODSLprawaRama - SoP with the positive length SoP.
                Poprzeczka PoprzeczkaDodatSP = new PoprzeczkaDodatkowa
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = qGODSLprawaRama - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - odsunYDol - DRamy - 200 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(PoprzeczkaDodatSP);
                poprzKolizyjneGODSP.Add(PoprzeczkaDodatSP);
            }

            Point PktStrzalkiP = new Point(0, 0);
            Point PktStrzalkiPP = new Point(0, 0);
            Point PktZaw1P = new Point(0, 0);

            // The right hinge X mirrors the left one: it starts at PktWstaw.X + L and is pulled in
            // by 20 or by DZawias for the same mounting types.
            double qZawGODSLprawaRama = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                qZawGODSLprawaRama = qZawGODSLprawaRama - 20;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                qZawGODSLprawaRama = qZawGODSLprawaRama - DZawias;

            PktStrzalkiP = new Point(qZawGODSLprawaRama, PktWstaw.Y + 250);
            PktStrzalkiPP = new Point(qZawGODSLprawaRama, PktWstaw.Y + H - 210);
            PktZaw1P = new Point(qZawGODSLprawaRama, PktStrzalkiP.Y + 300);

            //  dół
            Zawias Zawias2 = new Zawias
            {
                pktWstawienia = PktStrzalkiP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            // Every right-side hinge and anchor is created with ZawiasyPrawe set, while the
            // left-side ones have it cleared.
            elemBD.AddToList(Zawias2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa Kotwa = new Kotwa
                {
                    PktWstawienia = PktStrzalkiP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(Kotwa);
            }
            //  gora
            Zawias Zawias2G = new Zawias
            {
                pktWstawienia = PktStrzalkiPP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(Zawias2G);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa Kotwa = new Kotwa
                {
                    PktWstawienia = PktStrzalkiPP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(Kotwa);
            }
            //  srodkowy
            if (H > 1700 && L > 5500)
            {
                Zawias Zawias3 = new Zawias
                {
                    pktWstawienia = PktZaw1P,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(Zawias3);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa Kotwa = new Kotwa
                    {
                        PktWstawienia = PktZaw1P,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(Kotwa);
                }
            }

            // poczatek rysowania pretow
            int ss = ilPret / 2;
            /// ss - pret na srodku - narysowanie obu prętow na ss - 1/2ss - 2

            double o1GODSL = 0;
            // o1GODSL accumulates the offset of the current plain bar from the first one. Each bar
            // is placed o1 + o1GODSL in from the left wing's inner face and the same distance
            // leftwards from the right wing's inner face, so one pass draws both wings mirrored.
            for (int u = 0; u < ilPret; u++)
            {
                if (u == ss - 1)
                {
                    // The decorative element sits at o1 + u*rozstaw + 112.2. The branch then skips
                    // two more indices and adds 2*112.2 to o1GODSL. With rozstaw = 112.2 and u =
                    // 4, it lands at o1 + 5*112.2, no plain bars are made at 4 or 6 spacings, and
                    // the next plain bar (u = 7) lands at o1 + 7*112.2.
                    JaspisPretyElOzd wyp1 = new JaspisPretyElOzd
                    {
                        DlugoscKszt = H - 2 * DRamy - odsunYDol - odsunYGora,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = qGODSLlewaRama + DRamy + o1 + u * rozstaw + 112.2,
                        PoprzeczkiKolizyjne = poprzKolizyjneGODSL,
                        Przekroj = "20x30",
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol
                    };
                    // PretDlugiPrzyOzdobnym is set when the decorative index is even.
                    wyp1.PretDlugiPrzyOzdobnym = u % 2 == 0 ? true : false;
                    wyp1.PolozenieYElementuOzdobnego = YPolozeniaElementuOzdobnego;
                    elemBD.AddToList(wyp1);

                    JaspisPretyElOzd wyp12 = new JaspisPretyElOzd
                    {
                        DlugoscKszt = H - 2 * DRamy - odsunYDol - odsunYGora,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = qGODSLprawaRama - (o1 + u * rozstaw + 112.2),
                        PoprzeczkiKolizyjne = poprzKolizyjneGODSP,
                        Przekroj = "20x30",
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol
                    };
                    wyp12.PretDlugiPrzyOzdobnym = u % 2 == 0 ? true : false;
                    wyp12.PolozenieYElementuOzdobnego = YPolozeniaElementuOzdobnego;
                    elemBD.AddToList(wyp12);
                    u += 2; o1GODSL += 2 * 112.2;
                }
                else
                {
                    // Odd indices get full-height bars that pass the top crossbar. Even indices
                    // get bars shorter by wysPG + DRamy with WystajePonadPoprzeczkeGorna cleared,
                    // so the first bar (u = 0) is a short one.
                    if (u % 2 != 0)
                    {
                        KsztaltownikPionowy wypel1 = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - 2 * DRamy - odsunYDol - odsunYGora,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 20,
                            XWstaw = qGODSLlewaRama + DRamy + o1 + o1GODSL,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                            Przekroj = "20x20x1.5",
                            PoprzeczkiKolizyjne = poprzKolizyjneGODSL,
                        };
                        elemBD.AddToList(wypel1);
                    }
                    else
                    {
                        KsztaltownikPionowy wypel10 = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - 2 * DRamy - wysPG - DRamy - odsunYDol - odsunYGora,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 20,
                            XWstaw = qGODSLlewaRama + DRamy + o1 + o1GODSL,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                            Przekroj = "20x20x1.5",
                            PoprzeczkiKolizyjne = poprzKolizyjneGODSL,
                            WystajePonadPoprzeczkeGorna = false
                        };
                        elemBD.AddToList(wypel10);
                    }

                    if (u % 2 != 0)
                    {
                        KsztaltownikPionowy wypel12 = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - 2 * DRamy - odsunYDol - odsunYGora,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 20,
                            XWstaw = qGODSLprawaRama - (o1 + o1GODSL),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                            Przekroj = "20x20x1.5",
                            PoprzeczkiKolizyjne = poprzKolizyjneGODSP,
                        };
                        elemBD.AddToList(wypel12);
                    }
                    else
                    {
                        KsztaltownikPionowy wypel13 = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - 2 * DRamy - wysPG - DRamy - odsunYDol - odsunYGora,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 20,
                            XWstaw = qGODSLprawaRama - (o1 + o1GODSL),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                            Przekroj = "20x20x1.5",
                            PoprzeczkiKolizyjne = poprzKolizyjneGODSP,
                            WystajePonadPoprzeczkeGorna = false
                        };
                        elemBD.AddToList(wypel13);
                    }
                }
                // The spacing is added after every index, including the decorative one, where it
                // comes on top of the 2*112.2 already added.
                o1GODSL = o1GODSL + rozstaw;
            }
            //  montaz 
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Channel mounting adds a 20-wide 60x20 channel along each post, at PktWstaw.X and
                // at PktWstaw.X + L - 20, matching the 20 shift of the hinges.
                CeownikMontazowyZawias PkFurtkaDSmontLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(PkFurtkaDSmontLewy);
                CeownikMontazowyZawias PkFurtkaDSmontPraw = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(PkFurtkaDSmontPraw);
            }

            Point pktKatDom = new Point(0, 0);
            // The closing angle spans the gap between the wings. With the left wing active its
            // right end meets the right wing's inner edge; otherwise its left end meets the left
            // wing's inner edge. For example, L = 4000, a gap of 20 and a 60 angle give 1950 to
            // 2010 or 1990 to 2050 from PktWstaw.X.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktKatDom = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                pktKatDom = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);
            }
            ProfilRamy KatownikDomykajacy = new KatownikDomykajacy
            {
                XWstaw = pktKatDom.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktKatDom.Y
            };
            elemBD.AddToList(KatownikDomykajacy);

            if (RysujZamekBramaDwuskrzydlowa())
            {
                // The lock sits Hk above the bottom on the active wing's inner vertical. For the
                // left wing the point is that profile's left edge, L/2 - gap/2 - DRamy, with
                // zamekPoPrawej set. For the right wing it is the right edge of that wing's inner
                // profile, L/2 + gap/2 + DRamy.
                Point startowePktPostawienia = new Point(0, 0);
                bool zamekPoPrawej = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    startowePktPostawienia = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else // jesli alezy do skrzydla prawego - zamek lewy a klamka prawa
                {
                    startowePktPostawienia = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                Zamek Zamek = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = startowePktPostawienia
                };
                elemBD.AddToList(Zamek);
            }

            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The hinge masks are 80 wide and flush with the ends of the opening. The left one
                // starts at PktWstaw.X (qGODSLlewaRama - DZawias), and the right one ends at
                // PktWstaw.X + L.
                MaskownicaZawiasow MaskownicaZawiasow = new MaskownicaZawiasow
                {
                    XWstaw = qGODSLlewaRama - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(MaskownicaZawiasow);
                MaskownicaZawiasow MaskownicaZawiasow1 = new MaskownicaZawiasow
                {
                    XWstaw = qGODSLprawaRama + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(MaskownicaZawiasow1);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);


                double ySkrzynki = PktWstaw.Y + DRamy + odsunYGora;
                double xSkrzynki = 0;
                double xPola = 0;
                double szerokoscPola = 0;
                // The wing is chosen by the string form of PolozenieSkrzynki. Any value containing
                // SL uses the left wing's field and everything else uses the right one, while the
                // box top always sits just under the top profile.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = qGODSLlewaRama + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = qGODSLprawaRama;
                    szerokoscPola = SoP;
                }
                // The base helper computes X from the field start, the box width and the field
                // width, using the vertical pattern type and 0 as the last argument.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            // The filled element is returned here; the early return after failed validation yields
            // an element holding only the fallback drawing.
            return elemBD;
        }
    }
}
