/*
 * Builds the drawing model of a fence panel: a frame of horizontal rails with a row of vertical
 * profiles between them, plus an optional mailbox. The constructor reads the XML parameters, fixes
 * the panel's constant dimensions, then works out how many bars fit and how they are spaced.
 * GetElementKonstrukcji uses those fields to place the rails and bars. The arch helper gives each
 * bar's length from its position relative to the field's centre. The width of the outer two
 * profiles is chosen during spacing and changes their width and x offset when drawn.
 */
using System.Windows;

namespace ObleTix.Wzory.Kwarc
{
    public class Przeslo : KwarcMain
    {
        /// <summary>
        /// Rebuilt from scratch on every GetElementKonstrukcji call and returned to the caller.
        /// </summary>
        private Konstrukcje.ElementKonstrukcji elemPrzeslo;

        /// <summary>
        /// Width of the first and last vertical profile, either 80 or 60. PoliczRozstaw sets it,
        /// and the drawing loop tests it with == to pick widths and offsets, so only those exact
        /// literals should be assigned.
        /// </summary>
        private double szerSkrajnychProfili;

        /// <summary>
        /// The order matters: LiczParametry reads the decoded H and L, and PoliczRozstaw needs the
        /// range, spacing and fill width that LiczParametry sets.
        /// </summary>
        public Przeslo(object xml)
        {           
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();
        }

        private void LiczParametry()
        {
            szerProfilWyp = 80;
            szerSkrajnychProfili = 80;
            DRamy = 40;
            ProfilPoprzeczki = "40x40x2.0";
            DKontow = 22;
            rozstaw = 125;
            // The bars are spread over the whole panel length, not a reduced inner width.
            szerWypelnienia = L;
            o1_ZakresMax = 141;
            o1_ZakresMin = 41;
            wysPG = 150;
            wysPG2 = 250;
            // With DRamy = 40 this gives 140.
            wysPD = 100 + DRamy;
            // H1 is the panel height without the arch rise. It equals H for a flat top.
            if (!CzyLuk)
            {
                H1 = H;
            }
            else
            {
                H1 = H - wysLuku;
            }

        }

        public void PoliczRozstaw()
        {
            // Spacing starts at 125 and the distance to the first bar is bounded by 41 and 141.
            // The resulting count, spacing and first offset overwrite ilPret, rozstaw and o1.
            VerticalSpacing verticalSpacingCalculation = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstaw, 2);
            verticalSpacingCalculation.SetWidth(szerWypelnienia);
            ilPret = (int)verticalSpacingCalculation.BarCount;
            rozstaw = verticalSpacingCalculation.BarSpacing;
            o1 = verticalSpacingCalculation.SpacingToFirstBar;
            // A small first offset is handled by narrowing only the outer profiles to 60, keeping
            // the bar count.
            if (o1 < 50)
            {
                szerSkrajnychProfili = 60;
                return;
            }
            // A large first offset gets narrow outer profiles and one extra bar. o1 shrinks by 60,
            // for example 100 becomes 40, while rozstaw stays as computed.
            if (o1 > 90)
            {
                szerSkrajnychProfili = 60;
                ilPret++;
                o1 -= 60;
                return;
            }
            // Offsets from 50 to 90 inclusive keep full 80 mm outer profiles.
            szerSkrajnychProfili = 80;
        }

        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new Konstrukcje.ElementKonstrukcji();
            // Colours are set on the profile type itself before any profile instance below is
            // created.
            Konstrukcje.Wypelnienie.KsztaltownikPionowy.SetColors(KolorCeownikow, KolorWyrobu);
            // The bar count is stored even when validation fails.
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
            // If the parameters fail validation, the panel holds only the marker for individual
            // design, with no rails or bars.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            System.Collections.Generic.List<Konstrukcje.Poprzeczki.Poprzeczka> list = new System.Collections.Generic.List<Konstrukcje.Poprzeczki.Poprzeczka>();
            // Top rail of height DRamy sits at the insertion point, with a DKontow-high extra rail
            // directly under it at Y + DRamy.
            Konstrukcje.Poprzeczki.Poprzeczka upperPoprzeczka = new Konstrukcje.Poprzeczki.PoprzeczkaGorna
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(upperPoprzeczka);
            list.Add(upperPoprzeczka);

            Konstrukcje.Poprzeczki.Poprzeczka upperPoprzeczka2 = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa
            {
                Dp = L,
                Gp = DKontow,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + DRamy,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };

            elemPrzeslo.AddToList(upperPoprzeczka2);
            list.Add(upperPoprzeczka2);

            // The bottom rail mirrors the top: its top edge is at Y + H - DRamy, and the extra
            // rail above it is at Y + H - DRamy - DKontow.
            Konstrukcje.Poprzeczki.Poprzeczka poprzeczka = new Konstrukcje.Poprzeczki.PoprzeczkaDolna
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - DRamy,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(poprzeczka);
            list.Add(poprzeczka);

