/*
 * Runs the details control's context-menu commands, undo and redo, drag-to-pan and Ctrl+wheel zoom
 * of the drawing canvas, and the tracking of unapplied edits. The context-menu edits call
 * ProjektService.undoOperation.SaveObrys(false) before they change the outline, so each one leaves
 * a snapshot that btnPrevious_Click and btnNext_Click can load back through LoadFromCopy. Panning
 * uses WPF drag-and-drop: Canvas_MouseMove starts a drag that carries a SzczegolyCtrl_DragObject
 * holding the last pointer position, and Canvas_DragOver and Canvas_Drop scroll by the distance
 * moved since that point. Unapplied edits are marked by a red foreground on
 * btnSzczegolyWprowadzZmiany, which txbUwagii_TextChanged sets and
 * SprawdzCzyPominacNiezatwierdzoneZmiany reads and resets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TelmeRo;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using VelvoVo;
using VelvoVo.Classes;
using TelmeRo.Controls;
using MessageBox = System.Windows.MessageBox;
using Colors = System.Windows.Media.Colors;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Interaction logic for SzczegolyCtrl.xaml
    /// </summary>
    public partial class SzczegolyCtrl : UserControl, INotifyPropertyChanged
    {
        #region contextMenu

        private void ctxMenuUsunElementyWstawioneJakoGrupa_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation shows the symbols of every element in the active element's group,
            // joined with ", ", and nothing is deleted unless the user answers yes.
            if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("SzczegolyMsgMenuUsunElementy", string.Join(", ", odcinekAktywny.GetSymboleGrupyElementow(UIDAktywnegoElementu).ToArray())))
            {
                // The snapshot is saved before the deletion so that undo can bring the group back.
                ProjektService.undoOperation.SaveObrys(false);
                // The element to select next is chosen before the group is removed, while
                // UIDAktywnegoElementu still names an element of the segment.
                Element elementToBeActive = GetElementToBeActiveGrupa();
                odcinekAktywny.UsunGrupeElementow(UIDAktywnegoElementu, false);
                // If an element is left to select, the method stops after SetActiveElement; only
                // when none is found does it redraw directly.
                if (elementToBeActive != null)
                {
                    SetActiveElement(elementToBeActive.Symbol, elementToBeActive.UID);
                    return;
                }
                OdswiezRysunek();
            }
        }


        private void btnWersja_Checked(object sender, RoutedEventArgs e)
        {
            if (odcinekAktywny == null) return;

            // A null IsChecked counts as false.
            WersjaPosesja = btnWersjaPosesja.IsChecked.GetValueOrDefault();
        }

        private void CtxMenuWyrownajPolozenieElementuOzdobnego_Click(object sender, RoutedEventArgs e)
        {
            // This command needs an active element, so nothing is saved or redrawn without one.
            if (String.IsNullOrEmpty(UIDAktywnegoElementu))
            {
                return;
            }

            if (odcinekAktywny != null)
            {
                ProjektService.undoOperation.SaveObrys(false);
                // False limits the alignment to the active element; the handler below differs only
                // in passing true, for all such elements on the page.
                odcinekAktywny.WyrownajPoprzeczki(UIDAktywnegoElementu, false);
                OdswiezRysunek();
            }
        }

        private void CtxMenuMenuWyrownajPolozenieWszystkichElementowOzdobnychNaStronie_Click(object sender, RoutedEventArgs e)
        {
            if (odcinekAktywny != null)
            {
                ProjektService.undoOperation.SaveObrys(false);
                // Unlike the handler above, this one does not check for an empty
                // UIDAktywnegoElementu before it runs.
                odcinekAktywny.WyrownajPoprzeczki(UIDAktywnegoElementu, true);
                OdswiezRysunek();
            }
        }

        private void CtxMenuOdniesienieGrunt_Click(object sender, RoutedEventArgs e)
        {
            // The snapshot is saved before the element lookup, so it is stored even when no active
            // element is found.
            ProjektService.undoOperation.SaveObrys(false);
            Element el = odcinekAktywny.GetElementUID(UIDAktywnegoElementu);
            if (el != null)
            {
                // The menu item's Header is expected to be a ToggleButton, which is checked to
                // show the chosen option.
                if (sender is MenuItem)
                    ((ToggleButton)((MenuItem)sender).Header).IsChecked = true;
                // The ground reference is the element's bottom line: PolozenieY + Wysokosc +
                // przeswit + pomurowka above ground, e.g. 100 + 150 + 5 + 20 = 275, and it is
                // applied to every segment connected to the active one.
                ProjektService.projekt.obrys.ustawPoziomOdniesieniaOdcinkowPolaczonych(odcinekAktywny, el.PolozenieY + el.Wysokosc + el.GetPrzeswit() + el.GetPomurowkaNadZiemia());
                ProjektService.projekt.obrys.PoziomOdniesieniaWGornejLinii = false;
                Refresh(false);
            }
        }

        private void CtxMenuOdniesienieGora_Click(object sender, RoutedEventArgs e)
        {
            ProjektService.undoOperation.SaveObrys(false);
            Element el = odcinekAktywny.GetElementUID(UIDAktywnegoElementu);
            if (el != null)
            {
                if (sender is MenuItem)
                    ((ToggleButton)((MenuItem)sender).Header).IsChecked = true;
                // The top reference uses the element's PolozenieY alone, and the flag below
                // records which of the two modes is in force.
                ProjektService.projekt.obrys.ustawPoziomOdniesieniaOdcinkowPolaczonych(odcinekAktywny, el.PolozenieY);
                ProjektService.projekt.obrys.PoziomOdniesieniaWGornejLinii = true;

                Refresh(false);
            }
        }

        #endregion

        #region button clicks

        private void DodajListeUiElementowJakoCanvasGlownejCanvas(List<UIElement> listaUiElementow)
        {
            // The elements are wrapped in a new Canvas so that the main canvas gets them as a
            // single child.
            Canvas canvasTmp = new Canvas();
            listaUiElementow.ForEach(r => canvasTmp.Children.Add(r));
            canvas.Children.Add(canvasTmp);
        }

        public void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // previousObrys is null when there is nothing to undo, and then nothing changes.
            var obrys = ProjektService.undoOperation.previousObrys;
            if (obrys != null)
            {
                ProjektService.projekt.obrys.LoadFromCopy(obrys);
                // The active segment is looked up again through the snapshot's aktywnyOdcinek, so
                // the control works on the segment of the restored state.
                odcinekAktywny = ProjektService.projekt.obrys.GetOdcinek(obrys.aktywnyOdcinek);

                // If no element can be made active, the elevation control is set up with null and
                // the selection is cleared, so nothing refers to an element the snapshot may not
                // hold.
                Element el = GetElementToBeActive(true);
                if (el != null)
                {
                    setupElevationControl(el.UID);
                }
                else
                {
                    setupElevationControl(null);
                    ClearActive();
                }

                Refresh(false);
                WyszarzPanelowePosesyjne();
            }
        }

        public void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors btnPrevious_Click, loading nextObrys instead; it is null when there is
            // nothing to redo.
            var obrys = ProjektService.undoOperation.nextObrys;
            if (obrys != null)
            {
                ProjektService.projekt.obrys.LoadFromCopy(obrys);
                odcinekAktywny = ProjektService.projekt.obrys.GetOdcinek(obrys.aktywnyOdcinek);

                Element el = GetElementToBeActive(true);
                if (el != null)
                {
                    setupElevationControl(el.UID);
                }
                else
                {
                    setupElevationControl(null);
                    ClearActive();
                }

                Refresh(false);
                WyszarzPanelowePosesyjne();
            }
        }

        private void Canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // With nothing to scroll, there is nothing to pan, so no drag starts.
            if (ScrollCanvas.ScrollableWidth == 0.0 && ScrollCanvas.ScrollableHeight == 0.0)
            {
                return;
            }
            // Drags that begin on an ElevationCtrl are left to that control and do not pan the
            // canvas.
            if (e.Source.GetType() != typeof(ElevationCtrl))
            {
                Canvas canvasTmp = sender as Canvas;
                if (canvasTmp == null || e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }
                // The position is taken relative to this control, not the canvas, because the
                // canvas itself moves as it scrolls.
                Point position = e.GetPosition(this);
                SzczegolyCtrl_DragObject obj = new SzczegolyCtrl_DragObject()
                {
                    startPoint = position
                };
                canvasTmp.AllowDrop = true;
                // DoDragDrop blocks until the drag ends; meanwhile the DragOver handler does the
                // scrolling.
                DragDrop.DoDragDrop(canvasTmp, obj, DragDropEffects.Move);
            }
        }

        private void Canvas_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            Canvas canvasTmp = sender as Canvas;
            if (e.Effects == DragDropEffects.Move)
            {
                SzczegolyCtrl_DragObject data = (SzczegolyCtrl_DragObject)e.Data.GetData(typeof(SzczegolyCtrl_DragObject));
                if (data == null)
                {
                    canvasTmp.AllowDrop = false;
                    return;
                }
                Point startPoint = data.startPoint;
                Point position = e.GetPosition(this);
                // The offset changes by start minus current: moving the pointer 30 px to the right
                // gives x = -30, so the view scrolls 30 px left and the drawing follows the
                // pointer.
                double x = startPoint.X - position.X;
                double y = startPoint.Y - position.Y;
                ScrollCanvas.ScrollToHorizontalOffset(ScrollCanvas.HorizontalOffset + x);
                ScrollCanvas.ScrollToVerticalOffset(ScrollCanvas.VerticalOffset + y);
                // UpdateLayout applies the new offsets at once, before the next DragOver event
                // arrives.
                ScrollCanvas.UpdateLayout();
                SzczegolyCtrl_DragObject szczegolyCtrlDragObject = new SzczegolyCtrl_DragObject()
                {
                    startPoint = position
                };
                // The stored point is replaced with the current one, so each event scrolls only by
                // the movement since the previous event and not by the whole drag.
                e.Data.SetData(szczegolyCtrlDragObject);
            }
        }

        private void Canvas_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // Applies the last stretch of movement between the final DragOver and the drop.
            SzczegolyCtrl_DragObject data = (SzczegolyCtrl_DragObject)e.Data.GetData(typeof(SzczegolyCtrl_DragObject));
            if (data == null)
            {
                canvas.AllowDrop = false;
                return;
            }
            Point startPoint = data.startPoint;
            Point position = e.GetPosition(this);
            double x = startPoint.X - position.X;
            double y = startPoint.Y - position.Y;
            ScrollCanvas.ScrollToHorizontalOffset(ScrollCanvas.HorizontalOffset + x);
            ScrollCanvas.ScrollToVerticalOffset(ScrollCanvas.VerticalOffset + y);
            ScrollCanvas.UpdateLayout();
        }

        private void Canvas_GiveFeedback(object sender, System.Windows.GiveFeedbackEventArgs e)
        {
            if (e.Effects == DragDropEffects.Move)
            {
                // During a move the hand cursor replaces the system drag cursor; other effects
                // keep the default cursors.
                e.UseDefaultCursors = false;
                Mouse.SetCursor(Cursors.Hand);
            }
            else
            {
                e.UseDefaultCursors = true;
            }
            e.Handled = true;
        }

        private void ScrollCanvas_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zoom works only while the left Ctrl key is held; otherwise the wheel is left to the
            // ScrollViewer.
            if (!Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                return;
            }
            // Zoom changes the canvas height by the wheel delta and keeps the current
            // width-to-height ratio for the fit test.
            double nowaWysokosc = this.canvas.ActualHeight + e.Delta;
            double proporcjaRysunku = canvas.ActualWidth / canvas.ActualHeight;
            // If the new size would fit inside the viewport both ways, the height snaps to the
            // largest size that fits with a 1.1 margin: in a 1000x600 viewport with ratio 2, a
            // height of 280 becomes min(454.5, 545.5) = 454.5.
            if (nowaWysokosc * proporcjaRysunku < ScrollCanvas.ActualWidth && nowaWysokosc < ScrollCanvas.ActualHeight)
            {
                nowaWysokosc = Math.Min(ScrollCanvas.ActualWidth / proporcjaRysunku / 1.1, ScrollCanvas.ActualHeight / 1.1);
            }
            else if (nowaWysokosc > 2500)
            {
                nowaWysokosc = 2500;
            }
            // The 150 floor is applied after both branches, so it also overrides the fitted
            // height.
            if (nowaWysokosc < 150)
            {
                nowaWysokosc = 150;
            }
            canvas.Height = nowaWysokosc;
            // The first layout pass updates ActualHeight before Refresh redraws, and the second
            // updates the extent that the thumbnail check below reads.
            canvas.UpdateLayout();
            Refresh(false);
            canvas.UpdateLayout();
            // The thumbnail is shown only while the content is larger than the viewport in at
            // least one direction.
            if (ScrollCanvas.ExtentWidth <= ScrollCanvas.ActualWidth && ScrollCanvas.ExtentHeight <= ScrollCanvas.ActualHeight)
            {
                scrollThumbnail.Visibility = Visibility.Collapsed;
                return;
            }
            scrollThumbnail.Visibility = Visibility.Visible;
        }

        private void ScrollCanvas_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Keeps the thumbnail's viewport marker in step with every scroll, whether it comes
            // from panning, zooming or the scrollbars.
            scrollThumbnail.Cust_HorizontalOffset = ScrollCanvas.HorizontalOffset;
            scrollThumbnail.Cust_VerticalOffset = ScrollCanvas.VerticalOffset;
            scrollThumbnail.Refresh(ScrollCanvas);
        }

        #endregion

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            SzczegolyWlasciwosci.PrzelaczZmianaBlokowa(cbxBlokowo.IsChecked.Value);
        }

        internal void OfertaJakoBruttoChanged(bool jakoBrutto)
        {
            CzyCenyJakoBrutto = jakoBrutto;
        }

        private void ScrollThumbnail_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void SprawdzCzyElementZablokowany()
        {
            Odcinek aktywnyOdcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();

            // Only an element flagged LockedAtZero resets the reference level, using the same
            // ground-line formula as CtxMenuOdniesienieGrunt_Click; PoziomOdniesieniaWGornejLinii
            // is left as it is.
            Element e = ProjektService.projekt.obrys.getElementLockedAtZero(aktywnyOdcinek);
            if (e != null && e.LockedAtZero)
            {
                ProjektService.projekt.obrys.ustawPoziomOdniesieniaOdcinkowPolaczonych(aktywnyOdcinek, e.PolozenieY + e.Wysokosc + e.GetPrzeswit() + e.GetPomurowkaNadZiemia());
            }
        }

        /// <summary>
        /// obrabia właściwości i ustawia ich odpowiednie wartości
        /// </summary>
        private void UstawIlosciFotokomorek(Element el)
        {
            // Only a BramaDwuskrzydlowa whose RamaBramy value is 394 has its photocell count set
            // to 1; other elements are left unchanged.
            if (el is BramaDwuskrzydlowa && (int)el.GetWartoscWybrana(NazwaWlasciwosciEnum.RamaBramy) == 394)
            {
                el.GetWlasciwosc(NazwaWlasciwosciEnum.FotokomorkiIlosc).WartoscWybranaDouble = 1;
            }
        }

        private void OknoWstawianiaSystemUniwersalny(Element el)
        {
            Wlasciwosc mkSystem = el.GetWlasciwosc(NazwaWlasciwosciEnum.Symbol);
            Wlasciwosc wys = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
            // The element's symbol and height properties are handed to WlasciwosciCtrl, which
            // adjusts the height for the universal system.
            WlasciwosciCtrl.ZmienWysokoscUniwersalny(mkSystem, wys);
        }

        private void SzczegolyWlasciwosci_KeyDown(object sender, KeyEventArgs e)
        {
            // The focus-restore flag is cleared on every key press, not only on Enter.
            WlasciwosciCtrl.PrzywrocFocusWprowadzZmiany = false;
            if (e.Key == Key.Return)
            {
                // While CzyUserControl is set, the first Enter only moves focus to the apply
                // button and clears the flag, and a second Enter applies the changes.
                if (WlasciwosciCtrl.CzyUserControl)
                {
                    btnSzczegolyWprowadzZmiany.Focus();
                    WlasciwosciCtrl.CzyUserControl = false;
                    return;
                }
                // The click handler is called with null sender and arguments.
                btnSzczegolyWprowadzZmiany_Click(null, null);
            }
        }

        private void SzczegolyUserCtrl_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (WlasciwosciCtrl.CzyUserControl)
            {
                // Any click that is not on the apply button or on an element named "txb" ends the
                // CzyUserControl state.
                if ((e.OriginalSource as FrameworkElement)?.Name != "btnSzczegolyWprowadzZmiany" && (e.OriginalSource as FrameworkElement)?.Name != "txb")
                {
                    WlasciwosciCtrl.CzyUserControl = false;
                }
            }
        }

        public bool SprawdzCzyPominacNiezatwierdzoneZmiany()
        {
            // Pending edits are detected by comparing the button's foreground with the Brushes.Red
            // instance that the edit handlers assign.
            if (btnSzczegolyWprowadzZmiany.Foreground == Brushes.Red)
            {
                if (!ErrorService.WyswietlPytanieTak(LanguageService.GetString("ErrMsgCzyChceszPorzucicZmiany")))
                {
                    return false;
                }
            }
            // Whether there was nothing pending or the user chose to discard, the marker is reset
            // to black before returning true.
            btnSzczegolyWprowadzZmiany.Foreground = Brushes.Black;
            return true;
        }

        public void UstawWyrownanie()
        {
            // Each pair of radio items shows one boolean and its negation, so exactly one item in
            // each pair is checked.
            ctxMenuRbWOsi.IsChecked = ProjektService.projekt.WyrownanieLiniiOgrodzenia;
            ctxMenuRbDoUlicy.IsChecked = !ProjektService.projekt.WyrownanieLiniiOgrodzenia;
            ctxMenuRbWGornejLiniiElementu.IsChecked = ProjektService.projekt.obrys.PoziomOdniesieniaWGornejLinii;
            ctxMenuRbWLiniiGruntu.IsChecked = !ProjektService.projekt.obrys.PoziomOdniesieniaWGornejLinii;
        }

        private void ctxMenuLORb_Checked(object sender, RoutedEventArgs e)
        {
            // The alignment is taken from the "w osi" item alone; this change saves no undo
            // snapshot.
            ProjektService.projekt.WyrownanieLiniiOgrodzenia = ctxMenuRbWOsi.IsChecked.Value;
            Refresh(false);
        }

        private void ctxMenuLOWOsi_Loaded(object sender, RoutedEventArgs e)
        {
            // Both items are given the width of the wider one.
            if (ctxMenuRbWOsi.ActualWidth > ctxMenuRbDoUlicy.ActualWidth)
            {
                ctxMenuRbDoUlicy.Width = ctxMenuRbWOsi.ActualWidth;
                return;
            }
            ctxMenuRbWOsi.Width = ctxMenuRbDoUlicy.ActualWidth;
        }

        private void ctxMenuLiniaOgrodzenia_Click(object sender, RoutedEventArgs e)
        {
            ((ToggleButton)((MenuItem)sender).Header).IsChecked = true;
        }

        private void UstawNazwePrzyciskuWprowadzZmiany(bool czyNajpierwSprawdzCene)
        {
            if (czyNajpierwSprawdzCene)
            {
                // The label comes from application resources: the check-price text when the price
                // must be checked first, otherwise the apply-changes text.
                btnSzczegolyWprowadzZmiany.Content = (Application.Current.FindResource("SzczegolyElementuSprawdzCene") as string);
                return;
            }
            btnSzczegolyWprowadzZmiany.Content = (Application.Current.FindResource("SzczegolyElementuWprowadzZmiany") as string);
        }


        private void txbUwagii_TextChanged(object sender, TextChangedEventArgs e)
        {
            Element activeElementFromWlasciwosciPanel = GetActiveElementFromWlasciwosciPanel();
            // A note that differs from the active element's Uwagi marks both the apply button and
            // the text box in red.
            if (activeElementFromWlasciwosciPanel != null && activeElementFromWlasciwosciPanel.Uwagi != ((TextBox)sender).Text)
            {
                btnSzczegolyWprowadzZmiany.Foreground = Brushes.Red;
                // The handler is detached while the text box is recoloured and attached again
                // right after.
                txbUwagii.TextChanged -= txbUwagii_TextChanged;
                txbUwagii.Foreground = Brushes.Red;
                txbUwagii.TextChanged += txbUwagii_TextChanged;
                return;
            }
            // If the note matches again, the button returns to black only when no other property
            // is still changed, so undoing a note edit does not hide other pending edits.
            if (!CzyKtorasWlasciwoscZostalaZmieniona)
            {
                btnSzczegolyWprowadzZmiany.Foreground = Brushes.Black;
            }
            txbUwagii.Foreground = Brushes.Black;
        }
    }
}
