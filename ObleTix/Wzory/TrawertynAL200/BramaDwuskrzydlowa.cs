/*
 * Builds the drawing model of a two-leaf aluminium gate with horizontal fill bars. The parts are
 * hinges with optional anchors, outer and inner leaf profiles with end caps, bottom profiles,
 * vertical fill channels and horizontal bars, a closing angle, and optionally a lock, pull handle,
 * mounting channels, hinge covers and a letterbox. The constructor decodes the XML parameters,
 * derives every dimension in LiczParametry and counts the fill bars. GetElementKonstrukcji then
 * reads those shared fields to place each part. The left leaf is laid out rightwards from the
 * insertion point and the right leaf is mirrored leftwards from the far end, so both leaves use
 * the same widths with opposite signs.
 */
using System;
using System.Linq;
using System.Windows;
using ObleTix;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using PozostaleKonstrukcja = ObleTix.Konstrukcje.PozostaleKonstrukcja;
using static ObleTix.Konstrukcje.ElementKonstrukcji;

namespace ObleTix.Wzory.TrawertynAL200
{
    public class BramaDwuskrzydlowa : TrawertynAL200Main
    {
        System.Windows.Media.Brush kolorAntaby = System.Windows.Media.Brushes.Gray;
        /// <summary>
        /// Element assembled by GetElementKonstrukcji; each call replaces it with a fresh instance,
        /// so parts do not accumulate across calls.
        /// </summary>
        Konstrukcje.ElementKonstrukcji elemBD;
        /// <summary>
        /// Distance of the bottom hinge above the bottom edge; it is also the base for the extra
        /// middle hinge, which is measured from the top edge.
        /// </summary>
        int odsuniecieZawiasDolny;
        int odsuniecieZawiasGorny;
        int DPoprzeczkiPodNaped;
        /// <summary>
        /// Width of the inner profile on the edge where the leaves meet; it is subtracted together
        /// with DRamy when deriving the fill width SoL.
        /// </summary>
        int DRamyProfilSrodkowy;
        /// <summary>
        /// Keeps the masonry-post choice because LiczParametry overwrites typMontazuFurtkaBrama;
        /// later it adds 40 to the hinge space and shifts the hinge points 40 inward on both sides.
        /// </summary>
        bool slupekMurkowy = false;
        public BramaDwuskrzydlowa(object xml) 
        {
            // Order matters: decoding supplies H, L and the mount options that LiczParametry
            // reads, and LiczParametry sets rozstaw, which the bar count uses.
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            // The second tuple item is the count of non-standard bars; when it is non-zero, the
            // right leaf gets no horizontal bars.
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }
        private void LiczParametry()
        {
            // The masonry-post mount is recorded and then treated as 180° hinges, which the next
            // step turns into pin hinges; opening towards the street turns them into glued pin
            // hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            // Fixed sizes for this pattern: 40 fill channels, 200 bars spaced 20 apart, 180 outer
            // profiles, an 80 inner profile, and bars inserted 30 into the channels at each end.
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 20;
            WyznaczRodzajZawiasowBDWzoryPoziome();
            DRamy = 180;
            DRamyProfilSrodkowy = 80;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            
            if(slupekMurkowy)
            {
                // A masonry post takes another 40 at each side, so each leaf becomes 40 narrower.
                DZawias += 40; 
            }

            // Each leaf gets half the width minus half the gap and its hinge space, so the leaves
            // end up exactly SMiedzySkrzydl apart. For example, with L=4000, a gap of 20 and
            // DZawias 50: SsL = 2000 - 10 - 50 = 1940, and the fill width SoL = 1940 - 180 - 80 =
            // 1680.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy - DRamyProfilSrodkowy;
            SoP = SoL;

            // Handle height Hk follows H: up to 1210 it drops with the gate (H=1000 gives 940 -
            // 210 = 730), between 1210 and 1690 it is 1020, and from 1690 up it is 1110.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690)
                Hk = 1020;
            else
                Hk = 1110;

            // Automated gates, and drive-ready gates without a lock, get the narrow 30 closing
            // angle; every other case gets the 50 angle, with its section picked from DRamy.
            if ((NapedBramy == RodzajNapeduBramy.Naped) || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                if (DRamy == 40)
                    ProfilKatownikDomyk = "50x43x3.0";
                else ProfilKatownikDomyk = "50x53x3.0";
            }


            HkatownikDomyk = H;
            DPoprzeczkiPodNaped = 100;
            ilePol = 1;
            szerPola = SoL;

            // Gates wider than 5000 split each leaf into two fields with a reinforcing post of
            // width DRamy between them, so two fields plus the post still equal SoL: SoL=2400
            // gives 1200 - 90 = 1110 per field, and 1110 + 180 + 1110 = 2400.
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2 - DRamy / 2;
            }
        }
        (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
    		return PoliczTrawertynALU(rozstaw, TypElementu.BramaDwuskrzydlowa);
    	}
        
