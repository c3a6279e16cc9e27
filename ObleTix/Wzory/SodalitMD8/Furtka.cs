/*
 * Builds the drawing of a single gate leaf for the SodalitMD8 pattern. The constructor decodes the
 * XML parameters. LiczParametry then fixes the profile sizes, the hinge mounting, the side
 * allowances DZawias and DZamek, So, H1 and Hk. Only after that does PoliczPrety space the bars
 * across So, so this order must stay. GetElementKonstrukcji validates through SprawdzPoprawnosc,
 * then adds to one ElementKonstrukcji the hinges, the two posts with end caps, the bottom and
 * middle rails, optional wall channels and anchors, the capped bars, the handle, lock and catch,
 * and an optional mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.SodalitMD8
{
    class Furtka : SodalitMD8Main, IWzory
    {
        /// <summary>
        /// Recreated on each GetElementKonstrukcji call, so a second call returns a new element
        /// instead of adding to the previous one.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set in LiczParametry when the mounting arrives as slupekMurkowy and kept separately
        /// because that mounting value is rewritten there; later steps still need it to add 40 mm
        /// per side and to draw the wall channels.
        /// </summary>
        private Boolean slupekMurkowy;
        private RodzajAntaba antaba;

        public Furtka(object xml)
        {
            // Order matters: PoliczPrety reads So, which LiczParametry derives from the decoded
            // values.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        private void PoliczPrety()
        {
            // Bar pitch; the bar count rises by one for each 120 mm of L from 920 upward, e.g. L =
            // 1100 falls in the 1040 band and gives 7 bars.
            rozstaw = 120;
            if (L >= 1280)
            {
                ilPret = 9;
            }
            else if (L >= 1160)
            {
                ilPret = 8;
            }
            else if (L >= 1040)
            {
                ilPret = 7;
            }
            else if (L >= 920)
            {
                ilPret = 6;
            }

            // Centres the bar group in So: 7 bars span 6 × 120 = 720 between the outer bar
            // positions, so So = 920 leaves o1 = 100 on each side. Below L = 920 no branch sets
            // ilPret, so it keeps the value it already had, and SprawdzPoprawnosc rejects the
            // drawing if that value is 0.
            o1 = (So - (ilPret - 1) * rozstaw) / 2;
        }

        private void LiczParametry()
        {
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x80x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0"; // Tego tutaj nie ma przypisywane na wejsciu
            // Checked first so the flag survives: the mounting is then mapped to zawiasy180, the
            // next test maps that to zawiasyTrzpieniowe, and it becomes zawiasyTrzpienioweWklejane
            // instead when the opening direction is NaUlice.
            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
			}

            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            // M16 hinges are used for every mounting; DZawias and DZamek come from the base class
            // allowances for the hinge side and the catch side.
            rodzajZawiasow = RodzajZawiasu.M16;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Each side gains 40 mm to make room for the wall channels drawn in
            // GetElementKonstrukcji.
            if (slupekMurkowy)
            {
                DZawias += 40;
                DZamek += 40;
            }
            // So is what remains of L after both allowances and two posts, e.g. L = 1100 with
            // DZawias = DZamek = 30 gives So = 1100 - 180 = 920. listwyCeownikowe takes 20 mm
            // more, and on L_PO and P_UL the left post moves right by the same 20.
            So = L - (DZawias + DZamek + 2 * DRamy);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }
            // With an arch the posts are shortened by wysLuku; H1 is the post length and sets
            // where the post end caps sit.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            // Hk steps down with H1 and, below 1210, falls one for one, e.g. H1 = 1000 gives 940 -
            // 210 = 730; both branches give 940 at H1 = 1210.
            if (H1 > 1600)
            {
                Hk = 1100;
            }
            else if (H1 > 1300)
            {
                Hk = 1020;
            }
            else if (H1 > 1210)
            {
                Hk = 940;
            }
            else
            {
                Hk = 940 - (1210 - H1);
            }

            antaba = RodzajAntaba.sodalit;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            // A failed check still returns an element; it carries the error set by
            // SprawdzPoprawnosc and a placeholder drawing in place of the gate.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Ustalenie od czego licze odpowiednie polozenie, czy w pktWstaw, czy z dlugoscia profilu
            double X_profilu_lewego = PktWstaw.X;
            // P_PO and L_UL put the hinges on the left, so the left post starts after DZawias;
            // L_PO and P_UL put them on the right, so the left side holds the catch allowance
            // DZamek.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                X_profilu_lewego = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                X_profilu_lewego = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
				{
                    X_profilu_lewego += 20;
				}
            }

            // Dodanie zawiasow
            Point pkt1 = new Point(0, 0);
            Point pkt2 = new Point(0, 0);
            Boolean zawPrawe = false;
            // Hinges sit on the outer edge of the hinge side, moved 40 mm inward when wall
            // channels are drawn; zawPrawe tells the hinges and anchors which side they face.
            double xZaw = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy)
                {
                    xZaw += 40;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZaw = xZaw + DZawias;
                }
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xZaw = PktWstaw.X + L;
                if (slupekMurkowy)
                {
                    xZaw -= 40;
                }
                
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZaw = xZaw - DZawias;
                }

                zawPrawe = true;
            }

            // Y grows downward, with the bottom edge at PktWstaw.Y + H: pkt1 is 40 above the
            // middle rail edge at H / 2 + 150, and pkt2 is 120 above the bottom edge.
            pkt1 = new Point(xZaw, PktWstaw.Y + H / 2 + 150 - 40);
            pkt2 = new Point(xZaw, PktWstaw.Y + H - 120);

            // Both hinges are given the raw allowance from GetPrzestrzenNaZawias, not DZawias,
            // which was widened for wall channels.
            Zawias zaw = new Zawias()
            {
                pktWstawienia = pkt1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawPrawe,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zaw);

            Zawias zaw2 = new Zawias()
            {
                pktWstawienia = pkt2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawPrawe,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zaw2);

            //Rama
            ProfilRamy rama = new ProfilLewy()
            {
                XWstaw = X_profilu_lewego,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };

            // Both posts stand on the bottom edge and rise H1, so their tops, and the end caps z3
            // and z4 centred on them, sit at PktWstaw.Y + H - H1.
            elemFurtka.AddToList(rama);

            ZakonczenieKsztaltownikowAluminium z3 = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(X_profilu_lewego + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemFurtka.AddToList(z3);

            // The right post starts after the left post and So, so the frame spans So + 2 × DRamy,
            // which is the width subtracted from L in LiczParametry.
            ProfilRamy rama2 = new ProfilPrawy()
            {
                XWstaw = X_profilu_lewego + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(rama2);

            ZakonczenieKsztaltownikowAluminium z4 = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(X_profilu_lewego + DRamy + So + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemFurtka.AddToList(z4);

            // The bottom and middle rails run only across So, between the inner post edges; the
            // middle rail position is also the reference for the upper hinge height.
            ProfilRamy rama3 = new ProfilDolny()
            {
                XWstaw = X_profilu_lewego + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 180
            };
            elemFurtka.AddToList(rama3);

            ProfilRamy rama4 = new ProfilDolny()
            {
                XWstaw = X_profilu_lewego + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 80
            };
            elemFurtka.AddToList(rama4);

            if (slupekMurkowy)
            {
                // The channels take up the 40 mm added to each allowance, one at each outer edge
                // of L whatever the hinge side.
                CeownikMontazowyZawias ceownika = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownika);

                CeownikMontazowyZawias ceownika2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownika2);
            }

            // Anchors are added only for zawiasyWklejane, at the same two points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pkt1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawPrawe
                };

                Kotwa kotwa2 = new Kotwa()
                {
                    PktWstawienia = pkt2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawPrawe
                };

                elemFurtka.AddToList(kotwa1);
                elemFurtka.AddToList(kotwa2);
            }

            // Wypelnienie
            double X_pret = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                X_pret = o1;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                X_pret = o1;
            }

            // Bar positions start o1 past the inner edge of the left post and step by rozstaw;
            // each bar runs the full H from PktWstaw.Y to the bottom edge and gets a cap at its
            // top.
            for (int i = 0; i < ilPret; i++)
            {
                ZakonczeniePreta z = new ZakonczeniePreta(new Point(X_profilu_lewego + DRamy + X_pret + i * rozstaw, PktWstaw.Y))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };

                // WybierzZakonczeniePreta returns the cap that is actually added, so its result
                // replaces z.
                z = z.WybierzZakonczeniePreta();

                KsztaltownikPionowy pret = new KsztaltownikPionowy()
                {
                    DlugoscKszt = H,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = X_profilu_lewego  + DRamy + X_pret + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                elemFurtka.AddToList(pret);
                elemFurtka.AddToList(z);
            }

            // WSTAWIENIE ANTABY
            Point pkt = new Point(0, 0);
            // antPrawe marks the lock side: when the hinges are on the left, the lock, catch and
            // handle go on the right post.
            Boolean antPrawe = false;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                antPrawe = true;
                // The default lock point is 17 mm into the right post or 23 mm into the left post,
                // at Hk above the bottom edge.
                pkt = new Point(X_profilu_lewego + So + DRamy + 17, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pkt = new Point(X_profilu_lewego + 23, PktWstaw.Y + H - Hk);
            }

            if (klamka == RodzajKlamki.Antaba)
            {
                // With an Antaba handle the point moves to 20 mm inside the outer edge of the
                // lock-side post, and the catch and lock added below follow it.
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    pkt = new Point(X_profilu_lewego + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pkt = new Point(X_profilu_lewego + 20, PktWstaw.Y + H - Hk);
                }

                // The antaba starts at the top edge with height H, so only its X is taken from
                // pkt.
                Antaba ant = new Antaba()
                {
                    pktWstawienia = new Point(pkt.X, PktWstaw.Y),
					antabaPoPrawej = antPrawe,
                    antaba = antaba,
                    wysokoscAntabySodalit = H
                };

                elemFurtka.AddToList(ant);
            }

            // The catch and the lock are added for every handle type.
            ChwytakFurtki chw = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = antPrawe,
                pktWstawienia = pkt,
                wysokoscAntabySodalit = H,
                wysokoscWstawieniaKlamkiSodalit = Hk
            };

            elemFurtka.AddToList(chw);

            Zamek zamek = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = antPrawe,
                pktWstawienia = pkt
            };
            elemFurtka.AddToList(zamek);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // By default the mailbox top sits wysPG + DRamy below the top edge; its X is
                // placed across So from the inner edge of the left post, with X_pret passed as the
                // bar offset.
                double pktWstaw_Y = PktWstaw.Y + wysPG + DRamy;
                double pktWstaw_X = WyznaczXPolozeniaSkrzynka(X_profilu_lewego + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, X_pret);

                // Closed ends override the default by height band: 1500 < H ≤ 1600 and H > 1800
                // put the top 1450 above the bottom edge, 1600 < H ≤ 1800 puts it 5 mm below DRamy
                // + wysPG2, and H ≤ 1500 keeps the default.
                if (CzyZakonczenieZamkniete)
                {
                    if ((H > 1500) && (H <= 1600))
                    {
                        pktWstaw_Y = PktWstaw.Y +  H - 1450;
                    }
                    else if ((H > 1600) && (H <= 1800))
                    {
                        pktWstaw_Y = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        pktWstaw_Y = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynka.pktWstawienia = new Point(pktWstaw_X, pktWstaw_Y);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
