/*
 * Builds the drawing of a Szafir3 Furtka with vertical bars and a single decorative group. The
 * constructor decodes the XML parameters and then runs three steps in a fixed order, because each
 * step reads fields set by the one before. LiczParametry sets the sizes and So, PoliczPrety lays
 * out the bars inside So, and PoliczElementOzdobny splits that bar count around a four-bar
 * decorative group. GetElementKonstrukcji turns these fields into primitives: frame profiles with
 * end caps, crossbars, optional mounting channels, hinges and anchors, bars, lock, catch and an
 * optional letterbox. The opening direction decides which side takes the hinges and which takes
 * the lock, and it shifts the x origin of the frame.
 */
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Szafir3
{
    /// <summary>
    /// Gets its inherited sizes and options from DekodujParametryXML, adds the bar layout on top of
    /// them, and keeps the built element in elemFurtka.
    /// </summary>
    class Furtka : Szafir3Main
    {
        /// <summary>
        /// Replaced with a new instance on every call to GetElementKonstrukcji, so primitives never
        /// pile up across calls.
        /// </summary>
        Konstrukcje.ElementKonstrukcji elemFurtka;
        bool juzZmienianoIloscPretow = false;
        double t = 0;

        /// <summary>
        /// The order matters. LiczParametry produces So and ileOzdobnych, which PoliczPrety reads.
        /// PoliczPrety produces ilPret, which PoliczElementOzdobny splits.
        /// </summary>
        public Furtka(object xml)
        {
            
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczElementOzdobny();
        }



        /// <summary>
        /// Sets the fixed profile sizes and the crossbar heights, then derives So, which is the
        /// clear width between the two frame profiles, along with the straight profile height H1
        /// and the lock height Hk.
        /// </summary>
        void LiczParametry()
        {
            if (zamek == RodzajZamka.LAKQ)
                t = 107.5;
            else
                t = 97.5;

            // Sets the bottom gap to 5. Together with DRamy = 30 this gives wysPD = 35, so the
            // lower crossbar sits 35 above the bottom edge.
            odsunYDol = 5;

            szerProfilWyp = 20;
            ProfilWypelnienia = "20x20x1.5";

            DRamy = 30;
            ProfilPoprzeczki = "50x30x2.0";
            PrzekrojKonstrukcji = "50x30x2.0";

            rozstaw = 112.2;
            wysPG = 150;
            wysPG2 = 250;
            wysPD = odsunYDol + DRamy;

            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            // Both spaces come from helpers in the base class. They must be read after
            // WyznaczRodzajZawiasowFurtkaWzoryPionowe has chosen the hinge type.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            // Worked example: L = 1000, DZawias = 40 and DZamek = 60 give So = 1000 − (40 + 60 +
            // 60) = 840.
            So = L - (DZawias + DZamek + 2 * DRamy);

            // Shrinks the opening by 20, which matches the 20-wide CeownikMontazowyZawias channels
            // drawn in GetElementKonstrukcji. In the example above, So becomes 820.
            if(typMontazuFurtkaBrama==TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            // With an arch, the side profiles only reach the arch start, so the arch height is
            // taken off H.
            if (CzyLuk == true)
                H1 = H - wysLuku;
            else
                H1 = H;

            // The lock height stays at 1030 unless H1 falls below 1290. Below that it drops mm for
            // mm, so H1 = 1200 gives Hk = 940.
            if (H1 < 1290)
                Hk = 1030 - (1290 - H1);
            else
                Hk = 1030;

            LiczPolozenieElementuOzdobnego();           

            // Must be set before PoliczPrety and PoliczElementOzdobny run, because both of them
            // read it.
            ileOzdobnych = 1;
        }



        /// <summary>
        /// Hands the bar layout to RozmieszczeniePretow and copies back the bar count, the spacing
        /// and the offsets of the first and last bar axes.
        /// </summary>
        void PoliczPrety()
        {
            double odlRozDoOsiPierwszegoPretaOdKlamki = 0;

            // Gives the distance from the lock-side edge to the first bar axis: 100 + 20/2 = 110
            // for LAKQ, otherwise 90 + 10 = 100.
            if (zamek == RodzajZamka.LAKQ)
                odlRozDoOsiPierwszegoPretaOdKlamki = 100 + szerProfilWyp / 2;
            else
                odlRozDoOsiPierwszegoPretaOdKlamki = 90 + szerProfilWyp / 2;
            
           
            // Asks for a nominal spacing of 112.2 within 108.2–114.2, an edge offset within
            // 42.5–114.2, one field, one decorative group, and no wider gap at the middle bar.
            RozmieszczeniePretow rozmieszczaniePretow = new RozmieszczeniePretow()
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = szerProfilWyp,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,                

                ileSzywnoRazyRozstawKsiazkowy = 3,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,

                ilePol = 1,

                ileElementowOzdobnych = ileOzdobnych,
                odlegloscDoOsiPretaOdKlamki = odlRozDoOsiPierwszegoPretaOdKlamki,
                typElementu = RozmieszczeniePretow.TypElementu.furtka
            };

            // Policz fills the result fields, so they are read only after this call.
            rozmieszczaniePretow.Policz();

            // These results overwrite the rozstaw value set in LiczParametry. o1 and o1bis are the
            // two end offsets, and GetElementKonstrukcji picks one of them by opening direction.
            ilPret = rozmieszczaniePretow.iloscPretow;
            rozstaw = rozmieszczaniePretow.rozstaw;
            o1 = rozmieszczaniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczaniePretow.odlegloscDoOsiOstatniegoPreta;

        }

        void PoliczRozstaw()
        {
            o1 = Math.Round((So - ((ilPret - 1) * rozstaw)) / 2, 2);
            o1bis = o1;
            if (o1bis < t)
            {
                double dl = Math.Round(t - o1, 2);
                o1 = Math.Round(o1 - dl, 2);
                o1bis = Math.Round(o1bis + dl, 2);
            }

            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    if (juzZmienianoIloscPretow == true)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret += 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw += 1;
                PoliczRozstaw();
            }

            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow == true)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret -= 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw -= 1;
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Splits ilPret so that the four-bar group sits between two runs of plain bars.
        /// ilePretowZewnetrznych is the loop index at which drawing switches to the group.
        /// </summary>
        void PoliczElementOzdobny()
        {
            if (ileOzdobnych == 1)
            {
                // Uses integer division. With ilPret = 9, (9 − 4) / 2 = 2 and 2·2 ≠ 5, so one bar
                // is left over.
                ilePretowZewnetrznych = (ilPret - 4) / 2;
                if (ilePretowZewnetrznych * 2 != ilPret - 4)
                {
                    // For L_UL and P_PO the leftover bar goes before the group, which raises the
                    // count to 3 in the example above. For the other directions it ends up after
                    // the group.
                    if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
                        ilePretowZewnetrznych += 1;
                }
                // With a single group there are no bars between groups.
                ilePretowPomiedzy = 0;
            }     
               
        }

        /// <summary>
        /// Builds the full primitive list from the fields computed in the constructor. All x
        /// positions are measured from xWstawDlaKonstrukcji, which is the outer edge of the left
        /// frame profile.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new Konstrukcje.ElementKonstrukcji();

            // When validation fails, the element gets only the individual-design drawing, and no
            // geometry is added.
            if (SprawdzPoprawnosc(ref elemFurtka) == false)
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Moves the frame origin past whatever space sits on the left. For value 0 and L_UL
            // that is the hinge space. For L_PO and P_UL it is the lock space, plus 20 when there
            // are channels.
            double xWstawDlaKonstrukcji = this.PktWstaw.X;

            if (kierunekOtwierania == 0 || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                xWstawDlaKonstrukcji = this.PktWstaw.X + DZawias;
            }

            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xWstawDlaKonstrukcji = this.PktWstaw.X + DZamek;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xWstawDlaKonstrukcji += 20;
                }
            }


            //LEWY
            ProfilRamy rl = new ProfilLewy()
            {
                XWstaw = xWstawDlaKonstrukcji,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            // The left profile is H1 long and its bottom edge sits at PktWstaw.Y + H, so with an
            // arch its top stops at the arch start.
            elemFurtka.AddToList(rl);

            // Places the end cap centred on the profile's width at its top, which is H − H1 below
            // PktWstaw.Y.
            ZakonczenieKsztaltownikowNOFPionowe r1 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xWstawDlaKonstrukcji + DRamy / 2, this.PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(r1);

            //PRAWY
            ProfilRamy rp = new ProfilPrawy()
            {
                XWstaw = xWstawDlaKonstrukcji + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = this.PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            // The right profile starts at origin + DRamy + So, so the clear width So lies between
            // the two profiles.
            elemFurtka.AddToList(rp);

            ZakonczenieKsztaltownikowNOFPionowe rp1 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xWstawDlaKonstrukcji + DRamy + So + DRamy / 2, this.PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(rp1);

            // Collects every crossbar so that the plain bars and the decorative group can take
            // them into account where they cross.
            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>();

            //GORNA
            Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna()
            {
                Dp = So,
                Gp = DRamy,
                X = xWstawDlaKonstrukcji + DRamy,
                wysokoscMontazu = (CzyLuk == true) ? this.PktWstaw.Y + wysLuku + wysPG : this.PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki
            };
            // The top crossbar sits wysPG = 150 below the top edge, shifted down by wysLuku when
            // there is an arch.
            elemFurtka.AddToList(poprzeczkaGorna);

            poprzeczkiKolizyjne.Add(poprzeczkaGorna);

            //DOLNA
            Poprzeczka poprzeczkaDolna = new PoprzeczkaDolna()
            {
                Dp = So,
                Gp = DRamy,
                X = xWstawDlaKonstrukcji + DRamy,
                wysokoscMontazu = (this.PktWstaw.Y + H) - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki
            };
            // Placed wysPD = 35 above the bottom edge, measured up from PktWstaw.Y + H.
            elemFurtka.AddToList(poprzeczkaDolna);
            poprzeczkiKolizyjne.Add(poprzeczkaDolna);

            // Adds a third crossbar only when H exceeds 1700. It sits wysPG + wysPG2 = 400 below
            // the top, plus the arch height.
            if (H > 1700)
            {
                Poprzeczka poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = xWstawDlaKonstrukcji + DRamy,
                    wysokoscMontazu = (CzyLuk == true) ? this.PktWstaw.Y + wysLuku + wysPG + wysPG2 : this.PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki
                };
                elemFurtka.AddToList(poprzeczkaDodatkowa);
                poprzeczkiKolizyjne.Add(poprzeczkaDodatkowa);
            }

            // The optional extra crossbar is placed wysPD2 above the bottom edge, and wysPD2 comes
            // from the inherited fields.
            if (CzyDodatkowaPoprzeczka)
            {
                Poprzeczka poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = xWstawDlaKonstrukcji +DRamy,
                    wysokoscMontazu = (this.PktWstaw.Y + H) - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = this.ProfilPoprzeczki
                };
                elemFurtka.AddToList(poprzeczkaDodatkowa);
                poprzeczkiKolizyjne.Add(poprzeczkaDodatkowa);
            }

            // Draws a 20-wide channel at each outer edge of L. Each channel is H1 long and shares
            // the frame's bottom edge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikLewy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikLewy);

                CeownikMontazowyZawias ceownikPrawy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);
            }

            //ZAWIAS          
            Point pozyZaw1 = new Point(0, 0);
            Point pozyZaw2 = new Point(0, 0);
            // Set to true only for L_PO and P_UL. It is passed to both hinges and both anchors so
            // they draw on the right-hand side.
            bool zawiasyPrawe = false;

            // Gives the hinge x on the hinge-side edge. On the left this is PktWstaw.X plus 20
            // with channels or plus DZawias with zawiasy180. On the right it is mirrored inward
            // from PktWstaw.X + L.
            double odsXkonstrukcji = this.PktWstaw.X;

            if (kierunekOtwierania == 0 || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    odsXkonstrukcji += 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    odsXkonstrukcji += DZawias;


                // The upper hinge sits at the middle of the top crossbar, 150 + 30/2 = 165 below
                // the top plus any arch. The lower hinge sits 165 above the bottom edge.
                pozyZaw1 = new Point(odsXkonstrukcji, (CzyLuk == true) ? this.PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : (this.PktWstaw.Y + wysPG) + DRamy / 2);
                pozyZaw2 = new Point(odsXkonstrukcji, this.PktWstaw.Y + H - 165);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                odsXkonstrukcji = this.PktWstaw.X + L;                
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)                
                    odsXkonstrukcji -= 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)                
                    odsXkonstrukcji -= DZawias;

                zawiasyPrawe = true;

                pozyZaw1 = new Point(odsXkonstrukcji, (CzyLuk == true) ? this.PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : (this.PktWstaw.Y + wysPG) + DRamy / 2);
                pozyZaw2 = new Point(odsXkonstrukcji, this.PktWstaw.Y + H - 165);
            }

            
           
            // Both hinges share every setting except their position.
            Zawias zawias1 = new Zawias()
            {
                pktWstawienia = pozyZaw1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
            };
            elemFurtka.AddToList(zawias1);

            Zawias zawias2 = new Zawias()
            {
                pktWstawienia = pozyZaw2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
            };
            elemFurtka.AddToList(zawias2);

            // Anchors are drawn only for zawiasyWklejane, at the same two points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pozyZaw1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa1);

                Kotwa kotwa2 = new Kotwa()
                {
                    PktWstawienia = pozyZaw2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa2);
            }
            //ZAWIAS


            //PIONOWE

            double odsTemp = 0;
            // Takes the offset of the first bar from the inner edge of the left profile. This is
            // o1 when the hinges are on the left and o1bis when the lock is on the left.
            if (kierunekOtwierania == 0 || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                odsTemp = o1;
             else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                odsTemp = o1bis;

            double szerokoscObszaru = So;
            // Without an arch, LukWzoru is built with a first argument of 0 instead of 150.
            // LiczDlugoscProfiluWPozycji then gives a bar's length from its distance to the centre
            // of So.
            LukWzoru lukWzoru = CzyLuk ? new LukWzoru(150, szerokoscObszaru, H) : new LukWzoru(0, szerokoscObszaru, H);
            // Builds up the x advance past the first bar as bars and groups are placed.
            double odsTemp3 = 0;

            for (int i = 0; i < ilPret; i++)
            {
                double dlugoscProfiluZOsi = 0;
                double deltaOfsetu = 0;
                // ofset is the x of the centre of the opening. odleglosc is the bar's signed
                // distance from that centre after the correction from
                // WyznaczDeltaDlaRysowaniaPretow.
                double ofset = xWstawDlaKonstrukcji + DRamy + So / 2;
                double poczatekPreta = xWstawDlaKonstrukcji + DRamy + odsTemp + odsTemp3;
                deltaOfsetu = WyznaczDeltaDlaRysowaniaPretow(poczatekPreta, ofset, TypElementu.Furtka, 0);
                double odleglosc = szerokoscObszaru / 2 - odsTemp - odsTemp3 + deltaOfsetu;
                dlugoscProfiluZOsi = lukWzoru.LiczDlugoscProfiluWPozycji(odleglosc);

                // At this index the four bars of the decorative group are drawn as a single
                // Szafir3PretyElOzd instead of as plain bars.
                if (i == ilePretowZewnetrznych)
                {
                    List<Tuple<double, double>> dlugoscPretowWynikajacaZLuku = new List<Tuple<double, double>>();

                    for (int j = 0; j < 4; j++)
                    {
                        // The group's bars use a fixed spacing of 112.2 regardless of rozstaw.
                        // Each bar gets its own end cap.
                        double poczatekPretaLuku = xWstawDlaKonstrukcji + DRamy + odsTemp + odsTemp3 + j * 112.2;
                        double deltaOfsetuLuku = WyznaczDeltaDlaRysowaniaPretow(poczatekPretaLuku, ofset, TypElementu.Furtka, 0);
                        double odlegloscLuku = szerokoscObszaru / 2 - odsTemp - odsTemp3 - j * 112.2 + deltaOfsetuLuku;
                        double dlugoscProfilLuku = lukWzoru.LiczDlugoscProfiluWPozycji(odlegloscLuku);

                        ZakonczeniePreta zakonczeniePretaLuku = new ZakonczeniePreta(new Point(poczatekPretaLuku, PktWstaw.Y + H - dlugoscProfilLuku))
                        {
                            grot = ZakonczeniePretow
                        };
                        zakonczeniePretaLuku = zakonczeniePretaLuku.WybierzZakonczeniePreta();
                        elemFurtka.AddToList(zakonczeniePretaLuku);

                        // Stores each group bar's length after taking off its cap shortening and a
                        // further 5, paired with that bar's x.
                        dlugoscPretowWynikajacaZLuku.Add(new Tuple<double, double>(dlugoscProfilLuku - zakonczeniePretaLuku.SkrocPretODlugosc() - 5, poczatekPretaLuku));
                    }

                    // XWstaw is offset by 168.3 = 1.5 × 112.2, the midpoint between the 2nd and
                    // 3rd group bars. DlugoscKszt is the longest of the four stored lengths.
                    Szafir3PretyElOzd q = new Szafir3PretyElOzd()
                    {
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        XWstaw = xWstawDlaKonstrukcji + DRamy + odsTemp + odsTemp3 + 168.3,
                        DlugoscKszt = dlugoscPretowWynikajacaZLuku.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - odsunYDol,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = dlugoscPretowWynikajacaZLuku,
                        WystajePozaPoprzeczkeDolna = false,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemFurtka.AddToList(q);

                    // Together with the loop's own i++, this skips the four indices the group
                    // took. The x then moves 336.6 = 3 × 112.2 to the last group bar, plus rozstaw
                    // to reach the next plain bar.
                    i += 3;
                    odsTemp3 += 336.6 + rozstaw;
                }
                else
                {
                    // The end cap sits at the top of the bar. The bar is then shortened by the
                    // length the chosen cap takes up.
                    ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta(new Point(xWstawDlaKonstrukcji + DRamy + odsTemp + odsTemp3, PktWstaw.Y + H - dlugoscProfiluZOsi))
                    {
                        grot = ZakonczeniePretow
                    };
                    zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                    KsztaltownikPionowy pionowy = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlugoscProfiluZOsi - zakonczeniePreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = xWstawDlaKonstrukcji + DRamy + odsTemp + odsTemp3,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia,
                        WystajePozaPoprzeczkeDolna = false
                    };


                    elemFurtka.AddToList(pionowy);
                    
                    elemFurtka.AddToList(zakonczeniePreta);

                    odsTemp3 += rozstaw;
                }                              
            }

            // p1 is the lock point on the inner edge of the lock-side profile, Hk above the
            // bottom. p2 is the catch point beyond that profile's outer edge by the lock space.
            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);
            bool zamekPoPrawej = false;
            double odsZamek = GetPrzestrzenNaZderzakFurtka();

            if (kierunekOtwierania == 0 || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                p1 = new Point(xWstawDlaKonstrukcji + DRamy + So, PktWstaw.Y + H - Hk);
                // origin + 2·DRamy + So is the outer edge of the right profile, and odsZamek is
                // added beyond it.
                p2 = new Point(xWstawDlaKonstrukcji + 2 * DRamy + So + odsZamek, p1.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                p1 = new Point(xWstawDlaKonstrukcji + DRamy, PktWstaw.Y + H - Hk);
                // Mirrors the right-hand case: the catch sits odsZamek left of the left profile's
                // outer edge.
                p2 = new Point(xWstawDlaKonstrukcji - odsZamek, p1.Y);
            }

            Zamek zamekFurtki = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = p1
            };
            elemFurtka.AddToList(zamekFurtki);

            ChwytakFurtki chwytakFurtki = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = p2
            };
            elemFurtka.AddToList(chwytakFurtki);

            // Adds the letterbox only when a kind other than brak is chosen.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy szkrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The letterbox is hung just below the top crossbar, at wysPG + DRamy from the top
                // edge, plus the arch height when there is an arch.
                double y = (CzyLuk == true) ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                // The x comes from the inner left edge, the box width, So, the vertical pattern
                // kind and the first-bar offset odsTemp.
                double x = WyznaczXPolozeniaSkrzynka(xWstawDlaKonstrukcji + DRamy, szkrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, odsTemp);
                szkrzynkaNaListy.pktWstawienia = new Point(x, y);
                szkrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(szkrzynkaNaListy);
            }

            return elemFurtka;
        }



    }
}
