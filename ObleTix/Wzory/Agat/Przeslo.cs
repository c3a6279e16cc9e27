/*
 * Builds the drawing of a fence panel in the Agat vertical-bar pattern from decoded XML
 * parameters. The constructor sets frame depth, crossbar profile and distances, then
 * VerticalSpacing fits the bar count, spacing and first-bar gap to the full width L.
 * GetElementKonstrukcji draws crossbars across L, bars with arch heights and end pieces, a mailbox
 * cutout and optionally a mailbox, all measured from PktWstaw with Y growing downward.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Agat
{
    public class Przeslo : AgatMain
    {
        /// <summary>
        /// Filled anew on every GetElementKonstrukcji call.
        /// </summary>
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// LiczParametry must run first, because PoliczRozstaw reads the width, gap range and
        /// starting spacing it sets.
        /// </summary>
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();            
        }

        /// <summary>
        /// Frame depth and crossbar profile per variant. For v15_15 the crossbar wall is thicker when
        /// L is over 1000.
        /// </summary>
        private void LiczParametry()
        {
            UstawProfilWypelnienia();

            switch (WariantAgat)
            {
                case WariantWypelnieniaAgat.v15_15:
                    DRamy = 25;
                    ProfilPoprzeczki = L <= 1000 ? "25x25x1,2" : "25x25x1,5";
                    break;
                case WariantWypelnieniaAgat.v20_20:
                    DRamy = 30;
                    ProfilPoprzeczki = @"50x30x1.5";
                    break;
                case WariantWypelnieniaAgat.v25_25:
                    DRamy = 30;
                    ProfilPoprzeczki = @"50x30x1.5";
                    break;
                default:
                    break;
            }
            rozstaw = 112.2;
            szerWypelnienia = L;
            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;
            wysPG = 150;
            wysPG2 = 250;
            wysPD = 100 + DRamy;

            // With a closed end the top crossbar is at the top edge, the bottom one sits flush
            // with the bottom edge, and the additional crossbar distance grows by DRamy.
            if (CzyZakonczenieZamkniete)
            {
                wysPG = 0;
                wysPG2 = 250 + DRamy;
                wysPD = DRamy;
            }

            // H1 is the straight height below the arch.
            if (CzyLuk)
                H1 = H - (wysLuku);
            else
                H1 = H;
        }      

        /// <summary>
        /// Passes the gap range, the current spacing (112.2 after LiczParametry) and the width L to
        /// VerticalSpacing, then copies back the count, spacing and first gap o1.
        /// </summary>
        public void PoliczRozstaw()
        {
            VerticalSpacing vs = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstaw, 2);
            vs.SetWidth(szerWypelnienia);
            ilPret = vs.BarCount;
            rozstaw = vs.BarSpacing;
            o1 = vs.SpacingToFirstBar;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Crossbars in this list go to each bar; with a closed end the top and bottom ones are
            // left out.
            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>();
            Poprzeczka pgp = new PoprzeczkaGorna
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemPrzeslo.AddToList(pgp);
            if (!CzyZakonczenieZamkniete)
                poprzeczkiKolizyjne.Add(pgp);

            Poprzeczka p = new PoprzeczkaDolna
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemPrzeslo.AddToList(p);
            if (!CzyZakonczenieZamkniete)
                poprzeczkiKolizyjne.Add(p);

            // Tall panels get a crossbar wysPG + wysPG2 below the top, with a fixed depth of 25
            // instead of DRamy.
            if (H > 1700 || (CzyZakonczenieZamkniete && H > 1600))
            {
                Poprzeczka pd = new PoprzeczkaDodatkowa
                {
                    Dp = L,
                    Gp = 25,
                    X = PktWstaw.X,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
                };
                elemPrzeslo.AddToList(pd);
                poprzeczkiKolizyjne.Add(pd);
            }

            // The width minus both side gaps and one bar width, which is the span between the
            // first and last bar positions.
            double szerWypPrzesla = L - (o1 * 2) - szerProfilWyp;
            LukWzoru LukWzoru;
            if (CzyLuk)
                LukWzoru = new LukWzoru(150, szerWypPrzesla, H);
            else
                LukWzoru = new LukWzoru(0, szerWypPrzesla, H);

            for (int i = 0; i < ilPret; i++)
            {
                double WysKszt = 0;
                double przesunZLewejKrawedzi = 0;
                double delta = 0;
                double przeslo_x_srodek = PktWstaw.X + (L/2);
                double xKszt = PktWstaw.X + o1 + (i * rozstaw);
                delta = WyznaczDeltaDlaRysowaniaPretow(xKszt, przeslo_x_srodek, TypElementu.Przeslo, 0);

                // Half that span minus i × rozstaw, plus delta, which is the offset from the span
                // centre; for i = 0 it is half the span plus delta.
                przesunZLewejKrawedzi = (szerWypPrzesla / 2) - (i * rozstaw) + delta;
                WysKszt = LukWzoru.LiczDlugoscProfiluWPozycji(przesunZLewejKrawedzi);


                ZakonczeniePreta z = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + (i * rozstaw), PktWstaw.Y + H - WysKszt));
                z.grot = ZakonczeniePretow;
                z = z.WybierzZakonczeniePreta();
                KsztaltownikPionowy kp = new KsztaltownikPionowy
                {
                    DlugoscKszt = (WysKszt) - z.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + o1 + (i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia,
                };

                // With a closed end the bars fit between the crossbars: they are shortened by 2 ×
                // DRamy and raised by DRamy. Bar ends are still added, unlike in the gate.
                if (CzyZakonczenieZamkniete)
                {
                    kp.DlugoscKszt -= 2 * DRamy;
                    kp.YDolnejKrawedziKszt -= DRamy;
                }

                elemPrzeslo.AddToList(kp);
                elemPrzeslo.AddToList(z);
            }

            // The cutout is added every time, at the bottom edge, with size and x taken from
            // inherited fields.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,
            };
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki;                
                // Up to 1700 the mailbox is at the top of the straight part (PktWstaw.Y + H − H1);
                // taller panels put it just under the top crossbar.
                if (H <= 1700)
                {
                    ySkrzynki = PktWstaw.Y + H - H1;
                }
                else
                {
                    ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                }

                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy, 0);

                // A closed end overrides this: the default is below the top crossbar, 1450 above
                // the bottom for 1500 to 1600 and over 1800, and directly below the additional
                // crossbar for 1600 to 1800.
                if (CzyZakonczenieZamkniete)
                {
                    ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                    if (H > 1500 && H <= 1600)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        ySkrzynki = PktWstaw.Y + DRamy + wysPG2;
                    }
                    else if (H > 1800)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
