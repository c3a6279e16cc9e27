/*
 * Builds the drawing model of a two-leaf gate with vertical infill bars and decorative bar groups,
 * from parameters decoded out of an XML object. The constructor must run its steps in order. Leaf
 * widths and the group count are computed first, so the bar layout can use them. The bar count
 * from that layout then decides how bars split between plain bars and groups of four.
 * GetElementKonstrukcji reads the resulting inherited fields and emits the mirrored leaves into a
 * fresh ElementKonstrukcji: posts, crossbars, hinges, the closing angle, infill bars, then
 * optional lock, hinge masks and letterbox. All coordinates put PktWstaw.Y at the top edge and
 * PktWstaw.Y + H at the bottom edge.
 */
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.Szmaragd
{
    /// <summary>
    /// Gate model whose working values are inherited fields of SzmaragdMain; no fields besides
    /// elemBD are declared here.
    /// </summary>
    class BramaDwuskrzydlowa : SzmaragdMain
    {
        /// <summary>
        /// Replaced on each GetElementKonstrukcji call, so it holds only the most recently built
        /// element.
        /// </summary>
        Konstrukcje.ElementKonstrukcji elemBD;
        /// <summary>
        /// The order matters: PoliczPrety reads SoL, szerProfilWyp and ileOzdobnych set by
        /// LiczParametry, and PoliczElementOzdobny reads the ilPret produced by PoliczPrety.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczElementOzdobny();
        }

        /// <summary>
        /// Lays out bars across one leaf's clear width SoL only; the right leaf reuses the same
        /// offsets mirrored, so both leaves get identical bar counts and spacing.
        /// </summary>
        void PoliczPrety()
        {
            // For LAKQ and LAKY locks the clearance from the lock side is 100 or 90 plus half a
            // bar width; any other lock passes 0.
            RozmieszczeniePretow rp = new RozmieszczeniePretow()
            {
                So = SoL,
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
                odlegloscDoOsiPretaOdKlamki = (RodzajZamka.LAKQ == zamek ? 100 + szerProfilWyp / 2 : (RodzajZamka.LAKY == zamek ? 90 + szerProfilWyp / 2 : 0)),
                typElementu = RozmieszczeniePretow.TypElementu.bramaDS
            };
            // Policz must run before the result fields below are read; they hold nothing
            // meaningful until it does.
            rp.Policz();

            // ilPret counts bars for one leaf, including the four bars in each decorative group,
            // because the drawing loop and PoliczElementOzdobny both index into this count.
            ilPret = rp.iloscPretow;
            // Overwrites the provisional 112.2 set in LiczParametry with the spacing actually
            // chosen by the layout.
            rozstaw = rp.rozstaw;
            // o1 is the offset from the outer post's inner edge to the first bar, used for every
            // bar position in GetElementKonstrukcji.
            o1 = rp.odlegloscDoOsiPierszegoPreta;
            o1bis = rp.odlegloscDoOsiOstatniegoPreta;
        }

        /// <summary>
        /// Sets every dimension GetElementKonstrukcji needs: profile sizes, leaf widths, post
        /// heights, crossbar offsets, lock height and closing angle size.
        /// </summary>
        void LiczParametry()
        {
            // Bar width 15 is also the width handed to RozmieszczeniePretow; both must match the
            // "15x15" section string.
            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";
            rozstaw = 112.2;

            WyznaczRodzajZawiasowBDWzoryPionowe();

            //wyznaczanie profilu rama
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

            // The gap between leaves and the hinge space are both needed before leaf widths can be
            // split out of L.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Each leaf gets half of L minus half the gap and one hinge space. For example, L
            // 4000, gap 40 and hinge space 50 give SsL 1930; with DRamy 40, SoL is 1850.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // H1 is the height of the hinge-side posts; with an arc they are shortened by wysLuku
            // while the inner posts keep full height H.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            // wysPG is measured down from the top to the top crossbar, wysPD up from the bottom to
            // the bottom crossbar's top edge, and wysPG2 is the further drop from the top crossbar
            // to the optional second one.
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = 235;

            // Low gates lower the lock by the amount H1 falls short of 1290.
            if (H1 < 1290)
            {
                // For example, H1 1200 falls short by 90, giving Hk 940; Hk is later measured up
                // from the bottom edge.
                Hk = 1030 - (1290 - H1);
            }
            else
            {
                Hk = 1030;
            }

            // A narrow 30 angle is used for a driven gate, or for a drive-ready gate with no lock;
            // every other case gets the 60x41 angle.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }

            // The closing angle always spans the full height H, even when the hinge posts are
            // shortened by an arc.
            HkatownikDomyk = H;

            LiczPolozenieElementuOzdobnego();
            //przyblizone szukanie ilosci elementow ozdobnych
            if (L >= 3750)
            {
                // Two decorative groups per leaf from L 3750 upwards; the value feeds both the bar
                // layout and the split in PoliczElementOzdobny.
                ileOzdobnych = 2;
            }
            else
            {
                ileOzdobnych = 1;
            }
        }

        /// <summary>
        /// Splits one leaf's ilPret bars into leading plain bars, decorative groups of four, and,
        /// with two groups, the plain bars between them; the remaining bars after the last group
        /// are implied by ilPret.
        /// </summary>
        void PoliczElementOzdobny()
        {
            if (ileOzdobnych == 1)
            {
                // With one group, the remaining bars are halved and rounded up. For example,
                // ilPret 11 leaves 7; 7/2 is 3, and since 6 differs from 7 the result becomes 4,
                // so the group starts at index 4.
                ilePretowZewnetrznych = (ilPret - 4) / 2;

                if (ilePretowZewnetrznych * 2 != ilPret - 4)
                {
                    ilePretowZewnetrznych++;
                }
                ilePretowPomiedzy = 0;
            }
            else
            {
                // With two groups, the remaining bars are split three ways. For example, ilPret 17
                // leaves 9, remainder 0, so 3 bars outside and 3 between; ilPret 19 leaves 11,
                // remainder 2, so 4 outside and 3 between.
                ilePretowPomiedzy = (ilPret - 8) / 3;

                int reszta = (ilPret - 8) % 3;

                if (reszta == 0)
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy;
                }
                else if (reszta == 1)
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy;
                    ilePretowPomiedzy++;
                }
                else if (reszta == 2)
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy + 1;
                }

                // This is reached whenever the remainder was 1, because the increment above always
                // makes the between count exceed the outer one. For example, ilPret 18 goes from 3
                // outer and 4 between to 4 outer and 2 between, leaving 4 trailing bars.
                if (ilePretowPomiedzy > ilePretowZewnetrznych)
                {
                    ilePretowZewnetrznych++;
                    ilePretowPomiedzy = ilePretowPomiedzy - 2;
                }
            }
        }

        /// <summary>
        /// Emits elements in drawing order. Left leaf parts use kx and grow rightwards; right leaf
        /// parts use pkx and the same offsets subtracted, giving a mirror image about the gate
        /// centre.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            // A new element on every call, so repeated calls do not accumulate primitives.
            elemBD = new Konstrukcje.ElementKonstrukcji();
            // The recorded position wysPD + 100 + DRamy above the bottom matches the top edge of
            // the drive crossbar added below at H - wysPD - 100 - DRamy.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
                    DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);

            // SprawdzPoprawnosc takes elemBD by ref and may modify it; on failure only the
            // placeholder drawing for individual design is returned, and no frame or bars are
            // drawn.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                //Rysowanie indywidualne bramy dwuskrzydlowej
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }


            // blok lewego skrzydla
            // rama
            double kx = PktWstaw.X + DZawias;

            // profil zewnetrzny skrzydla stalowa lewa
            ProfilRamy prz = new ProfilZewSL()
            {
                XWstaw = kx,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(prz);
            
            // zakonczenie profilu zewnetrznego skrzydla stalowa lewa
            ZakonczenieKsztaltownikowNOFPionowe zk1 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(kx + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            // The cap sits centred on the top of the shortened outer post, at PktWstaw.Y + H - H1.
            elemBD.AddToList(zk1);
            
            // profil wewnetrzny skrzydla stalowa lewa
            ProfilRamy pri = new ProfilWewSL()
            {
                XWstaw = kx + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The inner post starts after the outer post and the clear width, and runs the full
            // height H, so its cap below is at PktWstaw.Y.
            elemBD.AddToList(pri);
            
            // zakonczenie profilu wewnetrznego skrzydla stalowa lewa
            ZakonczenieKsztaltownikowNOFPionowe zk2 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(kx + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zk2);

            // poprzeczka na drodze ruchu skrzydla
            List<Poprzeczka> kolizyjneporzeczkilewa = new List<Poprzeczka>();
            // Every crossbar of the left leaf is also collected in this list, which is handed to
            // the leaf's bars as PoprzeczkiKolizyjne.
            Poprzeczka popl = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = kx + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(popl);
            kolizyjneporzeczkilewa.Add(popl);
            
            // poprzeczek dolna domykajace stalowa lewa
            Poprzeczka popld = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = kx + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
            };
            // Placed wysPD above the bottom edge; since wysPD already includes DRamy, the
            // clearance below this crossbar is 100.
            elemBD.AddToList(popld);
            kolizyjneporzeczkilewa.Add(popld);
            
            // poprzeczka na drodze ruchu skrzydla
            if (H > 1700)
            {
                // The second upper crossbar on tall gates lies wysPG2 below the top crossbar,
                // shifted down by wysLuku under an arc just like the top one.
                Poprzeczka pop = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = kx + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(pop);
                kolizyjneporzeczkilewa.Add(pop);
            }
            // poprzeczka na drodze ruchu skrzydla
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // With DRamy 40, wysPD is 140, so this crossbar's top edge is 280 above the bottom
                // edge.
                Poprzeczka pop = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = kx + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(pop);
                kolizyjneporzeczkilewa.Add(pop);
            }

            // These placeholders are always overwritten below before use.
            Point zl1 = new Point(0, 0);
            Point zd2 = new Point(0, 0);
            Point zd1 = new Point(0, 0);

            // The hinge x moves in by 20 for the channel strips drawn later, or by the full hinge
            // space for 180-degree hinges; other mounting types hinge at the insertion point.
            double zx = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                zx += 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                zx += DZawias;
            // Each hinge point lies on its crossbar's centre line, DRamy / 2 below the crossbar's
            // top edge.
            zl1 = new Point(zx, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            zd1 = new Point(zx, PktWstaw.Y + H - wysPD + DRamy / 2);
            zd2 = new Point(zx, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            // zawias poprzeczki górnej
            Zawias zawg1 = new Zawias()
            {
                pktWstawienia = zl1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,

            };
            // Glued-in hinges also get an anchor at the same point.
            elemBD.AddToList(zawg1);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa zawg1Kotwa = new Kotwa()
                {
                    PktWstawienia = zl1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(zawg1Kotwa);
            }
            // zawias poprzeczki dolnej
            Zawias zawd1 = new Zawias()
            {
                pktWstawienia = zd1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zawd1);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa zawd1Kotwa = new Kotwa()
                {
                    PktWstawienia = zd1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false

                };
                elemBD.AddToList(zawd1Kotwa);
            }

            //  zawias druga poprzeczka
            if (H > 1700 && L > 5500)
            {
                Zawias zawd2 = new Zawias()
                {
                    pktWstawienia = zd2,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawd2);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa zawd2Kotwa = new Kotwa()
                    {
                        PktWstawienia = zd2,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false

                    };
                    elemBD.AddToList(zawd2Kotwa);
                }
            }

            //blok prawego skrzydla


            double pkx = PktWstaw.X + L - DZawias - DRamy;
            // profil zewnetrzny skrzydla stalowa prawa
            ProfilRamy pz = new ProfilZewSP()
            {
                XWstaw = pkx,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // pkx is the left edge of the right leaf's outer post, so that post ends one hinge
            // space before X + L, mirroring kx.
            elemBD.AddToList(pz);

            // zakonczenie profilu zewnetrznego skrzydla stalowa prawa
            ZakonczenieKsztaltownikowNOFPionowe zk3 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(pkx + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zk3);


            // pkx + DRamy - SsP is the right leaf's inner edge, which for the example numbers
            // equals X + L/2 + gap/2.
            ProfilRamy pw = new ProfilWewSP()
            {
                XWstaw = pkx + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(pw);

            // zakonczenie profilu wewnetrznego skrzydla stalowa prawa
            ZakonczenieKsztaltownikowNOFPionowe zk4 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(pkx + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zk4);

            // poprzeczka na drodze ruchu skrzydla
            List<Poprzeczka> kolizyjneporzeczkiprawa = new List<Poprzeczka>();
            // pkx - SoP is the right edge of the right inner post, so the crossbars fill exactly
            // the clear width between the posts.
            Poprzeczka popp = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = pkx - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(popp);
            kolizyjneporzeczkiprawa.Add(popp);

            //poprzeczek dolna domykajace stalowa prawa
            Poprzeczka poppd = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = pkx - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poppd);
            kolizyjneporzeczkiprawa.Add(poppd);
            if (H > 1700)
            {
                Poprzeczka pop = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = pkx - SoP,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji

                };
                elemBD.AddToList(pop);
                kolizyjneporzeczkiprawa.Add(pop);
            }

            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka pop = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = pkx - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(pop);
                kolizyjneporzeczkiprawa.Add(pop);
            }

            Point zpl1 = new Point(0, 0);
            Point zpd2 = new Point(0, 0);
            Point zpd1 = new Point(0, 0);

            // Hinge x mirrored from the far end with the same offsets as the left side.
            double zpx = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                zpx -= 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                zpx -= DZawias;

            zpl1 = new Point(zpx, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            zpd1 = new Point(zpx, PktWstaw.Y + H - wysPD + DRamy / 2);
            zpd2 = new Point(zpx, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);
            // zawias poprzeczki górnej
            Zawias zawgp1 = new Zawias()
            {
                pktWstawienia = zpl1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawgp1);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa zawgp1Kotwa = new Kotwa()
                {
                    PktWstawienia = zpl1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true

                };
                elemBD.AddToList(zawgp1Kotwa);
            }

            // zawias poprzeczki dolnej
            Zawias zawdp1 = new Zawias()
            {
                pktWstawienia = zpd1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zawdp1);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa zawdp1Kotwa = new Kotwa()
                {
                    PktWstawienia = zpd1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true

                };
                elemBD.AddToList(zawdp1Kotwa);
            }

            //  zawias druga poprzeczka
            if (H > 1700 && L > 5500)
            {
                Zawias zawdp2 = new Zawias()
                {
                    pktWstawienia = zpd2,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawdp2);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa zawdpp2Kotwa = new Kotwa()
                    {
                        PktWstawienia = zpd2,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true

                    };
                    elemBD.AddToList(zawdpp2Kotwa);
                }
            }


            // ceownik montażowy na zawiasy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The 20-wide channels at both ends account for the 20 offsets applied to the
                // hinge points.
                CeownikMontazowyZawias ces1 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ces1);
                CeownikMontazowyZawias ces2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ces2);


            }


            //katownik maskujacy tylko dla skrzydla pierwszego.
            Point pktKatownik = new Point(0, 0);
            // With the left leaf active, the angle's right edge meets the right leaf's inner edge
            // and it extends left over the gap; otherwise its left edge meets the left leaf's
            // inner edge.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktKatownik = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                pktKatownik = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            }
            ProfilRamy katDom = new KatownikDomykajacy()
            {
                XWstaw = pktKatownik.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktKatownik.Y
            };
            elemBD.AddToList(katDom);



            // blok wypelnien
            double pL = L - DZawias * 2 - (DRamy * 2);
            


            

            // pL is the span between the two outer posts. A 150-high arc over that span gives each
            // bar a height that depends on its horizontal position; without an arc every bar is H.
            LukWzoru lwl;

            if (CzyLuk)
            {
                lwl = new LukWzoru(150, pL, H);
            }
            else
            {
                lwl = new LukWzoru(0, pL, H);
            }

            // Counts emitted decorative groups; its parity alternates mirroring between groups and
            // between the two leaves.
            int ilp = 0;
            // Running offset of the current bar from the first bar axis o1; it grows by rozstaw
            // per plain bar and by a whole group per decorative group.
            double xOdPierwszegoPreta = 0;
            // i walks bar indices of one leaf; each pass draws the left bar and its right mirror
            // together, and a group consumes four indices.
            for (int i = 0; i < ilPret; i++)
            {
                double lp = H;
                double xwew = 0;
                
                // Position relative to the middle of pL; because both leaves are mirrored, one
                // computed length serves the left bar and its right counterpart.
                xwew = (pL / 2) - o1 - xOdPierwszegoPreta - szerProfilWyp / 2;

                //obliczenie dłogosci na pozycji
                lp = lwl.LiczDlugoscProfiluWPozycji(xwew);
                
                ZakonczeniePreta zakonczeniePreta;
                KsztaltownikPionowy przrew;
                ZakonczeniePreta zakonczeniePreta2;
                KsztaltownikPionowy przrew2;

                // Groups start right after the leading plain bars and, with two groups, after the
                // between bars too. For example, ilPret 18 puts groups at indices 4 and 10.
                if (i == ilePretowZewnetrznych || (ileOzdobnych == 2 && i == ilePretowZewnetrznych + 4 + ilePretowPomiedzy))
                {
                    List<Tuple<double, double>> prety1 = new List<Tuple<double, double>>();
                    List<Tuple<double, double>> prety2 = new List<Tuple<double, double>>();
                    // Group bars sit 112.2 apart, each getting its own arc-dependent length and
                    // end piece; the tuples keep each bar's shortened length and x for the group
                    // element.
                    for (int y = 0; y < 4; y++)
                    {
                        double xwewOp = (pL / 2) - o1 - xOdPierwszegoPreta - (y * 112.2) - szerProfilWyp / 2;
                        double lpOp = lwl.LiczDlugoscProfiluWPozycji(xwewOp);
                        ZakonczeniePreta zakonczeniePretaOp = new ZakonczeniePreta(new Point(kx + DRamy + o1 + xOdPierwszegoPreta + y * 112.2, PktWstaw.Y + H - lpOp)) { grot = ZakonczeniePretow };
                        zakonczeniePretaOp = zakonczeniePretaOp.WybierzZakonczeniePreta();
                        elemBD.AddToList(zakonczeniePretaOp);
                        prety1.Add(new Tuple<double, double>((lpOp - zakonczeniePretaOp.SkrocPretODlugosc()), kx + DRamy + o1 + xOdPierwszegoPreta + y * 112.2));

                        ZakonczeniePreta zakonczeniePretaOp2 = new ZakonczeniePreta(new Point(pkx - (o1 + xOdPierwszegoPreta + y * 112.2), PktWstaw.Y + H - lpOp)) { grot = ZakonczeniePretow };
                        zakonczeniePretaOp2 = zakonczeniePretaOp2.WybierzZakonczeniePreta();
                        elemBD.AddToList(zakonczeniePretaOp2);
                        prety2.Add(new Tuple<double, double>((lpOp - zakonczeniePretaOp2.SkrocPretODlugosc()), pkx - (o1 + xOdPierwszegoPreta + y * 112.2)));
                    }
                    ilp++;
                    // 168.3 is 1.5 × 112.2, the middle of the four-bar group; the group's height
                    // is the longest of its four bar lengths.
                    SzmaragdPretyElOzd szmPrEl1 = new SzmaragdPretyElOzd()
                    {
                        PoprzeczkiKolizyjne = kolizyjneporzeczkilewa,
                        XWstaw = kx + DRamy + o1 + xOdPierwszegoPreta + 168.3,
                        DlugoscKszt = prety1.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = prety1,
                        LustrzaneOdbicie = ilp % 2 != 0,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBD.AddToList(szmPrEl1);


                    SzmaragdPretyElOzd szmPrEl2 = new SzmaragdPretyElOzd()
                    {
                        PoprzeczkiKolizyjne = kolizyjneporzeczkilewa,
                        XWstaw = pkx - (o1 + xOdPierwszegoPreta + 168.3),
                        DlugoscKszt = prety2.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = prety2,
                        LustrzaneOdbicie = ilp % 2 == 0,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBD.AddToList(szmPrEl2);
                    // Together with the loop increment this skips the four indices the group used.
                    i += 3;
                    // 336.6 is three gaps of 112.2 inside the group, and rozstaw then adds the gap
                    // to the next ordinary bar. For example, with rozstaw 112.2, xOdPierwszegoPreta grows
                    // by 448.8 per group.
                    xOdPierwszegoPreta += 336.6;
                    xOdPierwszegoPreta += rozstaw;
                }
                else
                {
                    // stalowy lewy
                    zakonczeniePreta = new ZakonczeniePreta(new Point(kx + DRamy + o1 + xOdPierwszegoPreta, PktWstaw.Y + H - lp)) { grot = ZakonczeniePretow };
                    zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                    // The bar is shortened by whatever length the chosen end piece occupies, so
                    // bar plus end piece keeps the arc height lp.
                    przrew = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = lp - zakonczeniePreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = kolizyjneporzeczkilewa,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = kx + DRamy + o1 + xOdPierwszegoPreta,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia,

                    };
                    elemBD.AddToList(przrew);
                    elemBD.AddToList(zakonczeniePreta);

                    // stalowy prawy
                    zakonczeniePreta2 = new ZakonczeniePreta(new Point(pkx - (o1 + xOdPierwszegoPreta), PktWstaw.Y + H - lp)) { grot = ZakonczeniePretow };
                    zakonczeniePreta2 = zakonczeniePreta2.WybierzZakonczeniePreta();
                    przrew2 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = lp - zakonczeniePreta2.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = kolizyjneporzeczkiprawa,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = pkx - (o1 + xOdPierwszegoPreta),
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia
                    };
                    elemBD.AddToList(przrew2);
                    elemBD.AddToList(zakonczeniePreta2);

                    // Plain bars advance by one spacing.
                    xOdPierwszegoPreta += rozstaw;
                }
            }

            // Zamek

            if (RysujZamekBramaDwuskrzydlowa())
            {
                // The lock goes on the active leaf's inner post: the left leaf's post ends at the
                // gap's left edge and the right leaf's starts after the gap. Hk is measured up
                // from the bottom edge.
                Point pktzam = new Point(0, 0);
                bool zampra = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktzam = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy, PktWstaw.Y + H - Hk);
                    zampra = true;
                }
                else
                {
                    pktzam = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                    zampra = false;
                }

                Zamek zamek1 = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zampra,
                    pktWstawienia = pktzam
                };
                elemBD.AddToList(zamek1);

            }

            // katownik maskujacy zawiasy 
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // Each 80-wide mask sits flush with the gate's outer edge: the left at PktWstaw.X,
                // the right ending at PktWstaw.X + L.
                MaskownicaZawiasow cez1 = new MaskownicaZawiasow()
                {
                    XWstaw = kx - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cez1);

                MaskownicaZawiasow cepz1 = new MaskownicaZawiasow()
                {
                    XWstaw = pkx + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cepz1);


            }

            // skrzynka na listy

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skp = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The letterbox hangs below the top crossbar.
                double ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;
                // The leaf is chosen from the enum value's name; any value without "SL" places the
                // box on the right leaf.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = kx + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else
                {
                    xStartSkrzydla = pkx;
                    szerokoscSkrzydla = SoP;
                }

                xSkrzynki = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skp.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.pionowy, 0);

                // The box's top is DRamy below the top crossbar's top edge, that is, on its
                // underside.
                skp.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skp.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skp);

            }
            // Returns the same instance kept in elemBD.
            return elemBD;
        }
    }
}
