/*
 * Builds the drawing of one gate leaf in the Sodalit MD7 pattern as a list of construction
 * elements. The constructor decodes the XML parameters. LiczParametry then fixes the profiles, the
 * mounting type, the hinge and lock clearances, the opening width So and the handle height Hk.
 * PoliczPrety sizes the bars from So, so these three calls must run in this order.
 * GetElementKonstrukcji places hinges, posts, rails, bars, lock hardware and an optional mailbox,
 * taking every x from PktWstaw, the side clearance and So; if validation fails it returns only the
 * individual-design drawing.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using netDxf;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.SodalitMD7
{
    class Furtka : SodalitMD7Main
    {
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Keeps the wall-post choice after LiczParametry rewrites typMontazuFurtkaBrama, because
        /// the extra 40 of clearance and the two mounting channels still depend on it.
        /// </summary>
        bool slupekMurkowy;
        RodzajAntaba antaba;

        /// <summary>
        /// PoliczPrety reads So, and So exists only after LiczParametry has run on the decoded
        /// values.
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
            // One more bar for each 100 of L from 900 up, with a cap of 11 bars at 1300 and above;
            // below 900 ilPret is not assigned here.
            if (L >= 1300)
                ilPret = 11;
            else
                if (L >= 1200)
                ilPret = 10;
            else
                if (L >= 1100)
                ilPret = 9;
            else
                if (L >= 1000)
                ilPret = 8;
            else
                if (L >= 900)
                ilPret = 7;

            // Centres the bar group in the opening by splitting the width left over after n-1
            // spacings evenly on both sides. Example: L = 1000 gives 8 bars, and with So = 840, o1
            // = (840 - 700) / 2 = 70.
            o1 = (So - ((ilPret - 1) * rozstaw)) / 2;
        }
        private void LiczParametry()
        {
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            

            // A wall post becomes 180° hinges, and the next check turns those into pin hinges, so
            // zawiasy180 never survives these steps. An outward opening direction then replaces
            // whatever type remains with glued pin hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            

            rodzajZawiasow = RodzajZawiasu.M16;

            // The clearances are read only after the mounting type has been settled.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            // A wall post adds 40 on each side, the width of the channels drawn at both ends of L.
            if (slupekMurkowy)
            {
                DZawias += 40;
                DZamek += 40;
            }
            // So is the opening between the two posts. Example: L = 1000, DZawias = 30 and DZamek
            // = 20 give So = 1000 - (30 + 20 + 120) = 830. Channel-strip mounting takes a further
            // 20 off.
            So = L - (DZawias + DZamek + (2 * DRamy));

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            // H1 is the straight post height; with an arch, the arch height is removed from H.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;


            // Handle height follows the post height: 1100 above 1600, 1020 above 1300 and 940
            // above 1210. Below that it drops one for one, so H1 = 1000 gives 940 - 210 = 730.
            if (H1 > 1600)
                Hk = 1100;
            else
                if (H1 > 1300)
                Hk = 1020;
            else
                if (H1 > 1210)
                Hk = 940;
            else
                Hk = 940 - (1210 - H1);

            antaba = RodzajAntaba.sodalit;
        }
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // On failed validation the element holds only the individual-design drawing and
            // nothing else is placed.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            double xGlownejRamy = PktWstaw.X;

            // Hinges on the left (P_PO, L_UL) shift the frame right by the hinge clearance, and
            // hinges on the right (L_PO, P_UL) shift it by the lock clearance. Any other direction
            // leaves the frame at PktWstaw.X. Channel strips add 20 on the left, matching the 20
            // taken from So.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                xGlownejRamy = PktWstaw.X + DZawias;
            else
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xGlownejRamy = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xGlownejRamy += 20;
            }

            Point pktGornegoZawiasu = new Point(0, 0);

            Point pktDolnegoZawiasu = new Point(0, 0);

            bool czyZawiasyPoPrawej = false;
            double xZawiasuGlownej = PktWstaw.X;
            // The hinge x is the outer edge of the leaf: PktWstaw.X for left hinges or PktWstaw.X
            // + L for right ones, moved 40 inward past a wall-post channel.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy)
                    xZawiasuGlownej += 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xZawiasuGlownej += DZawias;
            }
            else
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xZawiasuGlownej = PktWstaw.X + L;
                if (slupekMurkowy)
                    xZawiasuGlownej -= 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xZawiasuGlownej -= DZawias;
                czyZawiasyPoPrawej = true;
            }
          
            // Y grows downward from the top at PktWstaw.Y. The upper hinge therefore sits 40 above
            // the lower edge of the middle rail at H/2 + 150, and the lower hinge sits 120 above
            // the bottom line.
            pktGornegoZawiasu = new Point(xZawiasuGlownej, PktWstaw.Y + (H / 2) + 150 - 40);
            pktDolnegoZawiasu = new Point(xZawiasuGlownej, PktWstaw.Y + H - 120);


            // Both hinges get the raw clearance from GetPrzestrzenNaZawias, not DZawias with the
            // wall-post 40 added.
            Zawias prawyGorny = new Zawias()
            {
                pktWstawienia = pktGornegoZawiasu,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPoPrawej,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(prawyGorny);

            Zawias prawyDolny = new Zawias()
            {
                pktWstawienia = pktDolnegoZawiasu,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPoPrawej,
                PrzestrzenNaZawias = GetPrzestrzenNaZawias(),
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(prawyDolny);


            // Posts stand on the bottom line at PktWstaw.Y + H and rise H1, so with an arch their
            // tops stop wysLuku below the top. Each post gets a 4-high end cap centred on its top.
            ObleTix.Konstrukcje.Rama.ProfilRamy profilLewy = new ProfilLewy
            {
                XWstaw = xGlownejRamy,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profilLewy);

            ZakonczenieKsztaltownikowAluminium zakonczLewy = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(xGlownejRamy + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemFurtka.AddToList(zakonczLewy);

            // The right post starts after the left post and the opening, at xGlownejRamy + DRamy +
            // So.
            ProfilRamy profilPrawy = new ProfilPrawy
            {
                XWstaw = xGlownejRamy + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profilPrawy);

            ZakonczenieKsztaltownikowAluminium zakonczPrawy = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(xGlownejRamy +DRamy + So + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemFurtka.AddToList(zakonczPrawy);

            // Both rails span exactly So between the inner faces of the posts; the bottom rail is
            // raised odsunYDol from the bottom line.
            ProfilRamy profilDolny = new ProfilDolny
            {
                XWstaw = xGlownejRamy + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "180x40x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 180
            };
            elemFurtka.AddToList(profilDolny);

            ProfilRamy profilGorny = new ProfilDolny
            {
                XWstaw = xGlownejRamy + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + (H / 2) + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = 80
            };
            elemFurtka.AddToList(profilGorny);

            double x;

            if (slupekMurkowy)
            {
                // Channels sit at the two outer 40-wide strips of L, matching the 40 added to each
                // clearance.
                CeownikMontazowyZawias ceownikLewy = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias() 
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y +  H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(ceownikLewy);

                CeownikMontazowyZawias ceownikPrawy = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 40,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);
            }
            // Anchors are drawn only for glued hinges, one at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaZawiasuGornego = new Kotwa()
                {
                    PktWstawienia = pktGornegoZawiasu,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPoPrawej
                };
                elemFurtka.AddToList(kotwaZawiasuGornego);

                Kotwa kotwaZawiasuDolnego = new Kotwa()
                {
                    PktWstawienia = pktDolnegoZawiasu,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPoPrawej
                };
                elemFurtka.AddToList(kotwaZawiasuDolnego);


            }

            // Both known directions give the same offset, so bars are always laid out from the
            // inner face of the left post; any other direction starts them at 0.
            x = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                x = o1;
            else
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                x = o1;

            // Each bar runs the full height H with its top at PktWstaw.Y, and gets a cap at that
            // top point at the same x.
            for (int j = 0; j < ilPret; j++)
            {
                ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta zakonczenie;
                zakonczenie = new ZakonczeniePreta(new Point(xGlownejRamy + DRamy + x + (j * rozstaw), PktWstaw.Y))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                }.WybierzZakonczeniePreta();

                KsztaltownikPionowy pret = new KsztaltownikPionowy()
                {
                    DlugoscKszt = H,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xGlownejRamy + DRamy + x + (j * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                elemFurtka.AddToList(pret);
                elemFurtka.AddToList(zakonczenie);
            }
            

            // The lock goes opposite the hinges, Hk above the bottom line: 17 past the inner face
            // of the right post, or 23 inside the left post. An unknown direction leaves it at (0,
            // 0).
            Point ptkZamka = new Point(0, 0);
            bool zamekPoPrawej = false;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                ptkZamka = new Point(xGlownejRamy + So + DRamy + 17, PktWstaw.Y + H - Hk);
            }
            else
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                ptkZamka = new Point(xGlownejRamy + 23, PktWstaw.Y + H - Hk);

            // With a pull handle, the point moves to 20 inside the outer edge of the frame, and
            // the pull handle is drawn from the top over the full height H at that x. The grip and
            // lock below then use this moved point.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                    ptkZamka = new Point(xGlownejRamy + (2 * DRamy) + So - 20, PktWstaw.Y + H - Hk);
                else
                    if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                    ptkZamka = new Point(xGlownejRamy + 20, PktWstaw.Y + H - Hk);
                
                Antaba antaba = new Antaba()
                {
                    pktWstawienia = new Point(ptkZamka.X, PktWstaw.Y),
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = this.antaba,
                    wysokoscAntabySodalit = H
                };

                elemFurtka.AddToList(antaba);

            }

            ChwytakFurtki chwyt = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = ptkZamka,
                wysokoscAntabySodalit = H,
                wysokoscWstawieniaKlamkiSodalit = Hk
            };
            elemFurtka.AddToList(chwyt);

            Zamek zamekElement = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = ptkZamka
            };
            elemFurtka.AddToList(zamekElement);

            // The mailbox defaults to wysPG + DRamy below the top. Its x is chosen within the
            // opening from the inner left edge, So and the bar offset x.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yPolozeniaSkrzynki = PktWstaw.Y + wysPG + DRamy;
                double xPolozeniaSkrzynki = WyznaczXPolozeniaSkrzynka(xGlownejRamy + DRamy, skrynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, x);


                // With a closed top, height bands override the y: above 1500 up to 1600, or above
                // 1800, it sits 1450 above the bottom line; above 1600 up to 1800 it sits DRamy +
                // wysPG2 + 5 below the top. At 1500 or less the default stays.
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        yPolozeniaSkrzynki = PktWstaw.Y + H - 1450;
                    else
                        if (H > 1600 && H <= 1800)
                        yPolozeniaSkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else
                     if (H > 1800)
                        yPolozeniaSkrzynki = PktWstaw.Y + H - 1450;

                }

                skrynka.pktWstawienia = new Point(xPolozeniaSkrzynki, yPolozeniaSkrzynki);
                skrynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrynka);
            }

            
            

            return elemFurtka;


        }


        
    }

}
