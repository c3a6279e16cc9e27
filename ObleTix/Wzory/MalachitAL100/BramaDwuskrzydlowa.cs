/*
 * Builds the drawing and parts list for a two-leaf gate whose leaves are filled with horizontal
 * bars. The constructor decodes the XML parameters, LiczParametry settles the hinge mounting type
 * and derives every dimension from the overall width L and height H, and then the filling bars are
 * counted. GetElementKonstrukcji reads those shared fields to fill an ElementKonstrukcji. For each
 * leaf it adds hinges and anchors, stiles, the bottom profile, an optional reinforcing stile,
 * vertical channels and horizontal bars, and then the closing angle, lock, hinge masking profiles
 * and mailbox. Y grows downward from PktWstaw.Y at the top to PktWstaw.Y + H at the bottom edge,
 * the left leaf is laid out rightward from h, and the right leaf is laid out leftward from h2.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.MalachitAL100
{
    /// <summary>
    /// Dimensions are in the same units as L and H. All layout fields are written in LiczParametry
    /// and only read afterwards by GetElementKonstrukcji.
    /// </summary>
    public class BramaDwuskrzydlowa : MalachitAL100Main
    {
        /// <summary>
        /// Replaced with a new instance on every GetElementKonstrukcji call, so each call returns a
        /// fresh element list.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Distance of the lower hinge up from the bottom edge. It is also the base of the third
        /// hinge's offset from the top.
        /// </summary>
        private int odsuniecieZawiasDolny;
        private int odsuniecieZawiasGorny;
        /// <summary>
        /// Width of the inner meeting stile of each leaf, narrower than the outer hinge-side stile
        /// DRamy.
        /// </summary>
        private int DRamyProfilSrodkowy;
        /// <summary>
        /// Set only in LiczParametry, before the mounting type is overwritten, so the masonry-post
        /// case survives as the extra 40 added to DZawias and to the hinge x positions.
        /// </summary>
        private bool slupekMurkowy;
        /// <summary>
        /// Passed as czyRomb to every horizontal bar on both leaves.
        /// </summary>
        private readonly bool profilPoziomyWypelnieniaRomb = true;
        /// <summary>
        /// Passed as dlugoscScieciaDol to every horizontal bar.
        /// </summary>
        private readonly double profilRombDlugoscSciecia = 20;
        private readonly Brush kolorAntaby = Brushes.Gray;

        /// <summary>
        /// The order is required: the XML must fill L, H and the options before LiczParametry
        /// derives dimensions, and the bar count needs rozstaw and wysokoscScietejCzesciProfila,
        /// which LiczParametry sets.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            this.DekodujParametryXML(xml);
            LiczParametry();
            // Each call recomputes the tuple. The first item is the bar count used by the drawing
            // loops, and the second is stored separately.
            ilPret = PoliczProfileWypelnienia().ilosc;
            ilPretNiestandardowych = PoliczProfileWypelnienia().ilosc2;
        }

        /// <summary>
        /// Derives every leaf dimension from L and H. Worked example with L = 4000, SMiedzySkrzydl
        /// = 20 and DZawias = 40: SsL = 2000 - 10 - 40 = 1950, and SoL = 1950 - 180 - 80 = 1690.
        /// </summary>
        private void LiczParametry()
        {
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)//dla slupkow murkowych jest zawias trzpienowy ale na slupku
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;//ustawiam ze wiasy 180 dobieram jego parametry a pozniej wprowadzam zmiane na zawias trzpieniowy
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)//dla zavias180 ustawiam ze zawiasy sa trzpieniowe tak samo ja ma to miejsce dla slupkow murkowych
            {
                // After these two steps a masonry-post or 180-degree request leaves the method as
                // zawiasyTrzpieniowe, unless the next check turns it into the glued variant.
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            if( GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice )//korekrta zawlasu do zawiasu wklejanego jezeli brama otwiera sie na zewnatrz
            {
                typMontazuFurtkaBrama =  TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            // Filling constants: 40 for the vertical channel width, 5 for the bottom and top
            // offsets, 20 for the gaps between bars and for the cut part, and 100 for the bar
            // width.
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            wysokoscScietejCzesciProfila = 20;
            szerProfilWyp = 100;
            rozstaw = 20;

            // Called after the mounting type is settled, so any reading it makes of
            // typMontazuFurtkaBrama sees the final value.
            WyznaczRodzajZawiasowBDWzoryPoziome();

            // The hinge-side stile is 180 wide and the meeting stile 80. The bottom profile reuses
            // DRamy as its width.
            DRamy = 180;
            DRamyProfilSrodkowy = 80;

            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;

            // The leaf gap and the hinge space must be known before the leaf widths below, which
            // subtract them.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            if (slupekMurkowy)
                DZawias += 40;
           
            // Each leaf takes half of L minus half the gap and its hinge space, and the two leaves
            // are equal. The open width SoL then removes both stiles.
            SsL = (L / 2) - (SMiedzySkrzydl / 2) - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy - DRamyProfilSrodkowy;
            SoP = SoL;

            // Handle height from the bottom edge. For H = 1000 it is 940 - 210 = 730. For 1210 < H
            // < 1690 it is 1020, and H = 1690 falls into the last branch, giving 1110.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1690)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }
            // With a drive, or drive-ready with no lock, a thin 30x30 closing angle is used;
            // otherwise it is a 50 mm angle.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                // DRamy was set to 180 above, so this test selects the "50x53x3.0" section here.
                ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0" ;
            }

            // The closing angle always runs the full gate height.
            HkatownikDomyk = H;
            ilePol = 1;
            szerPola = SoL;
            // Above 5000 each leaf is split into two fields by a reinforcing stile of width DRamy.
            // For L = 6000 with the same gap and hinge space: SoL = 2690, szerPola = 1345 - 90 =
            // 1255, and 2 × 1255 + 180 = 2690.
            if (L > 5000)//zakladam dodatkowy slupek gdy szerokosc bramu juz szeroka
            {
                ilePol = 2;
                szerPola = ((SoL / 2) - (DRamy / 2));
            }
        }
        /// <summary>
        /// Delegates to the shared counter with the bottom bar offset o1, the spacing and the cut
        /// height for this element type.
        /// </summary>
        private (int ilosc, int ilosc2) PoliczProfileWypelnienia()
        {
            return PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila, TypElementu.BramaDwuskrzydlowa);
        }

        /// <summary>
        /// Zwraca element konstrukcji
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // The bar count is stored first, so it is present in the result even when validation
            // fails below.
            elemBD = new ElementKonstrukcji();

            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret);//zweracam ilosc pretow
            

            // When validation rejects the parameters, only a drawing for individual handling is
            // added and the method returns before any part is built.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }
            #region tworzenie elemetnu brama dwuskrzydlowa
            double y = 0;
            // h is the left edge of the left outer stile, just past the hinge space.
            double h = PktWstaw.X + DZawias;

            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);
            Point p3 = new Point(0, 0);

            // Hinge x starts at the gate edge and moves inward by 40 for a masonry post, matching
            // the 40 added to DZawias.
            double x = PktWstaw.X;
            if (slupekMurkowy)
                x += 40;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                x += DZawias;

            // The upper hinge sits 180 below the top and the lower one 185 above the bottom. The
            // third hinge sits 545 below the top (185 + 360).
            p1 = new Point(x, PktWstaw.Y + odsuniecieZawiasGorny);
            p2 = new Point(x, PktWstaw.Y + H - odsuniecieZawiasDolny);
            p3 = new Point(x, PktWstaw.Y + odsuniecieZawiasDolny + 360);

            Zawias zawlg = new Zawias
            {
                pktWstawienia = p1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawlg);

            // Anchors are added only for the zawiasyWklejane mounting type, at the same point as
            // their hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotawLg = new Kotwa
                {
                    PktWstawienia = p1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotawLg);
            }

            Zawias zawlD = new Zawias
            {
                pktWstawienia = p2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawlD);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotawLD = new Kotwa
                {
                    PktWstawienia = p2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotawLD);
            }

            // The third hinge and its anchor are used only on gates both taller than 1690 and
            // wider than 5500.
            if (H > 1690 && L > 5500)
            {
                Zawias zawslg = new Zawias
                {
                    pktWstawienia = p3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    PrzestrzenNaZawias = DZawias,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawslg);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotawsLG = new Kotwa
                    {
                        PktWstawienia = p3,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kotawsLG);
                }

            }

            // The outer stile spans the full height H. Its bottom edge is the gate's bottom edge,
            // and its end cap is centred on it at the top.
            ProfilZewSL profZewLG = new ProfilZewSL
            {
                XWstaw = h,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            // WybierzZakonczeniePreta returns the ending to use, so the reassigned object is the
            // one that gets added.
            ZakonczeniePreta zakonczenieLG = new ZakonczeniePreta(new Point(h + DRamy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias
            };
            zakonczenieLG = zakonczenieLG.WybierzZakonczeniePreta();
            elemBD.AddToList(profZewLG);
            elemBD.AddToList(zakonczenieLG);

            // The meeting stile starts after the open width SoL. It ends at h + SsL, which is the
            // left leaf's inner edge, PktWstaw.X + L/2 - SMiedzySkrzydl/2.
            ProfilWewSL profWewLG = new ProfilWewSL
            {
                XWstaw = h + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            ZakonczeniePreta zakonczenieLG2 = new ZakonczeniePreta(new Point(h + DRamy + SoL + DRamyProfilSrodkowy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam
            };
            zakonczenieLG2 = zakonczenieLG2.WybierzZakonczeniePreta();
            elemBD.AddToList(profWewLG);
            elemBD.AddToList(zakonczenieLG2);

            // The bottom profile fills the open width between the two stiles and is lifted by
            // odsunYDol (5) from the bottom edge.
            ProfilDolnySL profDolnySL = new ProfilDolnySL
            {
                XWstaw = h + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profDolnySL);

            // The reinforcing stile stands on top of the bottom profile, since its bottom edge is
            // raised by odsunYDol + DRamyDol, and sits right after the first field.
            if (ilePol > 1)
            {
                ProfilRamyPionowy profRamyPionSp = new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = h + DRamy + szerPola,
                    DlugoscProfil = this.Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };
                elemBD.AddToList(profRamyPionSp);
            }

            // xx is the left edge of the current field. It starts at the inner face of the outer
            // stile.
            double xx = h + DRamy;

            for (int cep = 0; cep < ilePol; cep++)
            {
                #region ceownik L G przod
                // Each field is bounded by a vertical channel on its left edge and another on its
                // right edge, both szerokoscProfilu wide, standing on DRamyDol.
                CeownikWypelnieniaPionowy CWypLGPrz = RysujCeownikWypelnienia(xx, PktWstaw.Y + H - DRamyDol, this.Hprofile, szerokoscProfilu, "Profil 40x40");

                ZakonczeniePreta zakonczenieLGPrzod = new ZakonczeniePreta(new Point(xx + szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakonczenieLGPrzod = zakonczenieLGPrzod.WybierzZakonczeniePreta();
                elemBD.AddToList(CWypLGPrz);
                elemBD.AddToList(zakonczenieLGPrzod);
                #endregion
                #region ceownik L G tyl
                CeownikWypelnieniaPionowy CWypLGTyl = RysujCeownikWypelnienia(xx + szerPola - szerokoscProfilu, PktWstaw.Y + H - DRamyDol, this.Hprofile, szerokoscProfilu, "Ceownik 35x35 + Ceownik 25x20");

                ZakonczeniePreta zakonczenieLGTyl = new ZakonczeniePreta(new Point(xx + szerPola - szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakonczenieLGTyl = zakonczenieLGTyl.WybierzZakonczeniePreta();
                elemBD.AddToList(CWypLGTyl);
                elemBD.AddToList(zakonczenieLGTyl);
                #endregion

                // y is reset per field, so every field starts its bars from the bottom again.
                y = 0;
                // The visible bar height is 100 - 20 = 80, the bar width minus its cut part.
                double szerProfilWypO = szerProfilWyp - wysokoscScietejCzesciProfila;
                for (int i = 0; i < ilPret; i++)
                {
                    // Bars stack upward from the bottom. With PktWstaw.Y = 0 and H = 2000, bar 0
                    // sits at 1800, bar 1 at 1700 (1800 - 20 - 80), and each later bar steps up by
                    // rozstaw + 80.
                    if (i == 0)
                        y = PktWstaw.Y + H - DRamyDol - wysokoscScietejCzesciProfila;
                    else if (i == 1)
                        y = y - odstepMiedzyProfilemPierwszymDrugim - szerProfilWypO;
                    else
                        y = y - rozstaw - szerProfilWypO;
                    KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();
                    // Bars are drawn dark grey only when a channel colour other than "Brak"
                    // differs from the product colour. If the channel count equals the bar count
                    // all bars are grey. Otherwise only bars with index between ilPret - 2 -
                    // IloscCeownikow and ilPret - 1, exclusive, are grey; with 10 bars and 3
                    // channels that is indices 6, 7 and 8.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xx + szerokoscProfilu,
                            YDolnejKrawedzi = y,
                            DlugoscKszt = szerPola - (2 * szerokoscProfilu),
                            DlugoscRzeczywista = szerPola - (2 * szerokoscProfilu) + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWypO,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego
                        };
                    }
                    else if (this.KolorCeownikow != "Brak" && this.KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                    {
                        // The drawn length spans between the two channels. The real length adds 2
                        // × 30 for the ends inserted into the channels.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xx + szerokoscProfilu,
                            YDolnejKrawedzi = y,
                            DlugoscKszt = szerPola - (2 * szerokoscProfilu),
                            DlugoscRzeczywista = szerPola - (2 * szerokoscProfilu) + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWypO,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego
                        };
                    }
                    else
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xx + szerokoscProfilu,
                            YDolnejKrawedzi = y,
                            DlugoscKszt = szerPola - (2 * szerokoscProfilu),
                            DlugoscRzeczywista = szerPola - (2 * szerokoscProfilu) + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWypO,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego
                        };
                    }
                    // One bar is added per iteration, so each field gets ilPret bars whichever
                    // colour branch is taken.
                    elemBD.AddToList(ksztaltownikWypelnienia);
                }
                // Skips the field and the reinforcing stile to reach the next field's left edge.
                // The value after the last field is not used.
                xx = (xx + szerPola + DRamy);
            }
            #region drugie skrzyjo bramy

            // h2 is the left edge of the right outer stile, so the right leaf mirrors the left one
            // about the gate centre.
            double h2 = PktWstaw.X + L - DZawias - DRamy;
            Point p1p = new Point(0, 0);
            Point p2p = new Point(0, 0);
            Point p3p = new Point(0, 0);

            // The right hinges are measured inward from the gate's right edge, and ZawiasyPrawe
            // marks them as right-hand.
            x = PktWstaw.X + L;
            if (slupekMurkowy)
                x -= 40;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                x -= DZawias;
            p1p = new Point(x, PktWstaw.Y + odsuniecieZawiasGorny);
            p2p = new Point(x, PktWstaw.Y + H - odsuniecieZawiasDolny);
            p3p = new Point(x, PktWstaw.Y + odsuniecieZawiasDolny + 360);

            Zawias zawPG = new Zawias
            {
                pktWstawienia = p1p,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawPG);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaPG1 = new Kotwa
                {
                    PktWstawienia = p1p,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaPG1);
            }

            Zawias zawPD = new Zawias
            {
                pktWstawienia = p2p,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawPD);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotawPD = new Kotwa
                {
                    PktWstawienia = p2p,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotawPD);
            }

            if (H > 1690 && L > 5500)
            {
                Zawias zawsg = new Zawias
                {
                    pktWstawienia = p3p,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawsg);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotawsPG = new Kotwa
                    {
                        PktWstawienia = p3p,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kotawsPG);
                }
            }

            ProfilZewSP profZewSP = new ProfilZewSP
            {
                XWstaw = h2,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            ZakonczeniePreta zakonczeniePG = new ZakonczeniePreta(new Point(h2 + DRamy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias
            };
            zakonczeniePG = zakonczeniePG.WybierzZakonczeniePreta();
            elemBD.AddToList(profZewSP);
            elemBD.AddToList(zakonczeniePG);

            // h2 + DRamy - SsP equals PktWstaw.X + L/2 + SMiedzySkrzydl/2, so the gap between the
            // two meeting stiles is exactly SMiedzySkrzydl.
            ProfilWewSP profWewSp = new ProfilWewSP
            {
                XWstaw = h2 + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            ZakonczeniePreta zakonczeniePG2 = new ZakonczeniePreta(new Point(h2 + DRamy - SsP + DRamyProfilSrodkowy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam
            };
            zakonczeniePG2 = zakonczeniePG2.WybierzZakonczeniePreta();
            elemBD.AddToList(profWewSp);
            elemBD.AddToList(zakonczeniePG2);

            // The negative length draws the bottom profile leftward from h2 across the open width
            // SoP.
            ProfilDolnySP profDolnySP = new ProfilDolnySP
            {
                XWstaw = h2,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profDolnySP);

            // Mirrors the left reinforcing stile: it is placed one field plus one stile width left
            // of h2.
            if (ilePol > 1)
            {
                ProfilRamyPionowy profRamyPionSp = new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = h2 - szerPola - DRamy,
                    DlugoscProfil = this.Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H- odsunYDol - DRamyDol
                };
                elemBD.AddToList(profRamyPionSp);
            }

            // xxp is the right edge of the current field on the right leaf. Everything in this
            // loop is placed leftward from it.
            double xxp = h2;

            for (int cep = 0; cep < ilePol; cep++)
            {
                #region ceownik P G przod
                // The channel at the field's right edge starts szerokoscProfilu to the left of
                // xxp, and the channel at its left edge starts at xxp - szerPola.
                CeownikWypelnieniaPionowy CWypPGPrz = RysujCeownikWypelnienia(xxp - szerokoscProfilu, PktWstaw.Y + H - DRamyDol, this.Hprofile, szerokoscProfilu, "Profil 40x40");

                ZakonczeniePreta zakonczeniePGPrzod = new ZakonczeniePreta(new Point(xxp - szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakonczeniePGPrzod = zakonczeniePGPrzod.WybierzZakonczeniePreta();
                elemBD.AddToList(CWypPGPrz);
                elemBD.AddToList(zakonczeniePGPrzod);
                #endregion
                #region ceownik P G tyl
                CeownikWypelnieniaPionowy CWypPGTyl = RysujCeownikWypelnienia(xxp - szerPola, PktWstaw.Y + H - DRamyDol, this.Hprofile, szerokoscProfilu, "Profil 40x40");

                ZakonczeniePreta zakonczeniePGTyl = new ZakonczeniePreta(new Point(xxp - szerPola + szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakonczeniePGTyl = zakonczeniePGTyl.WybierzZakonczeniePreta();
                elemBD.AddToList(CWypPGTyl);
                elemBD.AddToList(zakonczeniePGTyl);
                #endregion
                

                double szerProfilWypO = szerProfilWyp - wysokoscScietejCzesciProfila;
                y = 0;
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                        y = PktWstaw.Y + H - DRamyDol - wysokoscScietejCzesciProfila;
                    else if (i == 1)
                        y = y - odstepMiedzyProfilemPierwszymDrugim - szerProfilWypO;
                    else
                        y = y - rozstaw - szerProfilWypO;
                    KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();

                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                    {
                        // Bars start at the inner face of the right channel. A negative drawn
                        // length extends them leftward, while the real length stays positive for
                        // the parts list.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xxp - szerokoscProfilu,
                            YDolnejKrawedzi = y,
                            DlugoscKszt = -szerPola + (2 * szerokoscProfilu),
                            DlugoscRzeczywista = szerPola - (2 * szerokoscProfilu) + (2 * wsuniecieProfliWyp),
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWypO,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xxp - szerokoscProfilu,
                            YDolnejKrawedzi = y,
                            DlugoscKszt = -szerPola + (2 * szerokoscProfilu),
                            DlugoscRzeczywista = szerPola - (2 * szerokoscProfilu) + (2 * wsuniecieProfliWyp),
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWypO,
                            Kolor = Brushes.DarkGray,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego
                        };
                    }
                    else
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy
                        {
                            XWstaw = xxp - szerokoscProfilu,
                            YDolnejKrawedzi = y,
                            DlugoscKszt = -szerPola + (2 * szerokoscProfilu),
                            DlugoscRzeczywista = szerPola - (2 * szerokoscProfilu) + (2 * wsuniecieProfliWyp),
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWypO,
                            czyRomb = profilPoziomyWypelnieniaRomb,
                            dlugoscScieciaDol = profilRombDlugoscSciecia,
                            KolorSciecia = cieniowanieProfilaPoziomego
                        };
                    }
                    elemBD.AddToList(ksztaltownikWypelnienia);
                }
                // Moves left past the field and the reinforcing stile.
                xxp = (xxp - szerPola - DRamy);
            }
            #endregion

            // For channel-strip mounting, a 20-wide strip is drawn at each outer gate edge over
            // the full height.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceowMlg = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = (PktWstaw.Y + H),
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceowMlg);

                CeownikMontazowyZawias ceowMPG = new CeownikMontazowyZawias
                {
                    XWstaw = this.PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = (PktWstaw.Y + H),
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceowMPG);
            }

            // A manual gate, or a drive-ready gate with a lock, gets the cut-out closing angle at
            // handle height Hk. Any other case gets a plain angle.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
            {
                // The angle sits at the inner edge of the leaf opposite the active one. With left
                // active it starts at the right leaf's inner edge, otherwise at h + SsL on the
                // left leaf.
                KatownikDomykajacyWyciety katDomyk = new KatownikDomykajacyWyciety
                {
                    XWstaw = (this.AktywneSkrzydloBD == SkrzydloAktywne.L) ? h2 + DRamy - SsP : h + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = this.AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(katDomyk);
            }
            else
            {
                Point pWstawKD = new Point(0, 0);
                // With L = 4000, SMiedzySkrzydl = 20 and LKatownikDomyk = 30, a left active leaf
                // puts the angle at X + 1980, ending at the right leaf's inner edge. Otherwise it
                // starts at X + 1990, the left leaf's inner edge.
                if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pWstawKD = new Point((PktWstaw.X + L / 2 + SMiedzySkrzydl / 2) - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    pWstawKD = new Point((PktWstaw.X + L / 2 - SMiedzySkrzydl / 2), PktWstaw.Y + H);
                }
                ProfilRamy profDomyk = new KatownikDomykajacy
                {
                    XWstaw = pWstawKD.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = pWstawKD.Y
                };
                elemBD.AddToList(profDomyk);
            }
            ///wpasowanie klamki 
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
            {
                // The lock uses the same condition as the cut-out angle, so a lock is only placed
                // where the angle was cut for it.
                Point pWstawZamek = new Point(0, 0);
                bool czyZamekNaPrawymSkrzydle = false;
                if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock point is offset 24.54 from the centre gap edge on the active leaf's
                    // side. Its y is Hk above the bottom edge.
                    pWstawZamek = new Point((PktWstaw.X + L / 2 - SMiedzySkrzydl / 2) - 24.54, (PktWstaw.Y + H) - Hk);
                    czyZamekNaPrawymSkrzydle = true;
                }
                else
                {
                    pWstawZamek = new Point((PktWstaw.X + L / 2 + SMiedzySkrzydl / 2) + 24.54, (PktWstaw.Y + H) - Hk);
                    czyZamekNaPrawymSkrzydle = false;
                }
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = czyZamekNaPrawymSkrzydle,
                    pktWstawienia = pWstawZamek
                };
                elemBD.AddToList(zamekBramy);

                // The pull handle reuses the lock's insertion point and side flag.
                if (this.klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba
                    {
                        pktWstawienia = pWstawZamek,
                        antabaPoPrawej = this.AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    elemBD.AddToList(antaba);
                }
            }

            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The first masking profile starts at h - DZawias, which is the gate's left edge
                // PktWstaw.X.
                MaskownicaZawiasow ceow1 = new MaskownicaZawiasow
                {
                    XWstaw = (h) - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = this.H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceow1);

                // The second masking profile ends flush with the gate's right edge: h2 + DRamy +
                // DZawias - 80 = PktWstaw.X + L - 80.
                MaskownicaZawiasow ceow2 = new MaskownicaZawiasow
                {
                    XWstaw = h2 + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = this.H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceow2);
            }

            // The mailbox is added only when a type other than brak is chosen, and its size comes
            // from the SkrzynkaNaListy object.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                double y1, y2;

                // Gates up to 1600 tall get the box near the top. Taller gates get it from the
                // bottom upward past o1, 8 gaps of rozstaw and 9 bars of szerProfilWyp, then the
                // box height.
                y1 = (H <= 1600) ? (this.PktWstaw.Y + odsunYGora + DRamy) :
                    (this.PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki);
                y2 = y1;
                y1 = y2;
                double xSkrzynki = 0, xLewSK = 0, szerSkrzynkiDoWyciecia = 0;

                // The side is chosen by whether the position's text contains "SL". The left leaf
                // passes its open width starting after the outer stile, and the right leaf passes
                // h2 with SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xLewSK = (h + DRamy);
                    szerSkrzynkiDoWyciecia = SoL;
                }
                else
                {
                    xLewSK = (h2);
                    szerSkrzynkiDoWyciecia = SoP;
                }

                // The horizontal position inside the chosen opening is computed by the shared
                // helper, with this class passing RodzajWzoru.poziomy.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xLewSK, skrzynka.GetSzerokoscSkrzynki, szerSkrzynkiDoWyciecia, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, y1);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }
            #endregion
            return elemBD;
        }

        /// <summary>
        /// Builds a vertical channel whose drawn and real lengths are the same value, with YWstaw
        /// used as its bottom edge.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
        }
    }
}
