/*
 * Builds the drawing of a two-leaf gate with horizontal fill profiles as an ElementKonstrukcji.
 * The constructor decodes the XML parameters. LiczParametry then derives the frame size, leaf
 * widths, handle height, closing angle and field split from H, L and the drive type.
 * PoliczProfileWypelnienia counts the fill profiles using o1, which depends on the frame size just
 * chosen. GetElementKonstrukcji reads all these fields: it draws the left leaf rightwards from
 * PktWstaw.X + DZawias, mirrors the right leaf leftwards from its outer post, and adds hinges,
 * closing angle, lock, masking channels and mailbox. When NapedBramy is not Naped, a 100-high
 * crossbar splits the side channels and takes the place of one fill profile.
 */
using System;
using System.Linq;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using static ObleTix.Konstrukcje.ElementKonstrukcji;

namespace ObleTix.Wzory.Malachit100
{
    /// <summary>
    /// Shares its sizing fields with Malachit100Main. The values set during construction stay on
    /// the instance, and every later GetElementKonstrukcji call reads them.
    /// </summary>
    public class BramaDwuskrzydlowa : Malachit100Main
    {
        /// <summary>
        /// Element being assembled; GetElementKonstrukcji replaces it with a new instance on each
        /// call and returns that instance.
        /// </summary>
        ElementKonstrukcji elemBD;

        //zmienne lokalne
        int odsuniecieZawias = 0;
        /// <summary>
        /// Height of the crossbar added when the gate is not Naped. The same value sizes the
        /// crossbar and the gap it leaves in the side channels.
        /// </summary>
        int DPoprzeczkiPodNaped = 0;

        /// <summary>
        /// Order matters: the XML must be decoded before LiczParametry reads H, L and the drive
        /// type, and LiczParametry must set DRamy before PoliczProfileWypelnienia picks o1 from it.
        /// </summary>
        public BramaDwuskrzydlowa(object xml) : base()
        {
            DekodujParametryXML(xml);
            LiczParametry();
            // PoliczProfileWypelnienia runs once per tuple item; each run resets o1 and rozstaw to
            // the same values, so both items come from the same inputs.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }


        /// <summary>
        /// Writes only fields, deriving every dimension the drawing needs from H, L, NapedBramy and
        /// zamek, so it must run before anything reads those fields.
        /// </summary>
        private void LiczParametry()
        {
            // Fixed Malachit 100 sizes: 35-wide side channels, 5 clearance at top and bottom, and
            // 100-wide fill profiles 20 apart, so one profile step is 120.
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 100; //szerokosc profilu wypelnienia
            rozstaw = 20; //rozstaw profili wypelnienia

            WyznaczRodzajZawiasowBDWzoryPoziome();


            //dlugosci rysowania profili ramy
            if ((H <= 1690 && L <= 5500) || (H > 1690 && L <= 5000))
            {
                // The 40 frame is used for gates up to 1690 high and 5500 long, or for taller
                // gates up to 5000 long; anything else gets 50. E.g. H = 1800, L = 5200 fails both
                // tests and gets 50x50, while H = 1500, L = 5200 keeps 40x40.
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }
            // The bottom rail has the same width as the other frame profiles; later y formulas mix
            // DRamy and DRamyDol and rely on the two being equal.
            DRamyDol = DRamy;
            // Each fill profile is cut 30 longer at each end than drawn, so DlugoscRzeczywista is
            // the drawn length plus 60.
            wsuniecieProfliWyp = 30;


            // The top and bottom hinges sit 185 from the upper and lower gate edges; the middle
            // hinge is 360 below the top one.
            odsuniecieZawias = 185;


            //Space miedzy skrzydlami
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            //Space na zawias
            DZawias = this.GetPrzestrzenNaZawias();



            //szerokosci dla skrzydla lewego i prawego

            SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
            // Both leaves share one width: half of L, minus half the gap between leaves, minus the
            // hinge space. With L = 4000, a 20 gap and DZawias 30 as example values, SsL = 2000 -
            // 10 - 30 = 1960. Because the leaves are symmetric, their inner edges end
            // SMiedzySkrzydl apart when L / 2 is exact.
            SsP = SsL;
            // Clear width between a leaf's two posts; in the example with DRamy 40 it is 1960 - 80
            // = 1880.
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            //podwyzszenie domyka bramy w zaleznosci od wysokosci bramy
            if (H <= 1210) { Hk = 940 - (1210 - H); }
            else if (H > 1210 && H < 1690) { Hk = 1020; }
            else Hk = 1110;

            //katownik domykajacy bramy
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                // A 30 angle is used for Naped gates and for PodNaped gates without a lock. Every
                // other case, Reczna and PodNaped with a lock included, gets the 50 angle, whose
                // section is picked by DRamy.
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                if (DRamy == 40) ProfilKatownikDomyk = "50x43x3.0";
                else ProfilKatownikDomyk = "50x53x3.0";
            }
            // The closing angle runs the full gate height.
            HkatownikDomyk = H;

            //szerokosc poprzeczki pod napedem
            DPoprzeczkiPodNaped = 100;

            //przypisuje podzial pol dla bramy dwuskrzydlowej
            ilePol = 1;
            // By default each leaf has one fill field spanning the whole clear width SoL.
            szerPola = SoL;
            if (L > 5000)
            {
                ilePol = 2;
                // Gates longer than 5000 split each leaf into two fields around a DRamy-wide
                // reinforcing post, so 2 * szerPola + DRamy equals SoL. E.g. SoL = 2300 with DRamy
                // 50 gives szerPola = 1150 - 25 = 1125.
                szerPola = (SoL / 2d) - DRamy / 2;
            }
        }

