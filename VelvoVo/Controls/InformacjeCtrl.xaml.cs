/*
 * Shows and edits the shared project held in ProjektService.projekt: its name, notes and fence
 * system, the list of outline segments, and the default property values and terrain measurements
 * of the active segment. Most properties pass straight through to the project, so the control
 * keeps almost no state of its own. The outline canvas sends string actions to
 * ObrysCanvas_ExecuteAction, and grid selection sends the active segment back to the canvas.
 * Refresh rebinds the grid, reloads the inputs, reselects the active segment and reloads the
 * defaults panel through SetDefaultOdcinekWartosciDomyslne.
 */
namespace VelvoVo.Controls
{
    using VelvoVo.Classes;
    using TelmeRo;
    using TelmeRo.Controls;
    using TelmeRo.Controls.NumericUpDownCtrl;
    using TelmeRo.ProjectClasses;
    using TelmeRo.ProjectClasses.Elementy;
    using TelmeRo.ProjectClasses.Inne;
    using TelmeRo.ProjectClasses.Podstawowe;
    using TelmeRo.SystemMethods;
    using TelmeRo.WlasciwosciClasses;
    using VelvoVo.Controls.DaneInformacyjne;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class InformacjeCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Either the project's own segment list or null. The grid binds to it, and lookups by
        /// symbol search it.
        /// </summary>
        private List<Odcinek> odcinki;
        private ObservableCollection<PomiarTerenu> _pomiaryTerenuOdcinka { get; set; }

