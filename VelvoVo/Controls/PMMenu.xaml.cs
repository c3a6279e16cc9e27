/*
 * Backs the application menu control: radio buttons choose which panel is visible, and actions
 * either work on the shared ProjektService.projekt directly or go to the hosting window through
 * ExecuteAction as an action string plus a parameter. Opening and saving share state with the
 * host. When there are unsaved changes, the chosen file is kept in fileToOpenAfterSave and the
 * host is sent "wersjaZapisz". The wersjaDla flags, set from outside, become the parameter of the
 * next successful save event and are cleared once used. The distributor panel edits
 * ApplicationSettings.dystrybutor and carries its logo in imageObject across the add, remove and
 * save buttons.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VelvoVo.Classes;
using TelmeRo;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.RegistryClasses;


namespace VelvoVo.Controls
{
    public partial class PMMenu : UserControl
    {
        // delegat wykorzystany przy zdarzeniach
        internal delegate void SendToMainWindowDelegate(String action, String parameter);
        /// <summary>
        /// Raised for each request the host must handle. The first argument names the action, such
        /// as "nowy", "otworz" or "zamknij". The second carries a file path or an extra flag, or is
        /// empty.
        /// </summary>
        internal event SendToMainWindowDelegate ExecuteAction;
        
        // zmienne pomocnicze
        public bool wersjaDlaNowyProjekt;
        /// <summary>
        /// Set from outside before a save so that the next successful save reports "NewProject" or
        /// "OpenProject". AdditionalParameterForZapis reads and clears both flags, and the
        /// new-project flag wins when both are set.
        /// </summary>
        public bool wersjaDlaOtworzProjekt;
        /// <summary>
        /// Path chosen while unsaved changes existed; it is held here while the host runs its save
        /// prompt.
        /// </summary>
        public String fileToOpenAfterSave = String.Empty;
        /// <summary>
        /// Logo shown in the distributor panel. It is replaced when a file is picked, taken from
        /// the distributor when the panel opens, and written back when the panel is saved.
        /// </summary>
        public ImageObject imageObject;

        public PMMenu()
        {
            InitializeComponent();
        }

        private void showPanel(String name)
        {
            // Only the panel whose Name matches is shown, so a name matching none of these five
            // hides them all. Panels are Hidden rather than Collapsed, so they keep their layout
            // space.
            PanelDefault.Visibility = (PanelDefault.Name == name) ? Visibility.Visible : Visibility.Hidden;
            PanelOpenFile.Visibility = PanelOpenFile.Name == name ? Visibility.Visible : Visibility.Hidden;
            PanelSaveAs.Visibility = PanelSaveAs.Name == name ? Visibility.Visible : Visibility.Hidden;
            PanelDystrybutor.Visibility = PanelDystrybutor.Name == name ? Visibility.Visible : Visibility.Hidden;
            PanelOProgramie.Visibility = PanelOProgramie.Name == name ? Visibility.Visible : Visibility.Hidden;
        }

        public void ResetControls()
        {
            // The click handler is called directly because setting IsChecked in code does not
            // raise Click; this fills the info panel right away.
            rbInformacje.IsChecked = true;
            rbInformacje_Click(null, null);
            rbOtworzOstatnieProjekty.IsChecked = true;
        }

        // zdarzenia przycisków
        private void rbInformacje_Click(object sender, RoutedEventArgs e)
        {
            // Returns early while PanelInfo has not been created yet.
            if (PanelInfo == null) return;
            showPanel(PanelInfo.Name);

            // Prices on the shared project are refreshed before its data is read below.
            ProjektService.projekt.FillPricesGlobal();
            txbPanelInfo.Text = String.Empty;
            
            foreach (System.Data.DataRow row in ProjektService.projekt.daneInwestycji.GetDataTable().Rows)
            {
                // The translated label is written back into the row itself. Multi-line values are
                // flattened onto one line, so two lines "a" and "b" become "a, b".
                row[0] = LanguageService.GetString(row[0].ToString());
                row[1] = row[1].ToString().Replace(Environment.NewLine, ", ");
                // Each row becomes a bold label followed by a colon, then its value, then a line
                // break.
                txbPanelInfo.Inlines.Add(new Run(row[0] + ":  ") { FontWeight = FontWeights.Bold });
                txbPanelInfo.Inlines.Add(row[1].ToString());
                txbPanelInfo.Inlines.Add(Environment.NewLine);
            }


            txbPanelInfoStatystyka.Text = string.Empty;

            // Project statistics are rendered into the second text block in the same way.
            foreach (System.Data.DataRow row in ProjektService.projekt.GetDTStatystykaProjektu().Rows)
            {
                row[0] = LanguageService.GetString(row[0].ToString());
                row[1] = row[1].ToString().Replace(Environment.NewLine, ", ");
                txbPanelInfoStatystyka.Inlines.Add(new Run(row[0] + ":  ") { FontWeight = FontWeights.Bold });
                txbPanelInfoStatystyka.Inlines.Add(row[1].ToString());
                txbPanelInfoStatystyka.Inlines.Add(Environment.NewLine);
            }
        }

        private void txbInfo_Initialized(object sender, EventArgs e)
        {

        }

        private void rbNowy_Click(object sender, RoutedEventArgs e)
        {
            // The host handles creating a new project.
            ExecuteAction("nowy", String.Empty);
        }

        public void rbOtworz_Click(object sender, RoutedEventArgs e)
        {
            showPanel(PanelOpenFile.Name);
            rbOtworzOstatnieProjekty.IsChecked = true;
            // Called directly so the recent-files list is bound even if the button was already
            // checked.
            rbOtworzOstatnieProjekty_Click(null, null);
        }

        #region Otwórz RadioButtony i ListBox'y

        private void rbOtworzOstatnieProjekty_Click(object sender, RoutedEventArgs e)
        {
            panelOstatnieProjekty.Visibility = Visibility.Visible;
            panelOstatnieFoldery.Visibility = Visibility.Hidden;
            // Rows of this table need a "sciezka" column, which lbOpenFile_SelectionChanged reads
            // as the file path.
            lbOpenFile.DataContext = RegistryFileService.dtNaglowki;
        }

        private void rbOtworzOstatnieFoldery_Click(object sender, RoutedEventArgs e)
        {
            panelOstatnieProjekty.Visibility = Visibility.Hidden;
            panelOstatnieFoldery.Visibility = Visibility.Visible;
            // The folder list is fetched again on every click.
            lbOpenFolder.DataContext = RegistryFileService.GetListaOstatnichFolderow();
        }

        private void lbOpenFile_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ListBox)sender).SelectedItem == null) return; // po zmianie DataContext ListBox

            String fileName = ((System.Data.DataRowView)((ListBox)sender).SelectedItem).Row["sciezka"].ToString();

            // A missing file is reported and dropped from the recent list, so the entry does not
            // come back.
            if (!File.Exists(fileName))
            {
                ErrorService.WyswietlKomunikat(LanguageService.GetString("NieMoznaOdnalezcPliku") + " " + fileName);
                // Clearing the selection raises this handler again with a null item, which the
                // first check ignores, and lets the same entry be picked later.
                lbOpenFile.SelectedIndex = -1;
                RegistryFileService.RemoveMRU(fileName);
                return;
            }
            else if (!ProjektService.ZaszlyZmiany)
            {
                String blad = String.Empty;
                // With no unsaved changes the file opens at once. OpenProject reports its own
                // errors, so blad is not read here.
                OpenProject(ref blad, fileName); 
            }
            else
            {
                // pytanie o ewentualny zapis i po zapisie otwarcie wybranego pliku
                fileToOpenAfterSave = fileName;
                ExecuteAction("otworz", "wersjaZapisz");
            }
        lbOpenFile.SelectedIndex = -1;
        }

        /// <summary>
        /// Reads the file through ProjektService. On success it records the path on the project,
        /// refreshes the recent-file entry and tells the host to show the file. A failed read with
        /// an empty error text shows nothing. The property check runs after every call, including
        /// failed or empty ones, and any mismatch is reported with the file name.
        /// </summary>
        public void OpenProject(ref String blad, String fileNameToOpen)
        {
            // odczytuje plik, dodaje do ostatnich, otwiera w OpenedSheets
            if (!String.IsNullOrEmpty(fileNameToOpen) && ProjektService.Read(fileNameToOpen, ref blad))
            {
                // The path is set before AddRecentFile, so the file info passed to it already
                // carries the path.
                ProjektService.projekt.plikInfo.sciezkaDoPliku = fileNameToOpen;
                // dodaje do listy plików. Jeśli plik istnieje już, zaktualizuje dane
                RegistryFileService.AddRecentFile(fileNameToOpen, ProjektService.projekt.daneInwestycji, ProjektService.projekt.plikInfo, ProjektService.projekt.Nazwa);
                ExecuteAction("otworz", fileNameToOpen);
            }
            else if (!String.IsNullOrEmpty(blad))
            {
                ErrorService.WyswietlKomunikat(LanguageService.GetString("BladOtwarciaPliku") + " (" + fileNameToOpen + "). " + LanguageService.GetString("PlikNiewlasciwyLubUszkodzony") + ".");
            }

            String wlasciwosciBlad = String.Empty;
            ProjektService.SprawdzPoprawnoscWlasciwosci(ref wlasciwosciBlad);
            if (!String.IsNullOrEmpty(wlasciwosciBlad))
            {
                ErrorService.WyswietlKomunikat("(" + fileNameToOpen + ").\n\n" + LanguageService.GetString("WlasciwosciNiezgodneZWersja") + ".");
            }
        }

        private void lbOpenFolder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ListBox)sender).SelectedItem != null)
            {
                // The selected folder becomes the dialog's starting location; clearing the
                // selection lets the same folder be chosen again.
                OpenFileWithDialog(((ListBox)sender).SelectedItem.ToString());
                lbOpenFolder.SelectedIndex = -1;
            }
        }

        private void btnOtworzPrzegladaj_Click(object sender, RoutedEventArgs e)
        {
            OpenFileWithDialog(String.Empty);
        }

        private void OpenFileWithDialog(string defaultPath)
        {
            // The dialog result goes straight to OpenProject or fileToOpenAfterSave; OpenProject
            // skips reading when the name is empty.
            string fileName = SystemDialogs.OpenFileDialog(defaultPath, ApplicationSettings.rozszerzeniePlikuProjektu, false);

            if (!ProjektService.ZaszlyZmiany)
            {
                String blad = String.Empty;
                OpenProject(ref blad, fileName);
            }
            else
            {
                // pytanie o ewentualny zapis i po zapisie otwarcie wybranego pliku
                fileToOpenAfterSave = fileName;
                ExecuteAction("otworz", "wersjaZapisz");
            }
        }

        #endregion

        #region Zapisz RadioButtony i ListBox'y

        /// <summary>
        /// Saves to the project's current path. A project without a saved file goes to the Save As
        /// panel instead, and a failed save shows the error text returned by ProjektService.Save.
        /// </summary>
        public void rbZapisz_Click(object sender, RoutedEventArgs e)
        {
            // jeśli nie został nadany plik, wykonaj Zapisz jako
            if (!ProjektService.projekt.plikInfo.CzyPlikJestZapisany())
            {
                rbZapiszJako.IsChecked = true;
                rbZapiszJako_Click(null, null);
                return;
            }

            String blad;
            if (ProjektService.Save(ProjektService.projekt.plikInfo.sciezkaDoPliku, out blad))
            {
                // The parameter comes from the pending flags, and producing it clears them.
                ExecuteAction("zapisz", AdditionalParameterForZapis());
            }
            else
            {
                ErrorService.WyswietlKomunikat(blad);
            }
        }

        private void btnZapiszPrzegladaj_Click(object sender, RoutedEventArgs e)
        {
            SaveFileWithDialog(String.Empty);
        }

        private void lbZapiszFolder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender != null && ((ListBox)sender).SelectedItem != null)
            {
                SaveFileWithDialog(((ListBox)sender).SelectedItem.ToString());
                lbZapiszFolder.SelectedIndex = -1;
            }
        }

        private void SaveFileWithDialog(string defaultPath)
        {
            // A non-empty dialog result replaces the project path; the save below runs only when
            // CzyPlikJestZapisany accepts that path.
            String wybranaSciezka = SystemDialogs.SaveFileDialog(defaultPath, ApplicationSettings.rozszerzeniePlikuProjektu);
            if (String.IsNullOrEmpty(wybranaSciezka)) return;
            ProjektService.projekt.plikInfo.sciezkaDoPliku = wybranaSciezka;

            if (!ProjektService.projekt.plikInfo.CzyPlikJestZapisany()) return;

            String blad;
            if (ProjektService.Save(ProjektService.projekt.plikInfo.sciezkaDoPliku, out blad))
            {
                ExecuteAction("zapiszjako", AdditionalParameterForZapis());
            }
            else
            {
                ErrorService.WyswietlKomunikat(blad);
            }
            
        }

        /// <summary>
        /// For example, with wersjaDlaNowyProjekt true this returns "NewProject" and both flags
        /// become false, so a later plain save sends an empty parameter.
        /// </summary>
        private string AdditionalParameterForZapis()
        {
            String parameter = String.Empty;
            if (wersjaDlaNowyProjekt) parameter = "NewProject";
            else if (wersjaDlaOtworzProjekt) parameter = "OpenProject";
            wersjaDlaNowyProjekt = false;
            wersjaDlaOtworzProjekt = false;

            return parameter;
        }

        public void rbZapiszJako_Click(object sender, RoutedEventArgs e)
        {
            showPanel(PanelSaveAs.Name);
            // Recent folders fill the Save As list; picking one opens the dialog in that folder.
            lbZapiszFolder.DataContext = RegistryFileService.GetListaOstatnichFolderow();
        }

        #endregion

        private void rbUstawieniaProjektu_Click(object sender, RoutedEventArgs e)
        {
            showPanel(PanelDefault.Name);
            // Only the default panel's text changes; nothing is sent to the host.
            txbInfo.Text = "Otwiera okno ustawień projektu\n\n";
        }

        private void rbUstawieniaAplikacji_Click(object sender, RoutedEventArgs e) // rbUstawieniaAplikacji
        {
            ExecuteAction("ustawieniaAplikacji", string.Empty);
        }

        private void rbZamknij_Click(object sender, RoutedEventArgs e)
        {
            ExecuteAction("zamknij", string.Empty);
        }

        #region Dystrybutor

        /// <summary>
        /// Always reads the shared ApplicationSettings instance; assignments are ignored.
        /// </summary>
        public Dystrybutor dystrybutor
        {
            get { return ApplicationSettings.dystrybutor; }
            set { }
        }

        private void rbDystrybutor_Click(object sender, RoutedEventArgs e)
        {
            // Distributor data is reloaded before binding. DataContext is set to null first so the
            // bindings refresh even though the same object is assigned again.
            ApplicationSettings.dystrybutor.Odczytaj();
            showPanel(PanelDystrybutor.Name);
            PanelDystrybutor.DataContext = null;
            PanelDystrybutor.DataContext = dystrybutor;

            // When no logo is stored, imageObject and the preview keep whatever they held before.
            if (dystrybutor.LogoDystrybutora != null)
            {
                this.imageObject = dystrybutor.LogoDystrybutora;
                ImgLogo.Source = dystrybutor.LogoDystrybutora.GetImage();
            }
        }

        private void btnZapiszDystrybutor_Click(object sender, RoutedEventArgs e)
        {
            dystrybutor.Zapisz();

            // An empty preview stores a null logo; otherwise the current imageObject is saved with
            // false. Both cases run after dystrybutor.Zapisz, and only then is the logo assigned
            // to the distributor.
            if (ImgLogo.Source == null)
            {
                imageObject = null;
            }
            else
            {
                imageObject.SaveNewLogo(false);
            }

            dystrybutor.LogoDystrybutora = imageObject;

            // Asks the host to close the menu once the distributor is saved.
            ExecuteAction("schowajMenu", string.Empty);
        }

        #endregion

        private void rbOProgramie_Click(object sender, RoutedEventArgs e)
        {
            this.showPanel(PanelOProgramie.Name);
            // Shows the entry assembly's version in four parts, for example 1.2.0.0.
            txtWersja.Text = Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        #region Obsluga zdjec logo

        private void btnDodajLogo_Click(object sender, RoutedEventArgs e)
        {
            String fullPath = SystemDialogs.OpenFileDialog(string.Empty, "Image (*.BMP;*.JPG;*.PNG;*.GIF)|*.BMP;*.JPG;*.PNG;*.GIF|All files (*.*)|*.*", true);

            // An empty path leaves the current logo and preview unchanged.
            if (fullPath != "")
            {
                imageObject = new ImageObject(fullPath);
                ImgLogo.Source = imageObject.GetImage();
            }
        }

        private void btnUsunZdjecie_Click(object sender, RoutedEventArgs e)
        {
            // Calls SaveNewLogo(true) on the current logo if there is one, then shows the image of
            // a parameterless ImageObject. imageObject still refers to the old object afterwards.
            if (imageObject != null)
                imageObject.SaveNewLogo(true);
            ImgLogo.Source = new ImageObject().GetImage();
        }

        #endregion
    }
}
