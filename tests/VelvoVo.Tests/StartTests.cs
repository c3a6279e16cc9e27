using System;
using System.IO;
using System.Reflection;
using System.Windows;
using TelmeRo;
using TelmeRo.ProjectClasses;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The program's start: App -> LogowanieWindow -> MainWindow.</summary>
    public class StartTests(AplikacjaFixture aplikacja)
    {
        private bool Sprawdz(string metoda, string plik) =>
            (bool)typeof(App).GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(aplikacja.App, new object[] { Path.Combine(AplikacjaFixture.KatalogDanych, plik) });

        [Fact]
        public void StartUnpacksTheDatabasesChecksThemAndOpensTheLoginWindow()
        {
            Assert.NotNull(Application.GetResourceStream(new Uri("/VelvoVo;component" + aplikacja.StartupUri.OriginalString, UriKind.Relative)));
            aplikacja.Wykonaj(() =>
            {
                Assert.True(Sprawdz("CheckCennikVersion", "Cennik.s3db"));
                Assert.True(Sprawdz("CheckDaneAppVersion", "DaneApp.s3db"));
                Assert.IsType<LogowanieWindow>(aplikacja.App.MainWindow);
                Assert.True(aplikacja.App.MainWindow.IsVisible);
            });
        }

        [Fact]
        public void AfterLoginTheMainWindowHostsEveryPartInTheUsersLanguage()
        {
            aplikacja.Wykonaj(() =>
            {
                var logowanie = aplikacja.App.MainWindow as LogowanieWindow ?? new LogowanieWindow();
                // What BtnLogin_Click does once the login, the key and the language code pass.
                typeof(LogowanieWindow).GetMethod("OpenMainWindow", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(logowanie, new object[] { "DE" });

                var okno = Assert.IsType<MainWindow>(aplikacja.App.MainWindow);
                Assert.True(okno.IsVisible);
                Assert.False(logowanie.IsVisible);
                Assert.Equal("VELVOVO", okno.Title);
                Assert.Equal(JezykAplikacji.DE, ApplicationSettings.jezyk);
                Assert.Equal(WalutaAplikacji.EUR, ApplicationSettings.waluta);
                Assert.IsType<Controls.PMMenu>(okno.FindName("pmMenu"));
                Assert.IsType<Controls.InformacjeCtrl>(okno.FindName("informacjeCtrl"));
                Assert.IsType<Controls.SzczegolyCtrl>(okno.FindName("szczegolyCtrl"));
                Assert.IsType<Controls.AkcesoriaCtrl>(okno.FindName("akcesoriaCtrl"));
                Assert.IsType<Controls.PomiaryCtrl>(okno.FindName("pomiaryCtrl"));
                Assert.NotEmpty(TelmeRo.WlasciwosciClasses.WlasciwosciService.wlasciwosciPrzeslo);
                Assert.NotNull(ProjektService.projekt.obrys);
            });
        }
    }
}
