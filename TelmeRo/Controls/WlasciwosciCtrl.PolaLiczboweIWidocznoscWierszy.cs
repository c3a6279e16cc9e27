/*
 * Handles the numeric fields and row visibility of the property panel. When a NumericUpDown
 * changes, Nm_ValueChanged maps the control's name to a property, corrects Centerbox heights,
 * stores the value and refreshes dependent controls. It then checks the posesja dimensions, keeps
 * foundation height and height in step, and raises FireEvent. SetNumericUpDown prepares a control
 * from its property (range, steps via UstawSkoki, value, enabled state) and then shows or hides
 * its grid row through GetRowVisibility. The row is found by the name "gridRow_<property>" in the
 * first Grid of PanelToFill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Controls
{
    /// <summary>
    /// Interaction logic for WlasciwosciCtrl.xaml
    /// </summary>
    public partial class WlasciwosciCtrl : UserControl
    {
        #region event handlers
        /// <summary>
        /// Besides the control's own event, SetNumericUpDown calls this directly with e == null for
        /// disabled properties. Every e-based step is guarded: the Centerbox correction and the
        /// foundation branch are skipped, and the change amount stays 0.
        /// </summary>
        void Nm_ValueChanged(object sender, NumericUpDownCtrl.ValueChangedEventArgs e)
        {
            if (UIDAktywnegoElementu != null)
            {
                NazwaWlasciwosciEnum nazwaNm = NazwaWlasciwosciEnum.Brak;
                // The control name minus its "nm_", "nmP_", "nmD_", "nmE_" or "nmF_" prefix must
                // equal an enum member name. If it does not, TryParse returns false and leaves the
                // enum's zero value.
                Enum.TryParse(((NumericUpDown)sender).Name.Replace("nm_", string.Empty).Replace("nmP_", string.Empty).Replace("nmD_", string.Empty)
                    .Replace("nmE_", string.Empty).Replace("nmF_", string.Empty), out nazwaNm);//przerabiam nazwe kontrolki na nazwę aplikacyjną dla łatwiejszego przyszłego wyszukania właściwości z listy
                
                ProjectClasses.Elementy.Element en = ProjectClasses.ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementUID(this.UIDAktywnegoElementu);
                if (en == null)
                    return;
                String prefix = en.GetPrefix();

               double wysokoscPoKorekcie = 0.0;

                // Only a height change on an element whose prefix is "C" goes through the
                // Centerbox correction. A corrected value of 0 means no correction was needed.
                if (nazwaNm == NazwaWlasciwosciEnum.Wysokosc && prefix == "C" && e != null) 
                {
                    this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                    double wysokoscCenterboxa = e.NewValue;
                    double skokWysCenterboxa = 10;

                   // Heights strictly between 1200 and 1250 are handed to
                   // WyliczWpisanaWartoscWlasciwosci with a 50 step and 1250 as the limit. All
                   // other heights are checked against the 10 step: 1337 % 10 = 7 is corrected,
                   // while 1340 leaves the value at 0 and passes through unchanged.
                   if ((wysokoscCenterboxa > 1200) && (wysokoscCenterboxa < 1250))
                    {
                        wysokoscPoKorekcie = WyliczWpisanaWartoscWlasciwosci(wysokoscCenterboxa, 50, 1250);

                    }
                    else if ((wysokoscCenterboxa % skokWysCenterboxa) != 0)
                    {
                        wysokoscPoKorekcie = WyliczWpisanaWartoscWlasciwosci(wysokoscCenterboxa, skokWysCenterboxa);
                    }
                    
                    
                    // When the corrected value differs, it is written back to the control and the
                    // handler returns at once. The rest of the handler, including storing into the
                    // property and FireEvent, does not run for the rejected value.
                    if ((e.NewValue != wysokoscPoKorekcie) && (wysokoscPoKorekcie != 0))
                    {
                        (sender as NumericUpDown).Value = wysokoscPoKorekcie;
                        e.Handled = true;



                        if (WlasciwoscPrzywroconoWartosc != null)
                            this.WlasciwoscPrzywroconoWartosc("SzczegolyMsgWymiaryWstawEdytujElementNieSlup");
                        return;
                    }
                }
            }
            // This parse runs even when no element is active, so the stored value is updated
            // regardless of the UID check above.
            NazwaWlasciwosciEnum nazwaAplikacyjna = NazwaWlasciwosciEnum.Brak;
            Enum.TryParse(((NumericUpDown)sender).Name.Replace("nm_", string.Empty).Replace("nmP_", string.Empty).Replace("nmD_", string.Empty)
                .Replace("nmE_", string.Empty).Replace("nmF_", string.Empty), out nazwaAplikacyjna);//przerabiam nazwe kontrolki na nazwę aplikacyjną dla łatwiejszego przyszłego wyszukania właściwości z listy
            Wlasciwosc wl = this[nazwaAplikacyjna];
            bool zmienionoTylkoWysokoscWceglachUOgrodzenie = false;
            // The flag is set only when defaults are being edited, the height really changes and
            // its range is not fixed to one value. A SlupStalowy element never sets it.
            if (this.wersjaWlasciwosciDomyslne == true && (nazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc) && wl.WartoscWybranaDouble != ((NumericUpDown)sender).Value && ((NumericUpDown)sender).MinValue != ((NumericUpDown)sender).MaxValue && !(this.element is SlupStalowy))
            {
                zmienionoTylkoWysokoscWceglachUOgrodzenie = true;
            }
            // The value must be stored before the dependent controls are refreshed, because
            // OdswiezKontrolke and ObliczSzerokoscSkrzydlaWiekszego read the property, not the
            // control.
            wl.WartoscWybranaDouble = ((NumericUpDown)sender).Value;
            ObliczSzerokoscSkrzydlaWiekszego();
            if (kolekcjaZaleznosci.ContainsKey(nazwaAplikacyjna))
            {
                //właściwość ma inne od siebie zależne
                OdswiezKontrolke(nazwaAplikacyjna);
            }
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc)
            {
                OdswiezKontrolke(NazwaWlasciwosciEnum.Szerokosc);
            }
            // A real height change in default mode resets the chosen Przekroj to Brak, after the
            // new height is already stored.
            if (zmienionoTylkoWysokoscWceglachUOgrodzenie)
            {
                this[NazwaWlasciwosciEnum.Przekroj].WartoscWybrana = WartosciWlasciwosciEnum.Brak;
            }
            // The change amount is new minus old. It stays 0 for direct calls without event data,
            // so WyjatkiSpecjalne and the foundation branch see no change.
            double zmianaWartosci = 0;
            try
            {
                if (e != null)
                    zmianaWartosci = e.NewValue - e.OldValue;
            }
            catch
            { }
            // Applies only outside the details window and the column-insert window, and only to a
            // SystemUniwersalny width other than 2500. If the "E" dimension check reports a
            // problem, the message is shown and FireEvent is skipped, but the new width has
            // already been stored.
            if (!WlasciwosciCtrl.CzyOknoSzczegoly && !oknoWstawieniaSlupa)
                if ((((FrameworkElement)sender).Name == "nm_Szerokosc") && (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null) && (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny) && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc && wl.WartoscWybranaDouble != 2500.0 && SprawdzPoprawnoscNowychWymiarowPosesja("E", null))
                {
                    string tekst = Application.Current.FindResource("SzczegolyMsgWymiaryWstawEdytujElementNieSlup") as string;
                    string tytul = Application.Current.FindResource("ErrMsgTytulOknaKomunikat") as string;
                    MessageBox.Show(tekst, tytul, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
            {
                // A reported dimension problem stops the handler here, so WyjatkiSpecjalne and
                // FireEvent do not run for that change.
                if (SprawdzPoprawnoscNowychWymiarowPosesja(prefixElementu, wl))
                {
                    string tekst = Application.Current.FindResource("SzczegolyMsgWymiaryWstawEdytujElementNieSlup") as string;
                    string tytul = Application.Current.FindResource("ErrMsgTytulOknaKomunikat") as string;
                    MessageBox.Show(tekst, tytul, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // The control is looked up by the plain "nm_" name, so the background is
                // recoloured only on the control that uses that prefix.
                NumericUpDownCtrl.NumericUpDown nm = FindNumericUpDown("nm_" + wl.NazwaAplikacyjna.ToString());
                if (nm != null)
                {
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc && SprawdzCzyWartoscnmNiestandardowa(this.element))
                    {
                        nm.Background = Brushes.Yellow;
                    }
                    else
                    {
                        nm.Background = Brushes.White;
                    }
                }
            }
            else if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscFundamentu && e != null && ((FrameworkElement)e.OriginalSource).IsVisible == true)
            {

                Wlasciwosc wlWys = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                // Example: height 1300, foundation raised by 150. 1300-150 = 1150 < 1200, so the
                // foundation is lowered by 50 (net +100) and the height becomes 1200. The sum is
                // still 1300 plus the old foundation.
                if (wlWys.WartoscWybranaDouble - zmianaWartosci < 1200)
                    wl.WartoscWybranaDouble -= 1200 - (wlWys.WartoscWybranaDouble - zmianaWartosci);
                else if (wlWys.WartoscWybranaDouble - zmianaWartosci > 2000)
                    wl.WartoscWybranaDouble -= 2000 - (wlWys.WartoscWybranaDouble - zmianaWartosci);
                wlWys.WartoscWybranaDouble = Math.Min(2000, Math.Max(1200, wlWys.WartoscWybranaDouble - zmianaWartosci));
                OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.WysokoscFundamentu);
                OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum.Wysokosc);
            }
            this.WyjatkiSpecjalne(wl, false, zmianaWartosci);

            FireEvent();
        }
        #endregion

        /// <summary>
        /// Lists the properties whose row is hidden when only one of their values meets its
        /// condition. The set is rebuilt on each call.
        /// </summary>
        private bool ukryjWlasciwoscJezeliNieMaWyboru(Wlasciwosc wl)
        {
            HashSet<NazwaWlasciwosciEnum> ukryjPustaWlasciwosc = new HashSet<NazwaWlasciwosciEnum>
            {
                NazwaWlasciwosciEnum.Zamek,
                NazwaWlasciwosciEnum.Wersja,
                NazwaWlasciwosciEnum.DomofonACO,
                NazwaWlasciwosciEnum.WycieciePodSkrzynke,
                NazwaWlasciwosciEnum.Szyfrator
            };
            return ukryjPustaWlasciwosc.Contains(wl.NazwaAplikacyjna);
        }

        /// <summary>
        /// For text properties, a met Brak value hides the row and clears the text. For other
        /// types, no met values hides the row, as does Widoczna == 0 outside insert mode. Most of
        /// the remaining rules apply only when exactly one value is met.
        /// </summary>
        private bool GetRowVisibility(Wlasciwosc wlasciwosc)
        {
            if (wlasciwosc.Typ == TypWlasciwosci.WartoscTekstowa)
            {
                if (wlasciwosc.listaWartosci != null)
                    if (wlasciwosc.listaWartosci.Any(x => x.NazwaAplikacyjna == WartosciWlasciwosciEnum.Brak && x.WarunekSpelniony == true))
                    {
                        wlasciwosc.WartoscWybranaTekst = String.Empty;
                        return false;
                    }
                return true;
            }
            int ilosc_spelnionych = wlasciwosc.listaWartosci.Count(r => r.WarunekSpelniony);
            if (ilosc_spelnionych == 0) 
                return false;
            if (this.wersjaWstaw == false && wlasciwosc.Widoczna == 0) 
                return false;
            
            // A chain property with a single possible choice is hidden when that choice means
            // "none" (Brak, BezZasilacza, BezSterownikaLED).
            if (ilosc_spelnionych == 1 && wlasciwosc.Typ == TypWlasciwosci.Lancuch)
            {
                if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Brak ||
                    wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.BezZasilacza ||
                    wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.BezSterownikaLED) 
                    return false;
                
                // Applies to SystemUniwersalny fences with no RodzajSlupka property, when the
                // active element is neither a SlupMurowany nor a CenterBox. A forced handle,
                // wiring, hinge or symmetry choice is not shown there.
                if (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka) == null && !((this.aktywnyElement is SlupMurowany) || (this.aktywnyElement is CenterBox)) && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.KlamkaKlamka 
                        || wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.PochwytPochwyt)
                        return false;
                    if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Przewodowe)
                        return false;
                    if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Zawiasy90)
                        return false;
                    if (wlasciwosc.WartoscWybrana == WartosciWlasciwosciEnum.Symetryczna)
                        return false;
                }
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    return false;
                }
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupProwadzacyZakonczenie && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    return false;
                }
            }

            // For a range property with one met value, the width in SystemUniwersalny and the
            // height always stay visible. Any other range is hidden when it collapses to a single
            // number (ZakresOd == ZakresDo).
            if (ilosc_spelnionych == 1 && wlasciwosc.Typ == TypWlasciwosci.Zakres)
            {
                // First cannot fail here, because exactly one value meets its condition.
                WartosciWlasciwosci wart = wlasciwosc.listaWartosci.Where(r => r.WarunekSpelniony).First();
                if (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny && wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc)
                {
                    return true;
                }
                else if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                {
                    return true;
                }
                else if (wart.ZakresOd == wart.ZakresDo)
                    return false;
            }
            if (ilosc_spelnionych == 1 && ukryjWlasciwoscJezeliNieMaWyboru(wlasciwosc))
                return false;

            return true;
        }

        /// <summary>
        /// A null row is ignored. A hidden row gets a fixed 0-pixel height instead of being
        /// removed, so the panel layout keeps every row definition.
        /// </summary>
        private void SetRowVisibility(RowDefinition row, Boolean visible)
        {
            if (row == null) return;
            if (visible == true)
                row.Height = new GridLength(5, GridUnitType.Auto);
            else
                row.Height = new GridLength(0, GridUnitType.Pixel);
        }

        /// <summary>
        /// Only the first child of PanelToFill is searched, and it is cast to Grid. The row must be
        /// named "gridRow_" plus the property name; if no row matches, null is returned.
        /// </summary>
        private RowDefinition FindRow(Wlasciwosc wlasciwosc)
        {
            if (PanelToFill.Children.Count == 0 || ((System.Windows.Controls.Grid)PanelToFill.Children[0]).RowDefinitions.Count == 0) return null;
            IEnumerable<System.Windows.Controls.RowDefinition> queryRows = ((System.Windows.Controls.Grid)PanelToFill.Children[0]).RowDefinitions.Where(
                r => r.Name.Equals("gridRow_" + wlasciwosc.NazwaAplikacyjna.ToString()));
            if (queryRows.Any() == false) return null;
            return queryRows.First();
        }

        /// <summary>
        /// Same lookup as FindRow, for the separator row named with an extra "_Sep" suffix.
        /// </summary>
        private RowDefinition FindRowSep(Wlasciwosc wlasciwosc)
        {
            if (PanelToFill.Children.Count == 0 || ((System.Windows.Controls.Grid)PanelToFill.Children[0]).RowDefinitions.Count == 0) return null;
            IEnumerable<System.Windows.Controls.RowDefinition> queryRows = ((System.Windows.Controls.Grid)PanelToFill.Children[0]).RowDefinitions.Where(
                r => r.Name.Equals("gridRow_" + wlasciwosc.NazwaAplikacyjna.ToString() + "_Sep"));
            if (queryRows.Any() == false) return null;
            return queryRows.First();
        }

        /// <summary>
        /// Only the property's main row is shown or hidden; the "_Sep" row is left as it is.
        /// </summary>
        private void ShowGridRow(Wlasciwosc wlasciwosc)
        {
            SetRowVisibility(FindRow(wlasciwosc), GetRowVisibility(wlasciwosc));
        }

        /// <summary>
        /// Steps run in order: check whether the width is off its step, set the range and steps
        /// with ValueChanged detached, choose the value, then clamp the stored value. After that
        /// come visibility, the enabled state and the grid row.
        /// </summary>
        private void SetNumericUpDown(ref NumericUpDownCtrl.NumericUpDown nm, Wlasciwosc wl)
        {
            
            NazwaWlasciwosciEnum nazwaAplikacyjna = wl.NazwaAplikacyjna;
            var ParentWindow = this.Parent;
            double wart = wl.WartoscWybranaDouble;
            WartosciWlasciwosci wartosc = wl.GetWartoscPojedynczaForZakres();
            bool szerokoscPozaSkokiem = false;
            // szerokoscPozaSkokiem becomes true when a positive width from a stepped range does not
            // hit any step; a step of zero stops the loop after its first pass so that it cannot
            // spin forever.
            if ((wartosc != null) && (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc) && (wart > 0) && (ParentWindow != null)) 
            {
                szerokoscPozaSkokiem = true;
                if (wartosc.ZakresDo != wartosc.ZakresOd)
                {
                    // Example: range 1000–3000 with step 250 and width 2600. The loop visits 1000,
                    // 1250, … 2750, 3000, so 2600 is never hit and the flag stays true.
                    for (int i = wartosc.ZakresOd; i <= wartosc.ZakresDo; i += wartosc.skok)
                    {
                        if (i == wart)
                        {
                            szerokoscPozaSkokiem = false;
                        }
                        if (wartosc.skok == 0)
                        {
                            break;
                        }
                    }
                }
            }
            nm.ValueChanged -= Nm_ValueChanged; //usuwam przypisanie do eventu - nie chcę żeby wszystko przy każdej aktualizacji nm wykonywało funkcje z powodu przypisywania min i max

            // Without a single matching range value, the control falls back to 0–10000.
            nm.MinValue = wartosc == null ? 0 : wartosc.ZakresOd;//ustawiam wartości kontrolki
            nm.MaxValue = wartosc == null ? 10000 : wartosc.ZakresDo;//jeżeli wartość się nie spełniła nie ustawiaj zakresu
            UstawSkoki(nm, wl);
            nm.ValueChanged += Nm_ValueChanged;//przypisuje tak jak w konstruktorze podczas ładowania kontrolki
            nm.ValueChanging += new NumericUpDown.ValueChangingDelegate(this.Nm_ValueChanging);
            nm.LostFocus += Nm_LostFocus;

            // In SystemUniwersalny, an off-step width keeps its value by dropping the minimum to
            // 0, and the property is disabled.
            if (szerokoscPozaSkokiem == true && (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null) && (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny))
            {
                nm.MinValue = 0;
                wl.IsEnabled = false;
            }

            // The value is chosen in this order: the selected value, then the default, then the
            // control's minimum.
            if (wl.CzyJestWartoscWybranaDouble())
                nm.Value = wart;
            else if (wl.IsWartoscDomyslnaDouble())
                nm.Value = wl.GetWartoscDomyslnaDouble();
            else
                nm.Value = nm.MinValue;

            // A selected value below the minimum is replaced by whatever the control now holds.
            // One above the maximum is replaced by the maximum.
            if (wl.CzyJestWartoscWybranaDouble())
            {
                
                if (nm.MinValue > wl.WartoscWybranaDouble)
                {
                    wl.WartoscWybranaDouble = nm.Value;
                    if (nm.Increment > 10 && wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                         if (element != null)
                                SprawdzPoprawnoscNowychWymiarowPosesja(element.GetPrefix(), this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor));
                }
                else if (nm.MaxValue < wl.WartoscWybranaDouble)
                {
                    wl.WartoscWybranaDouble = nm.MaxValue;
                }
            }
            bool czyWarunekSpelniony = false;
            foreach (WartosciWlasciwosci w in wl.listaWartosci)
            {
                if (w.WarunekSpelniony)
                {
                    czyWarunekSpelniony = true;
                }
            }
            // Hidden keeps the control's space in the layout. The control is visible when at least
            // one value of the property meets its condition.
            nm.SetVisibility(czyWarunekSpelniony ? Visibility.Visible : Visibility.Hidden);


            if ((this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null) && (this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny))
            {
                // In SystemUniwersalny this overrides the earlier enabled state: the property is
                // editable only when its range spans more than one value and the width is on a
                // step.
                wl.IsEnabled = nm.MinValue != nm.MaxValue && !szerokoscPozaSkokiem;
            }

            // A disabled property cannot be changed by the user, so its current value is pushed
            // through Nm_ValueChanged once here. That stores it, refreshes dependents and raises
            // FireEvent.
            if (!wl.IsEnabled)
            {
                Nm_ValueChanged(nm, null);
            }

            nm.IsEnabled = wl.IsEnabled;
            ShowGridRow(wl);
        }

        /// <summary>
        /// Called while a value is being typed or stepped.
        /// OznaczKoloremZmienioneNiezapisaneWlasciwosci marks unsaved changes, and its result is
        /// passed on with the arrow flag to WlasciwoscChanged subscribers.
        /// </summary>
        void Nm_ValueChanging(int nm_hashCode, string wartosc, bool ZmianaBezStrzlek = false)
        {
            bool dane = OznaczKoloremZmienioneNiezapisaneWlasciwosci(nm_hashCode, wartosc);
            if (WlasciwoscChanged != null)
            {
                WlasciwoscChanged(dane, ZmianaBezStrzlek);
            }
        }

        /// <summary>
        /// Zwrocenie listy wysokosci z wartosci z bazy
        /// </summary>
        /// <param name="wart">wiersz z bazy</param>
        /// <returns></returns>
        private List<double> ZwrocListeWysokosci(WartosciWlasciwosci wart)
        {
            // An empty string gives null. Each part is parsed with Double.Parse in the current
            // culture, so a non-numeric part throws; UstawSkoki calls this only after rejecting
            // blank text.
            if (wart != null && wart.Wartosc != string.Empty)
                return wart.Wartosc.Split(',').Select(x => Double.Parse(x.Trim())).ToList();//wartości w bazie przyjmują postać wartość1, wartość2
            return null;
        }

        /// <summary>
        /// Ustawienie liczby z jaką przyrostowo zwiększy się wartość kontrolki
        /// </summary>
        /// <param name="numericUpDown"></param>
        /// <param name="wlasciwosc"></param>
        private void UstawSkoki(NumericUpDownCtrl.NumericUpDown numericUpDown, Wlasciwosc wlasciwosc)
        {
            // AllowedValues comes from the comma list in the database row; with no row or blank
            // text it is cleared to null.
            WartosciWlasciwosci wart = wlasciwosc.GetWartoscPojedynczaForZakres();
            if (wart != null && !string.IsNullOrWhiteSpace(wart.Wartosc))
            {
                numericUpDown.AllowedValues = ZwrocListeWysokosci(wart);
            }
            else
                numericUpDown.AllowedValues = null;

            // The step comes from the row's skok, with 5 used when there is no row or the step is
            // 0.
            numericUpDown.Increment = wart == null ? 5 : (wart.skok == 0 ? 5 : wart.skok);
            Wlasciwosc wlMontaz = this.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz);
            if (SlupPrzeslowy == true)
            {
                // wlMontaz is dereferenced without a null check when SlupPrzeslowy is set.
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc && wlMontaz.WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
                    numericUpDown.Increment = 200;
            }

            // Centerbox height steps match the 1200–1250 correction in Nm_ValueChanged. From 1200
            // an up step reaches 1250 and from 1250 a down step returns to 1200; every other
            // height steps by 10.
            if (CzyCenterbox)
            {
                if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                {
                    double wys = wlasciwosc.GetWartoscWybranaDouble();
                    if (wys == 1200)
                    {
                        numericUpDown.IncrementUp = 50;
                        numericUpDown.IncrementDown = 10;
                    }
                    else if (wys == 1250)
                    {
                        numericUpDown.IncrementUp = 10;
                        numericUpDown.IncrementDown = 50;
                    }
                    else
                        numericUpDown.Increment = 10;
                }
            }
        }

        /// <summary>
        /// The "cb_" prefix mirrors the "nm_" naming used to map controls back to properties. The
        /// box comes back empty and not yet placed in any panel.
        /// </summary>
        private ComboBox GetComboBox(Wlasciwosc wl)
        {
            ComboBox cb = new ComboBox();
            cb.Name = "cb_" + wl.NazwaAplikacyjna.ToString();
            cb.SelectionChanged += Cb_SelectionChanged;
            return cb;
        }
    }
}
