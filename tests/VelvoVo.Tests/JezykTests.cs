/*
 * Checks that a language switch, and the language, currency and exchange rate chosen in the
 * settings window, reach the stored settings, the in-memory ApplicationSettings, the main window's
 * captions and grid headers, and the translated names of catalogue properties and accessories. The
 * expected texts are read straight from each language's resource dictionary through Tekst, so the
 * checks follow the dictionaries rather than fixed words. Language, currency and rate are
 * process-wide and shared with later tests on the same fixture. For that reason each test ends
 * with PrzywrocPolski in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TelmeRo;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.ElementyInne;
using TelmeRo.RegistryClasses;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Classes;
using VelvoVo.Windows;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The language, the currency and the exchange rate: set in the settings window, applied by MainWindow.</summary>
    public class JezykTests(AplikacjaFixture aplikacja) : TestyOkna(aplikacja)
    {
        /// <summary>A string of one language straight from its dictionary in PMResources.</summary>
        private static string Tekst(string jezyk, string klucz) =>
            (string)new ResourceDictionary { Source = new Uri($"pack://application:,,,/PMResources;component/String/{jezyk}.xaml") }[klucz];

        /// <summary>
        /// Puts the application back to Polish in two separate calls: setting the language on App,
        /// and then running the window's private UaktualnijWarstweJezykowa, looked up by name
        /// through Metoda, so the open window's texts are refreshed too. The currency and rate are
        /// then written both to the stored settings and to the ApplicationSettings fields.
        /// Everything runs inside one Wykonaj, on the window's thread.
        /// </summary>
        private void PrzywrocPolski() => Wykonaj(() =>
        {
            ((App)Application.Current).UstawNowyJezyk("PL");
            Metoda<Action>(okno, "UaktualnijWarstweJezykowa")();
            RegistrySettingsService.SaveSetting("Waluta", "PLN");
            RegistrySettingsService.SaveSetting("KursWalutowy", "1");
            ApplicationSettings.waluta = WalutaAplikacji.PLN;
            ApplicationSettings.kursWalutowy = 1.6m;
        });

        [Fact]
        public async Task AfterALanguageSwitchTheWindowTheGridsAndTheCatalogueNamesAreInTheNewLanguage()
        {
            // The restore sits in finally, so a failed assertion still puts Polish back before the
            // next test.
            try
            {
                Wykonaj(() =>
                {
                    ((App)Application.Current).UstawNowyJezyk("EN");
                    // This is the same two-step switch that PrzywrocPolski uses: set the language
                    // on App, then refresh the window's language layer.
                    Metoda<Action>(okno, "UaktualnijWarstweJezykowa")();

                    Assert.Equal(JezykAplikacji.EN, ApplicationSettings.jezyk);
                    // The in-memory setting and the stored setting must both say EN.
                    Assert.Equal(JezykAplikacji.EN, RegistrySettingsService.GetLanguage());
                    Assert.Equal(Tekst("EN", "MWDrukujOferte"), Element<Button>("btnDrukujOferte").Content);
                    Assert.Equal(Tekst("EN", "MWTabAkcesoria"), Element<TabItem>("tabAkcesoria").Header);
                    // Grid headers are checked by column index: column 0 of the runs grid and
                    // column 2 of the chosen-accessories grid, so reordering those columns changes
                    // what is compared.
                    Assert.Equal(Tekst("EN", "ObrysTxtKolOdcinek"), Element<DataGrid>(Informacje, "GridOdcinki").Columns[0].Header);
                    Assert.Equal(Tekst("EN", "AkcesoriaGridIlosc"), Element<DataGrid>(Akcesoria, "GridWybraneAkcesoria").Columns[2].Header);
                    // Catalogue entries carry their resource key in IdWarstwyJezykowej and their
                    // shown name in NazwaWarstwaJezykowa. After the switch, the name must equal
                    // the EN entry for that key.
                    var wzor = WlasciwosciService.wlasciwosciPrzeslo.First(w => w.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor);
                    Assert.Equal(Tekst("EN", wzor.IdWarstwyJezykowej), wzor.NazwaWarstwaJezykowa);
                    // Single() requires the loaded accessory catalogue to hold exactly one
                    // accessory.
                    Akcesorium uchwyt = AkcesoriaService.ListaAkcesoriow.Single();
                    Assert.Equal(Tekst("EN", uchwyt.IdWarstwyJezykowej), uchwyt.NazwaWarstwaJezykowa);
                    // Polish stays reachable under its PL_ keys whatever the language.
                    Assert.Equal(Tekst("PL", "MWDrukujOferte"), LanguageService.GetString("PL_MWDrukujOferte"));
                });
            }
            finally
            {
                PrzywrocPolski();
            }
            // This runs after the finally block, so it checks that PrzywrocPolski itself brought
            // the Polish caption back.
            Wykonaj(() => Assert.Equal(Tekst("PL", "MWDrukujOferte"), Element<Button>("btnDrukujOferte").Content));
        }

        [Fact]
        public async Task TheLanguageCurrencyAndRateChosenInTheSettingsWindowReachTheWindowAndThePrices()
        {
            // The accessories tab is brought up first because its available-items grid is read
            // once the dialog has closed.
            PokazZakladke("tabAkcesoria");
            try
            {
                Wykonaj(() =>
                {
                    // The menu's "Ustawienia aplikacji".
                    var ustawienia = WOknieModalnym<UstawieniaApliakcji>(() => Metoda<Action>(okno, "OtworzUstawieniaAplikacji")(), okienko =>
                    {
                        // German, euro and a rate of 4.5 are all set before a single OK click
                        // confirms the three changes together.
                        Element<ComboBox>(okienko, "cbJezyki").SelectedItem = JezykAplikacji.DE;
                        Kliknij(Element<RadioButton>(okienko, "rbEUR"));
                        Element<NumericUpDown>(okienko, "nmKursWalutowy").Value = 4.5;
                        Kliknij(Element<Button>(okienko, "btnOk"));
                    });

                    // The dialog reports the language, currency and rate changes through three
                    // separate flags, and each must be set.
                    Assert.True(ustawienia.ZmienionoJezyk);
                    Assert.True(ustawienia.ZmienionoWalute);
                    Assert.True(ustawienia.ZmienionoKursWalutowy);
                    Assert.Equal(JezykAplikacji.DE, ApplicationSettings.jezyk);
                    Assert.Equal(WalutaAplikacji.EUR, ApplicationSettings.waluta);
                    // The spinner holds the double 4.5, which must arrive in the settings as the
                    // decimal 4.5m.
                    Assert.Equal(4.5m, ApplicationSettings.kursWalutowy);
                    Assert.Equal(Tekst("DE", "MWZapiszZamowienie"), Element<Button>("btnZapiszZamowienie").Content);
                    var uchwyt = (Akcesorium)Element<DataGrid>(Akcesoria, "GridDostepneAkcesoria").Items[0];
                    // The expected value implies a base price of 10 for the first available
                    // accessory. At a rate of 4.5 that gives 10 / 4.5 = 2.2222…, rounded to two
                    // places as 2.22.
                    Assert.Equal(Math.Round(10 / 4.5, 2), uchwyt.CenaPoKursie);
                });
            }
            finally
            {
                // Restore Polish, PLN and the rate even if the dialog steps failed.
                PrzywrocPolski();
            }
        }
    }
}
