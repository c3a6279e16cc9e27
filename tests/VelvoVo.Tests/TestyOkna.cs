using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using TelmeRo;
using TelmeRo.ProjectClasses;
using System.Windows.Input;
using TelmeRo.Controls;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Windows;
using VelvoVo.Controls;
using VelvoVo.Controls.DaneInformacyjne;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>
    /// Tests that drive the main window as a user does: they click its controls and read them back.
    /// Every test starts from a new project made through the menu, with net prices in PLN.
    /// </summary>
    /// <remarks>
    /// Tests here are async and the setup is InitializeAsync, not the constructor: under Wine an
    /// exception that leaves a method the runner calls by reflection breaks the runner's thread,
    /// and the next test never starts. An async method hands its exception over in the Task.
    /// </remarks>
    public abstract class TestyOkna : IAsyncLifetime
    {
        protected readonly AplikacjaFixture aplikacja;
        protected MainWindow okno;

        protected TestyOkna(AplikacjaFixture aplikacja)
        {
            this.aplikacja = aplikacja;
        }

        public async ValueTask InitializeAsync()
        {
            okno = aplikacja.OknoGlowne();
            Wykonaj(() =>
            {
                ApplicationSettings.waluta = WalutaAplikacji.PLN;
                // Net prices (the window starts with gross ones).
                Element<CheckBox>("cbxCenyBrutto").IsChecked = false;
                ProjektService.ZaszlyZmiany = false;
                Kliknij(Element<ButtonBase>(PMMenu, "rbNowy"));
            });
        }

        public async ValueTask DisposeAsync()
        {
        }

        protected void Wykonaj(Action akcja) => aplikacja.Wykonaj(akcja);

        protected T Wykonaj<T>(Func<T> akcja) => aplikacja.Wykonaj(akcja);

        protected PMMenu PMMenu => (PMMenu)okno.FindName("pmMenu");
        protected InformacjeCtrl Informacje => (InformacjeCtrl)okno.FindName("informacjeCtrl");
        protected ObrysCanvas Obrys => (ObrysCanvas)Informacje.FindName("obrysCanvas");
        protected SzczegolyCtrl Szczegoly => (SzczegolyCtrl)okno.FindName("szczegolyCtrl");
        protected AkcesoriaCtrl Akcesoria => (AkcesoriaCtrl)okno.FindName("akcesoriaCtrl");
        protected PomiaryCtrl Pomiary => (PomiaryCtrl)okno.FindName("pomiaryCtrl");
        protected KartaInformacyjnaCtrl KartaInformacyjna => (KartaInformacyjnaCtrl)okno.FindName("kartaInformacyjnaCtrl");

        /// <summary>A named element of the window or of one of its controls.</summary>
        protected T Element<T>(FrameworkElement wlasciciel, string nazwa) where T : class
        {
            return Assert.IsAssignableFrom<T>(wlasciciel.FindName(nazwa));
        }

        protected T Element<T>(string nazwa) where T : class => Element<T>(okno, nazwa);

        /// <summary>A click as the mouse gives it (ButtonBase.OnClick): a ToggleButton toggles, then Click is raised.</summary>
        protected static void Kliknij(ButtonBase przycisk)
        {
            if (przycisk is RadioButton radio)
            {
                radio.IsChecked = true;
            }
            else if (przycisk is ToggleButton przelacznik)
            {
                przelacznik.IsChecked = przelacznik.IsChecked != true;
            }
            przycisk.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>A method of the program that is not public, as a delegate (see AplikacjaFixture.Metoda).</summary>
        protected static T Metoda<T>(object cel, string nazwa) where T : Delegate => AplikacjaFixture.Metoda<T>(cel, nazwa);

        /// <summary>Shows a tab of the main window and lets it lay out (the drawings need their size).</summary>
        protected void PokazZakladke(string nazwa)
        {
            Wykonaj(() => Element<TabControl>("tabControl").SelectedItem = Element<TabItem>(nazwa));
            aplikacja.PrzetworzKolejke();
        }

        /// <summary>
        /// A steel project with runs of the given lengths [m], as the outline gives them: drawn as
        /// an open chain (A, B, C...) on the grid of ObrysCanvas, the length typed for each.
        /// </summary>
        protected void ProjektZOdcinkami(params double[] dlugosci)
        {
            Point[] punkty = { new Point(5, 5), new Point(25, 5), new Point(25, 20), new Point(5, 20), new Point(5, 12) };
            PokazZakladke("tabInformacje");
            Wykonaj(() =>
            {
                Element<ComboBox>(Informacje, "cbSystemOgrodzenia").SelectedValue = SystemOgrodzen.Stal;
                for (int i = 0; i < dlugosci.Length; i++)
                {
                    string symbol = ProjektService.projekt.obrys.DodajOdcinek(punkty[i], punkty[i + 1]);
                    ProjektService.projekt.obrys[symbol].Dlugosc = dlugosci[i];
                }
                Informacje.Refresh();
            });
        }

        protected static Odcinek AktywnyOdcinek => ProjektService.projekt.obrys.GetAktywnyOdcinek();

        /// <summary>A field of the program's object that is not public.</summary>
        protected static T Pole<T>(object obiekt, string nazwa) =>
            (T)obiekt.GetType().GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obiekt);

        /// <summary>
        /// Inserting an element as the Wstaw buttons of SzczegolyCtrl do (UruchomOknoWstawiania):
        /// the element with the run's defaults goes into the WstawElement window, where the user
        /// picks the place and clicks OK.
        /// </summary>
        protected Element WstawPrzezOkno(Element element, Action<WstawElement> wybierzMiejsce)
        {
            return Wykonaj(() =>
            {
                WstawElement okienko = WOknieModalnym<WstawElement>(() => Metoda<Action<Element>>(Szczegoly, "UruchomOknoWstawiania")(element), okienko =>
                {
                    wybierzMiejsce(okienko);
                    Kliknij(Element<ButtonBase>(okienko, "btnOk"));
                });
                Assert.True(okienko.KliknietoWstaw);
                return okienko.el;
            });
        }

        /// <summary>
        /// Runs the program's code that opens a modal window of type T; what the user does in it,
        /// queued before the window opens, runs once it is shown (the window is closed after it).
        /// </summary>
        protected T WOknieModalnym<T>(Action otworz, Action<T> uzytkownik) where T : Window
        {
            T otwarte = null;
            okno.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                otwarte = Application.Current.Windows.OfType<T>().Single();
                try
                {
                    uzytkownik(otwarte);
                }
                finally
                {
                    if (otwarte.IsVisible)
                        otwarte.Close();
                }
            }));
            otworz();
            return otwarte;
        }

        /// <summary>In the WstawElement window: insert at the given ordinate [mm], the element's left edge there (or its right edge).</summary>
        protected Action<WstawElement> WRzednej(double rzedna, bool prawaKrawedz = false) => okienko =>
        {
            Kliknij(Element<ButtonBase>(okienko, "rbWstawWRzednej"));
            Kliknij(Element<ButtonBase>(okienko, prawaKrawedz ? "rbRzednaPoPrawej" : "rbRzednaPoLewej"));
            Element<NumericUpDown>(okienko, "nmRzedna").Value = rzedna;
        };

        /// <summary>In the WstawElement window: insert right of the selected element.</summary>
        protected Action<WstawElement> ObokZaznaczonego => okienko =>
        {
            Kliknij(Element<ButtonBase>(okienko, "rbWstawWMiejscuZaznaczenia"));
            Kliknij(Element<ButtonBase>(okienko, "rbMiejscePoPrawej"));
        };

        /// <summary>A click on an element's symbol above the front view, which selects it.</summary>
        protected void KliknijElement(Element element)
        {
            var etykieta = Potomkowie(Element<Canvas>(Szczegoly, "canvas")).OfType<TextBlock>()
                .First(t => t.Name.StartsWith("SYM_" + element.Symbol + "_" + element.UID + "_"));
            etykieta.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = UIElement.PreviewMouseDownEvent });
        }

        /// <summary>Every element of the visual tree under the given one.</summary>
        protected static System.Collections.Generic.IEnumerable<DependencyObject> Potomkowie(DependencyObject rodzic)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(rodzic); i++)
            {
                var dziecko = VisualTreeHelper.GetChild(rodzic, i);
                yield return dziecko;
                foreach (var dalsze in Potomkowie(dziecko))
                {
                    yield return dalsze;
                }
            }
        }
    }
}
