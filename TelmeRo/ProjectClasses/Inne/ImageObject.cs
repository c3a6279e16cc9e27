using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace TelmeRo.ProjectClasses.Inne
{
    /// <summary>
    /// Logo dystrybutora: obraz z pliku. SaveNewLogo kopiuje go do AppData (SciezkaLogo) albo
    /// usuwa zapisane logo.
    /// </summary>
    public class ImageObject
    {
        public static string SciezkaLogo = Path.Combine(ApplicationSettings.AppDataPath, "LogoDystrybutora");

        public string Sciezka { get; set; }

        public ImageObject()
        {
        }

        public ImageObject(string sciezka)
        {
            Sciezka = sciezka;
        }

        /// <summary>
        /// Null, gdy nie ma pliku. OnLoad: plik nie zostaje otwarty, wiec mozna go nadpisac lub usunac.
        /// </summary>
        public BitmapImage GetImage()
        {
            if (string.IsNullOrEmpty(Sciezka) || !File.Exists(Sciezka))
                return null;

            BitmapImage bmpImage = new BitmapImage();
            bmpImage.BeginInit();
            bmpImage.CacheOption = BitmapCacheOption.OnLoad;
            bmpImage.UriSource = new Uri(Sciezka);
            bmpImage.EndInit();
            return bmpImage;
        }

        public void SaveNewLogo(bool usunLogo)
        {
            if (usunLogo)
            {
                if (File.Exists(SciezkaLogo))
                    File.Delete(SciezkaLogo);
                return;
            }

            if (Sciezka != SciezkaLogo)
            {
                Directory.CreateDirectory(ApplicationSettings.AppDataPath);
                File.Copy(Sciezka, SciezkaLogo, true);
                Sciezka = SciezkaLogo;
            }
        }
    }
}
