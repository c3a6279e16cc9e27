/*
 * Builds the drawing of a gate leaf with a horizontal infill pattern: a rectangular frame split by
 * a middle rail into an upper and a lower module, plus hinges, lock, keeper, optional pull handle,
 * hinge cover and mailbox. The constructor reads the XML parameters, then derives the inner width,
 * the lock height and the frame position, then sizes the lower module. GetElementKonstrukcji later
 * reads all of these fields to place each part. The kierunekOtwierania value decides the sides:
 * P_PO and L_UL put the hinges on the left and the lock on the right, while L_PO and P_UL do the
 * reverse.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using System.Windows;
using System.Xml.Linq;
using Pozostale = ObleTix.Konstrukcje.Pozostale;
using Math = System.Math;

namespace ObleTix.Wzory.MOF1F
{
    internal class Furtka : MOF1FMain
    {
        /// <summary>
        /// Recreated on each GetElementKonstrukcji call, so a second call does not add to the
        /// earlier result.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Handle size chosen from H in LiczParametry; it is used only when klamka is Antaba.
        /// </summary>
        private RodzajAntaba antaba;
        /// <summary>
        /// Distance of the top hinge from the top edge and of the bottom hinge from the bottom
        /// edge; it is set to 185 in LiczParametry.
        /// </summary>
        private int odsuniecieZawias;
        /// <summary>
        /// Lower infill module, built and sized in PoliczProfileWypelnienia and added unchanged to
        /// the drawing in GetElementKonstrukcji.
        /// </summary>
        private Modul_F ModulDolny;
        /// <summary>
        /// X of the left stile's outer edge: PktWstaw.X shifted past whatever hinge or stop space
        /// lies left of the frame.
        /// </summary>
        private double xRamy;

        public Furtka(object xml)
        {
            // Order matters: the XML supplies L, H and the options, LiczParametry needs them to
            // get So and xRamy, and PoliczProfileWypelnienia needs those to place the lower
            // module.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }
        private void LiczParametry()
        {
            // Clearance of 5 at the top and bottom edges; every vertical position below is offset
            // by these.
            odsunYDol = 5;
            odsunYGora = 5;

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            DRamy = 40;
            DRamyDol = DRamy;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // So is the inner width between the two stiles. Example: L=1000, DRamy=40, DZawias=50
            // and DZamek=30 give So = 920 − 80 = 840.
            So = (L - 2 * DRamy) - (DZawias + DZamek);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The channel strips take width from the infill, so the example above drops to
                // 820.
                So -= (2 * 10);
            }

            odsuniecieZawias = 185;
            // Hk is the lock height above the bottom edge, because the lock Y is PktWstaw.Y + H −
            // Hk. Up to 1210 it falls one for one with H, so H=1010 gives 740. Between 1210 and
            // 1690 it is 1020, and from 1690 up it is 1110.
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

            // Handle size by height: up to 1210 gives a600 and up to 1330 gives a680. Any taller
            // leaf gets a800, since the last test holds for every H that reaches it.
            if (H <= 1210)
                antaba = RodzajAntaba.a600;
            else if (H <= 1330)
                antaba = RodzajAntaba.a680;
            else if (H > 1300)
                antaba = RodzajAntaba.a800;

            // Other direction values leave the frame at the insertion point.
            xRamy = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // Hinges on the left, so the frame starts after the hinge space.
                xRamy = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Lock side on the left, so the frame starts after the stop space, and also after
                // the left channel strip when strips are used.
                xRamy = PktWstaw.X + DZamek;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xRamy += (2 * 10);
                }
            }
        }
        private void PoliczProfileWypelnienia()
        {
            // Tries bottom rail heights 40, 60 and 80 and keeps the first for which the lower
            // module gets at least one horizontal bar. Each step makes the module 20 shorter.
            for (double i = DRamyDol; i <= 80; i += 20)
            {
                // Height left for the lower module is H minus both clearances, the top rail, the
                // 510 zone, the middle rail and the tried bottom rail. Example: H=1400 and i=40
                // give 1400 − 5 − 40 − 510 − 40 − 5 − 40 = 760.
                double hModul = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - i;
                // Anchored by its bottom edge right above the bottom rail and inset one stile
                // width from xRamy.
                ModulDolny = new Modul_F(new Point(xRamy + DRamy, PktWstaw.Y + H - odsunYDol - i), So, hModul, TypElementu.Furtka, KolorCeownikow, KolorWyrobu, false, 0, 0);
                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();
                // If no try yields bars, DRamyDol keeps its starting value and ilPret ends at 0,
                // so GetElementKonstrukcji returns the fallback drawing instead of the gate.
                if (ilPret != 0)
                {
                    DRamyDol = (int)i;
                    break;
                }
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            // The bar count is stored before validation, so it is present on the result even when
            // the fallback drawing is returned.
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            // On a failed check the element carries the error set by SprawdzPoprawnosc and the
            // drawing from RysujDoIndywidualnegoOpracowania, and no gate parts.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());

                return elemFurtka;
            }

            // Both stiles run the full height H with their bottom edge at PktWstaw.Y + H; Y grows
            // downward here, since each bottom edge lies at a larger Y than the top.
            ProfilLewy p2 = new ProfilLewy
            {
                XWstaw = xRamy,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(p2);
            // End cap on top of the left stile, centred on its width.
            Pozostale.ZakonczenieKsztaltownikowNOFPoziome n2 = new Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + (DRamy / 2), PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(n2);

            // The right stile starts right after the inner width So.
            ProfilPrawy p3 = new ProfilPrawy
            {
                XWstaw = xRamy + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(p3);
            Pozostale.ZakonczenieKsztaltownikowNOFPoziome n3 = new Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy + So + (DRamy / 2), PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(n3);

            // The top rail spans only So between the stiles. With its bottom edge at 5 + 40 below
            // the top, it fills the band from 5 to 45.
            ProfilGorny p4 = new ProfilGorny
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemFurtka.AddToList(p4);

            // The bottom rail width is the DRamyDol found in PoliczProfileWypelnienia, so its top
            // edge meets the lower module's bottom edge exactly.
            ProfilDolny p5 = new ProfilDolny
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemFurtka.AddToList(p5);

            // Upper module, placed at the vertical offset odlegloscPoYDoWstawieniaModulu.
            elemFurtka.AddToList(RysujModul_1(new Point(xRamy + DRamy, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), So, TypElementu.Furtka));

            // The middle rail's bottom edge lies 510 plus one rail width below the top rail,
            // leaving a 510 zone between the rails. That edge is also the lower module's top edge,
            // e.g. Y + 5 + 40 + 510 + 40 = Y + 595.
            ProfilRamyPoziomy p6 = new ProfilRamyPoziomy
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
            };
            elemFurtka.AddToList(p6);

            elemFurtka.AddToList(ModulDolny);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                //listwa lewa
                CeownikMontazowyZawias cel = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cel);
                //listwa prawa
                CeownikMontazowyZawias cep = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cep);
            }
            #region Zawias
            Point zawP = new Point(0, 0);
            Point zawD = new Point(0, 0);
            bool zawiasyPrawe = false;
            // For left hinges, x moves inward by the strip width with channel strips, or by the
            // whole hinge space with 180 hinges. Other mounting types keep the outer edge.
            double x = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    x += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    x += DZawias;
                }
                // The hinges sit 185 from the top and bottom edges, so H=1400 gives Y + 185 and Y
                // + 1215.
                zawP = new Point(x, PktWstaw.Y + odsuniecieZawias);
                zawD = new Point(x, PktWstaw.Y + H - odsuniecieZawias);

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Right hinges mirror the left case, measured inward from PktWstaw.X + L.
                x = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    x -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    x -= DZawias;
                }
                zawiasyPrawe = true;
                zawP = new Point(x, PktWstaw.Y + odsuniecieZawias);
                zawD = new Point(x, PktWstaw.Y + H - odsuniecieZawias);
            }
            Zawias zg = new Zawias
            {
                pktWstawienia = zawP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zg);
            Zawias zd = new Zawias
            {
                pktWstawienia = zawD,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zd);

            // Glued hinges also get an anchor at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                //kołki wklejane do ościeżnicy
                Kotwa kotlewa = new Kotwa
                {
                    PktWstawienia = zawP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotlewa);
                Kotwa kotprawa = new Kotwa
                {
                    PktWstawienia = zawD,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotprawa);
            }
            #endregion


            #region Zamek i chwytak

            Point zP = new Point(0, 0);
            Point chP = new Point(0, 0);
            bool pozZamkaLeweLubPrawe = false;
            // The keeper is set this far beyond the stile edge, on the far side of the stop space.
            double zderzak = GetPrzestrzenNaZderzakFurtka();

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // zamek po prawej strony
                pozZamkaLeweLubPrawe = true;

                // The lock is 23 in from the right stile's outer edge (xRamy + 2·DRamy + So), at
                // height Hk above the bottom. The keeper sits at the same Y across the stop space.
                zP = new Point(xRamy + DRamy + DRamy + So - 23, PktWstaw.Y + H - Hk);
                chP = new Point(xRamy + DRamy + DRamy + So + zderzak, zP.Y);

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Mirror case: the lock is 23 in from the left stile's outer edge, with the keeper
                // zderzak to its left.
                zP = new Point(xRamy + 23, PktWstaw.Y + H - Hk);
                chP = new Point(xRamy - zderzak, zP.Y);

            }

            Zamek z = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = pozZamkaLeweLubPrawe,
                pktWstawienia = zP
            };
            elemFurtka.AddToList((ElementKonstrukcji)z);

            // The pull handle reuses zP, moved to 20 in from the same stile edge. The lock has
            // already been added with the earlier point.
            if (klamka == RodzajKlamki.Antaba)
            {
                //antaba
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    zP = new Point(xRamy + DRamy + DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    zP = new Point(xRamy + 20, PktWstaw.Y + H - Hk);
                }
                Antaba a = new Antaba
                {
                    pktWstawienia = zP,
                    antabaPoPrawej = pozZamkaLeweLubPrawe,
                    antaba = antaba
                };
                elemFurtka.AddToList((ElementKonstrukcji)a);
            }

            //chwytak
            ChwytakFurtki ch = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = pozZamkaLeweLubPrawe,
                pktWstawienia = chP
            };
            elemFurtka.AddToList((ElementKonstrukcji)ch);
            #endregion

            //maskownica zawiasow
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                // P_PO puts the 70-wide cover over the hinge space starting at PktWstaw.X. Every
                // other direction puts its right edge DZawias past the right stile's outer edge.
                MaskownicaZawiasow mas = new MaskownicaZawiasow
                {
                    XWstaw = (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO) ? xRamy - DZawias : xRamy + (2 * DRamy) + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(mas);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Pozostale.SkrzynkaNaListy skrzynka = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the mailbox sits just below the top rail. For 1500 < H ≤ 1700 it
                // moves down so a box of its height ends at the top of the middle rail; a box 300
                // tall gives Y + 595 − 300 − 40 = Y + 255. Above 1700 it starts at the middle
                // rail's bottom edge, inside the lower module.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, p6.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - p6.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, p6.YDolnejKrawedzi);
                }
                // X is derived from the inner left edge, the box width and So for a horizontal
                // pattern.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(xRamy + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
