/*
 * Tests of the accessories, measurements and information card tabs, each run against the fresh
 * net-PLN project that TestyOkna sets up. Each test shows its tab, works the tab's controls on the
 * UI thread through Wykonaj, and checks both what the control displays and the project held in
 * ProjektService.projekt. Settings in ApplicationSettings are static and outlive a test, so the
 * test that changes them puts them back in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using TelmeRo;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.ElementyInne;
using TelmeRo.ProjectClasses.Inne;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The accessories, measurements and information card tabs.</summary>
    public class ZakladkiTests(AplikacjaFixture aplikacja) : TestyOkna(aplikacja)
    {
        // The shipped price list holds one accessory: Uchwyt U1 at 10 (PLN, net) a piece.
        private const double CenaUchwytu = 10;

        /// <summary>
        /// Accessories offered by the price list; the user picks from here.
        /// </summary>
        private DataGrid Dostepne => Element<DataGrid>(Akcesoria, "GridDostepneAkcesoria");
        /// <summary>
        /// Accessories added to the project; the asserts expect the very objects in
        /// akcesoriaDodatkowe.akcesoria.
        /// </summary>
        private DataGrid Wybrane => Element<DataGrid>(Akcesoria, "GridWybraneAkcesoria");

        [Fact]
        public async Task AnAccessoryIsAddedWithItsPriceCountedTwiceAndRemoved()
        {
            PokazZakladke("tabAkcesoria");
            Wykonaj(() =>
            {
                var uchwyt = Assert.Single(Dostepne.Items.OfType<Akcesorium>());
                Assert.Equal(CenaUchwytu, uchwyt.CenaPoKursie);
                Dostepne.SelectedItem = uchwyt;
                Kliknij(Element<ButtonBase>(Akcesoria, "btnWstaw"));
                // A second insert of the same accessory adds to its quantity instead of adding a
                // row, so one entry with Ilosc 2 follows.
                Kliknij(Element<ButtonBase>(Akcesoria, "btnWstaw"));

                var wybrany = Assert.Single(ProjektService.projekt.akcesoriaDodatkowe.akcesoria);
                // The grid shows the project's own object, not a copy.
                Assert.Same(wybrany, Assert.Single(Wybrane.Items.OfType<Akcesorium>()));
                Assert.Equal(2, wybrany.Ilosc);
                Assert.Equal(CenaUchwytu, wybrany.CenaPoKursie);
                // The total is quantity times unit price: 2 × 10 = 20.
                Assert.Equal(2 * CenaUchwytu, wybrany.CenaRazemPoKursie);

                Wybrane.SelectedItem = wybrany;
                Kliknij(Element<ButtonBase>(Akcesoria, "btnUsun"));
                Assert.Empty(ProjektService.projekt.akcesoriaDodatkowe.akcesoria);
                Assert.Empty(Wybrane.Items);
            });
        }

        [Fact]
        public async Task AccessoryPricesFollowTheGrossSettingAndTheCurrency()
        {
            PokazZakladke("tabAkcesoria");
            // The finally block restores the currency, rate and net setting whatever the asserts
            // do.
            try
            {
                Wykonaj(() =>
                {
                    Dostepne.SelectedItem = Dostepne.Items[0];
                    Kliknij(Element<ButtonBase>(Akcesoria, "btnWstaw"));

                    // Setup left prices net, so this click turns gross prices on.
                    Kliknij(Element<CheckBox>("cbxCenyBrutto"));
                    double vat = ProjektService.projekt.pricesGlobal.vat;
                    // Gross is net plus VAT in percent: with a VAT of 23 this is 10 × 1.23 = 12.3;
                    // both sides are compared rounded to 2 decimals.
                    Assert.Equal(CenaUchwytu * (1 + vat / 100), ((Akcesorium)Dostepne.Items[0]).CenaPoKursie, 2);
                    // With quantity 1 the chosen item's total equals the gross unit price.
                    Assert.Equal(CenaUchwytu * (1 + vat / 100), ((Akcesorium)Wybrane.Items[0]).CenaRazemPoKursie, 2);

                    Kliknij(Element<CheckBox>("cbxCenyBrutto"));
                    Assert.Equal(CenaUchwytu, ((Akcesorium)Dostepne.Items[0]).CenaPoKursie, 2);
                    ApplicationSettings.waluta = WalutaAplikacji.EUR;
                    // The change is made without a refresh, so the lists only reprice once the tab
                    // is shown again.
                    ApplicationSettings.kursWalutowy = 4m;
                });
                // The tab reprices its lists each time it is shown.
                PokazZakladke("tabInformacje");
                PokazZakladke("tabAkcesoria");
                Wykonaj(() =>
                {
                    // Net PLN divided by the rate: 10 / 4 = 2.5 EUR.
                    Assert.Equal(CenaUchwytu / 4, ((Akcesorium)Dostepne.Items[0]).CenaPoKursie, 2);
                    Assert.Equal(CenaUchwytu / 4, ((Akcesorium)Wybrane.Items[0]).CenaRazemPoKursie, 2);
                });
            }
            finally
            {
                Wykonaj(() =>
                {
                    ApplicationSettings.waluta = WalutaAplikacji.PLN;
                    ApplicationSettings.kursWalutowy = 1.6m;
                    Element<CheckBox>("cbxCenyBrutto").IsChecked = false;
                });
            }
        }

        [Fact]
        public async Task TheQuantityTypedForAnAccessoryCountsOnlyWhenItIsAWholePositiveNumber()
        {
            PokazZakladke("tabAkcesoria");
            Wykonaj(() =>
            {
                Dostepne.SelectedItem = Dostepne.Items[0];
                Kliknij(Element<ButtonBase>(Akcesoria, "btnWstaw"));
                // The handler is not public, so it is called directly instead of through an edit
                // in the grid.
                var koniecEdycji = Metoda<EventHandler<DataGridCellEditEndingEventArgs>>(Akcesoria, "GridWybraneAkcesoria_CellEditEnding");
                // Each pair is the typed text and the quantity expected afterwards: "3" is taken,
                // "-2" and "abc" are refused and 3 stays, "5" is taken.
                foreach (var (wpisane, ilosc) in new[] { ("3", 3), ("-2", 3), ("abc", 3), ("5", 5) })
                {
                    var wybrany = (Akcesorium)Wybrane.Items[0];
                    Wybrane.SelectedItem = wybrany;
                    // The editing element the handler reads the typed text from.
                    var pole = new TextBox { Text = wpisane };
                    // The grid ends the edit of the quantity cell with what was typed in it.
                    var koniec = new DataGridCellEditEndingEventArgs(Wybrane.Columns[2], null, pole, DataGridEditAction.Commit);
                    koniecEdycji(Wybrane, koniec);

                    // The edit is cancelled in every case; the handler writes the quantity to the
                    // accessory itself.
                    Assert.True(koniec.Cancel);
                    var zapisany = Assert.Single(ProjektService.projekt.akcesoriaDodatkowe.akcesoria);
                    Assert.Equal(ilosc, zapisany.Ilosc);
                    // For "3" the total is 3 × 10 = 30.
                    Assert.Equal(ilosc * CenaUchwytu, zapisany.CenaRazem);
                    // The cell text is set back to the kept quantity, so after "-2" it reads "3".
                    Assert.Equal(ilosc.ToString(), pole.Text);
                }
            });
        }

        [Fact]
        public async Task GroundMeasurementsAreAddedToAndRemovedFromTheActiveRun()
        {
            PokazZakladke("tabPomiary");
            Wykonaj(() =>
            {
                // With no run there is nowhere to add a measurement.
                Assert.Null(Pomiary.Pomiary);
                // Clicking + with no list of measurements must not throw.
                Kliknij(Przycisk("+"));
            });
            // One 10 m run, which gets the symbol A.
            ProjektZOdcinkami(10);
            // The run picked in the list of runs.
            Wykonaj(() => Element<DataGrid>(Informacje, "GridOdcinki").SelectedIndex = 0);
            // The tab is shown again so the control reads the measurements of the run just picked.
            PokazZakladke("tabPomiary");
            Wykonaj(() =>
            {
                Assert.Equal("A", ProjektService.projekt.obrys.aktywnyOdcinek);
                // The control holds the run's own collection, so rows added there reach the run.
                Assert.Same(AktywnyOdcinek.PomiaryTerenu, Pomiary.Pomiary);
                Kliknij(Przycisk("+"));
                Kliknij(Przycisk("+"));
                Assert.Equal(2, AktywnyOdcinek.PomiaryTerenu.Count);
                var siatka = Element<DataGrid>(Pomiary, "PomiaryGrid");
                Assert.Equal(2, siatka.Items.Count);

                var pierwszy = AktywnyOdcinek.PomiaryTerenu[0];
                siatka.SelectedItem = pierwszy;
                // The remove button's content is the minus sign U+2212, not a hyphen.
                Kliknij(Przycisk("\u2212"));
                Assert.DoesNotContain(pierwszy, AktywnyOdcinek.PomiaryTerenu);
                Assert.Single(siatka.Items);
            });
        }

        [Fact]
        public async Task TheInformationCardEditsTheInvestmentDataTheMenuShows()
        {
            PokazZakladke("tabKartaInformacyjna");
            Wykonaj(() =>
            {
                // The card is bound to the project's investment data object itself.
                Assert.Same(ProjektService.projekt.daneInwestycji, KartaInformacyjna.DataContext);
                // The empty fields have their width before anything is typed.
                Assert.All(Potomkowie(KartaInformacyjna).OfType<TextBox>(), t => Assert.True(t.ActualWidth > 300, t.ActualWidth.ToString()));
                var nazwa = PoleKarty("Nazwa");
                nazwa.Text = "Jan Kowalski";
                // A TextBox Text binding updates its source on lost focus by default, so the value
                // is pushed to the model at once.
                nazwa.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                PoleKarty("AdresInwestycji").Text = "Polna 1";
                PoleKarty("AdresInwestycji").GetBindingExpression(TextBox.TextProperty).UpdateSource();

                Assert.Equal("Jan Kowalski", ProjektService.projekt.daneInwestycji.Nazwa);
                Assert.Equal("Polna 1", ProjektService.projekt.daneInwestycji.AdresInwestycji);
                // Editing the card marks the project as changed.
                Assert.True(ProjektService.ZaszlyZmiany);

                // Opening the menu fills its info panel with the investment data.
                Kliknij(Element<ToggleButton>("btnMenu"));
                // The panel's text is split into Run inlines; they are joined so the values can be
                // searched.
                string info = Element<TextBlock>(PMMenu, "txbPanelInfo").Inlines.OfType<System.Windows.Documents.Run>().Aggregate("", (a, r) => a + r.Text);
                Assert.Contains("Jan Kowalski", info);
                Assert.Contains("Polna 1", info);
                // The second click closes the menu again.
                Kliknij(Element<ToggleButton>("btnMenu"));
            });
        }

        /// <summary>
        /// The button of the measurements tab whose content is the given text; Single fails when
        /// none or more than one matches.
        /// </summary>
        private Button Przycisk(string tresc) =>
            LogicalTreeHelper.GetChildren(Pomiary).OfType<DockPanel>().SelectMany(d => d.Children.OfType<StackPanel>())
                .SelectMany(p => p.Children.OfType<Button>()).Single(b => (string)b.Content == tresc);

        /// <summary>
        /// The card's text box whose Text binding path is the given property name; boxes with no
        /// binding give null and never match.
        /// </summary>
        private TextBox PoleKarty(string sciezka) =>
            Potomkowie(KartaInformacyjna).OfType<TextBox>().Single(t => t.GetBindingExpression(TextBox.TextProperty)?.ParentBinding.Path.Path == sciezka);
    }
}
