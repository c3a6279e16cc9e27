/*
 * Builds the drawing of a single-leaf wicket gate in the SodalitMD4 pattern. The constructor reads
 * the XML first. LiczParametry then fixes the profile sizes, settles the hinge mounting type and
 * derives the opening width So and the heights H1 and Hk. PoliczPrety uses So to count and centre
 * the vertical bars, so these steps must run in this order. GetElementKonstrukcji validates
 * through the base class. It then adds the hinges, stiles, rails, bars, lock parts and an optional
 * mailbox to one ElementKonstrukcji, placing each from PktWstaw and the opening direction.
 */
using System.Windows;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias;
using Braderex = ObleTix.Konstrukcje;

namespace ObleTix.Wzory.SodalitMD4
{
    class Furtka : SodalitMD4Main
    {

        /// <summary>
        /// Created afresh on each GetElementKonstrukcji call and returned to the caller.
        /// </summary>
        private Braderex.ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set only when the XML asked for a masonry post mount. The mount type itself is then
        /// rewritten, so this flag is the only record of that choice; it drives the extra 40 mm
        /// gaps and the two mounting channels.
        /// </summary>
        private bool slupekMurkowy = false;
        private RodzajAntaba antaba;

        public Furtka(object xml) 
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();

        }

        void PoliczPrety()
        {
            // Bars are 120 apart, and the count rises by one for every 120 mm of L from 920 up, to
            // at most 9. For L below 920 no branch assigns ilPret, so it keeps its earlier value;
            // SprawdzPoprawnosc rejects a count of zero.
            rozstaw = 120;
            if (L >= 1280)
                ilPret = 9;
            else if (L >= 1160)
                ilPret = 8;
            else if (L >= 1040)
                ilPret = 7;
            else if (L >= 920)
                ilPret = 6;

            // Offset from the inner face of the left stile to the first bar, equal on both sides
            // so the bars are centred. Example: 8 bars span 7 * 120 = 840, so with So = 900 the
            // offset is (900 - 840) / 2 = 30.
            o1 = (So - (ilPret - 1) * rozstaw) / 2;
        }

        void LiczParametry()
        {
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x80x1.5";

            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";

            // The mount type is rewritten in a chain: masonry post becomes 180-degree hinges,
            // which become pin hinges, which become glued-in pin hinges when the gate opens
            // towards the street. The steps must stay in this order, and afterwards
            // typMontazuFurtkaBrama never holds slupekMurkowy or zawiasy180.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;

            rodzajZawiasow = RodzajZawiasu.M16;
            // Read only after the mount type and hinge kind above are settled.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // The masonry post widens both gaps by the 40 mm of the mounting channels drawn at
            // each end of L.
            if (slupekMurkowy) { DZawias += 40; DZamek += 40; }

            // Clear width between the two stiles. Example: L = 1200 with DZawias + DZamek = 100
            // gives So = 1200 - (100 + 120) = 980.
            So = L - (DZawias + DZamek + 2 * DRamy);
            // C-channel strips take a further 20 mm. GetElementKonstrukcji adds these 20 mm back
            // to the leaf start for the L_PO and P_UL directions.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) So -= 20;

            // H1 is the stile height; with an arch, the arch height comes off the top.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            // Hk is the handle height above the bottom edge. Above 1210 it steps through 940, 1020
            // and 1100. At or below 1210 it drops one for one, so H1 = 1100 gives 940 - 110 = 830.
            if (H1 > 1600) Hk = 1100;
            else if (H1  > 1300) Hk = 1020;
            else if (H1  > 1210) Hk = 940;
            else Hk = 940 - (1210 - H1);

            antaba = RodzajAntaba.sodalit;


        }

        public override Braderex.ElementKonstrukcji GetElementKonstrukcji()
        {

            elemFurtka = new Braderex.ElementKonstrukcji();
            // On a failed check the element carries the error set by SprawdzPoprawnosc plus a
            // placeholder drawing, and no gate parts are added.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // x of the left stile's outer face. It stays at PktWstaw.X if the direction matches
            // none of the four values.
            double xPozZamek = PktWstaw.X;

            // P_PO is treated like L_UL, so the hinge space is on the left and the leaf starts
            // after DZawias. For the other two directions the leaf starts after DZamek.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                xPozZamek = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xPozZamek = PktWstaw.X + DZamek;
                // Matches the 20 mm taken off So in LiczParametry for this mount type.
                if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xPozZamek += 20;
            }

