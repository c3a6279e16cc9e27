/*
 * Builds a stack of horizontal segments filling a rectangle of width szerZaluzja and height
 * wysZaluzja below pktWstawienia. The constructor stores its inputs and calls
 * WyznaczParametryZaluzji, which sets segment heights from TypElementu and czyFalbana and derives
 * iloscSegmentow and, for BramaPrzesuwna, ileBlachNizejRamka from wysZaluzja. RysujZaluzja walks
 * the segments toward larger Y. At index ileBlachNizejRamka+3 it draws a special shape, then
 * restarts the walk to draw regular segments and divider lines. Changing public fields after
 * construction does not recompute the segment count.
 */
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class ZaluzjaBeryl:ElementWypelnienia
    {
        public Point pktWstawienia;
        public double wysSegmentZaluzji = 110;//100+10 zachodzenia
        /// <summary>
        /// Every segment after the first advances by this visible height. The first segment
        /// advances by wysSegmentZaluzji, which includes the overlap.
        /// </summary>
        public double wysSegmentZaluzjiWidoczny = 100;
        public double szerZaluzja;
        public double wysZaluzja;
        readonly double wysZakladka = 10;
        /// <summary>
        /// Captured before WyznaczParametryZaluzji runs, so it keeps the initial 100 even when the
        /// type changes the visible height.
        /// </summary>
        public double wysSegmentObliczony;
        public int iloscSegmentow;
        /// <summary>
        /// Offset used to place the special shape and the narrowed handle segments. It stays 0
        /// unless set for BramaPrzesuwna, which puts the special shape at s=3.
        /// </summary>
        public int ileBlachNizejRamka;


        private readonly double odsunGora;
        private readonly TypElementu typElementu;
        private readonly bool czyFalbana = false;
        private readonly bool BramaZKlamka = false;
        public ZaluzjaBeryl(double pktWstawieniaX, double pktWstawieniaY,double szerZaluzja, double wysZaluzja, double odsunGora, TypElementu typElementu, bool czyFalbana = false, bool BramaZKlamka = false)
        {
            wysSegmentObliczony = wysSegmentZaluzjiWidoczny;
            pktWstawienia = new Point(pktWstawieniaX, pktWstawieniaY);
            this.szerZaluzja = szerZaluzja;
            this.wysZaluzja = wysZaluzja;
            this.odsunGora = odsunGora;
            this.typElementu = typElementu;
            this.czyFalbana = czyFalbana;
            this.BramaZKlamka = BramaZKlamka;
            WyznaczParametryZaluzji();
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujZaluzja();
        }
        private void WyznaczParametryZaluzji()
        {
            
            if (typElementu == TypElementu.Furtka ||
                typElementu == TypElementu.BramaDwuskrzydlowa ||
                typElementu == TypElementu.BramaDwuskrzydlowa
                )
            {
                wysSegmentZaluzji = 110;
                wysSegmentZaluzjiWidoczny = 100;
            }

            else if(typElementu == TypElementu.BramaPrzesuwna)
            {
                if (czyFalbana)
                {
                    // Example: a falbana sliding gate with wysZaluzja=640 gets a visible height of
                    // 90, while one of 740 or more gets 95.
                    if (wysZaluzja < 740)
                    {
                        wysSegmentZaluzji = 110;
                        wysSegmentZaluzjiWidoczny = 90;
                    }
                    else
                    {
                        wysSegmentZaluzji = 110;
                        wysSegmentZaluzjiWidoczny = 95;
                    }
                }
                else
                {
                    wysSegmentZaluzji = 110;
                    wysSegmentZaluzjiWidoczny = 100;
                }


            }


            if(typElementu == TypElementu.BramaPrzesuwna)
            {
                if (!czyFalbana)
                {
                    //Brama przesuwna standardowa
                    //***************************

                    //formuła na ilość blaszek
                    iloscSegmentow = (int)((wysZaluzja - 380) / 100) + 3;
                    // Only heights on the 100 step from 380 give segments. For example, 980 gives
                    // (600/100)+3=9 segments, while 1000 leaves a remainder of 20 and yields 0.
                    if ((wysZaluzja - 380) % 100 != 0)
                    {
                        iloscSegmentow = 0;
                    }

                    // Example: 980 gives 9 segments and max(0,9-10)=0. A height of 1480 gives 14
                    // segments and 4.
                    ileBlachNizejRamka = Math.Max(0, iloscSegmentow - 10);
                }
                else
                {
                    //*Brama przesuwna Falbana
                    //*************************
                    iloscSegmentow = (int)((wysZaluzja - 240) / 100) + 2;
                    if ((wysZaluzja - 240) % 100 != 0)
                    {
                        iloscSegmentow = 0;
                    }
                    // At 3 or fewer segments this is not assigned and keeps its earlier value.
                    // Example: 640 gives (400/100)+2=6 segments and max(0,6-9)=0.
                    if (iloscSegmentow > 3)
                    {
                        ileBlachNizejRamka =Math.Max(0, iloscSegmentow - 9);
                    }

                }
            }
            else if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                // Example: 910 gives (400/100)+4=8 segments. Below 510, C# truncation and
                // remainder signs still apply: 410 gives (int)(-1)+4=3 with remainder 0.
                iloscSegmentow = (int)((wysZaluzja - 510) / 100) + 4;
                if ((wysZaluzja - 510) % 100 != 0)
                {
                    iloscSegmentow = 0;
                }
            }
            else if (typElementu == TypElementu.Furtka)
            {
                iloscSegmentow = (int)((wysZaluzja - 510) / 100) + 4;
                if ((wysZaluzja - 510) % 100 != 0)
                {
                    iloscSegmentow = 0;
                }
            }
            else if (typElementu == TypElementu.BramaDwuskrzydlowa)
            {
                iloscSegmentow = (int)((wysZaluzja - 510) / 100) + 4;
                if ((wysZaluzja - 510) % 100 != 0)
                {
                    iloscSegmentow = 0;
                }
            }


        }

        private List<ObiektRysunku> RysujZaluzja()
        {
            // Subtracted from the bottom limit when the last segment would overrun wysZaluzja.
            double odsun = odsunGora;

            List<ObiektRysunku> lista = new List<ObiektRysunku>();

            // In the first pass czyOdlozyc is false, so only divider lines are drawn until the
            // special index is reached. That shape sets czyOdlozyc and nastepnaBlaszka, and the
            // restarted pass then draws regular segments at every other index. If iloscSegmentow
            // never reaches the special index, there is no restart and no segment shapes are
            // drawn; with 0 segments the list is empty.
            bool czyOdlozyc = false;
            bool nastepnaBlaszka = true;

            while (nastepnaBlaszka)
            {
                nastepnaBlaszka = false;
                // Positions are reset here, so a restarted pass begins again from pktWstawienia.
                double pktWstawX = pktWstawienia.X;
                double szer = szerZaluzja;

                double pktWstawY = pktWstawienia.Y;
                double obecPktWstawYWierzch = pktWstawY - wysZakladka;
                double wysSegmEtapu = wysSegmentZaluzji;
                // The bound is inclusive, giving iloscSegmentow+1 iterations.
                for (int s = 0; s <= iloscSegmentow; s++)
                {
                    if (s == 0)
                    {
                        pktWstawY += wysSegmentZaluzji;
                        wysSegmEtapu = wysSegmentZaluzji;
                    }
                    else
                    {
                        pktWstawY += wysSegmentZaluzjiWidoczny;
                        wysSegmEtapu = wysSegmentZaluzjiWidoczny;

                        // Clamps the last segment. Example: Y0=0, wysZaluzja=980, odsun=0. At s=9,
                        // pktWstawY=110+900=1010, so the segment height becomes 100-1010+980=70
                        // and its bottom is 980.
                        if (pktWstawY > pktWstawienia.Y + wysZaluzja)
                        {
                            wysSegmEtapu = wysSegmentZaluzjiWidoczny - pktWstawY + pktWstawienia.Y + wysZaluzja - odsun;
                            pktWstawY = pktWstawienia.Y + wysZaluzja - odsun;
                        }

                        // The divider sits at the segment top minus the overlap. Example: at s=1,
                        // 210-100-10=100, which lies 10 inside the first segment's 110.
                        obecPktWstawYWierzch = pktWstawY - wysSegmEtapu - (wysSegmentZaluzji - wysSegmentZaluzjiWidoczny);

                    }

                    double pktWstawDolX = pktWstawX;

                    double szerDol = szer;
                    // For the three segments after ileBlachNizejRamka, the left edge moves 155
                    // inward, with the sign following szerZaluzja. For example, a width of 2000
                    // becomes 1845 starting at X+155, and -2000 becomes -1845 starting at X-155.
                    if (typElementu == TypElementu.BramaPrzesuwna && BramaZKlamka)
                    {
                        if (s == ileBlachNizejRamka + 1 || s == ileBlachNizejRamka + 2 || s == ileBlachNizejRamka + 3)
                        {
                            int powiekszanie = szerZaluzja > 0 ? 1 : -1;

                            pktWstawDolX += powiekszanie * 155;
                            szerDol = szer - (powiekszanie * 155);
                        }
                    }

                    if (s == ileBlachNizejRamka + 3 && !czyOdlozyc)
                    {


                        Point pktDLD = new Point(pktWstawDolX, pktWstawY);
                        // The top matches the divider's top, so the special shape includes the
                        // overlap band above the segment.
                        Point pktDLG = new Point(pktWstawDolX, pktWstawY - wysSegmEtapu - wysSegmentZaluzji
                            + wysSegmentZaluzjiWidoczny);
                        Point pktDPG = new Point(pktWstawDolX + szerDol, pktDLG.Y);
                        Point pktDPD = new Point(pktDPG.X, pktDLD.Y);


                        Ksztalt szczotkaDol = new Ksztalt(true, true, 2);
                        szczotkaDol.DodajDoObwiedni(new Linia(pktDLD, pktDLG, false));
                        szczotkaDol.DodajDoObwiedni(new Linia(pktDLG, pktDPG, false));
                        szczotkaDol.DodajDoObwiedni(new Linia(pktDPG, pktDPD, false));
                        szczotkaDol.DodajDoObwiedni(new Linia(pktDPD, pktDLD, false));
                        lista.Add(szczotkaDol);

                        czyOdlozyc = true;
                        nastepnaBlaszka = true;
                        // Leaving the for loop with nastepnaBlaszka set makes the while loop run a
                        // second full pass.
                        break;
                    }
                    else if (!(s == ileBlachNizejRamka + 3) && czyOdlozyc)
                    {
                        // A regular segment is a filled section whose bottom is pktWstawY and
                        // whose height is the current segment height, so it spans
                        // pktWstawY-wysSegmEtapu to pktWstawY.
                        KsztaltownikPoziomy szczotka = new KsztaltownikPoziomy()
                        {
                            XWstaw = pktWstawDolX,
                            YDolnejKrawedzi = pktWstawY,
                            DlugoscKszt = szerDol,
                            DlugoscRzeczywista = szerDol,
                            Przekroj = "100x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = wysSegmEtapu,
                        };
                        lista.AddRange(szczotka.GetListaPrymitywow());
                    }

                    // A divider line is drawn across the segment's possibly narrowed width at its
                    // top edge for every segment after the first.
                    if (s > 0)
                    {
                        Linia walek = new Linia(new Point(pktWstawDolX, obecPktWstawYWierzch)
                            , new Point(pktWstawDolX + szerDol, obecPktWstawYWierzch), true);
                        lista.Add(walek);
                    }


                }
            }
            return lista;

        }
    }
}
