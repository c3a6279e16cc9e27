/*
 * Builds the drawing of a single fence panel: a frame of top and bottom rails with two inset
 * posts, horizontal fill bars split into one or two fields, a cutout for an installation box and
 * an optional letter box. The constructor reads the XML parameters, then fixes the profile sizes,
 * then the bar count and margin, then the field count and width; each step uses values set by the
 * one before. GetElementKonstrukcji runs the shared validity check first and lays out primitives
 * only if it passes.
 */
using System;
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using Point = System.Windows.Point;

namespace ObleTix.Wzory.Turkus
{
    class Przeslo : TurkusMain
    {
        /// <summary>
        /// Built afresh on every GetElementKonstrukcji call and returned to the caller.
        /// </summary>
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// How far each outer post sits inward from the panel ends; it narrows the fields.
        /// </summary>
        private readonly double odsunRama = 50;
        public Przeslo(object xml)
        {
            // Must run first, since H and L used below come from the XML.
            DekodujParametryXML(xml);

            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
        }
        /// <summary>
        /// Fixed profile sizes; the fill height leaves one DRamy at the top and one at the bottom,
        /// e.g. H = 1200 gives 1140.
        /// </summary>
        private void LiczParametry()
        {
            szerProfilWyp = 25;
            ProfilWypelnienia = "25x25x1.2";

            DRamy = 30;
            ProfilRamy = "50x30x1.5";

            rozstaw = 100;
            wysWypelnienia = H - 2 * DRamy;
        }

        public void PoliczPrety()
        {
            // Truncating division gives whole bars at the 100 spacing, and o1 splits the leftover
            // height evenly above and below them, e.g. 1140 gives 11 bars and o1 = (1140 - 1000) /
            // 2 = 70.
            ilPret = (int)(wysWypelnienia / rozstaw);
            o1 = (wysWypelnienia - (ilPret - 1) * rozstaw) / 2;
        }
        public void PoliczIloscPol()
        {

            // Panels up to 1500 long get one field between the two posts; longer ones get two
            // fields with a middle post between them.
            if (L <= 1500)
            {
                ilePol = 1;
                szerPola = L - (2 * odsunRama + 2 * DRamy);
            }
            else
            {
                ilePol = 2;
                // For example, L = 2000 gives (2000 - (100 + 60 + 30)) / 2 = 905 per field.
                szerPola = (L - (2 * odsunRama + 2 * DRamy + (ilePol - 1) * DRamy)) / 2;
            }
        }
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            // On failure the error code is already set on the element, and a placeholder drawing
            // is returned instead of the panel.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Y grows downward here: the bottom rail's lower edge is at Y + H, and the top rail's
            // is at Y + DRamy.
            ProfilRamyPoziomy Dol = new ProfilDolny()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                DlugoscProfil = L,
                PrzekrojProfil = ProfilRamy,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(Dol);

            ProfilRamyPoziomy Gora = new ProfilGorny()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + DRamy,
                DlugoscProfil = L,
                PrzekrojProfil = ProfilRamy,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(Gora);

            ProfilRamyPionowy Lewy = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + odsunRama,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamy,
                DlugoscProfil = wysWypelnienia,
                PrzekrojProfil = ProfilRamy,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(Lewy);

            // The negative width makes the right post extend leftward from its insert point, so it
            // ends up mirroring the left post.
            ProfilRamyPionowy Prawy = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + L - odsunRama,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamy,
                DlugoscProfil = wysWypelnienia,
                PrzekrojProfil = ProfilRamy,
                RysowacWypelnienie = true,
                SzerokoscProfil = -DRamy
            };
            elemPrzeslo.AddToList(Prawy);

            // Fields start at the inner face of the left post.
            var xPrzesuniecie = PktWstaw.X + odsunRama + DRamy;
            for (int i = 0; i < ilePol; i++)
            {
                for (var numer = 0; numer < ilPret; numer++)
                {
                    //pret
                    KsztaltownikPoziomy pret = new KsztaltownikPoziomy()
                    {
                        XWstaw = xPrzesuniecie,
                        YDolnejKrawedzi = PktWstaw.Y + H - DRamy - (o1 - szerProfilWyp / 2) - numer * rozstaw,
                        DlugoscKszt = szerPola,
                        DlugoscRzeczywista = szerPola,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        SzerokoscKszt = szerProfilWyp
                    };
                    elemPrzeslo.AddToList(pret);

                }

                // A post is added only between fields and never after the last one. Its insert
                // point lies one DRamy before the next field's start.
                if (i < ilePol - 1)
                {
                    xPrzesuniecie += szerPola + DRamy;

                    ProfilRamyPionowy Slupek = new ProfilRamyPionowy()
                    {
                        XWstaw = xPrzesuniecie - DRamy,
                        YDolnejKrawedzi = PktWstaw.Y + H - DRamy,
                        DlugoscProfil = wysWypelnienia,
                        PrzekrojProfil = ProfilRamy,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = DRamy
                    };
                    elemPrzeslo.AddToList(Slupek);
                }

            }
            //SKRYTKA
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };

            // The cutout is always added, whether or not a letter box is chosen.
            elemPrzeslo.AddToList(wyciecie);
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy SkrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary)
                { };
                // One candidate puts the box's lower edge level with the tenth bar above the
                // bottom margin; the other puts it just under the top rail. For panels taller than
                // 1500, the larger Y of the two is used.
                var sdolP = PktWstaw.Y + H - odsunYDol - DRamy - o1 - szerProfilWyp / 2 - 10 * rozstaw - (SkrzynkaNaListy.GetWysokoscSkrzynki);
                var sgorP = PktWstaw.Y + odsunYGora + DRamy;
                var pY = H > 1500 ? Math.Max(sdolP, sgorP) : sgorP;

                var pX = WyznaczXPolozeniaSkrzynka(PktWstaw.X, SkrzynkaNaListy.GetSzerokoscSkrzynki, L,
                    RodzajWzoru.poziomy, 0);
                SkrzynkaNaListy.pktWstawienia = new Point(pX, pY);
                SkrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(SkrzynkaNaListy);
            }

            return elemPrzeslo;
        }
    }
}
