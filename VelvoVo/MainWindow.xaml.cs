/*
 * Main application window. The constructor loads catalogs, starts an empty project and restores
 * the saved placement. It then opens a file given at start or offers autosave recovery. Menu
 * commands arrive through PmMenu_ExecuteAction. When unsaved changes block a new or opened
 * project, the menu's save runs with a flag, and the menu calls back with "zapisz" and a parameter
 * that resumes the pending action. A file name from another instance arrives through window
 * messages caught by WndProc. Tab switches refresh only the selected tab. Closing asks to save,
 * stores placement and removes the autosave file.
 */
using CSharpMessaging;
using TelmeRo;
using TelmeRo.Printing;
using TelmeRo.ProjectClasses;
using TelmeRo.RegistryClasses;
using TelmeRo.Specyfikacja;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Zamowienie;
using VelvoVo.Classes;
using VelvoVo.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;

namespace VelvoVo
{
    /// <summary>
    /// Główne okno programu. Tytuł "VELVOVO" musi zostać bez zmian: po nim App odnajduje
    /// uruchomioną już instancję i przekazuje jej plik do otwarcia.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created in the constructor and disposed in Window_Closing; WndProc feeds it raw
        /// messages, and its GetMessage event delivers the assembled file name.
        /// </summary>
        private readonly clsWindowMessaging windowMessaging;
        /// <summary>
        /// In-memory window placement, filled from the registry at start and written back on close.
        /// </summary>
        private readonly WindowSystemParams windowSystemParams = new WindowSystemParams();
        /// <summary>
        /// Set while SelectionChanged reverts the tab, so the nested event raised by that revert is
        /// ignored.
        /// </summary>
        private bool zmianaZakladkiWToku = false;

        public MainWindow(string fileNameToOpen)
        {
            // Katalogi właściwości i akcesoriów muszą być wczytane, zanim kontrolki i nowy projekt
            // po nie sięgną.
            string blad = WlasciwosciService.FillFromDB();
            // A catalog load error is shown, but start-up continues.
            if (!String.IsNullOrEmpty(blad))
            {
                ErrorService.WyswietlKomunikat(blad);
            }
            AkcesoriaService.FillAkcesoriaFromDB();
            RegistryFileService.WypelnijDtNaglowki();
            // The project exists before InitializeComponent, so the controls created there can
            // read it.
            ProjektService.New();

            InitializeComponent();

            // Applied after InitializeComponent, so the restored size and position win over any
            // values set in XAML.
            OdczytajPolozenieOkna();
            UaktualnijWarstweJezykowa();

            pmMenu.ExecuteAction += PmMenu_ExecuteAction;

            windowMessaging = new clsWindowMessaging(true);
            windowMessaging.GetMessage += WindowMessaging_GetMessage;

            cbxCenyBrutto.IsChecked = ProjektService.pricesService.CzyCenaJakoBrutto;
            // Called directly because setting IsChecked raises Checked or Unchecked only on a
            // change, and the price controls need the mode either way.
            OfertaJakoBruttoChanged(ProjektService.pricesService.CzyCenaJakoBrutto);

            OdswiezWidoki();

            // A file passed at start goes through the same path as one from another instance;
            // without one, an autosave left by an interrupted session is offered.
            if (!String.IsNullOrEmpty(fileNameToOpen))
            {
                OtworzPlik(fileNameToOpen);
            }
            else
            {
                OdzyskajAutoZapis();
            }
        }

        /// <summary>
        /// Wywoływane z funkcji, które nie są jeszcze gotowe.
        /// </summary>
        public void UnderConstruction()
        {
            ErrorService.WyswietlKomunikatPoIdentyfikatorze("MWFunkcjaWBudowie");
        }

        #region Druga instancja programu