        /// <summary>
        /// Builds the element from the fields set in the constructor. If validation fails, it
        /// returns only the bar count and a drawing for individual design. Otherwise it adds parts
        /// in this order: left hinges and leaf, right hinges and leaf, mounting channels, closing
        /// angle, lock and handle, hinge covers, letterbox.
        /// </summary>
        public override ObleTix.Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            int ilePionowych = ilPret;
            // Stored before validation so that the bar count is present on the failure path too.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilePionowych);

            //Weryfikacja wymiarow bramy
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            double y = PktWstaw.Y;
            double wysRama = H;
            double yPret = 0;

            // The hinge space DZawias lies between the insertion point and the left outer profile.
            double xWstawRamyL = PktWstaw.X + DZawias;
            Point PW = new Point(0, 0);
            Point PWd = new Point(0, 0);
            Point PWdd = new Point(0, 0);

            // The hinge x starts at the gate's left edge and moves 40 inward for a masonry post.
            double xZT = PktWstaw.X;

            if (slupekMurkowy)
                xZT = xZT + 40;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xZT += DZawias;

            // Y grows downward (bottom edges are Y + H). The top hinge sits 180 below the top, the
            // bottom hinge 185 above the bottom, and the third point 545 below the top.
            PW = new Point(xZT, PktWstaw.Y + odsuniecieZawiasGorny);
            PWd = new Point(xZT, PktWstaw.Y + wysRama - odsuniecieZawiasDolny);
            PWdd = new Point(xZT, PktWstaw.Y + odsuniecieZawiasDolny + 360);

            PozostaleKonstrukcja.Zawias sZawias = new PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = PW,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(sZawias);

