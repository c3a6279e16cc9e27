/*
 * Builds one two-run project and checks the order from three sides. First, the grouping
 * Elementy2CSV makes into panels, span posts, wicket sets and composite sets. Second, the CSV that
 * ZamowienieService writes. Third, the sheet that SpecyfikacjaService writes. Every count is
 * compared with ElementyDoZamowienia, which leaves out the ghost posts a run copies from its
 * neighbour, so each post is counted once. The services are built with no project argument and are
 * checked against the project that Projekt builds. Files go to the temp folder under fixed names
 * and are overwritten on each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.SS.UserModel;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Specyfikacja;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Zamowienie;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>
    /// The order: the project's elements grouped into order lines (Elementy2CSV), the order CSV
    /// and the Excel specification that MainWindow saves.
    /// </summary>
    public class ZamowienieTests(StartProgramuFixture program)
    {
        /// <summary>
        /// A (20 m): a wicket and a double gate separated by a post, two more wickets each with its
        /// posts, the rest filled. B (5 m): A's end post as a ghost, a wicket next to it, filled.
        /// </summary>
        private static Obrys Projekt()
        {
            Obrys obrys = Budowa.DwaOdcinki(20, 5);
            Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
            // Inserting MiejscePoPrawej with the wicket's UID places the post straight to the
            // wicket's right, and the next line places the gate straight to the post's right. Only
            // this chain of wicket, post and gate forms the composite set.
            Element slup = Budowa.Wstaw(Budowa.Nowy(new SlupStalowy(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID);
            Budowa.Wstaw(Budowa.Nowy(new BramaDwuskrzydlowa(true)), MiejsceWstawienia.MiejscePoPrawej, 0, slup.UID);
            // The wickets at 10000 and 15000 stand apart and are alike. Wypelnij gives each its
            // own posts, so the two group into one line with a count of 2.
            Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 10000);
            Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 15000);
            Budowa.Wypelnij(obrys["A"]);
            obrys.SetActive("B");
            // B's first element becomes A's end post as a ghost, and B's wicket is then inserted
            // right of it.
            obrys.DodajSlupkiZeStronSasiadow();
            Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.MiejscePoPrawej, 0, obrys["B"].GetFirstElement().UID);
            Budowa.Wypelnij(obrys["B"]);
            return obrys;
        }

        /// <summary>
        /// Ghost posts are left out because the real post belongs to A; counting both would order
        /// the corner twice.
        /// </summary>
        private static List<Element> ElementyDoZamowienia(Obrys obrys) =>
            obrys.odcinki.SelectMany(o => o.elementy).Where(e => !e.IsSlupZSasiedniejStrony()).ToList();

        [Fact]
        public void OrderGroupingPutsEachElementOnceIntoPanelsPostsWicketSetsAndGateSets()
        {
            program.Wykonaj(() =>
            {
                Obrys obrys = Projekt();
                Odcinek a = obrys["A"];
                Element rogowy = a.GetLastElement();
                var grupy = new Elementy2CSV(obrys);

                Dictionary<Element, int> przesla = grupy.GetPrzeslaForZamowienie();
                Dictionary<Element, int> slupy = grupy.GetPrzeslaSlupyForZamowienie();
                Dictionary<KompletPojedynczy, int> furtki = grupy.GetFurtkiForZamowienie();
                Dictionary<KompletZlozony, int> zestawy = grupy.GetZestawyForZamowienie();
                // This project has no single gate and no centre box, so both groups are empty.
                Assert.Empty(grupy.GetBramyForZamowienie());
                Assert.Empty(grupy.GetCenterBoxForZamowienie());

                // The wicket and double gate separated only by a post make one set with its 3 posts.
                KompletZlozony zestaw = Assert.Single(zestawy.Keys);
                Assert.Equal(1, zestawy[zestaw]);
                Assert.Equal(new[] { typeof(Furtka), typeof(BramaDwuskrzydlowa) }, zestaw.Elementy.Keys.Select(e => e.GetType()));
                Assert.Equal(3, zestaw.Slupki.Count);
                // SlupkiPogrupowane merges equal posts into counts, and the counts still add up to
                // the 3 posts.
                Assert.Equal(3, zestaw.SlupkiPogrupowane.Values.Sum());

                // The two identical wickets of A with their posts make one line of 2 sets; B's
                // wicket has A's corner post (not its ghost) as its left post, so it differs.
                Assert.Equal(2, furtki.Count);
                KompletPojedynczy dwieFurtki = furtki.Keys.Single(k => furtki[k] == 2);
                Assert.Equal(2, dwieFurtki.Elementy.Count);
                // Slupki holds the posts of both wickets, 2 + 2 = 4. SlupkiPogrupowane describes
                // one set: its 2 equal posts give a single entry of 2.
                Assert.Equal(4, dwieFurtki.Slupki.Count);
                Assert.Equal(2, dwieFurtki.SlupkiPogrupowane.Values.Single());
                KompletPojedynczy furtkaB = furtki.Keys.Single(k => furtki[k] == 1);
                Assert.Same(obrys["B"].GetElementsOfType<Furtka>().Single(), furtkaB.Element);
                Assert.Contains(rogowy, furtkaB.Slupki);
                Assert.DoesNotContain(furtkaB.Slupki, s => s.IsSlupZSasiedniejStrony());

                // Span posts are the ones no set took; the corner post is not counted twice.
                Assert.DoesNotContain(rogowy, slupy.Keys);
                Assert.All(przesla.Keys, k => Assert.IsType<Przeslo>(k));
                Assert.All(slupy.Keys, k => Assert.IsType<SlupStalowy>(k));

                // Every element of the project is ordered exactly once.
                int zamowione = przesla.Values.Sum() + slupy.Values.Sum()
                    + furtki.Sum(k => k.Value * (1 + k.Key.SlupkiPogrupowane.Values.Sum()))
                    + zestawy.Sum(k => k.Value * (k.Key.Elementy.Values.Sum() + k.Key.SlupkiPogrupowane.Values.Sum()));
                Assert.Equal(ElementyDoZamowienia(obrys).Count, zamowione);
                Assert.Equal(ElementyDoZamowienia(obrys).OfType<Przeslo>().Count(), przesla.Values.Sum());
            });
        }

        [Fact]
        public void TheOrderCsvListsEveryElementOnceWithItsCodeQuantityAndPrice()
        {
            program.Wykonaj(() =>
            {
                Obrys obrys = Projekt();
                string plik = Path.Combine(Path.GetTempPath(), "teltest-zamowienie.csv");
                using (var zamowienie = new ZamowienieService())
                    zamowienie.MakeCSVFile(plik);

                byte[] bajty = File.ReadAllBytes(plik);
                // The file begins with the UTF-8 byte order mark.
                Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bajty.Take(3));
                // Empty lines are dropped before the header and rows are indexed.
                string[] linie = File.ReadAllLines(plik, Encoding.UTF8).Where(l => l.Length > 0).ToArray();
                Assert.Equal("LP;KOD;NAZWA;ILOSC;JM;CENA;WALUTA;CRC;", linie[0]);
                string[][] pozycje = linie.Skip(1).Select(l => l.Split(';')).ToArray();
                // The LP column numbers the rows 1, 2, … in order.
                Assert.Equal(Enumerable.Range(1, pozycje.Length).Select(i => i.ToString()), pozycje.Select(p => p[0]));
                // The 8 named columns each end with ';', so Split returns a ninth, empty field.
                Assert.All(pozycje, p => Assert.Equal(9, p.Length));

                // The packing service from Cennik (UslugaPakowania 50), the rest are elements.
                string[] pakowanie = Assert.Single(pozycje, p => p[1].StartsWith("USŁUGA PAKOWANIA"));
                // Column 5 is CENA.
                Assert.Equal("50", pakowanie[5]);
                string[][] elementy = pozycje.Where(p => p != pakowanie).ToArray();
                // Column 3 is ILOSC, and the quantities over all element rows add up to the number
                // of elements to order.
                Assert.Equal(ElementyDoZamowienia(obrys).Count, elementy.Sum(p => int.Parse(p[3])));
                Assert.All(elementy, p => Assert.Equal("PLN", p[6]));

                // Codes: panels with their net width, wickets and posts with the supplementary
                // code of DaneApp (F_KodyUzupelniajace 001, a concreted post S_KodyUzupelniajace 001).
                foreach (Przeslo przeslo in ElementyDoZamowienia(obrys).OfType<Przeslo>())
                    Assert.Contains(elementy, p => p[1].StartsWith("NPRC_JN1P_1500_" + przeslo.GetSzerokoscBezLuzuMontazowego() + "_"));
                string[][] furtki = elementy.Where(p => p[1].StartsWith("NFUC_JN1P_1500_1000_")).ToArray();
                Assert.Equal(4, furtki.Sum(p => int.Parse(p[3])));
                Assert.All(furtki, p => Assert.EndsWith("_001", p[1]));
                // The expected price is formatted the same way ("N2" in the current culture), so
                // the decimal separator cannot cause a mismatch.
                Assert.All(furtki, p => Assert.Equal(500.0.ToString("N2"), p[5]));
                string[][] slupy = elementy.Where(p => p[1].StartsWith("NS")).ToArray();
                Assert.Equal(ElementyDoZamowienia(obrys).OfType<SlupStalowy>().Count(), slupy.Sum(p => int.Parse(p[3])));
                Assert.All(slupy, p => Assert.EndsWith("_001", p[1]));
                // This is the single double gate, which sits in the composite set.
                Assert.Single(elementy, p => p[1].StartsWith("NDSC_JN1P_1500_3500_"));
            });
        }

        [Fact]
        public void TheExcelSpecificationListsPanelsWicketsAndSetsWithTheirQuantities()
        {
            program.Wykonaj(() =>
            {
                Obrys obrys = Projekt();
                string plik = Path.Combine(Path.GetTempPath(), "teltest-specyfikacja.xlsm");
                using (var specyfikacja = new SpecyfikacjaService())
                    specyfikacja.MakeXLSMFile(plik);

                IWorkbook skoroszyt;
                using (var strumien = File.OpenRead(plik))
                    skoroszyt = WorkbookFactory.Create(strumien);
                ISheet arkusz = skoroszyt.GetSheetAt(0);
                // Cells.ElementAt counts the cells the row holds, not column numbers. Here the
                // eighth cell of row 4 must hold today's short date.
                Assert.Equal(DateTime.Now.ToShortDateString(), arkusz.GetRow(4).Cells.ElementAt(7).StringCellValue);

                var wiersze = new List<(string nazwa, double ilosc, int nr)>();
                for (int i = 11; i <= arkusz.LastRowNum; i++)
                {
                    IRow wiersz = arkusz.GetRow(i);
                    // Only rows from 11 on are read, and rows missing or shorter than 14 cells are
                    // skipped. A non-numeric quantity in cell 13 is read as 0.
                    if (wiersz == null || wiersz.Cells.Count < 14)
                        continue;
                    ICell ilosc = wiersz.Cells.ElementAt(13);
                    wiersze.Add((wiersz.Cells.ElementAt(1).StringCellValue, ilosc.CellType == CellType.Numeric ? ilosc.NumericCellValue : 0, i));
                }
                // The whole table becomes the message of every failed check below.
                string opis = string.Join(Environment.NewLine, wiersze);
                // Rows with a quantity of 0 and a non-empty name count as section titles, and
                // these must appear in exactly this order.
                List<string> tytuly = wiersze.Where(w => w.ilosc == 0).Select(w => w.nazwa).Where(n => n.Length > 0).ToList();
                Assert.True(new[] { "Przęsła", "Furtki", "Komplety", "Słupy" }.SequenceEqual(tytuly), opis);
                // Each section lists its elements with their quantities: every panel, wicket, gate and post once.
                Assert.True(ElementyDoZamowienia(obrys).OfType<Przeslo>().Count() == wiersze.Where(w => w.nazwa.StartsWith("Przęsło")).Sum(w => w.ilosc), opis);
                // The four wickets are three in A and one in B.
                Assert.True(4 == wiersze.Where(w => w.nazwa.StartsWith("Furtka")).Sum(w => w.ilosc), opis);
                Assert.True(1 == wiersze.Where(w => w.nazwa.StartsWith("Brama")).Sum(w => w.ilosc), opis);
                Assert.True(ElementyDoZamowienia(obrys).OfType<SlupStalowy>().Count() == wiersze.Where(w => w.nazwa.StartsWith("Słup")).Sum(w => w.ilosc), opis);
                int slupyPrzeslowe = new Elementy2CSV(obrys).GetPrzeslaSlupyForZamowienie().Values.Sum();
                // Everything from the Słupy title on must add up to the span posts, so posts taken
                // by a set are not listed there.
                Assert.True(slupyPrzeslowe == wiersze.SkipWhile(w => w.nazwa != "Słupy").Sum(w => w.ilosc), opis);
            });
        }

        [Fact]
        public void TheSpecificationListsAUniversalWicketsElectricStrikeStopperOnTheWicketsSide()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                furtka.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana = WartosciWlasciwosciEnum.SystemUniwersalny;
                furtka.GetWlasciwosc(NazwaWlasciwosciEnum.SposobOtwierania).WartoscWybrana = WartosciWlasciwosciEnum.Elektrozaczep;
                // Right, toward the street: a right-hand stopper, as in the order CSV.
                furtka.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana = WartosciWlasciwosciEnum.PUL;
                Budowa.Wypelnij(odcinek);
                string plik = Path.Combine(Path.GetTempPath(), "teltest-zderzak.xlsm");
                using (var specyfikacja = new SpecyfikacjaService())
                    specyfikacja.MakeXLSMFile(plik);

                ISheet arkusz;
                using (var strumien = File.OpenRead(plik))
                    arkusz = WorkbookFactory.Create(strumien).GetSheetAt(0);
                // Range(11, LastRowNum - 10) covers rows 11 to LastRowNum inclusive. A missing row
                // or cell reads as "".
                var nazwy = Enumerable.Range(11, arkusz.LastRowNum - 10).Select(i => arkusz.GetRow(i)?.Cells.ElementAtOrDefault(1)?.ToString() ?? "");
                // Exactly one row may start with Zderzak.
                Assert.Contains("Kierunek:[Prawy]", Assert.Single(nazwy, n => n.StartsWith("Zderzak")));
            });
        }
    }
}
