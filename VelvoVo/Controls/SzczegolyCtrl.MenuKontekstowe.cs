/*
 * Drives the canvas context menu and the detail panel for the element chosen in the active
 * segment. Every time the menu opens, its items are shown, hidden, enabled and given headers based
 * on UIDAktywnegoElementu, symbolAktywnegoElementu and odcinekAktywny, which this part shares with
 * the rest of SzczegolyCtrl. Each menu action that changes the outline first stores an undo
 * snapshot, then changes odcinekAktywny or the project outline, then redraws. When a property
 * changes in the panel, a copy of the active element is built from the panel's values and priced,
 * and the price boxes and the apply button are updated.
 */
using Microsoft.Win32;
using ObleTix;
using TelmeRo;
using TelmeRo.Extensions.Double;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Walidacje;
using TelmeRo.WlasciwosciClasses;
using VelvoVo.Classes;
using VelvoVo.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Interaction logic for SzczegolyCtrl.xaml
    /// </summary>
    public partial class SzczegolyCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Removal items start collapsed on every opening, so each one shows only when a later
        /// check turns it back on.
        /// </summary>
        private void canvas_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ctxMenuUsunKotwice.Visibility = System.Windows.Visibility.Collapsed;
            ctxMenuUsunElementyWstawioneNaLewoOd.Visibility = System.Windows.Visibility.Collapsed;
            ctxMenuUsunElementyWstawioneNaPrawoOd.Visibility = System.Windows.Visibility.Collapsed;
            ctxMenuUsunElementyWstawioneJakoGrupa.Visibility = System.Windows.Visibility.Collapsed;
            // If the last clicked label does not contain the active UID wrapped in underscores,
            // the selection is synced to that label before the menu is built.
            if (!ostatniaKliknietaEtykieta.Contains($"_{UIDAktywnegoElementu}_"))
                SetSymbolClick(ostatniaKliknietaEtykieta);
            // Symbol looked up by UID, used below whenever symbolAktywnegoElementu is empty.
            string tmpNowySymbolBezObrys = odcinekAktywny.GetSymbolByUID(UIDAktywnegoElementu);

            // właściwości z menu kontekstowego :
            #region ctxMenu właściwości

            ctxMenuDosunElementDoLewej.Visibility = Visibility.Collapsed;
            ctxMenuDosunGrupeDoLewej.Visibility = Visibility.Collapsed;
            ctxMenuDosunElementDoPrawej.Visibility = Visibility.Collapsed;
            ctxMenuDosunGrupeDoPrawej.Visibility = Visibility.Collapsed;
            // With no active UID there is nothing to remove or anchor, so both items are hidden.
            ctxMenuUsunElement.Visibility = string.IsNullOrEmpty(UIDAktywnegoElementu) ? Visibility.Collapsed : Visibility.Visible;
            ctxMenuUstawKotwice.Visibility = string.IsNullOrEmpty(UIDAktywnegoElementu) ? Visibility.Collapsed : Visibility.Visible;
            ctxMenuUsunWszystkieElementy.IsEnabled = odcinekAktywny != null && odcinekAktywny.HasElements();
            // The reference-level item and its separator appear only for ElementNieSlup elements.
            if (odcinekAktywny.GetElementUID(UIDAktywnegoElementu) is ElementNieSlup)
                ctxMenuPoziomOdniesienia.Visibility = Visibility.Visible;
            else
                ctxMenuPoziomOdniesienia.Visibility = Visibility.Collapsed;
            SeparatorPodPoziomOdniesienia.Visibility = ctxMenuPoziomOdniesienia.Visibility;


            // Headers use the stored symbol when there is one, and otherwise the symbol found by
            // UID. The "AAA" marker is stripped from the localized text. If both are empty, the
            // headers keep the text they had before.
            if (!string.IsNullOrEmpty(symbolAktywnegoElementu))
            {
                ctxMenuUsunElement.Header = LanguageService.GetString("SzczegolyCtxMenuUsunElement", symbolAktywnegoElementu).Replace("AAA", string.Empty);
                ctxMenuUsunKotwice.Header = LanguageService.GetString("SzczegolyCtxMenuUsunKotwice", symbolAktywnegoElementu).Replace("AAA", string.Empty);
                ctxMenuUstawKotwice.Header = LanguageService.GetString("SzczegolyCtxMenuUstawKotwice", symbolAktywnegoElementu).Replace("AAA", string.Empty);
            }
            else
            {
                if (!string.IsNullOrEmpty(UIDAktywnegoElementu))
                {
                    ctxMenuUsunElement.Header = LanguageService.GetString("SzczegolyCtxMenuUsunElement", tmpNowySymbolBezObrys).Replace("AAA", string.Empty);
                    ctxMenuUsunKotwice.Header = LanguageService.GetString("SzczegolyCtxMenuUsunKotwice", tmpNowySymbolBezObrys).Replace("AAA", string.Empty);
                    ctxMenuUstawKotwice.Header = LanguageService.GetString("SzczegolyCtxMenuUstawKotwice", tmpNowySymbolBezObrys).Replace("AAA", string.Empty);
                }
            }

            // Runs only when the UID resolves to an element in the project outline entry keyed by
            // the segment symbol.
            if (!string.IsNullOrEmpty(UIDAktywnegoElementu) && ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu) !=  null)
            {
                ctxMenuUsunElementyWstawioneNaLewoOd.Visibility = odcinekAktywny.CzySaElementNaLewoOd(UIDAktywnegoElementu) ? Visibility.Visible : Visibility.Collapsed;
                ctxMenuUsunElementyWstawioneNaLewoOd.Header = LanguageService.GetString("SzczegolyCtxMenuUsunElementyWstawioneNaLewoOd", odcinekAktywny.GetSymbolByUID(UIDAktywnegoElementu));
                ctxMenuUsunElementyWstawioneNaPrawoOd.Visibility = odcinekAktywny.CzySaElementNaPrawoOd(UIDAktywnegoElementu) ? Visibility.Visible : Visibility.Collapsed;
                ctxMenuUsunElementyWstawioneNaPrawoOd.Header = LanguageService.GetString("SzczegolyCtxMenuUsunElementyWstawioneNaPrawoOd", odcinekAktywny.GetSymbolByUID(UIDAktywnegoElementu));
                ctxMenuUsunElementyWstawioneJakoGrupa.Visibility = odcinekAktywny.CzyElementJestWstawionyJakoGrupa(UIDAktywnegoElementu) ? Visibility.Visible : Visibility.Collapsed;
                // Exactly one of set anchor and remove anchor is enabled: remove when the element
                // is already an anchor, set otherwise.
                ctxMenuUsunKotwice.IsEnabled = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu).IsKotwica();
                ctxMenuUstawKotwice.IsEnabled = !ctxMenuUsunKotwice.IsEnabled;
                // Filling space is offered only while the segment has remaining length greater
                // than zero.
                ctxMenuWypelnijPrzestrzen.IsEnabled = odcinekAktywny.DlugoscPozostala() > 0;

                // An empty result means there is no room on the left, so the item stays hidden.
                // Visibility is decided before "START" is replaced with the localized text.
                string tmp = odcinekAktywny.CzyJestPrzestrzenNaLewoOdElementu(UIDAktywnegoElementu);
                ctxMenuDosunElementDoLewej.Visibility = string.IsNullOrEmpty(tmp) ? Visibility.Collapsed : Visibility.Visible;
                tmp = tmp.Replace("START", LanguageService.GetString("SzczegolyMsgMenuDosunDoPoczatku"));
                if (!string.IsNullOrEmpty(tmp))
                    ctxMenuDosunElementDoLewej.Header = LanguageService.GetString("SzczegolyMsgMenuDosunElement", symbolAktywnegoElementu, tmp);
                // The group text holds two parts separated by '|', and they become the two header
                // arguments. For example, "X|START" gives X and the localized start text.
                string tmpGrupa = odcinekAktywny.GetGrupaDoPrzesunieciaWLewo(UIDAktywnegoElementu);
                ctxMenuDosunGrupeDoLewej.Visibility = string.IsNullOrEmpty(tmpGrupa) ? Visibility.Collapsed : Visibility.Visible;
                tmpGrupa = tmpGrupa.Replace("START", LanguageService.GetString("SzczegolyMsgMenuDosunDoPoczatku"));
                if (!string.IsNullOrEmpty(tmpGrupa))
                    ctxMenuDosunGrupeDoLewej.Header = LanguageService.GetString("SzczegolyMsgMenuDosunGrupeElementow", tmpGrupa.Split('|')[0], tmpGrupa.Split('|')[1]);

                // Mirrors the left-side logic, with "END" replaced by the localized end text.
                string tmpOdElementu = odcinekAktywny.CzyJestPrzestrzenNaPrawoOdElementu(UIDAktywnegoElementu);
                ctxMenuDosunElementDoPrawej.Visibility = string.IsNullOrEmpty(tmpOdElementu) ? Visibility.Collapsed : Visibility.Visible;
                tmpOdElementu = tmpOdElementu.Replace("END", LanguageService.GetString("SzczegolyMsgMenuDosunDoKonca"));
                if (!string.IsNullOrEmpty(tmpOdElementu))
                    ctxMenuDosunElementDoPrawej.Header = LanguageService.GetString("SzczegolyMsgMenuDosunElement", symbolAktywnegoElementu, tmpOdElementu);
                string tmpGrupaNaPrawo = odcinekAktywny.GetGrupaDoPrzesunieciaWPrawo(UIDAktywnegoElementu);
                ctxMenuDosunGrupeDoPrawej.Visibility = string.IsNullOrEmpty(tmpGrupaNaPrawo) ? Visibility.Collapsed : Visibility.Visible;
                tmpGrupaNaPrawo = tmpGrupaNaPrawo.Replace("END", LanguageService.GetString("SzczegolyMsgMenuDosunDoKonca"));
                if (!string.IsNullOrEmpty(tmpGrupaNaPrawo))
                    ctxMenuDosunGrupeDoPrawej.Header = LanguageService.GetString("SzczegolyMsgMenuDosunGrupeElementow", tmpGrupaNaPrawo.Split('|')[0], tmpGrupaNaPrawo.Split('|')[1]);


                // The alignment items depend on checks on the single element and on the whole
                // outline entry.
                ctxMenuWyrownajPolozenieElementuOzdobnego.Visibility = ProjektService.projekt.obrys[odcinekAktywny.Symbol].GetElementUID(UIDAktywnegoElementu).CzyMoznaWyrownacElementOzdobny() ? Visibility.Visible : Visibility.Collapsed;
                ctxMenuMenuWyrownajPolozenieWszystkichElementowOzdobnychNaStronie.Visibility = ProjektService.projekt.obrys[odcinekAktywny.Symbol].CzyMoznaWyrownacElementyOzdobne() ? Visibility.Visible : Visibility.Collapsed;
            }

            // The symbol falls back to the UID lookup. If that element is a post from the
            // neighbouring side, remove element and remove anchor are hidden, overriding the
            // visibility set earlier.
            if (!string.IsNullOrEmpty(symbolAktywnegoElementu) || !string.IsNullOrEmpty(tmpNowySymbolBezObrys))
            {
                string symbolAktywnyLubBezObrys = symbolAktywnegoElementu;
                if (string.IsNullOrEmpty(symbolAktywnyLubBezObrys))
                    symbolAktywnyLubBezObrys = tmpNowySymbolBezObrys;
                if (odcinekAktywny[symbolAktywnyLubBezObrys] != null)
                {
                    ctxMenuUsunElement.Visibility = odcinekAktywny[symbolAktywnyLubBezObrys].IsSlupZSasiedniejStrony() ? Visibility.Collapsed : Visibility.Visible;
                    ctxMenuUsunKotwice.Visibility = odcinekAktywny[symbolAktywnyLubBezObrys].IsSlupZSasiedniejStrony() ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            // Post lengths can be set only when the segment holds steel or masonry posts, and span
            // heights can be matched only when it holds Przeslo elements.
            ctxMenuUstawDlugosciSlupow.IsEnabled = odcinekAktywny != null && (odcinekAktywny.HasElementsOfType<SlupStalowy>() || odcinekAktywny.HasElementsOfType<SlupMurowany>());
            ctxMenuDopasujWysokosciPrzesel.IsEnabled = odcinekAktywny != null && odcinekAktywny.HasElementsOfType<Przeslo>();
            #endregion ctxMenu właściwości
        }
        /// <summary>
        /// Delete runs the same path as the remove menu item, with null arguments, and only when
        /// the segment has elements.
        /// </summary>
        private void canvas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && odcinekAktywny.HasElements())
            {
                ctxMenuUsunElement_Click(null, null);
            }
        }

        /// <summary>
        /// Each move handler follows the same order: SaveObrys before the change so undo returns to
        /// the earlier layout, then the move by UID, then a redraw.
        /// </summary>
        private void ctxMenuDosunElementDoLewej_Click(object sender, RoutedEventArgs e)
        {
            ProjektService.undoOperation.SaveObrys();
            odcinekAktywny.DosunAktualnyElementDoLewej(UIDAktywnegoElementu);
            OdswiezRysunek();
        }
        private void ctxMenuDosunGrupeDoLewej_Click(object sender, RoutedEventArgs e)
        {
            ProjektService.undoOperation.SaveObrys();
            odcinekAktywny.DosunGrupeElementowElementDoLewej(UIDAktywnegoElementu);
            OdswiezRysunek();
        }
        private void ctxMenuDosunElementDoPrawej_Click(object sender, RoutedEventArgs e)
        {
            ProjektService.undoOperation.SaveObrys();
            odcinekAktywny.DosunAktualnyElementDoPrawej(UIDAktywnegoElementu);
            OdswiezRysunek();
        }
        private void ctxMenuDosunGrupeDoPrawej_Click(object sender, RoutedEventArgs e)
        {
            ProjektService.undoOperation.SaveObrys();
            odcinekAktywny.DosunGrupeElementowElementDoPrawej(UIDAktywnegoElementu);
            OdswiezRysunek();
        }
        /// <summary>
        /// Nothing changes unless the user answers yes to the question naming the segment symbol.
        /// ClearActive then drops the selection, because its element no longer exists.
        /// </summary>
        private void ctxMenuUsunWszystkieElementy_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorService.WyswietlPytanieTakPoIdentyfikatorze("SzczegolyMsgMenuUsunWszystkieElementy", odcinekAktywny.Symbol))
            {
                ProjektService.undoOperation.SaveObrys();
                ProjektService.projekt.obrys[odcinekAktywny.Symbol].UsunWszystkieElementy();
                ClearActive();
                OdswiezRysunek();
            }
        }
        /// <summary>
        /// Nothing is refilled when the panel holds no properties. When the box is unchecked and no
        /// symbol is stored, the symbol is taken from the UID so the panel can be filled by symbol.
        /// </summary>
        private void checkPojedynczyElement_Checked(object sender, RoutedEventArgs e)
        {
            if (SzczegolyWlasciwosci.GetListaWlasciwosci().Count == 0)
                return;
            if (((CheckBox)sender).IsChecked == false && string.IsNullOrEmpty(symbolAktywnegoElementu))
            {
                symbolAktywnegoElementu = odcinekAktywny.GetSymbolByUID(UIDAktywnegoElementu);
            }
            FillPanelSzczegoly();
            OdswiezRysunek();
        }

        /// <summary>
        /// The drawing depends on the available size, so each resize redraws it.
        /// </summary>
        private void GridCalosc_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OdswiezRysunek();
        }
        /// <summary>
        /// Looks the element up by UID first and by symbol second, and returns null when there is
        /// no segment or no match. The panel's property list is put on the copy, the copy's choice
        /// lists are limited, and the panel is updated from it. The PortaLux-only channel naming
        /// runs under a wait cursor, and any other type passes null.
        /// </summary>
        private Element GetActiveElementFromWlasciwosciPanel()
        {
            if (odcinekAktywny != null)
            {
                // Cloning element (w ten sposób dodając element nie nadpisuje go całego w projekt service, a tylko wersję z listą wlasciwosci która tego chce 
                Element tmpElement = (odcinekAktywny.GetElementUID(UIDAktywnegoElementu) ?? odcinekAktywny[symbolAktywnegoElementu]);
                if (tmpElement !=  null)
                {
                    tmpElement = tmpElement.Copy();
                    tmpElement.ListaWlasciwosci = SzczegolyWlasciwosci.GetListaWlasciwosci();
                    WalidacjaSzczegolow.OgraniczListeWyboruWartosciWlasciwosci(tmpElement);
                    SzczegolyWlasciwosci.UstawSlupJapis(false, tmpElement);
                    SzczegolyWlasciwosci.ObliczSzerokoscSkrzydlaWiekszego();
                    using (var waitCursor = new WaitCursor())
                    {
                        if (tmpElement != null && tmpElement is PortaLux)
                        {
                            SzczegolyWlasciwosci.UstawNazweKolorCeownikow(tmpElement);
                        }
                        else
                            SzczegolyWlasciwosci.UstawNazweKolorCeownikow(null);
                    }                       
                    return tmpElement;
                }
            }
            return null;
        }
        /// <summary>
        /// For ElementNieSlup the minimum post cross-section is read from the database before
        /// FillPrice runs, so the price reflects it. The total is then computed from the shortened
        /// property set.
        /// </summary>
        private void FillCenyElementu(Element el)
        {
            // obliczanie ceny pod względem minimalnego przekroju słupa
            ElementNieSlup tmpElNotSlup = el as ElementNieSlup;
            if (tmpElNotSlup !=  null)
            {
                el.MinimalnyPrzekrojSlupa = tmpElNotSlup.PrzekrojSlupaZBazyDanych();
            }
            ProjektService.pricesService.FillPrice(el);
            el.cena.FillCenaCalosci(el.GetWlasciwosciSkrocone());
        }

        /// <summary>
        /// Specjalny wyjątek dla podmurówek posesyjnych których geometria będzie UWAGA (CIĄGLE) ULEGAŁA ZMIANOM
        /// bo nie przywiązujemy do tego na początku dużej wagi - jeszcze :).
        /// </summary>
        private void SkorygujPoprawnoscWlasciwosciWkontrolsceWlasciwosci()
        {
            // SlupMurowany and missing elements are skipped. The message appears when a posesja
            // element's check returns true, or when a non-posesja element's panel check returns
            // false. poKorekcieWartosciKontrolki is set before the message is shown.
            Element tmpEl = odcinekAktywny.GetElementUID(UIDAktywnegoElementu);
            if (!(tmpEl is SlupMurowany) && tmpEl != null)
            {                
                if (tmpEl.WersjaPosesja && SzczegolyWlasciwosci.SprawdzPoprawnoscNowychWymiarowPosesja(tmpEl.GetPrefix(), null)
                    || !tmpEl.WersjaPosesja && !SzczegolyWlasciwosci.SprawdzPoprawnoscNowychWymiarowPanelowe())
                {
                    SzczegolyWlasciwosci.poKorekcieWartosciKontrolki = true;
                    ErrorService.WyswietlKomunikatPoIdentyfikatorze("SzczegolyMsgWymiaryWstawEdytujElementNieSlup", "");
                }
            }
        }
        private void SzczegolyWlasciwosci_WlasciwoscChanged(bool czySaNiezapisaneZmiany, bool czyNajpierwSprawdzCene = false)
        {
            // Prices a detached copy, so the project element stays unchanged until the changes are
            // applied.
            Element tmpEl = GetActiveElementFromWlasciwosciPanel();
            // ustawienie ceny w panelu szczegóły
            if (tmpEl != null)
            {
                FillCenyElementu(tmpEl);
                // The price is converted to the current currency and rounded to two decimals
                // before VAT is added. For example, a unit price of 12.50 with quantity text "4"
                // shows 50.00 as the total in net mode.
                double cenaJednostkowa = Math.Round(tmpEl.cena.GetCenaCalosciPoKursie(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy), 2);
                // A quantity box that does not hold a valid integer counts as zero.
                int.TryParse(this.txbSztuk.Text, out int liczbaSzt);

                if (CzyCenyJakoBrutto)
                    cenaJednostkowa = cenaJednostkowa.WithVat(ProjektService.projekt.pricesGlobal.vat);

                // A price of -1 or lower leaves both boxes empty. When no element could be built,
                // both boxes show "*".
                this.txbCenaJednostkowa.Text = cenaJednostkowa > -1 ? cenaJednostkowa.ToString("N2") : string.Empty;
                this.txbRazem.Text = cenaJednostkowa > -1 ? (cenaJednostkowa * liczbaSzt).ToString("N2") : string.Empty;
            }
            else
            {
                this.txbCenaJednostkowa.Text = "*";
                this.txbRazem.Text = "*";
            }            

            // Unsaved changes turn the apply button red. Its tooltip lists the hidden property
            // changes, each one once, separated by line breaks.
            if (czySaNiezapisaneZmiany)
            {                
                this.CzyKtorasWlasciwoscZostalaZmieniona = true;
                btnSzczegolyWprowadzZmiany.Foreground = Brushes.Red;
                if (TelmeRo.Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Count > 0)
                {
                    btnSzczegolyWprowadzZmiany.ToolTip = string.Join("\n", TelmeRo.Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Distinct());
                }
                else
                    btnSzczegolyWprowadzZmiany.ToolTip = null;
                // Focus goes back to the apply button once, and the static flag is cleared so
                // later changes do not take focus again.
                if (TelmeRo.Controls.WlasciwosciCtrl.PrzywrocFocusWprowadzZmiany)
                {
                    this.btnSzczegolyWprowadzZmiany.Focus();
                    TelmeRo.Controls.WlasciwosciCtrl.PrzywrocFocusWprowadzZmiany = false;
                }
            }
            else
            {
                if (tmpEl != null)
                {
                    // && binds tighter than ||, so the button turns black when the notes are null
                    // or match the notes box. Otherwise it keeps its colour, while the flag and
                    // the hidden-change list are cleared either way.
                    if (tmpEl.Uwagi != null && tmpEl.Uwagi == this.txbUwagii.Text || tmpEl.Uwagi == null)
                    {
                        btnSzczegolyWprowadzZmiany.Foreground = Brushes.Black;
                    }
                }
                this.CzyKtorasWlasciwoscZostalaZmieniona = false;
                TelmeRo.Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Clear();
                btnSzczegolyWprowadzZmiany.ToolTip = null;
            }
            // A black button means nothing is pending, so the check-price-first request is dropped
            // before the button label is set.
            if (btnSzczegolyWprowadzZmiany.Foreground == Brushes.Black)
                czyNajpierwSprawdzCene = false;
            this.UstawNazwePrzyciskuWprowadzZmiany(czyNajpierwSprawdzCene);
        }

        #region właściwości dla menu kontekstowego

        private void ctxMenuUstawDlugosciSlupow_Click(object sender, RoutedEventArgs e)
        {
            // The snapshot is taken before the post lengths are changed, so one undo restores
            // them.
            ProjektService.undoOperation.SaveObrys();
            UstawDlugosciSlupow(false, true, false);
        }

        /// <summary>
        /// The validation returns pairs of gate and required opening direction. The warning lists
        /// each gate symbol once. In silent mode the warning is skipped and the corrections apply
        /// directly. Otherwise they apply only if the warning returns true.
        /// </summary>
        private void UstawKierunekFurtkiSystemUniwersalny(bool silentMode = false)
        {
            bool czyZostalaJakasKorektaWykonana = false;
            // sprawdzenie poprawności - obecnie działa dla:
            // wybranej sztachety lub drewna - kierunku otwarcia furtki - musi być na słupie
            using (WalidacjaSzczegolow tmpWalidacja = new WalidacjaSzczegolow())
            {
                var tmpFurtkiDoKorekcjiKierunku = tmpWalidacja.SprawdzKierunekFurtki(odcinekAktywny);
                if (tmpFurtkiDoKorekcjiKierunku.Count > 0)
                {                    
                    var tmpMsgList = new List<string>();
                    if (tmpFurtkiDoKorekcjiKierunku.Count > 0) tmpMsgList.Add(
                        LanguageService.GetString("SzczegolyMsgBrakPoprawnosciFurtkaKierunekSystemUni", string.Join(", ", tmpFurtkiDoKorekcjiKierunku.Select(r => r.Item1.Symbol).Distinct().ToArray()))
                        );

                    if (silentMode || ErrorService.WyswietlOstrzezenie(string.Join(Environment.NewLine, tmpMsgList.ToArray())))
                    {
                        if (tmpFurtkiDoKorekcjiKierunku.Count > 0)
                        {
                            foreach (var f in tmpFurtkiDoKorekcjiKierunku)
                            {
                                Furtka tmpFurtkaDoZmiany = f.Item1;
                                WartosciWlasciwosciEnum tmpNowyKierunek = f.Item2;
                                // Each listed gate gets its opening direction set to the value the
                                // validation chose.
                                tmpFurtkaDoZmiany.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana = tmpNowyKierunek;
                                czyZostalaJakasKorektaWykonana = true;
                            }
                        }
                    }
                }
            }
            // The panel and the drawing are refreshed only if at least one direction was changed.
            if (czyZostalaJakasKorektaWykonana)
            {
                FillPanelSzczegoly();
                OdswiezRysunek();
            }
        }


        #endregion właściwości dla menu kontekstowego
    }
}
