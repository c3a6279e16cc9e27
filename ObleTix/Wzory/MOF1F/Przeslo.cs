/*
 * Builds the drawing elements of one fence panel from parameters decoded out of XML. The
 * constructor decodes the parameters and then runs LiczParametry, which chooses the bottom rail
 * width, creates the lower module and stores the bar count. GetElementKonstrukcji later reuses
 * that module, width and count without recomputing them, so it depends on the constructor having
 * run first. If validation fails, it returns only an individual-design drawing. Otherwise it adds
 * the upper rails and module, the dashed inner profiles, the full-height stiles, the lower module
 * with its bottom rail unless only the upper module is drawn, and an optional mailbox.
 */
using netDxf;
using ObleTix.Konstrukcje;
using System;
using System.Linq;
using Pozostale = ObleTix.Konstrukcje.Pozostale;
using Modulowe = ObleTix.Konstrukcje.Modulowe;
using Rama = ObleTix.Konstrukcje.Rama;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using Colors = System.Windows.Media.Colors;
using Math = System.Math;

namespace ObleTix.Wzory.MOF1F
{
    /// <summary>
    /// Fence panel of the MOF1F design: 35 mm side stiles, an upper module between two 25 mm rails
    /// and a lower module above a bottom rail of variable width.
    /// </summary>
    internal class Przeslo : MOF1FMain
    {
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Created in LiczParametry. GetElementKonstrukcji adds this same instance without
        /// rebuilding it.
        /// </summary>
        private Modulowe.Modul_F ModulDolny;
        private readonly double szerCeownikPionowyModulGorny = 25;
        private readonly double szerCeownikPionowyRamyPrzesla = 35;
        private readonly double szerProfilPoziomyRamyPrzesla = 25;
        /// <summary>
        /// Not readonly because LiczParametry overwrites it with the width it settles on. The
        /// starting value 40 is also the first width tried.
        /// </summary>
        private double SzerDolnyProfilPrzesla = 40;
        /// <summary>
        /// With a step of 20, the search only ever tries 40 and 60.
        /// </summary>
        private readonly double maxSzerDolnyProfilPrzesla = 60;

