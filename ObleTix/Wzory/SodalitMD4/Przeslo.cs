/*
 * Builds the drawing of a SodalitMD4 fence panel: a bottom profile across the full width L, evenly
 * spaced vertical bars with end caps, and a cutout for a utility box bridged by a rail. The
 * constructor reads the XML and fixes sizes and offsets in LiczParametry. Only then does
 * PoliczRozstaw count the bars, since it needs szerWypelnienia and o1. GetElementKonstrukcji
 * validates first and, on failure, returns only a placeholder.
 */
using System.Windows;

namespace ObleTix.Wzory.SodalitMD4

{
    public class Przeslo : SodalitMD4Main
    {

        private Konstrukcje.ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml) 
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();
        }

        void LiczParametry()
        {
            DRamy = 60;

            szerProfilWyp = 40;
            ProfilWypelnienia = "40x80x1.5";
            rozstaw = 120;
            // The first bar centre is DRamy (60) in from the left edge, and the o1 range is pinned
            // to 120 at both ends.
            o1 = DRamy;
            szerWypelnienia = L;

            o1_ZakresMax = 120;
            o1_ZakresMin = 120;

            wysPG = 150;
            wysPG2 = 250;
            // Bottom band height is 100 plus the frame width, giving 160.
            wysPD = 100 + DRamy;

        }


        public void PoliczRozstaw()
        {
            // Bars fit with 40 mm kept clear at each end. Example: L=2000 gives (1880/120)+1=16
            // bars.
            ilPret = (int)((szerWypelnienia - 2 * o1) / rozstaw) + 1;
        }


        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new Konstrukcje.ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // profil dolny
            Konstrukcje.Rama.ProfilRamy profDolny = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y+ H - odsunYDol,
                PrzekrojProfil = "60x100x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = szerWypelnienia,
                SzerokoscProfil = DRamy
            };

            elemPrzeslo.AddToList(profDolny);

            double xWycieciaLewy = PktWstaw.X;
            // If CzyWyciacPrzesloPodSkrzynke is false, the default right end equals the left
            // default, so the rail has zero length unless a bar sets an end.
            double xWycieciaprawy = CzyWyciacPrzesloPodSkrzynke ? PktWstaw.X + szerWypelnienia : PktWstaw.X;


            for (int i = 0; i < ilPret; i++)
            {
                // Bars stand on the bottom profile: they end DRamy above the panel bottom and
                // reach up to PktWstaw.Y.
                Konstrukcje.Wypelnienie.KsztaltownikPionowy ksztaltownikPionowy =
                    new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                    {
                        DlugoscKszt = H - DRamy,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = PktWstaw.X + o1 +  i * rozstaw,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                        Przekroj = ProfilWypelnienia
                    };

                // A bar whose width (centre ± 20) overlaps the cutout's x range is shortened. It
                // then ends 40 above the cutout plus the frame, where the bridging rail sits.
                if (PktWstaw.X + o1 + i * rozstaw + szerProfilWyp/2 > XWycieciaPodSkrzynke 
                    && PktWstaw.X + o1 + i * rozstaw - szerProfilWyp / 2 < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke)
                {
                    ksztaltownikPionowy.YDolnejKrawedziKszt = PktWstaw.Y + H -(WysWycieciaPodSkrzynke + DRamy + 40);
                    ksztaltownikPionowy.DlugoscKszt = H - (WysWycieciaPodSkrzynke + DRamy + 40);
                }


                // The left rail end is the right face of the last bar that finishes at or before
                // the cutout start, and later matches overwrite earlier ones. Example with
                // PktWstaw.X = 0 and a cutout from 200 to 500: the bars at 300 and 420 are
                // shortened, the left end is 200 and the right end is 520, so Dp = 320.
                if(PktWstaw.X + o1 + i * rozstaw + szerProfilWyp / 2 <= XWycieciaPodSkrzynke
                   && PktWstaw.X + o1 + (i+1) * rozstaw + szerProfilWyp / 2 >= XWycieciaPodSkrzynke)
                {
                    xWycieciaLewy = PktWstaw.X + o1 + i * rozstaw + szerProfilWyp / 2;
                }

                // The right end of the rail is the left face of the next bar. If no bar matches,
                // the rail runs to the panel edge.
                if (PktWstaw.X + o1 + i * rozstaw - szerProfilWyp / 2 < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke
                   && PktWstaw.X + o1 + (i + 1) * rozstaw + szerProfilWyp / 2 >= XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke)
                {
                    xWycieciaprawy = PktWstaw.X + o1 + (i + 1) * rozstaw - szerProfilWyp / 2;
                }


                    Konstrukcje.Pozostale.ZakonczeniePreta zak = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(PktWstaw.X + o1 + i * rozstaw, PktWstaw.Y))
                { grot = Grot.AL, szerokoscZaslepki = szerProfilWyp };
                // The returned end cap replaces the one built above.
                zak = zak.WybierzZakonczeniePreta();

                elemPrzeslo.AddToList(ksztaltownikPionowy);
                elemPrzeslo.AddToList(zak);
            }

            // The cutout shape is added unconditionally, anchored at the panel bottom edge.
            Konstrukcje.Pozostale.SkrzynkaWyciecie wyciecie = new Konstrukcje.Pozostale.SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y+H ),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };

            elemPrzeslo.AddToList(wyciecie);

            Konstrukcje.Poprzeczki.Poprzeczka poprz = new Konstrukcje.Poprzeczki.PoprzeczkaDolna
            {
                Dp = xWycieciaprawy - xWycieciaLewy,
                Gp = 40,
                X = xWycieciaLewy,
                wysokoscMontazu = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + DRamy + 40),
                RysowacWypelnienie = true
            };

            elemPrzeslo.AddToList(poprz);


            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // Offset 0 is passed, so the mailbox is placed across the full width L.
                double xPolozenieSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy, 0);

                // At or below 1700 the mailbox top is H1 above the bottom, and taller panels place
                // it wysPG + DRamy (210) below the top. A closed top resets it to 210 and then
                // applies the gate's height bands, except that the middle band uses wysPG2 without
                // the extra 5 mm. For example, H = 1700 gives Y + 310.
                double yPos;
                if (H <= 1700)
                    yPos = PktWstaw.Y + H - H1;
                else
                    yPos = PktWstaw.Y + wysPG + DRamy;

                if(CzyZakonczenieZamkniete)
                {
                    yPos = PktWstaw.Y + wysPG + DRamy;

                    if (H > 1500 && H <= 1600)
                        yPos = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        yPos = PktWstaw.Y + DRamy + wysPG2;
                    else if (H > 1800)
                        yPos = PktWstaw.Y + H - 1450;
                }

                skrzynka.pktWstawienia = new Point(xPolozenieSkrzynki, yPos);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            return elemPrzeslo;
        }
    }
}
