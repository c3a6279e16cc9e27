/*
 * Tests the details tab, where a single run is built from posts, panels, gates and wickets. Each
 * test creates runs with ProjektZOdcinkami and shows the tab. It then either fills the run with
 * btnWypelnijPozostale or inserts single elements through the insert window with WstawPrzezOkno.
 * Inserted elements are placed at an ordinate with WRzednej or beside the selected element with
 * ObokZaznaczonego. Ordinates are in the same millimetre unit as the run's DlugoscMM. The checks
 * read AktywnyOdcinek, the run selected in the outline, and the tab's own controls: title, price
 * boxes, undo and redo, the canvas menu and the elevation control.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TelmeRo.Controls;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using VelvoVo.Controls;
using Xunit;

namespace VelvoVo.Tests
{
    /// <summary>The details tab (SzczegolyCtrl): a run drawn in front and top view, its elements and their properties.</summary>
    public class SzczegolyTests(AplikacjaFixture aplikacja) : TestyOkna(aplikacja)
    {
        /// <summary>
        /// The title names the element shown in the details, by its symbol.
        /// </summary>
        private TextBlock Tytul => Element<TextBlock>(Szczegoly, "txbTytulSzczegoly");

        [Fact]
        public async Task FillingTheRestOfARunPutsPostsAndPanelsAlongItAndDrawsThem()
        {
            ProjektZOdcinkami(10);
            PokazZakladke("tabSzczegoly");
            Wykonaj(() =>
            {
                Kliknij(Element<ButtonBase>(Szczegoly, "btnWypelnijPozostale"));

                var elementy = AktywnyOdcinek.elementy;
                // A filled run starts and ends with a steel post and holds at least one panel.
                Assert.IsType<SlupStalowy>(elementy.First());
                Assert.IsType<SlupStalowy>(elementy.Last());
                Assert.Contains(elementy, e => e is Przeslo);
                // Posts and panels alternate, each panel between two posts.
                for (int i = 1; i < elementy.Count; i++)
                {
                    // For each neighbouring pair exactly one is a panel. So post, panel, post,
                    // panel, post passes, but two panels or two posts side by side fail.
                    Assert.NotEqual(elementy[i - 1] is Przeslo, elementy[i] is Przeslo);
                }
                // No length is left unfilled, compared to 2 decimal places.
                Assert.Equal(0, AktywnyOdcinek.DlugoscPozostala(), 2);
                Assert.All(elementy, e => Assert.False(string.IsNullOrEmpty(e.Symbol)));
                // Every element placed by the fill has a price above zero.
                Assert.All(elementy, e => Assert.True(e.cena.cenaCalosci > 0));
                Assert.True(ProjektService.ZaszlyZmiany);
                Assert.NotEmpty(Element<Canvas>(Szczegoly, "canvas").Children);
                // The navigation letter shows A, the first run.
                Assert.Equal("A", Element<TextBlock>(Szczegoly, "txbNavOdcinekLitera").Text);
            });
        }

        [Fact]
        public async Task TheRunButtonsStepThroughTheRunsAndWrapAround()
        {
            // With two runs, Next moves from the first run to the second, and Next again wraps
            // back to the first. Previous from the first then wraps to the second.
            ProjektZOdcinkami(10, 6);
            PokazZakladke("tabSzczegoly");
            Wykonaj(() =>
            {
                var litera = Element<TextBlock>(Szczegoly, "txbNavOdcinekLitera");
                var nastepny = Element<ButtonBase>(Szczegoly, "btnOdcinekNastepny");
                string pierwszy = litera.Text;
                Kliknij(nastepny);
                Assert.NotEqual(pierwszy, litera.Text);
                // The shown letter must also be the outline's active run.
                Assert.Equal(litera.Text, ProjektService.projekt.obrys.aktywnyOdcinek);
                Kliknij(nastepny);
                Assert.Equal(pierwszy, litera.Text);
                Kliknij(Element<ButtonBase>(Szczegoly, "btnOdcinekPoprzedni"));
                Assert.NotEqual(pierwszy, litera.Text);
            });
        }

        [Fact]
        public async Task InsertingAWicketGatesAPanelAndAPostPlacesEachInTheRunAndSelectsIt()
        {
            ProjektZOdcinkami(20);
            PokazZakladke("tabSzczegoly");
            var furtka = WstawPrzezOkno(new Furtka(true), WRzednej(0));
            // A wicket inserted at ordinate 0 spans 0 to 1000.
            Wykonaj(() => Assert.Equal((0d, 1000d), (furtka.Rzedna1, furtka.Rzedna2)));
            // Each insertion selects the new element. So the post goes beside the wicket, and the
            // panel beside the post.
            var slup = WstawPrzezOkno(new SlupStalowy(true), ObokZaznaczonego);
            var przeslo = WstawPrzezOkno(new Przeslo(true), ObokZaznaczonego);
            var przesuwna = WstawPrzezOkno(new BramaPrzesuwna(true), WRzednej(8000));
            // With prawaKrawedz the ordinate is taken as the right edge, so the double gate ends
            // at 19000.
            var dwuskrzydlowa = WstawPrzezOkno(new BramaDwuskrzydlowa(true), WRzednej(19000, prawaKrawedz: true));
            Wykonaj(() =>
            {
                var elementy = AktywnyOdcinek.elementy;
                // The first three elements are the wicket, the post and the panel, in that order,
                // and each starts where the one before it ends.
                Assert.Equal(new Element[] { furtka, slup, przeslo }, elementy.Take(3));
                Assert.Equal(furtka.Rzedna2, slup.Rzedna1);
                Assert.Equal(slup.Rzedna2, przeslo.Rzedna1);
                Assert.Contains(przesuwna, elementy);
                Assert.Equal(19000, dwuskrzydlowa.Rzedna2);
                // All five elements are of different kinds, so no two may share a symbol.
                Assert.Equal(elementy.Count, elementy.Select(e => e.Symbol).Distinct().Count());
                // The last one inserted is the one shown in the details, with its price.
                Assert.Contains(dwuskrzydlowa.Symbol, Tytul.Text);
                Assert.NotEqual(string.Empty, Element<TextBox>(Szczegoly, "txbCenaJednostkowa").Text);
                // Undo is available once elements have been inserted.
                Assert.True(Element<Button>(Szczegoly, "btnPrevious").IsEnabled);
            });
        }

        [Fact]
        public async Task ClickingAnElementShowsItsPropertiesAndPriceAndTheUndoButtonsStepBackAndForth()
        {
            ProjektZOdcinkami(10);
            PokazZakladke("tabSzczegoly");
            Wykonaj(() =>
            {
                Kliknij(Element<ButtonBase>(Szczegoly, "btnWypelnijPozostale"));
                var przeslo = AktywnyOdcinek.elementy.OfType<Przeslo>().First();
                // KliknijElement selects the panel as a click on the canvas would.
                KliknijElement(przeslo);

                Assert.Contains(przeslo.Symbol, Tytul.Text);
                // The properties control, indexed by property name, must hold a width entry for
                // the panel.
                Assert.NotNull(Element<WlasciwosciCtrl>(Szczegoly, "SzczegolyWlasciwosci")[TelmeRo.WlasciwosciClasses.NazwaWlasciwosciEnum.Szerokosc]);
                Assert.True(Element<StackPanel>(Szczegoly, "PanelSzczegolyWlasciwosci").IsEnabled);
                // txbSztuk shows how many elements in the run share the panel's symbol. txbRazem
                // shows the unit price times that count, and both use the N2 format of the current
                // culture. For example, a unit price of 123.456 shows as 123.46, and with 4 panels
                // the total is 493.84.
                int sztuk = int.Parse(Element<TextBox>(Szczegoly, "txbSztuk").Text);
                Assert.Equal(AktywnyOdcinek.GetIloscElementowOSymbolu(przeslo.Symbol), sztuk);
                double cena = Math.Round(przeslo.cena.cenaCalosci, 2);
                Assert.Equal(cena.ToString("N2"), Element<TextBox>(Szczegoly, "txbCenaJednostkowa").Text);
                Assert.Equal((cena * sztuk).ToString("N2"), Element<TextBox>(Szczegoly, "txbRazem").Text);

                int ile = AktywnyOdcinek.elementy.Count;
                var cofnij = Element<Button>(Szczegoly, "btnPrevious");
                var ponow = Element<Button>(Szczegoly, "btnNext");
                Assert.True(cofnij.IsEnabled);
                // The whole fill is undone in one step, which leaves the run empty. Redo brings
                // back the same number of elements.
                Kliknij(cofnij);
                Assert.Empty(AktywnyOdcinek.elementy);
                Assert.True(ponow.IsEnabled);
                Kliknij(ponow);
                Assert.Equal(ile, AktywnyOdcinek.elementy.Count);
            });
        }

        [Fact]
        public async Task ChangesToAnElementAreAppliedOnlyWithTheApplyButton()
        {
            ProjektZOdcinkami(10);
            PokazZakladke("tabSzczegoly");
            var przeslo = WstawPrzezOkno(new Przeslo(true), WRzednej(0));
            Wykonaj(() =>
            {
                // The change flag is cleared so that only the Apply click can set it again.
                ProjektService.ZaszlyZmiany = false;
                var zastosuj = Element<Button>(Szczegoly, "btnSzczegolyWprowadzZmiany");
                // The width spinner is found among the properties control's descendants by its
                // name, nm_Szerokosc.
                var szerokosc = Potomkowie(Element<WlasciwosciCtrl>(Szczegoly, "SzczegolyWlasciwosci"))
                    .OfType<NumericUpDown>().Single(n => n.Name == "nm_Szerokosc");
                double przed = przeslo.GetWartoscWybranaDouble(TelmeRo.WlasciwosciClasses.NazwaWlasciwosciEnum.Szerokosc);

                // Editing the width and the remarks only turns the Apply button red. The element
                // keeps its old width and the project stays unchanged.
                szerokosc.Value = 1500;
                Element<TextBox>(Szczegoly, "txbUwagii").Text = "brama od ulicy";

                Assert.Equal(Brushes.Red, zastosuj.Foreground);
                Assert.Equal(przed, przeslo.GetWartoscWybranaDouble(TelmeRo.WlasciwosciClasses.NazwaWlasciwosciEnum.Szerokosc));
                Assert.False(ProjektService.ZaszlyZmiany);

                // Apply writes both the width and the remarks to the element, turns the button
                // black again and marks the project changed.
                Kliknij(zastosuj);

                Assert.Equal(1500, przeslo.GetWartoscWybranaDouble(TelmeRo.WlasciwosciClasses.NazwaWlasciwosciEnum.Szerokosc));
                Assert.Equal("brama od ulicy", przeslo.Uwagi);
                Assert.Equal(Brushes.Black, zastosuj.Foreground);
                Assert.True(ProjektService.ZaszlyZmiany);
            });
        }

        [Fact]
        public async Task TheCanvasMenuMovesAnElementIntoFreeSpaceAndSetsTheFenceLineAndReferenceLevel()
        {
            ProjektZOdcinkami(10);
            PokazZakladke("tabSzczegoly");
            WstawPrzezOkno(new Przeslo(true), WRzednej(0));
            // A panel is placed at 0, and then the wicket is placed beside it.
            var przeslo = WstawPrzezOkno(new Furtka(true), ObokZaznaczonego);
            Wykonaj(() =>
            {
                // Right-clicked on the wicket, which was placed beside the panel, not by an ordinate.
                Metoda<ContextMenuEventHandler>(Szczegoly, "canvas_ContextMenuOpening")(null, null);
                var dosunDoPrawej = Element<MenuItem>(Szczegoly, "ctxMenuDosunElementDoPrawej");
                // For this element the menu shows moving right and hides moving left. The
                // reference-level entry is shown, and filling space and setting the anchor are
                // enabled.
                Assert.Equal(Visibility.Visible, dosunDoPrawej.Visibility);
                Assert.Equal(Visibility.Collapsed, Element<MenuItem>(Szczegoly, "ctxMenuDosunElementDoLewej").Visibility);
                Assert.Equal(Visibility.Visible, Element<MenuItem>(Szczegoly, "ctxMenuPoziomOdniesienia").Visibility);
                Assert.True(Element<MenuItem>(Szczegoly, "ctxMenuWypelnijPrzestrzen").IsEnabled);
                Assert.True(Element<MenuItem>(Szczegoly, "ctxMenuUstawKotwice").IsEnabled);

                dosunDoPrawej.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                // Moving right pushes the wicket's end to the end of the run, DlugoscMM.
                Assert.Equal(AktywnyOdcinek.DlugoscMM(), przeslo.Rzedna2);

                // Alignment to the street clears WyrownanieLiniiOgrodzenia, and alignment on the
                // axis sets it.
                Kliknij(Element<RadioButton>(Szczegoly, "ctxMenuRbDoUlicy"));
                Assert.False(ProjektService.projekt.WyrownanieLiniiOgrodzenia);
                Kliknij(Element<RadioButton>(Szczegoly, "ctxMenuRbWOsi"));
                Assert.True(ProjektService.projekt.WyrownanieLiniiOgrodzenia);

                // Each reference-level radio button sits inside a MenuItem. The click is raised on
                // that parent, found with LogicalTreeHelper. The click sets the outline's flag and
                // checks the radio button.
                var grunt = (MenuItem)LogicalTreeHelper.GetParent(Element<RadioButton>(Szczegoly, "ctxMenuRbWLiniiGruntu"));
                grunt.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                Assert.False(ProjektService.projekt.obrys.PoziomOdniesieniaWGornejLinii);
                Assert.True(Element<RadioButton>(Szczegoly, "ctxMenuRbWLiniiGruntu").IsChecked);
                var gora = (MenuItem)LogicalTreeHelper.GetParent(Element<RadioButton>(Szczegoly, "ctxMenuRbWGornejLiniiElementu"));
                gora.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                Assert.True(ProjektService.projekt.obrys.PoziomOdniesieniaWGornejLinii);
                // With the element's top line chosen, the run's reference level for height labels
                // equals the wicket's PolozenieY.
                Assert.Equal(przeslo.PolozenieY, AktywnyOdcinek.PoziomOdniesieniaEtykietWysokosci);
            });
        }

        [Fact]
        public async Task TheElevationControlLocksOneElementAtZeroAndRaisesAnother()
        {
            ProjektZOdcinkami(10);
            PokazZakladke("tabSzczegoly");
            var pierwsze = WstawPrzezOkno(new Przeslo(true), WRzednej(0));
            // An element of another kind: alike elements share a symbol, and the control then hides.
            var drugie = WstawPrzezOkno(new Furtka(true), WRzednej(4000));
            Wykonaj(() =>
            {
                // A single ElevationCtrl is reused for whichever element is clicked. It sits on
                // the details canvas.
                var wysokosc = Pole<ElevationCtrl>(Szczegoly, "elevationUpDownCtrl");
                KliknijElement(pierwsze);
                Assert.Equal(Visibility.Visible, wysokosc.Visibility);
                Assert.Same(pierwsze, wysokosc.ActiveElement);
                Assert.Contains(wysokosc, Element<Canvas>(Szczegoly, "canvas").Children.OfType<ElevationCtrl>());

                // Locking sets LockedAtZero on the first element and disables its spinner.
                Kliknij(Element<ButtonBase>(wysokosc, "btnLock"));
                Assert.True(pierwsze.LockedAtZero);
                Assert.False(Element<NumericUpDown>(wysokosc, "Spinbox").IsEnabled);

                // Selecting the second element makes it the control's active element and enables
                // the spinner again. OK then applies 120 to that element only, and the locked
                // first element stays at 0.
                KliknijElement(drugie);
                Assert.Same(drugie, wysokosc.ActiveElement);
                var spinbox = Element<NumericUpDown>(wysokosc, "Spinbox");
                Assert.True(spinbox.IsEnabled);
                spinbox.Value = 120;
                Kliknij(Element<ButtonBase>(wysokosc, "btnOk"));
                Assert.Equal(120, drugie.ElevationDelta);
                Assert.Equal(0, pierwsze.ElevationDelta);
            });
        }

        [Fact]
        public async Task FillingBesideASlidingGateRaisesItsClosedEndPostsSectionWithoutGivingItTheGatesRemarks()
        {
            ProjektZOdcinkami(20);
            PokazZakladke("tabSzczegoly");
            // A sliding gate is placed at 8000 on a run of 20.
            var brama = WstawPrzezOkno(new BramaPrzesuwna(true), WRzednej(8000));
            Wykonaj(() =>
            {
                // The remarks are applied to the gate before the fill, so the fill runs with the
                // gate already carrying them.
                Element<TextBox>(Szczegoly, "txbUwagii").Text = "brama od ulicy";
                Kliknij(Element<Button>(Szczegoly, "btnSzczegolyWprowadzZmiany"));
                Kliknij(Element<ButtonBase>(Szczegoly, "btnWypelnijPozostale"));

                // The gate opens left and runs into the post after it.
                var slup = Assert.IsType<SlupStalowy>(AktywnyOdcinek.GetElementNastepnyRzedna(brama));
                // The post next to the gate by ordinate must get a section other than _80x80x2.
                Assert.NotEqual(TelmeRo.WlasciwosciClasses.WartosciWlasciwosciEnum._80x80x2, slup.GetWartoscWybrana(TelmeRo.WlasciwosciClasses.NazwaWlasciwosciEnum.Przekroj));
                Assert.Equal("brama od ulicy", brama.Uwagi);
                // The post's remarks are passed as the assertion message, so a failure shows what
                // text the post received.
                Assert.True(string.IsNullOrEmpty(slup.Uwagi), slup.Uwagi);
            });
        }
    }
}
