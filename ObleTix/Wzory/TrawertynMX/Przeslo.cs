/*
 * Builds the drawing of one span panel. The constructor reads the XML parameters, sets fixed
 * dimensions and counts the horizontal 200 mm strips, and GetElementKonstrukcji turns that shared
 * state into primitives. Validation runs first and, on failure, replaces the drawing with a
 * placeholder. Otherwise it adds the top and bottom rails, a channel post and a connector on each
 * side, the strips from the bottom upward, three thin profiles between the last two strips when
 * the height is 630 or more, an installation box cutout and an optional mailbox.
 */
using netDxf;
using netDxf.Tables;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.TrawertynMX
{
    internal class Przeslo : TrawertynMXMain
    {
        /// <summary>
        /// Built afresh on each GetElementKonstrukcji call and passed by ref to validation.
        /// </summary>
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Set when the strip remainder is not exactly 200. The strip loop then widens the first
        /// strip and shifts the rest by the remainder.
        /// </summary>
        bool niestandardowaWysokosc;
        /// <summary>
        /// Height left over after whole strip steps, as a double, e.g. 50 for H = 1000.
        /// </summary>
        dynamic modulo;
        /// <summary>
        /// 3 only when H exceeds 630, else 0; stored on the element as its bar count.
        /// </summary>
        int ilProfili;
        /// <summary>
        /// Minimalna wysokość przęsła, od której są profilami we wzorze (komentarz w razie zmiany wzoru na inny, w którym zawsze darto profile).
        /// </summary>
        readonly int MinimalnaWysokoscPrzeslaZProfilamiWeWzorze = 630;

        public Przeslo(dynamic xml)
        {
            DekodujParametryXML(xml);
            // Order matters: PoliczTasmyWypelnienia reads the values set here, and validation
            // later reads the ilPret it leaves.
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Fixed dimensions in mm. So is the clear width between the two 35 mm channels, e.g. L =
        /// 2000 gives 1930.
        /// </summary>
        void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 10;
            So = L - 2 * szerCeownik;
            DRamy = 40;
            wsuniecieProfliWyp = 30;
            odstepSlupaDoPoprzeczkiGornej = 10;
            if (H > MinimalnaWysokoscPrzeslaZProfilamiWeWzorze)
                ilProfili = 3;
            else ilProfili = 0;
        }

        /// <summary>
        /// Counts strips in the height left after both 5 mm offsets and both 40 mm rails, less 10
        /// at each end, in steps of 200 + 10. For H = 1000: Hprofile = 910, and 890 / 210 gives 4
        /// with remainder 50, so the height is non-standard. The 630 rule then drops one strip,
        /// leaving 3.
        /// </summary>
        int PoliczTasmyWypelnienia()
        {
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
            o1 = 10;
            ilPret = (int)((Hprofile - 2.0 * o1) / (rozstaw + szerProfilWyp));
            modulo = (Hprofile - 2.0 * o1) % (rozstaw + szerProfilWyp);
            // A remainder of exactly 200 fits one more strip without its trailing gap. For
            // example, H = 730 gives 620 = 2 × 210 + 200, so 3 strips, and then 2 after the 630
            // rule.
            if (modulo == 200)
                ilPret += 1;
            else niestandardowaWysokosc = true;

            // A remainder above 90 also adds a strip, which the drawing loop narrows. For example,
            // H = 850 leaves 110 and gives 4 strips before the 630 rule.
            if ((bool)(modulo > 90) && (bool)!(modulo == 200))
                ilPret += 1;

            // From 630 up, one strip's place goes to the three thin profiles; the != 0 guard keeps
            // the count from going negative.
            if (H >= MinimalnaWysokoscPrzeslaZProfilamiWeWzorze && ilPret != 0)
                ilPret -= 1;
            return ilPret;
        }



        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            // Stored before validation so the count is present on the placeholder result too.
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilProfili);

            // On failure the element carries only the individual-design drawing plus the error
            // code set by SprawdzPoprawnosc.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            // Y grows downward. The rail's lower edge sits 45 below the insertion point; the rail
            // starts 25 right of the left channel and is 40 shorter than So.
            var pg = new ProfilGorny()
            {
                XWstaw = PktWstaw.X + szerCeownik + odsunYGora + 2 * odstepSlupaDoPoprzeczkiGornej,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So - 4 * odstepSlupaDoPoprzeczkiGornej,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(pg);


            var pd = new ProfilDolny()
            {
                XWstaw = PktWstaw.X + szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(pd);

            // Channels rise from the bottom edge and stop 10 short of the top rail's lower edge,
            // so their length is H - 55.
            var cwp = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true

            };
            elemPrzeslo.AddToList(cwp);


            // Connectors sit 5 outside each end of the span; CzyPrawe marks the right one.
            var l = new Lacznik()
            {
                pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPrawe = false
            };
            elemPrzeslo.AddToList(l);

            cwp = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X + L - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true
            };
            elemPrzeslo.AddToList(cwp);

            l = new Lacznik()
            {
                pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPrawe = true
            };
            elemPrzeslo.AddToList(l);

            double Yp = 0;
            double horizontalOffset = 0;
            double shift = 0;

            // Strips are laid from the bottom upward, each 210 above the previous one; the first
            // sits 10 above the bottom rail.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    Yp = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                }
                else
                    Yp -= rozstaw + szerProfilWyp;

                // The last strip moves up a further 210, which leaves a 220 gap between the last
                // two strips. That gap holds the three 40 profiles with 25 spacing: 25 + 40 + 25 +
                // 40 + 25 + 40 + 25 = 220.
                if (H >= MinimalnaWysokoscPrzeslaZProfilamiWeWzorze && ilPret > 1 && i == ilPret - 1)
                { //przeniesienie dołu ostatniej tasmy o (220-10)
                    Yp -= przestrzenNaProfileWzoru - rozstaw;
                }

                // The first strip absorbs the remainder by changing width, and the others shift by
                // it. With remainder 50 the first strip is 260 wide and the rest move up 60. With
                // remainder 110 the first strip is 110 wide and the rest move down 90.
                if (niestandardowaWysokosc)
                {
                    horizontalOffset = 10 + modulo;
                    shift = 0;
                    if (modulo > 90)
                    {
                        horizontalOffset = -(szerProfilWyp - modulo);
                    }
                    if (i == 0)
                    {
                        shift = horizontalOffset;
                        horizontalOffset = 0;
                    }
                }
                var tasma = new Tasma()
                {
                    XWstaw = PktWstaw.X + szerCeownik,
                    YDolnejKrawedzi = Yp - horizontalOffset,
                    DlugoscKszt = So,
                    DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                    Przekroj = "Taśma h=200",
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp + shift
                };
                elemPrzeslo.AddToList(tasma);
            }
            if (H >= MinimalnaWysokoscPrzeslaZProfilamiWeWzorze && ilPret != 0)
            {
                // Starts 25 above the top of the penultimate strip. horizontalOffset still holds
                // the value from the last loop pass, so the profiles move with the shifted strips.
                double Ytasma = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor - horizontalOffset;
                for (int i = 0; i < 3; i++)
                {
                    KsztaltownikPoziomy ksztWyp = new KsztaltownikPoziomy();

                    if (KolorCeownikow == KolorWyrobu || KolorCeownikow.ToLower() == "brak")
                    {
                        ksztWyp = new KsztaltownikPoziomy()
                        {
                            XWstaw = PktWstaw.X + szerCeownik,
                            YDolnejKrawedzi = Ytasma,
                            DlugoscKszt = So,
                            DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor
                        };
                    }
                    else//W innym kolorze, żeby nie wyglądało to nienaturalnie jasno na szarym cokole
                    {
                        ksztWyp = new KsztaltownikPoziomy()
                        {
                            XWstaw = PktWstaw.X + szerCeownik,
                            YDolnejKrawedzi = Ytasma,
                            DlugoscKszt = So,
                            DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    Ytasma -= rozstawProfilWzor + szerProfilWzor; //25 + 40

                    elemPrzeslo.AddToList(ksztWyp);
                }
            }


            //Wycięcie pod skrzynkę instalacyjną
            var ws = new ObleTix.Konstrukcje.Pozostale.SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(ws);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var sp = new ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, wymiary: SkrzynkaPocztowaInnaWymiary);
                double YsrPolSkrzynki;
                // Up to H = 1570 the mailbox sits directly under the top rail. Taller panels get a
                // Y that lies 1130 plus the box height above the bottom edge.
                if (H <= 1570)
                {
                    YsrPolSkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    YsrPolSkrzynki = PktWstaw.Y + H - 1130 - sp.GetWysokoscSkrzynki;
                }

                double XwstSkrzynki;

                XwstSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, sp.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                sp.pktWstawienia = new Point(XwstSkrzynki, YsrPolSkrzynki);
                sp.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(sp);
            }


            return elemPrzeslo;
        }
    }
}
