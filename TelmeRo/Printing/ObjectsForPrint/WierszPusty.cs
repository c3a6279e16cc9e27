/*
 * Adds one empty, borderless text cell covering this object's own rectangle, so the row takes up
 * space without printing anything.
 */
namespace TelmeRo.Printing.ObjectsForPrint
{
    public class WierszPusty : PrintObject
    {
        public void Fill()
        {
            TextBlockObject textBlockObject = new TextBlockObject
            {
                left = left,
                top = top,
                width = width,
                height = height
            };
            textBlockObject.FillTextBlock();
            base.listaObiektow.Add(textBlockObject);
        }
    }
}
