/*
 * Builds a two-column WPF editor grid, with a label and then a combo box, numeric spinner or text
 * box, from a list of Wlasciwosc objects. Callers first pass context through SetAddtitionalParams,
 * SetMinDlugoscSlupa or ZmienElement, then call SetListaWlasciwosci. That call stores the list and
 * display flags, builds a dependency map from the element, fills a few defaults and then renders
 * everything through FillControls. While rendering, properties that have dependents are refreshed
 * with OdswiezKontrolke. When both a segment and an element are set, validation exceptions are
 * applied to the list. The indexer reads properties by application name from the stored list,
 * which is the caller's own list object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TelmeRo.Controls.NumericUpDownCtrl;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Controls
{
    public partial class WlasciwosciCtrl : UserControl
    {
        public bool poKorekcieWartosciKontrolki;

        /// <summary>
        ///     Maksymalna ilośc znaków numeru domu dla słupa płotowego, pozostałe słupy 3
        /// </summary>
        private const int NumerDomuMaksymalnaIloscZnakow = 3;
        /// <summary>
        /// Second house-number length limit, one character longer than the 3-character limit
        /// documented above.
        /// </summary>
        private const int NumerDomuMaksymalnaIloscZnakowPortalux = 4;
        private const int NazwaUlicyMaksymalnaIloscZnakow = 12;
        /// <summary>
        /// Display mode flags copied in SetListaWlasciwosci; wersjaSzczegoly and wersjaWstaw decide
        /// in FillControls which properties get no row.
        /// </summary>
        private bool wersjaSzczegoly;
        private bool wersjaWstaw;
        private bool wersjaWlasciwosciDomyslne;
        /// <summary>
        /// Holds the caller's list by reference after SetListaWlasciwosci, so changes made to its
        /// Wlasciwosc objects, or clearing it in ClearControlsWithProperties, are visible to the
        /// caller.
        /// </summary>
        private List<Wlasciwosc> listaWlasciwosci = new List<Wlasciwosc>();
        /// <summary>
        /// Maps a property name to the names that depend on it; rebuilt on every
        /// SetListaWlasciwosci, and only properties present as keys are refreshed during rendering.
        /// </summary>
        private Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>> kolekcjaZaleznosci = new Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>>();
        private string prefixElementu = string.Empty;
        private Element aktywnyElement;
        /// <summary>
        /// Static, so one list is shared by every instance of the control.
        /// </summary>
        public static List<WartosciWlasciwosci> listaDomyslnaPrzekrojow;
        public double minDlugoscSlupaNaStopie = 0;
        public double minDlugosSlupaWkopanego = 0;
        /// <summary>
        /// Post-kind flags read from the parameter dictionary in SetAddtitionalParams.
        /// </summary>
        private bool SlupyStalowe;
        private bool SlupyMurowane;
        private bool SlupBramowyFurtkowy;
        private bool SlupPrzeslowy;
        private bool SlupSystemuUniwersalnego;
        /// <summary>
        /// Stays null when the parameter is absent or its text form is empty.
        /// </summary>
        private PrzekrojSlupa minimalnyPrzekrojSlupa;
        private string ListwaCeownikowa;
        private string RodzajZawiasow;
        /// <summary>
        /// Both defaults stay Brak until a parameter dictionary supplies a value.
        /// </summary>
        private WartosciWlasciwosciEnum wlWzorDomyslny = WartosciWlasciwosciEnum.Brak;
        private WartosciWlasciwosciEnum wlRodzajOgrodzeniaDomyslny = WartosciWlasciwosciEnum.Brak;
        /// <summary>
        /// Set only from the parameter dictionary; FillControls applies validation exceptions only
        /// when both odcinek and element are non-null.
        /// </summary>
        private Odcinek odcinek;
        private Element element;
        /// <summary>
        /// Root container; after FillControls the generated grid is its only child.
        /// </summary>
        internal DockPanel PanelToFill;

        /// <summary>
                 ///     Akcja po zmianie wartości właściwości
                 /// </summary>
        public event WlasciwoscChangedDelegate WlasciwoscChanged;

        /// <summary>
        ///     Akcja po przywróceniu wartości właściwości
        /// </summary>
        public event WlasciwoscPrzywroconoWartoscDelegate WlasciwoscPrzywroconoWartosc;

        public event Action<string> BladWalidacjiPola;

        public Action SprawdzPoprawnoscEdytowanychWlasciwosci;
        public bool CzyCenterbox { get; set; } = false;

        public bool CzyZmianaBlokowa;

        // ID aktywnego elementu
        public string UIDAktywnegoElementu;

        public WlasciwosciCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the visual tree in code: one DockPanel becomes the whole content of the control.
        /// </summary>
        private void InitializeComponent()
        {
            PanelToFill = new DockPanel();
            Content = PanelToFill;
        }

        /// <summary>
        ///     Indexer do wyciągania wartości właściwości
        /// </summary>
        /// <param name="nazwa">Nazwa aplikacyjna właściwości</param>
        /// <returns>Obiekt Wlasciwosc o podanej nazwie</returns>
        public Wlasciwosc this[NazwaWlasciwosciEnum nazwa]
        {
            // Returns null when the current list has no property with that name.
            get { return GetWlasciwosc(nazwa); }
        }

        /// <summary>
        /// Linear scan of the stored list; if several entries share a name the first one wins, and
        /// null is returned when none match.
        /// </summary>
        private Wlasciwosc GetWlasciwosc(NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwoscs = listaWlasciwosci.Where(r => r.NazwaAplikacyjna.Equals(nazwa));
            if (!wlasciwoscs.Any())
                return null;

            return wlasciwoscs.First();
        }

        /// <summary>
        /// Same first-match-or-null rule as the instance overload, but applied to a list passed in.
        /// </summary>
        private static Wlasciwosc GetWlasciwosc(List<Wlasciwosc> listaWlasciwosci, NazwaWlasciwosciEnum nazwa)
        {
            var wlasciwoscs = listaWlasciwosci.Where(r => r.NazwaAplikacyjna.Equals(nazwa));
            if (!wlasciwoscs.Any())
                return null;

            return wlasciwoscs.First();
        }

        public void SetMinDlugoscSlupa(double minDlugoscSlupaNaStopie, double minDlugosSlupaWkopanego)
        {
            this.minDlugoscSlupaNaStopie = minDlugoscSlupaNaStopie;
            this.minDlugosSlupaWkopanego = minDlugosSlupaWkopanego;
        }

        /// <summary>
        /// The flags are reset first so values from an earlier call do not carry over; a null
        /// dictionary therefore leaves all of them false.
        /// </summary>
        public void SetAddtitionalParams(Dictionary<string, object> parametry)
        {
            SlupyStalowe = false;
            SlupyMurowane = false;
            SlupBramowyFurtkowy = false;
            SlupPrzeslowy = false;
            CzyCenterbox = false;
            if (parametry == null)
                return;

            // Values go through ToString and bool.TryParse, so both a bool and text such as "True"
            // are accepted; text like "yes" fails to parse and leaves the flag false.
            if (parametry.ContainsKey("SlupyStalowe"))
                bool.TryParse(parametry["SlupyStalowe"].ToString(), out SlupyStalowe);

            if (parametry.ContainsKey("SlupyMurowane"))
                bool.TryParse(parametry["SlupyMurowane"].ToString(), out SlupyMurowane);

            if (parametry.ContainsKey("SlupBramowyFurtkowy"))
                bool.TryParse(parametry["SlupBramowyFurtkowy"].ToString(), out SlupBramowyFurtkowy);

            if (parametry.ContainsKey("SlupSystemuUniwersalnego"))
                bool.TryParse(parametry["SlupSystemuUniwersalnego"].ToString(), out SlupSystemuUniwersalnego);

            if (parametry.ContainsKey("MinimalnyPrzekrojSlupa"))
            {
                // A non-empty text form is required, and the value is then cast directly, so an
                // object of another type throws InvalidCastException.
                if (!string.IsNullOrEmpty(parametry["MinimalnyPrzekrojSlupa"]?.ToString()))
                {
                    minimalnyPrzekrojSlupa = (PrzekrojSlupa)parametry["MinimalnyPrzekrojSlupa"];
                }
                else
                {
                    minimalnyPrzekrojSlupa = null;
                }
            }
            else
            {
                minimalnyPrzekrojSlupa = null;
            }

            // When the key is absent the previous ListwaCeownikowa, and likewise RodzajZawiasow,
            // are kept and not cleared.
            if (parametry.ContainsKey("ListwaCeownikowa"))
            {
                ListwaCeownikowa = parametry["ListwaCeownikowa"].ToString();
            }

            if (parametry.ContainsKey("RodzajZawiasow"))
            {
                RodzajZawiasow = parametry["RodzajZawiasow"].ToString();
            }


            if (parametry.ContainsKey("wlWzorDomyslny"))
            {
                // Enum.Parse throws ArgumentException if the text names no member of
                // WartosciWlasciwosciEnum; an absent key keeps the earlier default.
                wlWzorDomyslny = (WartosciWlasciwosciEnum)Enum.Parse(typeof(WartosciWlasciwosciEnum), parametry["wlWzorDomyslny"].ToString());
            }

            if (parametry.ContainsKey("wlRodzajOgrodzeniaDomyslny"))
            {
                wlRodzajOgrodzeniaDomyslny = (WartosciWlasciwosciEnum)Enum.Parse(typeof(WartosciWlasciwosciEnum), parametry["wlRodzajOgrodzeniaDomyslny"].ToString());
            }

            if (parametry.ContainsKey("SlupPrzeslowy"))
            {
                bool.TryParse(parametry["SlupPrzeslowy"].ToString(), out SlupPrzeslowy);
            }
            else
            {
                SlupPrzeslowy = false;
            }

            if (parametry.ContainsKey("CzyCenterbox"))
            {
                // An unparsable value leaves CzyCenterbox at the false set at the top of the
                // method.
                if (bool.TryParse(parametry["CzyCenterbox"].ToString(), out var czyCenterbox))
                {
                    CzyCenterbox = czyCenterbox;
                }
            }

           // Direct casts; an absent key keeps the odcinek or element from an earlier call.
           if (parametry.ContainsKey("odcinek"))
            {
                odcinek = (Odcinek)parametry["odcinek"];
            }
            if (parametry.ContainsKey("element"))
            {
                element = (Element)parametry["element"];
            }
        }


        /// <summary>
        /// The new element takes effect only at the next SetListaWlasciwosci, when the dependency
        /// map and CenterBox defaults are rebuilt.
        /// </summary>
        public void ZmienElement(Element el)
        {
            element = el;
        }

        /// <summary>
        ///     Metoda ustawia listę właściwości wyświetlaną na kontrolce
        /// </summary>
        /// <param name="listaWlasciwosci">Lista właściwości do wyświetlenia</param>
        /// <param name="wersjaSzczegoly">Ustawia widoczność kontrolek na podstawie właściwości WidocznaSzczegoly</param>
        /// <param name="wersjaWstaw">Ustawia widoczność kontrolek na podstawie właściwości WidocznaWstaw</param>
        /// <param name="wersjaWlasciwosciDomyslne">Ustawia wartości wybrane na podstawie wartości domyślnych</param>
        public void SetListaWlasciwosci(List<Wlasciwosc> listaWlasciwosci, bool wersjaSzczegoly, bool wersjaWstaw, bool wersjaWlasciwosciDomyslne, string prefixElementu, Element el = null)
        {
            // The order matters: the fields must be stored before the dependency map is built from
            // them, defaults are filled next, and rendering comes last because it reads both the
            // map and the defaults.
            PanelToFill.Children.Clear();
            this.wersjaSzczegoly = wersjaSzczegoly;
            this.wersjaWstaw = wersjaWstaw;
            this.listaWlasciwosci = listaWlasciwosci;
            this.wersjaWlasciwosciDomyslne = wersjaWlasciwosciDomyslne;
            this.prefixElementu = prefixElementu;
            this.aktywnyElement = el;
            FillKolekcjaZaleznosci();
            UzupelnijListeODefault();
            FillControls();
        }

        private void UzupelnijDlaPaxBOX_CenterBox()
        {
            // Expects RodzajElementu to be present in the list; a null result here throws
            // NullReferenceException on the assignment.
            var rodzajElementu = GetWlasciwosc(NazwaWlasciwosciEnum.RodzajElementu);
            // Reached only for a CenterBox element; the PaxBox value is chosen when that element
            // is also a PaxBox, otherwise the CenterBox value.
            if (element is PaxBox)
            {
                rodzajElementu.WartoscWybrana = WartosciWlasciwosciEnum.ElementPaxBox;
            }
            else
            {
                rodzajElementu.WartoscWybrana = WartosciWlasciwosciEnum.ElementCenterBox;
            }
        }

        private void UzupelnijListeODefault()
        {
            var SzerokoscWyciecia = GetWlasciwosc(NazwaWlasciwosciEnum.SzerokoscWyciecia);
            if (SzerokoscWyciecia != null)
            {
                // The cut width defaults to the currently chosen width, for example a Szerokosc of
                // 2000 gives "2000"; this requires Szerokosc to be present whenever
                // SzerokoscWyciecia is.
                SzerokoscWyciecia.WartoscDomyslna =
                    GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble.ToString();
            }

            var WysokoscWyciecia = GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscWyciecia);
            if (WysokoscWyciecia != null)
            {
                WysokoscWyciecia.WartoscDomyslna = "1000";
            }

            var odsuniecieLicowane = GetWlasciwosc(NazwaWlasciwosciEnum.OdsuniecieOdRzednej0);
            if (odsuniecieLicowane != null)
            {
                odsuniecieLicowane.WartoscDomyslna = "0";
            }

            // The variable named uchwytMontazowy holds LuzMontazowy; its default of "15" is set
            // only when UchwytMontazowy also exists in the list.
            var uchwytMontazowy = GetWlasciwosc(NazwaWlasciwosciEnum.LuzMontazowy);
            if (uchwytMontazowy != null && GetWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy) != null)
            {
                uchwytMontazowy.WartoscDomyslna = "15";
            }

            
            if (element != null && element is CenterBox)
            {
                UzupelnijDlaPaxBOX_CenterBox();
            }


        }

        /// <summary>
        /// The list is assigned to the object from element.Copy(), or to a new Przeslo when no
        /// element is set, and that object's PrzypiszZaleznosci produces the map.
        /// </summary>
        private void FillKolekcjaZaleznosci()
        {
            Element pomocniczyElement = null;
            if (element == null)
            {
                pomocniczyElement = new Przeslo();
            }
            else
            {
                pomocniczyElement = element.Copy();
            }

            pomocniczyElement.ListaWlasciwosci = listaWlasciwosci;
            kolekcjaZaleznosci = pomocniczyElement.PrzypiszZaleznosci();

            //załatwienie problemu CenterBoxa
            if (CzyCenterbox)
            {
                var wlWysokosc = GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                var tmpNazwaWlasciwosci = NazwaWlasciwosciEnum.Wysokosc;
                if (wlWysokosc != null)
                {
                    if (kolekcjaZaleznosci.ContainsKey(tmpNazwaWlasciwosci))
                    {
                        if (!kolekcjaZaleznosci[tmpNazwaWlasciwosci].Contains(wlWysokosc.NazwaAplikacyjna))
                            kolekcjaZaleznosci[tmpNazwaWlasciwosci].Add(wlWysokosc.NazwaAplikacyjna);
                    }
                    else
                    {
                        kolekcjaZaleznosci.Add(tmpNazwaWlasciwosci, new List<NazwaWlasciwosciEnum> { wlWysokosc.NazwaAplikacyjna });
                    }
                }
            }
        }

        /// <summary>
        /// True when the panel has at least one child.
        /// </summary>
        public bool PanelToFillNotClear()
        {
            if (PanelToFill.Children.Count == 0) return false;

            return true;
        }

        public void ClearControls()
        {
            PanelToFill.Children.Clear();
        }

        /// <summary>
        /// Unlike ClearControls, this also empties the property list, but only for the two
        /// back-to-line controls matched by Name; because the list is shared, the caller's list is
        /// emptied too.
        /// </summary>
        public void ClearControlsWithProperties()
        {
            PanelToFill.Children.Clear();
            if (listaWlasciwosci != null && listaWlasciwosci.Count > 0)
            {
                if (Name == NazwaWlasciwosciCtrl.SzczegolyWlasciwosciWrocDoLiniiPrzeslo.ToString() ||
                    Name == NazwaWlasciwosciCtrl.SzczegolyWlasciwosciWrocDoLiniiSlup.ToString())
                {
                    listaWlasciwosci.Clear();
                }
            }
        }

        public void ClearControlsWithChildrenALL()
        {
            PanelToFill.Children.Clear();
        }

        /// <summary>
        /// For each property in list order: decide whether it is shown, add a row with a label and
        /// a type-specific editor, refresh dependents, apply validation exceptions, refresh again,
        /// set row visibility and add an optional separator row.
        /// </summary>
        private void FillControls()
        {
            ClearControls();

            var gridMain = new Grid { Name = "gridMain" };
            gridMain.Resources.Add(typeof(Grid), GetGridStyle());
            gridMain.Resources.Add(typeof(TextBlock), GetTextBlockStyle());
            gridMain.Resources.Add(typeof(ComboBox), GetComboBoxStyle());
            gridMain.Resources.Add(typeof(NumericUpDown), GetNumericUpDownStyle());
            gridMain.Resources.Add(typeof(TextBox), GetTextBoxStyle());

            gridMain.ColumnDefinitions.Add(new ColumnDefinition());
            gridMain.ColumnDefinitions.Add(new ColumnDefinition());

            int licznik = 0;
            for (int i = 0; i < listaWlasciwosci.Count; i++)
            {
                var wl = listaWlasciwosci[i];

                // The visibility of IstnienieDodatkowychOtworow is recomputed on every render and
                // written back into the shared property object.
                if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IstnienieDodatkowychOtworow)
                {
                    if (CzyPokazacNaSlupieOpcjeDodatkoweOtwory())
                    {
                        wl.Widoczna = 1;
                    }
                    else
                    {
                        wl.Widoczna = 0;
                    }

                }

                bool ignoreProperty = false;

                // In the details mode Widoczna == 0 hides a property, and in the insert mode
                // WidocznaWstaw == 0 does; with both flags set, either one hides it.
                if (wersjaSzczegoly)
                {
                    if (wl.Widoczna == 0)
                    {
                        ignoreProperty = true;
                    }
                }

                if (wersjaWstaw)
                {
                    if (wl.WidocznaWstaw == 0)
                    {
                        ignoreProperty = true;
                    }
                }

                if (ignoreProperty)
                {
                    // A hidden property gets no row, but if others depend on it, it is still
                    // refreshed so their values stay consistent.
                    if (kolekcjaZaleznosci.ContainsKey(wl.NazwaAplikacyjna))
                    {
                        OdswiezKontrolke(wl.NazwaAplikacyjna);
                    }
                }

                if (!ignoreProperty)
                {

                    // Rows are named gridRow_ followed by the enum name, so they can be found by
                    // property later.
                    var row = new RowDefinition { Name = "gridRow_"  + wl.NazwaAplikacyjna.ToString() };
                    gridMain.RowDefinitions.Add(row);

                    var TextBlockLabel = GetTextBlock(wl);
                    UstawZmianaBlokowaPojedynczaWlasciwosc(TextBlockLabel);


                    gridMain.Children.Add(TextBlockLabel);
                    Grid.SetRow(TextBlockLabel, licznik);
                    Grid.SetColumn(TextBlockLabel, 0);

                    // Lancuch gets a combo box, Zakres a numeric spinner and WartoscTekstowa a
                    // text box; any other type gets a row with only its label.
                    if (wl.Typ == TypWlasciwosci.Lancuch)
                    {
                        var CbToAdd = GetComboBox(wl);
                        SetComboBox(ref CbToAdd, wl);

                        gridMain.Children.Add(CbToAdd);
                        Grid.SetRow(CbToAdd, licznik);
                        Grid.SetColumn(CbToAdd, 1);
                    }
                    else if (wl.Typ == TypWlasciwosci.Zakres)
                    {
                        var nud = GetNumericUpDown(wl);
                        // When a pattern property exists, Wzor is refreshed before the width
                        // spinner is configured.
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc && GetWlasciwosc(NazwaWlasciwosciEnum.Wzor) != null)
                        {
                            OdswiezKontrolke(NazwaWlasciwosciEnum.Wzor);
                        }

                        SetNumericUpDown(ref nud, wl);
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc)
                        {
                            // In the back-to-line span control the width is shown but cannot be
                            // edited.
                            if (Name == NazwaWlasciwosciCtrl.SzczegolyWlasciwosciWrocDoLiniiPrzeslo.ToString())
                            {
                                if (nud != null)
                                {
                                    nud.IsEnabled = false;
                                }
                            }
                        }
                        gridMain.Children.Add(nud);
                        Grid.SetRow(nud, licznik);
                        Grid.SetColumn(nud, 1);
                    }
                    else if (wl.Typ == TypWlasciwosci.WartoscTekstowa)
                    {
                        var tb2 = GetTextBox(wl);
                        SetTextBox(ref tb2, wl);
                        gridMain.Children.Add(tb2);
                        Grid.SetRow(tb2, licznik);
                        Grid.SetColumn(tb2, 1);
                    }


                    // Refresh, then validation exceptions, then a second refresh without the
                    // database; the second pass picks up values changed by the validation step.
                    if (kolekcjaZaleznosci.ContainsKey(wl.NazwaAplikacyjna))
                    {
                        OdswiezKontrolke(wl.NazwaAplikacyjna);
                    }
                    

                    if (odcinek != null && element != null)
                    {
                        // Runs once for each shown property and always over the whole list;
                        // ValidationService is disposed after each pass.
                        using (var vs = new TelmeRo.Walidacje.ValidationService())
                        {
                            vs.WyjatkiPoczatkoweListyWlasciwosci(odcinek, element, this.listaWlasciwosci, true);
                        }
                    }

                    if (kolekcjaZaleznosci.ContainsKey(wl.NazwaAplikacyjna))
                    {
                        OdswiezKontrolkeBezBazy(wl.NazwaAplikacyjna);
                    }


                    // licznik is the current row index; SetSeparator takes it by ref because it
                    // may add a separator row and advance it.
                    bool visibility = GetRowVisibility(wl);
                    SetRowVisibility(row, visibility);
                    licznik++;

                    SetSeparator(gridMain, wl, ref licznik, true);
                }
            }

            // If the last row whose height equals an Auto GridLength is named with "Sep", that row
            // is hidden so the list does not end with a separator.
            if (gridMain.RowDefinitions
                .Where(r => r.Height == new GridLength(5, GridUnitType.Auto))
                .LastOrDefault()?.Name.Contains("Sep") == true)
            {
                SetRowVisibility(gridMain.RowDefinitions
                    .Where(r => r.Height == new GridLength(5, GridUnitType.Auto))
                    .Last(), false);
            }

            // Makes sure the generated grid ends up as the panel's only child.
            if (PanelToFill.Children.Count > 0)
            {
                PanelToFill.Children.Clear();
            }

            PanelToFill.Children.Add(gridMain);

            OznaczKoloremZmienioneNiezapisaneWlasciwosci(0, "");
            // For steel posts Wysokosc gets one more refresh, after every row of the grid exists.
            if (GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc) != null)
            {
                if (IsSlupStalowy())
                {
                    OdswiezKontrolke(GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc));
                }
            }
        }

        /// <summary>
        /// Appends two group boxes after the panel's current content: "Przęsło" with a single text
        /// block in a uniform grid, and "Słup" with a two-column label and text box pair.
        /// </summary>
        private void RozbudowaWlasciwosciDlaLiniaOgrodzenia()
        {
           
            // Tworzymy główny GroupBox dla przęsła
            var przeslo = new GroupBox()
            {
                Header = "Przęsło",
                Margin = new Thickness(5),
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            var przesloGrid = new UniformGrid();
            przesloGrid.Children.Add(new TextBlock() { Text = "Zawartość 1", Margin = new Thickness(5)});
            przeslo.Content = przesloGrid;


            PanelToFill.Children.Add(przeslo);

            var slup = new GroupBox()
            {
                Header = "Słup",
                Margin = new Thickness(5),
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            var slupGrid = new UniformGrid() { Columns =2};
            slupGrid.Children.Add(new TextBlock() { Text = "Etykieta", Margin = new Thickness(5), VerticalAlignment = VerticalAlignment.Center });
            slupGrid.Children.Add(new TextBox() { Text = "Wartość", Margin = new Thickness(5) });
            slup.Content = slupGrid;


            PanelToFill.Children.Add(slup);
        }
    }
}
