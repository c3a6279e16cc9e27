/*
 * Part of a WPF user control that shows and edits details of the element selected on the active
 * section (odcinekAktywny). The selection is held in symbolAktywnegoElementu and
 * UIDAktywnegoElementu. SetActiveElement stores them and CheckActive drops any that no longer
 * match an element. The elevation control is then set up, the drawing is redrawn through
 * OdswiezRysunek, and FillPanelSzczegoly loads the element's properties into the WlasciwosciCtrl
 * panels. While FillPanelSzczegoly loads those panels, it detaches their change handler and
 * reattaches it afterwards. ObslugaWrocDoLinii_WszystkieSlupy turns a list of position markers
 * into property values on SlupStalowy elements, and those values decide whether FillPanelSzczegoly
 * shows the two extra DodatkowePrzeslo and DodatkoweSlup panels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TelmeRo.ProjectClasses.Podstawowe;
using System.Windows.Media;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Controls;
using TelmeRo.Drawing;
using System;
using System.ComponentModel;
using VelvoVo.Classes;
using TelmeRo.Walidacje;
using TelmeRo.ProjectClasses;
using System.Windows.Input;
using WinForms = System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace VelvoVo.Controls
{
    public partial class SzczegolyCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Walks the markers in order and collects (element, value) pairs from position ranges of
        /// odcinekAktywny, using zwrocSlupyDoPozycji(from, to, value). It then adds a tail range up
        /// to the position of the last element of lstEl, and applies the pairs to SlupStalowy
        /// elements. It needs odcinekAktywny to be set. With no markers, lstEl must be non-empty,
        /// because its last element is read.
        /// </summary>
        public void ObslugaWrocDoLinii_WszystkieSlupy(List<Element> lstEl,List<KeyValuePair<int, string>> znaczniki)
        {
            // If two ranges return the same element, it appears twice here, and the pair added
            // later is applied later in the final loop.
            List<KeyValuePair<Element, WartosciWlasciwosciEnum>> lstSlupyDoPozycji = new List<KeyValuePair<Element, WartosciWlasciwosciEnum>>();

            // Each marker pairs a position key with a value string. The values are compared with
            // enum ToString output, so they must match the enum member names exactly.
            for (int i = 0; i < znaczniki.Count; i++)
            {
                KeyValuePair<int, string> znacznik = znaczniki[i];
                if (znacznik.Value == WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1.ToString())
                {

                    if (i > 0)
                    {
                        // Example: markers (3, DoLiniiSlupyBezp1_BezpStd3m) then (7,
                        // PrzeslonoBezprzerwyBez1) give range 3..6 with TakiJakSasiad and 7..7
                        // with Ogniowy1Dodatkowe.
                        if (znaczniki[i - 1].Value == WartosciWlasciwosciEnum.DoLiniiSlupyBezp1_BezpStd3m.ToString())
                        {
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znaczniki[i - 1].Key, znacznik.Key - 1, WartosciWlasciwosciEnum.TakiJakSasiad));
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znacznik.Key, znacznik.Key, WartosciWlasciwosciEnum.Ogniowy1Dodatkowe));
                        }
                        else if (znaczniki[i - 1].Value != WartosciWlasciwosciEnum.PrzeciwskreOtwierane1.ToString() &&
                            znaczniki.Count == i + 1)
                        {
                            // This runs only for the final marker when the previous one is neither
                            // DoLiniiSlupyBezp1_BezpStd3m nor PrzeciwskreOtwierane1. Everything
                            // from position 0 up to the one before this marker gets
                            // PrzeslonoBezprzerwyBez1.
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, znacznik.Key - 1, WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1));
                        }
                    }
                    else
                    {
                        // For the first marker in the list, every position before it gets
                        // PrzeslonoBezprzerwyBez1.
                        lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, znacznik.Key - 1, WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1));

                    }



                }

                else if (znacznik.Value == WartosciWlasciwosciEnum.PrzeciwskreOtwierane1.ToString())
                {
                    if (i > 0)
                    {
                        if (znaczniki[i - 1].Value == WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1.ToString())
                        {
                            // Example: (2, PrzeslonoBezprzerwyBez1) then (6,
                            // PrzeciwskreOtwierane1) give 2..2 with Ogniowy1Dodatkowe and 3..5
                            // with TakiJakSasiad.
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znaczniki[i - 1].Key, znaczniki[i - 1].Key, WartosciWlasciwosciEnum.Ogniowy1Dodatkowe));
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znaczniki[i - 1].Key + 1, znacznik.Key - 1, WartosciWlasciwosciEnum.TakiJakSasiad));
                        }
                        else if (znaczniki[i - 1].Value == WartosciWlasciwosciEnum.DoLiniiSlupyBezp1_BezpStd3m.ToString())
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, znacznik.Key - 1, WartosciWlasciwosciEnum.TakiJakSasiad));
                    }
                    else
                    {
                        // For a first marker of this kind, positions 0 up to the one before it get
                        // TakiJakSasiad.
                        lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, znacznik.Key - 1, WartosciWlasciwosciEnum.TakiJakSasiad));

                    }
                }

                else if (znacznik.Value == WartosciWlasciwosciEnum.DoLiniiSlupyBezp1_BezpStd3m.ToString())
                {
                    // A DoLiniiSlupyBezp1_BezpStd3m marker adds a range here only when it is the
                    // last marker or the first one. Its middle occurrences contribute only through
                    // the following marker's checks.
                    if (i > 0)
                    {
                        // This upper bound is the marker key plus one, so for a last marker at key
                        // 5 the range is 0..6.
                        if (znaczniki.Count == i + 1)
                            lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, znacznik.Key + 1, WartosciWlasciwosciEnum.TakiJakSasiad));
                    }
                    else if (znacznik.Key > 0)
                        lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, znacznik.Key - 1, WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1));
                }

            }


            // The tail pass covers the span after the last marker, ending at the position that
            // odcinekAktywny reports for the last element of lstEl. It runs only while the last
            // marker's key is below lstEl.Count.
            if (znaczniki.Count > 0)
            {
                if (znaczniki[znaczniki.Count - 1].Key < lstEl.Count)
                {
                    if (znaczniki[znaczniki.Count - 1].Value == WartosciWlasciwosciEnum.PrzeciwskreOtwierane1.ToString())
                    {
                        lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znaczniki[znaczniki.Count - 1].Key, odcinekAktywny.GetElementPosition(lstEl[lstEl.Count - 1]), WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1));
                    }
                    else if (znaczniki[znaczniki.Count - 1].Value == WartosciWlasciwosciEnum.DoLiniiSlupyBezp1_BezpStd3m.ToString())
                    {
                        lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znaczniki[znaczniki.Count - 1].Key, odcinekAktywny.GetElementPosition(lstEl[lstEl.Count - 1]), WartosciWlasciwosciEnum.TakiJakSasiad));
                    }
                    else if (znaczniki[znaczniki.Count - 1].Value == WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1.ToString())
                    {
                        // The range starts one past the marker, so the marker's own position is
                        // left out. Earlier steps may have given that position Ogniowy1Dodatkowe.
                        lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(znaczniki[znaczniki.Count - 1].Key + 1, odcinekAktywny.GetElementPosition(lstEl[lstEl.Count - 1]), WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1));
                    }
                }
            }
            else if (znaczniki.Count == 0)
            {

                    // With no markers, the whole span from position 0 to the last element of lstEl
                    // gets PrzeslonoBezprzerwyBez1.
                    lstSlupyDoPozycji.AddRange(odcinekAktywny.zwrocSlupyDoPozycji(0, odcinekAktywny.GetElementPosition(lstEl[lstEl.Count - 1]), WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1));

            }

            // Only SlupStalowy elements that have a RodzajSlupaOgrodzeniaStalowego property are
            // changed. Other elements in the list are skipped.
            foreach (KeyValuePair<Element, WartosciWlasciwosciEnum> kvp in lstSlupyDoPozycji)
            {
                if (kvp.Key is SlupStalowy)
                {
                    Wlasciwosc wlRodzajSlupa = kvp.Key.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupaOgrodzeniaStalowego);
                    Wlasciwosc wlWyjatekPoloZastalowe = kvp.Key.GetWlasciwosc(NazwaWlasciwosciEnum.Wyj_PrzeslonoZastalowe);
                    if (wlRodzajSlupa != null )
                    {
                        // A PrzeslonoBezprzerwyBez1 pair sets the post kind to TakiJakSasiad. It
                        // marks the Wyj_PrzeslonoZastalowe condition but leaves that property's
                        // selected value unchanged.
                        if (kvp.Value == WartosciWlasciwosciEnum.PrzeslonoBezprzerwyBez1)
                        {
                            wlRodzajSlupa.WartoscWybrana = WartosciWlasciwosciEnum.TakiJakSasiad;
                            kvp.Key.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.Wyj_PrzeslonoZastalowe, true);
                        }
                        else
                        {
                            // Any other pair sets the post kind to Ogniowy1Dodatkowe and copies
                            // the pair's value into Wyj_PrzeslonoZastalowe. FillPanelSzczegoly
                            // later shows the extra panels only when that value is
                            // Ogniowy1Dodatkowe.
                            wlRodzajSlupa.WartoscWybrana = WartosciWlasciwosciEnum.Ogniowy1Dodatkowe;
                            kvp.Key.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.Wyj_PrzeslonoZastalowe, true);
                            wlWyjatekPoloZastalowe.WartoscWybrana = kvp.Value;
                        }
                        


                    }

                }
            }

        }

        /// <summary>
        /// For each BramaDwuskrzydlowa on the active section, it refills the variable parts of the
        /// front view. It then recomputes prices for every element whose UID is returned by
        /// OznaczWyjatekDodatkowaPoprzeczkaWFurtce.
        /// </summary>
        public void WyjatekPoprzeczkaDodatkowaWFurtce()
        {
            // Refilling the front view needs both the view and a section, and the gate lookup runs
            // only when both are present.
            if (widokZPrzodu != null && odcinekAktywny != null)
            {

                var bramy = odcinekAktywny.GetElementsOfType<BramaDwuskrzydlowa>();
                foreach (BramaDwuskrzydlowa brama in bramy)
                {
                    this.widokZPrzodu.FillZmienneElementy(brama);
                }
            }

            // Marking and repricing run only when a section is active.
            if (odcinekAktywny != null)
            foreach (string uid in odcinekAktywny.OznaczWyjatekDodatkowaPoprzeczkaWFurtce())
            {
                // Each returned UID is resolved again on the same section before its prices are
                // recalculated.
                FillCenyElementu(odcinekAktywny.GetElementUID(uid));
            }
        }
        /// <summary>
        /// This method redraws under a wait cursor, then copies the canvas and scroll metrics into
        /// the thumbnail.
        /// </summary>
        public void OdswiezRysunek()
        {
            using (new Classes.WaitCursor())
            {
                // This call runs before odcinekAktywny is re-read, and again after the redraw, so
                // the section text is refreshed even when no section is active.
                OdswiezTxbOdcinka();
                //Przerysuj wszystko na rysunku


                odcinekAktywny = TelmeRo.ProjectClasses.ProjektService.projekt.obrys.GetAktywnyOdcinek();
                // Returning inside the using block restores the cursor and skips the thumbnail
                // update below, so the thumbnail keeps its previous picture.
                if (odcinekAktywny == null)
                    return;
                // The canvas is resized before WyrysujCalosc so that the drawing fits the new
                // extent.
                SetCanvasSize();
                WyrysujCalosc();
                OdswiezTxbOdcinka();
            }

            //wymuszenie przerysowania podgladu
            canvas.UpdateLayout();
            // The thumbnail is loaded after UpdateLayout so that it captures the freshly drawn
            // canvas.
            scrollThumbnail.LoadThumbnail(canvas);
            // The viewer's viewport, extent and offsets are copied in before Refresh, so the
            // thumbnail's visible-area frame matches the scroll position.
            scrollThumbnail.Cust_ActualWidth = ScrollCanvas.ActualWidth;
            scrollThumbnail.Cust_ActualHeight = ScrollCanvas.ActualHeight;
            scrollThumbnail.Cust_ExtentWidth = ScrollCanvas.ExtentWidth;
            scrollThumbnail.Cust_ExtentHeight = ScrollCanvas.ExtentHeight;
            scrollThumbnail.Cust_HorizontalOffset = ScrollCanvas.HorizontalOffset;
            scrollThumbnail.Cust_VerticalOffset = ScrollCanvas.VerticalOffset;
            scrollThumbnail.Refresh(ScrollCanvas);
        }

        #region SetActive / ClearActive

        /// <summary>
        /// Resets the selection fields, the detail text boxes and the property panels. Passing an
        /// empty UID to setupElevationControl hides the elevation control, and the details panel is
        /// disabled.
        /// </summary>
        internal void ClearActive()
        {
            symbolAktywnegoElementu = string.Empty;
            UIDAktywnegoElementu = string.Empty;
            ostatniaKliknietaEtykieta = string.Empty;
            txbTytulSzczegoly.Text = LanguageService.GetString("SzczegolyElementu", string.Empty);
            checkPojedynczyElement.IsEnabled = false;

            txbCenaJednostkowa.Text = string.Empty;
            txbSztuk.Text = string.Empty;
            txbRazem.Text = string.Empty;
            txbUwagii.Text = string.Empty;
            SzczegolyWlasciwosci.ClearControls();
            SzczegolyWlasciwosciWrocDoLiniiSlup.ClearControlsWithProperties();
            SzczegolyWlasciwosciWrocDoLiniiPrzeslo.ClearControlsWithProperties();
            setupElevationControl(string.Empty);
            btnSzczegolyWprowadzZmiany.Foreground = System.Windows.Media.Brushes.Black;
            PanelSzczegolyWlasciwosci.IsEnabled = false;
            cbxBlokowo.IsChecked = false;
            // The section is read from ProjektService here rather than from odcinekAktywny, so
            // this works even when the field has not been refreshed.
            Odcinek odcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            if (odcinek != null && odcinek.WersjaPosesja)
            {
                var ictrl = new InformacjeCtrl(true);
                // Sets the section defaults first; the steel defaults hold no entrance property,
                // and a section without one keeps the button enabled.
                ictrl.SetDefaultOdcinekWartosciDomyslne();
                Wlasciwosc w = odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WejscieCenter);
                if (w != null && w.WartoscWybrana == WartosciWlasciwosciEnum.TakNaSzerokoscFurtki)
                {
                    // The default WejscieCenter value is TakNaSzerokoscFurtki, so inserting the
                    // center box is turned off.
                    btnWstawCenterBox.IsEnabled = false;
                }
                else
                {
                    btnWstawCenterBox.IsEnabled = true;
                }
            }
        }


        #endregion
        #region FillPanelWlasciwosci
        /// <summary>
        /// Builds two GroupBox instances, "Przęsło" and "Słup", each holding a UniformGrid.
        /// </summary>
        private void DodajDoPaneluWlasciwosciSlupLiniaOgrodzenia()
        {

            GroupBox gb1 = new GroupBox();
            gb1.Header = "Przęsło";
            gb1.Margin = new Thickness(5);
            gb1.HorizontalAlignment = HorizontalAlignment.Stretch;
            // With no Columns set and a single child, the UniformGrid gives the TextBlock one
            // cell.
            System.Windows.Controls.Primitives.UniformGrid grid1 = new System.Windows.Controls.Primitives.UniformGrid();
            grid1.Children.Add(new TextBlock()
            {
                Text = "Zawartość 1",
                Margin = new Thickness(5),
            });
            gb1.Content = grid1;


            GroupBox gb2 = new GroupBox();
            gb2.Header = "Słup";
            gb2.Margin = new Thickness(5);
            gb2.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Two columns place the label and the text box side by side in one row.
            System.Windows.Controls.Primitives.UniformGrid grid2 = new System.Windows.Controls.Primitives.UniformGrid() { Columns = 2 };
            grid2.Children.Add(new TextBlock()
            {
                Text = "Etykieta",
                Margin = new Thickness(5),
                VerticalAlignment = VerticalAlignment.Center,
            });
            grid2.Children.Add(new TextBox()
            {
                Text = "Wartość",
                Margin = new Thickness(5),
            });
            gb2.Content = grid2;

        }
        #endregion
        /// <summary>
        /// Hides the elevation control when the UID is empty, there is no section, or no element
        /// has that UID. Otherwise it sets the channel name and colour in SzczegolyWlasciwosci,
        /// shows the control, and hands it the element.
        /// </summary>
        private void setupElevationControl(string uidAktywnego)
        {
            if (string.IsNullOrEmpty(uidAktywnego) || odcinekAktywny == null)
            {
                elevationUpDownCtrl.Visibility = Visibility.Hidden;
                return;
            }
            var element = odcinekAktywny.GetElementUID(uidAktywnego);
            if (element == null)
            {
                elevationUpDownCtrl.Visibility = Visibility.Hidden;
                return;
            }

            if (element != null)
            {
                SzczegolyWlasciwosci.UstawNazweKolorCeownikow(element);
            }

            elevationUpDownCtrl.Visibility = Visibility.Visible;
            elevationUpDownCtrl.ActiveElement = element;
        }

        /// <summary>
        /// The order of steps matters here. CheckActive clears stale identifiers before the
        /// elevation control uses them. OdswiezRysunek then re-reads odcinekAktywny, and only after
        /// that are the panels filled.
        /// </summary>
        private void SetActiveElement(string symbol, string uidAktywnego)
        {
            symbolAktywnegoElementu = symbol;
            UIDAktywnegoElementu = uidAktywnego;
            CheckActive();
            setupElevationControl(uidAktywnego);
            // An empty symbol means selection by UID alone, so the elevation control follows that
            // element.
            if (symbol == string.Empty)
            {
                setupElevationControl(uidAktywnego);
            }
            else if (odcinekAktywny.GetIloscElementowOSymbolu(symbol) != 1)
            {
                // When several elements share the symbol, one element's elevation cannot stand for
                // the group, so the control is hidden. For example, a count of 3 hides it, and a
                // count of 1 shows it.
                setupElevationControl(string.Empty);
            }
            else
            {
                setupElevationControl(uidAktywnego);
            }

            OdswiezRysunek();

            SzczegolyWlasciwosci.UIDAktywnegoElementu = UIDAktywnegoElementu;
            // Filling runs only for a non-empty symbol that still exists on the active section.
            // The call from FillPanelSzczegoly with an empty symbol therefore stops here and does
            // not recurse again.
            if (!string.IsNullOrEmpty(symbolAktywnegoElementu))
            {
                if (ProjektService.projekt.obrys.CzyNaAktywnymJestElement(symbolAktywnegoElementu))
                {
                    FillPanelSzczegoly();
                }
            }
        }

        /// <summary>
        /// Clears the symbol when the section indexer finds no element for it, and clears the UID
        /// when GetElementUID finds none. Without a section, both are left as they are.
        /// </summary>
        private void CheckActive()
        {
            //sprawdzenie czy element z symbolem aktywnego istnieje w aktywny odcinku
            if (odcinekAktywny == null)
                return;
            if (!string.IsNullOrEmpty(symbolAktywnegoElementu))
                if (odcinekAktywny[symbolAktywnegoElementu] == null)
                {
                    symbolAktywnegoElementu = string.Empty;
                }

            if (!string.IsNullOrEmpty(UIDAktywnegoElementu))
                if (odcinekAktywny.GetElementUID(UIDAktywnegoElementu) == null)
                {
                    UIDAktywnegoElementu = string.Empty;
                }

        }

        #region PanelSzczegoly
        /// <summary>
        /// Fills the title, quantity, notes and property panels for the selected element. The
        /// active section must be set.
        /// </summary>
        public void FillPanelSzczegoly()
        {
            // Marking the extra-crossbar exception first keeps the flags current before the
            // property lists are copied below.
            odcinekAktywny.OznaczWyjatekDodatkowaPoprzeczkaWFurtce();


            txbTytulSzczegoly.Text = LanguageService.GetString("SzczegolyElementu", symbolAktywnegoElementu);
            int licznik = odcinekAktywny.GetIloscElementowOSymbolu(symbolAktywnegoElementu);
            // The single-element checkbox is offered, and visible, only when more than one element
            // shares the symbol.
            checkPojedynczyElement.IsEnabled = (licznik > 1);
            if (!checkPojedynczyElement.IsEnabled)
            {
                checkPojedynczyElement.Visibility = Visibility.Collapsed;
            }
            else
            {
                checkPojedynczyElement.Visibility = Visibility.Visible;
            }
            if (licznik > 1)
            {
                if (checkPojedynczyElement.IsChecked.GetValueOrDefault())
                {
                    // In single-element mode, the symbol is cleared and the selection is
                    // re-entered by UID. That nested call skips filling because the symbol is
                    // empty. The count computed above is still used, and the lookup below then
                    // finds the element by UID.
                    SetActiveElement(string.Empty, UIDAktywnegoElementu);
                }
            }

            // Example: three elements share the symbol. In single mode the quantity shows 1;
            // otherwise it shows 3.
            if (checkPojedynczyElement.IsChecked.GetValueOrDefault())
                txbSztuk.Text = "1";
            else
                txbSztuk.Text = licznik.ToString();



            // The UID is tried first, and the first element with the symbol is the fallback. If
            // neither matches, the method returns before touching the handlers.
            Element el = odcinekAktywny.GetElementUID(UIDAktywnegoElementu) ?? odcinekAktywny[symbolAktywnegoElementu];

            if (el == null)
                return;

            txbUwagii.Text = el.Uwagi;

            // The handler is detached while the panel is repopulated, so loading values does not
            // fire change handling. It is called once by hand with (false, false) further down and
            // reattached at the end.
            SzczegolyWlasciwosci.WlasciwoscChanged -= SzczegolyWlasciwosci_WlasciwoscChanged;

            var onlyVisible = el.GetListaWlasciwosciCopy();
            if (el is TelmeRo.ProjectClasses.Elementy.SlupStalowy)
            {
                UstawMinDlugoscSlupa(SzczegolyWlasciwosci, el as SlupStalowy);
            }

            // Choice lists are narrowed both for the element and for the element before it on the
            // section.
            WalidacjaSzczegolow.OgraniczListeWyboruWartosciWlasciwosci(el);
            WalidacjaSzczegolow.OgraniczListeWyboruWartosciWlasciwosci(TelmeRo.ProjectClasses.ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementPoprzedni(el));
            SzczegolyWlasciwosci.SetAddtitionalParams(odcinekAktywny.GetAdditionalInfoToWlasciwosciCtrl(el));
            // The panel receives a copy of the property list together with the element's prefix
            // and the element itself.
            SzczegolyWlasciwosci.SetListaWlasciwosci(el.GetListaWlasciwosciCopy(), true, false, false, el.GetPrefix(), el);
            OdznaczUwagii(txbUwagii, el);

            SzczegolyWlasciwosci_WlasciwoscChanged(false, false);

            // Elements for which IsSlupZSasiedniejStrony is true are shown with the panel
            // disabled, so they cannot be edited here.
            if (el.IsSlupZSasiedniejStrony())
                PanelSzczegolyWlasciwosci.IsEnabled = false;
            else
            {
                PanelSzczegolyWlasciwosci.IsEnabled = true;
            }

            // The extra panels are filled from DodatkowePrzeslo and DodatkoweSlup only for a
            // SlupStalowy whose Wyj_PrzeslonoZastalowe is Ogniowy1Dodatkowe. That value is set by
            // ObslugaWrocDoLinii_WszystkieSlupy.
            if (el is SlupStalowy && el.GetWlasciwosc(NazwaWlasciwosciEnum.Wyj_PrzeslonoZastalowe) != null &&
                el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wyj_PrzeslonoZastalowe) == WartosciWlasciwosciEnum.Ogniowy1Dodatkowe)
            {
                SzczegolyWlasciwosciWrocDoLiniiPrzeslo.Visibility = Visibility.Visible;
                SzczegolyWlasciwosciWrocDoLiniiSlup.Visibility = Visibility.Visible;

                SzczegolyWlasciwosciWrocDoLiniiSlup_TextBlock.Visibility = Visibility.Visible;
                SzczegolyWlasciwosciWrocDoLiniiPrzeslo_TextBlock.Visibility = Visibility.Visible;
                SzczegolyWlasciwosciWrocDoLiniiPrzeslo.SetAddtitionalParams(odcinekAktywny.GetAdditionalInfoToWlasciwosciCtrl(el.DodatkowePrzeslo));
                SzczegolyWlasciwosciWrocDoLiniiPrzeslo.SetListaWlasciwosci(el.DodatkowePrzeslo.GetListaWlasciwosciCopy(), true, false, false, el.DodatkowePrzeslo.GetPrefix(), el.DodatkowePrzeslo);
                SzczegolyWlasciwosciWrocDoLiniiSlup.SetAddtitionalParams(odcinekAktywny.GetAdditionalInfoToWlasciwosciCtrl(el.DodatkoweSlup));
                SzczegolyWlasciwosciWrocDoLiniiSlup.SetListaWlasciwosci(el.DodatkoweSlup.GetListaWlasciwosciCopy(), true, false, false, el.DodatkoweSlup.GetPrefix(), el.DodatkoweSlup);
            }
            else
            {
                // Controls and property lists are cleared only when PanelToFillNotClear reports
                // that the panel still holds content.
                if (SzczegolyWlasciwosciWrocDoLiniiSlup.PanelToFillNotClear())
                {
                    SzczegolyWlasciwosciWrocDoLiniiSlup.ClearControls();
                    SzczegolyWlasciwosciWrocDoLiniiSlup.ClearListaWlasciwosci();
                }
                if (SzczegolyWlasciwosciWrocDoLiniiPrzeslo.PanelToFillNotClear())
                {
                    SzczegolyWlasciwosciWrocDoLiniiPrzeslo.ClearControls();
                    SzczegolyWlasciwosciWrocDoLiniiPrzeslo.ClearListaWlasciwosci();
                }

                SzczegolyWlasciwosciWrocDoLiniiPrzeslo_TextBlock.Visibility = Visibility.Collapsed;
                SzczegolyWlasciwosciWrocDoLiniiSlup_TextBlock.Visibility = Visibility.Collapsed;
            }

            // Removing the handler before adding it keeps repeated fills from stacking duplicate
            // subscriptions on the extra panels.
            if (SzczegolyWlasciwosciWrocDoLiniiPrzeslo != null)
            {
                SzczegolyWlasciwosciWrocDoLiniiPrzeslo.WlasciwoscChanged -= SzczegolyWlasciwosci_WlasciwoscChanged;
                SzczegolyWlasciwosciWrocDoLiniiPrzeslo.WlasciwoscChanged += SzczegolyWlasciwosci_WlasciwoscChanged;
            }

            if (SzczegolyWlasciwosciWrocDoLiniiSlup != null)
            {
                SzczegolyWlasciwosciWrocDoLiniiSlup.WlasciwoscChanged -= SzczegolyWlasciwosci_WlasciwoscChanged;
                SzczegolyWlasciwosciWrocDoLiniiSlup.WlasciwoscChanged += SzczegolyWlasciwosci_WlasciwoscChanged;
            }

            SzczegolyWlasciwosci.WlasciwoscChanged += SzczegolyWlasciwosci_WlasciwoscChanged;
        }

        /// <summary>
        /// Turns the notes box from red back to black once its text equals the element's saved
        /// Uwagi. Any other foreground, or unsaved text, is left as it is.
        /// </summary>
        private void OdznaczUwagii(TextBox txbUwagii, Element elActive)
        {
            if (elActive != null)
            {
                if (elActive.Uwagi == txbUwagii.Text && txbUwagii.Foreground == System.Windows.Media.Brushes.Red)
                    txbUwagii.Foreground = System.Windows.Media.Brushes.Black;
            }
        }
        /// <summary>
        /// Sets the minimum post lengths, for the foot-mounted and the dug-in cases, from the
        /// non-post neighbours before and after the post by rzedna. One of the two neighbours may
        /// be null.
        /// </summary>
        private void UstawMinDlugoscSlupa(WlasciwosciCtrl SzczegolyWlasciwosci, SlupStalowy slup)
        {
            ElementNieSlup ns1 = TelmeRo.ProjectClasses.ProjektService.projekt.obrys.GetElementPoprzedniRzedna(slup) as ElementNieSlup;
            ElementNieSlup ns2 = TelmeRo.ProjectClasses.ProjektService.projekt.obrys.GetElementNastepnyRzedna(slup) as ElementNieSlup;
            if (ns1 != null || ns2 != null)
            {
                SzczegolyWlasciwosci.SetMinDlugoscSlupa(SlupStalowy.MinDlugoscSlupaNaStopie(ns1, slup, ns2), SlupStalowy.MinDlugoscSlupaWkopanego(ns1, slup, ns2));
            }
            else
            {
                // With no neighbour at all, a Przeslo filled with project defaults and with the
                // post's WersjaPosesja stands in as the previous neighbour, and the next one is
                // null.
                Przeslo pr = new Przeslo(slup.WersjaPosesja);
                TelmeRo.ProjectClasses.ProjektService.projekt.obrys.FillWithDefaults(pr, false);
                SzczegolyWlasciwosci.SetMinDlugoscSlupa(SlupStalowy.MinDlugoscSlupaNaStopie(pr, slup, null), SlupStalowy.MinDlugoscSlupaWkopanego(pr, slup, null));
            }
        }

        /// <summary>
        /// For an Asymmetric BramaDwuskrzydlowa, it stores the larger of the two leaf widths in
        /// SzerokoscSkrzydlaWiekszego. The RodzajBramy property must exist.
        /// </summary>
        private void ObliczSzerokoscSkrzydlaWiekszego(Element el)
        {
            if (el is BramaDwuskrzydlowa)
            {
                if (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajBramy).WartoscWybrana == WartosciWlasciwosciEnum.Asymetryczna)
                {
                    double szerPrawego = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);
                    // The other leaf is the total width minus the active leaf. Example: Szerokosc
                    // 4000 and SkrzydloCzynneSzerokosc 2500 give szerLewego 1500 and szerPrawego
                    // 2500, so 2500 is stored. Equal widths store szerPrawego.
                    double szerLewego = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) - el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc);
                    el.GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscSkrzydlaWiekszego).WartoscWybranaDouble = (szerLewego > szerPrawego) ? szerLewego : szerPrawego;
                }
            }
        }

        #endregion

    }
}
