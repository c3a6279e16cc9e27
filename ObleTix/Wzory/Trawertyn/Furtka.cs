/*
 * Builds the drawing data for one framed leaf from parameters decoded from XML. The constructor
 * fixes the frame dimensions, then derives how many horizontal strips fill the opening.
 * GetElementKonstrukcji turns those values into positioned parts: frame profiles, side channels,
 * strips, optional mounting channels, hinges and anchors, lock, handle, catch, an optional cover
 * and a mailbox. Most X positions derive from XWstRamaL, the left frame edge chosen by the opening
 * direction, and most Y positions from PktWstaw.Y and H. Where the +Y direction points is not
 * shown, so "above" and "below" in these comments only follow names such as YDolnejKrawedzi.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.Trawertyn
{
    class Furtka : TrawertynMain
    {
        /// <summary>
        /// Rebuilt on every call to GetElementKonstrukcji, so repeated calls do not share added
        /// parts.
        /// </summary>
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set in PoliczTasmyWypelnienia when the usable height is not an exact fit of 210 mm
        /// steps; it makes the strip loop change the first strip's height and shift the others.
        /// </summary>
        private bool niestandardowaWysokosc;
        /// <summary>
        /// Holds the leftover of the usable strip height after whole 210 steps, which is 0 up to
        /// but not including 210; both the strip count and the strip offsets read it.
        /// </summary>
        dynamic modulo;
        /// <summary>
        /// Handle size chosen from H in LiczParametry and passed to the Antaba part.
        /// </summary>
        RodzajAntaba antaba;
        /// <summary>
        /// Distance of each hinge from the top edge and from the bottom edge.
        /// </summary>
        int odsuniecieZawias;

        /// <summary>
        /// The order matters: LiczParametry sets DRamy, rozstaw and szerProfilWyp, which
        /// PoliczTasmyWypelnienia then reads.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Sets the fixed sizes in mm and derives the inner opening So from L minus the lock and
        /// hinge spaces and two frame posts.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 10;
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            DRamy = 40;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Example: L=1000, DZamek=60, DZawias=40 gives So = 1000 - (60 + 40 + 80) = 820.
            So = L - (DZamek + DZawias + 2 * DRamy);
            // With listwyCeownikowe, 20 more is taken off, the same 20 that shifts the frame and
            // hinge X positions in that mounting type.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            // Hk is the lock height measured from the bottom edge. At H <= 1150 it shrinks one for
            // one with H: H=1000 gives 940 - 150 = 790. Between 1150 and 1570 it is 1020, and from
            // 1570 up it is 1110.
            if (H <= 1150)
                Hk = 940 - (1150 - H);
            else if (H > 1150 && H < 1570)
                Hk = 1020;
            else
                Hk = 1110;

            // Any H above 1330 reaches the last branch, whose test always holds there, so it gets
            // a800. H=1250 gives a680.
            if (H<=1210)
            {
                antaba = RodzajAntaba.a600;
            } else if (H <=1330)
            {
                antaba = RodzajAntaba.a680;
            }else if (H > 1300)
            {
                antaba = RodzajAntaba.a800;
            }

        }

        /// <summary>
        /// Usable height is H minus both 5 mm offsets and both 40 mm rails, so H - 90. Each strip
        /// takes 210 (200 strip plus 10 gap), and 10 mm margins (o1) sit at both ends. Traces:
        /// H=1200 gives 1090 = 5*210 + 40, so 5 strips and a non-standard height. H=1300 gives 1190
        /// = 5*210 + 140, so 6 strips, still non-standard. H=1360 gives 1250 = 5*210 + 200, so 6
        /// strips at the standard size.
        /// </summary>
        int PoliczTasmyWypelnienia()
        {
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
            o1 = 10;
            ilPret = (int)((Hprofile - (2 * o1)) / (rozstaw + szerProfilWyp));
            modulo = (Hprofile - (2 * o1)) % ((rozstaw + szerProfilWyp));
            // A remainder of exactly 200 fits one more full strip without its trailing gap. That
            // is the only case that leaves niestandardowaWysokosc false.
            if (modulo == 200)
            {
                ilPret++;
            } else
            {
                niestandardowaWysokosc = true;
            }

            // A remainder over 90 (other than 200) adds one strip, which the drawing loop then
            // shortens. A remainder of 90 or less is absorbed by the first strip instead.
            if (modulo > 90 && (modulo - 200) != 0)
            {
                ilPret++;
            }
            return ilPret;

        }
        /// <summary>
        /// Returns a new element each call. The strip count is recorded before validation, so it is
        /// present even when only the placeholder drawing is returned.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            // On a failed check the element holds only the placeholder drawing and no frame parts.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Hinges on the left (P_PO, L_UL) leave DZawias before the frame, and a left lock
            // (L_PO, P_UL) leaves DZamek plus 20 for listwyCeownikowe. Any other direction keeps
            // the frame at PktWstaw.X.
            double XWstRamaL = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                XWstRamaL = PktWstaw.X + DZawias;

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                XWstRamaL = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    XWstRamaL += 20;
            }

            //rama lewa
            ProfilRamy profilLewy = new ProfilLewy
            {
                XWstaw = XWstRamaL,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            // Posts span the full height H. The right post starts after the left post and the So
            // opening, so the outer right edge is XWstRamaL + 2*DRamy + So.
            elemFurtka.AddToList(profilLewy);

            //koniec profila
            ZakonczenieKsztaltownikowNOFPoziome zakonczenieL = new ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(XWstRamaL + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };

            // The end piece is centred on the post's width at the top point.
            elemFurtka.AddToList(zakonczenieL);
            
            //rama prawa
            ProfilRamy profilPrawy = new ProfilPrawy()
            {
                XWstaw = XWstRamaL + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(profilPrawy);

            ZakonczenieKsztaltownikowNOFPoziome zakonczenieP = new ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(XWstRamaL + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(zakonczenieP);

            //rama gorna
            ProfilRamy profilGorny = new ProfilGorny
            {
                XWstaw = XWstRamaL + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // Rails fit between the posts with length So. The top rail's edge is offset by
            // odsunYGora + DRamy (45 mm) from PktWstaw.Y, and the bottom rail's by H - odsunYDol.
            elemFurtka.AddToList(profilGorny);

            //rama dolna
            ProfilRamy profilDolny = new ProfilDolny
            {
                XWstaw = XWstRamaL + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemFurtka.AddToList(profilDolny);

            //wypelnienie L
            CeownikWypelnieniaPionowy wypelnienieL = new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstRamaL + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };
            // Vertical channels sit inside each post, 35 wide, running Hprofile from the bottom
            // rail. The strips fit between them.
            elemFurtka.AddToList(wypelnienieL);

            //wypelnienie P
            CeownikWypelnieniaPionowy wypelnienieP = new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstRamaL + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            // The right channel starts szerCeownik before the right post so that it ends against
            // it.
            elemFurtka.AddToList(wypelnienieP);

            //wypelnienie wgar
            double dl = 0;
            // Strips are laid from the bottom rail outward. The first starts 10 mm (o1) in, and
            // each next one moves 210 further.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    dl = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                }
                else
                {
                    dl = dl - rozstaw - szerProfilWyp;
                }
                double powiekszElement = 0;
                double powiekszWys = 0;
                // For a non-standard height the first strip alone changes height by
                // powiekszElement, and every later strip is shifted by it. Remainder 40: first
                // strip 250 high, later strips moved 50 further, leaving a 10 gap after it.
                // Remainder 140: -(200 - 140) = -60, so first strip 140 high, later strips moved
                // back 60, again a 10 gap.
                if (niestandardowaWysokosc)
                {
                    powiekszElement = 10 + modulo;
                    if (modulo > 90)
                    {
                        powiekszElement = -(szerProfilWyp - modulo);
                    }
                    if (i == 0)
                    {
                        powiekszWys = powiekszElement;
                        powiekszElement = 0;
                    }
                    
                }

                Tasma tasma;
                // When a distinct channel colour is set and every strip counts as a channel, all
                // strips are drawn DarkGray.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    tasma = new Tasma
                    {
                        XWstaw = XWstRamaL + DRamy + szerCeownik,
                        YDolnejKrawedzi = dl - powiekszElement,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + powiekszWys,
                        Kolor = Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && (i >ilPret - 2 - IloscCeownikow) && i < ilPret - 1)
                {
                    tasma = new Tasma
                    {
                        XWstaw = XWstRamaL + DRamy + szerCeownik,
                        YDolnejKrawedzi = dl - powiekszElement,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + powiekszWys,
                        Kolor = Brushes.DarkGray
                    };
                }
                else
                {
                    tasma = new Tasma
                    {
                        XWstaw = XWstRamaL + DRamy + szerCeownik,
                        YDolnejKrawedzi = dl - powiekszElement,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + powiekszWys,                       
                    };
                }
                elemFurtka.AddToList(tasma);
            }
            // Mounting channels 20 wide are drawn at both outer edges over the full height L.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikPL = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPL);

                CeownikMontazowyZawias ceownikPP = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPP);
            }

            // If the opening direction matches neither group, both hinge points stay at (0,0) and
            // zawiasyPrawePoPrawej stays false.
            Point punktZawiasuGorny = new Point(0, 0);
            Point punktZawiasuDolny = new Point(0, 0);
            bool zawiasyPrawePoPrawej = false;
            double xpozZawias = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // Left hinges start at the outer edge, moved in by 20 for mounting channels or by
                // DZawias for zawiasy180. The right side mirrors this from PktWstaw.X + L.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xpozZawias += 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xpozZawias += DZawias;
                // Both hinges sit odsuniecieZawias (185) in from the top and bottom edges.
                punktZawiasuGorny = new Point(xpozZawias, PktWstaw.Y + odsuniecieZawias);
                punktZawiasuDolny = new Point(xpozZawias, PktWstaw.Y + H - odsuniecieZawias);

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xpozZawias = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xpozZawias -= 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xpozZawias -= DZawias;
                zawiasyPrawePoPrawej = true;
                punktZawiasuGorny = new Point(xpozZawias, PktWstaw.Y + odsuniecieZawias);
                punktZawiasuDolny = new Point(xpozZawias, PktWstaw.Y + H - odsuniecieZawias);

            }

            //górny zawias
            Zawias zawiasGorny = new Zawias
            {
                pktWstawienia = punktZawiasuGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,               
                ZawiasyPrawe = zawiasyPrawePoPrawej,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawiasGorny);

            //dolny zawias
            Zawias zawiasDolny = new Zawias
            {
                pktWstawienia = punktZawiasuDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,                
                ZawiasyPrawe = zawiasyPrawePoPrawej,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemFurtka.AddToList(zawiasDolny);

            //kotwa
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa = new Kotwa
                {
                    PktWstawienia = punktZawiasuGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawePoPrawej
                };
                elemFurtka.AddToList(kotwa);

                Kotwa kotwaDolna = new Kotwa
                {
                    PktWstawienia = punktZawiasuDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawePoPrawej
                };
                elemFurtka.AddToList(kotwaDolna);
            }
            double przestrzenNaZamek = GetPrzestrzenNaZderzakFurtka();

            Point punktZamka = new Point(0, 0);
            Point punktChwytaka = new Point(0, 0);
            bool zamekPoPrawej = false;
            // The lock goes on the side opposite the hinges, 23 mm in from that post's outer edge,
            // at Hk from the bottom. The catch sits beyond the post by the lock space.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                // Example: XWstRamaL=40, So=820 puts the lock at X = 40 + 80 + 820 - 23 = 917.
                punktZamka = new Point(XWstRamaL + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk);
                punktChwytaka = new Point(XWstRamaL + 2 * DRamy + So + przestrzenNaZamek, punktZamka.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                punktZamka = new Point(XWstRamaL + 23, PktWstaw.Y + H - Hk);
                punktChwytaka = new Point(XWstRamaL - przestrzenNaZamek, punktZamka.Y);
            }

            Zamek zamekFurtki = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = punktZamka
            };
            elemFurtka.AddToList(zamekFurtki);

            // The Antaba handle reuses punktZamka at 20 mm in from the edge instead of 23. It is
            // placed on the same side as the lock.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    punktZamka = new Point(XWstRamaL + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    punktZamka = new Point(XWstRamaL + 20, PktWstaw.Y + H - Hk);
                }
                Antaba antabaFurtki = new Antaba
                {
                    pktWstawienia = punktZamka,
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = antaba
                };
                elemFurtka.AddToList(antabaFurtki);
            }

            ChwytakFurtki chwytak = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = punktChwytaka
            };
            elemFurtka.AddToList(chwytak);

            //Maskownica na zawiasy
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                // Only P_PO puts the 70 wide cover on the left, at XWstRamaL - DZawias. Every
                // other direction places it so it ends DZawias past the outer right edge.
                MaskownicaZawiasow maskownica = new MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? XWstRamaL - DZawias : XWstRamaL + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(maskownica);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaListowa = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double YDolnejSkrzynki;
                // Up to H=1570 the box point is the top rail's edge. Above that it is measured
                // from the bottom edge: 1135 plus the box height.
                if (H <= 1570)
                {
                    YDolnejSkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                } else
                {
                    YDolnejSkrzynki = PktWstaw.Y + H - 1135 - skrzynkaListowa.GetWysokoscSkrzynki;
                }
                // The horizontal place is chosen across the So opening starting at the inner face
                // of the left post.
                double XpozSkrzynki = WyznaczXPolozeniaSkrzynka(XWstRamaL + DRamy, skrzynkaListowa.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynkaListowa.pktWstawienia = new Point(XpozSkrzynki, YDolnejSkrzynki);
                skrzynkaListowa.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynkaListowa);
            }


            return elemFurtka;
        }
    }
}
