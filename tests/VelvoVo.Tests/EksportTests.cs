using System;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;
using CSharpMessaging;
using TelmeRo.Printing;
using TelmeRo.ProjectClasses;
using TelmeRo.Specyfikacja;
using TelmeRo.Zamowienie;
using VelvoVo.Classes;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>
    /// What the main window's buttons hand the project to (the offer printout, the Excel
    /// specification, the order file), and a project file sent by a second instance. Each button
    /// first asks for a file or a printer in a system dialog; the tests go on from the step after it.
    /// </summary>
    public class EksportTests(AplikacjaFixture aplikacja) : TestyOkna(aplikacja)
    {
        private static string NowyPlik(string rozszerzenie) =>
            Path.Combine(Path.GetTempPath(), "VelvoVo.Tests", Guid.NewGuid().ToString("N") + "." + rozszerzenie);

        /// <summary>A run filled with posts and panels, and an accessory, as the tabs make them.</summary>
        private void ProjektDoWydania()
        {
            ProjektZOdcinkami(10);
            PokazZakladke("tabSzczegoly");
            Wykonaj(() => Kliknij(Element<ButtonBase>(Szczegoly, "btnWypelnijPozostale")));
            PokazZakladke("tabAkcesoria");
            Wykonaj(() =>
            {
                var dostepne = Element<System.Windows.Controls.DataGrid>(Akcesoria, "GridDostepneAkcesoria");
                dostepne.SelectedItem = dostepne.Items[0];
                Kliknij(Element<ButtonBase>(Akcesoria, "btnWstaw"));
            });
        }

        [Fact]
        public async Task TheOrderFileListsTheFenceOfTheWindowsProject()
        {
            ProjektDoWydania();
            string plik = NowyPlik("csv");
            Directory.CreateDirectory(Path.GetDirectoryName(plik));
            Wykonaj(() =>
            {
                // btnZapiszZamowienie_Click after the Save dialog gave the path:
                using (new WaitCursor())
                using (ZamowienieService zamowienie = new ZamowienieService())
                {
                    zamowienie.MakeCSVFile(plik);
                }
            });
            string[] wiersze = File.ReadAllLines(plik, Encoding.UTF8);
            Assert.Equal(PozycjaCsv.GetNaglowek(), wiersze[0]);
            // The panels of the run (all alike) and its posts make order lines below the heading.
            Assert.True(wiersze.Skip(1).Count(w => w.Trim().Length > 0) >= 2);
        }

        [Fact]
        public async Task TheExcelSpecificationIsWrittenForTheWindowsProject()
        {
            ProjektDoWydania();
            string plik = NowyPlik("xlsm");
            Directory.CreateDirectory(Path.GetDirectoryName(plik));
            Wykonaj(() =>
            {
                // btnZapiszSpecyfikacje_Click after the Save dialog gave the path:
                using (new WaitCursor())
                using (SpecyfikacjaService specyfikacja = new SpecyfikacjaService())
                {
                    specyfikacja.MakeXLSMFile(plik);
                }
            });
            byte[] zawartosc = File.ReadAllBytes(plik);
            // An xlsm workbook is a zip package.
            Assert.Equal("PK", Encoding.ASCII.GetString(zawartosc, 0, 2));
        }

        [Fact]
        public async Task TheOfferIsPrintedFromTheWindowsProject()
        {
            if (!Wykonaj(() => SystemPrintMethods.IsAnyPrinterInstalled()))
            {
                // btnDrukujOferte_Click then stops with "no printer" before its print dialog.
                Assert.Skip("No printer is installed (under Wine there is none), so the offer cannot go to a print queue.");
            }
            ProjektDoWydania();
            string kolejka = Wykonaj(() => LocalPrintServer.GetDefaultPrintQueue().FullName);
            // btnDrukujOferte_Click after the print dialog chose the default queue:
            PrintingService drukowanie = Wykonaj(() => PrintingService.CreatePrintingServiceInstance(LanguageService.GetAllForCurrent(), kolejka));
            for (int i = 0; i < 600 && !drukowanie.isDone; i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(drukowanie.isDone);
            Wykonaj(() =>
            {
                string blad = string.Empty;
                FixedDocumentSequence dokument = drukowanie.GetDocument(true, true, true, true, true, ref blad, true, Element<System.Windows.Controls.CheckBox>("cbxCenyBrutto").IsChecked == true);
                Assert.NotNull(dokument);
                Assert.True(dokument.DocumentPaginator.PageCount >= 3);
            });
        }

        [Fact]
        public async Task AFileSentByASecondInstanceReachesTheRunningWindowWhichOpensIt()
        {
            if (!AplikacjaFixture.DesDostepny)
            {
                // The window could not decrypt the file, and under Wine the message box that says
                // so, opened inside the window's message handler, brings the process down.
                Assert.Skip("Windows' DES, which decrypts project files, is missing under Wine.");
            }
            string plik = NowyPlik("pmo");
            ProjektZOdcinkami(10);
            Wykonaj(() =>
            {
                ProjektService.projekt.Nazwa = "Ogrodzenie z drugiego okna";
                string blad;
                Assert.True(ProjektService.Save(plik, out blad), blad);
                ProjektService.CloseFile();
                Kliknij(Element<ButtonBase>(PMMenu, "rbNowy"));
                okno.WindowState = System.Windows.WindowState.Minimized;
                // What App.OnStartup of a second instance does on finding this window.
                var drugaInstancja = new clsWindowMessaging(false);
                drugaInstancja.SendMessageToCSHARP(plik, new WindowInteropHelper(okno).Handle);
                drugaInstancja.Dispose();
            });
            // The name arrives byte by byte in posted messages, handled as the thread gets to them.
            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(100);
                aplikacja.PrzetworzKolejke();
            }
            Wykonaj(() =>
            {
                Assert.Equal(System.Windows.WindowState.Normal, okno.WindowState);
                Assert.Equal("Ogrodzenie z drugiego okna", ProjektService.projekt.Nazwa);
                Assert.Equal(plik, Element<System.Windows.Controls.TextBlock>("txbPlik").Text);
                ProjektService.CloseFile();
            });
        }
    }
}
