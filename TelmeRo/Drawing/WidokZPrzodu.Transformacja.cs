using ObleTix.Rysunek;
using TelmeRo.ProjectClasses.Elementy;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TelmeRo.Drawing
{
    public partial class WidokZPrzodu
    {
        /// <summary>
        /// Zamienia prymitywy ObleTix elementu na kształty WPF na płótnie. Prymitywy są w mm, z
        /// początkiem w lewym górnym rogu elementu i osią Y w dół; na płótnie lewy górny róg leży
        /// w (x, liniaGornaElementu + PolozenieY * ratio), a 1 mm to ratio pikseli. Skalę i
        /// przesunięcie nakłada jedna transformacja WPF, więc tekst, okręgi i wycięcia skalują się
        /// razem z resztą; grubość linii zostaje taka, jaką ustawił prymityw. Każdy kształt dostaje
        /// nazwę prefix + licznik.
        /// </summary>
        private List<UIElement> TransformacjaObiektowRysunku(List<ObiektRysunku> obiektyRysunku, Element el, double x, double ratio, string prefix, ref int licznik)
        {
            List<UIElement> listElement = new List<UIElement>();
            if (obiektyRysunku == null || ratio <= 0)
                return listElement;

            double y = liniaGornaElementu + el.PolozenieY * ratio;
            Matrix macierz = new Matrix(ratio, 0, 0, ratio, x, y);

            foreach (ObiektRysunku obiekt in obiektyRysunku)
            {
                List<FrameworkElement> ksztalty = new List<FrameworkElement>();
                if (obiekt is ObiektRysunkuProsty prosty)
                    ksztalty.Add(prosty.RysujWPF());
                else if (obiekt is ObiektRysunkuZlozony zlozony && zlozony.RysujWPF() is List<Shape> lista)
                    ksztalty.AddRange(lista);
                else if (obiekt is ObiektRysunkuRaster raster)
                    ksztalty.Add(raster.RysujWPF());

                foreach (FrameworkElement ksztalt in ksztalty)
                {
                    if (ksztalt == null)
                        continue;

                    if (ksztalt is Image obraz)
                    {
                        // obraz stoi na płótnie przez margines i ma wysokość w mm
                        Point lewyGorny = macierz.Transform(new Point(obraz.Margin.Left, obraz.Margin.Top));
                        obraz.Margin = new Thickness(lewyGorny.X, lewyGorny.Y, 0, 0);
                        if (!double.IsNaN(obraz.Height))
                            obraz.Height *= ratio;
                        if (!double.IsNaN(obraz.Width))
                            obraz.Width *= ratio;
                    }
                    else
                    {
                        if (ksztalt is Shape shape)
                            shape.StrokeThickness /= ratio;
                        ksztalt.RenderTransform = new MatrixTransform(macierz);
                    }

                    ksztalt.Name = prefix + licznik++;
                    listElement.Add(ksztalt);
                }
            }
            return listElement;
        }
    }
}
