/*
 * Fills an embedded spreadsheet template with an order specification for the current project's
 * outline and saves it to a given path. MakeXLSMFile drives the run: it takes element counts from
 * Elementy2CSV and writes them section by section, each section opened by CreateTitle and filled
 * through CreateRow. The fields wiersz, lp, PierwszyTytul and PierwszyWiersz carry the sheet
 * cursor, the item number and the first-title and first-row state between these calls, so rows
 * must be written strictly in sheet order. Meanwhile GetAkcesoriaDodatkowe either writes extra
 * rows at once or collects accessories into two lists, which MakeXLSMFile merges with the
 * project's own accessories and prints last.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ObleTix;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using TelmeRo.Extensions.String;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.ElementyInne;
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.Properties;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Zamowienie;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TelmeRo.Specyfikacja
{
    /// <summary>
    /// All state lives in instance fields. MakeXLSMFile resets lp and PierwszyWiersz for each
    /// section, while wiersz, PierwszyTytul and the two accessory lists keep whatever values an
    /// earlier call on the same instance left in them.
    /// </summary>
    public class SpecyfikacjaService : IDisposable
    {
        #region Pola
        /// <summary>
        /// Item number written into the first cell of the next row. MakeXLSMFile sets it back to 1
        /// before each section, so every section's numbering starts again at 1.
        /// </summary>
        private int lp = 1;
        /// <summary>
        /// Zero-based index of the sheet row the next CreateRow fills. It starts at 12, the
        /// template's empty item row under the title in row 11. Only CreateTitle and CreateRow move
        /// it forward, and MakeXLSMFile reads it to remember where a complete set begins.
        /// </summary>
        private int wiersz = 12;
        /// <summary>
        /// Set by MakeXLSMFile from the template before anything is written. CreateTitle,
        /// CreateDate and CreateRow all write through sheet. GetAkcesoriaDodatkowe is public but
        /// can reach CreateRow, so it also needs the template loaded first.
        /// </summary>
        private IWorkbook workbook;
        private ISheet sheet;
        /// <summary>
        /// True until the first title is written. That first title goes into the template's own
        /// title row in place, and every later title copies template rows below the current end.
        /// </summary>
        private bool PierwszyTytul = true;

        /// <summary>
        /// Accessories printed in the "Akcesoria dodatkowe" section. Both GetAkcesoriaDodatkowe and
        /// the project accessory sort in MakeXLSMFile add entries, and duplicates are expected.
        /// They are merged by name and colour only when printed.
        /// </summary>
        private readonly List<AkcesoriaDodatkowe> AkcesoriaDodatkoweLista = new List<AkcesoriaDodatkowe>();
        /// <summary>
        /// Accessories printed in the "Akcesoria handlowe" section and merged by name alone.
        /// GetAkcesoriaDodatkowe fills it while element rows are written, and MakeXLSMFile appends
        /// the remaining project accessories just before printing. Its count also decides whether
        /// that section gets a title.
        /// </summary>
        private readonly List<AkcesoriaDodatkowe> AkcesoriaHandloweLista = new List<AkcesoriaDodatkowe>();

        /// <summary>
        /// Span rows after merging. PogrupujPrzesla replaces the whole list with a regrouped copy
        /// on every call, so it is cleared before the span section and read only after all spans
        /// were added.
        /// </summary>
        private List<Elementy> pogrupowanePrzesla = new List<Elementy>();
        /// <summary>
        /// Post rows after merging, built and regrouped the same way inside the post loop of
        /// MakeXLSMFile.
        /// </summary>
        private List<Elementy> pogrupowaneSlupki = new List<Elementy>();
        /// <summary>
        /// When false, the next CreateRow writes into the row CreateTitle already prepared. When
        /// true, it first copies the row above into the current position. CreateRow sets it after
        /// its first row, and MakeXLSMFile clears it before each new section.
        /// </summary>
        private bool PierwszyWiersz = false;
        #endregion

        #region Publiczne metody

        /// <summary>
        /// Nothing is released here. The template stream, workbook and collected lists stay with
        /// the instance, so a using block around the service changes nothing about them.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Writes the sections in a fixed order: spans, wickets, gates, complete sets, posts,
        /// additional accessories, commercial accessories. The order matters because the earlier
        /// sections fill the accessory lists through GetAkcesoriaDodatkowe, and those lists are
        /// printed only in the last two sections. Each section gets a title only when it has
        /// elements.
        /// </summary>
        public void MakeXLSMFile(string sciezkaZapis)
        {
            // The template bytes come from the project resources. WorkbookFactory detects whether
            // they hold the older binary or the newer XML format, and ZapiszDokument later writes
            // in that same format, whatever extension sciezkaZapis carries.
            var file = new MemoryStream(Resources.Specyfikacja);
            workbook = WorkbookFactory.Create(file);

            // Only the first sheet of the template is filled. All row and cell positions used
            // below refer to this sheet's layout.
            sheet = workbook.GetSheetAt(0);

            // Elementy2CSV, built over the project's outline, supplies each section's elements as
            // dictionaries. Each maps a representative element to the number of identical ones,
            // and those counts become the row quantities and the multipliers for accessories.
            Elementy2CSV csv = new Elementy2CSV(ProjektService.projekt.obrys);
            // The date goes into a fixed header cell above the title row, so the row copying
            // further down never touches it.
            CreateDate();
            var jedynyePrzesla = csv.GetPrzeslaForZamowienie();


            // PierwszyWiersz needs no reset before this first section, because the field starts
            // false and nothing has written a row yet.
            lp = 1;
            if (jedynyePrzesla.Count != 0)
            {
                CreateTitle("Przęsła");
            }

            // Cleared before grouping because PogrupujPrzesla only ever adds to and regroups the
            // current list.
            pogrupowanePrzesla.Clear();

            //pogrupowanie przęseł

            foreach (var key in jedynyePrzesla.Keys)
            {
                // All keys are turned into row text before any row is written. Merging across keys
                // is therefore complete when the loop below prints them.
                PogrupujPrzesla(key, jedynyePrzesla);
            }
            if (pogrupowanePrzesla.Count != 0)
            {

                foreach (var element in pogrupowanePrzesla)
                {
                    // Each merged span row is numbered. No accessories are looked up here, because
                    // the merged rows no longer refer to their elements.
                    this.CreateRow(element, false);
                }
            }
            // Accessories are collected only after all span rows are written; they are not printed
            // here but gathered into the two lists and printed in the later accessory sections.
            foreach (var element in jedynyePrzesla.Keys)
            {
                // The count of identical spans is passed as the quantity, so every accessory
                // amount derived for that span is multiplied by it.
                GetAkcesoriaDodatkowe(element, jedynyePrzesla[element]);
            }

            // Each wicket key is a KompletPojedynczy, a wicket together with its own posts. The
            // value is how many identical sets the outline holds.
            var furtki = csv.GetFurtkiForZamowienie();

            lp = 1;
            // PierwszyWiersz must be reset before each section so its first CreateRow writes into
            // the row CreateTitle just copied instead of copying the previous section's last row.
            // lp is reset so numbering restarts at 1.
            PierwszyWiersz = false;
            if (furtki.Count != 0)
            {
                CreateTitle("Furtki");
            }
            foreach (var element in furtki.Keys)
            {
                // The overload for single sets writes a numbered wicket row, then any rows
                // GetAkcesoriaDodatkowe writes directly, then unnumbered post rows, all inside
                // this section.
                this.AddRowFurtka(element, furtki);
            }

            // Gate keys are single sets of the same form as wickets and are written by the
            // matching AddRowBrama overload.
            var bramy = csv.GetBramyForZamowienie();

            lp = 1;
            PierwszyWiersz = false;
            if (bramy.Count != 0)
            {
                CreateTitle("Bramy");
            }
            foreach (var element in bramy.Keys)
            {
                this.AddRowBrama(element, bramy);
            }

            // Complete sets group several members with the posts they share. The value counts
            // identical sets.
            var komplety = csv.GetZestawyForZamowienie();


            lp = 1;
            // Running number of complete sets, kept apart from lp. Every row of this section is
            // written unnumbered, so lp never advances here and only this counter numbers the
            // sets.
            int ilosckomplet = 1;


            PierwszyWiersz = false;
            if (komplety.Count != 0)
            {
                CreateTitle("Komplety");
            }
            foreach (var element in komplety.Keys)
            {
                var pusty = false;
                // The row index is remembered before the complete's members are written, because
                // the complete number goes into the first of those rows afterwards.
                var TempWiersz = this.wiersz;
                // Members are written in the order of the complete's dictionary. A member that is
                // neither a wicket nor one of the two gate types gets no row here.
                foreach (var el in element.Elementy.Keys.ToList())
                {
                    if (el is Furtka)
                    {
                        // The complete and the whole dictionary are passed in, so the member's
                        // quantity is the count of this complete rather than a count of its own.
                        this.AddRowFurtka(el, element, komplety);
                    }
                    else
                    {
                        if (el is BramaDwuskrzydlowa || el is BramaPrzesuwna)
                        {
                            this.AddRowBrama(el, element, komplety);
                        }
                    }
                }
                // Cell 0 of the complete's first row gets the running complete number; the rows
                // written for its members are all unnumbered, so this is the only number the
                // complete shows.
                this.sheet.GetRow(TempWiersz).Cells.ElementAt(0).SetCellValue(ilosckomplet);
                // First() throws InvalidOperationException for a complete without members, so
                // every complete has to hold at least one.
                var firstElement = element.Elementy.First();
                var firstKey = firstElement.Key;
                if (firstKey != null)
                {
                    // Only the first member of the complete decides whether its posts get the
                    // universal-system cap text ("D6 ZAŚLEPKA") instead of "pod LED".
                    if (firstKey.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                    {
                        pusty = true;
                    }
                }

                // The complete's posts are listed after its members. SlupkiPogrupowane maps each
                // post kind to how many of them one set needs.
                foreach (var el in element.SlupkiPogrupowane.Keys)
                {
                    // Spaces are removed from the section text and commas become dots, so "80 x
                    // 80,5" becomes "80x80.5". znajdzMontaz then appends the foot text.
                    var nazwa = "Słup przęsłowy " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(el);
                    var dlugosc = "h=" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                    // Post quantity is sets times posts per set. Two identical completes that each
                    // need 3 posts of this kind give 6.
                    var ilosc = komplety[element] * element.SlupkiPogrupowane[el];
                    // Only the letters RAL are removed, so text such as "RAL 7016" becomes " 7016"
                    // with its space kept.
                    var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                    var daszek = "";
                    if (pusty)
                    {
                        // The cap text is upper-cased before LED is replaced, so "Płaski led"
                        // becomes "PŁASKI D6 ZAŚLEPKA". The inserted text keeps its own case.
                        daszek = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "D6 ZAŚLEPKA") ?? "";
                    }
                    else
                    {
                        daszek = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "pod LED") ?? "";
                    }

                    // The neighbours on both sides along the outline decide the post name below. A
                    // null neighbour fails every type test, so it counts as neither wicket nor
                    // gate.
                    var first = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
                    var second = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);

                    // The post name depends on its neighbours along the outline: "furtkowy" only
                    // next to a wicket and no gate, "bramowy" only next to a gate and no wicket,
                    // "bramowo furtkowy" when one side is a gate and the other a wicket. Otherwise
                    // the span-post name stays.
                    if (second is Furtka || first is Furtka)
                    {
                        if (!(first is BramaDwuskrzydlowa || first is BramaPrzesuwna) && !(second is BramaDwuskrzydlowa || second is BramaPrzesuwna))
                        {
                            nazwa = "Słup furtkowy " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(el);
                        }
                    }
                    if (second is BramaPrzesuwna || second is BramaDwuskrzydlowa || first is BramaDwuskrzydlowa || first is BramaPrzesuwna)
                    {
                        if (!(first is Furtka) && !(second is Furtka))
                        {
                            nazwa = "Słup bramowy " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(el);
                        }
                    }
                    if ((second is BramaPrzesuwna || second is BramaDwuskrzydlowa) && first is Furtka ||
                        (first is BramaDwuskrzydlowa || first is BramaPrzesuwna) && second is Furtka)
                    {
                        nazwa = "Słup bramowo furtkowy " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(el);
                    }
                    // Each post kind gets its own unnumbered row. These rows aren't merged, so
                    // equal texts from different kinds stay separate.
                    Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, daszek);
                    this.CreateRow(zamNaMon, true);
                }


                // Accessories are looked up per individual post with quantity 1, after the post
                // rows. Any rows written directly during this lookup therefore follow those post
                // rows.
                foreach (var slupek in element.Slupki)
                {
                    GetAkcesoriaDodatkowe(slupek, 1);
                }
                ilosckomplet++;
            }

            var slupkiPrzesel = csv.GetPrzeslaSlupyForZamowienie();


            lp = 1;
            PierwszyWiersz = false;
            if (slupkiPrzesel.Count != 0)
            {
                CreateTitle("Słupy");
            }

            pogrupowaneSlupki.Clear();

            foreach (var key in slupkiPrzesel.Keys)
            {
                // The call's result is discarded; it runs only for whatever it does to the key.
                key.CzySlupekSystemUniwersalny();
                // Unlike the complete section, these posts always get the span-post name whatever
                // their neighbours are, and their cap text always gets "pod LED".
                var nazwa = "Słup przęsłowy " + key.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(key);
                var dlugosc = "h=" + key.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                var ilosc = slupkiPrzesel[key];
                var ral = key.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                var daszek = key.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "pod LED") ?? "";
                Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, daszek);

                pogrupowaneSlupki.Add(zamNaMon);
                // The whole list is regrouped after every add, so rows with equal name, dimension,
                // colour and finish merge and their quantities add up. For example, two posts of 4
                // and 3 pieces with identical text give one row of 7.
                pogrupowaneSlupki = pogrupowaneSlupki.GroupBy(p => new { p.Nazwa, p.Wymiar, p.Wersja, p.Wykończenie }).Select(group => new Elementy()
                {
                    Nazwa = group.First().Nazwa,
                    Wymiar = group.First().Wymiar,
                    Ilosc = group.Sum(c => c.Ilosc),
                    Wersja = group.First().Wersja,
                    Wykończenie = group.First().Wykończenie
                }).ToList();
                // Accessories are collected from each original key with its own count before
                // merging, so merged rows don't lose the accessories of the elements behind them.
                GetAkcesoriaDodatkowe(key, slupkiPrzesel[key]);
            }


            if (pogrupowaneSlupki.Count != 0)
            {
                foreach (var element in pogrupowaneSlupki)
                {
                    this.CreateRow(element, false);
                }
            }
            // CenterBox keys may also be PaxBox, which the loop below names and sizes differently.
            var centerBox = csv.GetCenterBoxForZamowienie();

            // Holds project accessories that must stay out of the commercial section: the packing
            // service plus every accessory listed as an additional one below. The commercial pass
            // later skips anything in this list.
            var akcesoriaHandloweBezUslugi = new List<Akcesorium>();

            // Project-level accessories are sorted into three groups. Packing service and the
            // names matched here are kept out of the commercial section by placing them in
            // akcesoriaHandloweBezUslugi; the matched ones, other than packing, are listed as
            // additional accessories.
            if (ProjektService.projekt.akcesoriaDodatkowe.HasAkcesoria() || AkcesoriaHandloweLista.Count > 0)
            {
                // Each project accessory goes to at most one branch. One that matches no branch
                // stays out of akcesoriaHandloweBezUslugi and is printed later in the commercial
                // section.
                foreach (var akcesorium in ProjektService.projekt.akcesoriaDodatkowe.akcesoria)
                {
                    if (akcesorium.Nazwa == NazwaAkcesoriumEnum.UslugaPakowania)
                    {
                        akcesoriaHandloweBezUslugi.Add(akcesorium);
                    }
                    else
                    if (akcesorium.Nazwa.ToString().Contains("Uchwyt") && !akcesorium.Nazwa.ToString().Contains("U8") ||
                        akcesorium.Nazwa == NazwaAkcesoriumEnum.KatownikMaskujacyZawiasy ||
                        akcesorium.Nazwa.ToString().Contains("Skrzynka")
                        || akcesorium.Nazwa == NazwaAkcesoriumEnum.ModulZasilajacyCzujnikZmierzchu || akcesorium.Nazwa == NazwaAkcesoriumEnum.ModulZasilajacyWiFi ||
                        CultureInfo.CurrentCulture.CompareInfo.IndexOf(akcesorium.Nazwa.ToString(), "simpio", CompareOptions.IgnoreCase) > 0 ||
                        CultureInfo.CurrentCulture.CompareInfo.IndexOf(akcesorium.Nazwa.ToString(), "bosspio", CompareOptions.IgnoreCase) > 0)
                    {
                        // The condition reads as (Uchwyt and not U8) or any later test, because &&
                        // binds tighter than ||. The tests use the enum member name. IndexOf
                        // ignores case and must return more than 0, so LampaSIMPIO500 (match at 5)
                        // and LampaMINISIMPIO1000 (match at 9) qualify. NazwaExcel is stored on
                        // the project's own accessory object and stays set after the run.
                        akcesorium.NazwaExcel = GetOpisAkcesorium(akcesorium.Nazwa);

                        // An empty description falls back to the translated name.
                        var name = (akcesorium.NazwaExcel ?? "") != "" ? akcesorium.NazwaExcel : akcesorium.NazwaWarstwaJezykowa;
                        var ilosc = akcesorium.Ilosc;
                        // Colour comes from the default properties of outline segment "A", not
                        // from the accessory itself.
                        var ral = ProjektService.projekt.obrys.GetWlasciwosciDomyslneOdcinka("A").GetWlasciwosc(NazwaWlasciwosciEnum.Kolor, "").GetWartoscWybranaBiuroProjektowe().Replace("RAL", "");
                        // Wersja carries the colour, and the quantity is the project accessory's
                        // own amount, with no multiplier.
                        AkcesoriaDodatkowe element = new AkcesoriaDodatkowe
                        {
                            Nazwa = name,
                            Wersja = ral,
                            Ilosc = ilosc
                        };
                        AkcesoriaDodatkoweLista.Add(element);
                        akcesoriaHandloweBezUslugi.Add(akcesorium);
                    }
                    else
                    if (akcesorium.Nazwa == NazwaAkcesoriumEnum.AdapterUNI_Fundamentu)
                    {
                        akcesorium.NazwaExcel = GetOpisAkcesorium(akcesorium.Nazwa);
                        var name = (akcesorium.NazwaExcel ?? "") != "" ? akcesorium.NazwaExcel : akcesorium.NazwaWarstwaJezykowa;
                        var ilosc = akcesorium.Ilosc;
                        // The colour is fixed rather than read from the project. Grouping compares
                        // it as exact text, leading space included, so it merges only with entries
                        // whose colour string matches character for character.
                        var ral = " 9005 Mat";
                        AkcesoriaDodatkowe element = new AkcesoriaDodatkowe
                        {
                            Nazwa = name,
                            Wersja = ral,
                            Ilosc = ilosc,
                        };
                        AkcesoriaDodatkoweLista.Add(element);
                        akcesoriaHandloweBezUslugi.Add(akcesorium);
                    }
                    else if (akcesorium.Nazwa == NazwaAkcesoriumEnum.UchwytU8)
                    {
                        // UchwytU8 reaches this branch only because the first branch excludes
                        // names containing U8. It gets a fixed colour and an explicitly empty
                        // dimension.
                        akcesorium.NazwaExcel = GetOpisAkcesorium(akcesorium.Nazwa);
                        var name = (akcesorium.NazwaExcel ?? "") != "" ? akcesorium.NazwaExcel : akcesorium.NazwaWarstwaJezykowa;
                        var ilosc = akcesorium.Ilosc;
                        var ral = " 7016 Połysk";
                        AkcesoriaDodatkowe element = new AkcesoriaDodatkowe
                        {
                            Nazwa = name,
                            Wersja = ral,
                            Ilosc = ilosc,
                            Wymiar = ""
                        };
                        AkcesoriaDodatkoweLista.Add(element);
                        akcesoriaHandloweBezUslugi.Add(akcesorium);
                    }
                }
            }

            lp = 1;
            PierwszyWiersz = false;
            // The title is written only when there is something to list, but the section counters
            // are reset anyway, so numbering still starts at 1.
            if (centerBox.Count != 0 || AkcesoriaDodatkoweLista.Count != 0)
            {
                CreateTitle("Akcesoria dodatkowe");
            }
            // Box rows are numbered. Each box passes its count to GetAkcesoriaDodatkowe right
            // after its own row, so any masking-sheet rows written there land directly below that
            // box.
            foreach (var element in centerBox.Keys)
            {
                var name = "CenterBox";
                var dlugosc = "";
                // Only PaxBox rows carry a height. A plain CenterBox prints an empty dimension.
                if (element is PaxBox)
                {
                    name = "PaczkoBox";
                    dlugosc = "h=" + element.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                }
                var ilosc = centerBox[element];
                var ral = element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                var dane = "";
                Elementy element2 = new Elementy(name, dlugosc, ilosc, ral, dane);
                CreateRow(element2, false);
                GetAkcesoriaDodatkowe(element, centerBox[element]);

            }
            // GetOpisAkcesorium gives project holders the same texts that GetAkcesoriaDodatkowe
            // gives span holders. For example, UchwytU1 and span type U1 both yield "Element
            // montażowy stalowy 25x15/15x15", so they merge into one row when their colours match
            // as well.
            if (AkcesoriaDodatkoweLista.Count > 0)
            {

                // Additional accessories merge on name and colour; Wymiar is taken from the first
                // entry of each group. Only "50x30/20x20" items print it.
                foreach (var element in AkcesoriaDodatkoweLista.GroupBy(p => new { p.Nazwa, p.Wersja }).Select(group => new AkcesoriaDodatkowe()
                {
                    Wersja = group.First().Wersja,
                    Nazwa = group.First().Nazwa,
                    Wymiar = group.First().Wymiar,
                    Ilosc = group.Sum(c => c.Ilosc)
                }).ToList()
                    )
                {
                    // A null name prints as empty text.
                    var name = element.Nazwa ?? "";
                    var dlugosc = "";
                    // Only names holding "50x30/20x20" print a dimension. That covers the U3
                    // holder, its masking piece, and the project-level UchwytU3 and
                    // UchwytKatowy50x30 descriptions.
                    if (element.Nazwa != null && !String.IsNullOrEmpty(element.Nazwa) && element.Nazwa.Contains("50x30/20x20"))
                    {
                        dlugosc = element.Wymiar ?? "";
                    }
                    var ilosc = element.Ilosc;
                    var ral = element.Wersja ?? "";
                    var dane = "";
                    Elementy element2 = new Elementy(name, dlugosc, ilosc, ral, dane);
                    this.CreateRow(element2, false);
                }
            }

            // Same condition as the sort above, so akcesoriaHandloweBezUslugi has been filled
            // whenever this block runs.
            if (ProjektService.projekt.akcesoriaDodatkowe.HasAkcesoria() || AkcesoriaHandloweLista.Count > 0)
            {
                // The title is needed only if some project accessory fell outside
                // akcesoriaHandloweBezUslugi, or if element processing already added commercial
                // items.
                if (akcesoriaHandloweBezUslugi != null && akcesoriaHandloweBezUslugi.Count < ProjektService.projekt.akcesoriaDodatkowe.akcesoria.Count || AkcesoriaHandloweLista.Count > 0)
                {
                    // Example of the title test: with 5 project accessories, 2 of them placed in
                    // akcesoriaHandloweBezUslugi, 2 < 5 opens the section. If all 5 were placed
                    // and no element added commercial items, no title is written and no rows
                    // follow. lp and PierwszyWiersz are reset only on this path.
                    lp = 1;
                    PierwszyWiersz = false;
                    CreateTitle("Akcesoria handlowe");
                }
                foreach (var akcesorium in ProjektService.projekt.akcesoriaDodatkowe.akcesoria)
                {
                    // The packing service never appears in either accessory section.
                    if (akcesorium.Nazwa == NazwaAkcesoriumEnum.UslugaPakowania)
                    {
                        continue;
                    }
                    else
                    {
                        // Catalogue entries with the same enum name. Only the first one is used,
                        // and only to refresh the translated name.
                        var pomocnicza = WlasciwosciClasses.AkcesoriaService.ListaAkcesoriow.Where(r => r.Nazwa.Equals(akcesorium.Nazwa));

                        if (akcesoriaHandloweBezUslugi != null && akcesoriaHandloweBezUslugi.Contains(akcesorium))
                        {
                            continue;
                        }

                        if (pomocnicza.Count() > 0)
                        {
                            // Overwrites the project accessory's translated name with the
                            // catalogue's, so the fallback below uses the catalogue text.
                            akcesorium.NazwaWarstwaJezykowa = pomocnicza.First().NazwaWarstwaJezykowa;
                        }
                        // As in the first pass, an empty description falls back to the translated
                        // name.
                        akcesorium.NazwaExcel = GetOpisAkcesorium(akcesorium.Nazwa);

                        var name = (akcesorium.NazwaExcel ?? "") != "" ? akcesorium.NazwaExcel : akcesorium.NazwaWarstwaJezykowa;

                        var dlugosc = "";
                        var ilosc = akcesorium.Ilosc;
                        var ral = "";

                        // Commercial entries from the project carry no colour or dimension.
                        AkcesoriaDodatkowe element1 = new AkcesoriaDodatkowe(name, dlugosc, ilosc, ral);
                        AkcesoriaHandloweLista.Add(element1);
                    }
                }

                if (AkcesoriaHandloweLista.Count > 0)
                {
                    // Commercial items merge by name alone, so colour differences are dropped; the
                    // printed colour is always empty.
                    foreach (var element in AkcesoriaHandloweLista.GroupBy(p => new { p.Nazwa }).Select(group => new AkcesoriaDodatkowe()
                    {
                        Wersja = group.First().Wersja,
                        Nazwa = group.First().Nazwa,
                        Ilosc = group.Sum(c => c.Ilosc)
                    }).ToList()
                        )
                    {
                        // Merged commercial rows are numbered within their section.
                        var element1 = element.Nazwa ?? "";
                        var dlugosc = "";
                        var ilosc = element.Ilosc;
                        var ral = "";
                        var dane = "";
                        Elementy element2 = new Elementy(element1, dlugosc, ilosc, ral, dane);
                        CreateRow(element2, false);

                    }
                }
            }
            // Nothing reaches disk until every section is done. An exception in any section leaves
            // the target file untouched.
            this.ZapiszDokument(workbook, sciezkaZapis);
        }
        #endregion

        #region Strona Projektanta

        /// <summary>
        /// Handles the accessories of one element. ilosc is how many identical elements the caller
        /// is writing, and the quantities below are multiplied from it. The checks run in sequence
        /// and are independent, so one element can match several of them. Some add entries to the
        /// two lists for later sections; others call CreateRow and appear at once in the current
        /// section. nazwa and dane are shared by all blocks, so a value set in one block stays for
        /// every later block that reads it.
        /// </summary>
        public void GetAkcesoriaDodatkowe(Element el, int ilosc)
        {
            string dane = String.Empty;
            string nazwa = String.Empty;
            // The result is discarded.
            el.GetKolor1().Replace("RAL", "");
            // Only steel posts with an LED cap get a lamp, and the lamp's size comes from the
            // post's A and B dimensions.
            if (el is SlupStalowy && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) == WartosciWlasciwosciEnum.LED)
            {
                SlupStalowy slupek = el as SlupStalowy;
                var wymiar = $"{slupek.GetWymiarA()}x{slupek.GetWymiarB()}";

                var kolor = string.Empty;
                var master = "";
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.TypLed) == WartosciWlasciwosciEnum.Master)
                {
                    master = " MASTER";
                }
                switch (slupek.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorLed))
                {
                    case WartosciWlasciwosciEnum.Bialy:
                        kolor = "Biała";
                        break;

                    case WartosciWlasciwosciEnum.BialoPomaranczowy:
                        kolor = "Biało-pomarańczowa";
                        break;

                    case WartosciWlasciwosciEnum.Pomaranczowy:
                        kolor = "Pomarańczowa";
                        break;
                }

                var ral = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).ToString().Replace("RAL", "");
                // Example: a MASTER post with dimensions 80 and 80 and a white LED gives "Lampa
                // LED MASTER 80x80 Biała " with the trailing space. Lamps differing in size,
                // colour or type stay separate when merged by name.
                nazwa = $"Lampa LED{master} {wymiar} {kolor} ";
                AkcesoriaDodatkowe element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ral);
                AkcesoriaDodatkoweLista.Add(element);
            }

            // Holder entries apply only to spans that have the holder property. The name follows
            // the chosen holder type.
            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.UchwytMontazowy))
            {
                bool czyStalowy50 = false;
                bool czyOtworyNaslupie = false;

                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.UchwytMontazowy))
                {
                    case WartosciWlasciwosciEnum.U1:
                        nazwa = "Element montażowy stalowy 25x15/15x15";
                        break;

                    case WartosciWlasciwosciEnum.U2:
                        nazwa = "Element montażowy aluminiowy 25x25/15x15";
                        break;

                    case WartosciWlasciwosciEnum.U3:
                        nazwa = "Element montażowy stalowy 50x30/20x20";
                        czyStalowy50 = true;
                        break;

                    case WartosciWlasciwosciEnum.U4:
                        nazwa = "Element montażowy aluminiowy malachit 30x30/25x25";
                        break;

                    case WartosciWlasciwosciEnum.U5:
                        nazwa = ("Element montażowy stalowy 60x40/60x35");
                        break;

                    case WartosciWlasciwosciEnum.U6:
                        nazwa = "Element montażowy stalowy 60x20";
                        break;

                    case WartosciWlasciwosciEnum.U7:
                        nazwa = "Element montażowy stalowy 50x35";
                        break;

                    case WartosciWlasciwosciEnum.U8:
                        nazwa = "Element montażowy stalowy 35x35";
                        break;
                }
                string colorName = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                // The holder count per span is a double cast to int, which drops any fraction. The
                // entry quantity is spans times holders, so 4 spans with 5 holders give 20.
                int iloscUchwytow = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.UchwytMontazowyIlosc);

                // Jaspis spans below 1700 with the U3 holder need two fewer holders with holes,
                // and get two masking pieces without holes per span. For example, 6 holders and 3
                // spans give 3 × 4 = 12 with holes and 3 × 2 = 6 masking pieces.
                if (czyStalowy50 && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Jaspis
                    && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc) < 1700)
                {
                    czyOtworyNaslupie = true;
                    iloscUchwytow -= 2;
                    dane = "(z otworami)";
                }
                var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc * iloscUchwytow, colorName);
                AkcesoriaDodatkoweLista.Add(element);
                // The masking piece is a separate entry with its own name, so it never merges with
                // the holders that have holes.
                if (czyOtworyNaslupie)
                {
                    element = new AkcesoriaDodatkowe("Element maskujący stalowy 50x30/20x20", "(bez otworów)", ilosc * 2, colorName);
                    AkcesoriaDodatkoweLista.Add(element);
                }

            }

            // For a plinth, the plate goes to the commercial list and the matching holder to the
            // additional list. Sizes with no holder case keep the plate name in nazwa, so the
            // plate name is also added as a holder line.
            if (el is Przeslo && el.HasWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajPodmurowki) != WartosciWlasciwosciEnum.BezPodmurowki)
            {
                // Plinth handling applies only to spans with a plinth type other than
                // BezPodmurowki. One plate line and one holder line are added, each at quantity
                // ilosc, so 6 spans give 6 plates and 6 holders.
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.WymiarPodmurowki))
                {
                    case WartosciWlasciwosciEnum._200x2500x40G:
                        nazwa = "Płyta cokołowa gładka 0,2X2,50X0,04 P/II";
                        break;

                    case WartosciWlasciwosciEnum._250x2500x40:
                        nazwa = "Płyta cokołowa gładka 0,25x2,50x0,04";
                        break;

                    case WartosciWlasciwosciEnum._200x2500x60P:
                        nazwa = "Płyta cokołowa płukana 0,2x2,50x0,06";
                        break;

                    case WartosciWlasciwosciEnum._300x2500x60P:
                        nazwa = "Płyta cokołowa płukana 0,3x2,50x0,06";
                        break;

                    case WartosciWlasciwosciEnum._200x2980x60P:
                        nazwa = "Płyta cokołowa płukana 0,2x2,98x0,06";
                        break;

                    case WartosciWlasciwosciEnum._300x2980x60:
                        nazwa = "Płyta cokołowa płukana 0,3x2,98x0,06";
                        break;

                    case WartosciWlasciwosciEnum._200x2500x40W:
                        nazwa = "Płyta cokołowa wibroprasowana 0,2x2,50x0,04";
                        break;

                    case WartosciWlasciwosciEnum._250x2480x40:
                        nazwa = "Płyta cokołowa wibroprasowana 0,25x2,50x0,04";
                        break;
                    case WartosciWlasciwosciEnum._200x2500x40WA:
                        nazwa = "Płyta cokołowa wibroprasowana Antracyt 0,2X2,50X0,04";
                        break;

                    case WartosciWlasciwosciEnum._250x2500x40WA:
                        nazwa = "Płyta cokołowa wibroprasowana Antracyt 0,25X2,50X0,04";
                        break;

                    case WartosciWlasciwosciEnum._200x2500x60PE:
                        nazwa = "Płyta cokołowa pełna 0,2X2,50X0,06";
                        break;

                    case WartosciWlasciwosciEnum._300x2500x60PE:
                        nazwa = "Płyta cokołowa pełna 0,3X2,50X0,06";
                        break;
                }
                string colorName = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                AkcesoriaDodatkowe element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, colorName);
                // Plates go to the commercial list. That list merges by name alone, so plates of
                // the same size under spans of different colours print as one row.
                AkcesoriaHandloweLista.Add(element);

                // The holder follows plate thickness and height: 40 or 60 mm at h=200, 250 or 300.
                // For example, _300x2980x60 gives the "60mm h=300" holder.
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.WymiarPodmurowki))
                {
                    case WartosciWlasciwosciEnum._200x2500x40G:
                    case WartosciWlasciwosciEnum._200x2500x40W:
                    case WartosciWlasciwosciEnum._200x2500x40WA:
                        nazwa = "Uchwyt stalowy uniwersalny 40mm h=200";
                        break;

                    case WartosciWlasciwosciEnum._200x2500x60G:
                    case WartosciWlasciwosciEnum._200x2500x60P:
                    case WartosciWlasciwosciEnum._200x2980x60G:
                    case WartosciWlasciwosciEnum._200x2980x60P:
                    case WartosciWlasciwosciEnum._200x2500x60PE:
                        nazwa = "Uchwyt stalowy uniwersalny 60mm h=200";
                        break;

                    case WartosciWlasciwosciEnum._300x2500x60G:
                    case WartosciWlasciwosciEnum._300x2500x60P:
                    case WartosciWlasciwosciEnum._300x2980x60:
                    case WartosciWlasciwosciEnum._300x2500x60PE:
                        nazwa = "Uchwyt stalowy uniwersalny 60mm h=300";
                        break;

                    case WartosciWlasciwosciEnum._250x2480x40:
                    case WartosciWlasciwosciEnum._250x2500x40:
                    case WartosciWlasciwosciEnum._250x2500x40WA:
                        nazwa = "Uchwyt stalowy uniwersalny 40mm h=250";
                        break;

                    case WartosciWlasciwosciEnum._500x2480x60:
                        // This size sets an empty holder name, and the line below still adds that
                        // empty-named entry.
                        nazwa = "";
                        break;
                    case WartosciWlasciwosciEnum._2030:
                        break;
                    case WartosciWlasciwosciEnum._2160:
                        break;
                    case WartosciWlasciwosciEnum._2230:
                        break;
                    case WartosciWlasciwosciEnum._2360:
                        break;
                    case WartosciWlasciwosciEnum._2430:
                        break;
                    case WartosciWlasciwosciEnum._250x250:
                        break;
                    case WartosciWlasciwosciEnum._2560:
                        break;
                    case WartosciWlasciwosciEnum._25x25_15x15:
                        break;

                }
                colorName = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, colorName);
                // The holder goes to the additional list in the span's colour.
                AkcesoriaDodatkoweLista.Add(element);
            }
            if (el.HasWlasciwosc(NazwaWlasciwosciEnum.Skrzynka) && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka)
                != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka) != WartosciWlasciwosciEnum.Inna)
            {
                // Brak and Inna are excluded by the test above. A Typ3 box also makes czyWyciecie
                // add the cutout text to the element's name.
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka))
                {
                    case WartosciWlasciwosciEnum.Typ3:
                        nazwa = "Skrzynka dwustronna typ 3 do osadzenia w przęśle";
                        break;

                    case WartosciWlasciwosciEnum.Typ7:
                        nazwa = "Skrzynka na listy mała typ 7 z uchwytami krótkimi";
                        break;

                    case WartosciWlasciwosciEnum.Typ8:
                        nazwa = "Skrzynka na listy duża typ 8 z uchwytami długimi";
                        break;
                }
                string colorName = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                AkcesoriaDodatkowe element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, colorName);
                AkcesoriaDodatkoweLista.Add(element);

            }

            // The stopper applies only to universal-system wickets opened by electric strike. Its
            // entry goes to the additional list in the wicket's colour.
            if (el is Furtka && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Elektrozaczep)
            {
                // For several identical wickets, one stopper is added per matching wicket on the
                // same segment, with quantity 1 each. LPO and LUL take the left stopper, as in the
                // single case below.
                if (ilosc > 1)
                {
                    // zwrocPodobne compares each wicket on el's segment with el by getHash, so el
                    // itself matches when it is in that list. The number of stoppers equals the
                    // number of alike wickets found there, not ilosc: with ilosc 3 but only 2
                    // alike wickets on the segment, 2 stoppers are added.
                    foreach (var ele in zwrocPodobne(el.ZwrocListFurtekZtegoSamegoOdcinka(), el))
                    {
                        if (ele.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO || ele.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                        {
                            nazwa = "Zderzak GNS z elektrozaczepem, lewy, pochwyty nieruchome";
                        }
                        else
                        {
                            nazwa = "Zderzak GNS z elektrozaczepem, prawy, pochwyty nieruchome";
                        }
                        var ralElektrozaczep = ele.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                        var element = new AkcesoriaDodatkowe(nazwa, dane, 1, ralElektrozaczep);
                        AkcesoriaDodatkoweLista.Add(element);
                    }
                }
                else
                {
                    // A single wicket gets a stopper with a longer name and the wicket's colour
                    // description appended, so it never merges with entries from the branch above.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO || el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
                    {
                        nazwa = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Lewy]" + el.GetKolorOpis();
                    }
                    else
                    {
                        nazwa = "Zderzak z elektrozaczepem | Opcje: Zamek:[GNS][Pochwyty nieruchome] Kierunek:[Prawy] " + el.GetKolorOpis();
                    }
                    var ralElektrozaczep = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                    var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ralElektrozaczep);
                    AkcesoriaDodatkoweLista.Add(element);
                }
            }

            // Universal sliding gates get their fittings here as separate accessories. The
            // drive-set block further down excludes them through its RodzajOgrodzenia test.
            if (el is BramaPrzesuwna && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                //zestaw kątowników uniwersalny ps
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.NajazdBoczny)
                {
                    // Side approach adds one angle set per gate in a fixed colour.
                    nazwa = "Zestaw kątowników do bramy uniwersalnej PS";
                    var editRal = "9005 Mat";
                    var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, editRal);
                    AkcesoriaDodatkoweLista.Add(element);
                }

                // Any opening other than manual adds the drive kit and rack to the commercial
                // list, and the drive base and lock cap to the additional list.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) != WartosciWlasciwosciEnum.Reczna)
                {
                    int listwy = 0;

                    // Rack strips are set only for widths of exactly 4000 (11) and 4500 (13); any
                    // other width orders 0 strips.
                    if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) == 4000.0)
                        listwy = 11;
                    else if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) == 4500.0)
                        listwy = 13;

                    nazwa = "Napęd UNI-PS typ: [BM30 500] - zestaw";
                    var editRal = "";
                    var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, editRal);
                    AkcesoriaHandloweLista.Add(element);

                    nazwa = "Podstawa napędu ROGER bramy przesuwnej uniwersalnej";
                    editRal = "9005 Mat";
                    element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, editRal);
                    AkcesoriaDodatkoweLista.Add(element);

                    nazwa = "Listwa zębata [uniwersalna] L-400mm";
                    editRal = "";
                    // Rack quantity is strips per gate times gates, so 2 gates 4500 wide give 26.
                    // A width with no strip count still adds this entry, with quantity 0.
                    element = new AkcesoriaDodatkowe(nazwa, dane, listwy * ilosc, editRal);
                    AkcesoriaHandloweLista.Add(element);

                    // The lock cap takes the gate's colour, while the base above has a fixed one.
                    nazwa = "Zaślepka zamka hakowego bramy przesuwnej";
                    var ralZasl = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                    element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ralZasl);
                    AkcesoriaDodatkoweLista.Add(element);
                }
            }

            // Universal double-leaf gates that aren't manual get a drive in the commercial list
            // and a mounting set in the gate's colour in the additional list.
            if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) != WartosciWlasciwosciEnum.Reczna)
            {
                nazwa = "Napęd Marantec do bram rozwiernych Comfort 515-2 868 MHz";
                var editRal = "";
                var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, editRal);
                AkcesoriaHandloweLista.Add(element);
                nazwa = "Zestaw do bramy uniwersalnej DS TOP";
                editRal = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, editRal);
                AkcesoriaDodatkoweLista.Add(element);
            }




            // samozamykacz
            if (el is Furtka && (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Mammoth || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Tiger))
            {
                // Door closers go to the commercial list with no colour, one per wicket.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Mammoth)
                {
                    nazwa = "Samozamykacz Locinox MAMMOTH180 RAL ZILV";
                }
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Samozamykacz) == WartosciWlasciwosciEnum.Tiger)
                {
                    nazwa = "Samozamykacz Locinox TIGER ZILV";
                }
                var ralSamoZam = "";
                var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ralSamoZam);
                AkcesoriaHandloweLista.Add(element);
            }

            if ((el is BramaPrzesuwna) || (el is BramaDwuskrzydlowa))//czy bramy mają fotokomórki
            {
                // Photocells need both a kind other than Brak and a count above zero. The wireless
                // kind has one fixed name. The wired kind picks its name by drive: one for the
                // first listed drive value, one for the next two, and a default for any other.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc) > 0)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) == WartosciWlasciwosciEnum.Bezprzewodowe)
                    {
                        nazwa = "Fotokomórka bezprzewodowa FAAC XP 20W_D z regulacją oka+bateria";
                    }
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.FotokomorkiRodzaj) == WartosciWlasciwosciEnum.Przewodowe)
                    {
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
                        {
                            nazwa = "Fotokomórka przewodowa ROGER R90/F2ES";
                        }
                        else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
                        {
                            nazwa = "Fotokomórka przewodowa ROGER M90/F4ESO";
                        }
                        else
                        {
                            nazwa = "Fotokomórka przewodowa FAAC XP 20 D z regulacją oka";
                        }
                    }
                    var ral = "";

                    // Quantity is gates times photocells per gate, so 2 gates with 2 each give 4.
                    // The per-gate count is a double cast to int.
                    var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc * (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.FotokomorkiIlosc), ral);
                    AkcesoriaHandloweLista.Add(element);
                }
            }

            //blachy
            if (el is CenterBox && el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.BlachaMaskujaca) > 0)
            {
                // PaxBox recomputes the heights through its own type; one row is written per
                // nonzero height, and dane is cleared afterwards because later entries read the
                // shared variable.
                var wysokosciBlach = ((CenterBox)el).GetWysokosciBlach();
                if (el is PaxBox)
                {
                    wysokosciBlach = ((PaxBox)el).GetWysokosciBlach();
                }
                foreach (var b in wysokosciBlach.Where(b => b.Value > 0))
                {
                    nazwa = "Blachy maskujące + mocowania";
                    dane = $"h={b.Value}";
                    var ralBlachy = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                    var zamek = new Elementy(nazwa, dane, ilosc, ralBlachy, "");

                    // Rows written through CreateRow appear right away in the current section,
                    // unnumbered, unlike entries added to the lists, which print later.
                    CreateRow(zamek, true);
                    dane = "";
                }
            }

            //domofon itp
            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon) != WartosciWlasciwosciEnum.ZestawKlienta)
            {
                // The intercom line applies to boxes whose intercom setting is neither Brak nor
                // ZestawKlienta. It is assembled from the panel text, the set colour and kind, and
                // the receiver text.
                var moduolSygnal = string.Empty;
                string paczkodefonText = string.Empty;
                string paczkodefonText2 = string.Empty;
                string domofonSrebrny = string.Empty;
                string domofonZloty = string.Empty;

                var WartoscPanel = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Panel);
                var WartoscRodzajOdbiornika = el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOdbiornika);

                switch (WartoscPanel)
                {
                    case WartosciWlasciwosciEnum.JedenPrzycisk:
                        domofonSrebrny = "1 przycisk";
                        break;

                    case WartosciWlasciwosciEnum.DwaPrzyciski:
                        domofonSrebrny = "2 przyciski";
                        break;

                    case WartosciWlasciwosciEnum.SzyfratorJedenPrzycisk:
                        domofonSrebrny = "szyfrator, 1 przycisk";
                        break;

                    case WartosciWlasciwosciEnum.SzyfratorDwaPrzyciski:
                        domofonSrebrny = "szyfrator, 2 przyciski";
                        break;
                }
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Domofon))
                {
                    case WartosciWlasciwosciEnum.ZestawBrazowy:
                        domofonZloty = "BRĄZOWY";
                        paczkodefonText = "Domofon";
                        if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.OdbiornikBezsluchawkowy)
                        {
                            paczkodefonText2 = "odbiornik Unifon UP800";
                        }
                        else if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.OdbiornikSluchawkowy)
                        {
                            paczkodefonText2 = "odbiornik słuchawkowy INS-UP G2";
                        }
                        break;

                    case WartosciWlasciwosciEnum.ZestawSrebrny:
                        domofonZloty = "SREBNY";
                        paczkodefonText = "Wideodomofon";
                        if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.WideomonitorBezsluchawkowy3_5)
                        {
                            paczkodefonText2 = "videomonitor MP800";
                        }
                        else if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.WideomonitorSluchawkowy4_0)
                        {
                            paczkodefonText2 = "videomonitor INS-MPR4";
                        }
                        break;

                    case WartosciWlasciwosciEnum.ZestawZloty:
                        domofonZloty = "ZŁOTY";
                        paczkodefonText = "Wideodomofon";
                        if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.WideomonitorCzarny7_0)
                        {
                            paczkodefonText2 = "videomonitor czarny INS- MP7";
                        }
                        else if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.WideomonitorBialy7_0)
                        {
                            paczkodefonText2 = "videomonitor biały INS- MP7";
                        }
                        break;
                    case WartosciWlasciwosciEnum.ZestawHikvision:
                        moduolSygnal = "HIKV";
                        domofonZloty = "HIKVISION";
                        paczkodefonText = "Zestaw wideodomofonowy ELNEFEN";
                        if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.WideomonitorBialy7_0)
                        {
                            paczkodefonText2 = "monitor biały 7\"";
                        }
                        else if (WartoscRodzajOdbiornika == WartosciWlasciwosciEnum.WideomonitorCzarny7_0)
                        {
                            paczkodefonText2 = "monitor czarny 7\"";
                        }
                        break;
                }
                // For a brown set with a one-button panel, the line reads "Domofon", the fixed set
                // text, "BRĄZOWY", then " /  Panel [1 przycisk] / " and the receiver text. A
                // receiver that doesn't fit the set leaves that last part empty.
                string paczkodefonText3 = paczkodefonText + " ACO ZESTAW " + domofonZloty + " /  Panel [" + domofonSrebrny + "] / " + paczkodefonText2;
                if (moduolSygnal == "HIKV")
                {
                    // When moduolSygnal is "HIKV", the fixed set text is replaced by " - " between
                    // the kind and the set name.
                    paczkodefonText3 = paczkodefonText + " - " + domofonZloty + " /  Panel [" + domofonSrebrny + "] / " + paczkodefonText2;
                }
                var ralText = "";
                var element = new AkcesoriaDodatkowe(paczkodefonText3, dane, ilosc, ralText);
                AkcesoriaHandloweLista.Add(element);
            }



            // A control unit adds one commercial entry per box.
            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.CentralaSterujaca) == WartosciWlasciwosciEnum.Tak)
            {
                nazwa = "Centrala Sterująca";
                var ral = "";
                var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ral);
                AkcesoriaHandloweLista.Add(element);
            }


            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zasilacz) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zasilacz) != WartosciWlasciwosciEnum.BezZasilacza)
            {
                // Power supplies other than Brak and BezZasilacza are named by model and go to the
                // commercial list with no colour.
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zasilacz))
                {
                    case WartosciWlasciwosciEnum.Zasilacz60LPV:
                        nazwa = "Zasilacz LPV-60-24, 60W, IP67";
                        break;

                    case WartosciWlasciwosciEnum.Zasilacz35LPV:
                        nazwa = "Zasilacz LPV-35-24, 36W, IP67";
                        break;

                    case WartosciWlasciwosciEnum.Zasilacz100LPV:
                        nazwa = "Zasilacz LPV-100-24, 100W, IP67";
                        break;

                    case WartosciWlasciwosciEnum.Zasilacz150LPV:
                        nazwa = "Zasilacz LPV-150-24, 150W, IP67";
                        break;
                }
                var ral = "";
                var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ral);
                AkcesoriaHandloweLista.Add(element);
            }

            if (el is CenterBox && el.GetWartoscWybrana(NazwaWlasciwosciEnum.SterownikLED) != WartosciWlasciwosciEnum.BezSterownikaLED)
            {
                // LED controllers map to two module names and go to the commercial list with no
                // colour.
                switch (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SterownikLED))
                {
                    case WartosciWlasciwosciEnum.Wlightbox:
                        nazwa = "Moduł Blebox WiFi wLightBoxS";
                        break;

                    case WartosciWlasciwosciEnum.WylZmierzchowyTwilightSwitch:
                        nazwa = "Wyłącznik zmierzchowy Blebox TwilightSwitch";
                        break;
                }
                var ral = "";
                // Brak differs from BezSterownikaLED; this check stops a Brak controller from
                // adding a line with a stale nazwa.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SterownikLED) != WartosciWlasciwosciEnum.Brak)
                {
                    var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc, ral);
                    AkcesoriaHandloweLista.Add(element);
                }

            }

            if ((el is BramaDwuskrzydlowa) || (el is BramaPrzesuwna))//czy bramy mają piloty dodatkowe
            {
                // Extra remotes: the three listed drive values get one remote name, any other
                // drive a second. Quantity is gates times remotes per gate, cast to int, so 3
                // gates with 2 remotes give 6.
                if (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc) > 0)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS ||
                       el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
                    {
                        nazwa = "Pilot 2-kanałowy ROGER E80/TX52R/2 433Mhz";
                    }
                    else
                    {
                        nazwa = "Nadajnik mini 2-kanałowy 392 868,3 MHz Marantec";
                    }
                    var iloscPilotow = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.PilotyDodatkoweIlosc);
                    var ral = "";
                    var element = new AkcesoriaDodatkowe(nazwa, dane, ilosc * iloscPilotow, ral);
                    AkcesoriaHandloweLista.Add(element);
                }
            }


            if (el is BramaDwuskrzydlowa || el is BramaPrzesuwna)//napędy do bram 
            {
                // Drive sets are written only for non-universal gates with a drive. Universal
                // gates got their drives in the blocks above.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) != WartosciWlasciwosciEnum.Brak && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_TW90_600_HS)
                    {
                        // The first listed drive value and the sliding TOP set include the guide
                        // post's LED colour, lower-cased. The next two drive values use the drive
                        // name alone.
                        nazwa = "Zestaw " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Naped) + ", lampa LED " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed).ToLower();
                    }
                    else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_MONOS4 || el.GetWartoscWybrana(NazwaWlasciwosciEnum.Naped) == WartosciWlasciwosciEnum.ROGER_BE20)
                    {
                        nazwa = "Zestaw " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Naped);
                    }
                    else
                    {
                        if (el is BramaPrzesuwna)
                        {
                            nazwa = "Zestaw TOP " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Naped) + ", lampa LED " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SlupProwadzacyKolorLed).ToLower();
                        }
                        else
                        {
                            nazwa = "Zestaw TOP " + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Naped) + " ";
                        }
                    }

                    var ral = "";
                    // Written straight to the sheet and unnumbered, so in the gate section the
                    // drive row follows the gate row and comes before its post rows.
                    var zamek = new Elementy(nazwa, "", ilosc, ral, "");
                    CreateRow(zamek, true);
                }
            }

            if (el is BramaDwuskrzydlowa || el is Furtka)//kotwa wklejana zawiasowa 22x150 M16
            {
                // For glued anchors, the name is the anchor's display text and the quantity is
                // elements times anchors per element, so 2 wickets with 4 anchors give 8.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KotwaWklejana) != WartosciWlasciwosciEnum.Brak)
                {
                    nazwa = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.KotwaWklejana) ?? "";
                    var kotwy = (int)el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.KotwaWklejanaIlosc);
                    var zamek = new Elementy(nazwa, "", ilosc * kotwy, "", "");
                    CreateRow(zamek, true);
                }
            }

            if (el is BramaDwuskrzydlowa || el is Furtka)//listwa ceownikowa
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.ListwaCeownikowa) != WartosciWlasciwosciEnum.Brak)
                {
                    // Two channel strips per element, each as tall as the element or 150 shorter
                    // for end code W.
                    nazwa = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.ListwaCeownikowa) ?? "";
                    dane = "h=" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                    if (znajdzZakonczenie(el) == "W")
                    {
                        // For end variant W the channel strip is 150 shorter than the element. For
                        // example, height 1500 gives h=1350.
                        dane = "h=" + (el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc) - 150).ToString();
                    }

                    var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                    var zamek = new Elementy(nazwa, dane, ilosc * 2, ral, "");
                    CreateRow(zamek, true);
                }
            }
            //katownik do bramy dwuskrzydlowej
            if (el is BramaDwuskrzydlowa && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny
                && el.CzyRysowacKatownikMaskujacyZawiasy())
            {
                // Non-universal double-leaf gates get two hinge-masking strips per gate at gate
                // height, so 3 gates give 6. The wicket block below gives one per wicket.
                nazwa = "Listwa maskująca zawiasy";
                string colorKatownik = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                var zamek = new Elementy(nazwa, $"h={el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc)}", ilosc * 2, colorKatownik, "");
                CreateRow(zamek, true);
            }

            //katownik do furtki
            if (el is Furtka && el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) != WartosciWlasciwosciEnum.SystemUniwersalny
                && el.CzyRysowacKatownikMaskujacyZawiasy())
            {
                nazwa = "Listwa maskująca zawiasy";
                string colorKatownik = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                var zamek = new Elementy(nazwa, $"h={el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc)}", ilosc, colorKatownik, "");
                CreateRow(zamek, true);
            }

            //obsluga wypisywania katownikow przez funkcje dodatkowy katownik
            if (el is BramaDwuskrzydlowa && DodatkowyKawtownik(el) != null)
            {
                // DodatkowyKawtownik runs twice here, once for the null test and once for the
                // name, and each run rebuilds the gate's construction.
                nazwa = DodatkowyKawtownik(el);
                string ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "");
                var wymiar = "";
                // The angle height is fixed at 500 for universal gates and otherwise equals the
                // gate height.
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    wymiar = "500";
                }
                else
                {
                    wymiar = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                }
                var zamek = new Elementy(nazwa, "h=" + wymiar, ilosc, ral, "");
                CreateRow(zamek, true);
            }
            if (PricesGlobal.CzyDoliczacUslugeProjektowania())
            {
                // The design service is added only once per run however many elements pass through
                // here.
                if (!AkcesoriaHandloweLista.Any(r => r.Nazwa.Contains("Usługa projektowa")))
                {
                    var element = new AkcesoriaDodatkowe("Usługa projektowa", "", 1, "");
                    AkcesoriaHandloweLista.Add(element);
                }
            }
        }

        #endregion Strona Projektanta

        #region Metody uniwersalne

        /// <summary>
        /// Saves the finished workbook. FileMode.Create creates the file, or empties an existing
        /// one, before writing.
        /// </summary>
        private void ZapiszDokument(IWorkbook plik, string sciezkaZapis)
        {
            using (FileStream stream = new FileStream(sciezkaZapis, FileMode.Create, FileAccess.Write))
            {
                plik.Write(stream);
                stream.Close();
            }
        }

        /// <summary>
        /// Tworzy wiersz z tytułem.
        /// </summary>
        private void CreateTitle(string title)
        {
            // The template already holds a title at row 11 and an empty item row at row 12, with
            // wiersz starting at 12; only the first section fills them in place. Later sections
            // copy both rows below the current end, which leaves one blank row between sections.
            if (this.PierwszyTytul)
            {
                // Only the title cell is set; the rest of the template title row stays as it is.
                this.sheet.GetRow(11).Cells.ElementAt(1).SetCellValue(title);
                this.PierwszyTytul = false;
            }
            else
            {
                // Example: after a first section filled rows 12 to 14, wiersz is 15. The title
                // goes to row 16 and the empty item row to row 17, leaving row 15 blank, and the
                // next CreateRow fills row 17.
                wiersz++;
                this.sheet.CopyRow(11, wiersz);
                this.sheet.GetRow(wiersz).Cells.ElementAt(1).SetCellValue(title);
                wiersz++;
                this.sheet.CopyRow(12, wiersz);
            }
        }

        /// <summary>
        /// Wstawia aktualną datę.
        /// </summary>
        private void CreateDate()
        {
            // Cells.ElementAt picks by position among the cells the row actually holds, not by
            // column. The indexes here and in CreateRow therefore rely on the template rows having
            // their cells defined in order. The date is the short date string of the current
            // culture.
            this.sheet.GetRow(4).Cells.ElementAt(7).SetCellValue(DateTime.Now.ToShortDateString());
        }

        /// <summary>
        /// Kopiuje wiersz ze wzorcem i wstawia do niego przekazane w parametrze wartości.
        /// </summary>
        /// <param name="element">Obiekt odpowiedzialny za przekazanie w formacje nazwa, hasltent i ilosc w formie ogólni dostępnej</param>
        /// <param name="BezLp">False oznacza, że uwzględnia numeracje pozycji, true nie uwzględnie ciąg musi być przerwany</param>
        private void CreateRow(Elementy element, bool BezLp)
        {
            // Writes one row at wiersz and then moves wiersz to the next row. Example: in one
            // section, rows written as numbered, unnumbered, numbered show 1, blank, 2.
            if (this.PierwszyWiersz)
            {
                // Each row after the first in a section copies the previous row into wiersz, so
                // the template's formatting travels down the sheet; the first row of a section
                // reuses the row CreateTitle already prepared.
                this.sheet.CopyRow(wiersz - 1, wiersz);
            }
            if (!this.PierwszyWiersz)
            {
                this.PierwszyWiersz = true;
            }

            // The number is written and then blanked for unnumbered rows; lp only advances for
            // numbered ones, so unnumbered rows don't break the sequence.
            this.sheet.GetRow(wiersz).Cells.ElementAt(0).SetCellValue(lp);
            if (BezLp)
            {
                this.sheet.GetRow(wiersz).Cells.ElementAt(0).SetCellValue("");
            }

            // A null element leaves whatever the row already held, either the copied row above or
            // the prepared template row, apart from the first cell.
            if (element != null)
            {
                // Positions 1, 10, 13, 14 and 16 receive name, dimension, quantity, colour and
                // finish text. The quantity goes in as a number, the others as text.
                this.sheet.GetRow(wiersz).Cells.ElementAt(1).SetCellValue(element.Nazwa);
                this.sheet.GetRow(wiersz).Cells.ElementAt(10).SetCellValue(element.Wymiar);
                this.sheet.GetRow(wiersz).Cells.ElementAt(13).SetCellValue(element.Ilosc);
                this.sheet.GetRow(wiersz).Cells.ElementAt(14).SetCellValue(element.Wersja);
                this.sheet.GetRow(wiersz).Cells.ElementAt(16).SetCellValue(element.Wykończenie);
            }

            if (!BezLp)
            {
                lp++;
            }
            wiersz++;
        }

        /// <summary>
        /// Returns the one-letter end code used in span, wicket and gate names and in the
        /// channel-strip length. The vertical test compares the lower-cased display name of the
        /// pattern with ListaWzoryPionowe, while the four exclusions compare enum values.
        /// </summary>
        private string znajdzZakonczenie(Element element)
        {
            List<WartosciWlasciwosciEnum> lista = new List<WartosciWlasciwosciEnum>() { WartosciWlasciwosciEnum.OPAL, WartosciWlasciwosciEnum.Jaspis, WartosciWlasciwosciEnum.Rubin2, WartosciWlasciwosciEnum.Turkus };
            // An end code applies only to vertical patterns outside the four listed ones and only
            // when a version is set; any version other than Prosta or Zamknieta gives "W".
            if (WzoryLista.ListaWzoryPionowe.Contains(element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToLower()) && !lista.Contains(element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor))
                && element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wersja) != WartosciWlasciwosciEnum.Brak)
            {
                if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wersja) == WartosciWlasciwosciEnum.Prosta)
                {
                    return "P";
                }
                else if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wersja) == WartosciWlasciwosciEnum.Zamknieta)
                {
                    return "Z";
                }
                else
                {
                    return "W";
                }
            }
            return "";
        }

        /// <summary>
        /// Every direction whose enum name starts with L, such as LPO, LUL or L, counts as left.
        /// Any other value, Brak included, gives " prawa". Sliding gates reuse this for their
        /// opening side.
        /// </summary>
        private string znajdzKierunekFurtki(Element element)
        {
            if ((element.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania).ToString() ?? "").StartsWith("L"))
                return " lewa";
            else
                return " prawa";
        }

        /// <summary>
        /// Directions whose enum name contains UL, such as LUL, add ", na ulicę". The test is
        /// case-sensitive.
        /// </summary>
        private string czyNaUlice(Element element)
        {
            if ((element.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania).ToString() ?? "").Contains("UL"))
                return ", na ulicę";
            else
                return "";
        }

        /// <summary>
        /// A cutout is reported when it is chosen directly or when the mailbox type is Inna or
        /// Typ3. The returned text ends with a space.
        /// </summary>
        private string czyWyciecie(Element element)
        {
            var wartoscWycieciePodSkrzynke = element.GetWartoscWybrana(NazwaWlasciwosciEnum.WycieciePodSkrzynke);
            var wartoscWycieciaPodSkrzynke = element.GetWartoscWybrana(NazwaWlasciwosciEnum.Skrzynka);
            if (wartoscWycieciePodSkrzynke == WartosciWlasciwosciEnum.Tak || wartoscWycieciaPodSkrzynke == WartosciWlasciwosciEnum.Inna || wartoscWycieciaPodSkrzynke == WartosciWlasciwosciEnum.Typ3)
            {
                return ", z wycięciem ";
            }
            return "";
        }

        /// <summary>
        /// Only foot mounting adds text. Example: Stopa with Posrednia and _100x150 gives " na
        /// stopie P 150x100x5.0". Any other mounting gives an empty string, and a foot size outside
        /// the two listed adds no size.
        /// </summary>
        private string znajdzMontaz(Element element)
        {
            if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) != WartosciWlasciwosciEnum.Brak)
            {
                // The foot type suffix is " P" for intermediate, " S" for any name containing
                // "Startowa", otherwise empty.
                var obj2 = element.GetWartoscWybrana(NazwaWlasciwosciEnum.TypStopy) == WartosciWlasciwosciEnum.Posrednia ? " P" : element.GetWartoscWybrana(NazwaWlasciwosciEnum.TypStopy).ToString().Contains("Startowa") ? " S" : "";
                if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.Stopa)
                {
                    string nazwaMontaz = " na stopie" + obj2;
                    if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy) == WartosciWlasciwosciEnum._100x150)
                    {
                        nazwaMontaz = nazwaMontaz + " 150x100x5.0";
                    }
                    else if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy) == WartosciWlasciwosciEnum._250x250)
                    {
                        nazwaMontaz = nazwaMontaz + " 250x250x8.0";
                    }
                    return nazwaMontaz;
                }
            }
            return "";
        }

        /// <summary>
        /// Automatic opening puts "TOP " before gate names, and the callers also delete
        /// "automatyczny" from the lower-cased opening text.
        /// </summary>
        private string czyTOP(Element element)
        {
            if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
            {
                return "TOP ";
            }
            return "";
        }

        /// <summary>
        /// Symmetric gates add nothing; any other gate kind adds a comma and its lower-cased
        /// display name.
        /// </summary>
        private string czySymetryczna(Element element)
        {

            if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) != WartosciWlasciwosciEnum.Symetryczna)
            {
                return ", " + element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.RodzajBramy).ToLower();
            }

            return "";
        }

        /// <summary>
        /// For Ametyst, the lower spike setting is appended by its enum name after a slash.
        /// </summary>
        private string czyAmetyst(Element element)
        {
            if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.Ametyst)
            {
                return "/" + element.GetWartoscWybrana(NazwaWlasciwosciEnum.GrotyDolne).ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Returns " / " and the channel colour's display text when a channel colour is set,
        /// differs from the main colour, and the pattern is neither a MALACHIT variant nor
        /// Trawertyn. Otherwise it returns an empty string.
        /// </summary>
        private string getDrugiKolor(Element element)
        {
            if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorCeownikow) != WartosciWlasciwosciEnum.Brak)
            {
                List<WartosciWlasciwosciEnum> obiekt1 = new List<WartosciWlasciwosciEnum>() { WartosciWlasciwosciEnum.MALACHIT100, WartosciWlasciwosciEnum.MALACHIT120, WartosciWlasciwosciEnum.MALACHIT60, WartosciWlasciwosciEnum.MALACHIT80, WartosciWlasciwosciEnum.Trawertyn };
                if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.KolorCeownikow) != element.GetWartoscWybrana(NazwaWlasciwosciEnum.Kolor) && !obiekt1.Contains(element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor)))
                {
                    return " / " + element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.KolorCeownikow);
                }
                else
                    return "";
            }
            return "";
        }

        /// <summary>
        /// Builds the second-colour suffix for a row's finish text. A channel colour must be set
        /// and differ from the main colour. Patterns with a fixed profile count get " + colour",
        /// patterns with a selectable count also get the count, and any other pattern gets nothing.
        /// </summary>
        private string getDrugiKolorZWyboremProfili(Element element)
        {
            var WariantyKolorow = element.GetWlasciwosc(NazwaWlasciwosciEnum.KolorCeownikow);
            var IloscProfili = element.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow);
            if (WariantyKolorow != null && WariantyKolorow.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
            {
                if (WariantyKolorow != null && WariantyKolorow.WartoscWybrana != WartosciWlasciwosciEnum.Brak && WariantyKolorow.WartoscWybrana != element.GetWartoscWybrana(NazwaWlasciwosciEnum.Kolor))
                {
                    if (GlobalneListy.ListaWzorowONiezmiennejIloscProfiliCeownikow.Contains(element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor)))
                    {
                        return " + " + element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.KolorCeownikow);
                    }
                    else if (IloscProfili != null && GlobalneListy.ListaWzorowKtoraPosiadaIloscProfili.Contains(element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor)))
                    {
                        // Counts above 10 print as they are, and smaller ones get a leading 0, so
                        // 6 prints as "06" and 12 as "12".
                        return " + " + element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.KolorCeownikow) + " "
                            + (IloscProfili.WartoscWybranaDouble > 10 ? IloscProfili.WartoscWybranaDouble.ToString() : "0" + element.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.IloscCeownikow));
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// AGAT is checked before the universal system, so an AGAT element keeps its AGAT name even
        /// in that system. An AGAT filling outside the three variants yields an empty name. skrot
        /// only changes the ending of the universal word.
        /// </summary>
        private string getNazwaWzoru(Element element, bool skrot = false)
        {
            string nazwa = string.Empty;
            if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) == WartosciWlasciwosciEnum.AGAT)
            {
                if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia) == WartosciWlasciwosciEnum._25x25_15x15)
                {
                    nazwa = "AGAT";
                }
                else if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia) == WartosciWlasciwosciEnum._50x30_20x20)
                {
                    nazwa = "AGAT 2";
                }
                else if (element.GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia) == WartosciWlasciwosciEnum._50x30_25x25)
                {
                    nazwa = "AGAT 3";
                }
            }
            else if(element.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                if (skrot)
                {
                    nazwa = "Uniwersalna";
                }
                else
                {
                    nazwa = "Uniwersalne";
                }
            }
            else
            {
                nazwa = element.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Wzor).ToString().ToUpper();
            }
            return nazwa;
        }


        #endregion Metody uniwersalne

        #region SpecyfikacjaAlgorytmy


        /// <summary>
        /// Chooses the extra angle for a double-leaf gate from its system, opening and the width of
        /// its first ProfilZewSL frame profile. It returns null when no case applies, and
        /// "Kątownik" for a non-symmetric gate whose construction has no parts.
        /// </summary>
        protected string DodatkowyKawtownik(Element el)
        {
            SerwisOgrodzen serP = new SerwisOgrodzen();
            string wzor = el.GetWzorParser();
            // Angle selection reads the width of the first ProfilZewSL frame profile; ElementAt(0)
            // throws if the construction has parts but none of that type. A null return means no
            // extra angle row.
            ElementKonstrukcji kons = serP.GetElementKonstrukcji(el.ZwrocKonstruktorRysowaniaXML(), wzor);
            // The construction is rebuilt from the element's drawing description and pattern on
            // every call.
            if (kons.ListaElementowKonstrukcji.Count > 0)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    return "Kątownik z szyldem GNS";
                }
                else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.NOFpionowe &&
                 el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor) != WartosciWlasciwosciEnum.KWARC)
                {
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Reczna)
                    {

                        // The profile is found by the text of its ToString, which for a type that
                        // doesn't override it is the full type name. Width 40 picks the 60x41
                        // angle and 50 or 30 the 60x51 one; any other width falls through to null.
                        if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 40))
                            return "Kątownik 60x41x3,0 z szyldem Locinox";
                        else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 50) ||
                            (((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 30))
                            return "Kątownik 60x51x3,0 z szyldem Locinox";
                    }
                    else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.PodNaped)
                    {
                        // Without a lock, a gate prepared for a drive gets a plain 30x30 angle
                        // whatever its profile.
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek) == WartosciWlasciwosciEnum.Brak)
                        {
                            return "Kątownik 30x30x3.0";
                        }

                        else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 40))
                            return "Kątownik 60x41x3,0 z szyldem Locinox";
                        else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 50))
                            return "Kątownik 60x51x3,0 z szyldem Locinox";
                    }
                    else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                    {
                        return "Kątownik 30x30x3,0";
                    }
                }
                else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Reczna)
                {
                    // Manual gates of other systems: width 40 gives the 50x43 angle and width 50
                    // the 50x53 one.
                    if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 40))
                        return "Kątownik 50x43x3,0 z szyldem GNS";
                    else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 50))
                        return "Kątownik 50x53x3,0 z szyldem GNS";
                }
                else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.PodNaped)
                {
                    // For gates prepared for a drive, width 60 or a section containing 60x40
                    // selects the 50x63 angle before the 50 and 40 cases are tried.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Zamek) == WartosciWlasciwosciEnum.Brak)
                    {
                        return "Kątownik 30x30x3.0";
                    }
                    else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 60) ||
                        (((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).PrzekrojProfil.Contains("60x40")))
                        return "Kątownik 50x63x3,0 z szyldem GNS";
                    else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 50))
                        return "Kątownik 50x53x3,0 z szyldem GNS";
                    else if ((((ProfilRamy)kons.ListaElementowKonstrukcji.Where(r => r.ToString().Contains("ObleTix.Konstrukcje.Rama.ProfilZewSL")).ElementAt(0)).SzerokoscProfil == 40))
                        return "Kątownik 50x43x3,0 z szyldem GNS";
                }
                else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.SposobOtwierania) == WartosciWlasciwosciEnum.Automatyczny)
                {
                    return "Kątownik 30x30x3,0";
                }
            }
            else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) != WartosciWlasciwosciEnum.Symetryczna)
                return "Kątownik";
            // Reached when no branch returned, including any width not listed. Callers then write
            // no angle row.
            return null;
        }

        /// <summary>
        /// Returns the elements of listaElementow whose getHash equals the pattern's, in list
        /// order. The pattern itself matches when it is in the list.
        /// </summary>
        public List<Element> zwrocPodobne(List<Element> listaElementow, Element wzorzec)
        {
            List<Element> list = new List<Element>();
            string wzorcowyHash = getHash(wzorzec);
            foreach (var ele in listaElementow)
            {
                if (getHash(ele) == wzorcowyHash)
                {
                    list.Add(ele);
                }
            }
            return list;
        }

        /// <summary>
        /// The key is a fixed prefix followed by the order code and the description, joined with
        /// underscores.
        /// </summary>
        public string getHash(Element el)
        {
            var poprzedni = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
            var nastepny = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);
            // Two elements count as alike when their order code and description match, both of
            // which depend on their neighbours along the outline.
            string addName = $"1_{el.GetKodForZamowienie(poprzedni, nastepny)}_{el.GetOpisForZamowienie(poprzedni, nastepny)}";
            return addName;
        }
        /// <summary>
        /// Builds the row text for one span key and merges it into pogrupowanePrzesla.
        /// </summary>
        private void PogrupujPrzesla(Element el, Dictionary<Element, int> kolekcjaElementowPrzesla)
        {
            var nazwa = "Przęsło " + getNazwaWzoru(el) + " " + znajdzZakonczenie(el) + czyWyciecie(el);
            // The dimension is height x width, so 1500 and 2500 give "1500x2500".
            var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString()
                + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
            var ilosc = kolekcjaElementowPrzesla[el];
            var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
            // The finish text starts with the spike type's enum name with "Brak" removed, so no
            // spikes gives an empty start. The Ametyst and second-colour suffixes follow.
            var dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
            Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, dane);

            pogrupowanePrzesla.Add(zamNaMon);
            // The same regrouping as for posts: spans that produce identical row text collapse
            // into one row with summed quantity, even if they were different keys in
            // jedynyePrzesla.
            pogrupowanePrzesla = pogrupowanePrzesla.GroupBy(p => new { p.Nazwa, p.Wymiar, p.Wersja, p.Wykończenie }).Select(group => new Elementy()
            {
                Nazwa = group.First().Nazwa,
                Wymiar = group.First().Wymiar,
                Ilosc = group.Sum(c => c.Ilosc),
                Wersja = group.First().Wersja,
                Wykończenie = group.First().Wykończenie
            }).ToList();
        }

        /// <summary>
        /// Writes one single wicket set in the Furtki section. First comes a numbered wicket row,
        /// then any rows GetAkcesoriaDodatkowe writes directly, then one unnumbered row per post
        /// kind, and finally the posts' accessories are collected.
        /// </summary>
        private void AddRowFurtka(KompletPojedynczy kompletPojedynczy, Dictionary<KompletPojedynczy, int> kolekcjaElementowFurtki)
        {
            var el = kompletPojedynczy.Element;
            string nazwa;
            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                // Universal wickets get a short fixed name without end code, direction or cutout.
                nazwa = "Furtka " + getNazwaWzoru(el, true) + " ręczna";
            }
            else
            {
                nazwa = "Furtka " + getNazwaWzoru(el) + " " + znajdzZakonczenie(el) + " "
                + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower() + znajdzKierunekFurtki(el) + czyNaUlice(el) + czyWyciecie(el);
            }
            var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString() + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
            var ilosc = kolekcjaElementowFurtki[kompletPojedynczy];
            var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
            var dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                 + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
            Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, dane);
            this.CreateRow(zamNaMon, false);
            GetAkcesoriaDodatkowe(el, kolekcjaElementowFurtki[kompletPojedynczy]);
            foreach (var slupek in kompletPojedynczy.SlupkiPogrupowane.Keys)
            {
                // Post quantity is wicket sets times posts of this kind per set, so 2 sets with 2
                // posts give 4. Posts of universal wickets get the "D6 ZAŚLEPKA" cap text; all
                // others get "pod LED".
                nazwa = "Słup furtkowy " + slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(slupek);
                dlugosc = "h=" + slupek.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                ilosc = kolekcjaElementowFurtki[kompletPojedynczy] * kompletPojedynczy.SlupkiPogrupowane[slupek];
                var color = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    dane = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "D6 ZAŚLEPKA") ?? "";
                }
                else
                    dane = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "pod LED") ?? "";
                zamNaMon = new Elementy(nazwa, dlugosc, ilosc, color, dane);

                this.CreateRow(zamNaMon, true);
            }
            // Accessories are collected per entry in Slupki with quantity 1, after all post rows
            // have been written.
            foreach (var slupek in kompletPojedynczy.Slupki)
            {
                GetAkcesoriaDodatkowe(slupek, 1);
            }
        }

        /// <summary>
        /// Writes one wicket of a complete as an unnumbered row and collects its accessories;
        /// MakeXLSMFile lists the complete's posts. Universal wickets drop the direction from the
        /// name but keep the opening text.
        /// </summary>
        private void AddRowFurtka(Element el, KompletZlozony kompletZlozony, Dictionary<KompletZlozony, int> kolekcjaElementowFurtki)
        {
            string nazwa;
            nazwa = "Furtka " + getNazwaWzoru(el, true) + " " + znajdzZakonczenie(el) + " "
                        + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower() + znajdzKierunekFurtki(el) + czyNaUlice(el) + czyWyciecie(el);
            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                nazwa = "Furtka " + getNazwaWzoru(el, true) + " " + znajdzZakonczenie(el) + " "
                + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower() + czyNaUlice(el) + czyWyciecie(el);
            }
            else
            {
                nazwa = "Furtka " + getNazwaWzoru(el, true) + " " + znajdzZakonczenie(el) + " "
                        + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower() + znajdzKierunekFurtki(el) + czyNaUlice(el) + czyWyciecie(el);
            }
            var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString() + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
            var ilosc = kolekcjaElementowFurtki[kompletZlozony];
            var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
            var dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                 + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
            Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, dane);
            // Members of a complete are written unnumbered; the complete's own number is set in
            // MakeXLSMFile.
            this.CreateRow(zamNaMon, true);
            GetAkcesoriaDodatkowe(el, kolekcjaElementowFurtki[kompletZlozony]);
        }

        /// <summary>
        /// Writes one single gate set in the Bramy section: a numbered gate row, then rows written
        /// directly by GetAkcesoriaDodatkowe, then unnumbered post rows and the posts' accessories.
        /// An element of neither gate type gets no gate row, but its posts are still listed.
        /// </summary>
        private void AddRowBrama(KompletPojedynczy kompletPojedynczy, Dictionary<KompletPojedynczy, int> kolekcjaElementowBramy)
        {
            var el = kompletPojedynczy.Element;
            string nazwa;
            var ilosc = kolekcjaElementowBramy[kompletPojedynczy];
            var dane = string.Empty;
            if (el is BramaDwuskrzydlowa)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    nazwa = "Brama DS " + getNazwaWzoru(el, true) + " ręczna";
                }
                else
                {
                    // An automatic non-symmetric gate gets "TOP " before the pattern, the opening
                    // text without "automatyczny", and then its kind after a comma.
                    nazwa = "Brama DS " + czyTOP(el) + getNazwaWzoru(el, true) + " " + znajdzZakonczenie(el) + " "
                        + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower().Replace("automatyczny", "") + czySymetryczna(el) + czyNaUlice(el) + czyWyciecie(el);
                }
                var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString() + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
                ilosc = kolekcjaElementowBramy[kompletPojedynczy];
                var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                     + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
                Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, dane);
                this.CreateRow(zamNaMon, false);
                GetAkcesoriaDodatkowe(el, ilosc);
            }
            else if (el is BramaPrzesuwna)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    nazwa = "Brama PS " + getNazwaWzoru(el, true) + " ręczna";
                }
                else
                {
                    nazwa = "Brama PS " + czyTOP(el) + getNazwaWzoru(el, true) + " " + znajdzZakonczenie(el) + " "
                       + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower().Replace("automatyczny", "") + znajdzKierunekFurtki(el) + czyNaUlice(el) + czyWyciecie(el);
                }
                var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString() + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
                ilosc = kolekcjaElementowBramy[kompletPojedynczy];
                var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                    + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
                // Only sliding-gate names pass through UsunNadmiarowePrzerwy before the row is
                // built.
                Elementy zamNaMon = new Elementy(nazwa.UsunNadmiarowePrzerwy(), dlugosc, ilosc, ral, dane);
                this.CreateRow(zamNaMon, false);
                GetAkcesoriaDodatkowe(el, ilosc);
            }
            foreach (var slupek in kompletPojedynczy.SlupkiPogrupowane.Keys)
            {
                // Every post key has to be a SlupStalowy, or the cast throws InvalidCastException.
                var element1 = ((SlupStalowy)slupek).GetSasiadLewy();
                var element2 = ((SlupStalowy)slupek).GetSasiadPrawy();
                // Warunek - w przypadku bramy PS jeżeli ona jest sasiadem slupka (szuka slupków które mają wstawioną bramę przesuwną)
                if (el is BramaPrzesuwna && ((BramaPrzesuwna)el).GetObiektDodatkowegoSlupaNajazdowego().Item1 == slupek)
                {
                    // The sliding gate takes the left neighbour's place when it opens to L, and
                    // the right one otherwise. RodzajSlupaZeWzgleduNaSasiada then sees the gate on
                    // that side.
                    if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.L)
                    {
                        element1 = el;
                    }
                    else
                    {
                        element2 = el;
                    }
                }
                // The post kind comes from its two neighbours and becomes the word placed after
                // "Słup ".
                var obj = ((SlupStalowy)slupek).RodzajSlupaZeWzgleduNaSasiada(element1, element2);
                var nazwaS = ((SlupStalowy)slupek).ZwrocNazweZRodzajSlupa(obj);

                string nazwa2;
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    nazwa2 = "Słup " + nazwaS + " " + slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(slupek);
                }
                else if (((SlupStalowy)slupek).SasiadLewy.Contains("Furtka") || ((SlupStalowy)slupek).SasiadPrawy.Contains("Furtka"))
                {
                    nazwa2 = "Słup " + nazwaS + " " + slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(slupek);
                }
                else
                {
                    nazwa2 = "Słup " + nazwaS + " " + slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Przekroj).Replace(" ", "").Replace(",", ".") + znajdzMontaz(slupek);
                }

                var dlugosc2 = "h=" + slupek.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString();
                // Quantity is gate sets times posts of this kind per set. Posts of universal gates
                // get "D6 ZAŚLEPKA"; all others get "pod LED".
                ilosc = kolekcjaElementowBramy[kompletPojedynczy] * kompletPojedynczy.SlupkiPogrupowane[slupek];
                var color = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    dane = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "D6 ZAŚLEPKA") ?? "";
                }
                else
                    dane = slupek.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Daszek).ToUpper().Replace("LED", "pod LED") ?? "";
                Elementy zamNaMon2 = new Elementy(nazwa2, dlugosc2, ilosc, color, dane);

                this.CreateRow(zamNaMon2, true);
            }
            foreach (var slupek in kompletPojedynczy.Slupki)
            {
                GetAkcesoriaDodatkowe(slupek, 1);
            }
        }

        /// <summary>
        /// Writes one gate of a complete as an unnumbered row and collects its accessories with the
        /// complete's count. MakeXLSMFile handles the complete's posts. An element of neither gate
        /// type writes nothing.
        /// </summary>
        private void AddRowBrama(Element el, KompletZlozony kompletZlozony, Dictionary<KompletZlozony, int> kolekcjaElementowBramy)
        {
            string nazwa;
            var dane = string.Empty;
            if (el is BramaDwuskrzydlowa)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    nazwa = "Brama DS " + getNazwaWzoru(el, true) + " ręczna";
                }
                else
                {
                    nazwa = "Brama DS " + czyTOP(el) + getNazwaWzoru(el) + " " + znajdzZakonczenie(el) + " "
                        + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower().Replace("automatyczny", "") + czySymetryczna(el) + czyNaUlice(el) + czyWyciecie(el);
                }
                var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString() + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
                var ilosc = kolekcjaElementowBramy[kompletZlozony];
                var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                    + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
                Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, dane);
                this.CreateRow(zamNaMon, true);
                GetAkcesoriaDodatkowe(el, kolekcjaElementowBramy[kompletZlozony]);
            }
            else if (el is BramaPrzesuwna)
            {
                if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                {
                    nazwa = "Brama PS " + getNazwaWzoru(el, true) + " ręczna";
                }
                else
                {
                    nazwa = "Brama PS " + czyTOP(el) + getNazwaWzoru(el) + " " + znajdzZakonczenie(el) + " "
                            + el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.SposobOtwierania).ToLower().Replace("automatyczny", "") + znajdzKierunekFurtki(el) + czyNaUlice(el) + czyWyciecie(el);
                }
                var dlugosc = el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc).ToString() + "x" + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc).ToString();
                var ilosc = kolekcjaElementowBramy[kompletZlozony];
                var ral = el.GetWartoscWybranaBiuroProjektowe(NazwaWlasciwosciEnum.Kolor).Replace("RAL", "") ?? "";
                dane = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Groty).ToString() ?? "").Replace("Brak", "")
                        + czyAmetyst(el) + getDrugiKolorZWyboremProfili(el);
                Elementy zamNaMon = new Elementy(nazwa, dlugosc, ilosc, ral, dane);
                this.CreateRow(zamNaMon, true);
                GetAkcesoriaDodatkowe(el, kolekcjaElementowBramy[kompletZlozony]);
            }
        }

        /// <summary>
        /// Maps an accessory enum value to its spreadsheet description. Values without a case
        /// return an empty string, and callers then fall back to the translated name.
        /// </summary>
        public string GetOpisAkcesorium(NazwaAkcesoriumEnum nazwa)
        {
            string element = string.Empty;
            switch (nazwa)
            {
                case NazwaAkcesoriumEnum.BrelokZblizeniowyACO:
                    element = "Brelok zbliżeniowy ACO";
                    break;

                // Several values share one text, such as the two variants without a cutout. Since
                // commercial rows merge by name alone, such accessories print as one row.
                case NazwaAkcesoriumEnum.CenterboxFGLBezWyciecia:
                    element = "CenterBox bez wycięcia na domofon ";
                    break;

                case NazwaAkcesoriumEnum.CenterboxFGLNiestandardoweWyciecie:
                    element = "CenterBox z niestandardowym wycięciem";
                    break;

                case NazwaAkcesoriumEnum.CenterboxFGLZWycieciem:
                    element = "CenterBox z wycięciem na domofon ACO ";
                    break;

                case NazwaAkcesoriumEnum.CenterboxFPRBezWyciecia:
                    element = "CenterBox bez wycięcia na domofon ";
                    break;

                case NazwaAkcesoriumEnum.CenterboxFPRNiestandardoweWyciecie:
                    element = "CenterBox z niestandardowym wycięciem ";
                    break;

                case NazwaAkcesoriumEnum.CenterboxFPRZWycieciem:
                    element = "CenterBox z wycięciem na domofon ACO";
                    break;

                case NazwaAkcesoriumEnum.CentralaSterujaca:
                    element = "Centrala Sterująca";
                    break;

                case NazwaAkcesoriumEnum.FotokomorkaFAACbezprzewodowa:
                    element = "Fotokomórka bezprzewodowa FAAC XP 20W_D z regulacją oka+bateria";
                    break;

                case NazwaAkcesoriumEnum.FotokomorkaFAACprzewodowa:
                    element = "Fotokomórka przewodowa FAAC XP 20 D z regulacją oka";
                    break;

                case NazwaAkcesoriumEnum.GateBox:
                    element = "Moduł Blebox WiFi GateBox";
                    break;

                // Same text as the hinge-masking rows written directly by GetAkcesoriaDodatkowe,
                // but those rows never enter the merged lists.
                case NazwaAkcesoriumEnum.KatownikMaskujacyZawiasy:
                    element = "Listwa maskująca zawiasy";
                    break;

                case NazwaAkcesoriumEnum.KotwaChemicznaNiskieTemperatury:
                    element = "KOTWA CHEMICZNA DO MONTAŻU W NISKICH TEMPERATURACH 410ml";
                    break;

                case NazwaAkcesoriumEnum.KotwaChemicznaStandard:
                    element = "KOTWA CHEMICZNA STANDARD 300ml";
                    break;

                case NazwaAkcesoriumEnum.KotwaWklejanaM16:
                    element = "Kotwa wklejana zawiasowa 22x150 M16";
                    break;

                case NazwaAkcesoriumEnum.KotwaWklejanaM20:
                    element = "Kotwa wklejana zawiasowa 30X200 M20";
                    break;

                case NazwaAkcesoriumEnum.KotwaZiemnaH600:
                    element = "Kotwa ziemna H-600mm ocynkowana";
                    break;

                case NazwaAkcesoriumEnum.LampaBOSSPIO1000:
                    element = "Lampa LED BOSSPIO H = 1000 80x80";
                    break;

                case NazwaAkcesoriumEnum.LampaBOSSPIO500:
                    element = "Lampa LED BOSSPIO H=500 80x80";
                    break;

                case NazwaAkcesoriumEnum.LampaLED100Biala:
                    element = "Lampa LED na słupek 100x100";
                    break;

                case NazwaAkcesoriumEnum.LampaLED60x40Biala:
                    element = "Lampa LED na słupek 60x40";
                    break;

                case NazwaAkcesoriumEnum.LampaLED80Biala:
                    element = "Lampa LED na słupek 80x80";
                    break;

                case NazwaAkcesoriumEnum.LampaMINISIMPIO1000:
                    element = "Lampa LED MINI SIMPIO H=1000 60x40";
                    break;

                case NazwaAkcesoriumEnum.LampaMINISIMPIO500:
                    element = "Lampa LED MINI SIMPIO H=500 60x40";
                    break;

                case NazwaAkcesoriumEnum.LampaSIMPIO1000:
                    element = "Lampa LED SIMPIO H=1000 80x80";
                    break;

                case NazwaAkcesoriumEnum.LampaSIMPIO500:
                    element = "Lampa LED SIMPIO H=500 80x80";
                    break;

                case NazwaAkcesoriumEnum.ModulZasilajacyCzujnikZmierzchu:
                    element = "Słupek MODUŁ ZASILAJĄCY H=500 80x80 - CZUJNIK ZMIERZCHU";
                    break;

                case NazwaAkcesoriumEnum.ModulZasilajacyWiFi:
                    element = "Słupek MODUŁ ZASILAJĄCY H=500 80x80 - WIFI";
                    break;

                case NazwaAkcesoriumEnum.MonitorACO35:
                    element = "Monitor ACO 3,5\" INSPIRIO - MPR Biały";
                    break;

                case NazwaAkcesoriumEnum.MonitorACO7:
                    element = "Monitor ACO 7\" INSPIRIO Biały";
                    break;

                case NazwaAkcesoriumEnum.PilotMarantec:
                    element = "Nadajnik mini 2-kanałowy 392 868,3 MHz Marantec";
                    break;

                // The gładka texts match the names GetAkcesoriaDodatkowe gives span plates. The
                // płukana texts here end in "oblana", so they don't merge with span plates in the
                // commercial section.
                case NazwaAkcesoriumEnum.PlytaGladka200x2500x40:
                    element = "Płyta cokołowa gładka 0,2X2,50X0,04 P/II";
                    break;

                case NazwaAkcesoriumEnum.PlytaGladka250x2500x40:
                    element = "Płyta cokołowa gładka 0,25x2,50x0,04";
                    break;

                case NazwaAkcesoriumEnum.PlytaPlukana200x2500x60:
                    element = "Płyta cokołowa płukana 0,2x2,50x0,06 oblana";
                    break;

                case NazwaAkcesoriumEnum.PlytaPlukana200x2980x60:
                    element = "Płyta cokołowa płukana 0,2x2,98x0,06 oblana";
                    break;

                case NazwaAkcesoriumEnum.PlytaPlukana300x2500x60:
                    element = "Płyta cokołowa płukana 0,3x2,50x0,06 oblana";
                    break;

                case NazwaAkcesoriumEnum.PlytaPlukana300x2980x60:
                    element = "Płyta cokołowa płukana 0,3x2,98x0,06 oblana";
                    break;

                case NazwaAkcesoriumEnum.PlytaWibroprasowana200x2500x40:
                    element = "Płyta cokołowa wibroprasowana 0,2x2,50x0,04";
                    break;

                case NazwaAkcesoriumEnum.PlytaWibroprasowana250x2500x40:
                    element = "Płyta cokołowa wibroprasowana 0,25x2,50x0,04";
                    break;

                case NazwaAkcesoriumEnum.RozdzielaczWideoAco:
                    element = "Rozdzielacz wideo ACO CDNVRau-DIN - 4 wyjściowy";
                    break;

                case NazwaAkcesoriumEnum.SamozamykaczLocinoxMammoth:
                    element = "Samozamykacz Locinox MAMMOTH180 RAL ZILV";
                    break;

                case NazwaAkcesoriumEnum.SamozamykaczLocinoxTiger:
                    element = "Samozamykacz Locinox TIGER ZILV";
                    break;

                case NazwaAkcesoriumEnum.SkrzynkaNaListyTyp3:
                    element = "Skrzynka dwustronna typ 3 do osadzenia w przęśle";
                    break;

                case NazwaAkcesoriumEnum.SkrzynkaNaListyTyp7:
                    element = "Skrzynka na listy mała typ 7 z uchwytami krótkimi";
                    break;

                case NazwaAkcesoriumEnum.SkrzynkaNaListyTyp8:
                    element = "Skrzynka na listy duża typ 8 z uchwytami długimi";
                    break;

                case NazwaAkcesoriumEnum.UchwytKatowy25x25:
                    element = "Element montażowy stalowy 25x25/15x15 niestandardowy";
                    break;

                case NazwaAkcesoriumEnum.UchwytKatowy50x30:
                    element = "Element montażowy stalowy 50x30/20x20 niestandardowy";
                    break;

                case NazwaAkcesoriumEnum.UchwytKatowy60x40:
                    element = "Element montażowy stalowy 60x40/60x35 niestandardowy";
                    break;

                case NazwaAkcesoriumEnum.UchwytKatowyCokol:
                    element = "Uchwyt stalowy niestandardowy";
                    break;

                // These texts are the same strings GetAkcesoriaDodatkowe uses for span holders.
                // Editing one without the other stops project and span holders from merging.
                case NazwaAkcesoriumEnum.UchwytU1:
                    element = "Element montażowy stalowy 25x15/15x15";
                    break;

                case NazwaAkcesoriumEnum.UchwytU2:
                    element = "Element montażowy aluminiowy 25x25/15x15";
                    break;

                case NazwaAkcesoriumEnum.UchwytU3:
                    element = "Element montażowy stalowy 50x30/20x20";
                    break;

                case NazwaAkcesoriumEnum.UchwytU5:
                    element = "Element montażowy stalowy 60x40/60x35";
                    break;

                case NazwaAkcesoriumEnum.UchwytU6:
                    element = "Element montażowy stalowy 60x20";
                    break;

                case NazwaAkcesoriumEnum.UchwytU7:
                    element = "Element montażowy stalowy 50x35";
                    break;

                case NazwaAkcesoriumEnum.UchwytU8:
                    element = "Element montażowy stalowy 35x35";
                    break;

                // These four texts equal the plinth holder names GetAkcesoriaDodatkowe adds, so
                // project-level plate holders merge with them in the additional section when their
                // colours match.
                case NazwaAkcesoriumEnum.UchwytyDoPlyty40x200x35:
                    element = "Uchwyt stalowy uniwersalny 40mm h=200";
                    break;

                case NazwaAkcesoriumEnum.UchwytyDoPlyty40x250x35:
                    element = "Uchwyt stalowy uniwersalny 40mm h=250";
                    break;

                case NazwaAkcesoriumEnum.UchwytyDoPlyty60x200x35:
                    element = "Uchwyt stalowy uniwersalny 60mm h=200";
                    break;

                case NazwaAkcesoriumEnum.UchwytyDoPlyty60x300x35:
                    element = "Uchwyt stalowy uniwersalny 60mm h=300";
                    break;

                case NazwaAkcesoriumEnum.UnifonCyfrowyACO:
                    element = "Unifon cyfrowy ACO INSPIRIO-UP";
                    break;

                case NazwaAkcesoriumEnum.WkladZasilajacyZModulemWiFi:
                    element = "Wkład zasilający z modułem WIFI";
                    break;

                case NazwaAkcesoriumEnum.Wlightbox:
                    element = "Moduł Blebox WiFi wLightBoxS";
                    break;

                case NazwaAkcesoriumEnum.Zasilacz100DR:
                    element = "Zasilacz DR-100-24 Mean Well";
                    break;

                case NazwaAkcesoriumEnum.Zasilacz100LPV:
                    element = "Zasilacz LPV-100-24, 100W, IP67";
                    break;

                case NazwaAkcesoriumEnum.Zasilacz150LPV:
                    element = "Zasilacz LPV-150-24, 150W, IP67";
                    break;

                case NazwaAkcesoriumEnum.Zasilacz30DR:
                    element = "Zasilacz DR-30-24 Mean Well";
                    break;

                case NazwaAkcesoriumEnum.Zasilacz35LPV:
                    element = "Zasilacz LPV-35-24, 36W, IP67";
                    break;

                case NazwaAkcesoriumEnum.Zasilacz60LPV:
                    element = "Zasilacz LPV-60-24, 60W, IP67";
                    break;

                case NazwaAkcesoriumEnum.ZestawACOBrazowy1:
                    element = "Domofon [ACO] Zestaw [Brązowy] Panel [1 Przycisk]";
                    break;

                case NazwaAkcesoriumEnum.ZestawACOBrazowy2:
                    element = "Domofon [ACO] Zestaw [Brązowy] Panel [2 Przyciski]";
                    break;

                case NazwaAkcesoriumEnum.ZestawACOSrebrny1:
                    element = "Videodomofon [ACO] Zestaw [Srebrny] Panel [1 Przycisk]";
                    break;

                case NazwaAkcesoriumEnum.ZestawACOSrebrny2:
                    element = "Videodomofon [ACO] Zestaw [Srebrny] Panel [2 Przyciski]";
                    break;

                case NazwaAkcesoriumEnum.ZestawACOZloty1:
                    element = "Videodomofon [ACO] Zestaw [Złoty] Panel [1 Przycisk]";
                    break;

                case NazwaAkcesoriumEnum.ZestawACOZloty2:
                    element = "Videodomofon [ACO] Zestaw [Złoty] Panel [2 Przyciski]";
                    break;

                case NazwaAkcesoriumEnum.PrzyciskWyjsciaElfon:
                    element = "Przycisk wyjścia natynkowy ELFON";
                    break;

                case NazwaAkcesoriumEnum.WylacznikZmierzchowyTwilightSwitch:
                    element = "Wyłącznik zmierzchowy Blebox TwilightSwitch";
                    break;

                case NazwaAkcesoriumEnum.ZestawTOPDSMarantec515:
                    element = "Napęd Marantec do bram rozwiernych Comfort 515-2 868 MHz";
                    break;

                case NazwaAkcesoriumEnum.ZestawTOPDSMarantec515L:
                    element = "Napęd Marantec do bram rozwiernych Comfort 515-2 L 868 Mhz";
                    break;

                case NazwaAkcesoriumEnum.ZestawFAACDSFAAC414:
                    element = "Zestaw startowy ALFA - 414";
                    break;

                case NazwaAkcesoriumEnum.ZestawFAAC741Delta3:
                    element = "Zestaw startowy DELTA 3 Premium - 741 + lampa XLED";
                    break;

                case NazwaAkcesoriumEnum.ZestawFAAC844:
                    element = "Zestaw 844 ER Premium + lampa XLED";
                    break;

                case NazwaAkcesoriumEnum.UbezpieczenieNOF:
                    element = "Ubezpieczenie NOF";
                    break;
                case NazwaAkcesoriumEnum.CzujnikKontaktronowy:
                    element = "Czujnik kontaktronowy B4M SATEL";
                    break;
                case NazwaAkcesoriumEnum.OdbiornikSluchawkowyINSUPG2:
                    element = "Odbiornik słuchawkowy ACO INS-UP G2 Biały";
                    break;
                case NazwaAkcesoriumEnum.OdbiornikBezsluchawkowyUP800Bialy:
                    element = "Odbiornik bezsłuchawkowy ACO UP800 Biały";
                    break;
                case NazwaAkcesoriumEnum.WideomonitorBialyINSMPR4:
                    element = "Wideomonitor słuchawkowy ACO 4'' INS - MPR4 Biały";
                    break;
                case NazwaAkcesoriumEnum.WideomonitorBialyMP80035:
                    element = "Wideomonitor bezsłuchawkowy ACO 3,5'' MP800 Biały";
                    break;
                case NazwaAkcesoriumEnum.WideomonitorBialyINSMP7:
                    element = "Wideomonitor\u00A0 ACO 7'' INS - MP7 Biały";
                    break;
                case NazwaAkcesoriumEnum.WideomonitorCzarnyINSMP7:
                    element = "Wideomonitor ACO 7'' INS - MP7 Czarny";
                    break;
                case NazwaAkcesoriumEnum.PrzekaznikSSR10ADC:
                    element = "Przekaźnik SSR 10A DC";
                    break;
                // Packing has a description, but MakeXLSMFile skips packing in both accessory
                // passes, so it never prints.
                case NazwaAkcesoriumEnum.UslugaPakowania:
                    element = "Usługa pakowania";
                    break;
                case NazwaAkcesoriumEnum.PlytaGladkaAntracyt200x2500x40:
                    element = "Płyta cokołowa gładka 0,2X2,50X0,04";
                    break;
                case NazwaAkcesoriumEnum.PlytaGladkaAntracyt250x2500x40:
                    element = "Płyta cokołowa gładka 0,25X2,50X0,04";
                    break;
                case NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt250x2500x40:
                    element = "Płyta cokołowa wibroprasowana Antracyt 0,25X2,50X0,04";
                    break;
                case NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt200x2500x40:
                    element = "Płyta cokołowa wibroprasowana Antracyt 0,2X2,50X0,04";
                    break;
                case NazwaAkcesoriumEnum.PlytaPelna200x2500x60:
                    element = "Płyta cokołowa pełna 0,2X2,50X0,06";
                    break;
                case NazwaAkcesoriumEnum.PlytaPelna300x2500x60:
                    element = "Płyta cokołowa pełna 0,3X2,50X0,06";
                    break;
                case NazwaAkcesoriumEnum.PaletaDrewnianaNOF:
                    element = "Paleta drewniania NOF";
                    break;
                case NazwaAkcesoriumEnum.AdapterUNI_Fundamentu:
                    element = "Adapter uniwersalny fundamentu prefabrykowanego";
                    break;
                case NazwaAkcesoriumEnum.FundamentUNI_90x35x35:
                    element = "Fundament Prefabrykowany Uniwersalny 900x350x350mm";
                    break;
                case NazwaAkcesoriumEnum.DomofonACO:
                    element = "Domofon ACO Zestaw natynkowy-uniwersalny";
                    break;
            }
            // Empty for any value without a case.
            return element;
        }
        #endregion SpecyfikacjaAlgorytmy
    }
}
