/*
 * Part of a WPF property-panel control that keeps fence and gate properties consistent as the user
 * edits them. The validators snap typed height and width values to a grid of allowed steps. That
 * grid depends on the prefix, the mounting type, the active segment's fence system, the selected
 * pattern, and a step table loaded for that pattern. KorygujWpisanaWartoscWlasciwosci does the
 * rounding and writes the result straight into the property, after which the caller redraws with
 * OdswiezKontrolke or FillControls. The other methods bold the labels of properties that block
 * editing can change, pick resource-based labels and values for the channel colour and count from
 * the pattern, set the post kind from the pattern and section, and compute the larger gate wing.
 * All of them read and write the same property objects returned by GetWlasciwosc, plus the active
 * segment of ProjektService.projekt.
 */
using NPOI.SS.Formula.Functions;
using NPOI.Util;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.DBService;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TelmeRo.Controls
{
    /// <summary>
    /// Interaction logic for WlasciwosciCtrl.xaml
    /// </summary>
    public partial class WlasciwosciCtrl : UserControl
    {
        /// <summary>
        /// Checks the height (and, in the last branch, the width) just entered and snaps it to the
        /// allowed step for the given prefix. "S" uses the mounting type, "C" uses fixed steps, and
        /// any other prefix uses the pattern's step table. Most correcting paths return true, but
        /// the "C" branch returns false even after a correction. edytowanaWlasciwosc only matters
        /// when it is the pattern property, which switches to the standard steps.
        /// </summary>
        public bool SprawdzPoprawnoscNowychWymiarowPosesja(string prefix, Wlasciwosc edytowanaWlasciwosc = null)
        {
            bool poprawiono = false;
            if (prefix == "S")
            {
                if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz) != null &&
                    this.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
                {
                    // Step for posts set in concrete: the SlupStalowy constant when SlupPrzeslowy
                    // is set, otherwise 100, and 200 when the active segment uses the universal
                    // system.
                    int slupPrzeslowySkok = SlupPrzeslowy == true ? SlupStalowy.SlupPrzeslowyDoZabetonowaniaysokoscZaokraglenie : 100;
                    Odcinek ode = ProjektService.projekt.obrys.GetAktywnyOdcinek();
                    if (ode != null && ode.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        slupPrzeslowySkok = 200;
                    }
                    double WysSlupaPrzeslow = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).GetWartoscWybranaDouble();
                    // The modulo runs on the raw height, so the grid starts at zero. No minimum
                    // offset is passed to the rounding helper here.
                    if (WysSlupaPrzeslow % slupPrzeslowySkok != 0)
                    {
                        KorygujWpisanaWartoscWlasciwosci(WysSlupaPrzeslow, slupPrzeslowySkok, NazwaWlasciwosciEnum.Wysokosc);
                        this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));
                        return true;
                    }
                }
                else if (this.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz) != null &&
                    this.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybrana == WartosciWlasciwosciEnum.Stopa)
                {
                    // Foot-mounted posts only need the height to be a multiple of 5; the helper
                    // rounds, for example, 1233 to 1235.
                    int skok = 5;
                    double WysSlupaPrzeslow = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).GetWartoscWybranaDouble();
                    if (WysSlupaPrzeslow % skok != 0)
                    {
                        KorygujWpisanaWartoscWlasciwosci(WysSlupaPrzeslow, skok, NazwaWlasciwosciEnum.Wysokosc);
                        this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));
                        return true;
                    }
                }

            }
            else if (prefix == "C")
            {
                //przęsło kute amarone
                var wlWysokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                double wysokoscUzytkownika = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).GetWartoscWybranaDouble();
                double slupPrzeslowySkok = 10;
                // Heights strictly between 1200 and 1250 are snapped with step 50 and minimum
                // 1250. Traced: for 1230 the offset is 1250 − 25·50 = 0, the lower value is 1200,
                // the remainder is 30 and 20 < 30, so the result is 1250. For 1210 the result is
                // 1200.
                if (wysokoscUzytkownika>1200 && wysokoscUzytkownika<1250)
                {
                    KorygujWpisanaWartoscWlasciwosci(wysokoscUzytkownika,50, NazwaWlasciwosciEnum.Wysokosc, 1250);
                    this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));

                    return false;
                }
                // Outside that band, any height that is not a multiple of 10 is rounded to the
                // nearer multiple, with ties going down.
                if (wysokoscUzytkownika % slupPrzeslowySkok != 0)
                {
                    KorygujWpisanaWartoscWlasciwosci(wysokoscUzytkownika, slupPrzeslowySkok, NazwaWlasciwosciEnum.Wysokosc);
                    this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));

                    return false;
                }
            }
            else
            {
                Wlasciwosc wlWzor = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                if (wlWzor != null)
                {
                    string wzor = wlWzor.GetWartoscWybranaAsString();
                    // A pattern of "brak" (compared case-insensitively) on the universal system is
                    // looked up in the step table under the name "SystemUniwersalny" instead.
                    if (wzor.Equals("brak", StringComparison.CurrentCultureIgnoreCase) &&
                        GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null &&
                        GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        wzor = "SystemUniwersalny";
                    }
                    // When the default-properties version is active, the aluminium patterns change
                    // the table prefix to "AL_F". Only the lookup at the step table sees this
                    // change.
                    if (wersjaWlasciwosciDomyslne == true)
                    {
                        if (wzor == "BerylAL" || wzor == "MalachitAL100" || wzor == "MalachitAL140" || wzor == "TrawertynAL200" || wzor == "TrawertynAL400")
                        {
                            prefix = "AL_F";
                        }
                    }
                    try
                    {
                        Wlasciwosc wlWysokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                        // First the height is pulled onto the list of allowed heights for its
                        // range. A value missing from the list is replaced by the closest entry;
                        // for example, 1290 against {1000, 1200, 1500} becomes 1200. On equal
                        // distance, OrderBy keeps the list's order, so the earlier entry wins.
                        var listaWysokosci = ZwrocListeWysokosci(wlWysokosc.GetWartoscPojedynczaForZakres());


                            if (listaWysokosci!=null && !listaWysokosci.Contains(wlWysokosc.WartoscWybranaDouble))
                            {
                                var closest = listaWysokosci.OrderBy(x => Math.Abs(x -wlWysokosc.WartoscWybranaDouble)).First();
                                wlWysokosc.WartoscWybranaDouble = closest;
                                this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));

                                poprawiono = true;

                            }


                        // Step data for the prefix/pattern pair; with no table row, nothing else
                        // is checked and false is returned.
                        DataTableSkokWymiary dane = new DataTableSkokWymiary().PobierzWymiary(prefix, wzor);
                        if (dane == null)
                            return false;

                        int skokWysokosci = 0;
                        int skokSzerokosci = 0;
                        skokWysokosci = dane.HskokNorm;
                        skokSzerokosci = dane.LskokNorm;

                        if (NumericUpDown.ZmianaPrzyciskami == true || (edytowanaWlasciwosc != null && edytowanaWlasciwosc.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wzor))
                        {
                            skokWysokosci = dane.HskokStd;
                            skokSzerokosci = dane.LskokStd;
                        }

                        // Both values are read again after the list snap above, so the step check
                        // sees the already-adjusted height.
                        double wysokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).GetWartoscWybranaDouble();

                        double szerokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).GetWartoscWybranaDouble();
                        bool czyPokazywanaSzerokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).IsEnabled;
                        // Because && binds tighter than ||, this reads as (width above Lmin and
                        // height above Hmin and height off-grid) or (width off-grid and width
                        // shown). The single & evaluates both sides without short-circuiting. A
                        // width of 0, a width step of 0, or a hidden width never triggers the
                        // width part.
                        if (szerokosc > dane.Lmin && wysokosc > dane.Hmin && ((wysokosc - dane.Hmin) % skokWysokosci) != 0 ||
                            ((szerokosc > 0 && skokSzerokosci > 0 && !(((szerokosc - dane.Lmin) % skokSzerokosci) == 0)) & czyPokazywanaSzerokosc)) //w przypadku gdy szerokość nie powinna być sprawdzana podczas sprawdzania wpisanej wartości wysokości to nie wolno sprawdzać szerokości
                        {
                            // The grid is anchored at Hmin rather than zero; the zero-step guard
                            // avoids a NaN modulo deciding the correction.
                            if (skokWysokosci != 0 && ((wysokosc - dane.Hmin) % skokWysokosci) != 0)
                            {
                                KorygujWpisanaWartoscWlasciwosci(wysokosc, skokWysokosci, NazwaWlasciwosciEnum.Wysokosc, dane.Hmin);
                                poprawiono = true;
                            }
                            if ((szerokosc > 0 && skokSzerokosci > 0 && !(((szerokosc - dane.Lmin) % skokSzerokosci) == 0)) & czyPokazywanaSzerokosc)
                            {
                                KorygujWpisanaWartoscWlasciwosci(szerokosc, skokSzerokosci, NazwaWlasciwosciEnum.Szerokosc, dane.Lmin);
                                poprawiono = true;
                            }
                            // Both controls are refreshed when either value changed, because the
                            // width correction can run without a height correction and the
                            // reverse.
                            if (poprawiono)
                            {
                                this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));
                                this.OdswiezKontrolke(this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc));
                            }
                            return poprawiono;
                        }
                    }
                    catch
                    {
                    }
                }
                // Reached when there is no pattern property, when both dimensions are already on
                // the grid, or after an exception inside the try block, which the empty catch
                // swallows.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Rounds wartoscWpisana to the nearer point of a grid with spacing skok that passes
        /// through wartoscMinimalna, and stores the result in the named property. Traced with 1537,
        /// step 100, minimum 1050: the offset is 1050 − 1000 = 50, the lower value is 1500 + 50 =
        /// 1550, the upper value is 1650, and the remainder −13 keeps 1550. A remainder exactly
        /// half a step goes to the lower value.
        /// </summary>
        private void KorygujWpisanaWartoscWlasciwosci(double wartoscWpisana, double skok, NazwaWlasciwosciEnum nazwaWlasciwosci, double wartoscMinimalna = 0)
        {
            double dodPosMin = 0;
            if (wartoscMinimalna > 0)
            {
                // The offset is the minimum's position inside one step; with no minimum (0 or
                // less) the grid is plain multiples of skok.
                dodPosMin = wartoscMinimalna - (Math.Truncate(wartoscMinimalna / skok) * skok);
            }
            double wartoscKorektaDol = Math.Truncate(wartoscWpisana / skok) * skok + dodPosMin;
            double wartoscKorektaGora = wartoscKorektaDol + skok;
            double reszta = wartoscWpisana - wartoscKorektaDol;

            // With skok 0 the division gives infinity or NaN, so the lower value becomes NaN and
            // the property is left untouched.
            if (!double.IsNaN(wartoscKorektaDol) && !double.IsNaN(wartoscKorektaGora) && !double.IsNaN(skok))
            {
                // A remainder above half a step moves the value up by one step. A negative
                // remainder, which happens when the offset puts the lower value above the input,
                // always keeps the lower value.
                if (skok - reszta < reszta)
                {
                    this.GetWlasciwosc(nazwaWlasciwosci).WartoscWybranaDouble = wartoscKorektaGora;
                }
                else
                {
                    this.GetWlasciwosc(nazwaWlasciwosci).WartoscWybranaDouble = wartoscKorektaDol;
                }
            }
        }

        /// <summary>
        /// Same rounding as KorygujWpisanaWartoscWlasciwosci, but it returns the value instead of
        /// writing a property. It returns 0 when any of the candidates or the step is NaN, which
        /// includes a zero step.
        /// </summary>
        private double WyliczWpisanaWartoscWlasciwosci(double wartoscWpisana, double skok, double wartoscMinimalna = 0)
        {
            double wartoscKorekta = 0;
            double dodPosMin = 0;
            if (wartoscMinimalna > 0)
            {
                dodPosMin = wartoscMinimalna - (Math.Truncate(wartoscMinimalna / skok) * skok);
            }
            double wartoscKorektaDol = Math.Truncate(wartoscWpisana / skok) * skok + dodPosMin;
            double wartoscKorektaGora = wartoscKorektaDol + skok;
            double reszta = wartoscWpisana - wartoscKorektaDol;

            if (!double.IsNaN(wartoscKorektaDol) && !double.IsNaN(wartoscKorektaGora) && !double.IsNaN(skok))
            {
                if (skok - reszta < reszta)
                {
                    wartoscKorekta = wartoscKorektaGora;
                }
                else
                {
                    wartoscKorekta = wartoscKorektaDol;
                }
            }
            return wartoscKorekta;
        }

        /// <summary>
        /// Validation for panel fences, with the opposite convention to the method above: true
        /// means the dimensions were already valid, and false means they were corrected and every
        /// control was reloaded through FillControls.
        /// </summary>
        public bool SprawdzPoprawnoscNowychWymiarowPanelowe()
        {
            double wysokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).GetWartoscWybranaDouble();
            // Steel posts set in concrete only check the height; the width is not inspected on
            // this path.
            if (IsSlupStalowy() && this.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz).WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
            {
                int slupPrzeslowySkok = SlupPrzeslowy == true ? SlupStalowy.SlupPrzeslowyDoZabetonowaniaysokoscZaokraglenie : 100;
                if (wysokosc % slupPrzeslowySkok != 0)
                {
                    KorygujWpisanaWartoscWlasciwosci(wysokosc, 100, NazwaWlasciwosciEnum.Wysokosc);
                    this.FillControls();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            double szerokosc = this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).GetWartoscWybranaDouble();

            // Otherwise both width and height must be multiples of 10. For example, 1234 rounds to
            // 1230 and 1236 rounds to 1240, because the remainder 6 exceeds the other 4.
            if (szerokosc % 10 != 0 || wysokosc % 10 != 0)
            {
                if (szerokosc % 10 != 0)
                {
                    KorygujWpisanaWartoscWlasciwosci(szerokosc, 10, NazwaWlasciwosciEnum.Szerokosc);
                }
                if (wysokosc % 10 != 0)
                {
                    KorygujWpisanaWartoscWlasciwosci(wysokosc, 10, NazwaWlasciwosciEnum.Wysokosc);
                }

                this.FillControls();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the block-editing flag and re-renders the name labels in the first column of the
        /// first child Grid of PanelToFill. With no child there, only the flag changes.
        /// </summary>
        public void PrzelaczZmianaBlokowa(bool blokowo)
        {
            CzyZmianaBlokowa = blokowo;
            if (PanelToFill.Children.Count < 1)
                return;
            Grid g = (Grid)PanelToFill.Children[0];
            int kolumna = 0;
            for (int w = 0; w < g.RowDefinitions.Count; w++)
            {
                // First throws if a row has no element in column 0. The element found in column 0
                // is passed on only when it is a TextBlock.
                TextBlock txb = g.Children.Cast<UIElement>().First(e => Grid.GetRow(e) == w && Grid.GetColumn(e) == kolumna) as TextBlock;
                if (txb != null)
                {
                    UstawZmianaBlokowaPojedynczaWlasciwosc(txb);
                }
            }
        }

        /// <summary>
        /// Only labels named "txb_" plus one of the listed property names are affected. When
        /// CzyZmianaBlokowa is set their text is rebuilt as a bold run, and otherwise as a plain
        /// run; the current Text is captured before Inlines are cleared.
        /// </summary>
        private void UstawZmianaBlokowaPojedynczaWlasciwosc(TextBlock txb)
        {
            if (txb != null)
            {
                if (txb.Name == "txb_" + NazwaWlasciwosciEnum.Kolor.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.KolorCeownikow.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.IloscCeownikow.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.UchwytMontazowy.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.RodzajPodmurowki.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.WymiarPodmurowki.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.Wersja.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.Groty.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.GrotyDolne.ToString() ||
                    txb.Name == "txb_" + NazwaWlasciwosciEnum.Daszek.ToString())
                {
                    if (CzyZmianaBlokowa)
                    {
                        Bold bold = new Bold(new Run(txb.Text));
                        txb.Inlines.Clear();
                        txb.Inlines.Add(bold);
                    }
                    else
                    {
                        Run rn = new Run(txb.Text);
                        txb.Inlines.Clear();
                        txb.Inlines.Add(rn);
                    }

                }
            }
        }

        /// <summary>
        /// Chooses the resource key for the channel colour and channel count labels from the
        /// selected pattern. It reads properties from element el when el is given, and from this
        /// control otherwise.
        /// </summary>
        public void UstawNazweKolorCeownikow(Element el = null)
        {
            bool czyPrzeladowac = false;
            Wlasciwosc wlWzor, wlKolorCeownikow, wlIloscCeownikow;
            if (el == null)
            {
                wlWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                wlKolorCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
                wlIloscCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);
            }
            else
            {
                wlWzor = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                wlKolorCeownikow = el.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
                wlIloscCeownikow = el.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);
            }
            string id = "";
            // A PortaLux element always gets the sublimation key, whatever its pattern. A null el
            // fails this type test and falls through to the pattern switch.
            if (el is PortaLux)
            {
                id = "SzczegolyKolorCeownikowSublimacja";
            }
            else if (wlKolorCeownikow != null && wlWzor != null && wlWzor.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
            {
                switch (wlWzor.WartoscWybrana)
                {
                    case WartosciWlasciwosciEnum.TrawertynPlus:
                        id = "SzczegolyKolorCeownikow";
                        break;
                    case WartosciWlasciwosciEnum.TrawertynMXPlus:
                        id = "SzczegolyKolorCeownikowTMP";
                        break;
                    case WartosciWlasciwosciEnum.MOF1F:
                    case WartosciWlasciwosciEnum.MOF2F:
                        id = "SzczegolyKolorCeownikowF";
                        break;
                    case WartosciWlasciwosciEnum.MOF1G:
                    case WartosciWlasciwosciEnum.MOF2G:
                        id = "SzczegolyKolorCeownikowG";
                        break;
                    case WartosciWlasciwosciEnum.MALACHIT120:
                    case WartosciWlasciwosciEnum.MALACHIT100:
                    case WartosciWlasciwosciEnum.MALACHIT60:
                    case WartosciWlasciwosciEnum.MALACHIT80:
                    case WartosciWlasciwosciEnum.KWARC:
                    case WartosciWlasciwosciEnum.Trawertyn:
                    case WartosciWlasciwosciEnum.TrawertynMX:
                        id = "SzczegolyKolorCeownikowSublimacja";
                        break;

                    case WartosciWlasciwosciEnum.BerylAL:
                    case WartosciWlasciwosciEnum.MalachitAL100:
                    case WartosciWlasciwosciEnum.MalachitAL140:
                    case WartosciWlasciwosciEnum.TrawertynAL200:
                    case WartosciWlasciwosciEnum.TrawertynAL400:
                        id = "SzczegolyKolorCeownikowSublimacja";
                        break;
                    // Patterns not listed, a "Brak" pattern, or a missing property leave the key
                    // empty.
                    default:
                        id = "";
                        break;
                }
            }
            // Label text is reloaded only when the key actually changes. An empty key is stored
            // but leaves the previous name and text in place. FindResource throws when the key is
            // not among the application resources.
            if (wlKolorCeownikow != null && wlKolorCeownikow.IdWarstwyJezykowej != id)
            {
                wlKolorCeownikow.IdWarstwyJezykowej = id;
                if (id != "")
                {
                    wlKolorCeownikow.NazwaWarstwaJezykowa = System.Windows.Application.Current.FindResource(id) as string;
                    this.GetTextBlock(wlKolorCeownikow).Text = wlKolorCeownikow.NazwaWarstwaJezykowa;
                    OdswiezKontrolke(NazwaWlasciwosciEnum.KolorCeownikow);
                    czyPrzeladowac = true;
                }
            }


            // Trawertyn uses the tape-count label; every other pattern uses the plain
            // channel-count label.
            if (wlIloscCeownikow != null)
            {
                if (wlWzor.WartoscWybrana == WartosciWlasciwosciEnum.Trawertyn)
                {
                    id = "SzczegolyIloscTasmTraw";
                }
                else
                {
                    id = "SzczegolyIloscCeownikow";
                }

                if (wlIloscCeownikow.IdWarstwyJezykowej != id)
                {
                    wlIloscCeownikow.IdWarstwyJezykowej = id;
                    if (id != "")
                    {
                        wlIloscCeownikow.NazwaWarstwaJezykowa = System.Windows.Application.Current.FindResource(id) as string;
                        this.GetTextBlock(wlIloscCeownikow).Text = wlIloscCeownikow.NazwaWarstwaJezykowa;
                        // The count control is redrawn, and a reload requested, only when a count
                        // is set; a zero value just gets the new label text.
                        if (wlIloscCeownikow.WartoscWybranaDouble != 0)
                        {
                            OdswiezKontrolke(NazwaWlasciwosciEnum.IloscCeownikow);
                            czyPrzeladowac = true;
                        }
                    }
                }
            }
            // A full FillControls reload happens only for this control's own properties, never
            // when the labels of a separate element were set.
            if (el == null && czyPrzeladowac)
            {
                czyPrzeladowac = false;
                this.FillControls();
            }

        }

        /// <summary>
        /// Restores the default channel colour, but only for the full-Trawertyn patterns and only
        /// when the active outline returns default segment properties.
        /// </summary>
        public void ResetWartoscWybranaKolorCeownikow()
        {
            Wlasciwosc wlWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            Wlasciwosc wlKolorCeownikow = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
            if (ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka("") != null &&
                wlWzor != null && wlKolorCeownikow != null)
            {
                if (wlWzor.WartoscWybrana == WartosciWlasciwosciEnum.TrawertynMXPlus
                    || wlWzor.WartoscWybrana == WartosciWlasciwosciEnum.TrawertynPlus)//jeżeli jestem w wzor pełnym trawertyn to nie ignoruj tego
                {
                    wlKolorCeownikow.SetWartoscDomyslnaToWybrana();
                    OdswiezKontrolke(wlKolorCeownikow);
                }
            }
        }

        /// <summary>
        /// Keeps the channel colour in line with the main colour according to the pattern lists.
        /// The "no colour" list is checked first, so a pattern in both lists ends with Brak. A
        /// pattern in neither list leaves the value as it is, but it is still refreshed.
        /// </summary>
        public void KopiujKolorNaKolorCeownikow()
        {
            Wlasciwosc wlWartoscGlowna = GetWlasciwosc(NazwaWlasciwosciEnum.Kolor);
            Wlasciwosc wlWartoscKopii = GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
            Wlasciwosc wlWzor = GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            if (wlWartoscGlowna != null && wlWartoscKopii != null && wlWzor!=null)
            {
                if (GlobalneListy.ListaWzorowGlownyKolorCeownikowBRAK.Contains(wlWzor.WartoscWybrana))
                {
                    wlWartoscKopii.WartoscWybrana = WartosciWlasciwosciEnum.Brak;
                }
                else if (GlobalneListy.ListaWzorowZKoloremCeownikow.Contains(wlWzor.WartoscWybrana))
                {
                    wlWartoscKopii.WartoscWybrana = wlWartoscGlowna.WartoscWybrana;
                }
                OdswiezKontrolke(wlWartoscKopii);
            }
        }
        /// <summary>
        /// Derives the post kind from the pattern and cross-section. When this control has no
        /// pattern or post-kind property, it falls back to the given element, using the active
        /// segment's Posesja flag.
        /// </summary>
        public void UstawSlupJapis(bool OpcjaWzor = false, Element element = null)
        {
            Odcinek ode = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            Wlasciwosc wlWzorSlupka = this.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
            Wlasciwosc wlRodzajSlupka = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka);
            Wlasciwosc wlPrzekrojSlupka = this.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);

            if (wlWzorSlupka != null && wlRodzajSlupka != null)
            {
                if (wlWzorSlupka.WartoscWybrana == WartosciWlasciwosciEnum.Jaspis)
                {
                    // When the pattern was just picked (OpcjaWzor), Jaspis forces both the Jaspis
                    // post and the 300x60x2 section. Otherwise the post kind follows the section
                    // already chosen.
                    if (OpcjaWzor == true)
                    {
                        wlRodzajSlupka.WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;
                        wlPrzekrojSlupka.WartoscWybrana = WartosciWlasciwosciEnum._300x60x2;
                    }
                    else if (wlPrzekrojSlupka.WartoscWybrana == WartosciWlasciwosciEnum._300x60x2)
                    {
                        wlRodzajSlupka.WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;
                    }
                    else
                    {
                        wlRodzajSlupka.WartoscWybrana = WartosciWlasciwosciEnum.SlupZwykly;
                    }
                    OdswiezKontrolke(wlPrzekrojSlupka);
                    OdswiezKontrolke(wlRodzajSlupka);
                }
                else if (wlWzorSlupka.WartoscWybrana == WartosciWlasciwosciEnum.OPAL && wlPrzekrojSlupka.WartoscWybrana == WartosciWlasciwosciEnum._300x60x2)
                {
                    wlRodzajSlupka.WartoscWybrana = WartosciWlasciwosciEnum.SlupJaspis;
                }
                else
                {
                    wlRodzajSlupka.WartoscWybrana = WartosciWlasciwosciEnum.SlupZwykly;
                    OdswiezKontrolke(wlPrzekrojSlupka);
                    OdswiezKontrolke(wlRodzajSlupka);
                }

            }
            else if (element != null)
            {
                // On an element, only steel posts in the Posesja version are changed, and only
                // toward the ordinary post when the section is not 300x60x2.
                if (element is SlupStalowy && ode.WersjaPosesja)
                {
                    if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Przekroj) != WartosciWlasciwosciEnum._300x60x2)
                    {
                        if (element.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka) != null)
                            element.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajSlupka).WartoscWybrana = WartosciWlasciwosciEnum.SlupZwykly;
                    }
                }
            }

        }

        /// <summary>
        /// obliczam szerokość skrzydła większęgo na podstawie tego co wpisał użytkownik
        /// jeżeli skrzydło mniejsze będzie większe, to będzie brane na skrzydło większe
        /// </summary>
        public void ObliczSzerokoscSkrzydlaWiekszego()
        {
            Wlasciwosc wlRodzajBramy = this.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajBramy);
            if (wlRodzajBramy != null && wlRodzajBramy.WartoscWybrana == WartosciWlasciwosciEnum.Asymetryczna)
            {
                double wartoscSkrzydlaMniejsze = this.GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc).WartoscWybranaDouble;
                // The other wing is the total width minus the active wing's width. The larger of
                // the two is stored; for example, a total of 4000 and an active wing of 1500 give
                // 2500, and an active wing of 2500 also gives 2500.
                double wartoscSkrzydlaWieksze = this.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble - this.GetWlasciwosc(NazwaWlasciwosciEnum.SkrzydloCzynneSzerokosc).WartoscWybranaDouble;

                this.GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscSkrzydlaWiekszego).WartoscWybranaDouble = (wartoscSkrzydlaWieksze > wartoscSkrzydlaMniejsze) ? wartoscSkrzydlaWieksze : wartoscSkrzydlaMniejsze;
            }
        }

        /// <summary>
        /// Fills the previous and next neighbours of aktywnyElement from the active segment's
        /// ordering methods. When no element is active, both ref arguments keep the values the
        /// caller passed in.
        /// </summary>
        private void GetSasiadowAktywnegoElementu(ref Element elPoprzedni, ref Element elNastepny)
        {

            Odcinek ode = ProjektService.projekt.obrys.GetAktywnyOdcinek();
            if (aktywnyElement != null)
            {
                elPoprzedni = ode.GetElementPoprzedniRzedna(aktywnyElement);
                elNastepny = ode.GetElementNastepnyRzedna(aktywnyElement);
            }
        }
    }
}