            Point polozenieZawiasuGora = new Point(0,0);
            Point polozenieZawiasuDol = new Point(0,0);

            bool zawiasyPrawe = false;

            // x at which both hinges are placed. It is the left edge for P_PO and L_UL and the
            // right edge (X + L) for the other two, pulled 40 mm inward for a masonry post.
            // zawiasyPrawe records the right-hand case for the hinge and anchor drawings.
            double XPolozenieNaprawMurku = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if(slupekMurkowy)
                    XPolozenieNaprawMurku += 40;
                if (typMontazuFurtkaBrama== TypMontazuFurtkaBrama.zawiasy180)
                    XPolozenieNaprawMurku += DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                XPolozenieNaprawMurku = PktWstaw.X + L;
                if (slupekMurkowy)
                    XPolozenieNaprawMurku -= 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    XPolozenieNaprawMurku -= DZawias;
                zawiasyPrawe = true;
            }

            //zawiasy
            polozenieZawiasuGora = new Point(XPolozenieNaprawMurku, PktWstaw.Y+H/2+150-40);
            // The top hinge sits 40 above the lower edge of the middle rail at H/2 + 150. The
            // bottom one sits 120 above the gate's bottom edge.
            polozenieZawiasuDol = new Point(XPolozenieNaprawMurku, PktWstaw.Y + H - 120);

            // Both hinges get the value straight from GetPrzestrzenNaZawias, not DZawias, so the
            // 40 mm masonry allowance is not passed to them.
            Braderex.PozostaleKonstrukcja.Zawias zawiasGora = new Braderex.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = polozenieZawiasuGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zawiasGora);


            Braderex.PozostaleKonstrukcja.Zawias zawiasDol = new Braderex.PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = polozenieZawiasuDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(zawiasDol);

            // Both stiles rise H1 from the gate bottom, so with an arch they stop below the full
            // height H. A 4 mm cap is drawn centred on each top end.
            Braderex.Rama.ProfilRamy profLewy = new Braderex.Rama.ProfilLewy()
            {
                XWstaw = xPozZamek,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };

            elemFurtka.AddToList(profLewy);

            Braderex.Pozostale.ZakonczenieKsztaltownikowAluminium zakonczenieWgore = new Braderex.Pozostale.ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(xPozZamek + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };

            elemFurtka.AddToList(zakonczenieWgore);

            // The right stile starts after the left stile and the opening, at xPozZamek + DRamy +
            // So.
            Braderex.Rama.ProfilRamy profPrawy = new Braderex.Rama.ProfilPrawy()
            {
                XWstaw = xPozZamek + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };

            elemFurtka.AddToList(profPrawy);

            Braderex.Pozostale.ZakonczenieKsztaltownikowAluminium _zakonczenieWgore = new Braderex.Pozostale.ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(xPozZamek + DRamy + So + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };

            elemFurtka.AddToList(_zakonczenieWgore);

            // The 180 mm bottom rail and the 80 mm middle rail span only So, between the stiles. Y
            // grows downward here, since the bottom edge is PktWstaw.Y + H, so the middle rail's
            // lower edge lies 150 below half height.
            Braderex.Rama.ProfilRamy profDolny = new Braderex.Rama.ProfilDolny()
            {
                XWstaw = xPozZamek + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 180
            };

            elemFurtka.AddToList(profDolny);



            Braderex.Rama.ProfilRamy profDolny2 = new Braderex.Rama.ProfilDolny()
            {
                XWstaw = xPozZamek + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H / 2+ 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 80
            };

            elemFurtka.AddToList(profDolny2);

            // A masonry post gets a 40 mm channel at each end of L, at PktWstaw.X and PktWstaw.X +
            // L - 40, matching the 40 mm added to both gaps.
            if (slupekMurkowy)
            {
                Braderex.PozostaleKonstrukcja.CeownikMontazowyZawias ceownik = new Braderex.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownik);
            }

            if (slupekMurkowy)
            {
                Braderex.PozostaleKonstrukcja.CeownikMontazowyZawias ceownik3 = new Braderex.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownik3);
            }

            // Anchors are drawn only when the XML gave glued hinges directly. The glued pin-hinge
            // type set in LiczParametry is a different value and gets no anchors.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Braderex.PozostaleKonstrukcja.Kotwa kotwaGora = new Braderex.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = polozenieZawiasuGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwaGora);

                Braderex.PozostaleKonstrukcja.Kotwa kotwaDol = new Braderex.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = polozenieZawiasuDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwaDol);
            }

            // Local copy of the field offset. It stays 0 for a direction outside the four listed,
            // and that also shifts the mailbox placement below.
            double o1 = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                o1 = this.o1;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                o1 = this.o1; 
            }

            // Each bar has the full height H, from PktWstaw.Y down to the bottom edge, so it runs
            // past the rails. It gets an AL end cap at its top, and the object returned by
            // WybierzZakonczeniePreta is the one added.
            for (int i = 0; i < ilPret; i++)
            {
                Braderex.Pozostale.ZakonczeniePreta zak =
                    new Braderex.Pozostale.ZakonczeniePreta(new Point(xPozZamek + DRamy + o1 + i * rozstaw, PktWstaw.Y))
                    {
                        grot = Grot.AL,
                        szerokoscZaslepki = szerProfilWyp
                    };
                zak = zak.WybierzZakonczeniePreta();

                Braderex.Wypelnienie.KsztaltownikPionowy wypelnienie = new Braderex.Wypelnienie.KsztaltownikPionowy()
                {
                    DlugoscKszt = H,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xPozZamek + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };


                elemFurtka.AddToList(wypelnienie);
                elemFurtka.AddToList(zak);
            }

            // The lock goes on the side away from the hinges. For P_PO and L_UL it sits 17 past
            // the right stile's inner face; otherwise it sits 23 into the left stile. Its y is Hk
            // above the bottom edge.
            Point polozenieKlamki = new Point(0,0);
            bool zamekPoPrawej = false;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                polozenieKlamki = new Point(xPozZamek + So + DRamy + 17, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                     kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                polozenieKlamki = new Point(xPozZamek + 23, PktWstaw.Y + H - Hk);
            }

            // A pull handle moves the point to 20 mm inside the outer face of the lock-side stile.
            // The keeper and lock below use this moved point too.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ||
                    kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                    polozenieKlamki = new Point(xPozZamek + DRamy + DRamy + So - 20, PktWstaw.Y + H -Hk);
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ||
                         kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    polozenieKlamki = new Point(xPozZamek + 20, PktWstaw.Y + H - Hk);
                }

                // The pull handle is anchored at the top edge with the full height H, keeping only
                // the x of the handle point.
                Braderex.PozostaleKonstrukcja.Antaba antaba = new Braderex.PozostaleKonstrukcja.Antaba
                {
                    pktWstawienia = new Point(polozenieKlamki.X, PktWstaw.Y),
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = this.antaba,
                    wysokoscAntabySodalit = H
                };
                elemFurtka.AddToList(antaba);
            }

            // Keeper and lock share the same point and side flag, so they are drawn together at
            // the handle.
            Braderex.PozostaleKonstrukcja.ChwytakFurtki chwytak = new Braderex.PozostaleKonstrukcja.ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = polozenieKlamki,
                wysokoscAntabySodalit = H,
                wysokoscWstawieniaKlamkiSodalit = Hk
            };

            elemFurtka.AddToList(chwytak);

            Braderex.PozostaleKonstrukcja.Zamek zamek = new Braderex.PozostaleKonstrukcja.Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = polozenieKlamki
            };

            elemFurtka.AddToList(zamek);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Braderex.Pozostale.SkrzynkaNaListy skrzynka = new Braderex.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // Default mailbox top lies wysPG plus one frame width below the top edge.
                double yPos = PktWstaw.Y + wysPG + DRamy;

                // x is chosen within the opening, starting at the inner face of the left stile and
                // spanning So, using the local bar offset o1.
                double xPolozenieSkrzynki = WyznaczXPolozeniaSkrzynka(xPozZamek + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, o1);

                // With a closed top, heights in (1500, 1600] and above 1800 put the mailbox 1450
                // above the bottom edge. Heights in (1600, 1800] put it wysPG2 + 5 below the top
                // frame, and at 1500 or less the default stays.
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        yPos = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        yPos = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        yPos = PktWstaw.Y + H - 1450;
                }

                skrzynka.pktWstawienia = new Point(xPolozenieSkrzynki, yPos);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