        /// <summary>
        /// The hook is added here because the window handle exists only once the source is
        /// initialized.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Druga instancja wysyła nazwę pliku bajt po bajcie na uchwyt tego okna.
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only the messaging id is handled, and each such message carries one piece of the
            // name in lParam for BuildString. Other messages return zero with handled left false,
            // so WPF processes them normally.
            if (msg == windowMessaging.CSHARP_TO_CSHARP_MessageId.ToInt32())
            {
                windowMessaging.BuildString(lParam);
                handled = true;
            }
            return IntPtr.Zero;
        }

        private void WindowMessaging_GetMessage(object sender, string e)
        {
            // The window is restored and brought to the front first, so any save question raised
            // by OtworzPlik appears over a visible window. An empty name only activates it.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            Activate();

            if (!String.IsNullOrEmpty(e))
            {
                OtworzPlik(e);
            }
        }

        #endregion

        #region Menu

        /// <summary>
        /// Actions arrive as strings from the menu control; an unrecognised one falls through the
        /// switch and does nothing.
        /// </summary>
        private void PmMenu_ExecuteAction(string action, string parameter)
        {
            switch (action)
            {
                case "nowy":
                    // Yes/No/Cancel: null cancels and keeps the project, true saves first, and
                    // false falls through and discards the changes.
                    if (ProjektService.ZaszlyZmiany)
                    {
                        bool? odpowiedz = ErrorService.WyswietlPytanieTakNieAnuluj(LanguageService.GetString("MWPytanieZapiszZmiany"));
                        if (odpowiedz == null)
                        {
                            return;
                        }
                        if (odpowiedz == true)
                        {
                            // Nowy projekt powstaje po zapisie, gdy menu odeśle "zapisz" z "NewProject".
                            pmMenu.wersjaDlaNowyProjekt = true;
                            pmMenu.rbZapisz_Click(null, null);
                            return;
                        }
                    }
                    NowyProjekt();
                    break;

                case "otworz":
                    // OtworzPlik sends "wersjaZapisz" with the file name already parked in
                    // fileToOpenAfterSave.
                    if (parameter == "wersjaZapisz")
                    {
                        bool? odpowiedz = ErrorService.WyswietlPytanieTakNieAnuluj(LanguageService.GetString("MWPytanieZapiszZmiany"));
                        if (odpowiedz == null)
                        {
                            return;
                        }
                        if (odpowiedz == true)
                        {
                            // Plik fileToOpenAfterSave otwiera się po zapisie ("zapisz" z "OpenProject").
                            PokazMenu();
                            pmMenu.wersjaDlaOtworzProjekt = true;
                            pmMenu.rbZapisz_Click(null, null);
                            return;
                        }
                        // No: the parked file opens without saving, discarding the changes.
                        OtworzPlikPoZapisie();
                        return;
                    }
                    // Projekt został już wczytany przez PMMenu.OpenProject.
                    OdswiezWidoki();
                    SchowajMenu();
                    break;

                case "zapisz":
                case "zapiszjako":
                    // After the menu's save, "NewProject" and "OpenProject" resume the action
                    // postponed by the save question; a plain save only updates the title and
                    // closes the menu.
                    if (parameter == "NewProject")
                    {
                        NowyProjekt();
                    }
                    else if (parameter == "OpenProject")
                    {
                        OtworzPlikPoZapisie();
                    }
                    else
                    {
                        txbPlik.Text = ProjektService.GetFileNameForTitleBar();
                        SchowajMenu();
                    }
                    break;

                case "ustawieniaAplikacji":
                    OtworzUstawieniaAplikacji();
                    break;

                case "zamknij":
                    Close();
                    break;

                case "schowajMenu":
                    SchowajMenu();
                    break;
            }
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            // The click has already toggled IsChecked, so it holds the new state.
            if (btnMenu.IsChecked == true)
            {
                PokazMenu();
            }
            else
            {
                SchowajMenu();
            }
        }

        private void PokazMenu()
        {
            // Tekst wpisany w polach informacji trafia do projektu, zanim menu pokaże jego dane.
            informacjeCtrl.ForceUpdateDlugoscAndTextBoxes();
            btnMenu.IsChecked = true;
            pmMenu.Visibility = Visibility.Visible;
            pmMenu.ResetControls();
        }

        private void SchowajMenu()
        {
            btnMenu.IsChecked = false;
            pmMenu.Visibility = Visibility.Collapsed;
            // The current tab is refreshed on close because the menu may have created, loaded or
            // saved a project.
            OdswiezZakladke(tabControl.SelectedItem as TabItem);
        }

        private void NowyProjekt()
        {
            // The old file is closed before New replaces the project, and the autosave is deleted
            // so recovery is not offered for the discarded work.
            ProjektService.CloseFile();
            ProjektService.New();
            ProjektService.DeleteAutoSave();
            OdswiezWidoki();
            SchowajMenu();
        }

        private void OtworzPlik(string fileName)
        {
            // With unsaved changes, the name is parked and the save question under "otworz"
            // decides when it opens; otherwise the menu opens it at once.
            if (ProjektService.ZaszlyZmiany)
            {
                pmMenu.fileToOpenAfterSave = fileName;
                PmMenu_ExecuteAction("otworz", "wersjaZapisz");
            }
            else
            {
                String blad = String.Empty;
                pmMenu.OpenProject(ref blad, fileName);
            }
        }

        private void OtworzPlikPoZapisie()
        {
            String blad = String.Empty;
            String fileName = pmMenu.fileToOpenAfterSave;
            // Cleared before opening, so the parked name is used only once.
            pmMenu.fileToOpenAfterSave = String.Empty;
            pmMenu.OpenProject(ref blad, fileName);
        }

        private void OtworzUstawieniaAplikacji()
        {
            UstawieniaApliakcji okno = new UstawieniaApliakcji();
            okno.Owner = this;
            // The dialog is modal, so the change flags below are read only after it closes.
            okno.ShowDialog();

            bool zmienionoJezyk = okno.ZmienionoJezyk;
            bool zmienionoWalute = okno.ZmienionoWalute;
            bool zmienionoKursWalutowy = okno.ZmienionoKursWalutowy;

            // Language is switched through App first, then the names and grid headers here are
            // renamed.
            if (zmienionoJezyk)
            {
                ((App)Application.Current).UstawNowyJezyk(RegistrySettingsService.GetSetting("Lang"));
                UaktualnijWarstweJezykowa();
            }
            if (zmienionoWalute)
            {
                // Currency and exchange rate are reread from the registry into
                // ApplicationSettings.
                ApplicationSettings.waluta = RegistrySettingsService.GetWaluta();
            }
            if (zmienionoKursWalutowy)
            {
                ApplicationSettings.kursWalutowy = RegistrySettingsService.GetKursWalutowy();
            }

            // Views are refreshed only when something shown has changed; the menu is closed in
            // every case.
            if (zmienionoJezyk || zmienionoWalute || zmienionoKursWalutowy)
            {
                OdswiezWidoki();
            }
            SchowajMenu();
        }

        #endregion

        #region Odświeżanie

        /// <summary>
        /// Nazwy z bazy danych i nagłówki siatek w bieżącym języku.
        /// </summary>
        private void UaktualnijWarstweJezykowa()
        {
            // One dictionary for the current language is passed to every service, so all of them
            // use the same texts.
            Dictionary<string, string> slownik = LanguageService.GetAllForCurrent();
            WlasciwosciService.UpdateWarstwaJezykowa(slownik);
            AkcesoriaService.UpdateWarstwaJezykowa(slownik);
            ProjektService.UaktualnijWarstweJezykowa(slownik);
            informacjeCtrl.RefreshGridLanguage();
            akcesoriaCtrl.RefreshGridLanguage();
        }

        private void OdswiezWidoki()
        {
            txbPlik.Text = ProjektService.GetFileNameForTitleBar();
            informacjeCtrl.Refresh();
            kartaInformacyjnaCtrl.Refresh();
            szczegolyCtrl.ClearActive();
            akcesoriaCtrl.Refresh();
            // The selected tab gets its own refresh at the end.
            OdswiezZakladke(tabControl.SelectedItem as TabItem);
        }

        private void OdswiezZakladke(TabItem zakladka)
        {
            // A null tab matches no branch, so nothing is refreshed.
            if (zakladka == tabInformacje)
            {
                informacjeCtrl.Refresh();
            }
            else if (zakladka == tabSzczegoly)
            {
                // Szczegóły rysują aktywny odcinek; bez odcinków nie ma czego rysować.
                if (ProjektService.projekt.obrys.SaOdcinki())
                {
                    szczegolyCtrl.Refresh();
                    szczegolyCtrl.WyszarzPanelowePosesyjne();
                }
                // Alignment is set even when there are no segments.
                szczegolyCtrl.UstawWyrownanie();
            }
            else if (zakladka == tabAkcesoria)
            {
                akcesoriaCtrl.Refresh();
                akcesoriaCtrl.RefreshGridDostpeneAkcesoria();
                akcesoriaCtrl.RefreshGridWybraneAkcesoria2();
            }
            else if (zakladka == tabKartaInformacyjna)
            {
                kartaInformacyjnaCtrl.Refresh();
            }
            else if (zakladka == tabPomiary)
            {
                // With no active segment, the null-conditional passes null to the control.
                pomiaryCtrl.Pomiary = ProjektService.projekt.obrys.GetAktywnyOdcinek()?.PomiaryTerenu;
            }
        }

        /// <summary>
        /// IsInitialized filters out events raised while InitializeComponent is still building the
        /// tabs.
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged z siatek i list wewnątrz zakładek też tu dochodzi.
            if (!IsInitialized || e.Source != tabControl || zmianaZakladkiWToku)
            {
                return;
            }

            // RemovedItems holds the tab being left; it is empty when nothing was selected before.
            TabItem poprzednia = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as TabItem : null;
            // If the details control keeps its unconfirmed changes, the selection goes back to
            // tabSzczegoly. The flag makes the SelectionChanged raised by that assignment return
            // early.
            if (poprzednia == tabSzczegoly && !szczegolyCtrl.SprawdzCzyPominacNiezatwierdzoneZmiany())
            {
                zmianaZakladkiWToku = true;
                tabControl.SelectedItem = tabSzczegoly;
                zmianaZakladkiWToku = false;
                return;
            }
            if (poprzednia == tabInformacje)
            {
                // Pending text on the info tab is pushed into the project before another tab reads
                // it.
                informacjeCtrl.ForceUpdateDlugoscAndTextBoxes();
            }

            OdswiezZakladke(tabControl.SelectedItem as TabItem);
        }

        /// <summary>
        /// IsChecked set during initialization can raise this event before the window is ready,
        /// hence the guard.
        /// </summary>
        private void cbxCenyBrutto_Changed(object sender, RoutedEventArgs e)
        {
            if (!IsInitialized)
            {
                return;
            }
            OfertaJakoBruttoChanged(cbxCenyBrutto.IsChecked == true);
            // The current tab is refreshed so its prices show in the new gross or net mode.
            OdswiezZakladke(tabControl.SelectedItem as TabItem);
        }

        private void OfertaJakoBruttoChanged(bool jakoBrutto)
        {
            // The service is set first, so the controls read the new mode.
            ProjektService.pricesService.CzyCenaJakoBrutto = jakoBrutto;
            akcesoriaCtrl.OfertaJakoBruttoChanged(jakoBrutto);
            szczegolyCtrl.OfertaJakoBruttoChanged(jakoBrutto);
        }

        #endregion

        #region Autozapis

        /// <summary>
        /// Plik autozapisu zostaje tylko po sesji zakończonej bez zamknięcia okna; wtedy można z
        /// niego odzyskać projekt.
        /// </summary>
        private void OdzyskajAutoZapis()
        {
            // An empty path means there is no autosave to offer.
            string plikAutoZapisu = ProjektService.GetAutoSaveFile();
            if (String.IsNullOrEmpty(plikAutoZapisu))
            {
                return;
            }

            if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("MWPytanieOdzyskacAutoZapis"))
            {
                string blad = String.Empty;
                // After a successful read, the file is closed and the project is marked changed,
                // so later closing or a new project asks to save it.
                if (ProjektService.Read(plikAutoZapisu, ref blad))
                {
                    // Plik autozapisu nie jest plikiem projektu: zostaje zamknięty, a projekt
                    // liczy się jako niezapisany.
                    ProjektService.CloseFile();
                    ProjektService.ZaszlyZmiany = true;
                    OdswiezWidoki();
                    return;
                }
                // Both a failed read and a refusal end in deleting the autosave, so it is not
                // offered again.
                ErrorService.WyswietlKomunikat(blad);
            }
            ProjektService.DeleteAutoSave();
        }

        #endregion

        #region Wydruk i eksport

        private void btnDrukujOferte_Click(object sender, RoutedEventArgs e)
        {
            if (!SystemPrintMethods.IsAnyPrinterInstalled())
            {
                ErrorService.WyswietlKomunikatPoIdentyfikatorze("MWBrakDrukarki");
                return;
            }

            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() != true)
            {
                return;
            }

            using (new WaitCursor())
            {
                // The loop below polls isDone every 50 ms on the UI thread, so the window does not
                // respond until it is set.
                PrintingService printingService = PrintingService.CreatePrintingServiceInstance(LanguageService.GetAllForCurrent(), printDialog.PrintQueue.FullName);
                // Ustawienia drukarki przychodzą z osobnego wątku.
                while (!printingService.isDone)
                {
                    Thread.Sleep(50);
                }

                string blad = String.Empty;
                // The last argument carries the gross-price checkbox.
                FixedDocumentSequence dokument = printingService.GetDocument(true, true, true, true, true, ref blad, true, cbxCenyBrutto.IsChecked == true);
                // Null means failure, and blad then holds a message identifier rather than text.
                if (dokument == null)
                {
                    ErrorService.WyswietlKomunikatPoIdentyfikatorze(blad);
                    return;
                }
                // Title becomes the print job description.
                printDialog.PrintDocument(dokument.DocumentPaginator, Title);
            }
        }

        private void btnZapiszSpecyfikacje_Click(object sender, RoutedEventArgs e)
        {
            string sciezka = SystemDialogs.SaveFileDialog(KatalogDomyslny(), ApplicationSettings.rozszerzeniePlikuSpecyfikacja);
            // An empty path means the dialog was cancelled.
            if (String.IsNullOrEmpty(sciezka))
            {
                return;
            }

            try
            {
                // Both usings sit inside the try, so the cursor is restored and the service
                // disposed before the catch shows the error.
                using (new WaitCursor())
                using (SpecyfikacjaService specyfikacja = new SpecyfikacjaService())
                {
                    specyfikacja.MakeXLSMFile(sciezka);
                }
            }
            catch (Exception ex)
            {
                ErrorService.WyswietlKomunikat(ex.Message);
            }
        }

        private void btnZapiszZamowienie_Click(object sender, RoutedEventArgs e)
        {
            string sciezka = SystemDialogs.SaveFileDialog(KatalogDomyslny(), ApplicationSettings.rozszerzeniePlikuZamowienia);
            if (String.IsNullOrEmpty(sciezka))
            {
                return;
            }

            try
            {
                using (new WaitCursor())
                using (ZamowienieService zamowienie = new ZamowienieService())
                {
                    // As with the specification, any exception is reported as a message instead of
                    // ending the program.
                    zamowienie.MakeCSVFile(sciezka);
                }
            }
            catch (Exception ex)
            {
                ErrorService.WyswietlKomunikat(ex.Message);
            }
        }

        private static string KatalogDomyslny()
        {
            // The registry holds a file path; its directory becomes the dialog's starting folder,
            // or an empty string when nothing is stored.
            string ostatniPlik = RegistryFileService.GetDefaultSaveProjectDirectory();
            return String.IsNullOrEmpty(ostatniPlik) ? String.Empty : Path.GetDirectoryName(ostatniPlik);
        }

        #endregion

        #region Zamknięcie okna

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (ProjektService.ZaszlyZmiany)
            {
                bool? odpowiedz = ErrorService.WyswietlPytanieTakNieAnuluj(LanguageService.GetString("MWPytanieZapiszZmiany"));
                // Closing goes on after No, which discards the changes, or after a successful
                // save; Cancel, or a failed or cancelled save, keeps the window open.
                if (odpowiedz == null || (odpowiedz == true && !ZapiszProjekt()))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // After a normal exit the file is closed and the autosave deleted, so nothing is
            // offered for recovery on the next start.
            ZapiszPolozenieOkna();
            ProjektService.CloseFile();
            ProjektService.DeleteAutoSave();
            // Messaging is released last, once nothing else can open a file.
            windowMessaging.Dispose();
        }

        private bool ZapiszProjekt()
        {
            string sciezka = ProjektService.projekt.plikInfo.sciezkaDoPliku;
            // A project never saved to a file gets its path from the dialog; otherwise it is saved
            // over its own file.
            if (!ProjektService.projekt.plikInfo.CzyPlikJestZapisany())
            {
                sciezka = SystemDialogs.SaveFileDialog(KatalogDomyslny(), ApplicationSettings.rozszerzeniePlikuProjektu);
            }
            // A cancelled dialog counts as a failed save, which cancels closing.
            if (String.IsNullOrEmpty(sciezka))
            {
                return false;
            }

            string blad;
            if (!ProjektService.Save(sciezka, out blad))
            {
                ErrorService.WyswietlKomunikat(blad);
                return false;
            }
            return true;
        }

        #endregion

        #region Położenie okna

        private void OdczytajPolozenieOkna()
        {
            // Boolean.ToString writes "True" on save, which matches TrueString here.
            windowSystemParams.isWindowMaximized = RegistrySettingsService.GetSetting("OknoZmaksymalizowane") == Boolean.TrueString;
            // A missing or unparsable value reads as -1.
            windowSystemParams.normalLeft = OdczytajLiczbe("OknoLeft");
            windowSystemParams.normalTop = OdczytajLiczbe("OknoTop");
            windowSystemParams.normalWidth = OdczytajLiczbe("OknoWidth");
            windowSystemParams.normalHeight = OdczytajLiczbe("OknoHeight");
            windowSystemParams.normalDisplayName = RegistrySettingsService.GetSetting("OknoEkran");

            // Zapamiętane położenie dotyczy ekranu, którego już może nie być.
            if (!System.Windows.Forms.Screen.AllScreens.Any(s => s.DeviceName == windowSystemParams.normalDisplayName))
            {
                windowSystemParams.ResetScreen();
            }

            // Geometry is applied only when all four values were read and the size is positive;
            // for example, a missing OknoWidth gives -1 and the default startup location stays.
            if (windowSystemParams.normalLeft != -1 && windowSystemParams.normalTop != -1 && windowSystemParams.normalWidth > 0 && windowSystemParams.normalHeight > 0)
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = windowSystemParams.normalLeft;
                Top = windowSystemParams.normalTop;
                Width = windowSystemParams.normalWidth;
                Height = windowSystemParams.normalHeight;
            }
            if (windowSystemParams.isWindowMaximized)
            {
                // Maximized is set after the normal bounds, so restoring the window returns to
                // them.
                WindowState = WindowState.Maximized;
            }
        }

        private void ZapiszPolozenieOkna()
        {
            // RestoreBounds gives the normal-state rectangle even when maximized, so the
            // restorable size is stored rather than the screen size.
            Rect granice = RestoreBounds;
            windowSystemParams.isWindowMaximized = WindowState == WindowState.Maximized;
            windowSystemParams.normalLeft = granice.Left;
            windowSystemParams.normalTop = granice.Top;
            windowSystemParams.normalWidth = granice.Width;
            windowSystemParams.normalHeight = granice.Height;
            // The display name is taken from the window handle and compared with AllScreens names
            // on the next start.
            windowSystemParams.normalDisplayName = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle).DeviceName;

            RegistrySettingsService.SaveSetting("OknoZmaksymalizowane", windowSystemParams.isWindowMaximized.ToString());
            // Invariant culture matches OdczytajLiczbe, so the decimal separator survives a change
            // of locale.
            RegistrySettingsService.SaveSetting("OknoLeft", windowSystemParams.normalLeft.ToString(CultureInfo.InvariantCulture));
            RegistrySettingsService.SaveSetting("OknoTop", windowSystemParams.normalTop.ToString(CultureInfo.InvariantCulture));
            RegistrySettingsService.SaveSetting("OknoWidth", windowSystemParams.normalWidth.ToString(CultureInfo.InvariantCulture));
            RegistrySettingsService.SaveSetting("OknoHeight", windowSystemParams.normalHeight.ToString(CultureInfo.InvariantCulture));
            RegistrySettingsService.SaveSetting("OknoEkran", windowSystemParams.normalDisplayName);
        }

        private static double OdczytajLiczbe(string klucz)
        {
            double wartosc;
            // TryParse fails on null, empty or non-numeric text, giving -1; for example, "120.5"
            // gives 120.5.
            if (Double.TryParse(RegistrySettingsService.GetSetting(klucz), NumberStyles.Float, CultureInfo.InvariantCulture, out wartosc))
            {
                return wartosc;
            }
            return -1;
        }

        #endregion
    }
}
