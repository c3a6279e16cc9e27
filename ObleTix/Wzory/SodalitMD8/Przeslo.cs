/*
 * Builds the drawing of a SodalitMD8 fence panel. It is made of a bottom profile along the whole
 * width, evenly pitched bars standing on that profile, an optional cut-out for an installation box
 * with a cross rail over it, and an optional mailbox. The constructor decodes the XML, fixes the
 * constant sizes, then counts the bars; GetElementKonstrukcji uses that count together with the
 * cut-out and mailbox values from the base class.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.SodalitMD8
{
    public class Przeslo : SodalitMD8Main, IWzory
    {
        private ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();
        }

        private void LiczParametry()
        {
            DRamy = 60;
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x80x1.5";
            rozstaw = 120;
            o1 = 60;
            // The bars fill the whole of L; o1 is the offset from the left edge to the first bar,
            // whose 40 mm width is centred on that point.
            szerWypelnienia = L;
            o1_ZakresMax = 120;
            o1_ZakresMin = 120;
            wysPG = 150; // wysokosc podstawowego gornego profilu
            wysPG2 = 250; // wysokosc gornego profilu ze slupkiem zamykanym z gory
            wysPD = 100 + DRamy; // wysokosc dolnego profilu
        }

        public void PoliczRozstaw()
        {
            // One bar per 120 mm with 40 mm kept clear at each end, e.g. L = 2000 gives
            // (int)(1880 / 120) + 1 = 16; a width under 120 cannot reach the zero-bar error because
            // the cast truncates towards zero.
            ilPret = (int)((szerWypelnienia - 2 * o1) / rozstaw) + 1;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            #region listwyPionowe
            // profil JZI100/DRamy
            ProfilRamy L6 = new ProfilDolny()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "60x100x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = szerWypelnienia,
                SzerokoscProfil = DRamy,
            };
            elemPrzeslo.AddToList(L6);

            // These bound the cross rail over the cut-out. Both start at the left edge, and the
            // end moves to the right edge only when CzyWyciacPrzesloPodSkrzynke is set, unless the
            // loop finds bars on either side of the cut-out.
            double roznXWycieciaPoczatek = PktWstaw.X;
            double roznXWycieciaKoniec = CzyWyciacPrzesloPodSkrzynke ? PktWstaw.X + szerWypelnienia : PktWstaw.X;
            for (int i = 0; i < ilPret; i++)
            {
                // KsztaltownikPionowy jest to nazwa wyjatkowo niefortunna, bo tego uzywam na zrobienie wypelnien nieza√≥lezie od
				// ich ulozenia 
                KsztaltownikPionowy prPion = new KsztaltownikPionowy()
                {
                    DlugoscKszt = H - DRamy,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                    Przekroj = ProfilWypelnienia
                };

                // A bar whose 40 mm width overlaps the cut-out keeps its top at PktWstaw.Y, but
                // its bottom is lifted to WysWycieciaPodSkrzynke + 100 above the bottom edge, e.g.
                // H = 1500 with a 300 cut-out gives a 1100 mm bar instead of 1440.
                if ((PktWstaw.X + o1 + i * rozstaw + (szerProfilWyp / 2) > XWycieciaPodSkrzynke) &&
                    (PktWstaw.X + o1 + i * rozstaw - (szerProfilWyp / 2) < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke))
                {
                    prPion.YDolnejKrawedziKszt = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100);
                    prPion.DlugoscKszt -= WysWycieciaPodSkrzynke + 100 - DRamy;
                }

                // Records the right edge of the last bar before the cut-out start, e.g. with
                // PktWstaw.X = 0 and XWycieciaPodSkrzynke = 500, the bar at 420 has its right edge
                // at 440 and the next bar's right edge is at 560, so the rail starts at 440.
                if ((PktWstaw.X + o1 + (i * rozstaw) + (szerProfilWyp / 2) <= XWycieciaPodSkrzynke) &&
                    (PktWstaw.X + o1 + ((i + 1) * rozstaw) + (szerProfilWyp / 2) >= XWycieciaPodSkrzynke))
                {
                    roznXWycieciaPoczatek = PktWstaw.X + o1 + (i * rozstaw) + (szerProfilWyp / 2);
                }

                // Records the left edge of the next bar past the cut-out end as the end of the
                // rail; if no bar matches, the rail runs to the panel edge.
                if ((PktWstaw.X + o1 + (i * rozstaw) - (szerProfilWyp / 2) < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke) &&
                    (PktWstaw.X + o1 + ((i + 1) * rozstaw) + (szerProfilWyp / 2) >= XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke))
                {
                    roznXWycieciaKoniec = PktWstaw.X + o1 + ((i + 1) * rozstaw) - (szerProfilWyp / 2);
                }

                // Each bar gets its cap at the top edge, and the cap returned by
                // WybierzZakonczeniePreta is the one added.
                ZakonczeniePreta z = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + i * rozstaw, PktWstaw.Y))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };

                z = z.WybierzZakonczeniePreta();
                elemPrzeslo.AddToList(prPion);
                elemPrzeslo.AddToList(z);
            }

            // The cut-out marker and the cross rail are added on every call, sized from the base
            // class cut-out values; the rail is mounted at the same Y as the lifted bar bottoms.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            Poprzeczka porzeczkaPodSkrzynke = new PoprzeczkaDolna()
            {
                Dp = roznXWycieciaKoniec - roznXWycieciaPoczatek,
                Gp = 40,
                X = roznXWycieciaPoczatek,
                wysokoscMontazu = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100),
                RysowacWypelnienie = true
            };
            elemPrzeslo.AddToList(porzeczkaPodSkrzynke);
            #endregion

            #region SkrzynkaNaListy
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double pktWstaw_Y, pktWstaw_X;
                // The starting Y depends on H, while X is always replaced by
                // WyznaczXPolozeniaSkrzynka placed across the full width L.
                if (H <= 1700)
                {
                    pktWstaw_X = pktWstaw_Y = PktWstaw.Y + H - H1;
                }
                else
                {
                    pktWstaw_X = pktWstaw_Y = PktWstaw.Y + wysPG + DRamy;
                }

                pktWstaw_X = pktWstaw_Y;

                pktWstaw_X = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);

                // Closed ends start from wysPG + DRamy = 210 below the top edge, then apply the
                // same H bands as the gate, except that 1600 < H ≤ 1800 uses DRamy + wysPG2 = 310
                // without the gate's extra 5 mm.
                if (CzyZakonczenieZamkniete)
                {
                    pktWstaw_Y = PktWstaw.Y + wysPG + DRamy;
                    if ((H > 1500) && (H <= 1600))
                    {
                        pktWstaw_Y = PktWstaw.Y + H - 1450;
                    }
                    else if ((H > 1600) && (H <= 1800))
                    {
                        pktWstaw_Y = PktWstaw.Y + DRamy + wysPG2;
                    }
                    else if (H > 1800)
                    {
                        pktWstaw_Y = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynka.pktWstawienia = new Point(pktWstaw_X, pktWstaw_Y);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            #endregion

            return elemPrzeslo;
        }
    }
}