        public List<Odcinek> Odcinki
        {
            get { return odcinki; }
            // The assigned value is ignored: the setter takes obrys.odcinki when SaOdcinki is true
            // and null otherwise. So the new empty list assigned in Refresh only serves to trigger
            // this fetch.
            set
            {
                if (ProjektService.projekt.obrys.SaOdcinki())
                    odcinki = ProjektService.projekt.obrys.odcinki;    
                else
                    odcinki = null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only PomiaryTerenuOdcinka raises this, so the other pass-through properties do not
        /// notify bindings, and Refresh writes the text boxes directly.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public string NazwaProjektu
        {
            get { return ProjektService.projekt.Nazwa; }
            set { ProjektService.projekt.Nazwa = value; }
        }

        public string UwagiiProjektu
        {
            get { return ProjektService.projekt.Uwagii; }
            set { ProjektService.projekt.Uwagii = value; }
        }

        public SystemOgrodzen SystemOgrodzen
        {
            get { return ProjektService.projekt.SystemOgrodzen; }
            set { ProjektService.projekt.SystemOgrodzen = value; }
        }

        public string TitleGroupBoxOdcinki
        {
            // Resource text formatted with the selected segment's ToString, or an empty string
            // when no row is selected. GridOdcinki_SelectionChanged reads it for the defaults
            // group header.
            get { return LanguageService.GetString("ObrysTxtWlasciwosciDomyslneOdcinka", GridOdcinki.SelectedItem == null ? string.Empty : GridOdcinki.SelectedItem.ToString()); }
        }

        public ObservableCollection<PomiarTerenu> PomiaryTerenuOdcinka
        {
            get
            {
                return _pomiaryTerenuOdcinka;
            }
            set
            {
                _pomiaryTerenuOdcinka = value;
                // Bindings on the measurements panel depend on this notification when the active
                // segment changes.
                OnPropertyChanged(nameof(PomiaryTerenuOdcinka));
            }
        }


        public Dictionary<SystemOgrodzen, string> CbItemsSystemOgrodzenia
        {
            get
            {                
                // A new dictionary is built on every read and has no WybierzSystem entry, so that
                // state shows as an empty selection, which Refresh sets explicitly.
                return new Dictionary<SystemOgrodzen, string>
                {                    
                    { SystemOgrodzen.Stal, Application.Current.FindResource("Stal") as string },
                    { SystemOgrodzen.Aluminium, Application.Current.FindResource("Aluminium") as string }
                };
            }
        }

        /// <summary>
        /// Subscribes to the canvas before Refresh so canvas actions reach this control. Refresh
        /// resets the canvas drawing and loads the defaults before DataContext is set, and the
        /// defaults are then loaded once more.
        /// </summary>
        public InformacjeCtrl()
        {
            InitializeComponent();

            this.obrysCanvas.ExecuteAction += this.ObrysCanvas_ExecuteAction;  
            this.Refresh();

            DataContext = this;

            SetDefaultOdcinekWartosciDomyslne();
        }

        /// <summary>
        /// Skips Refresh, so the grid has no ItemsSource and the canvas drawing is not reset until
        /// a caller runs Refresh.
        /// </summary>
        public InformacjeCtrl(bool BezRefreshu )
        {
            InitializeComponent();

            this.obrysCanvas.ExecuteAction += this.ObrysCanvas_ExecuteAction;
           
            DataContext = this;

            SetDefaultOdcinekWartosciDomyslne();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
       
        private void ObrysCanvas_ExecuteAction(string action, string parameter)
        {
            if (action == "refresh")
            {
                // Passes false so the canvas's current drawing is kept while the grid and inputs
                // reload.
                Refresh(false);
            }
            if (action == "zaznaczGrid")
            {
                GridOdcinki.UnselectAll();
                GridOdcinki.UnselectAllCells();
                // First throws InvalidOperationException when no segment carries the symbol, and
                // the lookup fails if odcinki is null.
                GridOdcinki.SelectedItem = odcinki.Where(r => r.Symbol.Equals(parameter)).First();
                GridOdcinki.ScrollIntoView(odcinki.Where(r => r.Symbol.Equals(parameter)).First());
                GridOdcinki.Focus();
                GridOdcinki.UpdateLayout();
                // Called with a null sender, so the handler updates the header, defaults and row
                // colours without calling SetAktywnyOdcinek back on the canvas.
                GridOdcinki_SelectionChanged(null, null);
            }
            if (action == "UsunOdcinek")
            {
                UsunOdcinek(ProjektService.projekt.obrys.GetActive());
            }
            if(action == "UsunWszystkieOdcinki")
            {
                // Everything is removed only after the user confirms, followed by a full Refresh
                // that also resets the drawing.
                if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("ObrysMsgCzyNaPewnochceszUsunacWszystkieOdcinki"))
                {
                    ProjektService.projekt.obrys.UsunWszystkieOdcinki();
                    Refresh();
                }
             }
        }

        public void Refresh(bool resetDrawings = true)
        {
            this.Odcinki = new List<Odcinek>();
            GridOdcinki.ItemsSource = odcinki;

            this.txbNazwa.Text = this.NazwaProjektu;
            this.txbUwagii.Text = this.UwagiiProjektu;
            // WybierzSystem means no system has been chosen yet, so the combo box is cleared
            // instead of selecting a value it does not list.
            if ((ProjektService.projekt.SystemOgrodzen) == SystemOgrodzen.WybierzSystem)
            {
                cbSystemOgrodzenia.SelectedValue = null;
            }
            else
            {
                cbSystemOgrodzenia.SelectedValue = ProjektService.projekt.SystemOgrodzen;
            }
            // The fence system is locked once any segment holds elements, and unlocked again when
            // none do.
            if(ProjektService.projekt.obrys.odcinki.Any(x=> x.elementy.Any()))
            {
                cbSystemOgrodzenia.IsEnabled = false;
            }
            else
            {
                cbSystemOgrodzenia.IsEnabled = true;
            }


            // Runs before the defaults reload so the grid selection already matches the active
            // segment.
            SprawdzAktywny();

            SetDefaultOdcinekWartosciDomyslne();

            if (resetDrawings)
            {
                obrysCanvas.ResetDrawing(true);
            }
        }

        

        private void SprawdzAktywny()
        {
            if (!string.IsNullOrEmpty(ProjektService.projekt.obrys.aktywnyOdcinek))
            {
                // Acts only when the grid selection is empty or differs from the active symbol.
                // The handler is detached so the programmatic selection does not trigger
                // SetAktywnyOdcinek on the canvas again; zaznaczGrid still calls the handler
                // directly with a null sender.
                if (GridOdcinki.SelectedItem == null || (GridOdcinki.SelectedItem != null && ProjektService.projekt.obrys.aktywnyOdcinek != ((Odcinek)GridOdcinki.SelectedItem).Symbol))
                {
                    GridOdcinki.SelectionChanged -= this.GridOdcinki_SelectionChanged;
                    ObrysCanvas_ExecuteAction("zaznaczGrid", ProjektService.projekt.obrys.aktywnyOdcinek);
                    GridOdcinki.SelectionChanged += this.GridOdcinki_SelectionChanged;
                }
            }
        }


        private void btnUsunOdcinek_Click(object sender, RoutedEventArgs e)
        {
            // The flag is true only for the duration of this deletion.
            WlasciwosciCtrl.UsuwanieOdcinka = true;
            // Each row's delete button carries its segment symbol in CommandParameter.
            string symbol = ((Button)sender).CommandParameter.ToString();
            UsunOdcinek(symbol);
            WlasciwosciCtrl.UsuwanieOdcinka = false;
        }

        private void UsunOdcinek(string symbol)
        {
            // Checks run in order: a zero-length segment, or one that CzyOdcinekMoznaUsunac
            // allows, is removed without asking. Only otherwise is the user asked, because the
            // segment holds elements.
            bool usunij = false;
            if (ProjektService.projekt.obrys.CzyOdcinekMaZerowaDlugosc(symbol))
            {
                usunij = true;
            }
            else if (ProjektService.projekt.obrys[symbol].CzyOdcinekMoznaUsunac())
            {
                usunij = true;
            }            
            else if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("ObrysMsgOdcinekZawieraElementy", symbol))//Uwaga! Wybrany odcinek zawiera elementy. Czy chcesz go usunąć?
            {
                usunij = true;
            }


            if (usunij)
            {
                ProjektService.projekt.obrys.UsunOdcinek(symbol);
                // A full Refresh follows every removal, so the grid, selection and canvas drawing
                // are rebuilt.
                Refresh();
            }
        }

        private void GridOdcinki_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Updated before the null check, so clearing the selection also resets the header
            // text.
            gbDomyslne.Header = TitleGroupBoxOdcinki;
            if (GridOdcinki.SelectedItem != null)
            {
                
                // A null sender marks an internal call (zaznaczGrid, RefreshGridLanguage). Only
                // real user selection changes the active segment on the canvas.
                if (sender != null)
                {
                    obrysCanvas.SetAktywnyOdcinek(GridOdcinki.SelectedItem.ToString(), true);
                }
                SetDefaultOdcinekWartosciDomyslne();

                // The container is null when the row has not been generated, and then no colours
                // change.
                DataGridRow row = (DataGridRow)GridOdcinki.ItemContainerGenerator.ContainerFromItem(GridOdcinki.SelectedItem);
                if (row != null)
                {
                    // Resets every generated row to white and black, then marks the selected row
                    // red on white. Rows without a container are skipped.
                    for (int i = 0; i < GridOdcinki.Items.Count; i++)
                    {
                        var item = (DataGridRow)GridOdcinki.ItemContainerGenerator.ContainerFromIndex(i);
                        if (item != null)
                        {
                            item.Background = Brushes.White;
                            item.Foreground = Brushes.Black;
                        }
                    }
                    row.Background = Brushes.Red;
                    row.Foreground = Brushes.White;
                }
            }

            // Internal calls pass null event args.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void btnPrzenies_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("ObrysMsgCzyNaPewnochceszPrzeniescWartosciDomyslne"))//Czy na pewno chcesz przenieść wartości domyślne z tego odcinka na pozostałe?
            {
                // Nothing is copied when the active segment has no default values, even after the
                // user confirms.
                if (ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka()==null)
                {
                    return;
                }
                ProjektService.projekt.obrys.WypelnijWartosciDomyslneDlaPozostalychOdcinkow();
            }
        }


