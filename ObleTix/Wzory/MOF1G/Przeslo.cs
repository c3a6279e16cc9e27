/*
 * Draws one fence panel from decoded XML parameters. The constructor decodes the XML and then
 * searches for a bottom rail height by building trial lower modules and counting their bars. The
 * module from the last trial and its bar count stay in fields for drawing. GetElementKonstrukcji
 * records that count and validates the input. It then returns either a placeholder or the full set
 * of rails, posts, modules and an optional mailbox. Drawing reuses the module built at
 * construction, so the constructor's order of steps fixes what gets drawn.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.MOF1G
{
    /// <summary>
    /// Fence panel: a 25 mm upper frame with module I, 35 mm side posts, and a lower module whose
    /// bottom rail height is chosen to fit whole bars.
    /// </summary>
    class Przeslo : MOF1GMain
    {
        /// <summary>
        /// Width of the two dashed verticals that mark the upper module, not of the solid posts.
        /// </summary>
        readonly double szerCeownikPionowyModulGorny = 25;
        /// <summary>
        /// Every horizontal part and both modules start this far in from the insertion X and span L
        /// minus twice this width.
        /// </summary>
        readonly double szerCeownikPionowyRamyPrzesla = 35;
        readonly double szerProfilPoziomyRamyPrzesla = 25;
        /// <summary>
        /// This is both the start of the search and its result: LiczParametry overwrites it with
        /// the first trial height that leaves a bar, so it must not be made readonly.
        /// </summary>
        double SzerDolnyProfilPrzesla = 40;
        /// <summary>
        /// With a 40 mm step from 40, only two heights are tried: 40 and 80.
        /// </summary>
        readonly double maxSzerDolnyProfilPrzesla = 80;
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Holds the module from the last trial, whether or not that trial succeeded, and it is
        /// drawn unchanged later.
        /// </summary>
        private Modul_G ModulDolny;

        public Przeslo(Object xml)
        {
            // Decoding must come first, because the search reads H, L, the insertion point and
            // both colours.
            DekodujParametryXML(xml);
            LiczParametry();
        }

        private void LiczParametry()
        {
            // The 20 mm top offset matches the hard-coded 20 in the upper rail positions and sets
            // the mailbox's default height.
            odsunYGora = 20;
            odsunYDol = 5;

            // Tries bottom rail heights of 40 and 80 mm. If neither leaves a bar, it keeps 40 and
            // ilPret 0, which is allowed only when just the upper module is drawn.
            for (double k = SzerDolnyProfilPrzesla; k <= maxSzerDolnyProfilPrzesla; k += 40)
            {
                // The 580 mm covers the upper module zone above the lower module, including its 20
                // mm top offset.
                double wysokoscModul = H - 580 - odsunYDol - k;
                // The lower module spans between the 35 mm posts, so for L 2000 its width is 1930.
                ModulDolny = new Modul_G(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + H - odsunYDol - k), L - 2 * szerCeownikPionowyRamyPrzesla, wysokoscModul, TypElementu.Przeslo, KolorCeownikow, KolorWyrobu, false, 0, 0);
                // Zero means the trial height leaves no room for a single horizontal bar.
                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();
                if (ilPret != 0)
                {
                    SzerDolnyProfilPrzesla = k;
                    // Leaving here keeps ModulDolny and ilPret from the fitting trial, so the
                    // drawn module matches the recorded count.
                    break;
                }
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            // The bar count is stored before validation, so the placeholder result also carries
            // it.
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                // On failure only the placeholder drawing is added, and no frame parts are placed.
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            #region Góra

            // The lower edge sits at 20 + 25 = 45 below the insertion Y, so this 25 mm rail fills
            // the band from 20 to 45.
            Konstrukcje.Rama.ProfilRamyPoziomy gornyProfilPrzesla = new Konstrukcje.Rama.ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + 20 + szerProfilPoziomyRamyPrzesla,
            };
            elemPrzeslo.AddToList(gornyProfilPrzesla);

            // This rail closes the upper module 20 mm above its full height, and the mailbox rule
            // below is keyed to it.
            Konstrukcje.Rama.ProfilRamyPoziomy dolnyProfilPrzesla = new Konstrukcje.Rama.ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny - 20,
            };
            elemPrzeslo.AddToList(dolnyProfilPrzesla);

            // The dashed verticals mark the upper module edges, 2 mm inside each end of the panel.
            Konstrukcje.Rama.ProfilRamyPionowy profilModulGornyLewy = new Konstrukcje.Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + 2,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(profilModulGornyLewy);

            // This mirrors the left marker: 2 mm in from the right end, less its own 25 mm width.
            Konstrukcje.Rama.ProfilRamyPionowy profilModulGornyPrawy = new Konstrukcje.Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + L - 2 - szerCeownikPionowyModulGorny,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(profilModulGornyPrawy);
            #endregion

            #region Modul_I
            elemPrzeslo.AddToList(
                RysujModul_1(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), L - 2 * szerCeownikPionowyRamyPrzesla, TypElementu.Przeslo));
            #endregion

            #region GóraDół
            // Both posts run the full height H, with their lower edges on the panel bottom.
            Konstrukcje.Rama.ProfilRamyPionowy ceownikProfilLewy = new Konstrukcje.Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(ceownikProfilLewy);



            Konstrukcje.Rama.ProfilRamyPionowy ceownikProfilPrawy = new Konstrukcje.Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + L - szerCeownikPionowyRamyPrzesla,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(ceownikProfilPrawy);
            #endregion

            // When only the upper module is drawn, the lower module and its bottom rail are left
            // out.
            if (!CzyRysowacTylkoModulGorny())
            {
                #region Modul_J
                // This is the module built and counted in the constructor, so it is never rebuilt
                // here.
                elemPrzeslo.AddToList(ModulDolny);
                #endregion

                #region ProfilPoziomyPionowy
                // Only this colour draws the bottom rail dark grey. Both branches are otherwise
                // the same.
                if (KolorCeownikow == "RAL9006POLYSK")
                {
                    // The rail's lower edge is at H - 5 and its height is the chosen bottom rail
                    // height k, so it meets the lower module, whose insertion Y is H - 5 - k.
                    Konstrukcje.Rama.ProfilRamyPoziomy profilPoziomyPrzeslo = new Konstrukcje.Rama.ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                        Kolor = Brushes.DarkGray
                    };
                    elemPrzeslo.AddToList(profilPoziomyPrzeslo);
                }
                else
                {
                    Konstrukcje.Rama.ProfilRamyPoziomy profilPoziomyPrzeslo = new Konstrukcje.Rama.ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                    };
                    elemPrzeslo.AddToList(profilPoziomyPrzeslo);
                }
                #endregion
            }

            #region SkrzynkaPocztowa
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // Same height rule as the gate, keyed to the upper module's lower rail instead of
                // a middle rail.
                double ySkrzynki = PktWstaw.Y + odsunYGora + szerProfilPoziomyRamyPrzesla;
                // Example: with H 1600 the box ends 25 mm above the upper module's lower rail
                // edge, which is that rail's top. Math.Max keeps it from rising above the default
                // position.
                if (H > 1500 && H <= 1700)
                    ySkrzynki = Math.Max(ySkrzynki, dolnyProfilPrzesla.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - dolnyProfilPrzesla.SzerokoscProfil);
                else if (H > 1700)
                    ySkrzynki = Math.Max(ySkrzynki, dolnyProfilPrzesla.YDolnejKrawedzi);

                // Across the whole panel width, from the insertion X over L, not the inner span.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.poziomy);

                // The position is set after construction because the width and height used to
                // compute it come from the mailbox object itself.
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);

                // The label text comes from the language layer string, not from the mailbox type.
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            #endregion

            // Every part added above, or only the placeholder on failure, is returned in this
            // single element.
            return elemPrzeslo;
        }
    }
}