            // An anchor is added at the same point as each hinge, but only for the glued mount
            // type.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa KotwaZawias1 = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = PW,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                };
                elemBD.AddToList(KotwaZawias1);
            }

            PozostaleKonstrukcja.Zawias sZawias3 = new PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = PWd,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(sZawias3);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa KotwaZawias2 = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = PWd,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                };
                elemBD.AddToList(KotwaZawias2);
            }
            // A third hinge, with its optional anchor, is added only when the gate is both taller
            // than 1690 and wider than 5500; the right leaf uses the same test.
            if (H > 1690 && L > 5500)
            {
                PozostaleKonstrukcja.Zawias sZawias2 = new PozostaleKonstrukcja.Zawias
                {
                    pktWstawienia = PWdd,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    PrzestrzenNaZawias = DZawias,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(sZawias2);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    PozostaleKonstrukcja.Kotwa KotwaZawias3 = new PozostaleKonstrukcja.Kotwa
                    {
                        PktWstawienia = PWdd,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false,
                    };
                    elemBD.AddToList(KotwaZawias3);
                }
            }

            // Full-height outer profile on the hinge side; its end cap is centred on the profile
            // at the top edge y.
            ProfilZewSL profilRamySLewa = new ProfilZewSL
            {
                XWstaw = xWstawRamyL,
                DlugoscProfil = wysRama,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = y + wysRama
            };
            ZakonczeniePreta zakProfilRamySLewa = new ZakonczeniePreta(new Point(xWstawRamyL + DRamy / 2, y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias
            };
            // WybierzZakonczeniePreta returns the concrete end piece, so its result replaces the
            // local before both are added.
            zakProfilRamySLewa = zakProfilRamySLewa.WybierzZakonczeniePreta();
            elemBD.AddToList(profilRamySLewa);
            elemBD.AddToList(zakProfilRamySLewa);

            // The inner profile starts right after the fill width, so the left leaf spans DRamy +
            // SoL + 80, which equals SsL.
            ProfilWewSL profilRamySLewaProfilSrodkowy = new ProfilWewSL
            {
                XWstaw = xWstawRamyL + DRamy + SoL,
                DlugoscProfil = wysRama,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = y + wysRama
            };
            // The inner profile's cap uses the handle-side cap height, not the hinge-side one.
            ZakonczeniePreta zakProfilRamySLewaProfilSrodkowy = new ZakonczeniePreta(new Point(xWstawRamyL + DRamy + SoL + DRamyProfilSrodkowy / 2, y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam
            };
            zakProfilRamySLewaProfilSrodkowy = zakProfilRamySLewaProfilSrodkowy.WybierzZakonczeniePreta();
            elemBD.AddToList(profilRamySLewaProfilSrodkowy);
            elemBD.AddToList(zakProfilRamySLewaProfilSrodkowy);

            // The bottom profile covers only the fill between the two upright profiles and is
            // raised by odsunYDol.
            ProfilDolnySL profilRamySLewaDolny = new ProfilDolnySL
            {
                XWstaw = xWstawRamyL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = y + wysRama - odsunYDol
            };

            elemBD.AddToList(profilRamySLewaDolny);
            // Reinforcing post at the boundary between the two fields, Hprofile long upward from
            // the top of the bottom profile.
            if (ilePol > 1)
            {
                ProfilRamyPionowy profilRamyPionowyWzmacniajacy = new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = xWstawRamyL + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = y + wysRama - odsunYDol - DRamyDol
                };
                elemBD.AddToList(profilRamyPionowyWzmacniajacy);
            }



            // xzd is the left edge of the current field; after each field it jumps over the field
            // and the reinforcing post.
            double xzd = xWstawRamyL + DRamy;
            for (int i = 0; i < ilePol; i++)
            {
                // Each field gets a channel at both edges, and the horizontal bars run between
                // them.
                CeownikWypelnieniaPionowy profilWypelnieniaPionowy1 = RysujCeownikWypelnienia(xzd, y + wysRama - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                ZakonczeniePreta zakProfilWypelnieniaPionowy1 = new ZakonczeniePreta(new Point(xzd + szerokoscProfilu / 2, y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakProfilWypelnieniaPionowy1 = zakProfilWypelnieniaPionowy1.WybierzZakonczeniePreta();
                elemBD.AddToList(profilWypelnieniaPionowy1);
                elemBD.AddToList(zakProfilWypelnieniaPionowy1);

                CeownikWypelnieniaPionowy profilWypelnieniaPionowy2 = RysujCeownikWypelnienia(xzd + szerPola - szerokoscProfilu, y + wysRama - DRamyDol, Hprofile, szerokoscProfilu, "Ceownik 35x35 + Ceownik 25x20");
                ZakonczeniePreta zakProfilWypelnieniaPionowy2 = new ZakonczeniePreta(new Point(xzd + szerPola - szerokoscProfilu / 2, y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakProfilWypelnieniaPionowy2 = zakProfilWypelnieniaPionowy2.WybierzZakonczeniePreta();
                elemBD.AddToList(profilWypelnieniaPionowy2);
                elemBD.AddToList(zakProfilWypelnieniaPionowy2);

                yPret = 0;

                // Bars are stacked upward from the bottom profile: the first sits rozstaw above it
                // and each next one rozstaw + szerProfilWyp higher. With y=0 and H=1500 the bottom
                // edges fall at 1300, 1080, 860 and so on.
                for (int j = 0; j < ilePionowych; j++)
                {
                    if (j == 0)
                        yPret = y + wysRama - DRamyDol - rozstaw;
                    else
                        yPret = yPret - rozstaw - szerProfilWyp;

                    // DlugoscKszt is the visible span between the channels; DlugoscRzeczywista
                    // adds wsuniecieProfliWyp at each end for the inserted part. A field of 1680
                    // gives 1600 drawn and 1660 real.
                    KsztaltownikPoziomy prety;
                    
                    // When the channel colour is set and differs from the product colour, every
                    // bar is dark grey if the bar count equals IloscCeownikow. Otherwise only
                    // indices strictly between ilePionowych-2-IloscCeownikow and ilePionowych-1
                    // are dark grey: 6 bars and 2 channels colour j=3 and 4, and the topmost bar
                    // keeps the product colour.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilePionowych == IloscCeownikow)
                         prety = new KsztaltownikPoziomy
                        {
                            XWstaw = xzd + szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            Kolor = System.Windows.Media.Brushes.DarkGray
                        };
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > (ilePionowych - 2 - IloscCeownikow) && j < (ilePionowych - 1))
                        prety = new KsztaltownikPoziomy
                        {
                            XWstaw = xzd + szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            Kolor = System.Windows.Media.Brushes.DarkGray
                        };
                    else
                        prety = new KsztaltownikPoziomy
                        {
                            XWstaw = xzd + szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                            DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                            Przekroj = "104x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                        };
                    elemBD.AddToList(prety);
                }
                xzd = xzd + szerPola + DRamy;
            }

            // xpr is the left edge of the right outer profile, mirrored from the far end as X + L
            // - DZawias - DRamy.
            double xpr = PktWstaw.X + L - DZawias - DRamy;

            PW = new Point(0, 0);
            PWd = new Point(0, 0);
            PWdd = new Point(0, 0);

            // Mirror of the left hinge x: it starts at the gate's right edge and moves inward.
            xZT = PktWstaw.X + L ;

            if (slupekMurkowy)
                xZT -= 40;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xZT -= DZawias;

            PW = new Point(xZT, PktWstaw.Y + odsuniecieZawiasGorny);
            // Uses H where the left side uses wysRama; both hold the same value.
            PWd = new Point(xZT, PktWstaw.Y + H - odsuniecieZawiasDolny);
            PWdd = new Point(xZT, PktWstaw.Y + odsuniecieZawiasDolny + 360);

            Zawias sZawias4 = new Zawias
            {
                pktWstawienia = PW,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(sZawias4);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa KotwaZawias4 = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = PW,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                };
                elemBD.AddToList(KotwaZawias4);
            }

            Zawias sZawias6 = new Zawias
            {
                pktWstawienia = PWd,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(sZawias6);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa KotwaZawias6 = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = PWd,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                };
                elemBD.AddToList(KotwaZawias6);
            }

            if(H>1690 && L > 5500)
            {
                Zawias sZawias5 = new Zawias
                {
                    pktWstawienia = PWdd,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(sZawias5);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    PozostaleKonstrukcja.Kotwa KotwaZawias5 = new PozostaleKonstrukcja.Kotwa
                    {
                        PktWstawienia = PWdd,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true,
                    };
                    elemBD.AddToList(KotwaZawias5);
                }
            }

            // The right outer profile and its cap mirror the left ones, placed at xpr.
            ProfilZewSP profilRamySPrawa = new ProfilZewSP
            {
                XWstaw = xpr,
                DlugoscProfil = wysRama,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = y + wysRama
            };

            ZakonczeniePreta zakProfilRamySPrawa = new ZakonczeniePreta(new Point(xpr + DRamy / 2, y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias
            };
            zakProfilRamySPrawa = zakProfilRamySPrawa.WybierzZakonczeniePreta();
            elemBD.AddToList(profilRamySPrawa);
            elemBD.AddToList(zakProfilRamySPrawa);

           

            // X is xpr + DRamy - SsP, the left edge of the right leaf, which lies SMiedzySkrzydl
            // to the right of the left leaf's end.
            ProfilWewSP profilRamySPrawaWewn = new ProfilWewSP
            {
                XWstaw = xpr + DRamy - SsP,
                DlugoscProfil = wysRama,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = y + wysRama
            };
            ZakonczeniePreta zakProfilRamySPrawaWewn = new ZakonczeniePreta(new Point(xpr + DRamy - SsP + DRamyProfilSrodkowy / 2, y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam
            };
            zakProfilRamySPrawaWewn = zakProfilRamySPrawaWewn.WybierzZakonczeniePreta();
            elemBD.AddToList(profilRamySPrawaWewn);
            elemBD.AddToList(zakProfilRamySPrawaWewn);

            // The negative length draws the bottom profile leftward from xpr across the fill width
            // SoP.
            ProfilDolnySP profilRamySPrawaDolny = new ProfilDolnySP
            {
                XWstaw = xpr,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = y + wysRama - odsunYDol
            };
            elemBD.AddToList(profilRamySPrawaDolny);

            if (ilePol > 1)
            {
                // Mirror of the left post: its left edge lies one field plus DRamy to the left of
                // xpr.
                ProfilRamyPionowy profilRamyPionowyWzmacniajacy = new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = xpr - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = y + wysRama - odsunYDol - DRamyDol
                };
                elemBD.AddToList(profilRamyPionowyWzmacniajacy);
            }

            // xzw is the right edge of the current field and moves leftward past each field and
            // post.
            double xzw = xpr;
            for (int i = 0; i < ilePol; i++)
            {
                CeownikWypelnieniaPionowy profilWypelnieniaPionowy3 = RysujCeownikWypelnienia(xzw - szerokoscProfilu, y + wysRama - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                ZakonczeniePreta zakProfilWypelnieniaPionowy3 = new ZakonczeniePreta(new Point(xzw - szerokoscProfilu / 2, y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakProfilWypelnieniaPionowy3 = zakProfilWypelnieniaPionowy3.WybierzZakonczeniePreta();
                elemBD.AddToList(profilWypelnieniaPionowy3);
                elemBD.AddToList(zakProfilWypelnieniaPionowy3);

                CeownikWypelnieniaPionowy profilWypelnieniaPionowy4 = RysujCeownikWypelnienia(xzw - szerPola, y + wysRama - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                ZakonczeniePreta zakProfilWypelnieniaPionowy4 = new ZakonczeniePreta(new Point(xzw - szerPola + szerokoscProfilu / 2, y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };
                zakProfilWypelnieniaPionowy4 = zakProfilWypelnieniaPionowy4.WybierzZakonczeniePreta();
                elemBD.AddToList(profilWypelnieniaPionowy4);
                elemBD.AddToList(zakProfilWypelnieniaPionowy4);

                yPret = 0;

                // Right-leaf bars are added only when the count reported no non-standard bars; the
                // left leaf adds its bars without this test.
                if (ilPretNiestandardowych == 0)
                {
                    for (int j = 0; j < ilePionowych; j++)
                    {
                        if (j == 0)
                            yPret = y + wysRama - DRamyDol - rozstaw;
                        else
                            yPret = yPret - rozstaw - szerProfilWyp;

                        KsztaltownikPoziomy prety;
                        // The negative drawn length extends the bar leftward from the channel
                        // edge, while the real length stays positive and matches the left leaf.
                        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilePionowych == IloscCeownikow)
                            prety = new KsztaltownikPoziomy
                            {
                                XWstaw = xzw - szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > (ilePionowych - 2 - IloscCeownikow) && j < (ilePionowych - 1))
                            prety = new KsztaltownikPoziomy
                            {
                                XWstaw = xzw - szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        else
                            prety = new KsztaltownikPoziomy
                            {
                                XWstaw = xzw - szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                            };
                        elemBD.AddToList(prety);
                    }
                }

                xzw = xzw - szerPola - DRamy;
            }

            // The strip mount adds 20-wide, full-height mounting channels along both outer edges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikMontazowyZawias1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontazowyZawias1);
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

            // Manual gates, and drive-ready gates with a lock, get the cut closing angle carrying
            // the handle height; the lock below uses the same test, so the two always appear
            // together.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                KatownikDomykajacyWyciety domyk = new KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? (xpr + DRamy - SsP) : (xWstawRamyL + SsL),
                    YDolnejKrawedzi = y + wysRama,
                    HKlamki = Hk,
                    DlugoscProfil = wysRama,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk,
                };
                elemBD.AddToList(domyk);
            }
            else
            {
                // The plain angle sits at the gap. With the left leaf active, its right edge meets
                // the right leaf's left edge; otherwise, its left edge meets the left leaf's right
                // edge.
                Point PunktLewy = new Point(0, 0);
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    PunktLewy = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    PunktLewy = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
                }


                ProfilRamy domyk = new KatownikDomykajacy
                {
                    XWstaw = PunktLewy.X,
                    DlugoscProfil = wysRama,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = PunktLewy.Y
                };
                elemBD.AddToList(domyk);
            }


            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                
                // The lock point sits at handle height Hk above the bottom edge, offset into the
                // active leaf from its meeting edge; zamekPoPrawej is set when that leaf is the
                // left one.
                Point ptZnakCenPoz = new Point(0, 0);
                bool zamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    ptZnakCenPoz = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl /2 - 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    ptZnakCenPoz = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl /2 + 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                
                PozostaleKonstrukcja.Zamek zamekGora = new PozostaleKonstrukcja.Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = ptZnakCenPoz,
                };
                elemBD.AddToList(zamekGora);
                // The pull handle shares the lock point and is added only for that handle type.
                if (klamka == RodzajKlamki.Antaba)
                {
                    PozostaleKonstrukcja.Antaba antaba = new PozostaleKonstrukcja.Antaba
                    {
                        pktWstawienia = ptZnakCenPoz,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    elemBD.AddToList(antaba);
                }
            }


            // The hinge covers are 80-wide channels over the outer strip at each end: the left one
            // starts at PktWstaw.X and the right one ends at PktWstaw.X + L.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow ceownik80x30x2 = new MaskownicaZawiasow
                {
                    XWstaw = xWstawRamyL - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownik80x30x2);

                MaskownicaZawiasow ceownik80x30x2_2 = new MaskownicaZawiasow
                {
                    XWstaw = xpr + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownik80x30x2_2);
            }

            ///////////////////
            /// Skrzynka Pocztowa
            //////////////////
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double ySkrzynki;
                // Gates up to 1600 tall put the letterbox just below the top frame. Taller ones
                // subtract odsunYDol, DRamy, o1, eight spacings, nine bar widths and the box
                // height from the bottom edge.
                if (wysRama <= 1600)
                {
                    ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    ySkrzynki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                }

                double xSkrzynki = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;

                // The leaf is chosen by the name of PolozenieSkrzynki: any value containing "SL"
                // uses the left leaf's fill start and width, and all others use the right leaf.
                if(PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = xWstawRamyL + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else //Dla SP i inne, zawsze domyslne to SP!
                {
                    xStartSkrzydla = xpr;
                    szerokoscSkrzydla = SoP;
                }

                xSkrzynki = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrzynka.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Creates a vertical fill channel whose drawn and real lengths are both Dlugosc; YWstaw is
        /// its bottom edge, so it extends upward from there.
        /// </summary>
        CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            CeownikWypelnieniaPionowy cwp = new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
            return cwp;
        }
    }
}
