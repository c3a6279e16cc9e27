/*
 * Builds the drawing of a single-leaf gate for this pattern. The constructor reads parameters from
 * XML, then derives the leaf's sizes and the lock and handle sizes from its height. It then
 * searches for a bottom frame width that gives the lower infill module at least one bar.
 * GetElementKonstrukcji uses those values in this order: it validates, then adds the frame, the
 * upper and lower modules, mounting channels, hinges, anchors, lock, handle, catch, the hinge
 * cover and the mailbox. It falls back to an individual-treatment drawing when validation fails.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix;
using System;
using System.Windows;

namespace ObleTix.Wzory.MOF2F
{
    class Furtka : MOF2FMain
    {
        /// <summary>
        /// Built anew on every GetElementKonstrukcji call and handed to the caller.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        private RodzajAntaba antaba;
        /// <summary>
        /// Created in PoliczProfileWypelnienia and added to the drawing later, so its size already
        /// matches the chosen DRamyDol.
        /// </summary>
        Modul_F ModulDolny;

        /// <summary>
        /// Distance of each hinge from the top and from the bottom edge.
        /// </summary>
        private int odsuniecieZawias;
        /// <summary>
        /// Left X of the leaf frame: the insertion point shifted past whichever gap (hinge or lock)
        /// lies on the left.
        /// </summary>
        private double xRamy;

        public Furtka(object xml)
        {
            // Order matters: the later steps read the values decoded here and set by
            // LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }
        private void LiczParametry()
        {
            odlegloscPoYDoWstawieniaModulu = 124.2;
            odsunYDol = 5;
            odsunYGora = 5;
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            DRamy = 40;
            DRamyDol = DRamy;
            // DZawias and DZamek are the side gaps for the hinges and the lock stop, so So is the
            // clear width between the two vertical frame profiles.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            So = L - (DZamek + DZawias + 2 * DRamy);
            //dodanie profili montazowych
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Makes room for the 20-wide mounting channel that is drawn at each outer edge.
                So -= 20;
            }
            odsuniecieZawias = 185;
            if (H <= 1210)
            {
                // Low gates scale the lock height with H, for example H = 1100 gives Hk = 940 -
                // 110 = 830. Hk is measured up from the bottom edge.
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
            // Handle length steps with height: up to 1210 gives a600, up to 1330 gives a680, and
            // any taller gate gives a800.
            if (H <= 1210)
            {
                antaba = RodzajAntaba.a600;
            }
            else if (H <= 1330)
            {
                antaba = RodzajAntaba.a680;
            }
            else if (H > 1300)
            {
                antaba = RodzajAntaba.a800;
            }
            xRamy = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // Hinges on the left (P_PO, L_UL): the frame starts after the hinge gap. Otherwise
                // it starts after the lock gap and, with channels, after the 20-wide left channel.
                xRamy = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xRamy = PktWstaw.X + DZamek;
                //dodanie profili montazowych
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xRamy += 20;
                }
            }
        }

        private void PoliczProfileWypelnienia()
        {
            // Tries bottom frame widths 40, 60 and 80 and keeps the first for which the lower
            // module gets at least one horizontal bar. If none does, DRamyDol stays 40, ilPret
            // stays 0 and SprawdzPoprawnosc later rejects the gate.
            for (double i = DRamyDol; i <= 80; i += 20)
            {
                // Space between the middle profile and the bottom profile: H minus both 5 offsets,
                // two 40 frame profiles, the 510 upper zone and i. For H = 1500 and i = 40 this is
                // 860.
                double modulDolnyH = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - i;
                ModulDolny = new Modul_F(new System.Windows.Point(xRamy + DRamy, PktWstaw.Y + H - odsunYDol - i),
                    So, modulDolnyH, TypElementu.Furtka, KolorCeownikow, KolorWyrobu, false, 0, 0);

                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();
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
            // Recorded before validation, so the bar count reaches the caller even when the gate
            // falls back to individual treatment.
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            // SprawdzPoprawnosc sets BladWzoru on the element when it returns false.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }
            ProfilRamyPionowy profil_2 = new ProfilLewy
            {
                XWstaw = xRamy,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(profil_2);
            // End caps sit centred on the top of each vertical profile.
            ZakonczenieKsztaltownikowNOFPoziome cplnL = new ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(cplnL);
            ProfilRamyPionowy profil_3 = new ProfilPrawy
            {
                XWstaw = (xRamy + DRamy) + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(profil_3);
            ZakonczenieKsztaltownikowNOFPoziome cplnR = new ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(cplnR);
            ProfilRamyPoziomy profL_1 = new ProfilGorny
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemFurtka.AddToList(profL_1);
            // Uses DRamyDol, the width chosen in PoliczProfileWypelnienia, and rests on the bottom
            // edge minus odsunYDol.
            ProfilRamyPoziomy profL_3 = new ProfilDolny
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = (PktWstaw.Y + H) - odsunYDol
            };
            elemFurtka.AddToList(profL_3);
            // The upper module starts 124.2 below the insertion point, inside the zone bounded by
            // the top and middle profiles.
            elemFurtka.AddToList(RysujModul_2(new Point(xRamy + DRamy, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), So, TypElementu.Furtka));
            ProfilRamyPoziomy profL_2 = new ProfilRamyPoziomy
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
            };
            elemFurtka.AddToList(profL_2);
            elemFurtka.AddToList(ModulDolny);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                //zawiasy
                CeownikMontazowyZawias cln = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cln);
                CeownikMontazowyZawias clnP = new CeownikMontazowyZawias
                {
                    XWstaw = (PktWstaw.X + L) - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(clnP);
            }
            Point zawiasTop = new Point(0, 0);
            Point zawiasBottom = new Point(0, 0);
            bool strona = false;
            double xZawias = PktWstaw.X;
            // Hinge X is the outer edge on the hinge side, moved inward by the 20-wide channel or
            // by the full hinge gap for 180-degree hinges.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xZawias += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZawias += DZawias;
                }
                zawiasTop = new Point(xZawias, PktWstaw.Y + odsuniecieZawias);
                zawiasBottom = new Point(xZawias, (PktWstaw.Y + H) - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xZawias = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xZawias -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xZawias -= DZawias;
                }
                // Marks the hinges as right-hand. The lock and handle use the opposite flag
                // zamekPrawy.
                strona = true;
                zawiasTop = new Point(xZawias, PktWstaw.Y + odsuniecieZawias);
                zawiasBottom = new Point(xZawias, (PktWstaw.Y + H) - odsuniecieZawias);
            }
            Zawias zawTop = new Zawias
            {
                pktWstawienia = zawiasTop,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = strona,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawTop);
            Zawias zawBottom = new Zawias
            {
                pktWstawienia = zawiasBottom,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = strona,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawBottom);
            // Glued hinges also get an anchor at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaTop = new Kotwa
                {
                    PktWstawienia = zawiasTop,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = strona
                };
                elemFurtka.AddToList(kotwaTop);
                Kotwa kotwaBottom = new Kotwa
                {
                    PktWstawienia = zawiasBottom,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = strona
                };
                elemFurtka.AddToList(kotwaBottom);
            }
            Point zamekPoloTL = new Point(0, 0);
            Point chwytPoloTL = new Point(0, 0);
            bool zamekPrawy = false;
            // Same value as DZamek, the lock-side gap.
            double da = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPrawy = true;
                // Lock sits 23 inside the outer edge of the lock-side frame profile. The catch
                // sits beyond that edge by the lock gap, on the fixed side.
                zamekPoloTL = new Point((((xRamy + (2 * DRamy)) + So) - 23), (PktWstaw.Y + H) - Hk);
                chwytPoloTL = new Point(((xRamy + (2 * DRamy)) + So) + da, zamekPoloTL.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                zamekPoloTL = new Point(xRamy + 23, (PktWstaw.Y + H) - Hk);
                chwytPoloTL = new Point(xRamy - da, zamekPoloTL.Y);
            }
            Zamek zamek_fap = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawy,
                pktWstawienia = zamekPoloTL
            };
            elemFurtka.AddToList(zamek_fap);
            // The pull handle is placed 20 inside the frame edge, slightly off the lock's 23, at
            // the same height Hk.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    zamekPoloTL = new Point(((xRamy + (2 * DRamy)) + So) - 20, (PktWstaw.Y + H) - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    zamekPoloTL = new Point(xRamy + 20, (PktWstaw.Y + H) - Hk);
                }
                Antaba antaba_fap = new Antaba
                {
                    pktWstawienia = zamekPoloTL,
                    antabaPoPrawej = zamekPrawy,
                    antaba = antaba
                };
                elemFurtka.AddToList(antaba_fap);
            }
            ChwytakFurtki chwyt_fap = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawy,
                pktWstawienia = chwytPoloTL
            };
            elemFurtka.AddToList(chwyt_fap);

            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                MaskownicaZawiasow maskZaw = new MaskownicaZawiasow
                {
                    XWstaw = (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO) ? (xRamy - DZawias) : ((xRamy + 2 * DRamy) + So + DZawias - 70),
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(maskZaw);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // Default: directly under the top profile.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700)
                {
                    // Mid-height gates push the box down so that it ends on the middle profile's
                    // upper edge. For example, with Y = 0 and a 300-high box this gives max(45,
                    // 595 - 300 - 40) = 255.
                    ySkrzynki = Math.Max(ySkrzynki, profL_2.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - profL_2.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    // Tall gates place the box just below the middle profile.
                    ySkrzynki = Math.Max(ySkrzynki, profL_2.YDolnejKrawedzi);
                }
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(xRamy + DRamy, skrzynka.GetSzerokoscSkrzynki, So, 
                    RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
