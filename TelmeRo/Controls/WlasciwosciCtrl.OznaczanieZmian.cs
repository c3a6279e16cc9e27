/*
 * Marks which property editors of WlasciwosciCtrl differ from the stored properties of the active
 * element. OznaczKoloremZmienioneNiezapisaneWlasciwosci finds the element on the segment that
 * GetAktywnyOdcinek returns, then looks up each stored property's editor by a name prefix (nm_,
 * cb_ or tb_). It paints changed editors red and unchanged ones black, and lists changes to hidden
 * rows in the static NiewidoczneZmianyWlasciwosci. For the height editor it also calls
 * SprawdzCzyWartoscnmNiestandardowa, which reads step sizes from the SQLite table SkokWymiary and
 * reports heights that fall off the step grid. All the static flags here are shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TelmeRo.Controls;
using TelmeRo.WlasciwosciClasses;
using System.Data;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using System.Data.SQLite;
using TelmeRo.DBService;

namespace TelmeRo.Controls
{
    /// <summary>
    /// Interaction logic for WlasciwosciCtrl.xaml
    /// </summary>
    public partial class WlasciwosciCtrl : UserControl
    {
        public static bool UsuwanieOdcinka = false;
        public delegate void WlasciwoscChangedDelegate(bool zaszly_zmiany, bool czyNajpierwSprawdzicCene = false);
        public delegate void WlasciwoscPrzywroconoWartoscDelegate(string msg);
        /// <summary>
        /// Holds one "name: old -&gt; new" string per change in a hidden row. The list is cleared
        /// at the start of each marking pass that finds an element.
        /// </summary>
        public static List<string> NiewidoczneZmianyWlasciwosci = new List<string>();
        public static bool oknoWstawieniaSlupa = false;
        public static bool CzyOknoSzczegoly = false;
        public static bool PoWstawieniuElementuNaObrysie = true;
        public static bool PrzywrocFocusWprowadzZmiany = false;
        /// <summary>
        /// NumericUpDown sets this flag on Return and on text changes made while its text box has
        /// focus.
        /// </summary>
        public static bool CzyUserControl = false;
        public static bool ZmianaKoloruCeownikow = false;

        /// <summary>
        /// The defaults 0 and "" mean no uncommitted text is passed in. NumericUpDown.ValueChanging
        /// supplies both arguments, so the editor with the matching hash code is judged by its
        /// typed text.
        /// </summary>
        private bool OznaczKoloremZmienioneNiezapisaneWlasciwosci(int nm_hashCode = 0, string wartosc = "")
        {
            bool zaszlyZmiany = false;

            // Both early returns leave the colours and NiewidoczneZmianyWlasciwosci as the
            // previous pass left them.
            if (this.UIDAktywnegoElementu is null)
            {
                return zaszlyZmiany;
            }
            Element el = ProjektService.projekt.obrys.GetAktywnyOdcinek().GetElementUID(this.UIDAktywnegoElementu);
            if (el is null)
            {
                return zaszlyZmiany;
            }
            // The copy holds the current editor values. The combo branch uses it for the new value
            // it lists, and the height check reads it.
            Element nowy_element = el.Copy();
            nowy_element.ListaWlasciwosci = GetListaWlasciwosci();

            Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Clear();

            foreach (Wlasciwosc wlasciwosc in el.ListaWlasciwosci)
            {

                if (wlasciwosc.Typ == TypWlasciwosci.Zakres)
                {
                    NumericUpDownCtrl.NumericUpDown numUD = FindNumericUpDown("nm_" + wlasciwosc.NazwaAplikacyjna.ToString());
                    if (numUD is not null)
                    {
                        // The comparison is textual, so typed text 2.50 differs from a stored
                        // value that formats as 2.5.
                        string wartoscnm = numUD.Value.ToString();
                        if (numUD.GetHashCode() == nm_hashCode)
                        {
                            wartoscnm = wartosc;
                        }
                        // nm do zmiany
                        if (wartoscnm != wlasciwosc.WartoscWybranaDouble.ToString() && this.GetRowVisibility(wlasciwosc) == this.GetRowVisibility(this.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)) && !this.GetRowVisibility(wlasciwosc) && wlasciwosc.NazwaWarstwaJezykowa is not null)
                        {
                            // The value differs, the row visibility is unchanged and the row is
                            // hidden, so the change is listed and reported instead of coloured.
                            Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Add(string.Format("{0}: {1} -> {2}", wlasciwosc.NazwaWarstwaJezykowa, wlasciwosc.WartoscWybranaDouble, wartoscnm));
                            zaszlyZmiany = true;
                        }
                        else if (wartoscnm != wlasciwosc.WartoscWybranaDouble.ToString() && wlasciwosc.WartoscWybranaDouble != -10000.00 || this.GetRowVisibility(wlasciwosc) != this.GetRowVisibility(this.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)))
                        {
                            // Because && binds tighter than ||, this condition reads: (the value
                            // differs and the stored value is not -10000.00) or the row visibility
                            // changed.
                            numUD.Foreground = Brushes.Red;
                            zaszlyZmiany = true;
                        }
                        else
                        {
                            numUD.Foreground = Brushes.Black;
                        }
                        if (wlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc && SprawdzCzyWartoscnmNiestandardowa(nowy_element))
                        {
                            // The yellow background marks a height that
                            // SprawdzCzyWartoscnmNiestandardowa reports as off the step grid for
                            // the edited element.
                            numUD.Background = Brushes.Yellow;
                        }
                        else
                        {
                            numUD.Background = Brushes.White;
                        }
                    }
                }
                else if (wlasciwosc.Typ == TypWlasciwosci.Lancuch)
                {
                    ComboBox CbWartosc = FindComboBox("cb_" + wlasciwosc.NazwaAplikacyjna.ToString());
                    if (CbWartosc is not null)
                    {
                        // The editor counts as changed when its selection differs from the stored
                        // value or when its row visibility changed. Hidden rows are then listed,
                        // visible rows go red, and the remaining case stays black.
                        if (CbWartosc.SelectedValue is not null && CbWartosc.SelectedValue.ToString() != wlasciwosc.WartoscWybrana.ToString() || this.GetRowVisibility(wlasciwosc) != this.GetRowVisibility(this.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)))
                        {
                            if (CbWartosc.SelectedValue is not null && CbWartosc.SelectedValue.ToString() != wlasciwosc.WartoscWybrana.ToString() && !this.GetRowVisibility(this.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)) && wlasciwosc.NazwaWarstwaJezykowa is not null)
                            {
                                Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Add(string.Format("{0}: {1} -> {2}", wlasciwosc.NazwaWarstwaJezykowa, wlasciwosc.WartoscWybrana, (nowy_element.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)).WartoscWybrana));
                                zaszlyZmiany = true;

                                CbWartosc.Foreground = Brushes.Red;
                                // Tag stores the colour, "R" or "B", for the drop-down handlers to
                                // restore.
                                CbWartosc.Tag = "R";
                            }
                            else if (this.GetRowVisibility(this.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)))
                            {
                                zaszlyZmiany = true;
                                CbWartosc.Foreground = Brushes.Red;
                                CbWartosc.Tag = "R";
                            }
                            else
                            {
                                CbWartosc.Foreground = Brushes.Black;
                                CbWartosc.Tag = "B";
                            }
                        }
                        else
                        {
                            CbWartosc.Foreground = Brushes.Black;
                            CbWartosc.Tag = "B";
                        }
                        // bez tego po rozwinięciu listy i wyborze innej nie był wywoływany onSelected, itd
                        CbWartosc.DropDownOpened += Cb_DropDownOpened;
                        CbWartosc.DropDownClosed += Cb_DropDownClosed;
                    }
                    else if (nowy_element.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna).WartoscWybrana != wlasciwosc.WartoscWybrana)
                    {
                        // When no combo box exists for the property, a difference from the value
                        // in the edited copy is only listed and does not set zaszlyZmiany.
                        if (wlasciwosc.NazwaWarstwaJezykowa is not null)
                        {
                            Controls.WlasciwosciCtrl.NiewidoczneZmianyWlasciwosci.Add(string.Format("{0}: {1} -> {2}", wlasciwosc.NazwaWarstwaJezykowa, wlasciwosc.WartoscWybrana, (nowy_element.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)).WartoscWybrana));
                        }
                    }
                }
                else if (wlasciwosc.Typ == TypWlasciwosci.WartoscTekstowa)
                {
                    TextBox tb = FindTextBox("tb_" + wlasciwosc.NazwaAplikacyjna.ToString());
                    if (tb is not null)
                    {
                        // A text editor counts as changed when its text differs from the stored
                        // text or when its row visibility changed.
                        if (tb.Text is not null && tb.Text != wlasciwosc.WartoscWybranaTekst.ToString() || this.GetRowVisibility(wlasciwosc) != this.GetRowVisibility(this.GetWlasciwosc(wlasciwosc.NazwaAplikacyjna)))
                        {
                            tb.Foreground = Brushes.Red;
                            zaszlyZmiany = true;
                        }
                        else
                        {
                            tb.Foreground = Brushes.Black;
                        }
                    }
                }
            }
            return zaszlyZmiany;
        }

        private void Cb_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb is null)
            {
                return;
            }
            // Restores red after the list closes; this relies on the Tag set in every marking path
            // that attaches this handler.
            if (cb.Tag.ToString() == "R")
            {
                cb.Foreground = Brushes.Red;
            }
            else
            {
                cb.Foreground = Brushes.Black;
            }
        }

        private void Cb_DropDownOpened(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb is null)
            {
                return;
            }
            // Both branches set black, so the text is always black while the list is open.
            if (cb.Tag.ToString() == "R")
            {
                cb.Foreground = Brushes.Black;
            }
            else
            {
                cb.Foreground = Brushes.Black;
            }
        }

        /// <summary>
        /// Returns true only when a SkokWymiary row matches the element's prefix and pattern, the
        /// height step is non-zero, and (height − Hmin) is not a multiple of that step.
        /// </summary>
        public static bool SprawdzCzyWartoscnmNiestandardowa(Element element)
        {
            // Sprawdzanie nietypowej wartości ogrodzenia dla pozycji (element powinien zawierać dane z nm)
            if (element != null && element.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor) is not null)
            {
                string wzor = element.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor).GetWartoscWybranaAsString();
                if (wzor.Equals("brak", StringComparison.CurrentCultureIgnoreCase) && element.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) is not null)
                {
                    if ((element.GetWlasciwosc(
                        NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana ==
                        WartosciWlasciwosciEnum.SystemUniwersalny))
                    {
                        // For the lookup, one specific pattern value combined with
                        // SystemUniwersalny is replaced by the row key "SystemUniwersalny".
                        wzor = "SystemUniwersalny";
                    }
                }
                int skokWysokosci = 0;
                int skokSzerokosci = 0;
                int Hmin = 0;
                using (SQLLiteServiceDaneApp SQLLiteServiceDaneApp = new SQLLiteServiceDaneApp())
                {
                    var wiersze = SQLLiteServiceDaneApp.GetDataTable("SkokWymiary").AsEnumerable().Where(myRow =>
                      myRow.Field<string>("SymbolElementu") == element.GetPrefix() &&
                      myRow.Field<string>("Wzor") == wzor);
                    {
                        // Only the first matching row is used. Any missing column, null property
                        // or cast failure lands in the empty catch and yields false.
                        if (wiersze.Count() > 0)
                        {
                            try
                            {
                                skokWysokosci = (int)wiersze.ElementAt(0).Field<Int64>("Hskok_standard");
                                skokSzerokosci = (int)wiersze.ElementAt(0).Field<Int64>("Lskok");
                                Hmin = (int)wiersze.ElementAt(0).Field<Int64>("Hmin");
                                double Hnaobrysie = element.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).GetWartoscWybranaDouble();
                                double Lnaobrysie = element.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).GetWartoscWybranaDouble();
                                bool szerokoscEnabled = element.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).IsEnabled;
                                // Because && binds tighter than ||, the width part counts only
                                // when Szerokosc is enabled, but the inner test still decides the
                                // result on height alone. With Hmin 800 and a step of 100, a
                                // height of 1050 leaves 250 % 100 = 50 and returns true, while
                                // 1000 leaves 0. With a step of 0 the modulo is NaN, but the inner
                                // guard then returns false.
                                if ((Hnaobrysie - Hmin) % skokWysokosci != 0 || (Lnaobrysie > 0 && skokSzerokosci > 0 && (Lnaobrysie % skokSzerokosci != 0)) && szerokoscEnabled)
                                {
                                    if (skokWysokosci != 0 && (Hnaobrysie - Hmin) % skokWysokosci != 0)
                                    {
                                        return true; // nietypowa
                                    }
                                }

                            }
                            catch { }
                        }
                    }
                }
            }
            return false;
        }
    }

}
