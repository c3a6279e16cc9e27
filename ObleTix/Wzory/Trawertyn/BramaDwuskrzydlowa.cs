/*
 * Builds the drawing of a two-leaf swing gate with horizontal strip infill, as one
 * ElementKonstrukcji holding frames, channels, strips, hinges and fittings. The constructor has
 * the base class decode the XML. It then runs LiczParametry, which derives the frame section, leaf
 * widths, handle height, closing-angle profile and number of fields. After that,
 * PoliczTasmyWypelnienia counts the strips and keeps the height remainder. GetElementKonstrukcji
 * reads these shared fields to draw the left leaf left to right, then the mirrored right leaf from
 * its outer post leftwards, then mounting channels, closing angle, lock, masking angles and
 * mailbox.
 */
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.Trawertyn
{
    /// <summary>
    /// Coordinates follow the frame placement below: PktWstaw.Y is the top of the gate and
    /// PktWstaw.Y + H its bottom, so moving up means subtracting from Y.
    /// </summary>
    internal class BramaDwuskrzydlowa : TrawertynMain
    {
        #region Pola

        /// <summary>
        /// Element being assembled; GetElementKonstrukcji replaces it with a new instance on every
        /// call.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Set to true in PoliczTasmyWypelnienia when the strips do not fill the height exactly; it
        /// is never set back to false in this class.
        /// </summary>
        private bool niestandardowaWysokosc;
        /// <summary>
        /// Height remainder left after whole 210-unit strip steps; the drawing code reads it again
        /// to shift and resize strips.
        /// </summary>
        private dynamic modulo;
        /// <summary>
        /// Vertical distance of each hinge from the top and from the bottom of the gate.
        /// </summary>
        private int odsuniecieZawias;
        /// <summary>
        /// Width of the drive crossbar, passed to RysujPoprzeczkeNapedowaTrawertyn together with
        /// its profile name.
        /// </summary>
        private int DPoprzeczkiPodNaped;
        private string ProfilPoprzeczkiPodNaped;

        #endregion Pola

        #region Konstruktory

        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);//dekodacja xml w klasie g³ównej

            // Must run before PoliczTasmyWypelnienia, because that method reads odsunYGora,
            // odsunYDol, DRamy, rozstaw and szerProfilWyp assigned here.
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        #endregion Konstruktory

        #region Metody

        /// <summary>
        /// Sets every dimension the drawing depends on, from H, L, the drive type and the lock
        /// chosen in the decoded parameters. Rebuilding the drawing without calling it again keeps
        /// the earlier values.
        /// </summary>
        private void LiczParametry()
        {
            //podstawowe parametry konstrukcyjne
            szerCeownik = 35;//szerokoæ ceownika

            odsunYDol = 5;
            odsunYGora = 5;

            szerProfilWyp = 200; //szerokoœæ profilu wype³nienia

            rozstaw = 10;//rozstaw miêdzy profilami wype³nienia

            WyznaczRodzajZawiasowBDWzoryPoziome();//w main

            // For a manual gate, && binds tighter than ||, so the 40 frame is chosen for H ≤ 1570
            // with L ≤ 5500, or for H > 1570 with L ≤ 5000. For example, H = 1600 with L = 5200
            // gets the 50x50 frame.
            if (NapedBramy == RodzajNapeduBramy.Reczna) //napêdu brak
            {
                if (H <= 1570 && L <= 5500 || H > 1570 && L <= 5000)
                {
                    DRamy = 40; //szerokoœæ ramy
                    PrzekrojKonstrukcji = "40x40x2.0"; //przekrój konstrukcji bramy
                }
                else
                {
                    DRamy = 50; //szerokoœæ ramy
                    PrzekrojKonstrukcji = "50x50x2.0"; //przekrój konstrukcji bramy
                }
            }
            else//jest napêd
            {
                // With a drive the section is 60x40, but DRamy stays 40, so all width arithmetic
                // below uses 40.
                DRamy = 40; //szerokoœæ ramy
                PrzekrojKonstrukcji = "60x40x2.0"; //przekrój konstrukcji bramy
            }

            wsuniecieProfliWyp = 30;//wsuniêcie profilu wype³niaj¹cego w profil nieco¿y

            odsuniecieZawias = 185;//by³o 240

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();//40

            //szerokoœci pojedynczych skrzyde³
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            // SsL is half of L, minus half the gap between the leaves and minus the hinge space;
            // the right leaf gets the same width.
            SsP = SsL;

            // Clear width inside a leaf's two posts. For example, with L = 4000, a gap of 20,
            // DZawias = 40 and DRamy = 40: SsL = 2000 - 10 - 40 = 1950 and SoL = 1950 - 80 = 1870.
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            #region klamka i katownik domykaj¹cy

            //wysokoœæ klamki
            if (H <= 1150)
            {
                // Hk is measured up from the gate bottom, as the lock placement below shows. For
                // low gates it drops one for one with H: H = 1000 gives 940 - 150 = 790. Gates
                // strictly between 1150 and 1780 use 1020, and gates of 1780 or more use 1110.
                Hk = 940 - (1150 - H);
            }
            else if (H > 1150 && H < 1780)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }

            // A driven gate, or one prepared for a drive without a lock, gets the slim 30x30
            // angle. Otherwise the angle is 50 wide, and its section depth follows the 40 or 50
            // frame.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0";
            }
            HkatownikDomyk = H;

            #endregion klamka i katownik domykaj¹cy

            DPoprzeczkiPodNaped = 40;
            ProfilPoprzeczkiPodNaped = "40x20x2.0";
            // The drive crossbar is placed wysPD above the gate bottom when it is drawn.
            wysPD = 385;

            ilePol = 1; // jeœli brama ponad 5000mm jest 2

            szerPola = SoL;

            // Above 5000 each leaf is split into two fields by a middle post DRamy wide. The two
            // fields plus the post add back up to SoL: with SoL = 2400 and DRamy = 50, szerPola =
            // 1200 - 25 = 1175, and 2 × 1175 + 50 = 2400.
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2 - DRamy / 2;
            }
        }

        /// <summary>
        /// Counts how many 200-high strips with 10 gaps fit in the fill height, leaving a 10 margin
        /// (o1) at both ends. The count is stored in ilPret and the leftover in modulo, and it also
        /// sets niestandardowaWysokosc; the drawing loops read all three.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Fill height between the inner edges of the top and bottom rails. For example, H =
            // 1500 with DRamy = 40 gives 1500 - 5 - 5 - 80 = 1410.
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy; //wysokoœæ profili pionowych wype³nienia

            o1 = 10;
            // Each strip step is 210 (strip plus gap). Continuing the example, 1410 - 20 = 1390
            // gives 6 whole steps with 130 left over.
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            modulo = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);
            // n strips take 210n - 10, so a remainder of exactly 200 means one more strip fits
            // with no gap after it. For H = 1570 with DRamy = 40, the usable height is 1460 = 6 ×
            // 210 + 200, giving 7 strips and the standard layout.
            if (modulo == 200)
                ilPret++;
            else
                niestandardowaWysokosc = true;

            //sprawdzenie czy pozycja ostatniej listwy znajduje sie wysiewynie bramy
            if (modulo > 90 && modulo != 200)
            {
                // A remainder above 90 gets one more, shortened strip, so 130 raises the count
                // from 6 to 7. A remainder of 90 or less adds no strip; the drawing makes the
                // first strip taller instead.
                ilPret++;
            }
            return ilPret;
        }

        /// <summary>
        /// Builds the whole gate drawing from the fields computed in the constructor and returns
        /// the element. It returns early with only the individual-design drawing when the base
        /// validity check fails.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A new element on each call, so repeated calls do not accumulate primitives.
            elemBD = new ElementKonstrukcji();
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret);
            // The strip count is recorded before the check so it is present even on the
            // early-return path.
            if (!base.SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            //zmienne pomocnicze
            double y = 0, modProfile = 0, yStart = 0;

            //jeœli wieksza niz 5m to robimy pionowe wzmocnienie ³¹cz¹ce dwie czêœci skrzyde³
            double XS = PktWstaw.X + DZawias;

            //lewy slupek ze strony pionka (przez analogiê)
            ProfilRamy RamaPL = new ProfilZewSL
            {
                XWstaw = XS,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            // The outer post of the left leaf starts DZawias to the right of PktWstaw.X, which
            // leaves the hinge space, and spans the full height H.
            elemBD.AddToList(RamaPL);

            //lewy slupek bez pionka (przez analogiê)
            ProfilRamy RamaLL = new ProfilWewSL
            {
                XWstaw = XS + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            // The inner post sits DRamy + SoL to the right of XS, so the two posts enclose SoL and
            // the leaf is SsL wide in total.
            elemBD.AddToList(RamaLL);

            //na górze poziome
            ProfilRamy RamaGornaL = new ProfilGornySL
            {
                XWstaw = XS + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            // The rails use a fixed 40x40x2.0 section whatever PrzekrojKonstrukcji is. The top
            // rail's lower edge lies odsunYGora + DRamy below the gate top.
            elemBD.AddToList(RamaGornaL);

            //na dole
            ProfilDolnySL RamaDolnaL = new ProfilDolnySL
            {
                XWstaw = XS + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            // The bottom rail's lower edge is odsunYDol above the gate bottom; the fill area of
            // height Hprofile sits between the two rails.
            elemBD.AddToList(RamaDolnaL);

            // For two fields, the middle post starts right after the first field and spans only
            // the fill height, standing on the bottom rail.
            if (ilePol > 1)
            {
                //rysowanie pionów rozdzielaj¹cych POD OTWIERANIE
                ProfilRamyPionowy RamaSrodek = new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = XS + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                };

                elemBD.AddToList(RamaSrodek);
            }

            // x walks left to right through the fields; each pass draws two channels and a column
            // of strips.
            double x = XS + DRamy;
            //ceowniki dolne
            for (int i = 0; i < ilePol; i++)
            {
                // Channels sit at both sides of the field. Strips span the space between them, and
                // their real length adds wsuniecieProfliWyp at each end for the part slid into the
                // channels.
                CeownikWypelnieniaPionowy Row1 = RysujCeownikWypelnienia(x, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(Row1);

                CeownikWypelnieniaPionowy Row2 = RysujCeownikWypelnienia(x + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(Row2);

                // The right-leaf loop below repeats this logic mirrored, so layout changes need to
                // be made in both loops.
                y = 0;
                for (int j = 0; j < ilPret; j++)
                {
                    // The first strip's lower edge sits o1 above the bottom rail; each later strip
                    // moves up by one 210 step.
                    if (j == 0)
                    {
                        y = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    }
                    else
                        y -= rozstaw + szerProfilWyp;

                    //wyrównanie tasm
                    if (niestandardowaWysokosc == true)
                    {
                        // When the height is non-standard, the remainder is absorbed at the first
                        // strip. Its height becomes 200 + yStart, and every later strip is shifted
                        // by modProfile. For modulo = 50, modProfile = 60, so the first strip is
                        // 260 high and the rest move 60 up, which keeps the 10 gaps.
                        modProfile = 10 + modulo;

                        yStart = 0;

                        if (modulo > 90)
                        {
                            // For modulo = 130 this gives -70: the extra strip counted earlier
                            // becomes a 130-high first strip, and the others move 70 down. The top
                            // strip then ends exactly o1 below the top rail.
                            modProfile = -(szerProfilWyp - modulo);
                        }

                        // Only the first strip changes height; it keeps its position, while the
                        // later strips take the shift.
                        if (j == 0)
                        {
                            yStart = modProfile;
                            modProfile = 0;
                        }
                    }

                    Tasma tasma;

                    // When the channels have their own colour that differs from the product
                    // colour, the strips are coloured dark grey. If the strip count equals
                    // IloscCeownikow, every strip is grey.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        tasma = new Tasma
                        {
                            XWstaw = x + szerCeownik,
                            YDolnejKrawedzi = y - modProfile,
                            DlugoscKszt = szerPola - 2 * szerCeownik,
                            DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp + yStart,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > ilPret - 2 - IloscCeownikow && j < ilPret - 1)
                    {
                        // Otherwise only the strips with index above ilPret - 2 - IloscCeownikow
                        // and below the topmost are grey. For example, with ilPret = 7 and
                        // IloscCeownikow = 2 that is j = 4 and 5, counting up from the bottom.
                        tasma = new Tasma
                        {
                            XWstaw = x + szerCeownik,
                            YDolnejKrawedzi = y - modProfile,
                            DlugoscKszt = szerPola - 2 * szerCeownik,
                            DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp + yStart,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else
                    {
                        // Default strip with no colour override.
                        tasma = new Tasma
                        {
                            XWstaw = x + szerCeownik,
                            YDolnejKrawedzi = y - modProfile,
                            DlugoscKszt = szerPola - 2 * szerCeownik,
                            DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp + yStart,
                        };
                    }

                    elemBD.AddToList(tasma);
                }
                // Step over the field just drawn and the middle post to the start of the next
                // field.
                x += szerPola + DRamy;
            }

            x = XS + DRamy;
            // For any drive option other than manual, each field gets a crossbar. The final
            // argument is false for the left leaf and true for the mirrored right one.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                for (int i = 0; i < ilePol; i++)
                {
                    elemBD.AddToList(
                        RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped, ProfilPoprzeczkiPodNaped, x, PktWstaw.Y + H - wysPD, PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, false)
                        );

                    x += szerPola + DRamy;
                }
            }

            //zawias lewy
            Point Az_1IV = new Point(0.0, 0.0);//do aplikacji
            Point Az_2IV = new Point(0.0, 0.0);//do aplikacji
            double XSz = PktWstaw.X;
            // The hinge X moves inward by the 20-wide mounting channel drawn further down for
            // listwyCeownikowe, or by the whole hinge space for zawiasy180.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                XSz += 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                XSz += DZawias;
            }
            // Two hinges per leaf, odsuniecieZawias below the gate top and the same distance above
            // its bottom.
            Az_1IV = new Point(XSz, PktWstaw.Y + odsuniecieZawias);
            Az_2IV = new Point(XSz, PktWstaw.Y + H - odsuniecieZawias);
            Zawias zawias0_lewy = new Zawias
            {//ok
                pktWstawienia = Az_1IV,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania =
                          GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias =
                          DZawias
            };

            elemBD.AddToList(zawias0_lewy);
            // Glued hinges also get an anchor at the same point as each hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa
                {
                    PktWstawienia = Az_1IV,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa1);
            }

            Zawias zawias1_lewy = new Zawias
            {
                pktWstawienia = Az_2IV,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania =
                          GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias =
                          DZawias
            };

            elemBD.AddToList(zawias1_lewy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa2 = new Kotwa
                {
                    PktWstawienia = Az_2IV,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa2);
            }

            //-------------------------------PRAWE SKRZYD£O---------------------------

            //X wstawiania lewej kolumny prawego skrzyd³a
            double XS1 = PktWstaw.X + L - DZawias - DRamy;

            // XS1 is the left X of the right leaf's outer post: L - DZawias - DRamy from
            // PktWstaw.X, which mirrors XS. The right leaf is then built leftwards from it.
            ProfilRamy RamaPP = new ProfilZewSP
            {//ok
                XWstaw = XS1,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemBD.AddToList(RamaPP);

            // The inner post's left X is XS1 + DRamy - SsP, which is the same as XS1 - SoP -
            // DRamy, so the posts again enclose SoP.
            ProfilRamy RamaLP = new ProfilWewSP
            {
                XWstaw = (XS1 + DRamy) - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemBD.AddToList(RamaLP);

            // A negative length is used so the profile extends leftwards from XS1 across the clear
            // width.
            ProfilRamy RamaGornaP = new ProfilGornySP
            {//ok - ze zmian¹ SoP na liczbê ujemn¹ w DlugoscProfil aby wyrysowywa³o profil w lew¹ stronê
                XWstaw = XS1,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            elemBD.AddToList(RamaGornaP);

            ProfilRamy RamaDolnaP = new ProfilDolnySP
            {//ok - ze zmian¹ SoP na liczbê ujemn¹ w DlugoscProfil aby wyrysowywa³o profil w lew¹ stronê
                XWstaw = XS1,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            elemBD.AddToList(RamaDolnaP);

            // The middle post is placed one field plus its own width left of XS1.
            if (ilePol > 1)
            {
                //rysowanie pionów rozdzielaj¹cych pod otwieranie - jeœli brama ma dwa skrzyd³a
                ProfilRamyPionowy RamaSrodek = new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = XS1 - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                };

                elemBD.AddToList(RamaSrodek);
            }

            // x starts at the inner face of the right outer post and walks leftwards through the
            // fields.
            x = XS1; //skrajne X thalej w prawo
                     //ceowniki dolne
            for (int i = 0; i < ilePol; i++)
            {
                // Mirrored channels: one ends at x, the other starts szerPola left of x.
                CeownikWypelnieniaPionowy Row1 = RysujCeownikWypelnienia(x - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(Row1);

                CeownikWypelnieniaPionowy Row2 = RysujCeownikWypelnienia(x - szerPola, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(Row2);

                y = 0;
                for (int j = 0; j < ilPret; j++)
                {
                    if (j == 0)
                    {
                        y = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    }
                    else
                        y -= rozstaw + szerProfilWyp;

                    //wyrównanie tasm
                    if (niestandardowaWysokosc == true)
                    {
                        modProfile = 10 + modulo;

                        yStart = 0;

                        if (modulo > 90)
                        {
                            modProfile = -(szerProfilWyp - modulo);
                        }

                        if (j == 0)
                        {
                            yStart = modProfile;
                            modProfile = 0;
                        }
                    }

                    Tasma tasma;

                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        // A negative drawn length makes the strip extend leftwards; the real
                        // length stays positive for the cut list.
                        tasma = new Tasma
                        {
                            XWstaw = (x - szerCeownik),
                            YDolnejKrawedzi = y - modProfile,
                            DlugoscKszt = -(szerPola - 2 * szerCeownik),
                            DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp + yStart,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > ilPret - 2 - IloscCeownikow && j < ilPret - 1)
                    {
                        tasma = new Tasma
                        {
                            XWstaw = (x - szerCeownik),
                            YDolnejKrawedzi = y - modProfile,
                            DlugoscKszt = -(szerPola - 2 * szerCeownik),
                            DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp + yStart,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else
                    {
                        tasma = new Tasma
                        {
                            XWstaw = (x - szerCeownik),
                            YDolnejKrawedzi = y - modProfile,
                            DlugoscKszt = -(szerPola - 2 * szerCeownik),
                            DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "taśma h=200",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp + yStart,
                        };
                    }

                    elemBD.AddToList(tasma);
                }
                // Step left over the field and the middle post.
                x -= szerPola + DRamy;
            }

            x = XS1; //skrajne X w prawo
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                for (int i = 0; i < ilePol; i++)//i ograniczone do 1 lub 2
                {
                    elemBD.AddToList(
                        RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped, ProfilPoprzeczkiPodNaped, x, PktWstaw.Y + H - wysPD, PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, true)
                        );

                    x -= szerPola + DRamy;
                }
            }

            //zawias prawy
            Point Az_1 = new Point(0.0, 0.0);//do aplikacji
            Point Az_2 = new Point(0.0, 0.0);//do aplikacji
            // The right hinges mirror the left ones from the gate's right edge, with the same
            // mounting offsets subtracted.
            XSz = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                XSz -= 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                XSz -= DZawias;
            }
            Az_1 = new Point(XSz, PktWstaw.Y + odsuniecieZawias);
            Az_2 = new Point(XSz, PktWstaw.Y + H - odsuniecieZawias);
            Zawias zawias0_prawy = new Zawias
            {//ok
                pktWstawienia = Az_1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania =
                          GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias =
                          DZawias
            };

            elemBD.AddToList(zawias0_prawy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa0 = new Kotwa
                {
                    PktWstawienia = Az_1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa0);
            }
            Zawias zawias1_prawy = new Zawias
            {//ok
                pktWstawienia = Az_2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania =
                          GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias =
                          DZawias
            };

            elemBD.AddToList(zawias1_prawy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa0 = new Kotwa
                {
                    PktWstawienia = Az_2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa0);
            }

            // Mounting channels 20 wide at both outer edges; this matches the 20 added to the
            // hinge X above.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                //Rysowanie ceowników mocuj¹cych zawiasy
                CeownikMontazowyZawias CL = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(CL);

                CeownikMontazowyZawias CP = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(CP);
            }

            //katownik domykajacy
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // With the handle on the left leaf, the angle sits at the left edge of the right
                // leaf's inner post. Otherwise it starts at the right edge of the left leaf.
                KatownikDomykajacyWyciety katownik = new KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? XS1 + DRamy - SsP : XS + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };

                elemBD.AddToList(katownik);
            }
            else
            {
                // Without a handle, a plain closing angle is placed at the gap between the leaves.
                // PktWstaw.X + L/2 ± SMiedzySkrzydl/2 are the facing edges of the two leaves.
                Point pktKatownik = new Point(0.0, 0.0);
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // It ends at the right leaf's edge, so its full width lies to the left of that
                    // edge.
                    pktKatownik = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    pktKatownik = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
                }
                ProfilRamy katownik = new KatownikDomykajacy
                {
                    XWstaw = pktKatownik.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = pktKatownik.Y,
                };

                elemBD.AddToList(katownik);
            }

            //Rysuj klamke oraz antabê
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // The lock is drawn under the same condition as the cut-out closing angle, Hk
                // above the gate bottom and 24.54 from the gap on the active leaf.
                Point pktClamka = new Point(0, 0);
                bool zamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // With the left leaf active, the lock is on the left of the gap, and
                    // zamekPoPrawej is set true.
                    pktClamka = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    pktClamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                Zamek zamek1 = new Zamek
                {
                    czyElektrozaczep =
                        false,
                    rodzajKlamki =
                        klamka,
                    rodzajZamka =
                        zamek,
                    zamekPoPrawej =
                        zamekPoPrawej,
                    pktWstawienia = pktClamka
                };
                elemBD.AddToList(zamek1); //rysuj zamek
                // A pull handle adds an antaba at the same point as the lock.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba()
                    {
                        pktWstawienia = pktClamka,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    };
                    elemBD.AddToList(antaba);
                }
            }

            //rysujemy katowniki maskuj¹ce zawiasy
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The left masking angle starts at PktWstaw.X (XS - DZawias) and is 80 wide.
                MaskownicaZawiasow katownikMaskujacyLewe = new MaskownicaZawiasow
                {
                    XWstaw = XS - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(katownikMaskujacyLewe);

                // XS1 + DRamy + DZawias equals PktWstaw.X + L, so the right masking angle ends
                // flush with the gate's right edge.
                MaskownicaZawiasow katownikMaskujacyPrawe = new MaskownicaZawiasow
                {
                    XWstaw = (XS1 + DRamy + DZawias - 80),
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(katownikMaskujacyPrawe);
            }

            //rysujemy skrzynkê na listy jezeli wybrali takow¹ opcjê:
            //zanim narysujemy skrzynki, to powinnismy ustalic jej pozycjê oraz wymiary jezeli wybrano wlasne wymiary skrzynek
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                //dodajemy obiekt skrzynki
                SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // On gates up to 1570 high, the box's insertion Y is the lower edge of the top
                // rail. On taller gates it is the box height above a point 1135 up from the gate
                // bottom.
                double pktY;
                if (H <= 1570)
                {
                    double wysokoscDolaSkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                    pktY = wysokoscDolaSkrzynki;
                }
                else //je¿eli wysokoœæ bramy przekracza 1570 to 1135mm jest wysokoœci¹ przewidziana dla standardowej skrzynki na listy od do³u bramy
                {
                    double wysokoscDolaSkrzynki = PktWstaw.Y + H - 1135 - skrzynkaNaListy.GetWysokoscSkrzynki;
                    pktY = wysokoscDolaSkrzynki;
                }

                double pktX = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;
                // The leaf is chosen from the text of the position enum value. Any value whose
                // name contains "SL" uses the left leaf's clear span; every other value uses XS1
                // and SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))//jezeli skrzynka znajduje siê po lewej
                {
                    xStartSkrzydla = XS + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else//jezeli skrzynka znajdzie siê po prawej
                {
                    xStartSkrzydla = XS1;
                    szerokoscSkrzydla = SoP;
                }
                // The X is computed by the base helper from the leaf start, the box width and the
                // leaf width, using the horizontal pattern variant.
                pktX = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrzynkaNaListy.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.poziomy, 0);

                skrzynkaNaListy.pktWstawienia = new Point(pktX, pktY);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBD.AddToList(skrzynkaNaListy);
            }

            return elemBD;
        }

        /// <summary>
        /// Rysuje ceownik wypełnienia w przypadku wzoru trawertyn
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            // Builds one fill channel whose drawn and real lengths are both the given length, with
            // YWstaw as its lower edge.
            CeownikWypelnieniaPionowy ceownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
            return ceownik;
        }

        #endregion Metody
    }
}