            Konstrukcje.Poprzeczki.Poprzeczka poprzeczka2 = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa
            {
                Dp = L,
                Gp = DKontow,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(poprzeczka2);
            list.Add(poprzeczka2);
            // Field between the outer bars. For L = 1000 and o1 = 60 it is 1000 - 120 - 80 = 800.
            double szerPola = L - 2 * o1 - szerProfilWyp;
            LukWzoru lukWzoru = new LukWzoru(0.0, szerPola, H);
            for (int i = 0; i < ilPret; i++)
            {
                double dlugoscProfilu;
                double pozycja = 0.0;
                double delta = 0.0;
                double przesuniecie = 0.0;
                // Narrow outer profiles shift every inner bar 2.5 to the left.
                if (szerSkrajnychProfili == 60)
                {
                    przesuniecie = 2.5;
                }
                double srodek = PktWstaw.X + L / 2;
                double xPreta = PktWstaw.X + o1 + (double)i * rozstaw;
                delta = WyznaczDeltaDlaRysowaniaPretow(xPreta, srodek, TypElementu.Przeslo);
                // Position is measured from the field's centre, so bar 0 is at szerPola / 2 plus
                // delta and later bars move toward and past zero. The arch turns this into a
                // profile length.
                pozycja = szerPola / 2.0 - (double)i * rozstaw + delta;
                dlugoscProfilu = lukWzoru.LiczDlugoscProfiluWPozycji(pozycja);
                // Inner bars are always 80 wide. Every bar's length loses both rails and both
                // extra rails (2·40 + 2·22 = 124), and its lower end rests on the bottom extra
                // rail.
                if (i != 0 && i != ilPret - 1)
                {
                    Konstrukcje.Wypelnienie.KsztaltownikPionowy element = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                    {
                        DlugoscKszt = dlugoscProfilu - 2 * DRamy - 2 * DKontow,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = PktWstaw.X + o1 + (double)i * rozstaw - przesuniecie,
                        YDolnejKrawedziKszt = PktWstaw.Y + (H - DRamy - DKontow),
                        Przekroj = ProfilWypelnienia
                    };
                    elemPrzeslo.AddToList(element);
                    continue;
                }
                // The first bar. When ilPret is 1 only this branch runs, so a lone bar is drawn as
                // a first bar.
                if (i == 0)
                {
                    if (szerSkrajnychProfili == 80)
                    {
                        Konstrukcje.Wypelnienie.KsztaltownikPionowy element2 = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugoscProfilu - 2 * DRamy - 2 * DKontow,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = PktWstaw.X + o1 + (double)i * rozstaw,
                            YDolnejKrawedziKszt = PktWstaw.Y + (H - DRamy - DKontow),
                            Przekroj = ProfilWypelnienia
                        };
                        elemPrzeslo.AddToList(element2);
                        continue;
                    }
                    // A 60 wide first profile moves 7.5 to the right of its spacing position.
                    Konstrukcje.Wypelnienie.KsztaltownikPionowy element3 = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                    {
                        DlugoscKszt = dlugoscProfilu - 2 * DRamy - 2 * DKontow,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerSkrajnychProfili,
                        XWstaw = PktWstaw.X + o1 + (double)i * rozstaw + 7.5,
                        YDolnejKrawedziKszt = PktWstaw.Y + (H - DRamy - DKontow),
                        Przekroj = ProfilWypelnienia
                    };
                    elemPrzeslo.AddToList(element3);
                    continue;
                }
                if (i == ilPret - 1)
                {
                    // The last bar is placed like the first when the outer profiles are 80 wide.
                    if (szerSkrajnychProfili == 80)
                    {
                        Konstrukcje.Wypelnienie.KsztaltownikPionowy element4 = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugoscProfilu - 2 * DRamy - 2 * DKontow,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = PktWstaw.X + o1 + (double)i * rozstaw,
                            YDolnejKrawedziKszt = PktWstaw.Y + (H - DRamy - DKontow),
                            Przekroj = ProfilWypelnienia
                        };
                        elemPrzeslo.AddToList(element4);
                    }
                    else
                    {
                        // A 60 wide last profile moves 12.5 to the left of its spacing position.
                        Konstrukcje.Wypelnienie.KsztaltownikPionowy element5 = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugoscProfilu - 2 * DRamy - 2 * DKontow,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = PktWstaw.X + o1 + (double)i * rozstaw - 12.5,
                            YDolnejKrawedziKszt = PktWstaw.Y + (H - DRamy - DKontow),
                            Przekroj = ProfilWypelnienia
                        };
                        elemPrzeslo.AddToList(element5);
                    }
                }
            }

            // The mailbox cut-out is added at the panel's bottom edge whether or not a mailbox is
            // chosen.
            Konstrukcje.Pozostale.SkrzynkaWyciecie wyciecie = new Konstrukcje.Pozostale.SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki;
                // On panels taller than 1500 the mailbox sits 1450 above the bottom, for example Y
                // + 350 when H = 1800. Otherwise it sits just under the top rail.
                if (H > 1500)
                {
                    ySkrzynki = PktWstaw.Y + H - 1450;
                }
                else
                {
                    ySkrzynki = PktWstaw.Y + DRamy;
                }
                // The x position comes from the shared helper, using the mailbox width, the panel
                // length and the vertical pattern type.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            return elemPrzeslo;
        }
    }
}
