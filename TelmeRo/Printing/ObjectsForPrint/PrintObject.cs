/*
 * Base for every printable element: a rectangle (left, top, width, height), the built WPF element,
 * and a list of child PrintObjects that the derived Fill methods populate. SetTop moves an object
 * together with all its descendants. WymusObramowanieDolne closes the bottom border of children
 * that sit on the parent's lower edge.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public abstract class PrintObject
    {
        public double left;

        public double top;

        public double width;

        public double height;

        public System.Windows.UIElement uiElement;

        public int skala_reczna = 100;

        /// <summary>
        /// Child cells in drawing units; subclasses fill it, and SetTop and WymusObramowanieDolne
        /// walk it.
        /// </summary>
        public List<PrintObject> listaObiektow = new List<PrintObject>();

        protected Brush brushTloZielone = new SolidColorBrush(Color.FromRgb(56, 99, 82));

        protected Brush brushTekstBialy = Brushes.WhiteSmoke;

        public PrintObject()
        {
        }

        public PrintObject(double x, double y, double width, double height)
        {
            left = x;
            top = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Assigns top and adds value to every descendant's top, so children laid out from 0 end up
        /// relative to value. Each descendant gets value exactly once: a child in this object's
        /// loop, a grandchild in the child's own call.
        /// </summary>
        public void SetTop(double value)
        {
            top = value;
            if (this.uiElement != null)
            {
                top = value;
            }

            PrzesunPotomne(value);
        }

        private void PrzesunPotomne(double value)
        {
            listaObiektow.ForEach(delegate (PrintObject r)
            {
                r.top = r.top + value;
                r.PrzesunPotomne(value);
            });
        }

        /// <summary>
        /// Bottom edges are compared after rounding to 3 decimals, so sums of doubles still match.
        /// Only TextBlockObject children that already draw another side get the bottom line, and
        /// each is rebuilt with FillTextBlock so the new border appears.
        /// </summary>
        public void WymusObramowanieDolne()
        {
            if (this.listaObiektow != null && this.listaObiektow.Count > 0)
            {
                foreach (var po in this.listaObiektow)
                {
                    if (Math.Round((po.top + po.height), 3) == Math.Round((this.top + this.height), 3))
                    {
                        if (po is TextBlockObject)
                        {
                            if (((TextBlockObject)po).obramowanieGorne || ((TextBlockObject)po).obramowanieLewe || ((TextBlockObject)po).obramowaniePrawe)
                            {
                                ((TextBlockObject)po).obramowanieDolne = true;
                                ((TextBlockObject)po).FillTextBlock();
                            }
                        }
                    }
                }
            }
        }
    }
}