        /// <summary>
        /// Picks the bottom offset o1 and the spacing from the frame size, then hands the count to
        /// PoliczMalachit_100. o1 stays in its field and later sets where GetElementKonstrukcji
        /// places the first profile and the crossbar.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
            rozstaw = 20;

            if (DRamy == 50)
            {
                // With the 50 frame the first profile sits 20 above the bottom rail instead of 30.
                o1 = 20;
            }

            return PoliczMalachit_100(o1, rozstaw, TypElementu.BramaDwuskrzydlowa);
        }

        /// <summary>
        /// Builds a fresh element on each call. It records the profile count, then falls back to an
        /// individual-design drawing if SprawdzPoprawnosc rejects the configuration. Otherwise it
        /// draws both leaves, hinges, closing and lock hardware, the optional masking channels and
        /// the mailbox, in that order.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            //element, ktory skaldany jest z dostepnych dostepnych elementow do wyswietlenia na e-wzorze i w indywidualnym opracowaniu
            elemBD = new ElementKonstrukcji();

            int ilPretCalk = ilPret;

            // When there is no standard count but there is a non-standard one, the non-standard
            // count is used instead.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                ilPretCalk = ilPretNiestandardowych;
            }

            // Without the Naped drive the crossbar takes one profile slot, so one fewer profile is
            // drawn and recorded; e.g. 12 becomes 11.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                ilPretCalk -= 1;
            }

            // The count is stored before validation, so it is present even in the
            // individual-design result.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPretCalk);


            // elemBD is passed by ref and may be changed; on failure only the individual drawing
            // is added and the rest is skipped.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }


            // Crossbar height for Naped gates; for any other drive it is recomputed below.
            double wysPoprzeczki = PktWstaw.Y + H - 405;
            double y = 0;

            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                // Places the crossbar two profile steps, plus half a profile and half the
                // crossbar, above the first profile offset. With H = 1500, the 40 frame and o1 30:
                // PktWstaw.Y + 1500 - 5 - 40 - 30 - 240 - 50 - 50 = PktWstaw.Y + 1085.
                wysPoprzeczki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2;
            }

            //skrzydlo lewe
            double xLewe = PktWstaw.X + DZawias;
            // x walks rightwards across the left leaf, while xLewe keeps the leaf's outer edge for
            // the closing angle, masking channel and mailbox.
            double x = xLewe;

            // profil ramy zewn
            ProfilRamy profil = new ProfilZewSL
            {
                XWstaw = x,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            // The outer post stands full height on the gate's lower edge. The inner post starts at
            // x + DRamy + SoL, so the two posts span exactly SsL.
            elemBD.AddToList(profil);



            // profil ramy wew
            profil = new ProfilWewSL
            {
                XWstaw = x + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profil);


            // profil ramy gorny
            profil = new ProfilGornySL
            {
                XWstaw = x + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // Top and bottom rails fit between the posts and are SoL long. The top rail's bottom
            // edge is odsunYGora + DRamy below the top; the bottom rail's bottom edge is odsunYDol
            // above the lower edge.
            elemBD.AddToList(profil);

            // profil ramy dolny 
            profil = new ProfilDolnySL
            {
                XWstaw = x + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profil);






            // profil ramy wzmacniajacy, jak szerokosc skrzydla sie zgadza, rysuj
            if (ilePol > 1)
            {
                // profil ramy pionowy wzmacniajacy
                ProfilRamyPionowy profilPionowy = new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = x + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };

                // The reinforcing post starts right after the first field; it is Hprofile long and
                // stands on the bottom rail.
                elemBD.AddToList(profilPionowy);
            }

            //wypelnienie

            x = xLewe + DRamy;

            // One pass per field: x is the field's left edge and advances by szerPola + DRamy,
            // skipping the reinforcing post.
            for (int i = 0; i < ilePol; i++)
            {
                if (NapedBramy != RodzajNapeduBramy.Naped)
                {
                    //poprzeczki lezace w czasie pracy napedu
                    Poprzeczka p = new PoprzeczkaDodatkowa
                    {
                        Dp = szerPola,
                        Gp = DPoprzeczkiPodNaped,
                        X = x,
                        wysokoscMontazu = wysPoprzeczki,
                        RysowacWypelnienie = true,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    };

                    // The crossbar spans the whole field width at wysPoprzeczki.
                    elemBD.AddToList(p);
                }

                if (NapedBramy == RodzajNapeduBramy.Naped)
                {
                    // With Naped, the field's left channel is one piece, Hprofile long, standing
                    // on the bottom rail.
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(x, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik,
                        "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }
                else
                {
                    // Otherwise the channel is split around the crossbar. The lower piece works
                    // out to o1 + 240 long, so with o1 30 it rises 270 from the bottom rail.
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(x, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (wysPoprzeczki + DPoprzeczkiPodNaped),
                        szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);

                    // The upper piece starts at wysPoprzeczki and is Hprofile - o1 - 340 long.
                    // Together the two pieces are Hprofile minus DPoprzeczkiPodNaped, leaving
                    // exactly the 100 that the crossbar fills.
                    var ceoWyp1 = RysujCeownikWypelnienia(x, wysPoprzeczki,
                        Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2
                        , szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp1);
                }



                if (NapedBramy == RodzajNapeduBramy.Naped)
                {
                    // The right channel sits flush with the field's right edge at x + szerPola -
                    // szerCeownik and is split the same way as the left one.
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(x + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceoWyp =
                        RysujCeownikWypelnienia(x + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (wysPoprzeczki + DPoprzeczkiPodNaped),
                        szerCeownik,
                        "Ceownik 35x35 + Ceownik 25x20");

                    elemBD.AddToList(ceoWyp);

                    ceoWyp = RysujCeownikWypelnienia(x + szerPola - szerCeownik, wysPoprzeczki,
                        Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2
                        , szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }

                y = 0;
                // Profiles are drawn only for the standard layout; with a non-zero non-standard
                // count the field keeps just its channels and crossbar.
                if (ilPretNiestandardowych == 0)
                {
                    for (int pret = 0; pret < ilPretCalk; pret++)
                    {
                        if (pret == 0)
                        {
                            // The first profile's bottom edge is o1 above the bottom rail. Each
                            // next profile is 120 higher; y shrinks upwards.
                            y = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                        }
                        else
                        {
                            y -= rozstaw + szerProfilWyp;
                        }

                        // The extra step at the third profile makes room for the crossbar.
                        // Measured from the first profile's bottom edge, the second ends 220 up
                        // and the third starts 360 up. That 140 gap holds the 100 crossbar with 20
                        // clearance each side.
                        if (NapedBramy != RodzajNapeduBramy.Naped && pret == 2)
                        {
                            y -= rozstaw + szerProfilWyp;
                        }

                        // Each profile fills the space between the channels: drawn szerPola - 2 *
                        // szerCeownik long from x + szerCeownik.
                        KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();

                        // When the channels have their own colour, profiles in that colour are
                        // marked DarkGray. All profiles are marked when their count equals
                        // IloscCeownikow. Otherwise only the upper ones below the topmost are
                        // marked. For example, ilPretCalk = 10 and IloscCeownikow = 3 mark pret 6, 7 and
                        // 8.
                        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow)
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy { XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = y,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "100x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp, Kolor = System.Windows.Media.Brushes.DarkGray };
                        }
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && pret > ilPretCalk - 2 - IloscCeownikow && pret < ilPretCalk - 1)
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy { XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = y,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "100x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp, Kolor = System.Windows.Media.Brushes.DarkGray };
                        }
                        else
                        {
                            // Profiles outside the marked range keep the default colour.
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy { XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = y,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "100x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp };
                        }

                        elemBD.AddToList(ksztaltownikWypelnienia);
                    }
                }

                // Moves past this field and the reinforcing post to the next field's left edge.
                x += szerPola + DRamy;
            }


            Point pZ1 = new Point(0, 0); // zawias gorny
            Point pZ2 = new Point(0, 0); // zawias dolny
            Point pZ3 = new Point(0, 0); // zawias srodkowy

            // Hinge x starts at the gate's left edge. It moves 20 right for listwyCeownikowe, the
            // width of the mounting channel drawn later, or DZawias right for zawiasy180.
            double Xzawias = PktWstaw.X;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                Xzawias += 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                Xzawias += DZawias;
            }
            //gorny zawias lewy
            pZ1 = new Point(Xzawias, PktWstaw.Y + odsuniecieZawias);

            //dolny zawias lewy
            pZ2 = new Point(Xzawias, PktWstaw.Y + H - odsuniecieZawias);

            // Middle hinge point, 545 below the top edge.
            pZ3 = new Point(Xzawias, PktWstaw.Y + odsuniecieZawias + 360);



            // Hinges on this leaf have ZawiasyPrawe false and take the same opening direction as
            // the right leaf's hinges.
            Zawias z4 = new Zawias
            {
                pktWstawienia = pZ1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(z4);

            // Glued hinges also get an anchor at the same point; every hinge below repeats this
            // pairing.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k = new Kotwa
                {
                    PktWstawienia = pZ1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(k);
            }

            Zawias z5 = new Zawias
            {
                pktWstawienia = pZ2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(z5);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k = new Kotwa
                {
                    PktWstawienia = pZ2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(k);
            }

            // The third hinge is added only when H > 1690 and L > 5500. Such gates always have the
            // 50 frame, because neither frame test in LiczParametry passes for L > 5500.
            if (H > 1690 && L > 5500)
            {
                Zawias z3 = new Zawias
                {
                    pktWstawienia = pZ3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    PrzestrzenNaZawias = DZawias,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    ZawiasWspawany = CzyZawiasWspawany
                };

                elemBD.AddToList(z3);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa k = new Kotwa
                    {
                        PktWstawienia = pZ3,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(k);
                }
            }









            //skrzydlo prawe
            double xn = PktWstaw.X + L - DZawias - DRamy;



            // profil ramy zewn
            profil = new ProfilZewSP
            {
                XWstaw = xn,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            // The right leaf mirrors the left. xn is the left edge of its outer post, DZawias +
            // DRamy in from the gate's right edge, and parts are drawn leftwards from it using
            // negative lengths.
            elemBD.AddToList(profil);


            // profil ramy wew
            profil = new ProfilWewSP
            {
                XWstaw = xn + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The inner post at xn + DRamy - SsP makes the right leaf span SsP, ending DZawias
            // from the right edge.
            elemBD.AddToList(profil);


            // profil ramy gorny
            profil = new ProfilGornySP
            {
                XWstaw = xn,
                DlugoscProfil = -SoP,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // A negative length of -SoP makes the rails extend leftwards from xn to the inner
            // post.
            elemBD.AddToList(profil);

            // profil ramy dolny 
            profil = new ProfilDolnySP
            {
                XWstaw = xn,
                DlugoscProfil = -SoP,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profil);





            // profil ramy wzmacniajacy, jak szerokosc skrzydla sie zgadza, rysuj
            if (ilePol > 1)
            {
                // profil ramy pionowy wzmacniajacy
                ProfilRamyPionowy profilPionowy = new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = xn - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };

                // Reinforcing post left of the first field, mirroring the left leaf's.
                elemBD.AddToList(profilPionowy);
            }

            //wypelnienie

            double xPrawe = xn;

            // xn is now the right edge of the current field and moves left by szerPola + DRamy per
            // field; xPrawe keeps the starting value for later hardware.
            for (int i = 0; i < ilePol; i++)
            {
                if (NapedBramy != RodzajNapeduBramy.Naped)
                {
                    // poprzeczki lezace w czasie pracy napedu
                    Poprzeczka p = new PoprzeczkaDodatkowa
                    {
                        Dp = -szerPola,
                        Gp = DPoprzeczkiPodNaped,
                        X = xn,
                        wysokoscMontazu = wysPoprzeczki,
                        RysowacWypelnienie = true,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    };

                    // With Dp = -szerPola the crossbar extends left from xn across the field.
                    elemBD.AddToList(p);
                }



                // The field's right channel ends at xn and its left one starts at xn - szerPola;
                // the split lengths match the left leaf's.
                if (NapedBramy == RodzajNapeduBramy.Naped)
                {
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(xn - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(xn - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (wysPoprzeczki + DPoprzeczkiPodNaped),
                        szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);

                    ceoWyp = RysujCeownikWypelnienia(xn - szerCeownik, wysPoprzeczki,
                        Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2,
                        szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }


                if (NapedBramy == RodzajNapeduBramy.Naped)
                {
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(xn - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceoWyp = RysujCeownikWypelnienia(xn - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (wysPoprzeczki + DPoprzeczkiPodNaped),
                        szerCeownik,
                        "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);

                    ceoWyp = RysujCeownikWypelnienia(xn - szerPola, wysPoprzeczki,
                        Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2
                        ,
                        szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceoWyp);
                }
                // Same profile stepping and crossbar gap as on the left leaf.
                y = 0;
                if (ilPretNiestandardowych == 0)
                {
                    for (int pret = 0; pret < ilPretCalk; pret++)
                    {
                        if (pret == 0)
                        {
                            y = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                        }
                        else
                        {
                            y -= rozstaw + szerProfilWyp;
                        }

                        if (NapedBramy != RodzajNapeduBramy.Naped && pret == 2)
                        {
                            y -= rozstaw + szerProfilWyp;
                        }

                        // Profiles start at xn - szerCeownik and are drawn leftwards with a
                        // negative length, while the real cut length stays positive and equal to
                        // the left leaf's.
                        KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();

                        // Same colour rule as on the left leaf.
                        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow)
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy { XWstaw = xn - szerCeownik,
                                YDolnejKrawedzi = y,
                                DlugoscKszt = -szerPola + 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "100x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray };
                        }
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && pret > ilPretCalk - 2 - IloscCeownikow && pret < ilPretCalk - 1)
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy { XWstaw = xn - szerCeownik,
                                YDolnejKrawedzi = y,
                                DlugoscKszt = -szerPola + 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "100x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray };
                        }
                        else
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy { XWstaw = xn - szerCeownik,
                                YDolnejKrawedzi = y,
                                DlugoscKszt = -szerPola + 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "100x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp };
                        }

                        elemBD.AddToList(ksztaltownikWypelnienia);
                    }
                }

                // Steps left past this field and the reinforcing post.
                xn -= szerPola + DRamy;
            }



            Point pZ1P = new Point(0, 0);
            Point pZ2P = new Point(0, 0);
            Point pZ3P = new Point(0, 0);
            // Right hinges mirror the left ones from the gate's right edge: 20 in for
            // listwyCeownikowe, DZawias in for zawiasy180.
            double X1 = PktWstaw.X + L;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                X1 -= 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                X1 -= DZawias;
            }

            //gorny zawias prawy
            pZ1P = new Point(X1, PktWstaw.Y + odsuniecieZawias);

            //dolny zawias prawy
            pZ2P = new Point(X1, PktWstaw.Y + H - odsuniecieZawias);

            pZ3P = new Point(X1, PktWstaw.Y + odsuniecieZawias + 360);




            // Right-leaf hinges set ZawiasyPrawe true; otherwise they and their anchors match the
            // left ones.
            Zawias z6 = new Zawias
            {
                pktWstawienia = pZ1P,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(z6);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k = new Kotwa
                {
                    PktWstawienia = pZ1P,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(k);
            }

            Zawias z7 = new Zawias
            {
                pktWstawienia = pZ2P,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(z7);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k = new Kotwa
                {
                    PktWstawienia = pZ2P,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(k);
            }

            // Middle right hinge, under the same size rule as the left.
            if (H > 1690 && L > 5500)
            {
                Zawias z8 = new Zawias
                {
                    pktWstawienia = pZ3P,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };

                elemBD.AddToList(z8);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa k = new Kotwa
                    {
                        PktWstawienia = pZ3P,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(k);
                }
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // listwyCeownikowe mounting adds a 20-wide, full-height 60x20 channel flush with
                // each outer gate edge. The 20 hinge offset puts the hinges at the channel's inner
                // edge.
                CeownikMontazowyZawias ceownikMontazowyZawias = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(ceownikMontazowyZawias);

                CeownikMontazowyZawias ceownikMontazowyZawias2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontazowyZawias2);
            }



            // Reczna gates and PodNaped gates with a lock get the cut closing angle carrying the
            // handle at Hk. In both cases LKatownikDomyk is 50 from LiczParametry.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // With the left leaf active the angle starts at the right leaf's inner edge;
                // otherwise it starts at the left leaf's inner edge, xLewe + SsL.
                KatownikDomykajacyWyciety profilDomyk = new KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? xPrawe + DRamy - SsP : xLewe + SsL,

                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(profilDomyk);
            }
            else
            {
                // With the left leaf active, the plain angle ends at the right leaf's inner edge,
                // L / 2 + SMiedzySkrzydl / 2 in, and reaches LKatownikDomyk leftwards into the
                // gap. Otherwise it starts at the left leaf's inner edge.
                Point kdPoint = new Point(0, 0);
                //dobieram wstaw katownika domykajacego w zaleznosci co do ktorego skrzydla w bramie jest sterowana
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    kdPoint = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    kdPoint = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);
                }

                ProfilRamy profilDomyk = new KatownikDomykajacy
                {
                    XWstaw = kdPoint.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = kdPoint.Y
                };
                elemBD.AddToList(profilDomyk);
            }

            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point zPoint = new Point(0, 0);
                bool zZamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock goes 24.54 into the active leaf from its inner edge, Hk above the
                    // gate's lower edge. Hk is 940 - (1210 - H) up to H = 1210 (e.g. H = 1000
                    // gives 730), 1020 between 1210 and 1690, and 1110 from 1690 up.
                    zPoint = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - 24.54, PktWstaw.Y + H - Hk);
                    zZamekPoPrawej = true;
                }
                else
                {
                    zPoint = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + 24.54, PktWstaw.Y + H - Hk);
                    zZamekPoPrawej = false;
                }

                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zZamekPoPrawej,
                    pktWstawienia = zPoint
                };

                elemBD.AddToList(zamekBramy);
                // An Antaba handle is added at the lock point, on the same side as the lock.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba
                    {
                        pktWstawienia = zPoint,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L ? true : false
                    };

                    elemBD.AddToList(antaba);
                }
            }


            // The masking channels are 80 wide and full height, flush with both outer gate edges.
            // xLewe - DZawias is PktWstaw.X, and xPrawe + DRamy + DZawias - 80 is PktWstaw.X + L -
            // 80.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow ceownikM = new MaskownicaZawiasow
                {
                    XWstaw = xLewe - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikM);

                //katownik skrzydla prawego
                MaskownicaZawiasow ceownikM1 = new MaskownicaZawiasow
                {
                    XWstaw = xPrawe + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikM1);
            }

            //skrzynka pocztowa
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // Mailbox only when one is chosen; its width and height come from the
                // SkrzynkaNaListy instance.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                //punkt montazu skrzynki dla niskich bram i domyslnie
                double ppy1,ppy2;
                // Gates up to 1600 high hang the mailbox under the top rail. For taller gates with
                // o1 30, ppy1 is the bottom rail's top minus 1090 (30 + 160 + 900) minus the
                // mailbox height.
                if (H <= 1600)
                {
                    ppy1 = PktWstaw.Y + odsunYGora + DRamy;
                    ppy2 = ppy1;
                }
                else
                {
                    ppy1 = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                    ppy2 = ppy1;
                }
                ppy2 = ppy1;


                double ppx = 0;
                double ppx1 = 0;
                double szerPolePionowe = 0;
                //miejsce montazu skrzynki - lewe skrzydlo/ prawe skrzydle wybranie na panelu
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    // The leaf is picked by whether the PolozenieSkrzynki name contains "SL". For
                    // the right leaf, xPrawe (the left edge of its outer post) and SoP are passed
                    // instead.
                    ppx1 = xLewe + DRamy;
                    szerPolePionowe = SoL;
                }
                else
                {
                    ppx1 = xPrawe;
                    szerPolePionowe = SoP;
                }

                //punkt montazu skrzynki dla skrzydel, ilosci pionowcow i pol
                ppx = WyznaczXPolozeniaSkrzynka(ppx1, skrzynka.GetSzerokoscSkrzynki, szerPolePionowe, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(ppx, ppy2);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }


            // Returns the same instance that is held in elemBD.
            return elemBD;
        }


        /// <summary>
        /// Creates a vertical fill channel with its bottom edge at YWstaw. Its drawn and real
        /// lengths are both Dlugosc, unlike fill profiles, which add 2 * wsuniecieProfliWyp.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            if (NapedBramy == RodzajNapeduBramy.Naped)
            {
                CeownikWypelnieniaPionowy ceoWyp = new CeownikWypelnieniaPionowy
                {
                    XWstaw = XWstaw,
                    YDolnejKrawedzi = YWstaw,
                    DlugoscRys = Dlugosc,
                    DlugoscRzeczywista = Dlugosc,
                    RysowacWypelnienie = true,
                    Przekroj = przekroj,
                    SzerokoscRys = szerokosc
                };

                return ceoWyp;
            }
            else
            {
                CeownikWypelnieniaPionowy ceoWyp = new CeownikWypelnieniaPionowy
                {
                    XWstaw = XWstaw,
                    YDolnejKrawedzi = YWstaw,
                    DlugoscRys = Dlugosc,
                    DlugoscRzeczywista = Dlugosc,
                    RysowacWypelnienie = true,
                    Przekroj = przekroj,
                    SzerokoscRys = szerokosc
                };

                return ceoWyp;
            }
        }
    }
}
