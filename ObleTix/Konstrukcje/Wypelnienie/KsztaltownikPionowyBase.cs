/*
 * Builds the drawing outlines for an upright profile and works out where it can sit between
 * crossbars. RysujFragmentPretaPomiedzy first calls WyznaczPktCharakterystyczne, which writes the
 * four corner fields LDol, LGora, PDol and PGora. It then turns those corners into one closed
 * Ksztalt on the nazwaWarstwy layer. The crossbar helpers work on PoprzeczkiKolizyjne once
 * UporzadkujPoprzeczkiOdNajnizszej has sorted it. For two to four crossbars they pick one gap:
 * PoliczPrzestrzenDostepnaMiedzyPoprzeczkamiWewnetrznymi returns its height, and
 * PolozeniePoprzeczkiDolnejDoRysowaniaElOzdobny returns the edge it starts from. Both use the same
 * selection, so their results refer to the same gap.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class KsztaltownikPionowyBase : ElementWypelnienia
    {
        /// <summary>
        /// Every outline this class builds is assigned to this DXF layer.
        /// </summary>
        protected string nazwaWarstwy = "PROFILE";
        public double XWstaw { get; set; }
        public double YDolnejKrawedziKszt { get; set; }
        public double SzerokoscKszt { get; set; }
        public string Przekroj { get; set; }
        public List<Poprzeczka> PoprzeczkiKolizyjne { get; set; }
        public bool WystajePozaPoprzeczkeDolna = true;
        public bool WystajePonadPoprzeczkeGorna = true;
        public bool RysowacWypelnienie { get; set; } = false;

        /// <summary>
        /// Corners of the current bar segment (left/right, bottom/top). Each
        /// WyznaczPktCharakterystyczne call overwrites them, so they hold only the last segment
        /// computed.
        /// </summary>
        protected System.Windows.Point LDol, LGora, PDol, PGora;
        protected List<Poprzeczka> UporzadkujPoprzeczkiOdNajnizszej()
        {
            // Sorts by wysokoscMontazu, largest first, into a new list. PoprzeczkiKolizyjne must
            // be set first, because a null list throws here.
            return PoprzeczkiKolizyjne.OrderByDescending(w => w.wysokoscMontazu).ToList();
        }
        /// <summary>
        /// Returns a one-element list holding the closed rectangle for the bar between Ydolne and
        /// Ygorne. It is centred on XOsiPreta when given, otherwise on XWstaw.
        /// </summary>
        protected List<ObiektRysunku> RysujFragmentPretaPomiedzy(double Ydolne, double Ygorne, double? XOsiPreta = null, Brush kolor = null)
        {
            if (XOsiPreta == null)
            {
                WyznaczPktCharakterystyczne(Ydolne, Ygorne);
            }
            else
            {
                WyznaczPktCharakterystyczne(Ydolne, Ygorne, (double)XOsiPreta);
            }
            List<ObiektRysunku> WynikRysunki = new List<ObiektRysunku>();
            // The choice depends on the inherited Kolor. When it is set, the fill is
            // Brushes.DarkGray; otherwise the RysowacWypelnienie flag is passed instead. Both
            // branches trace the same four edges in the same order and close back at LDol.
            if (Kolor != null)
            {
                Ksztalt wypelnienieGlowne = new Ksztalt(Brushes.DarkGray);
                wypelnienieGlowne.DodajDoObwiedni(new Linia(LDol, LGora));
                wypelnienieGlowne.DodajDoObwiedni(new Linia(LGora, PGora));
                wypelnienieGlowne.DodajDoObwiedni(new Linia(PGora, PDol));
                wypelnienieGlowne.DodajDoObwiedni(new Linia(PDol, LDol));
                wypelnienieGlowne.NazwaWarstwyDXF = nazwaWarstwy;
                WynikRysunki.Add(wypelnienieGlowne);
            }
            else {
                Ksztalt wypelnienieGlowne = new Ksztalt(RysowacWypelnienie);
                wypelnienieGlowne.DodajDoObwiedni(new Linia(LDol, LGora));
                wypelnienieGlowne.DodajDoObwiedni(new Linia(LGora, PGora));
                wypelnienieGlowne.DodajDoObwiedni(new Linia(PGora, PDol));
                wypelnienieGlowne.DodajDoObwiedni(new Linia(PDol, LDol));
                wypelnienieGlowne.NazwaWarstwyDXF = nazwaWarstwy;
                WynikRysunki.Add(wypelnienieGlowne);
            }
            return WynikRysunki;
        }
        /// <summary>
        /// Builds one shape from caller-supplied edges in list order, with the fill flag fixed to
        /// true. The corner fields are not used. An empty list still yields a single shape with no
        /// edges.
        /// </summary>
        protected List<ObiektRysunku> RysujFragmentPretaPomiedzy(List<Linia> listaLiniiTworzacychPretWypelnienia)
        {
            List<ObiektRysunku> WynikRysunki = new List<ObiektRysunku>();
            Ksztalt wypelnienieGlowne = new Ksztalt(true);
            foreach (Linia Lsegment in listaLiniiTworzacychPretWypelnienia)
            {
                wypelnienieGlowne.DodajDoObwiedni(Lsegment);
            }
            wypelnienieGlowne.NazwaWarstwyDXF = nazwaWarstwy;
            WynikRysunki.Add(wypelnienieGlowne);
            return WynikRysunki;
        }
        /// <summary>
        /// The bar is centred on XWstaw with half the width on each side. For example, XWstaw =
        /// 500, SzerokoscKszt = 20, Ydolne = 100 and Ygorne = 900 give LDol (490,100), LGora
        /// (490,900), PDol (510,100) and PGora (510,900).
        /// </summary>
        protected void WyznaczPktCharakterystyczne(double Ydolne, double Ygorne)
        {
            LDol = new System.Windows.Point(XWstaw - SzerokoscKszt / 2, Ydolne);
            LGora = new System.Windows.Point(XWstaw - SzerokoscKszt / 2, Ygorne);
            PDol = new System.Windows.Point(XWstaw + SzerokoscKszt / 2, Ydolne);
            PGora = new System.Windows.Point(XWstaw + SzerokoscKszt / 2, Ygorne);
        }
        /// <summary>
        /// Same corner layout as the overload above, but centred on XOsiPreta instead of XWstaw.
        /// </summary>
        protected void WyznaczPktCharakterystyczne(double Ydolne, double Ygorne, double XOsiPreta)
        {
            LDol = new System.Windows.Point(XOsiPreta - SzerokoscKszt / 2, Ydolne);
            LGora = new System.Windows.Point(XOsiPreta - SzerokoscKszt / 2, Ygorne);
            PDol = new System.Windows.Point(XOsiPreta + SzerokoscKszt / 2, Ydolne);
            PGora = new System.Windows.Point(XOsiPreta + SzerokoscKszt / 2, Ygorne);
        }
        //Ta procedura przy okazji określa czy są dodatkowe poprzeczki wewnętrzne
        protected double PoliczPrzestrzenDostepnaMiedzyPoprzeczkamiWewnetrznymi(List<Poprzeczka> PoprzeczkiUporzadkowane, ref bool CzyWystepujeDodatkowaPoprzeczkaGorna, ref bool CzyWystepujeDodatkowaPoprzeczaDolna)
        {
            // Both ref flags are reset on every call, so earlier caller values never survive. For
            // a count other than 2, 3 or 4 the result is 0 with both flags false.
            double WymiarDostepnyPrzestrzen = 0;
            CzyWystepujeDodatkowaPoprzeczaDolna = false;
            CzyWystepujeDodatkowaPoprzeczkaGorna = false;
            if (PoprzeczkiUporzadkowane.Count == 2)
            {
                WymiarDostepnyPrzestrzen = PoprzeczkiUporzadkowane[0].YgornaKrawedz - PoprzeczkiUporzadkowane[1].YdolnaKrawedz;
            }
            else if (PoprzeczkiUporzadkowane.Count == 3)
            {
                // With three crossbars, the larger of the two gaps wins. For example, gaps of 400
                // and 600 return 600 and set only the Dolna flag. A tie also goes to the second
                // gap.
                double wymSegmentu0 = PoprzeczkiUporzadkowane[0].YgornaKrawedz - PoprzeczkiUporzadkowane[1].YdolnaKrawedz;
                double wymSegmentu1 = PoprzeczkiUporzadkowane[1].YgornaKrawedz - PoprzeczkiUporzadkowane[2].YdolnaKrawedz;
                if (wymSegmentu0 > wymSegmentu1)
                {
                    WymiarDostepnyPrzestrzen = wymSegmentu0;
                    CzyWystepujeDodatkowaPoprzeczkaGorna = true;
                }
                else
                {
                    WymiarDostepnyPrzestrzen = wymSegmentu1;
                    CzyWystepujeDodatkowaPoprzeczaDolna = true;
                }
            }
            else if (PoprzeczkiUporzadkowane.Count == 4)
            {
                // With four crossbars, only the middle gap between [1] and [2] counts, and both
                // flags are set.
                WymiarDostepnyPrzestrzen = PoprzeczkiUporzadkowane[1].YgornaKrawedz - PoprzeczkiUporzadkowane[2].YdolnaKrawedz;
                CzyWystepujeDodatkowaPoprzeczaDolna = true;
                CzyWystepujeDodatkowaPoprzeczkaGorna = true;
            }
            return WymiarDostepnyPrzestrzen;
        }
        /// <summary>
        /// Returns YgornaKrawedz of the first crossbar of the gap chosen by
        /// PoliczPrzestrzenDostepnaMiedzyPoprzeczkamiWewnetrznymi. It uses the same count cases and
        /// the same tie rule, so both methods agree for the same list. Any other count returns 0.
        /// </summary>
        protected double PolozeniePoprzeczkiDolnejDoRysowaniaElOzdobny(List<Poprzeczka> PoprzeczkiUporzadkowane)
        {
            double YdolnejKrawedziKsztaltownika = 0;
            if (PoprzeczkiUporzadkowane.Count == 2)
            {
                YdolnejKrawedziKsztaltownika = PoprzeczkiUporzadkowane[0].YgornaKrawedz;
            }
            else if (PoprzeczkiUporzadkowane.Count == 3)
            {
                double wymSegmentu0 = PoprzeczkiUporzadkowane[0].YgornaKrawedz - PoprzeczkiUporzadkowane[1].YdolnaKrawedz;
                double wymSegmentu1 = PoprzeczkiUporzadkowane[1].YgornaKrawedz - PoprzeczkiUporzadkowane[2].YdolnaKrawedz;
                if (wymSegmentu0 > wymSegmentu1)
                {
                    YdolnejKrawedziKsztaltownika = PoprzeczkiUporzadkowane[0].YgornaKrawedz;
                }
                else
                {
                    YdolnejKrawedziKsztaltownika = PoprzeczkiUporzadkowane[1].YgornaKrawedz;
                }
            }
            else if (PoprzeczkiUporzadkowane.Count == 4)
            {
                YdolnejKrawedziKsztaltownika = PoprzeczkiUporzadkowane[1].YgornaKrawedz;
            }
            return YdolnejKrawedziKsztaltownika;
        }
    }
}
