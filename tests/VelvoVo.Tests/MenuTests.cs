/*
 * Drives the side menu (PMMenu) through its buttons and checks the effect on ProjektService's
 * current project, the window's file caption, the recently used files list, and the menu's own
 * visibility. Most tests build a small project with ProjektZOdcinkami, open the menu with the
 * btnMenu toggle, click one of its rb buttons and assert within the same Wykonaj call. Projects
 * are saved to fresh .pmo paths under the temp folder. Reading a file back is skipped where DES is
 * unavailable. The close test replaces the main window, so it finishes by giving the new window
 * fixed bounds.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TelmeRo.ProjectClasses;
using TelmeRo.RegistryClasses;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The actions of the side menu (PMMenu) as MainWindow carries them out.</summary>
    public class MenuTests(AplikacjaFixture aplikacja) : TestyOkna(aplikacja)
    {
        /// <summary>
        /// This is looked up anew on every access rather than kept in a field.
        /// </summary>
        private ToggleButton PrzyciskMenu => Element<ToggleButton>("btnMenu");

        /// <summary>A project file path as the Save As dialog would return it.</summary>
        private static string NowyPlikProjektu() =>
            Path.Combine(Path.GetTempPath(), "VelvoVo.Tests", Guid.NewGuid().ToString("N") + ".pmo");

        [Fact]
        public async Task NewProjectFromTheMenuStartsAnEmptyProjectAndHidesTheMenu()
        {
            ProjektZOdcinkami(10);
            Wykonaj(() =>
            {
                Kliknij(PrzyciskMenu);
                Assert.Equal(Visibility.Visible, PMMenu.Visibility);
                // The menu covers the tabs under it.
                Assert.Equal(255, Assert.IsType<SolidColorBrush>(PMMenu.Background).Color.A);
                var stary = ProjektService.projekt;

                // After rbNowy the project must be a different instance with no runs, the runs
                // grid must be empty, and the menu must be closed with its toggle unchecked.
                Kliknij(Element<ButtonBase>(PMMenu, "rbNowy"));

                Assert.NotSame(stary, ProjektService.projekt);
                Assert.False(ProjektService.projekt.obrys.SaOdcinki());
                Assert.Empty(Element<DataGrid>(Informacje, "GridOdcinki").Items);
                Assert.Equal(Visibility.Collapsed, PMMenu.Visibility);
                Assert.False(PrzyciskMenu.IsChecked);
            });
        }

        [Fact]
        public async Task SavingAProjectThatHasAFileWritesItShowsItsNameAndListsItAsRecent()
        {
            string plik = NowyPlikProjektu();
            ProjektZOdcinkami(10);
            Wykonaj(() =>
            {
                ProjektService.projekt.Nazwa = "Ogrodzenie Kowalskich";
                // The path the Save As dialog gave the project earlier.
                ProjektService.projekt.plikInfo.sciezkaDoPliku = plik;
                // The change flag is raised so the save has pending changes to clear, and the
                // check after the save expects it false.
                ProjektService.ZaszlyZmiany = true;
                Kliknij(PrzyciskMenu);

                Kliknij(Element<ButtonBase>(PMMenu, "rbZapisz"));

                // One click must do five things: write the file, clear the change flag, show the
                // path in the caption, close the menu, and add the path to the stored recent-files
                // list.
                Assert.True(File.Exists(plik));
                Assert.False(ProjektService.ZaszlyZmiany);
                Assert.Equal(plik, Element<TextBlock>("txbPlik").Text);
                Assert.Equal(Visibility.Collapsed, PMMenu.Visibility);
                Assert.Contains(plik, RegistryFileService.GetAllFilesPathFromRegistry());
            });
            // The file is closed before any read-back, so reading starts with no project file
            // open.
            Wykonaj(ProjektService.CloseFile);
            // Only the read-back is skipped here; the save checks above have already run.
            if (!AplikacjaFixture.DesDostepny)
            {
                Assert.Skip("Windows' DES, which encrypts project files, is missing under Wine: the file holds no project to read back.");
            }
            Wykonaj(() =>
            {
                // New() gives Read a fresh project to fill. The name and the single run of length
                // 10 must then come back from the file.
                ProjektService.New();
                Assert.True(ProjektService.Read(plik));
                Assert.Equal("Ogrodzenie Kowalskich", ProjektService.projekt.Nazwa);
                Assert.Equal(10, ProjektService.projekt.obrys.odcinki.Single().Dlugosc);
            });
        }

        [Fact]
        public async Task SavingAProjectWithoutAFileOpensTheSaveAsPanelInstead()
        {
            Wykonaj(() =>
            {
                Kliknij(PrzyciskMenu);
                // With no path set, rbZapisz writes nothing. It switches the menu to its Save As
                // panel, with rbZapiszJako checked, and leaves the menu open.
                Kliknij(Element<ButtonBase>(PMMenu, "rbZapisz"));

                Assert.Equal(Visibility.Visible, Element<FrameworkElement>(PMMenu, "PanelSaveAs").Visibility);
                Assert.True(Element<RadioButton>(PMMenu, "rbZapiszJako").IsChecked);
                Assert.Equal(Visibility.Visible, PMMenu.Visibility);
                Assert.False(ProjektService.projekt.plikInfo.CzyPlikJestZapisany());
                // The toggle is clicked again to shut the menu, which rbZapisz left open.
                Kliknij(PrzyciskMenu);
            });
        }

        [Fact]
        public async Task AProjectSavedBeforeANewOneIsStartedIsWrittenThenReplaced()
        {
            string plik = NowyPlikProjektu();
            ProjektZOdcinkami(10);
            Wykonaj(() =>
            {
                ProjektService.projekt.plikInfo.sciezkaDoPliku = plik;
                Kliknij(PrzyciskMenu);
                // After "save the changes?" is answered yes, MainWindow saves for a new project.
                PMMenu.wersjaDlaNowyProjekt = true;
                PMMenu.rbZapisz_Click(null, null);

                Assert.True(File.Exists(plik));
                Assert.False(ProjektService.projekt.obrys.SaOdcinki());
                Assert.False(ProjektService.projekt.plikInfo.CzyPlikJestZapisany());
                Assert.Equal(Visibility.Collapsed, PMMenu.Visibility);
                Assert.False(PMMenu.wersjaDlaNowyProjekt);
            });
        }

        [Fact]
        public async Task OpeningARecentProjectLoadsItIntoTheWindow()
        {
            // The whole test depends on reading a project file, so it is skipped before any setup.
            if (!AplikacjaFixture.DesDostepny)
            {
                Assert.Skip("Windows' DES, which decrypts project files, is missing under Wine: no project file can be read.");
            }
            string plik = NowyPlikProjektu();
            // Two runs, of 10 and 6, so the runs grid must list 2 rows after opening.
            ProjektZOdcinkami(10, 6);
            Wykonaj(() =>
            {
                ProjektService.projekt.Nazwa = "Ogrodzenie Nowaków";
                string blad;
                Assert.True(ProjektService.Save(plik, out blad), blad);
                ProjektService.CloseFile();
                // A new project is started so the window shows something else before the saved
                // file is opened.
                Kliknij(Element<ButtonBase>(PMMenu, "rbNowy"));
                Kliknij(PrzyciskMenu);
                Kliknij(Element<ButtonBase>(PMMenu, "rbOtworz"));

                var ostatnie = Element<ListBox>(PMMenu, "lbOpenFile");
                // The recent list is a set of DataRowView rows. The row whose sciezka column
                // equals the saved path is chosen, and selecting it is what loads the file.
                ostatnie.SelectedItem = ostatnie.Items.OfType<DataRowView>().First(r => r.Row["sciezka"].ToString() == plik);

                Assert.Equal("Ogrodzenie Nowaków", ProjektService.projekt.Nazwa);
                Assert.Equal(2, Element<DataGrid>(Informacje, "GridOdcinki").Items.Count);
                Assert.Equal("Ogrodzenie Nowaków", Element<TextBox>(Informacje, "txbNazwa").Text);
                Assert.Equal(Visibility.Collapsed, PMMenu.Visibility);
                ProjektService.CloseFile();
            });
        }

        [Fact]
        public async Task ClosingFromTheMenuRemovesTheAutosaveAndTheWindowComesBackWhereItWas()
        {
            Wykonaj(() =>
            {
                // The window is set to Normal state with known bounds, and an autosave is started.
                ProjektService.AutoSave();
                okno.WindowState = WindowState.Normal;
                okno.Left = 40;
                okno.Top = 30;
                okno.Width = 1000;
                okno.Height = 700;
            });
            // The test waits for the autosave with ZaczekajNaAutoZapis and pumps the dispatcher
            // queue before checking that the autosave file is there.
            AplikacjaFixture.ZaczekajNaAutoZapis();
            aplikacja.PrzetworzKolejke();
            Wykonaj(() =>
            {
                Assert.NotEqual(string.Empty, ProjektService.GetAutoSaveFile());
                Kliknij(PrzyciskMenu);
                // rbZamknij hides the window and removes the autosave file.
                Kliknij(Element<ButtonBase>(PMMenu, "rbZamknij"));

                Assert.False(okno.IsVisible);
                Assert.Equal(string.Empty, ProjektService.GetAutoSaveFile());
            });

            // OknoGlowne gives a different main window, which must open at the bounds the old one
            // had when closed: 40, 30, 1000 × 700. The new window is then given fixed Normal
            // bounds of 1280 × 800 at 0, 100 for the tests that follow.
            var nowe = aplikacja.OknoGlowne();
            Wykonaj(() =>
            {
                Assert.NotSame(okno, nowe);
                Assert.Equal(new Rect(40, 30, 1000, 700), new Rect(nowe.Left, nowe.Top, nowe.Width, nowe.Height));
                nowe.WindowState = WindowState.Normal;
                nowe.Width = 1280;
                nowe.Height = 800;
                nowe.Left = 0;
                nowe.Top = 100;
            });
        }

        [Fact]
        public async Task SavingTheDistributorHidesTheMenu()
        {
            Wykonaj(() =>
            {
                Kliknij(PrzyciskMenu);
                // rbDystrybutor first opens the distributor panel inside the menu. Saving from
                // that panel then closes the whole menu and unchecks its toggle.
                Kliknij(Element<ButtonBase>(PMMenu, "rbDystrybutor"));
                Assert.Equal(Visibility.Visible, Element<FrameworkElement>(PMMenu, "PanelDystrybutor").Visibility);

                Kliknij(Element<ButtonBase>(PMMenu, "btnZapiszDystrybutor"));

                Assert.Equal(Visibility.Collapsed, PMMenu.Visibility);
                Assert.False(PrzyciskMenu.IsChecked);
            });
        }
    }
}
