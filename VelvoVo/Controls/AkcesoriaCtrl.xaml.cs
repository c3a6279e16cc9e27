/*
 * Shows two accessory grids: one holds every Akcesorium from AkcesoriaService, and the other holds
 * those added to the current project's akcesoriaDodatkowe. The user moves items between them,
 * changes quantities and edits prices. Assigning either list property reloads its list from the
 * service and re-prices it for the current currency, rate and CzyCenyJakoBrutto flag. Refresh must
 * run first to do those loads and set the DataContext. The handlers change the project through
 * akcesoriaDodatkowe and rebind the grids by hand, since the list properties raise no change
 * notifications.
 */
using TelmeRo;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Inne;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TelmeRo.ProjectClasses.ElementyInne;
using System.ComponentModel;
using TelmeRo.Controls.NumericUpDownCtrl;
using VelvoVo.Classes;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Extensions.Double;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Interaction logic for AkcesoriaCtrl.xaml
    /// </summary>
    public partial class AkcesoriaCtrl : UserControl, INotifyPropertyChanged
    {
        #region Poslowie kontrolki.
        private List<Akcesorium> akcesoriaWszystkie;
        /// <summary>
        /// The assigned value is ignored: the setter re-prices the shared service list and keeps a
        /// reference to it, or null when the service has no list.
        /// </summary>
        public List<Akcesorium> AkcesoriaWszystkie
        {
            get => akcesoriaWszystkie;
            set
            {
                if (AkcesoriaService.ListaAkcesoriow != null)
                {
                    AkcesoriaService.UpdateCeny(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy, CzyCenyJakoBrutto);
                    akcesoriaWszystkie = AkcesoriaService.ListaAkcesoriow;
                }
                else
                {
                    akcesoriaWszystkie = null;
                }
            }
        }
        private List<Akcesorium> akcesoriaWybrane;
        /// <summary>
        /// Works like AkcesoriaWszystkie but on the project's akcesoriaDodatkowe, so assigning any
        /// value re-prices and reloads the project's chosen items.
        /// </summary>
        public List<Akcesorium> AkcesoriaWybrane
        {
            get => akcesoriaWybrane;
            set
            {
                if (ProjektService.projekt.akcesoriaDodatkowe.akcesoria != null)
                {
                    ProjektService.projekt.akcesoriaDodatkowe.UpdateCeny(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy, CzyCenyJakoBrutto);
                    akcesoriaWybrane = ProjektService.projekt.akcesoriaDodatkowe.akcesoria;
                }
                else
                {
                    akcesoriaWybrane = null;
                }
            }
        }
        private bool czyCenyJakoBrutto;
        /// <summary>
        /// Read by both list setters and by the price edit handler; changing it re-prices nothing
        /// until a list setter runs again, e.g. through Refresh or RefreshGridWybraneAkcesoria2.
        /// </summary>
        public bool CzyCenyJakoBrutto
        {
            get => czyCenyJakoBrutto;
            set
            {
                if (czyCenyJakoBrutto != value)
                {
                    czyCenyJakoBrutto = value;
                    this.OnPropertyChanged("CzyCenyJakoBrutto");
                }
            }
        }
        #endregion
        #region Konstruktor
        public AkcesoriaCtrl()
        {
            InitializeComponent();
        }
        #endregion

        #region Metody

        public void ResetDataContext()
        {
            this.DataContext = null;
        }
        /// <summary>
        /// The new lists are discarded by the setters; the assignments only trigger the reload and
        /// re-pricing, and DataContext is set afterwards so the bindings see the loaded lists.
        /// </summary>
        public void Refresh()
        {
            AkcesoriaWszystkie = new List<Akcesorium>();
            AkcesoriaWybrane = new List<Akcesorium>();

            this.DataContext = this;
        }
        private void btnWstaw_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is added when no row is selected; a double-click on the grid also arrives
            // here with null arguments, which this handler never reads.
            if (GridDostepneAkcesoria.SelectedItem == null) return;

            ProjektService.projekt.akcesoriaDodatkowe.Dodaj(GridDostepneAkcesoria.SelectedItem as Akcesorium);
            RefreshGridWybraneAkcesoria();
        }
        public void RefreshGridWybraneAkcesoria2()
        {
            // Clearing the field and ItemsSource first, then assigning through the property,
            // reloads and re-prices the chosen items before the grid is bound to them again.
            akcesoriaWybrane = null;
            GridWybraneAkcesoria.ItemsSource = null;
            AkcesoriaWybrane = new List<Akcesorium>();
            GridWybraneAkcesoria.ItemsSource = AkcesoriaWybrane;
        }
        public void RefreshGridWybraneAkcesoria()
        {
            // Setting ItemsSource to null before reassigning the same list makes the grid rebuild
            // its rows, which is needed because the reference is unchanged and no notification is
            // raised; nothing is re-priced here.
            GridWybraneAkcesoria.ItemsSource = null;
            GridWybraneAkcesoria.ItemsSource = akcesoriaWybrane;
        }
        public void RefreshGridDostpeneAkcesoria()
        {
            if (AkcesoriaWszystkie != null)
            {
                GridDostepneAkcesoria.ItemsSource = null;
                GridDostepneAkcesoria.ItemsSource = AkcesoriaWszystkie;
            }
        }
        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        private void btnUsun_Click(object sender, RoutedEventArgs e)
        {
            if (GridWybraneAkcesoria.SelectedItem == null) return;

            ProjektService.projekt.akcesoriaDodatkowe.Usun(GridWybraneAkcesoria.SelectedItem as Akcesorium);
            RefreshGridWybraneAkcesoria();
        }

        private void GridWybraneAkcesoria_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var edit = e.EditingElement as TextBox;

            if (edit == null ||
                GridWybraneAkcesoria.SelectedItem == null)
            {
                return;
            }

            Akcesorium orgEl = GridWybraneAkcesoria.SelectedItem as Akcesorium;

            DataGridCellInfo currentCell = GridWybraneAkcesoria.CurrentCell;

            int newVal;
            // Only positive whole numbers are accepted: "3" sets the quantity to 3 through
            // SetNowaIlosc, while "0", "-2" or "abc" put the current Ilosc back into the box.
            if (Int32.TryParse(edit.Text, out newVal) && newVal > 0)
            {
                ProjektService.projekt.akcesoriaDodatkowe.SetNowaIlosc(orgEl, newVal);
                RefreshGridWybraneAkcesoria();
            }
            else
            {
                edit.Text = orgEl.Ilosc.ToString();
            }
            // The selection and current cell are restored and the edit is cancelled, so the grid
            // never commits the typed text itself and the quantity only changes through
            // SetNowaIlosc.
            GridWybraneAkcesoria.SelectedItem = orgEl;
            GridWybraneAkcesoria.CurrentCell = currentCell;
            e.Cancel = true;
        }

        public void RefreshGridLanguage()
        {
            // Headers are set by column position, so reordering the grid columns means changing
            // these indexes.
            this.GridDostepneAkcesoria.Columns[0].Header = LanguageService.GetString("AkcesoriaGridNazwa");
            this.GridDostepneAkcesoria.Columns[1].Header = LanguageService.GetString("AkcesoriaGridCena");

            this.GridWybraneAkcesoria.Columns[0].Header = LanguageService.GetString("AkcesoriaGridNazwa");
            this.GridWybraneAkcesoria.Columns[1].Header = LanguageService.GetString("AkcesoriaGridCena");
            this.GridWybraneAkcesoria.Columns[2].Header = LanguageService.GetString("AkcesoriaGridIlosc");
            this.GridWybraneAkcesoria.Columns[3].Header = LanguageService.GetString("AkcesoriaGridCenaRazem");
        }

        private void GridDostepneAkcesoria_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled stops it bubbling to enclosing controls.
            e.Handled = true;
        }

        private void GridWybraneAkcesoria_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
        }

        private void GridDostepneAkcesoria_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
             btnWstaw_Click(sender, null);
        }

        private void GridDostepneAkcesoria_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Only rows whose NazwaExcel is null and Nazwa is 0 can be edited; every other row has
            // its edit cancelled.
            var orgEl = e.Row.DataContext as Akcesorium;

            e.Cancel = orgEl.NazwaExcel != null || orgEl.Nazwa != 0;
        }

        private void GridDostepneAkcesoria_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling Delete blocks the grid's own row deletion for the rows that cannot be
            // edited, so only rows with NazwaExcel null and Nazwa 0 can be deleted with the key.
            if (e.Key == Key.Delete)
            {
                var selection = ((DataGrid)sender).SelectedItem as Akcesorium;

                if (selection != null)
                {

                    e.Handled = selection.NazwaExcel != null || selection.Nazwa != 0;
                }
            }
        }

        private void GridDostepneAkcesoria_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var orgEl = e.Row.DataContext as Akcesorium;
            double doub;

            // Only the column at display index 1 is converted; text that does not parse as a
            // double leaves Cena unchanged.
            if (e.Column.DisplayIndex == 1 && Double.TryParse(((TextBox)e.EditingElement).Text, out doub))
            {
                // The typed value is converted before storing: with EUR and kursWalutowy 4.5,
                // typing 10 gives 45, and when CzyCenyJakoBrutto is set RemoveVat then applies the
                // project's vat rate to that result.
                if (ApplicationSettings.waluta == WalutaAplikacji.EUR)
                {
                    doub = doub * (double)ApplicationSettings.kursWalutowy;
                }

                if (CzyCenyJakoBrutto)
                {
                    doub = doub.RemoveVat(ProjektService.projekt.pricesGlobal.vat);
                }

                orgEl.Cena = doub;
            }
        }
        #region Obs³uga ceny jako brutto
        /// <summary>
        /// Forwards the flag to CzyCenyJakoBrutto, which raises PropertyChanged only when the value
        /// actually changes.
        /// </summary>
        internal void OfertaJakoBruttoChanged(bool jakoBrutto)
        {
            CzyCenyJakoBrutto = jakoBrutto;
        }
        #endregion
    }
}
