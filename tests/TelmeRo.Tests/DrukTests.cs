/*
 * Tests the printed offer in three ways. The first builds the whole FixedDocumentSequence through
 * PrintingService, and only when a printer is installed. The second cuts a run's front view into
 * page slices by calling a private method, through reflection, on a PrintingService created
 * without its constructor. The third measures an accessory row of the estimate. The first two
 * build a 10 m run with the Budowa helpers inside program.Wykonaj.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Documents;
using TelmeRo.Printing;
using TelmeRo.Printing.ObjectsForPrint;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using VelvoVo.Classes;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>The printed offer (MainWindow.btnDrukujOferte_Click, without its PrintDialog).</summary>
    public class DrukTests(StartProgramuFixture program)
    {
        [Fact]
        public void TheOfferDocumentHasItsSectionsAndRefusesToBeEmpty()
        {
            // The page sizes come from the printer; the program refuses to print without one
            // (MWBrakDrukarki), and Wine has none. (Skipped here, not on the App's thread.)
            if (!program.Wykonaj(SystemPrintMethods.IsAnyPrinterInstalled))
                Assert.Skip("No printer is installed (Wine has none): the offer is laid out on the printer's pages.");
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                Budowa.Wypelnij(odcinek);

                // The service prepares itself on its own after creation. The loop polls isDone
                // every 50 ms for at most 60 s, so a stall fails the assert below instead of
                // hanging the run.
                PrintingService druk = PrintingService.CreatePrintingServiceInstance(LanguageService.GetAllForCurrent(), SystemPrintMethods.DefaultPrinter());
                var czas = Stopwatch.StartNew();
                while (!druk.isDone && czas.Elapsed.TotalSeconds < 60)
                    System.Threading.Thread.Sleep(50);
                Assert.True(druk.isDone);

                string blad = string.Empty;
                // With every section flag on, the document must come back with an empty error
                // text.
                FixedDocumentSequence dokument = druk.GetDocument(true, true, true, true, true, ref blad, true, false);
                Assert.NotNull(dokument);
                Assert.Equal(string.Empty, blad);
                // title, estimate, outline, front views, privacy notice, remarks
                Assert.True(dokument.DocumentPaginator.PageCount >= 6);

                // With all five section flags off there is nothing to print: the call returns null
                // and puts the message key in blad.
                Assert.Null(druk.GetDocument(false, false, false, false, false, ref blad));
                Assert.Equal("OfertaBrakSkladnikowWydruku", blad);
            });
        }

        [Fact]
        public void PanelsWiderThanAPageSliceEachGetTheirOwnFrontViewPage()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Budowa.Wypelnij(odcinek);

                // The front-view pages are cut without a printer: slices of 1000 mm at scale 1
                // (as after a manual zoom), narrower than a panel.
                var druk = (PrintingService)RuntimeHelpers.GetUninitializedObject(typeof(PrintingService));
                MethodInfo podziel = typeof(PrintingService).GetMethod("PodzielOdcinkiWgSkali_2", BindingFlags.NonPublic | BindingFlags.Instance);
                // 0.26458333 mm is one pixel at 96 DPI, so 1000 / 0.26458333 ≈ 3779.5 pixels is a
                // 1000 mm slice. The call runs on a worker task so that a cutting loop that never
                // ends fails after 30 s instead of blocking.
                var zadanie = Task.Run(() => (List<PageWidokElementy>)podziel.Invoke(druk, new object[] { 1, 1000 / 0.26458333 }));
                Assert.True(zadanie.Wait(TimeSpan.FromSeconds(30)), "the cutting into pages does not end");

                List<PageWidokElementy> strony = zadanie.Result;
                // Pages with ElementDo below 0 carry no elements. Every other page covers
                // ElementOd to ElementDo inclusive, and these ranges are flattened into one list
                // of element indices.
                var naStronach = strony.Where(s => s.ElementDo >= 0).SelectMany(s => Enumerable.Range(s.ElementOd, s.ElementDo - s.ElementOd + 1)).ToList();
                // Distinct, because a panel wider than a slice may appear on several pages. Every
                // element index from 0 upward must still appear at least once.
                Assert.Equal(Enumerable.Range(0, odcinek.elementy.Count), naStronach.Distinct().OrderBy(i => i));
                // The last page's running width must equal the run's length in mm: 10 m gives
                // 10000.
                Assert.Equal(odcinek.Dlugosc * 1000, strony.Last().SzerokoscCalkowita, 6);
            });
        }

        [Fact]
        public void ALongAccessoryNameWrapsInItsCellAndMakesTheRowTaller()
        {
            program.Wykonaj(() =>
            {
                // PrintingService.GetKosztorys: one row per accessory, the width of a portrait page.
                WierszAkcesorium Wiersz(string nazwa)
                {
                    // Width 700 is the row width the overview above takes for a portrait page.
                    // Fill lays out the row and sets its height.
                    var wiersz = new WierszAkcesorium { lp = 1, width = 700, trescTytulu = nazwa, cenaJednostkowa = 10, Ilosc = 1, cenaWartosc = 10 };
                    wiersz.Fill();
                    return wiersz;
                }
                WierszAkcesorium krotki = Wiersz("Skrzynka na listy");
                WierszAkcesorium dlugi = Wiersz(string.Join(" ", Enumerable.Repeat("Skrzynka na listy duża typ 8 z uchwytami długimi", 3)));
                // The long name is the phrase repeated three times, which must wrap to at least
                // two lines. The bound lets the long row fall up to 10 short of twice the short
                // row's height, and the failure message shows both heights.
                Assert.True(dlugi.height >= 2 * krotki.height - 10, dlugi.height + " / " + krotki.height);
            });
        }
    }
}
