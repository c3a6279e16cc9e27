/*
 * Builds the drawing of one fence panel from decoded XML parameters, with Y growing downwards from
 * PktWstaw.Y at the top. The constructor picks the bottom rail width by trying lower modules until
 * one holds horizontal profiles. It leaves that module, the width and the profile count in fields.
 * GetElementKonstrukcji records the count and falls back to the individual-design drawing when the
 * check fails. Otherwise it adds the upper module rails and infill, both posts, the lower module
 * with its bottom rail, and an optional mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using System;
using System.Windows;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Pozostale;
using System.Windows.Media;

namespace ObleTix.Wzory.MOF2G
{
    /// <summary>
    /// Fence panel of the MOF2G pattern. The bottom rail size is chosen in the constructor before
    /// drawing.
    /// </summary>
    class Przeslo : MOF2GMain
    {
        private ElementKonstrukcji elemPrzeslo;
        private Modul_G ModulDolny;
        private readonly double szerCeownikPionowyModulGorny = 25;
        private readonly double szerCeownikPionowyRamyPrzesla = 35;
        private readonly double szerProfilPoziomyRamyPrzesla = 25;
        /// <summary>
        /// Starts at the narrowest trial width. LiczParametry overwrites it only with a width that
        /// yields profiles.
        /// </summary>
        private double SzerDolnyProfilPrzesla = 40;
        /// <summary>
        /// With the 40 step, only the widths 40 and 80 are tried.
        /// </summary>
        private readonly double maxSzerDolnyProfilPrzesla = 80;


        /// <summary>
        /// Decoding must come first, because LiczParametry reads H, L and PktWstaw.
        /// </summary>
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
           
        }

        private void LiczParametry()
        {
            // These offsets are fixed here and read later by GetElementKonstrukcji. odsunYGora
            // also sets the default mailbox height.
            odlegloscPoYDoWstawieniaModulu = 124.2;
            odsunYGora = 20;
            odsunYDol = 5;

            //pętla przechodząca przez najmniejsze do najniższych możliwości profili modułu dolnego
            for (double i = SzerDolnyProfilPrzesla; i <= maxSzerDolnyProfilPrzesla; i += 40)
            {
                // Lower module height: H less the fixed 580 mm upper section, the bottom offset
                // and the trial rail width. It spans L minus both 35 mm posts.
                double wysokosc = H - 580 - odsunYDol - i;
                // The trial module starts 35 in from the left edge, at the bottom edge less the
                // bottom offset and the trial rail width. For example, H = 1500 with a 40 rail
                // gives Y + 1455 and a height of 875.
                ModulDolny = new Modul_G(new System.Windows.Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla, PktWstaw.Y + H - odsunYDol - i), L - 2 * szerCeownikPionowyRamyPrzesla, wysokosc, TypElementu.Przeslo, KolorCeownikow, KolorWyrobu);

                // ilPret keeps the count from the last trial. If neither width yields profiles, it
                // stays 0 and the rail width stays 40.
                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();

                if (ilPret != 0)
                {

                    // The first width with a non-zero count wins, so the narrower rail is
                    // preferred.
                    SzerDolnyProfilPrzesla = i;
                    return;
                }
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {

            // A new element is built on each call. The profile count is stored before the check,
            // so it is present on the fallback drawing too.
            elemPrzeslo = new ElementKonstrukcji();
            DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);

            // The method stops here with only the fallback drawing when the check fails.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Despite the names, this one and the next are the horizontal rails of the upper
            // module: one 20 mm below the top, the other 20 mm above the module's lower edge.
            ProfilRamyPoziomy lewaRama = new ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + 20 + szerProfilPoziomyRamyPrzesla
            };
            elemPrzeslo.AddToList(lewaRama);

            ProfilRamyPoziomy prawaRama = new ProfilRamyPoziomy
            {
                XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerProfilPoziomyRamyPrzesla,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny - 20
            };
            elemPrzeslo.AddToList(prawaRama);


            // Dashed outlines of the upper module's 25 mm side channels, inset 2 mm from each post
            // edge.
            ProfilRamyPionowy lewaRama_ukos = new ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + 2,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };
            elemPrzeslo.AddToList(lewaRama_ukos);


            ProfilRamyPionowy prawaRama_ukos = new ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + L - 2 - szerCeownikPionowyModulGorny,
                YDolnejKrawedzi = PktWstaw.Y + wysokoscModulGorny,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyModulGorny,
                DlugoscProfil = wysokoscModulGorny,
                RysowacWypelnienie = false,
                RysujPrzerywana = true
            };

            elemPrzeslo.AddToList(prawaRama_ukos);

            // The upper module infill goes 124.2 below the top, between the two 35 mm posts.
            elemPrzeslo.AddToList(RysujModul_2(new Point(PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), L - 2 * szerCeownikPionowyRamyPrzesla, TypElementu.Przeslo));

            // The left post runs the full panel height. The right post mirrors it at L - 35.
            ProfilRamyPionowy l = new ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(l);

            ProfilRamyPionowy lr = new ProfilRamyPionowy
            {
                XWstaw = PktWstaw.X + L - szerCeownikPionowyRamyPrzesla,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "25x25x1.5",
                SzerokoscProfil = szerCeownikPionowyRamyPrzesla,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                RysujPrzerywana = false
            };
            elemPrzeslo.AddToList(lr);

            // The lower module and its bottom rail are left out when only the upper module is
            // drawn.
            if (!CzyRysowacTylkoModulGorny())
            {
                // The module built in LiczParametry is added as it stands, so its position matches
                // the chosen rail width.
                elemPrzeslo.AddToList(ModulDolny);

                // The bottom rail is drawn dark gray for this channel color, and in the default
                // color otherwise.
                if (KolorCeownikow == "RAL9006POLYSK")
                {
                    // The rail's lower edge sits at the bottom offset, directly under the lower
                    // module, which ends at H - 5 - width.
                    ProfilRamyPoziomy ramaOslona = new ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                        Kolor = Brushes.DarkGray
                    };
                    elemPrzeslo.AddToList(ramaOslona);
                }
                else
                {
                    ProfilRamyPoziomy ramaOslona = new ProfilRamyPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownikPionowyRamyPrzesla,
                        DlugoscProfil = L - 2 * szerCeownikPionowyRamyPrzesla,
                        PrzekrojProfil = "",
                        SzerokoscProfil = SzerDolnyProfilPrzesla,
                        RysowacWypelnienie = true,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                    };
                    elemPrzeslo.AddToList(ramaOslona);
                }
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // The mailbox is added only when a mailbox type is chosen.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // Default mailbox position is just under the top rail (20 + 25 mm).
                double ySkrzynki = PktWstaw.Y + odsunYGora + szerProfilPoziomyRamyPrzesla;
                //Czy warunki do wstawiania rozszerzonej skrzynki
                if (H > 1500 && H <= 1700)
                {
                    // For 1500 < H <= 1700, the box is lowered until its bottom edge meets the top
                    // of the lower upper rail. That rail spans the 25 above its YDolnejKrawedzi,
                    // and Math.Max keeps the box from rising above the default.
                    ySkrzynki = Math.Max(ySkrzynki, prawaRama.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - prawaRama.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    // Above 1700, the box top starts at that rail's lower edge, just below the
                    // rail.
                    ySkrzynki = Math.Max(ySkrzynki, prawaRama.YDolnejKrawedzi);
                }
                // The X position is found across the whole panel width L, starting from the left
                // edge.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new System.Windows.Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }

    }
}
