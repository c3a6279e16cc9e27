/*
 * Lays out a DataTable as a two-column name/value table of TextBlockObject cells placed in
 * listaObiektow at absolute positions taken from this object's left and top. An optional
 * upper-case title spans both columns. Each data row's two cells share the height of the taller
 * one, and rows stack downward. When wyrownajTabeleWPionie is set, the finished block is centred
 * vertically within height, and distributor tables keep their title at the top. Only the first two
 * columns of the table and of colWidth are read.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class TableObject : PrintObject, IDisposable
    {
        private readonly DataTable dt;
        /// <summary>
        /// Holds percentages of width until FillTextBlockObjects converts it to absolute widths.
        /// </summary>
        private readonly double[] colWidth;

        /// <summary>
        /// When true, the row cells use font size 22 instead of the TextBlockObject default.
        /// </summary>
        public bool wersjaEtykieta;

        public string tytulTabeli;

        public bool wyrownajTabeleWPionie;

        private readonly bool CzyTabelaDystrybutora;

        public TableObject(DataTable dt, double[] colWidth, double x, double y, double width, double height, string tytulTabeli, bool wyrownajTabeleWPionie, bool tabelaDystrybutora = false)
            : base(x, y, width, height)
        {
            this.dt = dt;
            this.colWidth = colWidth;
            this.tytulTabeli = tytulTabeli;
            this.wyrownajTabeleWPionie = wyrownajTabeleWPionie;
            CzyTabelaDystrybutora = tabelaDystrybutora;
        }

        public void FillTextBlockObjects()
        {
            // Converts the percentages in place, inside the array given to the constructor. For
            // example, width 500 with {40, 60} becomes {200, 300}. A second call would scale the
            // already absolute values again.
            for (int i = 0; i < colWidth.Length; i++)
            {
                colWidth[i] = width * colWidth[i] / 100.0;
            }
            double pozycja = base.top;
            double wysokoscWiersza = 20.0;
            if (!string.IsNullOrEmpty(tytulTabeli))
            {
                TextBlockObject tbTytul = new TextBlockObject
                {
                    tekst = tytulTabeli.ToUpper(),
                    left = base.left,
                    top = base.top,
                    width = colWidth[0] + colWidth[1],
                    height = wysokoscWiersza,
                    obramowanieGorne = false,
                    obramowanieLewe = false,
                    obramowaniePrawe = false,
                    obramowanieDolne = true,
                    verticalAlignment = VerticalAlignment.Top,
                    fontBold = true,
                    fontItalic = false,
                    fontSize = 16
                };
                tbTytul.FillTextBlock();
                // FillTextBlock has to run before MeasureString, which reads the built TextBlock.
                // When the title measures taller than 20, the cell is rebuilt at the measured
                // height.
                if (tbTytul.MeasureString().Height > wysokoscWiersza)
                {
                    tbTytul.height = tbTytul.MeasureString().Height;
                    tbTytul.FillTextBlock();
                }
                base.listaObiektow.Add(tbTytul);
                // Data rows start directly under the title; without a title they start at top.
                pozycja += tbTytul.height;
            }
            foreach (DataRow wiersz in dt.Rows)
            {
                // Rows whose second column is empty text are skipped, and a DBNull value also
                // turns into an empty string here.
                if (!(wiersz[1].ToString() == string.Empty))
                {
                    TextBlockObject tbNazwa = new TextBlockObject
                    {
                        tekst = wiersz[0].ToString(),
                        left = base.left,
                        top = pozycja,
                        width = colWidth[0],
                        height = wysokoscWiersza,
                        obramowanieGorne = false,
                        obramowanieLewe = false,
                        obramowaniePrawe = false,
                        verticalAlignment = VerticalAlignment.Top,
                        textWrapping = TextWrapping.Wrap
                    };
                    TextBlockObject tbWartosc = new TextBlockObject
                    {
                        tekst = wiersz[1].ToString(),
                        left = base.left + colWidth[0],
                        top = pozycja,
                        width = colWidth[1],
                        height = wysokoscWiersza,
                        obramowanieGorne = false,
                        obramowaniePrawe = false,
                        verticalAlignment = VerticalAlignment.Top,
                        textWrapping = TextWrapping.Wrap
                    };
                    if (wersjaEtykieta)
                    {
                        tbNazwa.fontSize = 22;
                        tbWartosc.fontSize = 22;
                    }
                    tbNazwa.FillTextBlock();
                    tbWartosc.FillTextBlock();
                    // Both cells take the taller measured height so the row lines up.
                    // MeasureString may already raise a cell's own height when its text is wider
                    // than the cell.
                    double wysokosc = Math.Max(tbNazwa.MeasureString().Height, tbWartosc.MeasureString().Height);
                    if (wysokosc > wysokoscWiersza)
                    {
                        tbNazwa.height = wysokosc;
                        tbNazwa.FillTextBlock();
                        tbWartosc.height = wysokosc;
                        tbWartosc.FillTextBlock();
                    }
                    base.listaObiektow.Add(tbNazwa);
                    base.listaObiektow.Add(tbWartosc);
                    // The next row starts below this one, so after the loop pozycja - top is the
                    // full table height.
                    pozycja += tbNazwa.height;
                }
            }
            if (wyrownajTabeleWPionie)
            {
                // The shift is half the unused space; height 300 with content 200 gives 50. A
                // negative shift, meaning the content is taller than the box, is ignored in both
                // branches.
                double przesuniecie = (base.height - (pozycja - base.top)) / 2.0;
                if (CzyTabelaDystrybutora)
                {
                    if (przesuniecie > 0.0)
                    {
                        // The first object stays in place only when it is the title; without a
                        // title everything moves.
                        foreach (PrintObject obiekt in base.listaObiektow.Skip(string.IsNullOrEmpty(tytulTabeli) ? 0 : 1))
                        {
                            obiekt.top += przesuniecie;
                        }
                    }
                }
                else if (przesuniecie > 0.0)
                {
                    foreach (PrintObject obiekt in base.listaObiektow.Skip(0))
                    {
                        obiekt.top += przesuniecie;
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
