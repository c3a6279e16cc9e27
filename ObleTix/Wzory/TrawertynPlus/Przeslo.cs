/*
 * Builds the drawing of a fence panel for this pattern from parameters decoded from XML. It uses
 * the same strip layout as the gate leaf but has no hinges or lock. The constructor fixes the
 * sizes and counts the strips. GetElementKonstrukcji then places the rails, the end channels with
 * their connectors, the strips and connecting channels, a mailbox cutout and, if one is chosen,
 * the mailbox. Y grows downward from the top at PktWstaw.Y.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.TrawertynPlus
{
    internal class Przeslo : TrawertynPlusMain
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call.
        /// </summary>
        ElementKonstrukcji elemPrzeslo;

        /// <summary>
        /// LiczParametry must run before PoliczTasmyWypelnienia, which reads DRamy and the vertical
        /// offsets.
        /// </summary>
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;  // od dolnej krawedzi dolnej poprzeczki, lustra trawertynu
            odsunYGora = 5; // od gornej  krawedzi gornej poprzeczki, lustra trawertynu
            szerProfilWyp = 30d; //szerPofiluWypelnienia
            rozstaw = 1.0d;
            szerTasmy = 200d; // szerokosc tasmy wypelnienia
            szerTasmyRys = 190d; // szerokosc tasmy wypelnienia rysowana
            rozstawMiedzyTasmami200 = 22d; //rozstaw pomiedzy tasmami wlasciwymi

            // Clear width is L less the two 35 mm end channels, so L = 2000 gives 1930.
            So = L - 2 * szerCeownik;
            DRamy = 40;

            wsuniecieProfliWyp = 30;
            // Gap between the top of the end channels and the top rail; it also sets how far the
            // top rail is shortened.
            odstepSlupaDoPoprzeczkiGornej = 10;
        }

        private int PoliczTasmyWypelnienia()
        {
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;

            if (H <= 310)
            {
                o1 = 10;
            }
            else if (H <= 530)
            {
                o1 = 9;
            }
            else if (H <= 750)
            {
                o1 = 8;
            }
            else if (H <= 970)
            {
                o1 = 7;
            }
            else if (H <= 1190)
            {
                o1 = 6;
            }
            else if (H <= 1410)
            {
                o1 = 5;
            }
            else if (H <= 1630)
            {
                o1 = 4;
            }
            else if (H <= 1850)
            {
                o1 = 3;
            }
            else
            {
                o1 = 3;
            }

            // Same bands and count as the gate leaf: H = 1200 gives 1120 / 220 = 5.09, so 5
            // strips.
            ilPret = (int)Math.Round((H - 80) / 220d);
            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Inner corner under the top rail: just right of the left channel and 45 mm below the
            // top.
            var bokSlupa = new Point(PktWstaw.X + szerCeownik, PktWstaw.Y + odsunYGora + DRamy);

            // The top rail starts 25 mm right of the left channel (2 * 10 + 5) and is 40 mm
            // shorter than So, so it stops 15 mm short of the right channel.
            var pr_gorny = new ProfilGorny { XWstaw = bokSlupa.X + 2 * odstepSlupaDoPoprzeczkiGornej + odsunYGora, YDolnejKrawedzi = bokSlupa.Y, PrzekrojProfil = "40x20x1.5", RysowacWypelnienie = true, DlugoscProfil = So - 4 * odstepSlupaDoPoprzeczkiGornej, SzerokoscProfil = DRamy };
            elemPrzeslo.AddToList(pr_gorny);
            // The bottom rail spans the full So, ending 5 mm above the bottom edge.
            var pr_dolny = new ProfilDolny { XWstaw = PktWstaw.X + szerCeownik, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol, PrzekrojProfil = "40x20x1.5", RysowacWypelnienie = true, DlugoscProfil = So, SzerokoscProfil = DRamy };
            elemPrzeslo.AddToList(pr_dolny);

            // End channels stand on the bottom edge and stop 10 mm below the top rail's lower
            // edge; H = 1200 gives 1200 - 55 = 1145 mm. The connectors sit 5 mm outside each end
            // at the top.
            var slup_lewy = new CeownikWypelnieniaPionowy { XWstaw = PktWstaw.X, YDolnejKrawedzi = PktWstaw.Y + H, Przekroj = "Ceownik 35x35 + Ceownik 25x20", SzerokoscRys = szerCeownik, DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej), DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej), RysowacWypelnienie = true };
            elemPrzeslo.AddToList(slup_lewy);
            var lacznik_lewy = new Lacznik { pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y), CzyPrawe = false };
            elemPrzeslo.AddToList(lacznik_lewy);

            var slup_prawy = new CeownikWypelnieniaPionowy { XWstaw = PktWstaw.X + L - szerCeownik, YDolnejKrawedzi = PktWstaw.Y + H, Przekroj = "Ceownik 35x35 + Ceownik 25x20", SzerokoscRys = szerCeownik, DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej), DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej), RysowacWypelnienie = true };
            elemPrzeslo.AddToList(slup_prawy);
            var lacznik_prawy = new Lacznik { pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y), CzyPrawe = true };
            elemPrzeslo.AddToList(lacznik_prawy);

            double poziomWyp = 0d;
            double odl = 0d;
            double dodHeight = 0d;
            for (int i = 0; i < ilPret; i++)
            {
                // Here dodHeight holds the remainder H - 90 - 220 * ilPret and odl the extra
                // height of the first strip. The first strip absorbs the remainder and the others
                // move up by it; H = 1200 with 5 strips leaves 10, so the first strip is 210 mm.
                poziomWyp = (i == 0) ? PktWstaw.Y + H - odsunYDol - DRamy - o1 : poziomWyp - rozstawMiedzyTasmami200 - szerTasmy;
                odl = 0;
                dodHeight = H - (90 + 220 * ilPret);
                if (dodHeight > 100)
                {
                    dodHeight = -(90 + 220 * ilPret - H);
                }
                if (i == 0)
                {
                    odl = dodHeight;
                    dodHeight = 0;
                }
                // Strips span So between the end channels, and the real length adds 30 mm of
                // insertion at each end.
                var tasma = new Tasma { XWstaw = PktWstaw.X + szerCeownik, YDolnejKrawedzi = poziomWyp - dodHeight, DlugoscKszt = So, DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp, Przekroj = "Taśma h=200", RysowacWypelnienie = true, SzerokoscKszt = szerTasmy + odl, DolnaLiniaPrzerywana = i != 0, PrzeslonietaNaWysokosc = i == 0 ? 0 : (int)(szerTasmy - szerTasmyRys) };
                elemPrzeslo.AddToList(tasma);
            }

            // ilPret - 1 connecting channels sit 1 mm above each strip at a 222 mm pitch, moved up
            // by the remainder left in dodHeight. RAL9006POLYSK draws them dark grey.
            for (int i = 0; i < ilPret; i++)
            {
                poziomWyp = (i == 0) ? PktWstaw.Y + H - odsunYDol - DRamy - o1 - szerTasmy - rozstaw : poziomWyp - szerProfilWyp - szerTasmyRys - 2 * rozstaw;
                if (i < ilPret - 1)
                {
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        var slup2 = new KsztaltownikPoziomy { XWstaw = PktWstaw.X + szerCeownik, YDolnejKrawedzi = poziomWyp - dodHeight, DlugoscKszt = So, DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp, Przekroj = "Ceownik 30x18", RysowacWypelnienie = true, SzerokoscKszt = szerProfilWyp, Kolor = System.Windows.Media.Brushes.DarkGray };
                        elemPrzeslo.AddToList(slup2);
                    }
                    else
                    {
                        var slup2 = new KsztaltownikPoziomy { XWstaw = PktWstaw.X + szerCeownik, YDolnejKrawedzi = poziomWyp - dodHeight, DlugoscKszt = So, DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp, Przekroj = "Ceownik 30x18", RysowacWypelnienie = true, SzerokoscKszt = szerProfilWyp };
                        elemPrzeslo.AddToList(slup2);
                    }
                    
                }
            }

            // The mailbox cutout is added even when no mailbox is chosen; its X and size come from
            // the base properties.
            var wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,
            };
            elemPrzeslo.AddToList(wyciecie);

            // Placed as in the gate leaf, except that above H = 1600 the lower edge is 1130 mm
            // above the bottom and X is measured from the panel's outer left edge.
            if(SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double pktW_Y = 0d;
                if (H <= 1600)
                {
                    pktW_Y = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    pktW_Y = PktWstaw.Y + H - 1130d - skrzynkaNaListy.GetWysokoscSkrzynki;
                }
                var pktW_X = this.WyznaczXPolozeniaSkrzynka(this.PktWstaw.X, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynkaNaListy.pktWstawienia = new System.Windows.Point(pktW_X, pktW_Y);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynkaNaListy);
            }
            return elemPrzeslo;
        }

    }
}
