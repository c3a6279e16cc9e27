/*
 * Builds the estimate's title as one bold size-36 text cell centred across the full width. The
 * cell starts at height 20 and is resized to its wrapped text, and that height becomes this
 * object's height. Fill replaces the child list on every call.
 */
using System.Collections.Generic;
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class WierszTytulKosztorysu : PrintObject
    {
        public string Tytul { get; set; }

        public void Fill()
        {
            base.listaObiektow = new List<PrintObject>();
            TextBlockObject textBlockObject = new TextBlockObject
            {
                left = left,
                width = width,
                top = top,
                height = 20.0,
                tekst = Tytul,
                fontBold = true,
                fontSize = 36,
                verticalAlignment = VerticalAlignment.Center,
                horizontalAlignment = HorizontalAlignment.Center
            };
            textBlockObject.FillTextBlock();
            textBlockObject.SkorygujWysokoscOLinieTekstu();
            base.height = textBlockObject.height;
            base.listaObiektow.Add(textBlockObject);
        }
    }
}
