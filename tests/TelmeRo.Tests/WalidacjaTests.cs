using System;
using System.Linq;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.OldVersion;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Walidacje;
using TelmeRo.WlasciwosciClasses;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>The checks of the outline and the details, and the repair of older project files.</summary>
    public class WalidacjaTests(StartProgramuFixture program)
    {
        [Fact]
        public void OutlineValidationFindsAMissingNameSystemRunsAndLengths()
        {
            program.Wykonaj(() =>
            {
                ProjektService.New();
                using (var walidacja = new WalidacjaObrysu())
                {
                    Assert.True(walidacja.IsNazwaEmpty());
                    Assert.False(walidacja.CzySaOdcinki());
                    Assert.False(walidacja.CzyWybranySystemOgrodzenia());

                    Budowa.DwaOdcinki(10, 0);
                    ProjektService.projekt.Nazwa = "Ogrodzenie";
                    Assert.False(walidacja.IsNazwaEmpty());
                    Assert.True(walidacja.CzySaOdcinki());
                    Assert.True(walidacja.CzyWybranySystemOgrodzenia());
                    Assert.Equal(new[] { "B" }, walidacja.OdcinkiBezDlugosci());
                    ProjektService.projekt.obrys["B"].Dlugosc = 4;
                    Assert.Empty(walidacja.OdcinkiBezDlugosci());
                }
            });
        }

        [Fact]
        public void DetailValidationFindsUnfilledOverlongCollidingAndOverlappingRuns()
        {
            program.Wykonaj(() =>
            {
                Obrys obrys = Budowa.DwaOdcinki(10, 10);
                Budowa.Wypelnij(obrys["A"]);
                obrys.SetActive("B");
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                Element brama = Budowa.Wstaw(Budowa.Nowy(new BramaPrzesuwna(true)), MiejsceWstawienia.MiejscePoPrawej, 0, furtka.UID);
                using (var walidacja = new WalidacjaSzczegolow())
                {
                    // A is filled exactly; B is not, and its wicket touches the gate with no post between.
                    Assert.Equal(new[] { "B" }, walidacja.OdcinkiNieWypelnione());
                    Assert.Empty(walidacja.OdcinkiPrzekroczone());
                    Assert.Equal(new[] { "F1", "P1" }, walidacja.ElementyKolizyjne());
                    Assert.Empty(walidacja.ElementyZachodzace());

                    // A run shortened after it was filled is overlong.
                    obrys["A"].Dlugosc = 9;
                    Assert.Equal(new[] { "A" }, walidacja.OdcinkiPrzekroczone());
                    obrys["A"].Dlugosc = 10;

                    // Overlapping elements (as an old or damaged file may hold) are found, and the
                    // check run after opening a file moves the later one to the end of the earlier.
                    brama.Rzedna1 = 1900;
                    brama.Rzedna2 = 5900;
                    Assert.Equal(new[] { "F1", "P1" }, walidacja.ElementyZachodzace());
                    string blad = string.Empty;
                    ProjektService.SprawdzPoprawnoscWlasciwosci(ref blad);
                    Assert.Equal((2000d, 6000d), (brama.Rzedna1, brama.Rzedna2));
                    Assert.Empty(walidacja.ElementyZachodzace());
                }
            });
        }

        [Fact]
        public void PropertyListExceptionsFollowThePostsNeighbours()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Element furtka = Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 0);
                Budowa.Wypelnij(odcinek);
                Element slupFurtki = odcinek.GetElementNastepnyRzedna(furtka);
                Element slupPrzeslowy = odcinek.GetElementNastepnyRzedna(odcinek.GetElementNastepnyRzedna(slupFurtki));
                Assert.IsType<SlupStalowy>(slupPrzeslowy);

                bool Dozwolony(Element slup, WartosciWlasciwosciEnum przekroj)
                {
                    var lista = slup.GetListaWlasciwosciCopy();
                    using (var walidacja = new ValidationService())
                        walidacja.WyjatkiPoczatkoweListyWlasciwosci(odcinek, slup, lista, true);
                    return lista.First(w => w.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przekroj).listaWartosci.First(w => w.NazwaAplikacyjna == przekroj).WarunekSpelniony;
                }
                // A post between two panels can't take the span posts' excluded section 100x100x3;
                // the wicket's post can. The chosen section stays allowed.
                Assert.False(Dozwolony(slupPrzeslowy, WartosciWlasciwosciEnum._100x100x3));
                Assert.True(Dozwolony(slupPrzeslowy, WartosciWlasciwosciEnum._80x80x2));
                Assert.True(Dozwolony(slupFurtki, WartosciWlasciwosciEnum._100x100x3));
            });
        }

        [Fact]
        public void RepairingAnOlderProjectLettersItsElementsAndClearsChannelsWithoutColour()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(10);
                Budowa.Wypelnij(odcinek);
                Element przeslo = odcinek.GetElementsOfType<Przeslo>().First();
                Projekt projekt = ProjektService.projekt;
                void Uszkodz()
                {
                    przeslo.Symbol = null;
                    przeslo.GetWlasciwosc(NazwaWlasciwosciEnum.IloscCeownikow).WartoscWybranaDouble = 2;
                }

                // A file of this version is left as it is.
                projekt.plikInfo.Fill("projekt.pmo", new Version(2, 0, 0, 0));
                Uszkodz();
                new RepairProject().Repair(projekt, new Version(2, 0, 0, 0));
                Assert.Null(przeslo.Symbol);

                // A file of an older version: the channel count follows the colour Brak, symbols are given again.
                projekt.plikInfo.Fill("projekt.pmo", new Version(1, 7, 0, 0));
                new RepairProject().Repair(projekt, new Version(2, 0, 0, 0));
                Assert.Equal("E1", przeslo.Symbol);
                Assert.Equal(0, przeslo.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.IloscCeownikow));
                Assert.All(odcinek.elementy, e => Assert.NotNull(e.Symbol));
            });
        }
    }
}
