/*
 * Builds a fence panel in the Sodalit MD7 pattern: a bottom rail across the full width, evenly
 * spaced capped bars, a mailbox notch with a rail beneath it, and an optional mailbox. The
 * constructor decodes the XML parameters. LiczParametry then sets fixed sizes, and PoliczRozstaw
 * derives the bar count from them, so this order is required. GetElementKonstrukcji walks the bars
 * once, shortening those that overlap the notch and recording the ends of the notch rail in the
 * same pass.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using netDxf;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.SodalitMD7
{
    public class Przeslo : SodalitMD7Main
    {
        #region Kody

        ElementKonstrukcji elemPrzeslo;
        #endregion
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczRozstaw();
        }
        /// <summary>
        /// Fixed layout: spacing of 100 with the first bar 50 from the left edge, a filling width
        /// equal to L, and wysPD = 100 + DRamy = 160.
        /// </summary>
        private void LiczParametry()
        {
            DRamy = 60;
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            rozstaw = 100;
            o1 = 50;
            szerWypelnienia = L;
            o1_ZakresMax =100;
            o1_ZakresMin = 100;
            wysPG = 150;
            wysPG2 = 250; 
            wysPD = 100 + DRamy;

            
        }
        public void PoliczRozstaw()
        {
            // Bars that fit after the first bar's right-edge allowance (o1 + half bar width), plus
            // one. Example: L = 1000 gives (930 / 100) + 1 = 10, truncated.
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

            // The bottom rail spans the whole width L from PktWstaw.X and is raised odsunYDol from
            // the bottom line.
            ProfilRamy profilDolny = new ProfilDolny
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "60x100x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = szerWypelnienia,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(profilDolny);

            double xLewyLukuPod = PktWstaw.X;
            // Without a requested cut, the right end starts equal to the left one, so if no bar
            // sets it, the rail under the notch has zero length.
            double xPrawyLukuPod = CzyWyciacPrzesloPodSkrzynke ? PktWstaw.X + szerWypelnienia : PktWstaw.X;


            for (int j = 0; j < ilPret; j++)
            {

                // Bars stand on the bottom rail: their lower edge is DRamy above the bottom line
                // and their length is H - DRamy, so their tops reach PktWstaw.Y.
                KsztaltownikPionowy profilWypelnienia = new KsztaltownikPionowy()
                {
                    DlugoscKszt = H - DRamy,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + o1 + (j * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                    Przekroj = ProfilWypelnienia
                };

                // A bar whose width overlaps the notch span is raised to start
                // WysWycieciaPodSkrzynke + 100 above the bottom line, and its length shrinks by
                // the same rise so the top stays at PktWstaw.Y. Example: a notch 300 high with
                // DRamy = 60 shortens such bars by 340.
                if (PktWstaw.X + o1 + (j*rozstaw) + (szerProfilWyp/2) > XWycieciaPodSkrzynke && PktWstaw.X + o1 + (j * rozstaw) - (szerProfilWyp / 2) < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke)
                {
                    profilWypelnienia.YDolnejKrawedziKszt = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100);
                    profilWypelnienia.DlugoscKszt -= WysWycieciaPodSkrzynke + 100 - DRamy;
                }

                // These keep the outer edges of the last whole bar before the notch and the first
                // one after it, which bound the rail under the mailbox. If no bar matches they
                // stay at the panel edges.
                if (PktWstaw.X + o1 + (j * rozstaw) + (szerProfilWyp / 2) <= XWycieciaPodSkrzynke && PktWstaw.X + o1 + ((j + 1) * rozstaw) + (szerProfilWyp / 2) >= XWycieciaPodSkrzynke)
                    xLewyLukuPod = PktWstaw.X + o1 + (j * rozstaw) + (szerProfilWyp / 2);

                if (PktWstaw.X + o1 + (j * rozstaw) - (szerProfilWyp / 2) < XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke && PktWstaw.X + o1 + ((j + 1) * rozstaw) + (szerProfilWyp / 2) >= XWycieciaPodSkrzynke + SzerWycieciaPodSkrzynke)
                    xPrawyLukuPod = PktWstaw.X + o1 + ((j + 1) * rozstaw) - (szerProfilWyp / 2);

                ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + (j * rozstaw), PktWstaw.Y))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                }.WybierzZakonczeniePreta();

                elemPrzeslo.AddToList(profilWypelnienia);
                elemPrzeslo.AddToList(zakonczeniePreta);
            }
            // The notch and its rail are added whether or not a mailbox is chosen. The rail is
            // mounted at the same height as the raised bar bottoms, with Gp = 40.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            PoprzeczkaDolna poprzeczkaPodSkrzynke = new PoprzeczkaDolna()
            {
                Dp = xPrawyLukuPod - xLewyLukuPod,
                Gp = 40,
                X = xLewyLukuPod,
                wysokoscMontazu = PktWstaw.Y + H - (WysWycieciaPodSkrzynke + 100),
                RysowacWypelnienie = true
            };
            elemPrzeslo.AddToList(poprzeczkaPodSkrzynke);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yPolozeniaSkrzynki;
                // Without a closed top, panels up to 1700 high put the mailbox H1 above the bottom
                // line, and taller ones put it wysPG + DRamy below the top. Its x is chosen over
                // the full width L.
                if (H <= 1700)
                    yPolozeniaSkrzynki = PktWstaw.Y + H - H1;
                else
                    yPolozeniaSkrzynki = PktWstaw.Y + wysPG + DRamy;

                double xPolozeniaSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);

                if (CzyZakonczenieZamkniete)
                {

                    // A closed top resets the y and then applies height bands: above 1500 up to
                    // 1600, or above 1800, it sits 1450 above the bottom line; above 1600 up to
                    // 1800 it sits DRamy + wysPG2 below the top.
                    yPolozeniaSkrzynki = PktWstaw.Y + wysPG + DRamy;
                    if (H > 1500 && H <= 1600)
                        yPolozeniaSkrzynki = PktWstaw.Y + H - 1450;
                    else
                        if (H > 1600 && H <= 1800)
                        yPolozeniaSkrzynki = PktWstaw.Y + DRamy + wysPG2;
                    else
                     if (H > 1800)
                        yPolozeniaSkrzynki = PktWstaw.Y + H - 1450;

                }

                skrynka.pktWstawienia = new Point(xPolozeniaSkrzynki, yPolozeniaSkrzynki);
                skrynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemPrzeslo.AddToList(skrynka);
            }

            return elemPrzeslo;



        }


       
    }

}
