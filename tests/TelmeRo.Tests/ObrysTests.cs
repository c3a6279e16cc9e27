using System.Linq;
using System.Windows;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>The plot outline drawn on ObrysCanvas: lettered runs chained end to start.</summary>
    public class ObrysTests(StartProgramuFixture program)
    {
        /// <summary>One click pair on the canvas, with the checks ObrysCanvas makes before adding.</summary>
        private static string Rysuj(Point od, Point doPunktu)
        {
            Obrys obrys = ProjektService.projekt.obrys;
            Assert.False(obrys.CzyZPunktuWychodzaDwaOdcinki(doPunktu));
            Assert.False(obrys.SprawdzPrzeciecie(doPunktu, od));
            Assert.False(obrys.CzyOdcinkiLezaWJednejLinii(doPunktu, od));
            Assert.True(obrys.CzyMoznaDodacOdcinekZeWzgleduNaIlosc());
            return obrys.DodajOdcinek(od, doPunktu);
        }

        [Fact]
        public void DrawingTheOutlineLettersTheRunsAndChainsThem()
        {
            program.Wykonaj(() =>
            {
                Assert.True(string.IsNullOrEmpty(program.BladKatalogu), program.BladKatalogu);
                ProjektService.New();
                ProjektService.projekt.SystemOgrodzen = SystemOgrodzen.Stal;
                Obrys obrys = ProjektService.projekt.obrys;
                Point[] narozniki = { new Point(10, 10), new Point(20, 10), new Point(20, 20), new Point(10, 20) };

                for (int i = 0; i < 3; i++)
                {
                    string symbol = Rysuj(narozniki[i], narozniki[i + 1]);
                    Assert.False(obrys.CzyOdcinkiTworzaObrysZamkniety(symbol));
                }
                string ostatni = Rysuj(narozniki[3], narozniki[0]);
                Assert.True(obrys.CzyOdcinkiTworzaObrysZamkniety(ostatni));

                // Letters A..D in the order of the chain: each run starts where the one before ends.
                Assert.Equal(new[] { "A", "B", "C", "D" }, obrys.odcinki.Select(r => r.Symbol));
                for (int i = 0; i < 4; i++)
                {
                    Odcinek odcinek = obrys.odcinki[i];
                    Assert.Equal(odcinek.pktEnd, obrys.odcinki[(i + 1) % 4].pktStart);
                    Assert.Same(obrys.odcinki[(i + 1) % 4], obrys.GetOdcinekNastepny(odcinek.Symbol));
                    // Each run carries the project's system and its default properties from the catalogue.
                    Assert.Equal(SystemOgrodzen.Stal, odcinek.SystemOgrodzen);
                    Assert.Equal(WartosciWlasciwosciEnum.Jantar, odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor, "").WartoscWybrana);
                }
                // Every corner now joins two runs: the canvas refuses a third run from it.
                Assert.All(narozniki, p => Assert.True(obrys.CzyZPunktuWychodzaDwaOdcinki(p)));

                // Removing a run reletters the rest without a gap.
                obrys.UsunOdcinek("B");
                Assert.Equal(new[] { "A", "B", "C" }, obrys.odcinki.Select(r => r.Symbol));
            });
        }
    }
}
