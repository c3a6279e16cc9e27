/*
 * Builds the drawing of a fence panel from XML parameters. The constructor decodes the XML, fixes
 * the frame and bar dimensions and the rail heights, and then counts how many bars fit in the
 * width L. GetElementKonstrukcji validates through the base class and lays a bottom profile across
 * the whole width, bars standing on it at a 100 pitch, a cut-out, a cross bar over the cut-out and
 * an optional mailbox. Bars that overlap the cut-out are shortened from below. The same loop also
 * records the nearest bar edges on each side of the cut-out in x1 and x2, and these set where the
 * cross bar starts and how wide it is.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.SodalitMD3
{
    public class Przeslo: SodalitMD3Main
    {
        ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();
        }

        /// <summary>
        /// The bar axis starts 50 from the left edge. The allowed range for o1 is pinned at 100 on
        /// both ends.
        /// </summary>
        private void LiczParametry()
        {
            DRamy = 60;
            szerProfilWyp = 40;
            rozstaw = 100;
            o1 = 50;

            szerWypelnienia = L;

            o1_ZakresMax = 100;
            o1_ZakresMin = 100;

            wysPG = 150;
            wysPG2 = 250;
            // The lower rail height includes the frame depth: 100 + 60 = 160.
            wysPD = 100 + DRamy;
        }

        public void PoliczRozstaw()
        {
            // Bars whose right edge stays within the panel: L = 1000 gives (930 / 100) + 1 = 10 bars.
            ilPret = (int)((szerWypelnienia - (o1 + szerProfilWyp / 2)) / rozstaw) + 1;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            if (!SprawdzPoprawnosc(ref elemPrzeslo)) { elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania()); return elemPrzeslo; }

            // The bottom profile spans the whole width L at the bottom edge, raised by odsunYDol.
            ProfilRamy dr = new ProfilDolny
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "60x100x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = szerWypelnienia,
                SzerokoscProfil = DRamy,
            };
            elemPrzeslo.AddToList(dr);

            double x1 = PktWstaw.X;
            // Without a requested cut-out, x2 starts equal to x1, so the cross bar width stays 0
            // unless a bar bracket moves one of them.
            double x2 = CzyWyciacPrzesloPodSkrzynke ? PktWstaw.X + szerWypelnienia : PktWstaw.X;
            for (int i = 0; i < ilPret; i++)
            {
                KsztaltownikPionowy kp = new KsztaltownikPionowy
                {
                    DlugoscKszt = this.H - DRamy,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                    Przekroj = ProfilWypelnienia
                };
                // The bar spans the centre ± 20. When it overlaps the cut-out range, its bottom is
                // raised to WysWycieciaPodSkrzynke + 100 and its length is cut by the same amount
                // less DRamy, so the top stays at PktWstaw.Y. A cut-out height of 300 puts the
                // bottom 400 above the base.
                if (PktWstaw.X + o1 + i * rozstaw + szerProfilWyp / 2 > XWycieciaPodSkrzynke && PktWstaw.X + o1 + i * rozstaw - szerProfilWyp / 2 < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke)
                {
                    kp.YDolnejKrawedziKszt = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100);
                    kp.DlugoscKszt -= WysWycieciaPodSkrzynke + 100 - DRamy;
                }

                // Bar i lies fully left of the cut-out, and the next bar's right edge reaches its
                // start. The right edge of bar i becomes the cross bar's left end.
                if (PktWstaw.X + o1 + i * rozstaw + szerProfilWyp / 2 <= XWycieciaPodSkrzynke && PktWstaw.X + o1 + (i + 1) * rozstaw + szerProfilWyp / 2 >= XWycieciaPodSkrzynke)
                {
                    x1 = PktWstaw.X + o1 + i * rozstaw + szerProfilWyp / 2;
                }
                // The next bar's right edge passes the cut-out's end. That bar's left edge becomes
                // the cross bar's right end. A later bar that also matches overwrites it.
                if (PktWstaw.X + o1 + i * rozstaw - szerProfilWyp / 2 < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke && PktWstaw.X + o1 + (i + 1) * rozstaw + szerProfilWyp / 2 >= XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke)
                {
                    x2 = PktWstaw.X + o1 + (i + 1) * rozstaw - szerProfilWyp / 2;
                }

                ZakonczeniePreta zp = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + i * rozstaw, PktWstaw.Y))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp,
                };
                zp = zp.WybierzZakonczeniePreta();

                elemPrzeslo.AddToList(kp);
                elemPrzeslo.AddToList(zp);
            }

            // The cut-out is drawn from the bottom edge and is added whether or not a cut-out was
            // requested.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            // If no bar brackets the cut-out, x1 or x2 stays at the panel edge and the cross bar width
            // is computed from that.
            Poprzeczka pd = new PoprzeczkaDolna
            {
                Dp = x2 - x1,
                Gp = 40,
                X = x1,
                wysokoscMontazu = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100),
                RysowacWypelnienie = true
            };
            elemPrzeslo.AddToList(pd);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy sn = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double y;
                // Up to 1700 the box top follows H1 from the base class. Above that it sits wysPG
                // + DRamy, which is 210, below the top edge.
                if (H <= 1700)
                {
                    y = PktWstaw.Y + H - H1;
                }
                else
                {
                    y = PktWstaw.Y + wysPG + DRamy;
                }
                // The horizontal position is found over the full panel width L.
                double x1s = WyznaczXPolozeniaSkrzynka(PktWstaw.X, sn.GetSzerokoscSkrzynki, this.L, RodzajWzoru.pionowy);

                if (CzyZakonczenieZamkniete)
                {
                    // A closed top resets to the 210 default first, then applies the height bands.
                    // From 1600 to 1800 it uses wysPG2 without the gate's extra 5.
                    y = PktWstaw.Y + wysPG + DRamy;
                    if (H > 1500 && H <= 1600)
                    {
                        y = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        y = PktWstaw.Y + DRamy + wysPG2;
                    }
                    else if (H > 1800)
                    {
                        y = PktWstaw.Y + H - 1450;
                    }
                }

                sn.pktWstawienia = new Point(x1s, y);
                sn.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(sn);
            }

            return elemPrzeslo;
        }
    }
}
