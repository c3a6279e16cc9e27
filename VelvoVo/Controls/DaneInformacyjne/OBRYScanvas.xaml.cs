/*
 * Lets the user draw a chain of segments between snapped grid points over a rotatable, hideable
 * background image. Clicks are rounded to grid points, checked and stored through
 * ProjektService.projekt.obrys, and the canvas is then redrawn from that model. ResetDrawing
 * rebuilds everything, and the grid must be drawn before the segments because it computes the step
 * and origin that every pixel-to-grid conversion uses. ptLastClick holds the open start point
 * between clicks, while mouse moves draw a temporary line and highlight the points collected in
 * listToHightlight. Refresh, selection and deletion requests go out through the ExecuteAction
 * event, and the image visibility is kept in a static flag and copied to the model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using TelmeRo;
using TelmeRo.SystemExtension;
using VelvoVo.Classes;
using System;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;
using System.Collections.Generic;

namespace VelvoVo.Controls.DaneInformacyjne
{
    public partial class ObrysCanvas : UserControl
    {
        /// <summary>
        /// Subscribers receive an action name and a parameter. This control raises it with
        /// "refresh", "zaznaczGrid", "UsunOdcinek" and "UsunWszystkieOdcinki", and leaves the
        /// deletion itself to the subscriber.
        /// </summary>
        internal delegate void SendToInformacjeCtrlDelegate(string action, string parameter);
        internal event SendToInformacjeCtrlDelegate ExecuteAction;

        /// <summary>
        /// Both steps start at 20, but UstalParametryWstepneCanvy recomputes them from the canvas
        /// size before any grid drawing or coordinate conversion uses them.
        /// </summary>
        int skokSiatkiPion = 20;
        int skokSiatkiPoziom = 20;
        /// <summary>
        /// Grid counts of 49 and 33 give 50 columns and 34 rows, because the step divides by count
        /// plus one and the drawing loops run from 0 to count plus one inclusive.
        /// </summary>
        readonly int liniePion = 49;
        readonly int liniePoziom = 33;
        readonly Brush brushSiatka = Brushes.DarkGray;
        /// <summary>
        /// Name given to the background image; every lookup, removal and visibility change for it
        /// goes through this name.
        /// </summary>
        readonly string domekNameID = "RysunekDomku";
        /// <summary>
        /// Grid point where the segment being drawn starts. The handlers test it with IsEmpty to
        /// tell whether a start point is held, and PrzerwijRysowanie resets it with GetEmpty.
        /// </summary>
        private Point ptLastClick = new Point(-1, -1);

        //odcinki
        private readonly Brush brushLinia = new SolidColorBrush(Color.FromRgb(20, 71, 51));
        /// <summary>
        /// Permanent segment lines are named with this prefix followed by the symbol and the two
        /// grid points, as built in GetIdForOdcinek.
        /// </summary>
        private readonly string liniaPrefix = "LiniaOdcinka_";

        //linia "tymczasowa" - aktualnie ciągniona
        private readonly string liniaTymczasowaPrefix = "LiniaTymczasowaOdcinka_";
        /// <summary>
        /// Temporary end markers keep this prefix in their name, which is how GetZakonczenieOdcinka
        /// knows to skip name parsing for them.
        /// </summary>
        private readonly string punktCiagnionyLiniaTymczasowaPrefix = "PunktCiagnionyLiniaTymczasowaOdcinka_";
        private readonly Brush brushLiniaTymczasowa = Brushes.YellowGreen;
        /// <summary>
        /// Edge length in pixels of the square end markers drawn at each segment end.
        /// </summary>
        private readonly double gruboscKropki = 10;
        /// <summary>
        /// Orange is used for the temporary line and the listed markers whenever the model reports
        /// points for the dragged end.
        /// </summary>
        private readonly Brush brushSygnalizacja = Brushes.DarkOrange;
        private double szerokoscCanvy;
        private double wysokoscCanvy;
        /// <summary>
        /// Pixel offset of grid point (0,0); it centres the space left over after rounding, and
        /// both conversion methods depend on it.
        /// </summary>
        private double xStart;
        private double yStart;
        /// <summary>
        /// Grid points whose end markers are currently painted orange; ClearHightlight repaints
        /// them in the normal brush and then replaces the list.
        /// </summary>
        private List<Point> listToHightlight = new List<Point>();

        public ObrysCanvas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Example: a canvas of 1030 by 700 gives a horizontal step of floor(1030/50)=20 and a
        /// vertical step of floor(700/34)=20. The width rounds down to 1020, so
        /// xStart=(1030-1020)/2=5, while the height 700 is already a multiple of 20, so yStart=0.
        /// </summary>
        private void UstalParametryWstepneCanvy()
        {
            
            skokSiatkiPion = (int)Math.Floor(canvas.ActualWidth / (liniePion + 1));
            skokSiatkiPoziom = (int)Math.Floor(canvas.ActualHeight / (liniePoziom + 1));

            szerokoscCanvy = Math.Floor(canvas.ActualWidth / skokSiatkiPion) * skokSiatkiPion;
            wysokoscCanvy = Math.Floor(canvas.ActualHeight / skokSiatkiPoziom) * skokSiatkiPoziom;
            // szerokoscCanvy is already a multiple of the step, so this is simply half the width
            // left over after rounding.
            xStart = (canvas.ActualWidth - Math.Floor(szerokoscCanvy / skokSiatkiPion) * skokSiatkiPion) / 2;
            yStart = (canvas.ActualHeight - Math.Floor(wysokoscCanvy / skokSiatkiPoziom) * skokSiatkiPoziom) / 2;
        }

        /// <summary>
        /// Every resize rebuilds the whole drawing, since the grid step and origin change with the
        /// size and every pixel position is derived from them.
        /// </summary>
        private void canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetDrawing();
        }

        /// <summary>
        /// The rebuild from the model runs in a fixed order. The grid comes first because it sets
        /// the step and origin used to place segments, and the image is appended above the grid and
        /// below the segments. Visibility and the menu header are applied only after the image
        /// exists.
        /// </summary>
        public void ResetDrawing(bool rysujDomek = true)
        {
            CzyscCanve();
            RysujSiatke();
            RysujDomek(-1);
            RysujWszystkieOdcinki();
            ustawWidocznoscDomku();      
            ctxMenuPokazDomekAktualizuj(); 
        }

        private void CzyscCanve()
        {
            canvas.Children.Clear();
        }

        private void RysujSiatke()
        {
            // Before layout ActualWidth is 0; returning here skips the grid and leaves the
            // previous step and origin values in place.
            if (canvas.ActualWidth == 0)
                return;

            // Steps and origin are recomputed on every grid draw. Then liniePion+2 vertical and
            // liniePoziom+2 horizontal lines are added, which is 51 and 35 with the current
            // counts.
            UstalParametryWstepneCanvy();

            //pion
            for (int i = 0; i <= liniePion + 1; i++)
                canvas.Children.Add(GetLine(xStart + i * skokSiatkiPion, yStart, xStart + i * skokSiatkiPion, yStart + wysokoscCanvy, brushSiatka));

            //poziom
            for (int i = 0; i <= liniePoziom + 1; i++)
                canvas.Children.Add(GetLine(xStart, yStart + i * skokSiatkiPoziom, xStart + szerokoscCanvy, yStart + i * skokSiatkiPoziom, brushSiatka));
        }

        /// <summary>
        /// The line ignores hit testing, so clicks pass through to the canvas handlers. A name is
        /// set only when one is given, and pogrub raises the thickness to 3.
        /// </summary>
        private Line GetLine(double x1, double y1, double x2, double y2, Brush brush, string name = "", bool pogrub = false)
        {
            var line = new Line() { X1 = x1, Y1 = y1, Focusable = true, X2 = x2, Y2 = y2, IsHitTestVisible = false ,Stroke = brush };
            if (!string.IsNullOrEmpty(name))
                line.Name = name;
            if (pogrub)
                line.StrokeThickness = 3;
            return line;
        }

        /// <summary>
        /// Static, so the visibility choice is shared by every instance and survives ResetDrawing;
        /// ustawWidocznoscDomku reapplies it after each redraw.
        /// </summary>
        public static bool wiocznoscDomku = true;

        /// <summary>
        /// Loads the image named by the project, rotates it about its top-left corner and positions
        /// it so the rotated picture is centred. domekIndex -1 appends it; any other value inserts
        /// it at that child index, so it keeps its stacking position.
        /// </summary>
        private void RysujDomek(int domekIndex = -1)
        {
            

            Uri domek = new Uri($"pack://application:,,,/PMResources;component/Graphics/Obrys/Domki/" +
                $"{ProjektService.projekt.obrys.domekName}");

            var img = new Image() { Name = domekNameID };
            BitmapImage bi = new BitmapImage(domek);
            img.Source = bi;

            // These are the width and height before rotation; the 90 and 270 degree branches swap
            // them.
            var w = bi.Width;
            var h = bi.Height;

            //obrót żeby ustawić obrazek tak jak pokazuje rotation - wtedy automatycznie wyrówna nam sie w pionie co daje nam mniejszy wzór na
            //canvas left i canvas top

            img.RenderTransform = GetRotateTransformForDomek();
            //set left i top muszą być po obrocie
            if (ProjektService.projekt.obrys.rotationDomek == 90)
            {
                // At 90 degrees the picture spans left-h to left and top to top+w. For example, a
                // canvas of 1000 by 700 and an image of 200 by 100 give left 550 and top 250, so
                // the image fills x 450..550 and y 250..450.
                Canvas.SetLeft(img, (canvas.ActualWidth - h) / 2 + h);
                Canvas.SetTop(img, (canvas.ActualHeight - w) / 2);
            }

            else if (ProjektService.projekt.obrys.rotationDomek == 180)
            {
                // At 180 degrees the image extends left and up from its anchor, so the anchor sits
                // at the far corner of the centred box.
                Canvas.SetLeft(img, (canvas.ActualWidth - w) / 2 + w);
                Canvas.SetTop(img, (canvas.ActualHeight - h) / 2 + h);
            }

            else if (ProjektService.projekt.obrys.rotationDomek == 270)
            {
                // At 270 degrees the image spans x from left to left+h and y from top-w to top, so
                // top is shifted down by w.
                Canvas.SetLeft(img, (canvas.ActualWidth - h) / 2);
                Canvas.SetTop(img, (canvas.ActualHeight - w) / 2 + w);
            }
            else
            {
                // Angle 0, or any value other than 90, 180 and 270, places the unrotated image
                // centred.
                Canvas.SetLeft(img, (canvas.ActualWidth - w) / 2);
                Canvas.SetTop(img, (canvas.ActualHeight - h) / 2);
            }

            // Any existing image is dropped first, so only one child carries this name.
            UsunUIElement(domekNameID);
            if (domekIndex == -1)
                canvas.Children.Add(img);
            else
                canvas.Children.Insert(domekIndex, img);
        }

        /// <summary>
        /// Passes a click on the image on to the canvas click handler, so it is processed like a
        /// click on the canvas.
        /// </summary>
        private void Img_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            canvas_PreviewMouseLeftButtonDown(sender, e);
        }

        /// <summary>
        /// Removes the first Shape or Image child with this name; FindUIElement does not match
        /// children of other types.
        /// </summary>
        public void UsunUIElement(string name)
        {
            var uiElement = FindUIElement(name);
            if (uiElement != null)
                canvas.Children.Remove(uiElement);
        }

        /// <summary>
        /// Works like UsunUIElement but returns the index of the removed child, or -1 when no Shape
        /// or Image has the name, so a redraw can put a replacement back at the same position.
        /// </summary>
        public int UsunUIElementIndex(string name)
        {
            int index = -1;
            for (int i = 0; i < canvas.Children.Count; i++)
            {
                var uiElement = canvas.Children[i];
                if (uiElement is Shape)
                    if (((Shape)uiElement).Name == name)
                        index = i;
                if (uiElement is Image)
                    if (((Image)uiElement).Name == name)
                        index = i;
                if (index != -1)
                    break;
            }

            if (index != -1)
                canvas.Children.RemoveAt(index);

            return index;
        }

        /// <summary>
        /// Linear search over the canvas children that compares names only on Shape and Image
        /// elements and returns the first match, or null.
        /// </summary>
        public UIElement FindUIElement(string name)
        {
            foreach (UIElement uiElement in canvas.Children)
            {
                if (uiElement is Shape)
                    if (((Shape)uiElement).Name == name)
                        return uiElement;
                if (uiElement is Image)
                    if (((Image)uiElement).Name == name)
                        return uiElement;
            }

            return null;
        }

        private void ctxMenuZmienDomek_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Application.Current.MainWindow).UnderConstruction();
        }

        /// <summary>
        /// Removes the image while remembering its index, turns the stored angle by +90 with 360
        /// wrapping to 0, and redraws the image at the same index; for example, 270 becomes 0.
        /// </summary>
        private void ctxMenuObrotLewo_Click(object sender, RoutedEventArgs e)
        {
            var index = UsunUIElementIndex(domekNameID);
            ProjektService.projekt.obrys.rotationDomek += 90;
            if (ProjektService.projekt.obrys.rotationDomek == 360)
                ProjektService.projekt.obrys.rotationDomek = 0;
            RysujDomek(index);

        }

        /// <summary>
        /// Turns by -90, and a negative result is replaced by 270, so 0 becomes 270 and 90 becomes
        /// 0.
        /// </summary>
        private void ctxMenuObrotPrawo_Click(object sender, RoutedEventArgs e)
        {
            var index = UsunUIElementIndex(domekNameID);
            ProjektService.projekt.obrys.rotationDomek -= 90;
            if (ProjektService.projekt.obrys.rotationDomek < 0)
                ProjektService.projekt.obrys.rotationDomek = 270;

            RysujDomek(index);
        }

        /// <summary>
        /// Maps a pixel position to the nearest grid point: subtract the origin, divide by the
        /// step, and round each axis up only when the fraction is above 0.5. For example, x=57 with
        /// xStart 5 and step 20 gives 2.6, which becomes 3, while exactly 2.5 becomes 2.
        /// </summary>
        private Point konwertujClickNaPunktSiatki(Point mouseClick)
        {
            Point pointSiatki = new Point((mouseClick.X - xStart) / skokSiatkiPion, (mouseClick.Y - yStart) / skokSiatkiPoziom);
            if (pointSiatki.X - Math.Floor(pointSiatki.X) > 0.5)
                pointSiatki.X = Math.Floor(pointSiatki.X) + 1;
            else
                pointSiatki.X = Math.Floor(pointSiatki.X);

            if (pointSiatki.Y - Math.Floor(pointSiatki.Y) > 0.5)
                pointSiatki.Y = Math.Floor(pointSiatki.Y) + 1;
            else
                pointSiatki.Y = Math.Floor(pointSiatki.Y);

            return pointSiatki;
        }   
        
        /// <summary>
        /// Inverse of the click conversion: grid point (3,2) with step 20 and origin (5,0) becomes
        /// pixel (65,40).
        /// </summary>
        private Point konwertujSiatkeNaPointCanvy(Point pointSiatka)
        {
            return new Point(pointSiatka.X * skokSiatkiPion + xStart, pointSiatka.Y * skokSiatkiPoziom + yStart); 
        }

        /// <summary>
        /// The first click stores a start point. Each later click on a different point is checked
        /// by the model, added as a segment, and becomes the next start. A click on the held start
        /// point does nothing.
        /// </summary>
        private void canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks on segment labels are left to their own handler, which selects the segment
            // instead of adding a point.
            if (e.Source != null)
                if (e.Source is TextBlock)
                    return;


            // Giving the canvas focus lets canvas_PreviewKeyDown receive Escape.
            canvas.Focus();
            Point pointSiatki = konwertujClickNaPunktSiatki(e.GetPosition(canvas));
            // Points for which CzyZPunktuWychodzaDwaOdcinki is true show a message and are
            // ignored, whether or not a start point is held.
            if (ProjektService.projekt.obrys.CzyZPunktuWychodzaDwaOdcinki(pointSiatki))
            {
                ErrorService.WyswietlKomunikatPoIdentyfikatorze("ObrysMsgNiedozwolonePolaczenie");
                return;
            }
            //pierwszy klick
            if (ptLastClick.IsEmpty())
            {
                // The first click only stores the start; nothing is drawn until the mouse moves or
                // a second point is clicked.
                ptLastClick = pointSiatki;
                return;
            }

            //nie klikneliśmy w to samo miejsce
            if (!ptLastClick.Identyczny(pointSiatki))
            {
                //czy się odcinki nie przecinają - można by zrobić nieregularny kształt
                if (ProjektService.projekt.obrys.SprawdzPrzeciecie(pointSiatki, ptLastClick))
                {
                    // When this check fails the start point is kept, so the user can try a
                    // different end point.
                    ErrorService.WyswietlKomunikatPoIdentyfikatorze("ObrysMsgOdcinkiSiePrzecinaja");
                    return;
                }

                //sprawdz czy te dwa odcinki lezą w jednej linii
                if (ProjektService.projekt.obrys.CzyOdcinkiLezaWJednejLinii(pointSiatki, ptLastClick))
                {
                    // This rejection also keeps the current start point.
                    ErrorService.WyswietlKomunikatPoIdentyfikatorze("ObrysMsgNiedozwolonePolaczenie");
                    return;
                }

                // The segment is stored only within the model's count limit; otherwise a message
                // is shown and the start point stays.
                if (ProjektService.projekt.obrys.CzyMoznaDodacOdcinekZeWzgleduNaIlosc())
                {
                    // The returned message is passed back to CzyOdcinkiTworzaObrysZamkniety to
                    // decide whether the chain ends here.
                    string message = ProjektService.projekt.obrys.DodajOdcinek(ptLastClick, pointSiatki);
                    //sprawdzanie czy obrys się nie skończył
                    if (ProjektService.projekt.obrys.CzyOdcinkiTworzaObrysZamkniety(message) ||
                        ProjektService.projekt.obrys.CzyZPunktuWychodzaDwaOdcinki(pointSiatki))
                    {
                        // Ending the chain clears the start point and the temporary graphics
                        // before the full redraw.
                        PrzerwijRysowanie();
                        ResetDrawing();
                    }
                    else
                    {
                        // Chaining: the end of this segment becomes the start of the next one.
                        ptLastClick = pointSiatki;
                        RysujWszystkieOdcinki();
                    }                
                }
                else
                    ErrorService.WyswietlKomunikat(LanguageService.GetString("ObrysMsgOsiagnietoMaxIloscOdcinkow"));
            }
        }

        /// <summary>
        /// While a start point is held, redraws the temporary line to the grid point under the
        /// cursor. It skips the zero-length case where the cursor snaps to the start itself.
        /// </summary>
        private void canvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!ptLastClick.IsEmpty())
            {
                var pointClick = e.GetPosition(canvas);
                var pointSiatka = konwertujClickNaPunktSiatki(pointClick);
                if (!ptLastClick.Identyczny((pointSiatka)))
                    RysujLinieTymczasowa(pointSiatka);
            }
        }

        /// <summary>
        /// Leaving the canvas cancels the segment in progress; segments already added stay in the
        /// model.
        /// </summary>
        private void canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            PrzerwijRysowanie();
        }

        /// <summary>
        /// Clears the start point and removes the temporary line and its two end markers, then
        /// restores highlighted markers to the normal brush.
        /// </summary>
        private void PrzerwijRysowanie()
        {
            ptLastClick = ptLastClick.GetEmpty();
            UsunUIElement(liniaTymczasowaPrefix);
            UsunUIElement(punktCiagnionyLiniaTymczasowaPrefix + "_1");
            UsunUIElement(punktCiagnionyLiniaTymczasowaPrefix + "_2");
            ClearHightlight();
        }

        /// <summary>
        /// Draws one segment. A temporary line gets end markers and highlighting; a permanent line
        /// gets end markers, a symbol label and a dashed companion line offset to one side.
        /// </summary>
        private void RysujLinieOdcinka(Line line, bool liniaTymczasowa)
        {
            /*Do rysowania elementu strzałki skorzystaj z tego: */
            double skoki = (skokSiatkiPion + skokSiatkiPoziom) / 3;
            // The offset has length skoki and points along the line direction turned a quarter
            // turn clockwise on screen. With steps of 20, integer division makes skoki 40/3 = 13.
            // A line from (0,0) to (100,0) gets sin 0 and cos 13, so its dashed line runs 13
            // pixels below it.
            double Y1Y2 = line.Y2 - line.Y1;
            double X1X2 = line.X2 - line.X1;
            double sqrt = Math.Sqrt(Math.Pow(Y1Y2, 2) + Math.Pow(X1X2, 2));
            double sin = -skoki * Y1Y2 / sqrt;
            double cos = skoki * X1X2 / sqrt;


            // The dashed line takes the segment's own colour, so the active segment's dashed line
            // is red too.
            Brush brushStrzalki = line.Stroke;
            Line strzala = GetLine(line.X1 + sin, line.Y1 + cos, line.X2 + sin, line.Y2 + cos, brushStrzalki);
            strzala.StrokeThickness = 4;
            DoubleCollection StrokeDashArray1 = new DoubleCollection() { 2, 5 };
            strzala.StrokeDashArray = StrokeDashArray1;

            /* ************************************************************* */

            if (liniaTymczasowa)
            {
                // Markers from the previous mouse position are removed before the new ones are
                // added.
                UsunUIElement(punktCiagnionyLiniaTymczasowaPrefix + "_1");
                UsunUIElement(punktCiagnionyLiniaTymczasowaPrefix + "_2");

                UsunUIElement(punktCiagnionyLiniaTymczasowaPrefix + "_1d");
                UsunUIElement(punktCiagnionyLiniaTymczasowaPrefix + "_2d");

                var actualBrush = line.Stroke;


                // Highlights from the last position are undone first. The model then fills
                // listToHightlight for the dragged end, and a true result turns this line orange.
                ClearHightlight();
                if (ProjektService.projekt.obrys.CzyKtorasZeWspolrzednychSiePokrywa(konwertujClickNaPunktSiatki(new Point(line.X2, line.Y2)), ref listToHightlight))
                   
                    actualBrush = brushSygnalizacja;
                
                line.Stroke = actualBrush;
                canvas.Children.Add(line);
                // Temporary markers keep the temporary prefix plus _1 and _2, the same names
                // PrzerwijRysowanie removes.
                canvas.Children.Add(GetZakonczenieOdcinka(new Point(line.X1, line.Y1), line.Stroke, punktCiagnionyLiniaTymczasowaPrefix + "_1"));
                canvas.Children.Add(GetZakonczenieOdcinka(new Point(line.X2, line.Y2), line.Stroke, punktCiagnionyLiniaTymczasowaPrefix + "_2"));


                if (listToHightlight.Count > 0)
                {
                    // Point text is written as in marker names, so point (5,3) becomes "5_3" and
                    // matches the grid-point part of permanent marker names.
                    foreach (Point item in listToHightlight)
                        HighlightPolygon(item.ToString().Replace(";", "_").Replace(",", "_"), brushSygnalizacja);
                }
            }  
            else
            {  
                // Permanent markers get the line name plus _1 or _2, which GetZakonczenieOdcinka
                // shortens to prefix, symbol and one grid point.
                canvas.Children.Add(line);
                canvas.Children.Add(GetZakonczenieOdcinka(new Point(line.X1, line.Y1), line.Stroke, line.Name + "_1"));
                canvas.Children.Add(GetZakonczenieOdcinka(new Point(line.X2, line.Y2), line.Stroke, line.Name + "_2"));
                /* poniżej jest kod do rysowania elementu TextBlock w którym nad kreską umieszczona jest
                 * litera odcinka ( A B ...ect)
                 */
                canvas.Children.Add(GetText(line));
                canvas.Children.Add(strzala);
            }
        }

        /// <summary>
        /// Repaints the markers of the listed points with the normal line brush and starts a new
        /// empty list, so the next highlight pass begins clean.
        /// </summary>
        private void ClearHightlight()
        {
            if (listToHightlight.Count > 0)
            {
                foreach (Point item in listToHightlight)
                    HighlightPolygon(item.ToString().Replace(";", "_").Replace(",", "_"), brushLinia);

            }
            listToHightlight = new List<Point>();
        }

        /// <summary>
        /// Searches Shape and Image children by exact name and returns the first match or null, the
        /// same way FindUIElement does.
        /// </summary>
        public UIElement FindPolygonLike(string name)
        {
            foreach (UIElement uiElement in canvas.Children)
            {
                if (uiElement is Shape)
                    if (((Shape)uiElement).Name == name)
                        return uiElement;
                if (uiElement is Image)
                    if (((Image)uiElement).Name == name)
                        return uiElement;
            }
            return null;
        }

        //znajdź wszytskie polygony posiadające w nazwie point i pokoloruj je podanym pędzlem
        private void HighlightPolygon(string stringPoint, Brush brush)
        {
            foreach (var uiElement in canvas.Children)
            {
                if (uiElement is Polygon)
                {
                    if (((Polygon)uiElement).Name.Contains(stringPoint))
                    {
                        ((Polygon)uiElement).Stroke = brush;
                        ((Polygon)uiElement).Fill = brush;
                    }      

                }
            }

            
        }

        /// <summary>
        /// Builds a square marker centred on the point. A permanent name such as
        /// LiniaOdcinka_Aseparator2_3separator5_3_1 splits on "separator" into LiniaOdcinka_A, 2_3
        /// and 5_3_1, and the marker name becomes LiniaOdcinka_A_2_3. The _2 variant uses the third
        /// part with trailing underscores and 2s trimmed, giving LiniaOdcinka_A_5_3.
        /// </summary>
        private Polygon GetZakonczenieOdcinka(Point point, Brush brush, string name)
        {
            Polygon polygon = new Polygon() { Name =  name };
            if(!name.StartsWith(punktCiagnionyLiniaTymczasowaPrefix))
            {
                string[] parsingString = name.Split(new string[] { "separator" }, StringSplitOptions.None);
                //sprawdzamy czy zawiera _1 albo _2 - to jest jego  end
                if (name.EndsWith("_1"))
                    polygon.Name = parsingString[0] + "_" + parsingString[1];
                else if (name.EndsWith("_2"))
                    polygon.Name = parsingString[0] + "_" + parsingString[2].TrimEnd(new char[] { '_', '2' });
            }
            
            polygon.Stroke = brush;
            polygon.Fill = brush;
            // Markers ignore hit testing so clicks reach the canvas.
            polygon.IsHitTestVisible = false;
            polygon.Points = new PointCollection() {
                    new Point(point.X - gruboscKropki / 2, point.Y - gruboscKropki / 2),
                    new Point(point.X + gruboscKropki / 2, point.Y - gruboscKropki / 2),
                    new Point(point.X + gruboscKropki / 2, point.Y + gruboscKropki / 2),
                    new Point(point.X - gruboscKropki / 2, point.Y + gruboscKropki / 2)
                };
            return polygon;
        }

        /// <summary>
        /// The label text is the part of the line name before the first "separator" with the line
        /// prefix removed, for example A. The box is 30 by 24, centred on the segment's midpoint,
        /// and red when that symbol is active.
        /// </summary>
        private TextBlock GetText(Line l)
        {
            string tekst = l.Name.Substring(0, l.Name.IndexOf("separator")).Replace(liniaPrefix, string.Empty);

            TextBlock txB = new TextBlock() { Text = tekst, Width = 30, Height = 24, Background = brushLinia };
            if (tekst == ProjektService.projekt.obrys.GetActive())
                txB.Background = Brushes.Red;

            // The text uses the canvas background colour so it contrasts with the filled box.
            txB.Foreground = canvas.Background;
            txB.FontSize = 16;
            txB.VerticalAlignment = VerticalAlignment.Center;
            txB.HorizontalAlignment = HorizontalAlignment.Center;
            txB.TextAlignment = TextAlignment.Center;
            txB.Name = "txb_" + tekst;
            UsunUIElement(txB.Name);

            var center = new Point((l.X1 + l.X2) / 2, (l.Y1 + l.Y2) / 2);
            Canvas.SetLeft(txB, center.X - txB.Width / 2);
            Canvas.SetTop(txB, center.Y - txB.Height / 2);

            // Clicking the label selects its segment; the canvas click handler ignores TextBlock
            // sources, so no point is added.
            txB.PreviewMouseLeftButtonDown += Txb_PreviewMouseLeftButtonDown;
            return txB;
        }

        private TextBlock GetTextSP(Line l)
        {
            string tekst = l.Name.Substring(0, l.Name.IndexOf("separator")).Replace(liniaPrefix, string.Empty);

            TextBlock txB = new TextBlock() { Text = "SP " + tekst + " " + l.X1.ToString() + " " + l.Y1.ToString(), Width = 100, Height = 24, Background = brushLinia };
            if (tekst == ProjektService.projekt.obrys.GetActive())
                txB.Background = BrushPodswietlenie;

            txB.Foreground = canvas.Background;
            txB.FontSize = 16;
            txB.VerticalAlignment = VerticalAlignment.Center;
            txB.HorizontalAlignment = HorizontalAlignment.Center;
            txB.TextAlignment = TextAlignment.Center;
            txB.Name = "txb_" + tekst;
            UsunUIElement(txB.Name);

            var center = new Point((l.X1 + l.X2) / 2, (l.Y1 + l.Y2) / 2);
            Canvas.SetLeft(txB, l.X1);
            Canvas.SetTop(txB, l.Y1);

            return txB;
        }

        private TextBlock GetTextEP(Line l)
        {
            string tekst = l.Name.Substring(0, l.Name.IndexOf("separator")).Replace(liniaPrefix, string.Empty);

            TextBlock txB = new TextBlock() { Text = "EP " + tekst + " " + l.X1.ToString() + " " + l.Y1.ToString(), Width = 100, Height = 24, Background = brushLinia };
           
            if (tekst == ProjektService.projekt.obrys.GetActive())
                txB.Background = Brushes.Red;

            txB.Foreground = canvas.Background;
            txB.FontSize = 16;
            txB.VerticalAlignment = VerticalAlignment.Center;
            txB.HorizontalAlignment = HorizontalAlignment.Center;
            txB.TextAlignment = TextAlignment.Center;
            txB.Name = "txb_" + tekst;
            UsunUIElement(txB.Name);

            var center = new Point((l.X1 + l.X2) / 2, (l.Y1 + l.Y2) / 2);
            Canvas.SetLeft(txB, l.X2 + 20);
            Canvas.SetTop(txB, l.Y2 + 20);
            

            return txB;
        }

        /// <summary>
        /// Recovers the symbol from a label name of the form txb_ followed by the symbol.
        /// </summary>
        private void Txb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string symbolOdcinka = ((TextBlock)sender).Name.Replace("txb_", string.Empty);
            SetAktywnyOdcinek(symbolOdcinka);
        }

        /// <summary>
        /// Builds names like LiniaOdcinka_Aseparator2_3separator5_3 for symbol A from (2,3) to
        /// (5,3). Point text has ; and , replaced by _, and the word separator lets GetText and
        /// GetZakonczenieOdcinka split the name back.
        /// </summary>
        private string GetIdForOdcinek(string symbol, Point p1, Point p2)
        {
            return (liniaPrefix + symbol + "separator"
                 + p1.ToString().Replace(";", "_").Replace(",", "_") + "separator" + p2.ToString().Replace(";", "_").Replace(",", "_"));
        }

        private readonly Brush BrushPodswietlenie = Brushes.Red;

        /// <summary>
        /// Removes the temporary line and draws every model segment, red for the active symbol and
        /// the normal brush otherwise, converting grid points with the current step and origin.
        /// Subscribers are told to refresh only when at least one segment exists.
        /// </summary>
        private void RysujWszystkieOdcinki()
        {
            UsunUIElement(liniaTymczasowaPrefix);
    
            if (ProjektService.projekt.obrys.SaOdcinki())
            {
                Brush brush = brushLinia;
                foreach (var odcinek in ProjektService.projekt.obrys.odcinki)
                {
                    if (odcinek.Symbol == ProjektService.projekt.obrys.GetActive())
                        brush = BrushPodswietlenie;
                    else
                        brush = brushLinia;

                    Point p1 = konwertujSiatkeNaPointCanvy(odcinek.pktStart);
                    Point p2 = konwertujSiatkeNaPointCanvy(odcinek.pktEnd);
                    RysujLinieOdcinka(GetLine(p1.X, p1.Y, p2.X, p2.Y, brush, GetIdForOdcinek(odcinek.Symbol, odcinek.pktStart, odcinek.pktEnd), true), false);
                } 
                ExecuteAction("refresh", string.Empty);
            }
        }

        /// <summary>
        /// Replaces the temporary line from the stored start to the given grid point. Its name is
        /// the bare temporary prefix, so the next call and PrzerwijRysowanie can find and remove
        /// it.
        /// </summary>
        private void RysujLinieTymczasowa(Point aktPoint)
        {
            //konwertujemy nasze punkty na te na canvasie
            var startPoint = konwertujSiatkeNaPointCanvy(ptLastClick);
            var endPoint = konwertujSiatkeNaPointCanvy(aktPoint);

            //usun aktualne linie tymczasowe
            UsunUIElement(liniaTymczasowaPrefix);
            RysujLinieOdcinka(GetLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, brushLiniaTymczasowa, liniaTymczasowaPrefix, true), true);
        }

        /// <summary>
        /// Escape cancels the segment being drawn; the canvas receives keys because clicks give it
        /// focus.
        /// </summary>
        private void canvas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                PrzerwijRysowanie();
            }

        }        

        /// <summary>
        /// Stores the active symbol in the model and redraws so the colours update. Passing
        /// pominEvent as true changes the selection without raising zaznaczGrid.
        /// </summary>
        public void SetAktywnyOdcinek(string symbolOdcinka, bool pominEvent = false)
        {
            ProjektService.projekt.obrys.SetActive(symbolOdcinka);
            RysujWszystkieOdcinki();

            if (!pominEvent)
                ExecuteAction("zaznaczGrid", symbolOdcinka);
        }

        /// <summary>
        /// Only the action name is sent; the subscriber does the deletion, and the active segment
        /// is already held in the model.
        /// </summary>
        private void ctxMenuUsunOdcinek_Click(object sender, RoutedEventArgs e)
        {
            ExecuteAction("UsunOdcinek", string.Empty);
        }

        private void ctxMenuUsunWszystkieOdcinki_Click(object sender, RoutedEventArgs e)
        {
            ExecuteAction("UsunWszystkieOdcinki", string.Empty);
        }

        /// <summary>
        /// Deleting a single segment is enabled only while the model has a non-empty active symbol.
        /// </summary>
        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ctxMenuUsunOdcinek.IsEnabled = !string.IsNullOrEmpty(ProjektService.projekt.obrys.GetActive());
        }



        /// <summary>
        /// Sets the image visibility, reads it back into the static flag and the project model, and
        /// enables the rotation items only while the image is shown.
        /// </summary>
        private void SetDomekVisibility(bool visible)
        {
            FindUIElement(domekNameID).Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            if (FindUIElement(domekNameID).Visibility==Visibility.Visible)
            {
                wiocznoscDomku = true;
            }
            else
            {
               wiocznoscDomku = false; 
            }
            ProjektService.projekt.obrys.widocznoscDomku = wiocznoscDomku;
            ctxMenuObrotLewo.IsEnabled = visible;
            ctxMenuObrotPrawo.IsEnabled = visible;
        }

        /// <summary>
        /// The menu item's header text serves as the state. When it equals the localized hide text,
        /// the image is hidden and the header switches to the show text; otherwise the reverse
        /// happens.
        /// </summary>
        private void ctxMenuPokazDomek_Click(object sender, RoutedEventArgs e)
        {
            if (((MenuItem)sender).Header.ToString() == LanguageService.GetString("ObrysCtxMenuUkryjDomek"))
            {
                SetDomekVisibility(false);
                ((MenuItem)sender).Header = LanguageService.GetString("ObrysCtxMenuPokazDomek");
            }
            else
            {
                SetDomekVisibility(true);
                ((MenuItem)sender).Header = LanguageService.GetString("ObrysCtxMenuUkryjDomek");
            }
               
        }

        /// <summary>
        /// The angle is in degrees and applied about the image's top-left corner, which the
        /// placement in RysujDomek accounts for.
        /// </summary>
        private RotateTransform GetRotateTransformForDomek()
        {
            return new RotateTransform() { Angle = ProjektService.projekt.obrys.rotationDomek };
        }

        /// <summary>
        /// After a redraw, sets the header to the hide text when the image is visible and to the
        /// show text otherwise; nothing changes when no image is present.
        /// </summary>
        private void ctxMenuPokazDomekAktualizuj()
        {
            if (FindUIElement(domekNameID) != null)
            {
                if (FindUIElement(domekNameID).Visibility == Visibility.Visible)
                {
                    ctxMenuPokazDomek.Header = LanguageService.GetString("ObrysCtxMenuUkryjDomek");
                }
                else
                {
                    ctxMenuPokazDomek.Header = LanguageService.GetString("ObrysCtxMenuPokazDomek");
                }
            }
        }

        /// <summary>
        /// Applies the static flag to the freshly drawn image; in ResetDrawing this runs after
        /// RysujDomek has just added it.
        /// </summary>
        private void ustawWidocznoscDomku()
        {
            if (wiocznoscDomku)
            {
                FindUIElement(domekNameID).Visibility = Visibility.Visible;
            }
            else
            {
                FindUIElement(domekNameID).Visibility = Visibility.Hidden;
            }
        }
    }
}
