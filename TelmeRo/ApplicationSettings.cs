/*
 * Holds process-wide settings in static fields that start with built-in defaults; Init replaces
 * language and currency with RegistrySettingsService values, sets kursWalutowy and has dystrybutor
 * read its data.
 */
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.RegistryClasses;
using System.IO;

namespace TelmeRo
{
    public static class ApplicationSettings
    {
        public static string rozszerzeniePlikuProjektu = "pmo";
        public static string rozszerzeniePlikuZamowienia = "csv";
        public static string rozszerzeniePlikuSpecyfikacja = "xlsm";

        public static JezykAplikacji jezyk = JezykAplikacji.PL;
        public static WalutaAplikacji waluta = WalutaAplikacji.PLN;
        public static Dystrybutor dystrybutor = new Dystrybutor();

        /// <summary>
        /// Computed once, on first use of the class, as a fixed subfolder of the user's roaming
        /// application-data folder.
        /// </summary>
        public static string AppDataPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "VelvoVo");

        public static string poprzedniSposobOtwierania = "";

        public static decimal kursWalutowy;

        /// <summary>
        /// Until this runs, kursWalutowy is 0, the decimal default.
        /// </summary>
        public static void Init()
        {
            jezyk = RegistrySettingsService.GetLanguage();
            waluta = RegistrySettingsService.GetWaluta();
            kursWalutowy = 1.6m;
            dystrybutor.Odczytaj();
        }
    }
}