        public Przeslo(object xml)
        {
            // Decoding comes first so that LiczParametry works on the parameters read from the
            // XML.
            DekodujParametryXML(xml);
            LiczParametry();

        }
        /// <summary>
        /// Searches bottom rail widths 40 and 60 mm for one that fits a whole number of bars; if
        /// none fits, ilPret stays 0 and the width stays 40.
        /// </summary>
        private void LiczParametry()
        {
            // odsunYGora positions the default mailbox height. odsunYDol places both the lower
            // module and the bottom rail 5 above the panel's bottom edge.
            odsunYGora = 20;
            odsunYDol = 5;

            for (double i = SzerDolnyProfilPrzesla; i <= maxSzerDolnyProfilPrzesla; i += 20)
            {
                // 580 is the fixed height taken by the upper part; e.g. H 1500 with a 40 mm rail
                // leaves 1500 - 580 - 5 - 40 = 875.
                double hModul = H - 580 - odsunYDol - i;
                // The module spans the gap between the 35 mm stiles, so L = 2000 gives a width of
                // 2000 - 70 = 1930. Its Y is the top of the trial bottom rail: H - 5 - i below the
                // insertion point.
                ModulDolny = new Modulowe.Modul_F(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + H - odsunYDol - i), L - (2 * szerCeownikPionowyRamyPrzesla), hModul, TypElementu.Przeslo, KolorCeownikow, KolorWyrobu, false, 0, 0);
                // A count of 0 means no whole bar fits the trial height, so the loop tries the
                // next width.
                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();
                if (ilPret != 0)
                {
                    SzerDolnyProfilPrzesla = i;
                    break;
                }
            }
        }
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A fresh element is built on every call, so repeated calls do not accumulate
            // profiles.
            elemPrzeslo = new ElementKonstrukcji();
            // The bar count is stored before the validity check, so even the individual-design
            // result carries it.
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());

                return elemPrzeslo;
            }

            // The top rail's lower edge is 20 + 25 = 45 below the insertion point, so the rail
            // occupies the band from 20 to 45.
            Rama.ProfilRamyPoziomy ramaGorna = new Rama.ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - (2 * szerCeownikPionowyRamyPrzesla),
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = (PktWstaw.Y + 20 + szerProfilPoziomyRamyPrzesla),
            };
            elemPrzeslo.AddToList(ramaGorna);

            // Closes the upper module from below. Its lower edge is 20 above the bottom of the
            // upper module's height, and the mailbox placement reads this rail.
            Rama.ProfilRamyPoziomy ramaDolna = new Rama.ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - (2 * szerCeownikPionowyRamyPrzesla),
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = (PktWstaw.Y + wysokoscModulGorny - 20),
            };
            elemPrzeslo.AddToList(ramaDolna);

            // Dashed outlines of the upper module's side profiles, 2 mm inside the frame.
            Rama.ProfilRamyPionowy profilLewy = new Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + 2,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(profilLewy);

            // Mirrors the left profile: it sits 2 in from the right edge, so its left side is at L
            // - 2 - 25.
            Rama.ProfilRamyPionowy profilPrawy = new Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + L - 2 - szerCeownikPionowyModulGorny,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(profilPrawy);


            // The upper module uses the same inset and width as the rails, between the 35 mm
            // stiles.
            elemPrzeslo.AddToList(RysujModul_1(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), L - (2 * szerCeownikPionowyRamyPrzesla), TypElementu.Przeslo));


            // The stiles run the full height H, with their lower edge at the panel's bottom. They
            // are added after the infill elements.
            Rama.ProfilRamyPionowy ramaLewa = new Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(ramaLewa);

            Rama.ProfilRamyPionowy ramaPrawa = new Rama.ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + L - szerCeownikPionowyRamyPrzesla,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(ramaPrawa);

            // When only the upper module is drawn, the lower module and its bottom rail are both
            // left out.
            if (!CzyRysowacTylkoModulGorny())
            {
                elemPrzeslo.AddToList(ModulDolny);

                // This finish gets a dark grey bottom rail; otherwise the default color is used.
                if (KolorCeownikow == "RAL9006POLYSK")
                {
                    // The rail's lower edge is H - 5 and its width is SzerDolnyProfilPrzesla, so
                    // its top meets the lower module's Y from LiczParametry. This holds when that
                    // width was the one chosen in the loop.
                    Rama.ProfilRamyPoziomy ramaDolnaModul = new Rama.ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - (2 * szerCeownikPionowyRamyPrzesla),
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = (PktWstaw.Y + H - odsunYDol),
                        Kolor = Brushes.DarkGray,
                    };
                    elemPrzeslo.AddToList(ramaDolnaModul);
                }
                else
                {
                    Rama.ProfilRamyPoziomy ramaDolnaModul = new Rama.ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - (2 * szerCeownikPionowyRamyPrzesla),
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = (PktWstaw.Y + H - odsunYDol)
                    };
                    elemPrzeslo.AddToList(ramaDolnaModul);
                }
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Pozostale.SkrzynkaNaListy skrzynka = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the mailbox top sits right under the top rail, at 20 + 25 = 45 below
                // the insertion point.
                double ySkrzynki = PktWstaw.Y + odsunYGora + szerProfilPoziomyRamyPrzesla;
                // Same mailbox height rule as the gate, measured against the lower rail of the
                // upper module.
                if (H > 1500 && H <= 1700)
                {
                    // The mailbox bottom is aligned one rail width above the lower rail's lower
                    // edge. Math.Max keeps it from rising above the default position under the top
                    // rail.
                    ySkrzynki = Math.Max(ySkrzynki, ramaDolna.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - ramaDolna.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    // Above 1700, the mailbox top starts at the lower rail's lower edge, below the
                    // upper module, unless that point is higher than the default.
                    ySkrzynki = Math.Max(ySkrzynki, ramaDolna.YDolnejKrawedzi);
                }
                // The horizontal position is worked out across the full panel width L from
                // PktWstaw.X, stiles included.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
