/*
 * Draws a vertical profile as bar pieces rising from YDolnejKrawedziKszt over DlugoscKszt, broken
 * at each colliding crossbar so only the gaps between crossbars, and optionally the ends beyond
 * the lowest and highest, are drawn. Its colour comes from two static strings that SetColors
 * shares across all instances and that the constructor reads once.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class KsztaltownikPionowy : KsztaltownikPionowyBase
    {

        public double DlugoscKszt { get; set; }
        public double DlugoscRzeczywista { get; set; }
        
        private static bool sublimacja { get; set; }
        private static string KolorCeownikow { get; set; }
        private static string KolorWyrobu { get; set; }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujKsztPionowy();
        }

        public KsztaltownikPionowy()
        {
            Initialize();
        }



        /// <summary>
        /// Instances built before this call keep the Kolor they already computed; only later
        /// constructions see the new values.
        /// </summary>
        public static void SetColors(string newKolorCeownikow, string newKolorWyrobu)
        {
            KolorCeownikow = newKolorCeownikow;
            KolorWyrobu = newKolorWyrobu;
        }

        private void Initialize()
        {
            // Blue only when neither colour is "Brak" and they differ; e.g. KolorWyrobu "Brak"
            // gives null whatever KolorCeownikow is.
            Kolor = KolorWyrobu != "Brak" && KolorCeownikow != "Brak" && KolorCeownikow != KolorWyrobu ? Brushes.Blue : null;
        }

        private List<ObiektRysunku> RysujKsztPionowy()
        {
            List<ObiektRysunku> obiektyRysunku = new List<ObiektRysunku>();

            // A null or empty list falls through to the single full-length piece.
            if (PoprzeczkiKolizyjne != null && PoprzeczkiKolizyjne.Count > 0)
            {
                List<Konstrukcje.Poprzeczki.Poprzeczka> poprzeczkiUporzadkowane = UporzadkujPoprzeczkiOdNajnizszej();

                for (int i = 0; i < poprzeczkiUporzadkowane.Count; i++)
                {
                    // Only the first crossbar can have a piece under it, and only when
                    // WystajePozaPoprzeczkeDolna is set.
                    if (i == 0)
                    {
                        if (WystajePozaPoprzeczkeDolna)
                        {
                            obiektyRysunku.AddRange( RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, poprzeczkiUporzadkowane[i].YdolnaKrawedz));
                        }
                       
                    }
                    else
                    {
                        // dla wszystkich poprzeczek w środku
                       obiektyRysunku.AddRange( RysujFragmentPretaPomiedzy(poprzeczkiUporzadkowane[i - 1].YgornaKrawedz, poprzeczkiUporzadkowane[i].YdolnaKrawedz));
                    }
                    // Not an else: with one crossbar, index 0 is also the last, so both ends are
                    // checked in the same pass.
                    if (i == poprzeczkiUporzadkowane.Count - 1)
                    {
                        if (WystajePonadPoprzeczkeGorna)
                        {
                            // The top end is YDolnejKrawedziKszt minus DlugoscKszt since y shrinks
                            // upward; e.g. bottom 2000 and length 1500 end the bar at 500.
                            obiektyRysunku.AddRange( RysujFragmentPretaPomiedzy(poprzeczkiUporzadkowane[i].YgornaKrawedz, YDolnejKrawedziKszt - DlugoscKszt));
                        }                           
                    }
                }
            }
            else
            {
                obiektyRysunku.AddRange( RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, YDolnejKrawedziKszt - DlugoscKszt));
            }
            return obiektyRysunku;
        }
    }
}
