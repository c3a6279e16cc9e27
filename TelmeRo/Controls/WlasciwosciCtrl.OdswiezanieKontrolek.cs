/*
 * Keeps the property editor's controls in step with the property values held in listaWlasciwosci.
 * When a property changes, OdswiezKontrolke re-evaluates the display conditions of every property
 * listed for it in kolekcjaZaleznosci. It then pushes the new values into controls found by name
 * prefix ("cb_", "nm_", "tb_") in the Grid that is the first child of PanelToFill. SetComboBox
 * fills each combo and picks its selection, and for the fence height it first rebuilds the list of
 * values through PrepareWysokoscOgrodzeniaPosesja. FireEvent and GetListaWlasciwosci derive
 * dependent values (the masking plate, hinges and anchors) before raising WlasciwoscChanged or
 * handing the list out. Style factories and tests on the element prefix letters complete the
 * partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.ProjectClasses.Elementy;

namespace TelmeRo.Controls
{
    /// <summary>
    /// Interaction logic for WlasciwosciCtrl.xaml
    /// </summary>
    public partial class WlasciwosciCtrl : UserControl
    {
        /// <summary>
        /// Chooses the cross-section of the leading post from the opening method, fence type,
        /// pattern and width, then refreshes that post's control. Automatyczny always gives
        /// 140x140. NOFpionowe or Turkus gives 100x100 below 5000 and 140x140 from 5000 up.
        /// NOFpoziome gives 100x100 up to and including 4500. For example, a width of 4800 gives
        /// 100x100 for NOFpionowe but 140x140 for NOFpoziome. Any other combination leaves the
        /// current value unchanged but still refreshes the control.
        /// </summary>
        private void ZmianaSlupaProwadzacego()
        {
            var slupProwadzacyElement = GetWlasciwosc(NazwaWlasciwosciEnum.SlupProwadzacyPrzekroj);
            if (slupProwadzacyElement != null)
            {
                var sposOtw = GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania);
                var rodzOgrodz = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                var wzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                var szerokosc = GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
                // Szerokosc is not part of this null check, so callers rely on it being present
                // whenever the other three properties are.
                if (sposOtw != null && rodzOgrodz != null && wzor != null)
                {
                    if (sposOtw.WartoscWybrana == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        slupProwadzacyElement.WartoscWybrana = WartosciWlasciwosciEnum._140x140;

                    }
                    else if (rodzOgrodz.WartoscWybrana == WartosciWlasciwosciEnum.NOFpionowe || wzor.WartoscWybrana == WartosciWlasciwosciEnum.Turkus)
                    {
                        if (szerokosc.WartoscWybranaDouble < 5000)
                        {
                            slupProwadzacyElement.WartoscWybrana = WartosciWlasciwosciEnum._100x100;
                        }
                        else
                        {
                            slupProwadzacyElement.WartoscWybrana = WartosciWlasciwosciEnum._140x140;
                        }
                    }
                    else if (rodzOgrodz.WartoscWybrana == WartosciWlasciwosciEnum.NOFpoziome)
                    {
                        if (szerokosc.WartoscWybranaDouble <= 4500)
                        {
                            slupProwadzacyElement.WartoscWybrana = WartosciWlasciwosciEnum._100x100;
                        }
                        else
                        {
                            slupProwadzacyElement.WartoscWybrana = WartosciWlasciwosciEnum._140x140;
                        }
                    }
                    OdswiezKontrolke(slupProwadzacyElement);
                }
            }
        }

        /// <summary>
        /// Derived values are filled in first, so the change colouring and the listeners both see
        /// the adjusted BlachaMaskujaca height. The second event argument is always false from this
        /// path.
        /// </summary>
        private void FireEvent()
        {
            FillWyjatkiWlasciwosci();
            bool zaszlyZmiany = OznaczKoloremZmienioneNiezapisaneWlasciwosci();
            if (WlasciwoscChanged != null)
            {
                WlasciwoscChanged(zaszlyZmiany, false);
            }
        }

        /// <summary>
        /// Sets the masking plate height to the fence height minus 1200, but only when at least one
        /// of its values currently meets its condition. For example, a Wysokosc of 1800 gives 600.
        /// Only the first BlachaMaskujaca entry in the list is used.
        /// </summary>
        private void FillWyjatkiWlasciwosci()
        {
            var listaZalezna = listaWlasciwosci.Where(r => r.NazwaAplikacyjna.Equals(NazwaWlasciwosciEnum.BlachaMaskujaca));
            if (listaZalezna.Any())
            {
                if (listaZalezna.First().listaWartosci.Any(r => r.WarunekSpelniony))
                {
                    var wysokoscWlasc = GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc); listaZalezna.First().WartoscWybranaDouble = wysokoscWlasc.WartoscWybranaDouble - 1200;
                }
            }
        }

        /// <summary>
        /// Propagates a change of one property to all of its dependants. For each dependant, it
        /// recomputes WarunekSpelniony on every value from a dictionary of the current values the
        /// condition needs, then updates the matching control. A hidden dependant with no control
        /// is instead forced onto a value whose condition holds.
        /// </summary>
        private void OdswiezKontrolke(NazwaWlasciwosciEnum nazwaWlasciwoscizmieniona)
        {
            var wlasciwoscModyfikujaca = this[nazwaWlasciwoscizmieniona];
            if (wlasciwoscModyfikujaca != null)
            {
                if (kolekcjaZaleznosci.ContainsKey(nazwaWlasciwoscizmieniona))
                {
                    // The list in kolekcjaZaleznosci gives the order in which dependants are
                    // refreshed. A dependant missing from the indexer is skipped.
                    foreach (var naz in kolekcjaZaleznosci[nazwaWlasciwoscizmieniona])
                    {
                        var wl = this[naz];
                        if (wl == null) continue;
                        // The lock is cleared to Brak when the opening method switches to
                        // PodNaped, but only if the previous opening method stored in
                        // ApplicationSettings contains "Reczna".
                        if (naz == NazwaWlasciwosciEnum.Zamek && wlasciwoscModyfikujaca != null && wlasciwoscModyfikujaca.WartoscWybrana == WartosciWlasciwosciEnum.PodNaped)
                        {
                            if (wl != null && wl.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                            {
                                if (ApplicationSettings.poprzedniSposobOtwierania.Contains("Reczna"))
                                {
                                    wl.WartoscWybrana = WartosciWlasciwosciEnum.Brak;
                                }
                            }
                        }
                        foreach (var item in wl.listaWartosci)
                        {
                            var listaNazw = item.GetListaPotrzebnychWartosciDoWarunku();
                            if (listaNazw != null && listaNazw.Count > 0)
                            {
                                // Dictionary.Add throws on a repeated key, so the list of names
                                // returned for one condition must not name the same property
                                // twice.
                                Dictionary<NazwaWlasciwosciEnum, object> lista = new Dictionary<NazwaWlasciwosciEnum, object>();
                                foreach (var item1 in listaNazw)
                                {
                                    // The changed property is read from wlasciwoscModyfikujaca
                                    // rather than looked up again. Its value is boxed by type: an
                                    // enum for Lancuch, a double for Zakres and text for
                                    // WartoscTekstowa. Any other type adds no entry.
                                    if (wlasciwoscModyfikujaca.NazwaAplikacyjna == item1)
                                    {
                                        if (wlasciwoscModyfikujaca.Typ == TypWlasciwosci.Lancuch)
                                        {
                                            lista.Add(nazwaWlasciwoscizmieniona, wlasciwoscModyfikujaca.WartoscWybrana);
                                        }
                                        else if (wlasciwoscModyfikujaca.Typ == TypWlasciwosci.Zakres)
                                        {
                                            lista.Add(nazwaWlasciwoscizmieniona, wlasciwoscModyfikujaca.WartoscWybranaDouble);
                                        }
                                        else if (wlasciwoscModyfikujaca.Typ == TypWlasciwosci.WartoscTekstowa)
                                        {
                                            lista.Add(nazwaWlasciwoscizmieniona, wlasciwoscModyfikujaca.WartoscWybranaTekst);
                                        }
                                    }
                                    else
                                    {
                                        var wlas = GetWlasciwosc(item1);
                                        if (wlas != null)
                                        {

                                            if (wlas.Typ == TypWlasciwosci.Lancuch)
                                            {
                                                lista.Add(item1, wlas.WartoscWybrana);
                                            }
                                            else if (wlas.Typ == TypWlasciwosci.Zakres)
                                            {
                                                lista.Add(item1, wlas.WartoscWybranaDouble);
                                            }
                                            else if (wlas.Typ == TypWlasciwosci.WartoscTekstowa)
                                            {
                                                lista.Add(item1, wlas.WartoscWybranaTekst);
                                            }
                                        }
                                        else
                                        {
                                            // A property absent from this element still gets a
                                            // value for these names: Brak for the fill variant and
                                            // closed construction, and a width of 2500 when the
                                            // default-values version is active. Other absent names
                                            // are left out of the dictionary.
                                            if (item1 == NazwaWlasciwosciEnum.WariantWypelnienia || item1 == NazwaWlasciwosciEnum.KonstrukcjaZamknieta)
                                            {
                                                lista.Add(item1, WartosciWlasciwosciEnum.Brak);
                                            }

                                            if (item1 == NazwaWlasciwosciEnum.Szerokosc && wersjaWlasciwosciDomyslne)
                                            {
                                                lista.Add(item1, 2500);
                                            }
                                        }
                                    }
                                }
                                // The non-short-circuit & means CzyRekordSpelniaWarunek runs even
                                // for values with Wyswietlic false. Only values that are
                                // displayable and meet their condition become selectable.
                                item.WarunekSpelniony = (item.Wyswietlic & item.CzyRekordSpelniaWarunek(lista));
                            }
                        }
                        if (wl.Typ == TypWlasciwosci.Lancuch)
                        {
                            // Controls are matched by the prefix plus the enum name of the
                            // property, which is the same naming that GetTextBlock uses with its
                            // "txb_" prefix.
                            var cb = FindComboBox("cb_" + wl.NazwaAplikacyjna.ToString());
                            if (cb != null)
                            {
                                SetComboBox(ref cb, wl);
                            }
                            else
                            {
                                // With no combo on screen, the property is changed directly only
                                // when it is hidden. If its current value is no longer allowed,
                                // the first allowed value is taken. The recursive call then
                                // refreshes that property's own dependants. If nothing is allowed,
                                // the value falls back to Brak without recursing.
                                if ((kolekcjaZaleznosci.ContainsKey(naz) && wl.Widoczna == 0) || wl.WidocznaWstaw == 0)
                                {
                                    var state = wl.listaWartosci.Where(r => r.WarunekSpelniony);
                                    if (state.Any())
                                    {
                                        if (!state.ToList().Where(r => r.NazwaAplikacyjna == wl.WartoscWybrana).Any())
                                        {
                                            wl.SetWartoscWybranaLancuch(state.First().NazwaAplikacyjna);
                                            OdswiezKontrolke(naz);
                                        }
                                    }
                                    else
                                    {
                                        wl.SetWartoscWybranaLancuch(WartosciWlasciwosciEnum.Brak);
                                    }
                                }
                            }
                        }
                        else if (wl.Typ == TypWlasciwosci.Zakres)
                        {
                            var nm = FindNumericUpDown("nm_" + wl.NazwaAplikacyjna.ToString());
                            if (nm != null)
                            {
                                SetNumericUpDown(ref nm, wl);
                            }
                        }
                        else if (wl.Typ == TypWlasciwosci.WartoscTekstowa)
                        {
                            var tb = FindTextBox("tb_" + wl.NazwaAplikacyjna.ToString());
                            if (tb != null)
                            {
                                SetTextBox(ref tb, wl);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Odswież kontrolke uwzględniająć walidacje warunków wyświetlania. Metoda wykorzystywana przy wstawianiu domyślnych.
        /// </summary>
        private void OdswiezKontrolkeBezBazy(NazwaWlasciwosciEnum nazwaWlasciwosci)
        {
            // Only writes this one property's current state into its control. It does not evaluate
            // conditions or touch dependants, unlike OdswiezKontrolke.
            var wlasciwosc = this[nazwaWlasciwosci];
            if (wlasciwosc != null)
            {
                if (wlasciwosc.Typ == TypWlasciwosci.Lancuch)
                {
                    var cb = FindComboBox("cb_" + wlasciwosc.NazwaAplikacyjna.ToString());
                    if (cb != null)
                    {
                        SetComboBox(ref cb, wlasciwosc);
                    }
                }
                else if (wlasciwosc.Typ == TypWlasciwosci.Zakres)
                {
                    var nm = FindNumericUpDown("nm_" + wlasciwosc.NazwaAplikacyjna.ToString());
                    if (nm != null)
                    {
                        SetNumericUpDown(ref nm, wlasciwosc);
                    }
                }
                else if (wlasciwosc.Typ == TypWlasciwosci.WartoscTekstowa)
                {
                    var tb = FindTextBox("tb_" + wlasciwosc.NazwaAplikacyjna.ToString());
                    if (tb != null)
                    {
                        SetTextBox(ref tb, wlasciwosc);
                    }
                }
            }
        }

        /// <summary>
        /// This lookup and the two below search only the direct children of the Grid at
        /// PanelToFill.Children[0]. Each returns the first control of the requested type whose Name
        /// matches, or null. An empty panel also gives null, and controls nested deeper in the Grid
        /// are not found.
        /// </summary>
        System.Windows.Controls.ComboBox FindComboBox(string nazwa)
        {
            if (PanelToFill.Children.Count == 0) return null;
            Grid gd = (PanelToFill.Children[0] as Grid);
            foreach (var item in (gd.Children))
            {
                if (item is ComboBox)
                {
                    if ((item as ComboBox).Name == nazwa)
                    {
                        return item as ComboBox;
                    }
                }
            }
            return null;

        }
        NumericUpDown FindNumericUpDown(string nazwa)
        {
            if (PanelToFill.Children.Count == 0) return null;
            Grid gd = (PanelToFill.Children[0] as Grid);
            foreach (var item in (gd.Children))
            {
                if (item is NumericUpDown)
                {
                    if ((item as NumericUpDown).Name == nazwa)
                    {
                        return item as NumericUpDown;
                    }
                }
            }
            return null;

        }

        System.Windows.Controls.TextBox FindTextBox(string nazwa)
        {
            if (PanelToFill.Children.Count == 0) return null;
            Grid gd = (PanelToFill.Children[0] as Grid);
            foreach (var item in (gd.Children))
            {
                if (item is System.Windows.Controls.TextBox)
                {
                    if ((item as System.Windows.Controls.TextBox).Name == nazwa)
                    {
                        return item as System.Windows.Controls.TextBox;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Rebuilds wl's value list as one entry per allowed fence height and selects the height
        /// nearest the current fence height. The first existing entry is used as a template, so wl
        /// must have at least one value.
        /// </summary>
        private void PrepareWysokoscOgrodzeniaPosesja(Wlasciwosc wl)
        {
            Wlasciwosc wlasciwoscWysokosc = GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
            if (wlasciwoscWysokosc == null)
            {
                return;
            }

            WartosciWlasciwosci wartPojedyncza = wlasciwoscWysokosc.GetWartoscPojedynczaForZakres();
            if (wartPojedyncza == null)
            {
                return;
            }

            // When the single range value of Wysokosc is conditioned on SystemUniwersalny, its
            // range is overwritten to 1350–1650. This changes that shared value object for later
            // readers too.
            if (wartPojedyncza.Warunek.Contains("RodzajOgrodzenia = 'SystemUniwersalny'"))
            {
                wartPojedyncza.ZakresOd = 1350;
                wartPojedyncza.ZakresDo = 1650;
            }

            // The reference height is the chosen Wysokosc if there is one, otherwise its default,
            // otherwise 1500.
            double wysokoscOgrodzenia = 1500;
            if (wlasciwoscWysokosc.CzyJestWartoscWybranaDouble())
            {
                wysokoscOgrodzenia = wlasciwoscWysokosc.WartoscWybranaDouble;
            }
            else if (wlasciwoscWysokosc.IsWartoscDomyslnaDouble())
            {
                wysokoscOgrodzenia = wlasciwoscWysokosc.GetWartoscDomyslnaDouble();
            }

            WartosciWlasciwosci workCopyOfElement = wl.listaWartosci.First().Copy();
            wl.listaWartosci.Clear();
            // Starting minRoznica at the reference height means an item is accepted only if it
            // lies within that distance. Because the test is <=, a tie goes to the later item. For
            // example, with a reference of 1575 and heights 1350, 1500 and 1650, the differences
            // are 225, 75 and 75, so 1650 is selected.
            double minRoznica = wysokoscOgrodzenia;
            WartosciWlasciwosciEnum enumWartoscDoUstawienia = WartosciWlasciwosciEnum.Brak;
            List<double> listaWysokosci = ZwrocListeWysokosci(wartPojedyncza);
            if (listaWysokosci != null)
            {
                foreach (var item in listaWysokosci)
                {
                    WartosciWlasciwosci newElementWlasciwosci = workCopyOfElement.Copy();
                    newElementWlasciwosci.Wartosc = item.ToString();
                    // Each height's text must name an existing enum member after "wysOgro_". For
                    // example, 1500 gives wysOgro_1500. Enum.Parse throws ArgumentException
                    // otherwise.
                    newElementWlasciwosci.NazwaAplikacyjna = (WartosciWlasciwosciEnum)System.Enum.Parse(typeof(WartosciWlasciwosciEnum), "wysOgro_" + item.ToString());
                    // LP numbers the new entries 1, 2, 3… in the order they are added, because the
                    // list was cleared above.
                    newElementWlasciwosci.LP = wl.listaWartosci.Count + 1;
                    if (Math.Abs(wysokoscOgrodzenia - item) <= minRoznica) // <= dlatego, że jeśli wartość domyślna będzie np 700 
                    {                                                      // a jeśli w liście będzie 500 (minRoznica = 200) i 1000 (minRoznica = 300) to 1000 wartość nie nadpisze 500.
                        enumWartoscDoUstawienia = newElementWlasciwosci.NazwaAplikacyjna;
                        minRoznica = Math.Abs(wysokoscOgrodzenia - item);
                    }
                    wl.listaWartosci.Add(newElementWlasciwosci);
                }
            }
            else
            {
                // Without an explicit list of heights, the range is stepped by skok, inclusive of
                // both ends. For example, 1350 to 1650 by 150 gives 1350, 1500 and 1650. If
                // ZakresOd exceeds ZakresDo, the list stays empty and nothing is selected.
                for (int i = wartPojedyncza.ZakresOd; i <= wartPojedyncza.ZakresDo; i += wartPojedyncza.skok)
                {
                    WartosciWlasciwosci newElementWlasciwosci = workCopyOfElement.Copy();
                    newElementWlasciwosci.Wartosc = i.ToString();
                    newElementWlasciwosci.NazwaAplikacyjna = (WartosciWlasciwosciEnum)System.Enum.Parse(typeof(WartosciWlasciwosciEnum), "wysOgro_" + i.ToString());
                    newElementWlasciwosci.LP = wl.listaWartosci.Count + 1;
                    if (Math.Abs(wysokoscOgrodzenia - i) <= minRoznica) // <= dlatego, że jeśli wartość domyślna będzie np 700 
                    {                                                   // a jeśli w liście będzie 500 (minRoznica = 200) i 1000 (minRoznica = 300) to 1000 wartość nie nadpisze 500.
                        enumWartoscDoUstawienia = newElementWlasciwosci.NazwaAplikacyjna;
                        minRoznica = Math.Abs(wysokoscOgrodzenia - i);
                    }
                    wl.listaWartosci.Add(newElementWlasciwosci);
                }
            }

            if (enumWartoscDoUstawienia != WartosciWlasciwosciEnum.Brak)
            {
                wl.SetWartoscWybranaLancuch(enumWartoscDoUstawienia);
            }
        }

        /// <summary>
        /// Fills a combo from wl and chooses what it shows. A valid chosen value is shown in black.
        /// An invalid chosen value shows red with the first item, or the preferred fallback for
        /// Kolor and Daszek. Otherwise a valid default is used, and failing that the first item.
        /// </summary>
        private void SetComboBox(ref ComboBox cb, Wlasciwosc wl)
        {
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscOgrodzeniaPosesja && wl.Widoczna == 1)
            {
                // The old source is detached before PrepareWysokoscOgrodzeniaPosesja clears and
                // refills wl's values, so the combo is not bound to a list that is being rebuilt.
                cb.ItemsSource = null;
                PrepareWysokoscOgrodzeniaPosesja(wl);
            }

            var lista = wl.GetWartoscForCombo();
            // GetWartoscForCombo returns key/value pairs, so the combo's SelectedValue is the enum
            // key while the value is the text shown.
            cb.SelectedValuePath = "Key";
            cb.DisplayMemberPath = "Value";
            cb.ItemsSource = lista;
            // More than 15 entries caps the drop-down at 184 pixels so that a long list scrolls.
            if (lista.Count > 15)
                cb.MaxDropDownHeight = 184;

            if (wl.WartoscWybrana != WartosciWlasciwosciEnum.Brak && lista.ContainsKey(wl.WartoscWybrana))
            {
                cb.SelectedValue = wl.WartoscWybrana;
                cb.Foreground = Brushes.Black;
            }
            else if (wl.WartoscWybrana != WartosciWlasciwosciEnum.Brak && lista.ContainsKey(wl.WartoscWybrana) == false && lista.Count > 0)
            {
                cb.Foreground = Brushes.Red;
                cb.SelectedIndex = 0;

                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Kolor && lista.Count > 1 && lista.ContainsKey(WartosciWlasciwosciEnum.RAL7016POLYSK))
                {
                    cb.SelectedValue = WartosciWlasciwosciEnum.RAL7016POLYSK;
                }
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Daszek && lista.Count > 1 && lista.ContainsKey(WartosciWlasciwosciEnum.D6Zaslepka))
                {
                    cb.SelectedValue = WartosciWlasciwosciEnum.D6Zaslepka;
                }
            }
            else if (wl.IsWartoscDomyslna() && lista.ContainsKey(wl.GetEnumWartoscDomyslna()))
            {
                //zależne wlasciwosci muszą mieć wartość domyślną -  w przypadku PS i PP także domyslna wartość moze byc odczytywana bezposrednio z tekstu w kontrolce
                cb.SelectedValue = wl.GetEnumWartoscDomyslna();
            }
            else
            {
                if (cb.Items.Count > 0)
                {
                    if (wl.WartoscWybrana != WartosciWlasciwosciEnum.Brak && lista.ContainsKey(wl.WartoscWybrana) == false)
                    {
                        //zmiana sposobu otwierania na mniejszy tylko uzupełnianie combo
                        cb.Foreground = Brushes.Red;
                    }
                    else
                    {
                        cb.Foreground = Brushes.Black;
                    }
                    cb.SelectedIndex = 0;
                }
            }

            // A combo with one entry or none is disabled, since there is nothing to choose
            // between. The property is then passed to ShowGridRow.
            cb.IsEnabled = cb.Items.Count > 1;
            ShowGridRow(wl);
        }

        /// <summary>
        /// Tworzy TextBlock
        /// </summary>
        private TextBlock GetTextBlock(Wlasciwosc wl)
        {
            TextBlock tb = new TextBlock();
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.NazwaUlicy2)
            { //nazwa ulicy 2 to grupa właściwości bez wyświetlania nazwy
                tb.Text = string.Empty;
            }
            else
            {
                tb.Text = wl.GetStringToDisplay();
            }
            // The "txb_" prefix keeps labels distinct from the "cb_", "nm_" and "tb_" names that
            // the Find methods look for.
            tb.Name = "txb_" + wl.NazwaAplikacyjna.ToString();
            return tb;
        }

        private Style GetGridStyle()
        {
            Style st = new Style(typeof(Grid));
            // The bottom margin of 10 separates consecutive property rows.
            st.Setters.Add(new Setter(Grid.MarginProperty, new Thickness() { Left = 0, Top = 0, Right = 0, Bottom = 10 }));
            st.Setters.Add(new Setter(Grid.VerticalAlignmentProperty, VerticalAlignment.Stretch));
            st.Setters.Add(new Setter(Grid.HorizontalAlignmentProperty, HorizontalAlignment.Stretch));
            return st;
        }

        private Style GetTextBlockStyle()
        {
            Style st = new Style(typeof(TextBlock));
            st.Setters.Add(new Setter(TextBlock.MarginProperty, new Thickness() { Left = 0, Top = 4, Right = 0, Bottom = 4 }));
            st.Setters.Add(new Setter(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Stretch));
            st.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap));
            return st;
        }

        private Style GetComboBoxStyle()
        {
            Style st = new Style(typeof(ComboBox));
            // TextBox.MarginProperty is the inherited FrameworkElement.MarginProperty, so this
            // setter applies to the ComboBox as well.
            st.Setters.Add(new Setter(TextBox.MarginProperty, new Thickness() { Left = 0, Top = 4, Right = 2, Bottom = 4 }));
            st.Setters.Add(new Setter(ComboBox.VerticalAlignmentProperty, VerticalAlignment.Center));
            st.Setters.Add(new Setter(ComboBox.VerticalContentAlignmentProperty, VerticalAlignment.Center));
            st.Setters.Add(new Setter(ComboBox.HorizontalAlignmentProperty, HorizontalAlignment.Stretch));
            return st;
        }

        private Style GetNumericUpDownStyle()
        {
            Style st = new Style(typeof(NumericUpDown));
            st.Setters.Add(new Setter(NumericUpDown.MarginProperty, new Thickness() { Left = 0, Top = 4, Right = 2, Bottom = 4 }));
            st.Setters.Add(new Setter(NumericUpDown.HorizontalAlignmentProperty, HorizontalAlignment.Stretch));
            return st;
        }

        /// <summary>
        /// Normalises each property's chosen value and recomputes the hinge-related choices before
        /// returning. It returns the control's own list instance, so callers see and share later
        /// changes.
        /// </summary>
        public List<Wlasciwosc> GetListaWlasciwosci()
        {
            listaWlasciwosci.ForEach(r => r.CheckWartoscWybrana());
            UstawZawiasy();
            return listaWlasciwosci;
        }

        /// <summary>
        /// Empties and returns the same list instance that GetListaWlasciwosci hands out.
        /// </summary>
        public List<Wlasciwosc> ClearListaWlasciwosci()
        {
            listaWlasciwosci.Clear();
            return listaWlasciwosci;
        }

        /// <summary>
        /// Derives the post flag value and, for glued hinges or channel strip mounting, the anchor
        /// or strip variant from RodzajZawiasow and ListwaCeownikowa.
        /// </summary>
        public void UstawZawiasy()
        {
            Wlasciwosc wlasc;
            if ((wlasc = GetWlasciwosc(NazwaWlasciwosciEnum.SlupBramowyFurtkowy)) != null)
            {
                // Reflects the SlupBramowyFurtkowy flag as Tak or Nie.
                wlasc.WartoscWybrana = SlupBramowyFurtkowy ? WartosciWlasciwosciEnum.Tak : WartosciWlasciwosciEnum.Nie;
            }

            if ((wlasc = GetWlasciwosc(NazwaWlasciwosciEnum.TypMontazu)) != null)
            {
                if (wlasc.WartoscWybrana == WartosciWlasciwosciEnum.ZawiasyWklejane || wlasc.WartoscWybrana == WartosciWlasciwosciEnum.ListwaCeownikowa)
                {
                    Wlasciwosc wlKotwa = GetWlasciwosc(NazwaWlasciwosciEnum.KotwaWklejana);
                    Wlasciwosc wlListwa = GetWlasciwosc(NazwaWlasciwosciEnum.ListwaCeownikowa);

                    // RodzajZawiasow is recomputed from a copy of the active element carrying a
                    // copy of the current property list. When there is no active element, the
                    // previous RodzajZawiasow is kept.
                    if (aktywnyElement != null)
                    {

                        Element newElement = aktywnyElement.Copy();

                        newElement.ListaWlasciwosci = listaWlasciwosci.Copy();
                        RodzajZawiasow = newElement.GetRodzajZawiasow();
                    }

                    // M16 and M20 map to their anchors, and any other hinge type clears the anchor
                    // to Brak.
                    if (wlasc.WartoscWybrana == WartosciWlasciwosciEnum.ZawiasyWklejane && wlKotwa != null)
                    {
                        if (RodzajZawiasow == "M16")
                        {
                            wlKotwa.WartoscWybrana = WartosciWlasciwosciEnum.KotwaM16;
                        }
                        else if (RodzajZawiasow == "M20")
                        {
                            wlKotwa.WartoscWybrana = WartosciWlasciwosciEnum.KotwaM20;
                        }
                        else
                        {
                            wlKotwa.WartoscWybrana = WartosciWlasciwosciEnum.Brak;
                        }
                    }
                    else if (wlasc.WartoscWybrana == WartosciWlasciwosciEnum.ListwaCeownikowa && wlListwa != null)
                    {
                        // The strip variant needs both a known profile ("60x20x2.0" or
                        // "60x20x3.0") and a known hinge type. For example, "60x20x3.0" with M20
                        // gives ListwaCeownikowa_60_20_3_0_M20. Any other pair gives Brak.
                        if (ListwaCeownikowa == "60x20x2.0" && RodzajZawiasow == "M16")
                        {
                            wlListwa.WartoscWybrana = WartosciWlasciwosciEnum.ListwaCeownikowa_60_20_2_0_M16;
                        }
                        else if (ListwaCeownikowa == "60x20x2.0" && RodzajZawiasow == "M20")
                        {
                            wlListwa.WartoscWybrana = WartosciWlasciwosciEnum.ListwaCeownikowa_60_20_2_0_M20;
                        }
                        else if (ListwaCeownikowa == "60x20x3.0" && RodzajZawiasow == "M16")
                        {
                            wlListwa.WartoscWybrana = WartosciWlasciwosciEnum.ListwaCeownikowa_60_20_3_0_M16;
                        }
                        else if (ListwaCeownikowa == "60x20x3.0" && RodzajZawiasow == "M20")
                        {
                            wlListwa.WartoscWybrana = WartosciWlasciwosciEnum.ListwaCeownikowa_60_20_3_0_M20;
                        }
                        else
                        {
                            wlListwa.WartoscWybrana = WartosciWlasciwosciEnum.Brak;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches every combo's items and collapses every numeric up-down in the first Grid.
        /// PanelToFill must have at least one child. If that child is not a Grid or has no
        /// children, nothing happens.
        /// </summary>
        public void ClearValues()
        {
            if (PanelToFill.Children[0] is Grid c && c.Children.Count != 0)
            {
                foreach (var item in c.Children)
                {
                    if (item is System.Windows.Controls.ComboBox comboBox)
                    {
                        comboBox.ItemsSource = null;
                    }
                    if (item is Controls.NumericUpDownCtrl.NumericUpDown upDownCtrl)
                    {
                        upDownCtrl.SetVisibility(Visibility.Collapsed);
                    }
                }

                // The second pass clears any combo that has regained an ItemsSource after the
                // first pass.
                foreach (var item in c.Children)
                {
                    if (item is System.Windows.Controls.ComboBox comboBox && comboBox.ItemsSource != null)
                    {
                        comboBox.ItemsSource = null;
                    }
                }
            }
        }

        /// <summary>
        /// This test and the four below look for one letter anywhere in prefixElementu, so a prefix
        /// containing several letters can make more than one of them true.
        /// </summary>
        private bool IsBramaPrzesuwna()
        {
            return prefixElementu.Contains("P");
        }

        private bool IsBramaDwuskrzydlowa()
        {
            return prefixElementu.Contains("D");
        }

        private bool IsFurtka()
        {
            return prefixElementu.Contains("F");
        }

        private bool IsPrzeslo()
        {
            return prefixElementu.Contains("E");
        }
        private bool IsSlupStalowy()
        {
            return prefixElementu.Contains("S");
        }
    }
}
