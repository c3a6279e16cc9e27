/*
 * Lays out one or two lines of text, given already split, as Napis objects for WPF and for DXF.
 * Both outputs pick one font size from the length of the longest line. Each line is then placed
 * with fixed offsets from the insertion point, and two-line text is shifted right so each line is
 * centred in DlugoscMax. WPF and DXF use different offsets and text sizes, so each method has its
 * own constants. The transforms move only the insertion point, and the Napis objects are rebuilt
 * on every draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using netDxf;
using netDxf.Entities;
using netDxf.Collections;
using netDxf.Tables;
using netDxf.Blocks;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    //klasa odpowiada za przetwarzanie tekstu
    internal class NapisWielowierszowy : ObiektRysunkuZlozony
    {
        double X;
        double Y;
        readonly List<string> TekstLinie;
        int CzcionkaSize;
        readonly string CzcionkaName;

        readonly int DlugoscMax;

        readonly double OdlegloscMiedzyWierszami;
        readonly string TekstAlternatywnyDXF;
        /// <summary>
        /// The WPF text size is the derived size times this factor, rounded by Convert.ToInt32, so
        /// size 25 gives 45.
        /// </summary>
        readonly double wspolczynnikCzcionki = 1.8f;

        public NapisWielowierszowy(Point pktWstawienia, List<string> TrescLinie, int WielkoscCzcionki, string CzcionkaName, int DlugoscMax, double OdlegloscMiedzyWierszami, string TrescAlternatywna = "")
        {
            X = pktWstawienia.X;
            Y = pktWstawienia.Y;

            TekstLinie = TrescLinie;
            CzcionkaSize = WielkoscCzcionki;
            this.CzcionkaName = CzcionkaName;

            this.DlugoscMax = DlugoscMax;

            this.OdlegloscMiedzyWierszami = OdlegloscMiedzyWierszami;
            TekstAlternatywnyDXF = TrescAlternatywna;
        }

        public override List<Shape> RysujWPF()
        {
            List<Shape> lstKszt = new List<Shape>();

            var wiersze = PodzielNaWiersze();
            // The size given to the constructor is replaced here, on every draw, by the size
            // derived from line length.
            CzcionkaSize = WyliczRozmiarCzcionki(wiersze);

            Point wstawNapisuLinia1 = new Point(X, Y);
            Point wstawNapisuLinia2 = new Point(X, Y);

            if (wiersze.Count == 1)
            {
                int wielkoscFktRys = Convert.ToInt32(CzcionkaSize * wspolczynnikCzcionki);
                // Integer division applies: for size 25 (scaled 45) this is Y − 315/16 − 25/2 = Y
                // − 19 − 12 = Y − 31.
                wstawNapisuLinia1 = new Point(X, Y - 7 * wielkoscFktRys / 16 - CzcionkaSize / 2);
                Napis napis = new Napis(wstawNapisuLinia1, wiersze[0], wielkoscFktRys, CzcionkaName, WidthFactor: 1, TekstAlternatywnyDXF);
                lstKszt.Add(napis.RysujWPF());
            }
            else if (wiersze.Count == 2)
            {
                int wielkoscFktRys = Convert.ToInt32(CzcionkaSize * wspolczynnikCzcionki);
                // For size 25 (scaled 45) the first line sits at Y − 19 − 22 − 4 = Y − 45, and the
                // second 25 + 8 = 33 below it. Both start at X + 80.
                wstawNapisuLinia1 = new Point(X + 80, Y - 7 * wielkoscFktRys / 16 - wielkoscFktRys / 2 - 4);
                wstawNapisuLinia2 = new Point(X + 80, wstawNapisuLinia1.Y + CzcionkaSize + 8);

                Napis napis = new Napis(wstawNapisuLinia1, wiersze[0], wielkoscFktRys, CzcionkaName, WidthFactor: 1, TekstAlternatywnyDXF);
                Size size = napis.MeasureString();
                // Centres the line in DlugoscMax. With DlugoscMax 200 and a measured width of 120
                // it moves right by 40.
                napis.TranslacjaOWektor((DlugoscMax - size.Width) / 2, 0);
                lstKszt.Add(napis.RysujWPF());

                Napis napis2 = new Napis(wstawNapisuLinia2, wiersze[1], wielkoscFktRys, CzcionkaName, WidthFactor: 1, TekstAlternatywnyDXF);
                Size size2 = napis2.MeasureString();
                napis2.TranslacjaOWektor((DlugoscMax - size2.Width) / 2, 0);
                lstKszt.Add(napis2.RysujWPF());
            }
            
            // Three or more lines fall through both branches and give an empty list.
            return lstKszt;
        }

        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> lstDrawingObjsDXF = new List<EntityObject> { };

            var wiersze = PodzielNaWiersze();
            CzcionkaSize = WyliczRozmiarCzcionki(wiersze);

            Point wstawNapisuLinia1 = new Point(X, Y), wstawNapisuLinia2 = new Point(X, Y);

            if (wiersze.Count == 1)
            {
                // DXF text uses the unscaled size and sits half a size below Y; 25/2 is 12 by
                // integer division.
                Napis napis = new Napis(new Point(X, Y + CzcionkaSize / 2), wiersze[0], Convert.ToInt32(CzcionkaSize), CzcionkaName, WidthFactor: 1, TekstAlternatywnyDXF);
                lstDrawingObjsDXF.AddRange(napis.RysujDXF(DxfDoc));
            }
            else if (wiersze.Count == 2)
            {
                // The point in wstawNapisuLinia2 is used for the first row (Y + size + 2) and
                // wstawNapisuLinia1 for the second (Y − 6), both at X + 71.
                wstawNapisuLinia2 = new Point(X + 71, Y + CzcionkaSize + 2);
                wstawNapisuLinia1 = new Point(X + 71, Y - 6);

                Napis napis = new Napis(wstawNapisuLinia2, wiersze[0], Convert.ToInt32(CzcionkaSize), CzcionkaName, WidthFactor: 1, TekstAlternatywnyDXF);
                Size size = napis.MeasureString();
                // The free width is divided by 1.185 rather than halved: DlugoscMax 200 and width
                // 120 give a shift of about 67.5.
                napis.TranslacjaOWektor((DlugoscMax - size.Width) / 1.185, 0);
                lstDrawingObjsDXF.AddRange(napis.RysujDXF(DxfDoc));

                Napis napisLinia2 = new Napis(wstawNapisuLinia1, wiersze[1], Convert.ToInt32(CzcionkaSize), CzcionkaName, WidthFactor: 1, TekstAlternatywnyDXF);
                Size size2 = napisLinia2.MeasureString();
                napisLinia2.TranslacjaOWektor((DlugoscMax - size2.Width) / 1.185, 0);
                lstDrawingObjsDXF.AddRange(napisLinia2.RysujDXF(DxfDoc));
            }

            return lstDrawingObjsDXF;
        }

        List<string> PodzielNaWiersze()
        {
            // Returns the stored lines unchanged; DlugoscMax plays no part in splitting.
            return TekstLinie;
        }

        int WyliczRozmiarCzcionki(List<string> wiersze)
        {
            // Max throws InvalidOperationException on an empty list. Up to 9 characters gives 25,
            // 10 gives 23, 11 gives 21, 12 gives 19, and anything longer 17.
            int najdluzszyWiersz = wiersze.Max(x => x.Length);

            if (najdluzszyWiersz <= 9) return 25;
            if (najdluzszyWiersz <= 10) return 23;
            if (najdluzszyWiersz <= 11) return 21;
            if (najdluzszyWiersz <= 12) return 19;

            return 17;
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            X = X + xt;
            Y = Y + yt;
        }
        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            Y = -1 * Y;
        }
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            X = -1 * X;
        }
    }
}
