/*
 * Builds the drawing of one fence span. The constructor decodes the XML, fixes the section sizes
 * and spacing, then counts the bars that fit in the fill width L. GetElementKonstrukcji adds a
 * bottom rail, the bars with their end caps, a cutout for an installation box with a short rail
 * over it, and an optional mailbox. Bars standing over the cutout are shortened from below. The
 * same loop records where the rail across the cutout begins and ends.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.SodalitMD1
{
    public class Przeslo : SodalitMD1Main
    {
        ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml) // konstruktor
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();
        }

        void LiczParametry()
        {
            DRamy = 60;
            szerProfilWyp = 60;
            ProfilWypelnienia = "60x80x1.5";
            rozstaw = 120;
            // o1 is the centre of the first bar measured from PktWstaw.X, and later bars follow
            // every rozstaw.
            o1 = 60;
            szerWypelnienia = L;
            o1_ZakresMax = 120;
            o1_ZakresMin = 120;
            wysPG = 150; // wysokości płotka
            wysPG2 = 250; // wysokości płotka
            wysPD = 100 + DRamy; // wyokości przęsła
        }

        public void PoliczRozstaw()
        {
            // Profiles that fit after the first profile's right-edge allowance (o1 + half profile
            // width), e.g. L = 1000 gives (910 / 120) + 1 = 8. The cast truncates toward zero.
            ilPret = (int)((szerWypelnienia - (o1 + szerProfilWyp / 2)) / rozstaw) + 1;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }


            // The bottom rail spans the full fill width, with its bottom edge lifted by odsunYDol.
            ProfilDolny PoprzeczkaDolna = new ProfilDolny();
            PoprzeczkaDolna.XWstaw = PktWstaw.X;
            PoprzeczkaDolna.YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol;
            PoprzeczkaDolna.PrzekrojProfil = "60x100x1.5";
            PoprzeczkaDolna.RysowacWypelnienie = true;
            PoprzeczkaDolna.DlugoscProfil = szerWypelnienia;
            PoprzeczkaDolna.SzerokoscProfil = DRamy;
            elemPrzeslo.AddToList(PoprzeczkaDolna);

            double x1wycieciaPodSkrzynke = 0;
            double x2wycieciaPodSkrzynke = 0;

            for (int i = 0; i < ilPret; ++i)
            {
                // z dol¹ przêsla
                KsztaltownikPionowy ksztaltownikPionowy = new KsztaltownikPionowy();
                // Bars stand on top of a DRamy-high band at the bottom and reach up to PktWstaw.Y.
                ksztaltownikPionowy.DlugoscKszt = H - DRamy;
                ksztaltownikPionowy.RysowacWypelnienie = true;
                ksztaltownikPionowy.SzerokoscKszt = szerProfilWyp;
                ksztaltownikPionowy.XWstaw = (PktWstaw.X + o1) + (i * rozstaw);
                ksztaltownikPionowy.YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy;
                ksztaltownikPionowy.Przekroj = ProfilWypelnienia;

                // A bar whose width (centre ± half profile) overlaps the cutout is raised to stop
                // 100 mm above the cutout height. Its length shrinks by the same amount its bottom
                // rises, so the top stays at PktWstaw.Y.
                if ((PktWstaw.X + o1 + (i * rozstaw) + (szerProfilWyp / 2)) > XWycieciaPodSkrzynke &&
                   (PktWstaw.X + o1 + (i * rozstaw) - (szerProfilWyp / 2)) < (XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke))
                {
                    ksztaltownikPionowy.YDolnejKrawedziKszt = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100);
                    ksztaltownikPionowy.DlugoscKszt -= (WysWycieciaPodSkrzynke + 100) - DRamy;
                }
                // tu liczone wyciêcie pod skrzynkê
                if ((PktWstaw.X + o1 + (i * rozstaw) + (szerProfilWyp / 2)) <= XWycieciaPodSkrzynke &&
                    (PktWstaw.X + o1 + ((i + 1) * rozstaw) + (szerProfilWyp / 2)) >= XWycieciaPodSkrzynke)
                {
                    // x1 is the right edge of the last bar left of the cutout start, and x2 below
                    // is the left edge of the first bar right of its end. For example, X = 0, o1 =
                    // 60 and a cutout from 400 with width 300 give x1 = 330 from the bar at 300
                    // and x2 = 750 from the bar at 780, so the rail is 420 long. With no match
                    // both stay 0.
                    x1wycieciaPodSkrzynke = PktWstaw.X + o1 + (i * rozstaw) + (szerProfilWyp / 2);
                }
                if ((PktWstaw.X + o1 + (i * rozstaw) - (szerProfilWyp / 2)) < (XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke) &&
                    (PktWstaw.X + o1 + ((i + 1) * rozstaw) + (szerProfilWyp / 2)) >= (XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke))
                {
                    x2wycieciaPodSkrzynke = PktWstaw.X + o1 + ((i + 1) * rozstaw) - (szerProfilWyp / 2);
                }
                ZakonczeniePreta zp = new ZakonczeniePreta(new Point((PktWstaw.X + o1) + (i * rozstaw), PktWstaw.Y));
                zp.grot = Grot.AL;
                zp.szerokoscZaslepki = szerProfilWyp;
                zp = zp.WybierzZakonczeniePreta();

                elemPrzeslo.AddToList(ksztaltownikPionowy);
                elemPrzeslo.AddToList(zp);
            }

            // Cutout and rail are added for every span, placed from the decoded cutout fields;
            // SprawdzPoprawnosc has already rejected a bad placement.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie();
            wyciecie.pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H);
            wyciecie.WyciecieSzerokosc = SzerWycieciaPodSkrzynke;
            wyciecie.WyciecieWysokosc = WysWycieciaPodSkrzynke;
            elemPrzeslo.AddToList(wyciecie);

            // A rail 40 high bridges x1 to x2 at the raised bar bottoms.
            Poprzeczka poprzeczkaWyciecie = new PoprzeczkaDolna();
            poprzeczkaWyciecie.Dp = x2wycieciaPodSkrzynke - x1wycieciaPodSkrzynke;
            poprzeczkaWyciecie.Gp = 40;
            poprzeczkaWyciecie.X = x1wycieciaPodSkrzynke;
            poprzeczkaWyciecie.wysokoscMontazu = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100);
            poprzeczkaWyciecie.RysowacWypelnienie = true;
            elemPrzeslo.AddToList(poprzeczkaWyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double DopSkrzynki;
                // Without a closed ending, the insertion point sits H1 above the bottom edge up to
                // H = 1700, and below the frame plus wysPG above that.
                if (H <= 1700)
                    DopSkrzynki = PktWstaw.Y + H - H1; // mniej wiêcej póki co, g³ówna skrzynka
                else
                    DopSkrzynki = PktWstaw.Y + wysPG + DRamy;

                // Mailbox X is fitted across the whole span length L.
                double DopSkrzynkiX = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);

                // A closed ending first resets to the default, then applies the gate's height
                // bands, except that the middle band has no extra 5 mm.
                if (CzyZakonczenieZamkniete)
                {
                    DopSkrzynki = PktWstaw.Y + wysPG + DRamy;
                    if (H > 1500 && H <= 1600)
                    {
                        DopSkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        DopSkrzynki = PktWstaw.Y + DRamy + wysPG2;
                    }
                    else if (H > 1800)
                    {
                        DopSkrzynki = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynka.pktWstawienia = new Point(DopSkrzynkiX, DopSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
