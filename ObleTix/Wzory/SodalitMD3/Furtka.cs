/*
 * Builds the drawing of a single-leaf gate from XML parameters. The constructor runs three steps
 * in a fixed order: it decodes the XML, derives the profile sizes, the clear width So and the
 * handle height Hk, and then works out the bar count and the centring offset o1, which needs So.
 * GetElementKonstrukcji first validates through the base class. It then places hinges, two side
 * posts, a bottom rail and a middle rail, optional wall channels and anchors, bars with top caps,
 * the lock parts and an optional mailbox into one ElementKonstrukcji. The opening direction
 * decides which side gets the hinge gap DZawias and which side gets the lock gap DZamek. PktWstaw
 * is the top-left corner, Y grows downward, and the bottom edge lies at PktWstaw.Y + H.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias;

namespace ObleTix.Wzory.SodalitMD3
{
    class Furtka : SodalitMD3Main
    {
        /// <summary>
        /// Rebuilt from scratch on every GetElementKonstrukcji call, so earlier results are not
        /// reused.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        /// <summary>
        /// LiczParametry overwrites the slupekMurkowy mounting type, so this flag is the only
        /// record that 40 mm wall channels and the extra 40 mm gaps apply.
        /// </summary>
        private bool slupekMurkowy;
        private RodzajAntaba antaba;

        /// <summary>
        /// PoliczPrety must run after LiczParametry, because o1 is derived from So.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        private void PoliczPrety()
        {
            rozstaw = 100;
            // The bar count rises by one for each 100 of width: L = 1150 gives 9 bars. Below 900
            // no count is assigned here, and SprawdzPoprawnosc rejects a count of zero.
            if (L >= 1300) { ilPret = 11; } else if (L >= 1200) { ilPret = 10; } else if (L >= 1100) { ilPret = 9; } else if (L >= 1000) { ilPret = 8; } else if (L >= 900) { ilPret = 7; }

            // Centres the bar group within So. For So = 800 and 8 bars, (800 - 7 * 100) / 2 = 50
            // from the left post's inner edge to the first bar's axis.
            o1 = (So - (ilPret - 1) * rozstaw) / 2;
        }

        private void LiczParametry()
        {
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";

            // slupekMurkowy is first turned into zawiasy180, and the next check turns that into
            // pin hinges. Opening toward the street then switches to glued pin hinges, whatever
            // the earlier result was.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            }
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            rodzajZawiasow = RodzajZawiasu.M16;
            // The gaps come from base-class methods and depend on the mounting type chosen just
            // above, so these lines must follow the type changes.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            if (slupekMurkowy)
            {
                // Widens both gaps by the 40 mm width of the wall channels drawn later.
                DZawias += 40;
                DZamek += 40;
            }

            // So is the clear width between the two posts. For L = 1200 with gaps of 30 and 20, So
            // = 1200 - (30 + 20 + 120) = 1030.
            So = L - (DZawias + DZamek + 2 * DRamy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // This 20 mm reduction is matched by the 20 mm shift of x when the lock side is on
                // the left.
                So = So - 20;
            }

            if (CzyLuk)
            {
                // H1 is the post height, so an arch of wysLuku lowers the posts below the full
                // height H.
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            // Handle height from the bottom, stepped by post height. Below 1210 it drops one for
            // one: H1 = 1100 gives Hk = 940 - 110 = 830.
            if (H1 > 1600) { Hk = 1100; } else if (H1 > 1300) { Hk = 1020; } else if (H1 > 1210) { Hk = 940; } else { Hk = 940 - (1210 - H1); }

            antaba = RodzajAntaba.sodalit;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            if (!SprawdzPoprawnosc(ref elemFurtka)) { elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania()); return elemFurtka; }

            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);
            bool prawy = false;

            // x is the outer left edge of the left post. P_PO and L_UL put the hinge gap on the
            // left; L_PO and P_UL put the lock gap there. Any other direction leaves x at
            // PktWstaw.X.
            double x = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                x = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                x = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    x = x + 20;
                }
            }

            // xPion is the hinge axis at the outer edge of the opening, moved inward by the wall
            // channel when there is one. prawy marks hinges on the right.
            double xPion = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy)
                {
                    xPion = xPion + 40;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xPion = xPion + DZawias;
                }
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xPion = PktWstaw.X + L;
                if (slupekMurkowy)
                {
                    xPion = xPion - 40;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xPion = xPion - DZawias;
                }
                prawy = true;
            }



            // The upper hinge sits 40 above the bottom edge of the middle rail, which lies at H /
            // 2 + 150. The lower hinge sits 120 above the bottom edge.
            p1 = new Point(xPion, PktWstaw.Y + H / 2 + 150 - 40);
            p2 = new Point(xPion, PktWstaw.Y + H - 120);

            // Both hinges pass the unmodified GetPrzestrzenNaZawias value, so the 40 mm added to
            // DZawias for wall channels does not reach them.
            Zawias zawias1 = new Zawias
            {
                pktWstawienia = p1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = prawy,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(zawias1);

            Zawias zawias2 = new Zawias
            {
                pktWstawienia = p2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = prawy,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(zawias2);

            ProfilRamy ramaL = new ProfilLewy
            {
                XWstaw = x,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(ramaL);

            // The 4 mm cap is centred on the post top at PktWstaw.Y + H - H1, so it follows the
            // post height when there is an arch.
            ZakonczenieKsztaltownikowAluminium AZRamaL = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(x + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemFurtka.AddToList(AZRamaL);

            // The right post starts right after the clear width So, so So alone sets the gap
            // between the posts.
            ProfilRamy ramaP = new ProfilPrawy
            {
                XWstaw = x + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(ramaP);

            ZakonczenieKsztaltownikowAluminium AZRamaP = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(x + DRamy + (DRamy / 2) + So, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemFurtka.AddToList(AZRamaP);

            // The 180-high bottom rail spans only So between the posts. It sits odsunYDol above
            // the bottom edge.
            ProfilRamy ramaD = new ProfilDolny
            {
                XWstaw = x + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 180,
            };
            elemFurtka.AddToList(ramaD);

            // The 80-high middle rail shares its bottom edge with the reference point of the upper
            // hinge.
            ProfilRamy ramaDG = new ProfilDolny
            {
                XWstaw = x + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + (H / 2) + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 80,
            };
            elemFurtka.AddToList(ramaDG);

            if (slupekMurkowy)
            {
                // The channels sit at both outer edges, 0 and L - 40, covering the 40 mm added to
                // each gap.
                CeownikMontazowyZawias c1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(c1);

                CeownikMontazowyZawias c2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(c2);
            }

            // Anchors are only drawn for this mounting type. They reuse the hinge points and side
            // so that they line up with the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa
                {
                    PktWstawienia = p1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = prawy,
                };
                elemFurtka.AddToList(k1);

                Kotwa k2 = new Kotwa
                {
                    PktWstawienia = p2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = prawy,
                };
                elemFurtka.AddToList(k2);
            }

            double o = 0;
            // Both known directions use the same centring offset. Any other direction leaves the
            // bars starting right at the left post's inner edge.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                o = o1;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                o = o1;
            }

            for (int i = 0; i < ilPret; i++)
            {
                // WybierzZakonczeniePreta returns the cap variant that is actually added, so the
                // returned object replaces zp.
                ZakonczeniePreta zp = new ZakonczeniePreta(new Point(x + DRamy + o + rozstaw * i, PktWstaw.Y)) { grot = Grot.AL, szerokoscZaslepki = szerProfilWyp, };
                zp = zp.WybierzZakonczeniePreta();
                // Bars run the full height H from the top edge, crossing both rails. The caps are
                // placed at the top edge at each bar's X.
                KsztaltownikPionowy kp = new KsztaltownikPionowy
                {
                    DlugoscKszt = H,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = x + DRamy + o + rozstaw * i,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia,
                };
                elemFurtka.AddToList(kp);
                elemFurtka.AddToList(zp);
            }

            Point p = new Point(0, 0);
            bool zamekPoPrawej = false;
            // The lock goes on the side opposite the hinges: 17 into the right post or 23 into the
            // left post, at the handle height Hk. Any other direction leaves p at (0, 0) and the
            // lock on the left.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                p = new Point(x + So + DRamy + 17, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                p = new Point(x + 23, PktWstaw.Y + H - Hk);
            }

            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // With a pull handle, the point moves to 20 in from the outer edge of the
                    // lock-side post. The catcher and the lock below also use this moved point.
                    p = new Point(x + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    p = new Point(x + 20, PktWstaw.Y + H - Hk);
                }
                // The handle is anchored at the top edge at p.X and spans the full height H.
                Antaba antaba = new Antaba
                {
                    pktWstawienia = new Point(p.X, PktWstaw.Y),
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = this.antaba,
                    wysokoscAntabySodalit = H
                };
                elemFurtka.AddToList(antaba);
            }

            ChwytakFurtki chwytakFurtki = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = p,
                wysokoscAntabySodalit = H,
                wysokoscWstawieniaKlamkiSodalit = Hk,
            };
            elemFurtka.AddToList(chwytakFurtki);

            Zamek zamekFrn = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = this.klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = p
            };
            elemFurtka.AddToList(zamekFrn);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The default mailbox top lies wysPG + DRamy below the top edge. x1 is found
                // within the bar area starting at the left post's inner edge, with o passed so
                // that the box can relate to the bar positions.
                double y = PktWstaw.Y + wysPG + DRamy;
                double x1 = WyznaczXPolozeniaSkrzynka(x + DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, o);
                if (CzyZakonczenieZamkniete)
                {
                    // Closed tops use fixed bands by height. Up to 1500 the default stays. From
                    // 1500 to 1600 and above 1800 the top is 1450 above the bottom: H = 1900 puts
                    // it at PktWstaw.Y + 450. From 1600 to 1800 it sits below wysPG2 plus 5.
                    if (H > 1500 && H <= 1600)
                    {
                        y = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        y = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        y = PktWstaw.Y + H - 1450;
                    }
                }
                skrzynkaNaListy.pktWstawienia = new Point(x1, y);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynkaNaListy);
            }
            return elemFurtka;
        }
    }
}
