/*
 * Places a bitmap inside this object's rectangle for printing, wraps it in a WPF Image and stores
 * that Image as uiElement. FillImageObjectCenter loads the picture from uriToResource and reloads
 * it at a smaller decode size when it is larger than the box. It then moves left and top so the
 * picture sits centred, optionally rotated by a right angle. FillLogoDystrybutora instead shows
 * the bitmap given to the constructor at a fixed 7 by 5 cm and shifts the object to the left of
 * its original position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class ImageObject : PrintObject, IDisposable
    {
        /// <summary>
        /// Set only by the string constructor and read by FillImageObjectCenter.
        /// </summary>
        public string uriToResource;
        /// <summary>
        /// Size of the bitmap after any rescaling, in device-independent units; the centring
        /// offsets below use it.
        /// </summary>
        public double imgWidth;
        public double imgHeight;

        /// <summary>
        /// Set by the BitmapImage constructor or replaced by FillImageObjectCenter;
        /// FillLogoDystrybutora shows it as it is.
        /// </summary>
        private BitmapImage bmpImage;

        public ImageObject(BitmapImage bitmapImage, double x, double y, double width, double height) : base(x, y, width, height)
        {
            this.bmpImage = bitmapImage;
        }

        public ImageObject(string uriToResource, double x, double y, double width, double height) : base(x, y, width, height)
        {
            this.uriToResource = uriToResource;
        }

        public void FillImageObjectCenter(bool domek = false, int katObrDom = 0)
        {
            Uri uri = new Uri(uriToResource);
            bmpImage = new BitmapImage(uri);
            imgWidth = bmpImage.Width;
            imgHeight = bmpImage.Height;
            // The decode size is the box size less one, multiplied by the DPI divided by 100. For
            // example, height 100 and DpiY 96 give DecodePixelHeight = round(99 * 0.96) = 95.
            var dpiX = bmpImage.DpiX / 100;
            var dpiY = bmpImage.DpiY / 100;

            if (bmpImage.Height > height) //skalowanie
            {
                // Reloads from the URI with only a decode height set, so WPF keeps the aspect
                // ratio.
                bmpImage = new BitmapImage();
                bmpImage.BeginInit();
                bmpImage.UriSource = uri;
                bmpImage.DecodePixelHeight = (int)Math.Round((height - 1) * dpiY);
                bmpImage.EndInit();
                imgWidth = bmpImage.Width;
                imgHeight = bmpImage.Height;
            }
            if (bmpImage.Width > width) //skalowanie
            {
                // This reload starts again from the URI with only a decode width, so it replaces
                // any height-based reload above rather than adding to it.
                bmpImage = new BitmapImage();
                bmpImage.BeginInit();
                bmpImage.UriSource = uri;
                bmpImage.DecodePixelWidth = (int)Math.Round((width - 1) * dpiX);
                bmpImage.EndInit();
                imgWidth = bmpImage.Width;
                imgHeight = bmpImage.Height;
            }

            Image image = new Image
            {
                Source = bmpImage,
            };

            // The offsets are added to the current left and top rather than assigned, so every
            // call shifts the object again.
            if (domek)
            {
                // The RotateTransform turns the picture clockwise about its top-left corner, so
                // the rotated picture lies left of or above that corner, and each branch adds the
                // swapped or full size back. At 90 degrees, in a box 200 wide with a picture 50
                // tall, left grows by (200 - 50) / 2 + 50 = 125, and the picture then spans from
                // left - 50 to left.
                if (katObrDom == 90)
                {
                    left += ((width - imgHeight) / 2) + imgHeight;
                    top += (height - imgWidth) / 2;
                }
                else if (katObrDom == 180)
                {
                    left += ((width - imgWidth) / 2) + imgWidth;
                    top += ((height - imgHeight) / 2) + imgHeight;
                }
                else if (katObrDom == 270)
                {
                    left += (width - imgHeight) / 2;
                    top += ((height - imgWidth) / 2) + imgWidth;
                }
                else
                {
                    left += (width - imgWidth) / 2;
                    top += (height - imgHeight) / 2;
                }
            }
            else
            {
                left += (width - imgWidth) / 2;
                top += (height - imgHeight) / 2;
            }

            if (domek)
                image.RenderTransform = GetRotateTransformForDomek(katObrDom);

            this.uiElement = image;
        }

        /// <summary>
        /// bmpImage must already be set, either by the BitmapImage constructor or by an earlier
        /// FillImageObjectCenter. The Image's Source is that bitmap as it stands.
        /// </summary>
        public void FillLogoDystrybutora()
        {
            Image image = new Image
            {
                Source = bmpImage,
                Width = (double)new LengthConverter().ConvertFrom("7cm"),
                Height = (double)new LengthConverter().ConvertFrom("5cm")
            };

            // LengthConverter turns "7cm" into about 264.6 units at 96 per inch. Left therefore
            // drops by about 294.6, so the logo ends 30 units before the original left edge.
            left -= image.Width + 30;

            this.uiElement = image;
        }

        RotateTransform GetRotateTransformForDomek(int katObr)
        {
            return new RotateTransform()
            {
                Angle = katObr
            };
        }

        public void Dispose()
        {
        }
    }
}
