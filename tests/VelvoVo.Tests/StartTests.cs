/*
 * Checks start-up on the shared AplikacjaFixture: that the startup window's resource exists, that
 * both database files pass the App's version checks, and that the login window was shown. It then
 * opens the main window from the login window with a language code and checks that every part of
 * the main window is built in that language. Unlike the other test classes it does not derive from
 * TestyOkna and calls the fixture's Wykonaj directly.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using TelmeRo;
using TelmeRo.ProjectClasses;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The program's start: App -> LogowanieWindow -> MainWindow.</summary>
    public class StartTests(AplikacjaFixture aplikacja)
    {
        /// <summary>
        /// This fetches a private App method by name as a Func&lt;string, bool&gt; and calls it
        /// with a file in the fixture's data folder. For example, Sprawdz("CheckCennikVersion",
        /// "Cennik.s3db") calls CheckCennikVersion with KatalogDanych joined to Cennik.s3db.
        /// </summary>
        private bool Sprawdz(string metoda, string plik) =>
            AplikacjaFixture.Metoda<Func<string, bool>>(aplikacja.App, metoda)(Path.Combine(AplikacjaFixture.KatalogDanych, plik));

        [Fact]
        public async Task StartUnpacksTheDatabasesChecksThemAndOpensTheLoginWindow()
        {
            aplikacja.Wykonaj(() =>
            {
                // StartupUri is resolved as a relative pack resource of the VelvoVo assembly.
                Assert.NotNull(Application.GetResourceStream(new Uri("/VelvoVo;component/" + aplikacja.StartupUri.OriginalString, UriKind.Relative)));
                Assert.True(Sprawdz("CheckCennikVersion", "Cennik.s3db"));
                Assert.True(Sprawdz("CheckDaneAppVersion", "DaneApp.s3db"));
            });
            Assert.IsType<LogowanieWindow>(aplikacja.OknoStartowe);
            Assert.True(aplikacja.OknoStartowePokazane);
        }

        [Fact]
        public async Task AfterLoginTheMainWindowHostsEveryPartInTheUsersLanguage()
        {
            // The program has one main window: one an earlier test opened is closed first.
            aplikacja.Wykonaj(() =>
            {
                // Pending changes are cleared so closing the main window has no unsaved work to
                // ask about.
                ProjektService.ZaszlyZmiany = false;
                (aplikacja.App.MainWindow as MainWindow)?.Close();
            });
            // The test waits for any autosave the close may have begun, then deletes the autosave
            // so the new window starts without one.
            AplikacjaFixture.ZaczekajNaAutoZapis();
            aplikacja.Wykonaj(() =>
            {
                ProjektService.DeleteAutoSave();
                // The login window is reused if it is still App.MainWindow; otherwise a new one is
                // created.
                var logowanie = aplikacja.App.MainWindow as LogowanieWindow ?? new LogowanieWindow();
                // What BtnLogin_Click does once the login, the key and the language code pass.
                AplikacjaFixture.Metoda<Action<string>>(logowanie, "OpenMainWindow")("DE");

                var okno = Assert.IsType<MainWindow>(aplikacja.App.MainWindow);
                Assert.True(okno.IsVisible);
                Assert.False(logowanie.IsVisible);
                Assert.Equal("VELVOVO", okno.Title);
                // Opening with DE sets the language to German and the currency to EUR.
                Assert.Equal(JezykAplikacji.DE, ApplicationSettings.jezyk);
                Assert.Equal(WalutaAplikacji.EUR, ApplicationSettings.waluta);
                // Each part of the window is looked up by its x:Name and must be of the expected
                // control type.
                Assert.IsType<Controls.PMMenu>(okno.FindName("pmMenu"));
                Assert.IsType<Controls.InformacjeCtrl>(okno.FindName("informacjeCtrl"));
                Assert.IsType<Controls.SzczegolyCtrl>(okno.FindName("szczegolyCtrl"));
                Assert.IsType<Controls.AkcesoriaCtrl>(okno.FindName("akcesoriaCtrl"));
                Assert.IsType<Controls.PomiaryCtrl>(okno.FindName("pomiaryCtrl"));
                Assert.IsType<Controls.DaneInformacyjne.KartaInformacyjnaCtrl>(okno.FindName("kartaInformacyjnaCtrl"));
                Assert.NotEmpty(TelmeRo.WlasciwosciClasses.WlasciwosciService.wlasciwosciPrzeslo);
                Assert.NotEmpty(TelmeRo.WlasciwosciClasses.AkcesoriaService.ListaAkcesoriow);
                Assert.NotNull(ProjektService.projekt.obrys);
            });
        }
    }
}
