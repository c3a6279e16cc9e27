/*
 * Tests the outline tab: a run drawn by two mouse clicks on the canvas grid, the canvas context
 * menu that hides, shows and turns the house picture, and removing zero-length runs from that menu
 * and from the runs list. Mouse clicks go through the Win32 SetCursorPos and mouse_event
 * functions, so they arrive through system input like a user's clicks. The dispatcher queue is
 * pumped after each click so WPF can handle them. Menu commands are instead exercised by raising
 * MenuItem.ClickEvent on the item.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;
using VelvoVo.Classes;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The outline of the plot (InformacjeCtrl with ObrysCanvas): runs drawn on a grid, listed beside it.</summary>
    public class ObrysTests(AplikacjaFixture aplikacja) : TestyOkna(aplikacja)
    {
        /// <summary>
        /// These are Win32 imports: SetCursorPos moves the cursor in screen pixels, and mouse_event
        /// injects button presses at the cursor position.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);
        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, IntPtr dwExtraInfo);
        /// <summary>
        /// In mouse_event, 2 and 4 are the left-button down and left-button up flags.
        /// </summary>
        private const uint MOUSEEVENTF_LEFTDOWN = 2, MOUSEEVENTF_LEFTUP = 4;

        /// <summary>
        /// The canvas is looked up anew on every access.
        /// </summary>
        private Canvas Plotno => Element<Canvas>(Obrys, "canvas");

        /// <summary>A real left click (through the system's input) at a point of the outline canvas.</summary>
        private void KliknijMysza(Point naPlotnie)
        {
            // PointToScreen turns a canvas point into screen pixels. It needs the window's thread,
            // hence Wykonaj, while the input calls below run on the test thread.
            Point ekran = Wykonaj(() => Plotno.PointToScreen(naPlotnie));
            // The cast to int drops any fraction of a pixel.
            SetCursorPos((int)ekran.X, (int)ekran.Y);
            // The queue is pumped so the window handles the cursor move before the button goes
            // down.
            aplikacja.PrzetworzKolejke();
            mouse_event(MOUSEEVENTF_LEFTDOWN, 0, 0, 0, IntPtr.Zero);
            mouse_event(MOUSEEVENTF_LEFTUP, 0, 0, 0, IntPtr.Zero);
            // The 100 ms pause lets the system deliver the injected press and release before the
            // queue is pumped again.
            Thread.Sleep(100);
            aplikacja.PrzetworzKolejke();
        }

        [Fact]
        public async Task TwoClicksOnTheGridDrawARunThatIsLetteredListedAndShown()
        {
            PokazZakladke("tabInformacje");
            Wykonaj(() => Element<ComboBox>(Informacje, "cbSystemOgrodzenia").SelectedValue = TelmeRo.SystemOgrodzen.Stal);
            // The grid has 50 columns and 34 rows across the canvas; the points are nodes of it.
            var (szerokosc, wysokosc) = Wykonaj(() => (Plotno.ActualWidth, Plotno.ActualHeight));
            // Each grid step is a whole number of pixels: the floor of the canvas size over 50
            // columns or 34 rows. The whole steps are then centred. For a canvas of 1030 × 700:
            // krokX = floor(20.6) = 20, and floor(1030 / 20) = 51 steps cover 1020 px, so x0 = 5.
            // krokY = floor(20.58) = 20, and 35 steps cover 700 px, so y0 = 0.
            double krokX = Math.Floor(szerokosc / 50), krokY = Math.Floor(wysokosc / 34);
            double x0 = (szerokosc - Math.Floor(szerokosc / krokX) * krokX) / 2, y0 = (wysokosc - Math.Floor(wysokosc / krokY) * krokY) / 2;
            // The clicks land on grid nodes (10, 8) and (30, 8), giving one horizontal run along
            // row 8.
            KliknijMysza(new Point(x0 + 10 * krokX, y0 + 8 * krokY));
            KliknijMysza(new Point(x0 + 30 * krokX, y0 + 8 * krokY));
            Wykonaj(() =>
            {
                var odcinek = Assert.Single(ProjektService.projekt.obrys.odcinki);
                Assert.Equal("A", odcinek.Symbol);
                // The two X ends are sorted before comparing, so either click order passes.
                Assert.Equal(new[] { 10.0, 30.0 }, new[] { odcinek.pktStart.X, odcinek.pktEnd.X }.OrderBy(x => x));
                Assert.Equal(8, odcinek.pktStart.Y);
                Assert.Equal(8, odcinek.pktEnd.Y);

                var siatka = Element<DataGrid>(Informacje, "GridOdcinki");
                // The runs grid must list the very same Odcinek object as the outline.
                Assert.Same(odcinek, Assert.Single(siatka.Items.OfType<Odcinek>()));
                var etykieta = Assert.Single(Plotno.Children.OfType<TextBlock>());
                Assert.Equal("A", etykieta.Text);
                // The run's line is found by a name that starts with LiniaOdcinka_ followed by its
                // letter.
                Assert.Contains(Plotno.Children.OfType<Line>(), l => l.Name.StartsWith("LiniaOdcinka_A"));
                // The house the outline is drawn around.
                Assert.Contains(Plotno.Children.OfType<Image>(), i => i.Name == "RysunekDomku" && i.Visibility == Visibility.Visible);
                // An Escape press is raised on the canvas as a PreviewKeyDown routed event, which
                // reaches the canvas's key handling without going through system input.
                Plotno.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(Plotno), 0, Key.Escape) { RoutedEvent = UIElement.PreviewKeyDownEvent });
            });
        }

        [Fact]
        public async Task TheOutlineMenuHidesShowsAndTurnsTheHouse()
        {
            PokazZakladke("tabInformacje");
            Wykonaj(() =>
            {
                var pokazDomek = Element<MenuItem>(Obrys, "ctxMenuPokazDomek");
                var domek = Plotno.Children.OfType<Image>().Single(i => i.Name == "RysunekDomku");
                // The menu item's header reads "hide house" while the house is visible and "show
                // house" after hiding.
                Assert.Equal(LanguageService.GetString("ObrysCtxMenuUkryjDomek"), pokazDomek.Header);

                pokazDomek.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                // Hiding sets the image to Hidden, clears the outline's widocznoscDomku flag, and
                // disables turning left.
                Assert.Equal(Visibility.Hidden, domek.Visibility);
                Assert.False(ProjektService.projekt.obrys.widocznoscDomku);
                Assert.False(Element<MenuItem>(Obrys, "ctxMenuObrotLewo").IsEnabled);
                Assert.Equal(LanguageService.GetString("ObrysCtxMenuPokazDomek"), pokazDomek.Header);

                pokazDomek.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                Assert.Equal(Visibility.Visible, domek.Visibility);
                Assert.True(ProjektService.projekt.obrys.widocznoscDomku);

                var wLewo = Element<MenuItem>(Obrys, "ctxMenuObrotLewo");
                Assert.True(wLewo.IsEnabled);
                // Each left turn adds 90 degrees and wraps around: 0 → 90 → 180 → 270 → 0. One
                // right turn from 0 then gives 270.
                foreach (int kat in new[] { 90, 180, 270, 0 })
                {
                    wLewo.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                    Assert.Equal(kat, ProjektService.projekt.obrys.rotationDomek);
                }
                Element<MenuItem>(Obrys, "ctxMenuObrotPrawo").RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                Assert.Equal(270, ProjektService.projekt.obrys.rotationDomek);
                // One house on the canvas, turned as the outline says.
                var obrocony = Plotno.Children.OfType<Image>().Single(i => i.Name == "RysunekDomku");
                // The image's RenderTransform must be a RotateTransform whose angle matches the
                // outline's rotationDomek.
                Assert.Equal(270, ((System.Windows.Media.RotateTransform)obrocony.RenderTransform).Angle);
            });
        }

        [Fact]
        public async Task ARunWithoutLengthIsRemovedFromTheOutlineMenuAndTheListWithoutAQuestion()
        {
            // Two runs of length 0. SetActive("B") makes the second run the one the context menu
            // acts on.
            ProjektZOdcinkami(0, 0);
            Wykonaj(() =>
            {
                var siatka = Element<DataGrid>(Informacje, "GridOdcinki");
                Assert.Equal(2, siatka.Items.Count);
                ProjektService.projekt.obrys.SetActive("B");

                Element<MenuItem>(Obrys, "ctxMenuUsunOdcinek").RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));

                var zostal = Assert.Single(ProjektService.projekt.obrys.odcinki);
                Assert.Same(zostal, Assert.Single(siatka.Items.OfType<Odcinek>()));
                // Only one run letter is left on the canvas after removal.
                Assert.Single(Plotno.Children.OfType<TextBlock>());
            });
            // The queue is pumped so the grid finishes rebuilding its row for the remaining run
            // before its X button is searched for.
            aplikacja.PrzetworzKolejke();
            Wykonaj(() =>
            {
                // The X button in the list row.
                var siatka = Element<DataGrid>(Informacje, "GridOdcinki");
                // The X button is found among the grid's visual descendants, and Single() requires
                // exactly one row to show one.
                var usun = Potomkowie(siatka).OfType<Button>().Single(b => (string)b.Content == "X");
                Kliknij(usun);
                Assert.Empty(ProjektService.projekt.obrys.odcinki);
                Assert.Empty(siatka.Items);
            });
        }
    }
}
