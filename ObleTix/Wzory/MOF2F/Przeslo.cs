/*
 * Builds the drawing of one fence panel. The constructor decodes the XML parameters and then runs
 * LiczParametry, which picks the bottom rail width, builds the lower Modul_F fill and stores its
 * bar count in ilPret. GetElementKonstrukcji later reads these fields (ModulDolny,
 * SzerDolnyProfilPrzesla and ilPret). If the checks fail, it returns only the individual-design
 * drawing. Otherwise it adds the frame rails and posts, the upper module, the lower fill with its
 * bottom rail unless only the top module is drawn, and an optional mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix;
using System.Windows.Media;
using System;
using System.Windows;

namespace ObleTix.Wzory.MOF2F
{
    /// <summary>
    /// Fence panel: 35-wide dashed-free side posts, two 25 rails around the upper module, and a
    /// lower Modul_F fill with a bottom rail of 40 or 60.
    /// </summary>
    class Przeslo : MOF2FMain
    {
        /// <summary>
        /// A new element is made on each GetElementKonstrukcji call, so repeated calls do not add
        /// parts twice to one element.
        /// </summary>
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Holds the module from the last trial in LiczParametry. If no width fits, that is the 60
        /// trial even though the recorded rail width stays 40.
        /// </summary>
        private Modul_F ModulDolny;

        private readonly double szerCeownikPionowyModulGorny = 25;
        private readonly double szerCeownikPionowyRamyPrzesla = 35;
        private readonly double szerProfilPoziomyRamyPrzesla = 25;
        /// <summary>
        /// Not readonly because LiczParametry overwrites it with the chosen width. Stepping by 20
        /// from 40 up to 60 gives exactly two trials.
        /// </summary>
        private double SzerDolnyProfilPrzesla = 40;
        private readonly double maxSzerDolnyProfilPrzesla = 60;

        public Przeslo(object xml)
        {
            // Must run before LiczParametry, which reads H, L, PktWstaw and the colours decoded
            // here.
            DekodujParametryXML(xml);
            LiczParametry();
        }

        private void LiczParametry()
        {
            odlegloscPoYDoWstawieniaModulu = 124.2;
            odsunYGora = 20;
            // odsunYDol has to be set before the loop, which uses it both for the fill height and
            // for the module's insertion point.
            odsunYDol = 5;

            // Tries bottom rail widths 40 and 60 and keeps the first that fits at least one bar.
            // If neither fits, the width stays 40 and ilPret stays 0.
            for (double i = SzerDolnyProfilPrzesla; i <= maxSzerDolnyProfilPrzesla; i += 20)
            {
                // The 580 covers the top offset, the upper module and its rails above the lower
                // fill.
                double modulDolnyH = H - 580 - odsunYDol - i;
                // Example: H=1500 and i=40 give modulDolnyH = 1500-580-5-40 = 875. The module is
                // anchored at the top edge of the bottom rail, Y+H-5-i, and spans L-70 between the
                // 35 side posts.
                ModulDolny = new Modul_F(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + H - odsunYDol - i),
                    L - 2 * szerCeownikPionowyRamyPrzesla, modulDolnyH, TypElementu.Przeslo, KolorCeownikow, KolorWyrobu, false, 0, 0);
                
                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();
                if (ilPret != 0)
                {
                    // Recording the width keeps the bottom rail drawn later aligned with the fill
                    // that was counted.
                    SzerDolnyProfilPrzesla = i;
                    break;
                }
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            // The bar count is stored before the check, so it is present even on the
            // individual-design result.
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Its bottom edge at Y+20+25 puts the top edge at Y+20, below the top offset. It spans
            // between the side posts, so L=2000 gives a length of 1930.
            ProfilRamyPoziomy profil_1 = new ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + 20 + szerProfilPoziomyRamyPrzesla
            };
            elemPrzeslo.AddToList(profil_1);
            // The lower rail of the upper module ends 20 above wysokoscModulGorny, mirroring the
            // 20 gap of the upper rail.
            ProfilRamyPoziomy profil_2 = new ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny - 20
            };
            elemPrzeslo.AddToList(profil_2);
            // The short posts of the upper module are dashed and unfilled, inset 2 from each panel
            // edge.
            ProfilRamyPionowy profGornyL = new ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + 2,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(profGornyL);
            ProfilRamyPionowy profGornyR = new ProfilRamyPionowy
            {
                XWstaw = (PktWstaw.X + L - 2) - szerCeownikPionowyModulGorny,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(profGornyR);
            // The upper module sits between the side posts at the fixed 124.2 drop set in
            // LiczParametry.
            elemPrzeslo.AddToList(RysujModul_2(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), L - 2 * szerCeownikPionowyRamyPrzesla, TypElementu.Przeslo));
            ProfilRamyPionowy profL_1 = new ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(profL_1);
            ProfilRamyPionowy profL_2 = new ProfilRamyPionowy
            {
                XWstaw = (PktWstaw.X + L) - szerCeownikPionowyRamyPrzesla,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(profL_2);

            // In top-module-only mode the lower fill and bottom rail are left out, which is also
            // why a zero bar count is allowed for this case.
            if (!CzyRysowacTylkoModulGorny())
            {
                // ModulDolny was already positioned in LiczParametry, so it is added as built.
                elemPrzeslo.AddToList(ModulDolny);
                //zeby cien mniej odróżniał się od ciemnego ramy przęsła trochę ściemniam tym samym kolorem
                if (KolorCeownikow == "RAL9006POLYSK")
                {
                    // Both branches draw the same rail; this one only adds the dark grey brush.
                    // The bottom edge at H-5 with width SzerDolnyProfilPrzesla meets the fill's
                    // anchor at Y+H-5-width.
                    ProfilRamyPoziomy profL_3 = new ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                        Kolor = Brushes.DarkGray
                    };
                    elemPrzeslo.AddToList(profL_3);
                }
                else
                {
                    ProfilRamyPoziomy profL_3 = new ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
                    };
                    elemPrzeslo.AddToList(profL_3);
                }
            }
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // The mailbox's size is read below to decide how far down it is pushed.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The same height bands as the gate, but using the 25 rail of the panel and
                // spanning the full width L.
                double ySkrzynki = PktWstaw.Y + odsunYGora + szerProfilPoziomyRamyPrzesla;
                if (H > 1500 && H <= 1700)
                {
                    // Example: H=1600 puts the mailbox bottom one rail width above profil_2's
                    // bottom edge, so it ends above that rail. Math.Max keeps it from rising above
                    // the top rail.
                    ySkrzynki = Math.Max(ySkrzynki, profil_2.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - profil_2.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    // Above 1700 the mailbox starts at profil_2's bottom edge, under the rail.
                    ySkrzynki = Math.Max(ySkrzynki, profil_2.YDolnejKrawedzi);
                }
                // The field used for the X position is the full panel width L from the panel's
                // left edge.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L,
                    RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            // On the success path the element holds the rails, posts, module and optional parts in
            // the order they were added.
            return elemPrzeslo;
        }

    }
}