        private void GridDomyslne_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Disabling clears the ItemsSource of each combo box and hides each NumericUpDown.
            // Enabling shows the NumericUpDowns again but leaves combo items for their bindings to
            // restore.
            if (!((Grid)sender).IsEnabled)
            {
                foreach (UIElement uiCtrl in ((Grid)sender).Children)
                {
                    if (uiCtrl is ComboBox)
                    {
                        ((ComboBox)uiCtrl).ItemsSource = null;
                    }
                    else if (uiCtrl is NumericUpDown)
                    {
                        ((NumericUpDown)uiCtrl).SetVisibility(Visibility.Hidden);
                    }
                }
            }
            else
            {                
                foreach (UIElement uiCtrl in ((Grid)sender).Children)
                {                    
                    if (uiCtrl is NumericUpDown)
                    {
                        ((NumericUpDown)uiCtrl).SetVisibility(Visibility.Visible);
                    }
                }
            }

        }

        public void SetDefaultOdcinekWartosciDomyslne()
        {
            WlasciwosciDomyslne wlasDomyslne = ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka();
            bool sprawdzDoszywke = false;
            
            // With no active defaults and a non-empty property list for the default prefix, a
            // temporary segment built with the project's system supplies the defaults.
            // sprawdzDoszywke marks this case so the panel shows them disabled and cleared.
            if (wlasDomyslne == null && WlasciwosciService.GetListaWlasciwosci(Przeslo.GetPrefixStatic(true)).Count > 0)
            {
                //tworzymy wirtualny odcinek lwezeliprojekt jest nadal nowy i nie ma odcinkow, a system jest undefined
                Odcinek od = new Odcinek();
                od.SystemOgrodzen = ProjektService.projekt.SystemOgrodzen;
                od.InitWlasciwosciDomyslne();
                wlasDomyslne = od.wlasciwosciDomyslne;
                sprawdzDoszywke = true;
            }


            if (wlasDomyslne != null)
            {
                List<Wlasciwosc> ListWlas = new List<Wlasciwosc>();
                // An empty default list is filled using the active segment's fence system.
                if (wlasDomyslne.lista.Count == 0)
                {

                    wlasDomyslne.Init(ProjektService.projekt.obrys.GetAktywnyOdcinek().SystemOgrodzen);
                }
                foreach (WlasciwoscDomyslna wd in wlasDomyslne.lista)
                {
                    // The display names of these three properties are reloaded from
                    // LanguageService on every call.
                    if (wd.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Zamocowanie ||
                        wd.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.PlytaMocujaca ||
                        wd.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.UOP)
                    {
                        wd.wlasciwosc.NazwaWarstwaJezykowa = LanguageService.GetString(wd.wlasciwosc.IdWarstwyJezykowej);
                    }
                    // These three properties are hidden in both visibility flags. The change is
                    // made on the shared default objects, not on copies made here.
                    if (wd.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wys_nad ||
                        wd.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.AluRynienka ||
                        wd.wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Nasuniecie)
                    {
                        wd.wlasciwosc.Widoczna = 0;
                        wd.wlasciwosc.WidocznaWstaw= 0;
                    }
                        // Every default property is passed on, hidden ones included.
                        ListWlas.Add(wd.wlasciwosc);

                }

                string prefix = string.Empty;
                // The prefix follows the active segment's system; with no active segment,
                // GetPrefixStatic(true) is used, as in the check above.
                if(ProjektService.projekt.obrys.GetAktywnyOdcinek() !=null)
                {
                    prefix = Przeslo.GetPrefixStatic(ProjektService.projekt.obrys.GetAktywnyOdcinek().SystemOgrodzen);
                }
                else
                {
                    prefix = Przeslo.GetPrefixStatic(true);
                }

                this.InformacjeWlasciwosci.SetListaWlasciwosci(ListWlas, false, false, true, prefix);
                InformacjeWlasciwosci.IsEnabled = !sprawdzDoszywke;


                // Null when no segment is active, which empties the measurements binding.
                this.PomiaryTerenuOdcinka = ProjektService.projekt.obrys.GetAktywnyOdcinek()?.PomiaryTerenu;

                if (!InformacjeWlasciwosci.IsEnabled)
                {
                    InformacjeWlasciwosci.ClearValues();
                }
                
            }
        }


        public void ForceUpdateDlugoscAndTextBoxes()
        {
            // Needs at least two selected cells and reads the second one, which with a whole row
            // selected is the column RefreshGridLanguage titles from ObrysTxtKolDlugosc. Text that
            // parses is pushed to the bound source; otherwise, for example "abc", the active
            // segment's Dlugosc is set to 0.
            if (GridOdcinki.SelectedCells.Count > 1)
            {
                DataGridCellInfo selCell = GridOdcinki.SelectedCells[1];
                if (selCell.Column != null)
                {
                    if (selCell.Column.GetCellContent(selCell.Item) is TextBlock)
                    {
                        TextBlock tbDlugosc = (TextBlock)selCell.Column.GetCellContent(selCell.Item);
                        if (tbDlugosc != null)
                        {
                            // Any exception while parsing, updating the binding or looking up the
                            // segment is caught and ignored.
                            try
                            {

                                double d;
                                if (NumberMethods.GetDouble(tbDlugosc.Text, out d))
                                {
                                    tbDlugosc.GetBindingExpression(TextBlock.TextProperty).UpdateSource();
                                }
                                else
                                {
                                    odcinki.Where(r => r.Symbol.Equals(ProjektService.projekt.obrys.aktywnyOdcinek)).First().Dlugosc = 0;
                                }
                            }
                            catch
                            {
                            }

                        }
                    }
                    else if (selCell.Column.GetCellContent(selCell.Item) is TextBox)
                    {
                        TextBox tbDlugosc = (TextBox)selCell.Column.GetCellContent(selCell.Item);
                        if (tbDlugosc != null)
                        {
                            try
                            {
                                double d;
                                if (NumberMethods.GetDouble(tbDlugosc.Text, out d))
                                {
                                    tbDlugosc.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                                }
                                else
                                {
                                    odcinki.Where(r => r.Symbol.Equals(ProjektService.projekt.obrys.aktywnyOdcinek)).First().Dlugosc = 0;
                                }
                            }
                            catch
                            {

                            }

                        }
                    }
                }
            }
            // Name and notes are always pushed to the project through their bindings, whatever
            // happened in the grid.
            txbNazwa.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txbUwagii.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        public void RefreshGridLanguage()
        {
            // Reruns the selection handler to re-translate the defaults group header before
            // renaming the column headers.
            GridOdcinki_SelectionChanged(null, null);
            GridOdcinki.Columns[0].Header = LanguageService.GetString("ObrysTxtKolOdcinek");
            GridOdcinki.Columns[1].Header =LanguageService.GetString("ObrysTxtKolDlugosc");
        }

        private void PaneleChecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox && ((CheckBox)sender).DataContext is Odcinek && odcinki != null)
            {
                IEnumerable<Odcinek> enumOdcinek = odcinki.Where(r => r.Symbol.Equals(((Odcinek)((CheckBox)sender).DataContext).Symbol));
                if (enumOdcinek.Any())
                {
                    var przedPanelWersja = enumOdcinek.First().WersjaPosesja;
                    // Unchecked sets WersjaPosesja to true. Checked or indeterminate (IsChecked
                    // null) sets it to false.
                    enumOdcinek.First().WersjaPosesja = ((CheckBox)sender).IsChecked == false;
                    // Defaults are rebuilt only when the flag actually changed, so repeated events
                    // with the same state leave edited defaults alone.
                    if (przedPanelWersja != enumOdcinek.First().WersjaPosesja)
                    {//ze zmieniono przypisujemy na nowo domyslne
                        enumOdcinek.First().InitWlasciwosciDomyslne();
                        SetDefaultOdcinekWartosciDomyslne();
                    }

                }
            }
        }

        private void cbSystemOgrodzenia_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {         
            // Reads the project's stored system, not the combo box's SelectedValue.
            if(ProjektService.projekt.SystemOgrodzen != SystemOgrodzen.WybierzSystem)
            {
                foreach(Odcinek od in ProjektService.projekt.obrys.odcinki)
                {
                    // Only segments on a different system are switched and have their defaults
                    // rebuilt. Segments already on the project's system keep their values.
                    if(od.SystemOgrodzen != ProjektService.projekt.SystemOgrodzen)
                    {
                        od.SystemOgrodzen = ProjektService.projekt.SystemOgrodzen;
                        od.InitWlasciwosciDomyslne();
                    }
                }

                SetDefaultOdcinekWartosciDomyslne();
                gbDomyslne.Visibility = System.Windows.Visibility.Visible;
                gbPomiary.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // The defaults and measurements groups stay hidden until a fence system is chosen.
                gbDomyslne.Visibility = System.Windows.Visibility.Hidden;
                gbPomiary.Visibility = System.Windows.Visibility.Hidden;
            }

            e.Handled = true;
        }
    }
}
