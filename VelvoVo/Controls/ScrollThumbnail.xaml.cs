/*
 * Draws a reduced snapshot of a canvas and overlays a border whose four thicknesses mask the
 * content outside a scroll viewer's viewport, leaving a window that marks what is visible.
 * LoadThumbnail renders the canvas at one tenth size into the image. Refresh copies the viewer's
 * extent, viewport and offsets into the Cust_ properties, derives thumbnail-per-content scales and
 * resizes the border. Dragging the border starts a drag-and-drop whose DragOver shifts thickness
 * between opposite sides, turns the new left and top back into content offsets and raises
 * ScrollChanged, so Refresh must have stored nonzero extents first.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Interaction logic for ScrollThumbnail.xaml
    /// </summary>
    public partial class ScrollThumbnail : UserControl
    {
        /// <summary>
        /// Scroll metrics last copied by Refresh; DragOver rewrites only the two offsets.
        /// </summary>
        public double Cust_ActualWidth { get; set; }
        public double Cust_ActualHeight { get; set; }
        public double Cust_ExtentWidth { get; set; }
        public double Cust_ExtentHeight { get; set; }
        public double Cust_HorizontalOffset { get; set; }
        public double Cust_VerticalOffset { get; set; }

        /// <summary>
        /// Last canvas given to LoadThumbnail, kept so Refresh can render it again.
        /// </summary>
        private Canvas canvasTemp;

        /// <summary>
        /// Thumbnail pixels per content unit, horizontally (skala) and vertically (ratio); set by
        /// Refresh and divided into by DragOver to map thickness back to offsets.
        /// </summary>
        double skala;
        double ratio;

        /// <summary>
        /// Snapshot taken when a drag starts; it stays fixed, so each DragOver measures from the
        /// drag start rather than from the previous step.
        /// </summary>
        private class DragObject
        {
            public Point startPoint { get; set; }
            public Thickness thickness { get; set; }
        }

        public event EventHandler ScrollChanged;

        public ScrollThumbnail()
        {
            InitializeComponent();
        }

        public void LoadThumbnail(Canvas canvas)
        {
            // Skips rendering while the control is not shown.
            if (Visibility != Visibility.Visible)
                return;

            canvasTemp = canvas;
            var bounds = VisualTreeHelper.GetDescendantBounds(canvas);

            if (bounds.IsEmpty)
                return;

            // Only the size of this rectangle is used: one tenth of the content, e.g. 3000x2000
            // content gives a 300x200 bitmap.
            Rect rtBounds = new Rect(bounds.X, bounds.Y, bounds.Width / 10, bounds.Height / 10);

            double dpi = 96;
            // Math.Max keeps both pixel sizes at least 1, since RenderTargetBitmap rejects zero
            // dimensions.
            RenderTargetBitmap bmp = new RenderTargetBitmap(
                  Math.Max(1, (int)rtBounds.Width),
                  Math.Max(1, (int)rtBounds.Height),
                  dpi,
                  dpi,
                  PixelFormats.Default);

            DrawingVisual dv = new DrawingVisual();

            // A VisualBrush of the whole canvas is stretched into the reduced rectangle, so the
            // bitmap holds scaled-down content rather than a cropped corner.
            using (DrawingContext dc = dv.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(canvas);
                dc.DrawRectangle(vb, null, new Rect(new Point(), rtBounds.Size));
            }
            bmp.Render(dv);

            // The PNG round trip yields a BitmapImage for the image; the stream stays open as its
            // source.
            BitmapEncoder enc = new PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(bmp));

            try
            {
                MemoryStream ms = new MemoryStream();

                enc.Save(ms);
                ms.Position = 0;

                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = ms;
                bi.EndInit();

                image.Source = bi;
            }
            catch (Exception ex)
            {
                // Any failure while encoding or decoding is shown in a message box instead of
                // propagating.
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void Refresh(ScrollViewer ScrollCanvas = null)
        {
            if (!IsLoaded)
                return;

            if (!image.IsVisible && canvasTemp != null)
                LoadThumbnail(canvasTemp);

            // Without a ScrollViewer the stored metrics are reused, as when called from the Loaded
            // handler.
            if(ScrollCanvas != null)
            {
                Cust_ActualWidth = ScrollCanvas.ActualWidth;
                Cust_ActualHeight = ScrollCanvas.ActualHeight;
                Cust_ExtentWidth = ScrollCanvas.ExtentWidth;
                // A zero extent height falls back to the viewport height so the vertical scale and
                // aspect ratio have a divisor.
                Cust_ExtentHeight = ScrollCanvas.ExtentHeight == 0 ? ScrollCanvas.ActualHeight : ScrollCanvas.ExtentHeight;
                Cust_HorizontalOffset = ScrollCanvas.HorizontalOffset;
                Cust_VerticalOffset = ScrollCanvas.VerticalOffset;
            }

            skala = border.ActualWidth / Cust_ExtentWidth;
            ratio = border.ActualHeight / Cust_ExtentHeight;

            // Content that fits both ways, or a zero extent, clears the mask so the whole
            // thumbnail reads as visible.
            if ((Cust_ExtentWidth <= Cust_ActualWidth && Cust_ExtentHeight <= Cust_ActualHeight) || (Cust_ExtentWidth == 0) || (Cust_ExtentHeight == 0))
            {
                border.BorderThickness = new Thickness(0, 0, 0, 0);
            }
            else
            {
                // Each thickness is the hidden content on that side scaled down; e.g. border width
                // 200, extent 2000, viewport 500, offset 300 give skala 0.1, left 30 and right
                // (2000-500-300)*0.1+1 = 121.
                var thickness_left = Cust_HorizontalOffset * skala;
                var thickness_right = (Cust_ExtentWidth - Cust_ActualWidth - Cust_HorizontalOffset) * skala + 1;
                var thickness_top = Cust_VerticalOffset * ratio;
                var thickness_bottom = (Cust_ExtentHeight - Cust_ActualHeight - Cust_VerticalOffset) * ratio + 1;

                if (thickness_right < 0)
                    thickness_right = 0;

                if (thickness_bottom < 0)
                    thickness_bottom = 0;

                border.BorderThickness = new Thickness(thickness_left, thickness_top, thickness_right, thickness_bottom);
            }

            // Content relatively narrower than the thumbnail canvas centres the border; e.g.
            // canvas 200x100 and extent 1000x1000 give sizeX 100 and left 50. A zero extent makes
            // ratioOkna NaN, the comparison false and left 0.
            var ratioMapy = ScrollThumbnail_canvas.ActualWidth / ScrollThumbnail_canvas.ActualHeight;
            var ratioOkna = Cust_ExtentWidth / Cust_ExtentHeight;

            if(ratioOkna < ratioMapy)
            {
                var sizeX = ratioOkna * ScrollThumbnail_canvas.ActualHeight;
                var diff = ScrollThumbnail_canvas.ActualWidth - sizeX;
                var center = diff / 2;
                Canvas.SetLeft(border, center);
            }
            else
            {
                Canvas.SetLeft(border, 0);
            }
        }

        private void border_MouseMove(object sender, MouseEventArgs e)
        {
            Border border = sender as Border;
            if (border != null && e.LeftButton == MouseButtonState.Pressed)
            {
                // Measured against the whole control, the same reference DragOver uses.
                Point startPoint = e.GetPosition(this);
                var thickness = (border.BorderThickness);

                DragObject dragObject = new DragObject()
                {
                    startPoint = startPoint,
                    thickness = thickness
                };

                // The border accepts its own drop so its DragOver drives the movement; DoDragDrop
                // returns only when the drag ends.
                border.AllowDrop = true;
                DragDrop.DoDragDrop(border, dragObject, DragDropEffects.Move);
            }
        }

        private void border_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effects == DragDropEffects.Move)
            {
                e.UseDefaultCursors = false;
                Mouse.SetCursor(Cursors.Hand);
            }
            else
                e.UseDefaultCursors = true;
            e.Handled = true;
        }

        private void border_DragOver(object sender, DragEventArgs e)
        {
            e.Handled = true;
            Border border = sender as Border;

            if (e.Effects == DragDropEffects.Move)
            {
                // Data without a DragObject did not come from this control's drag, so dropping is
                // turned off.
                DragObject dragObject = (DragObject)e.Data.GetData(typeof(DragObject));

                if (dragObject == null)
                {
                    border.AllowDrop = false;
                    return;
                }

                Point startPoint = dragObject.startPoint;
                Point targetPoint = e.GetPosition(this);

                // Positive differences mean the pointer moved left or up; taking them from
                // left/top and adding them to right/bottom moves the window while x1+x2 and y1+y2,
                // and so its size, stay constant.
                double differenceX = startPoint.X - targetPoint.X;
                double differenceY = startPoint.Y - targetPoint.Y;

                double x1 = dragObject.thickness.Left;
                double x2 = dragObject.thickness.Right;

                double y1 = dragObject.thickness.Top;
                double y2 = dragObject.thickness.Bottom;

                // Clamp so no side goes below zero; e.g. x1 30, x2 121 and a 40 px move left cap
                // differenceX at 30, giving x1 0 and x2 151.
                if (x1 - differenceX < 0)
                    differenceX = x1;

                if (x2 + differenceX < 0)
                    differenceX = -x2;

                if (x1 - differenceX >= 0 && x2 + differenceX >= 0)
                {
                    x1 -= differenceX;
                    x2 += differenceX;
                }

                if (y1 - differenceY < 0)
                    differenceY = y1;

                if (y2 + differenceY < 0)
                    differenceY = -y2;

                if (y1 - differenceY >= 0 && y2 + differenceY >= 0)
                {
                    y1 -= differenceY;
                    y2 += differenceY;
                }

                // At an edge the stored point keeps the start coordinate on that axis.
                if ((x1 == 0 || x2 == 0))
                    targetPoint.X = startPoint.X;

                if ((y1 == 0 || y2 == 0))
                    targetPoint.Y = startPoint.Y;

                e.Data.SetData(targetPoint);

                border.BorderThickness = new Thickness(x1, y1, x2, y2);

                // Thumbnail pixels become content units, e.g. 30 / 0.1 = 300, before subscribers
                // are told.
                Cust_HorizontalOffset = x1 / skala;
                Cust_VerticalOffset = y1 / ratio;

                if (ScrollChanged != null)
                    ScrollChanged(this, new EventArgs());

            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void Border_DragLeave(object sender, DragEventArgs e)
        {
            // Reports no effect once the pointer leaves the border.
            e.Effects = DragDropEffects.None;
        }
    }
}
