/*
 * Adds horizontal separator rows to a two-column property grid, builds and validates the text
 * boxes for house number and street name, and creates numeric up-down controls. The type of
 * control is encoded in each control's Name ("tb_" or "nm_" plus the property enum name), and
 * Tb_TextChanged and GetNazwaWlasciwosciByTextBox parse that Name back into the enum to find the
 * matching Wlasciwosc. GetTextBox must run before SetTextBox, because SetTextBox reads the Name
 * that GetTextBox assigns to decide which validation handlers to attach. Input limits and rejected
 * pastes are reported through BladWalidacjiPola. Text edits are written back to the property
 * model, which then refreshes dependent controls and raises FireEvent.
 */
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TelmeRo.Controls
{
    public partial class WlasciwosciCtrl : UserControl
    {
        /// <summary>
        /// Inserts one separator row before certain properties, when the grid is being built
        /// outside insert mode. The set of properties that get a separator depends first on whether
        /// this control is named "InformacjeWlasciwosci", and otherwise on the element prefix
        /// letter. On a match, one RowDefinition named "gridRow_&lt;property&gt;_Sep" is appended,
        /// and a Separator is placed in each of columns 0 and 1 at rowIndex. rowIndex is passed by
        /// ref, so the caller's next row lands below the separator. The separator lines up with its
        /// own row only when rowIndex equals the row count before the append.
        /// </summary>
        private void SetSeparator(Grid gridMain, Wlasciwosc wl, ref int rowIndex, bool rowVisibility)
        {
            // In insert mode no separators are added at all, and rowIndex is left unchanged.
            if (wersjaWstaw)
                return;

            // Only rows whose Height equals an Auto GridLength are considered by the duplicate
            // check further down. The query is lazy, so it is evaluated against the grid's rows as
            // they stand at each Count() call.
            var wierszeSeparator = gridMain.RowDefinitions.Where(r => r.Height == new GridLength(5, GridUnitType.Auto));
            string nazwa = "gridRow_" + wl.NazwaAplikacyjna + "_Sep";

            // The control name takes precedence: when it is "InformacjeWlasciwosci", only
            // IloscCeownikow and WymiarPodmurowki get separators, whatever the prefix is.
            if (Name.Equals("InformacjeWlasciwosci"))
            {
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IloscCeownikow || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.WymiarPodmurowki)
                {
                    // Skips the separator when the last matching row is already a separator row,
                    // so two separator rows are not stacked back to back; rowIndex then stays
                    // unchanged.
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    // Visibility is applied before the row is added, so the separator row starts
                    // out in the same visible or hidden state that the caller requested.
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    // Advancing rowIndex keeps the caller's row counter in step with the row just
                    // appended.
                    rowIndex++;
                    return;
                }
            }
            else if (prefixElementu.Equals("P"))
            {
                // Prefix "P" has the largest list of triggering properties. Any property not
                // listed adds no row and leaves rowIndex as it was.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IloscCeownikow
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KierunekOtwierania
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.PilotyDodatkoweIlosc
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupProwadzacyKolorLed
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Najazd
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SlupNajazdowyTypStopy
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SzerokoscSkrzynki)
                {
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    rowIndex++;
                    return;
                }
            }
            else if (prefixElementu.Equals("D"))
            {
                // Prefix "D" shares IloscCeownikow, KierunekOtwierania, PilotyDodatkoweIlosc and
                // SzerokoscSkrzynki with "P", and adds SkrzydloCzynneSzerokosc and TypMontazu.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IloscCeownikow
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KierunekOtwierania
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.PilotyDodatkoweIlosc
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.TypMontazu
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SzerokoscSkrzynki)
                {
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    rowIndex++;
                    return;
                }
            }
            else if (prefixElementu.Equals("E"))
            {
                // For prefix "E", the separator goes before mounting and foundation-depth
                // properties, SzerokoscSkrzynki and OdsuniecieOdRzednej0.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.UchwytMontazowy || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SzerokoscSkrzynki || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.OdsuniecieOdRzednej0)
                {
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    rowIndex++;
                    return;
                }
            }
            else if (prefixElementu.Equals("S"))
            {
                // For prefix "S", only the two colour properties, Kolor and KolorLed, start a new
                // separated section.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Kolor || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KolorLed)
                {
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    rowIndex++;
                    return;
                }
            }
            else if (prefixElementu.Equals("C"))
            {
                // For prefix "C", separators start before Przetloczenie, RodzajOdbiornika, Adapter
                // and SterownikLED.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przetloczenie
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajOdbiornika
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Adapter
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SterownikLED)
                {
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    rowIndex++;
                    return;
                }
            }
            else if (prefixElementu.Equals("F"))
            {
                // The "F" branch is the last one and needs no early return, since nothing follows
                // it in the method. An unrecognised prefix falls through every branch and adds
                // nothing.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IloscCeownikow
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.KierunekOtwierania
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Klamka
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Samozamykacz
                    || wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.SzerokoscSkrzynki)
                {
                    if (wierszeSeparator.Count() > 0 && wierszeSeparator.ElementAt(wierszeSeparator.Count() - 1).Name.Contains("Sep"))
                        return;
                    RowDefinition wierszSeparatora = new RowDefinition();
                    SetRowVisibility(wierszSeparatora, rowVisibility);
                    wierszSeparatora.Name = nazwa;
                    gridMain.RowDefinitions.Add(wierszSeparatora);
                    Separator separatorLewy = new Separator();
                    gridMain.Children.Add(separatorLewy);
                    Grid.SetRow(separatorLewy, rowIndex);
                    Grid.SetColumn(separatorLewy, 0);
                    Separator separatorPrawy = new Separator();
                    gridMain.Children.Add(separatorPrawy);
                    Grid.SetRow(separatorPrawy, rowIndex);
                    Grid.SetColumn(separatorPrawy, 1);
                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Builds a fresh TextBox style on each call: 4-unit top and bottom margins, 2 on the right
        /// and none on the left, vertically centred content, and stretching across the column. It
        /// is returned as object, so callers cast or assign it to a Style property.
        /// </summary>
        private object GetTextBoxStyle()
        {
            var style = new Style(typeof(TextBox));
            Thickness topThickness = new Thickness
            {
                Left = 0,
                Top = 4,
                Right = 2,
                Bottom = 4
            };
            style.Setters.Add(new Setter(Control.MarginProperty, topThickness));
            style.Setters.Add(new Setter(Control.VerticalAlignmentProperty, VerticalAlignment.Center));
            style.Setters.Add(new Setter(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center));
            style.Setters.Add(new Setter(Control.HorizontalAlignmentProperty, HorizontalAlignment.Stretch));
            return style;
        }

        /// <summary>
        /// Loads the property's current text into the box and then attaches input rules based on
        /// the property decoded from tb's Name. Because the box from GetTextBox already has
        /// TextChanged wired, assigning Text here raises Tb_TextChanged with the same value.
        /// </summary>
        private void SetTextBox(ref TextBox tb, Wlasciwosc wl)
        {
            tb.Text = wl.WartoscWybranaTekst;
            // House numbers are upper-cased as typed. Spaces and Escape are blocked, only letters
            // and digits are accepted, and pastes are checked by Tb_NumerDomu_Pasting.
            if (GetNazwaWlasciwosciByTextBox(tb) == NazwaWlasciwosciEnum.NumerDomu)
            {
                tb.PreviewKeyDown += Tb_NumerDomu_PreviewKeyDown;
                tb.PreviewTextInput += Tb_NumerDomu_PreviewTextInput;
                tb.CharacterCasing = CharacterCasing.Upper;
                DataObject.AddPastingHandler(tb, Tb_NumerDomu_Pasting);
            }

            // Both street-name properties share the same limit: MaxLength caps typed and pasted
            // text at NazwaUlicyMaksymalnaIloscZnakow, and the handlers add an error message when
            // the cap is reached.
            if (GetNazwaWlasciwosciByTextBox(tb) == NazwaWlasciwosciEnum.NazwaUlicy || GetNazwaWlasciwosciByTextBox(tb) == NazwaWlasciwosciEnum.NazwaUlicy2)
            {
                tb.PreviewKeyDown += Tb_NazwaUlicyPreviewKeyDown;
                tb.PreviewTextInput += Tb_NazwaUlicy_PreviewTextInput;
                tb.CharacterCasing = CharacterCasing.Upper;
                tb.MaxLength = NazwaUlicyMaksymalnaIloscZnakow;
            }
            // Shows the grid row for this property after the box has been configured.
            ShowGridRow(wl);
        }

        private void Tb_NazwaUlicy_Pasting(object sender, DataObjectPastingEventArgs e)
        {
        }

        /// <summary>
        /// Blocks a space that would push the street name past its limit. The count is the current
        /// length minus the selected text, which a keystroke replaces, plus one. For example, with
        /// a limit of 30, 30 characters typed and nothing selected, 30 - 0 + 1 = 31 exceeds 30, so
        /// the space is swallowed and an error is shown. With 5 of those characters selected, it is
        /// 26, so the space is allowed.
        /// </summary>
        private void Tb_NazwaUlicyPreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (e.Key == Key.Space)
            {
                if (tb.Text.Length - tb.SelectedText.Length + 1 > NazwaUlicyMaksymalnaIloscZnakow)
                {
                    e.Handled = true;
                    BladWalidacjiPola("OsiagnietoMaksymalnaLiczbeZnakow");
                }
            }
            else if (e.Key == Key.Escape)
                e.Handled = true;
        }

        /// <summary>
        /// Rejects typed text once the street name is at its limit, unless some text is selected,
        /// because typing then replaces the selection instead of growing the text.
        /// </summary>
        private void Tb_NazwaUlicy_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb.Text.Length >= NazwaUlicyMaksymalnaIloscZnakow && tb.SelectedText.Length == 0)
            {
                e.Handled = true;
                BladWalidacjiPola("OsiagnietoMaksymalnaLiczbeZnakow");
            }
        }

        /// <summary>
        /// Accepts a pasted house number only when all three checks pass: the text is shorter than
        /// 4 characters, it is purely ASCII letters and digits, and the resulting length fits
        /// NumerDomuMaksymalnaIloscZnakow. An empty paste fails the regex, because "+" needs at
        /// least one character. For example, with "12" in the box and nothing selected, pasting
        /// "AB" gives 2 - 0 + 2 = 4, which must not exceed the limit.
        /// </summary>
        private void Tb_NumerDomu_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            TextBox tb = sender as TextBox;
            bool isText = false;

            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string wklejonyTekst = e.DataObject.GetData(typeof(string)) as string;
                isText = wklejonyTekst.Length < 4;
                var regex = new Regex("^[a-zA-Z0-9]+$");
                isText = regex.IsMatch(wklejonyTekst) && isText;
                isText = tb.Text.Length - tb.SelectedText.Length + wklejonyTekst.Length <= NumerDomuMaksymalnaIloscZnakow && isText;
                if (!isText)
                {
                    // Cancelling the command stops the paste entirely, so the box keeps its
                    // previous text.
                    e.CancelCommand();
                    BladWalidacjiPola("WklejanaWartoscNieSpelniaWymagan");
                }
            }
        }

        private void Tb_NumerDomu_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Escape)
                e.Handled = true;
        }

        private void Tb_NumerDomu_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the first character of the incoming text is tested, and anything other than a
            // letter or digit is dropped silently without an error message.
            if (!char.IsLetterOrDigit(e.Text, 0))
            {
                e.Handled = true;
            }
            else
            {
                TextBox tb = sender as TextBox;
                double maksLiczbaZnakow = NumerDomuMaksymalnaIloscZnakow;
                // The limit depends on the active element: it is looked up by UIDAktywnegoElementu
                // in the active segment of the project outline, and a PortaLux element uses its
                // own maximum.
                Element element = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementUID(UIDAktywnegoElementu);
                if (element != null && element is PortaLux)
                    maksLiczbaZnakow = NumerDomuMaksymalnaIloscZnakowPortalux;
                // As with street names, a non-empty selection lets input through at the limit,
                // because the typed character replaces the selection.
                if (tb.Text.Length >= maksLiczbaZnakow && tb.SelectedText.Length == 0)
                {
                    e.Handled = true;
                    BladWalidacjiPola("OsiagnietoMaksymalnaLiczbeZnakow");
                }
            }
        }

        /// <summary>
        /// The "tb_" prefix in the Name is what Tb_TextChanged and GetNazwaWlasciwosciByTextBox
        /// strip off to recover the property enum, so the two must stay in step.
        /// </summary>
        private TextBox GetTextBox(Wlasciwosc wl)
        {
            TextBox tb = new TextBox
            {
                Name = "tb_" + wl.NazwaAplikacyjna
            };
            tb.TextChanged += Tb_TextChanged;
            return tb;
        }

        /// <summary>
        /// Writes the edited text into the matching property model, refreshes the affected
        /// controls, applies special-case rules, and raises the control's change event. The value
        /// is stored first, so every later refresh and WyjatkiSpecjalne already see the new text.
        /// </summary>
        private void Tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            NazwaWlasciwosciEnum nazwaWlasciwosci = NazwaWlasciwosciEnum.Brak;
            // Recovers the property from the box Name by trimming the leading "tb_" characters and
            // parsing the rest as the enum name.
            Enum.TryParse(((TextBox)sender).Name.TrimStart("tb_".ToCharArray()), out nazwaWlasciwosci);
            Wlasciwosc wl = this[nazwaWlasciwosci];
            wl.WartoscWybranaTekst = ((TextBox)sender).Text;
            // A house-number edit also refreshes both street-name controls, so they are redrawn
            // whenever the house number changes.
            if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.NumerDomu)
            {
                OdswiezKontrolke(/*Nazwa ulicy*/GetWlasciwosc(NazwaWlasciwosciEnum.NazwaUlicy));
                OdswiezKontrolke(/*Nazwa ulicy2*/GetWlasciwosc(NazwaWlasciwosciEnum.NazwaUlicy2));
            }
            // Only properties registered in kolekcjaZaleznosci trigger a refresh of their
            // dependent controls.
            if (kolekcjaZaleznosci.ContainsKey(nazwaWlasciwosci))
            {
                OdswiezKontrolke(nazwaWlasciwosci);
            }
            WyjatkiSpecjalne(wl);
            FireEvent();
        }

        /// <summary>
        /// Reverses the "tb_" naming from GetTextBox. If parsing fails, the out value is the enum's
        /// default, not an error.
        /// </summary>
        private NazwaWlasciwosciEnum GetNazwaWlasciwosciByTextBox(TextBox textBox)
        {
            NazwaWlasciwosciEnum nazwaWlasciwosci;
            Enum.TryParse(textBox.Name.TrimStart("tb_".ToCharArray()), out nazwaWlasciwosci);
            return nazwaWlasciwosci;
        }

        #region Opcje określonej właściwości

        /// <summary>
        /// Returns true only when SlupBramowyFurtkowy is currently set to Tak. Any other value
        /// returns false.
        /// </summary>
        private bool CzyPokazacNaSlupieOpcjeDodatkoweOtwory()
        {
            if (GetWlasciwosc(NazwaWlasciwosciEnum.SlupBramowyFurtkowy).WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                return true;
            return false;
        }

        #endregion Opcje określonej właściwości

        #region Customowe elementy WlasciwosciCtrl

        /// <summary>
        /// Hands the property list and the current post settings to ValidationService, which
        /// adjusts the starting property list. The using block disposes the service as soon as the
        /// call returns.
        /// </summary>
        [Obsolete]
        private void WyjatkiPoczatkoweListyWlasciwosci()
        {
            using (var vs = new TelmeRo.Walidacje.ValidationService())
            {
                vs.WyjatkiPoczatkoweListyWlasciwosci(listaWlasciwosci, wersjaSzczegoly, prefixElementu, SlupyStalowe, SlupyMurowane, SlupBramowyFurtkowy, SlupPrzeslowy, minimalnyPrzekrojSlupa);
            }
        }

        /// <summary>
        /// Mirrors GetTextBox with an "nm_" prefix, so the numeric control's Name also carries the
        /// property enum name. It stretches to fill its column and reports changes through
        /// Nm_ValueChanged.
        /// </summary>
        private NumericUpDownCtrl.NumericUpDown GetNumericUpDown(Wlasciwosc wl)
        {
            NumericUpDownCtrl.NumericUpDown nm = new NumericUpDownCtrl.NumericUpDown
            {
                Name = "nm_" + wl.NazwaAplikacyjna,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };
            nm.ValueChanged += Nm_ValueChanged;
            return nm;
        }

        private void Nm_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        #endregion Customowe elementy WlasciwosciCtrl
    }
}
