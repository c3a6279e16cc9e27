/*
 * Checks prices read from the catalogue database inside program.Wykonaj. The first test builds two
 * runs, fills A, and puts a wicket on B next to the ghost post before filling B. It then compares
 * each element's price, the per-run values and the project statistics table with totals worked out
 * from the catalogue figures, and does the same for the net and gross estimate tables. All of
 * these totals are read from ProjektService.projekt, whose runs the asserts expect to be exactly A
 * and B. The second test recounts one Cena twice with different widths.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>Prices from Cennik.s3db (see Cennik.sql): elements, runs, the estimate net and gross.</summary>
    public class CenyTests(StartProgramuFixture program)
    {
        [Fact]
        public void RunValuesAddTheCataloguePricesOfTheirElementsAndTheEstimateShowsThemNetOrGross()
        {
            program.Wykonaj(() =>
            {
                // Runs of 10 m and 5 m: the statistics rows below expect 2 runs and a total length
                // of 15 m.
                Obrys obrys = Budowa.DwaOdcinki(10, 5);
                Budowa.Wypelnij(obrys["A"]);
                obrys.SetActive("B");
                // the redraw puts A's end post on B as a ghost; B's wicket goes next to it
                obrys.DodajSlupkiZeStronSasiadow();
                // The ghost is B's first element, so a wicket placed to the right of it sits
                // directly after A's end post.
                Element duch = obrys["B"].GetFirstElement();
                Assert.True(duch.IsSlupZSasiedniejStrony());
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.MiejscePoPrawej, 0, duch.UID);
                Budowa.Wypelnij(obrys["B"]);

                // Cennik: panel E_JANTAR 400, wicket F_JANTAR 500 (ranges of ceny_zakresy), post
                // _80x80x2 60 per m of its height, its cap D2_80 12, a gate/wicket post 40 more.
                SlupStalowy slup = obrys["A"].GetElementsOfType<SlupStalowy>().First();
                // The post height is read from the post itself, so the expected price follows the
                // catalogue default: a 2000 mm post, for example, would give 60 * 2000 / 1000 + 12
                // = 132.
                double cenaSlupa = 60 * slup.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc) / 1000 + 12;
                Assert.Equal(400, obrys["A"].GetElementsOfType<Przeslo>().First().cena.cenaCalosci);
                // Six decimal places, because dividing the height by 1000 makes the price a
                // double.
                Assert.Equal(cenaSlupa, slup.cena.cenaCalosci, 6);
                Assert.Equal(500, furtka.cena.cenaCalosci);
                // The element right after the wicket is its wicket post, so it carries the extra
                // 40.
                Element slupFurtki = obrys["B"].GetElementNastepnyRzedna(furtka);
                Assert.Equal(cenaSlupa + 40, slupFurtki.cena.cenaCalosci, 6);

                // The per-run values and the total are read from pricesGlobal, so this recount
                // must come first.
                ProjektService.projekt.FillPricesGlobal();
                // A: 5 panels, 6 posts. B: wicket, its post, 2 panels, 2 posts; the ghost is A's.
                double wartoscA = 5 * 400 + 6 * cenaSlupa;
                // The ghost post is not counted in B because it is A's post. With a post price of
                // 132, for example, A = 2000 + 792 = 2792 and B = 500 + 172 + 800 + 264 = 1736.
                double wartoscB = 500 + (cenaSlupa + 40) + 2 * 400 + 2 * cenaSlupa;
                // The keys are sorted before comparing, so the test does not depend on the
                // dictionary's order.
                Assert.Equal(new[] { "A", "B" }, ProjektService.projekt.pricesGlobal.cenyOdcinki.Keys.OrderBy(k => k));
                Assert.Equal(wartoscA, ProjektService.projekt.pricesGlobal.GetCenaOdcinka("A"), 6);
                Assert.Equal(wartoscB, ProjektService.projekt.pricesGlobal.GetCenaOdcinka("B"), 6);
                double wartosc = wartoscA + wartoscB;
                Assert.Equal(wartosc, ProjektService.projekt.pricesGlobal.GetWartoscCalkowita(), 6);

                // The project statistics in the menu (PLN, the rate applies to EUR only).
                DataTable statystyka = ProjektService.projekt.GetDTStatystykaProjektu();
                // Rows in order: number of runs, total length, value. Each is compared as the
                // formatted text the menu shows.
                Assert.Equal("2", statystyka.Rows[0]["wartosc"]);
                Assert.Equal(15.0.ToString("N2") + " m", statystyka.Rows[1]["wartosc"]);
                Assert.Equal(wartosc.ToString("N2") + " PLN", statystyka.Rows[2]["wartosc"]);

                // The estimate: materials plus packing (UslugaPakowania 50 per package), net and gross (VAT 23%).
                string Wiersz(DataTable dt, string klucz) => dt.Rows.Cast<DataRow>().Single(r => (string)r[0] == klucz)[1].ToString();
                DataTable netto = ProjektService.projekt.pricesGlobal.GetDataTableForKosztorys(false);
                DataTable brutto = ProjektService.projekt.pricesGlobal.GetDataTableForKosztorys(true);
                double pakowanie = ProjektService.projekt.pricesGlobal.kosztPakowania;
                // The number of packages is not fixed here, only that packing is a positive whole
                // multiple of the 50 per package.
                Assert.True(pakowanie > 0 && pakowanie % 50 == 0);
                Assert.Equal("OfertaKosztorysCalkowitaWartoscInwestycji", netto.Rows[0][0]);
                Assert.Equal("OfertaKosztorysCalkowitaWartoscInwestycjiBrutto", brutto.Rows[0][0]);
                // Both tables carry both total rows, net and gross, with the same figures. Only
                // the packing row differs between them.
                foreach (DataTable dt in new[] { netto, brutto })
                {
                    Assert.Equal((wartosc + pakowanie).ToString("N2"), Wiersz(dt, "OfertaKosztorysCalkowitaWartoscInwestycji"));
                    // VAT is applied to materials plus packing. For example, (4528 + 50) * 1.23 =
                    // 5630.94.
                    Assert.Equal(((wartosc + pakowanie) * 1.23).ToString("N2"), Wiersz(dt, "OfertaKosztorysCalkowitaWartoscInwestycjiBrutto"));
                }
                Assert.Equal(pakowanie.ToString("N2"), Wiersz(netto, "OfertaKosztorysPakowania"));
                Assert.Equal((pakowanie * 1.23).ToString("N2"), Wiersz(brutto, "OfertaKosztorysPakowania"));
            });
        }

        [Fact]
        public void ARecountAfterTheWidthChangesDropsTheRackPricedForTheOldWidth()
        {
            program.Wykonaj(() =>
            {
                // SzczegolyCtrl.FillCenyElementu recounts an element's price after an edit.
                var cena = new Cena { cenaPodstawowa = 1000 };
                cena.skladniki.Add(new SkladnikCeny { nazwaWlasciwosci = NazwaWlasciwosciEnum.ListwaZebata, typDoplaty = TypDoplaty.sztuka, cenaCennik = 10 });
                cena.FillCenaCalosci(new Dictionary<NazwaWlasciwosciEnum, string> { [NazwaWlasciwosciEnum.Szerokosc] = "4000" });
                // At a width of 4000 the rack surcharge adds 110 to the base of 1000.
                Assert.Equal(1110, cena.cenaCalosci, 6);
                cena.FillCenaCalosci(new Dictionary<NazwaWlasciwosciEnum, string> { [NazwaWlasciwosciEnum.Szerokosc] = "4200" });
                // At 4200 the surcharge is gone and the price falls back to the base. This shows
                // that each call replaces cenaCalosci rather than adding to the previous result.
                Assert.Equal(1000, cena.cenaCalosci, 6);
            });
        }
    }
}
