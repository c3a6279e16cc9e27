using ObleTix.Wzory;
using Xunit;

namespace ObleTix.Tests
{
    /// <summary>
    /// The bar layout as the patterns compute it: the inputs set, then Policz or PoliczOnyks, then
    /// the results read. A call on an instance already used gives what a new instance gives.
    /// </summary>
    public class RozmieszczeniePretowTests
    {
        /// <summary>Szmaragd's sliding gate (BramaPrzesuwna.PoliczPrety).</summary>
        private static RozmieszczeniePretow BramaSzmaragd(double So, int ilePol) => new RozmieszczeniePretow()
        {
            So = So,
            szerokoscPreta = 15,
            szerokoscPretaWzmocnieniowego = 40,
            o1_ZakresMin = 50,
            o1_ZakresMax = 106,
            rozstawKsiazkowy = 112.2,
            ileSzywnoRazyRozstawKsiazkowy = 3,
            rozstawKsiazkowyMax = 114.2,
            rozstawKsiazkowyMin = 110.2,
            dopuszczamySzerszyRozstawNaSrodkowymPrecie = true,
            ilePol = ilePol,
            ileElementowOzdobnych = 2,
            typElementu = RozmieszczeniePretow.TypElementu.bramaP
        };

        /// <summary>Onyks's wicket (Furtka.PoliczPrety), with the handle of the usual lock.</summary>
        private static RozmieszczeniePretow FurtkaOnyks(double So) => new RozmieszczeniePretow()
        {
            So = So,
            szerokoscPreta = 15,
            szerokoscPretaWzmocnieniowego = 40,
            o1_ZakresMin = 42.5,
            o1_ZakresMax = 112,
            rozstawKsiazkowy = 62,
            rozstawKsiazkowyMax = 65,
            rozstawKsiazkowyMin = 59,
            rozstawKsiazkowy2 = 108,
            ilePol = 1,
            odlegloscDoOsiPretaOdKlamki = 97.5,
            typElementu = RozmieszczeniePretow.TypElementu.furtka
        };

        [Fact]
        public void ACallDoesNotKeepTheValidityOrMiddleSpreadOfTheCallBefore()
        {
            var brama = BramaSzmaragd(2500, 2);
            brama.Policz();
            Assert.True(brama.wynikPoprawny);
            Assert.Equal(8, brama.dodatkoweRozsuniecieNaSrodkowymPrecie, 6);

            brama.So = 2400;
            brama.Policz();
            Assert.True(brama.wynikPoprawny);
            Assert.Equal(0, brama.dodatkoweRozsuniecieNaSrodkowymPrecie);

            // Nothing fits 50 mm.
            brama.So = 50;
            brama.Policz();
            Assert.False(brama.wynikPoprawny);
        }

        [Fact]
        public void APairedBarCallFindsTheLayoutANewCalculationFinds()
        {
            var furtka = FurtkaOnyks(1000);
            furtka.PoliczOnyks();
            Assert.True(furtka.wynikPoprawny);
            Assert.Equal(62, furtka.rozstaw);

            // In 800 mm the most bars tried don't fit; 8 bars at 63 do.
            furtka.So = 800;
            furtka.PoliczOnyks();
            Assert.True(furtka.wynikPoprawny);
            Assert.Equal(8, furtka.iloscPretow);
            Assert.Equal(63, furtka.rozstaw);
        }

        [Fact]
        public void AGateWithoutAHandleAfterOneWithItGetsTheMarginsANewCalculationGives()
        {
            // A LAKQ lock's handle: 115 plus half the 15 mm bar, more than the 106 margin maximum.
            var brama = BramaSzmaragd(1400, 2);
            brama.odlegloscDoOsiPretaOdKlamki = 122.5;
            brama.Policz();
            Assert.Equal(122.5, brama.odlegloscDoOsiOstatniegoPreta, 6);

            brama.odlegloscDoOsiPretaOdKlamki = 0;
            brama.Policz();
            Assert.Equal(12, brama.iloscPretow);
            Assert.Equal(112.2, brama.rozstaw, 6);
            Assert.Equal(82.9, brama.odlegloscDoOsiPierszegoPreta, 6);
            Assert.Equal(82.9, brama.odlegloscDoOsiOstatniegoPreta, 6);
        }

        [Fact]
        public void AForcedOddCountStaysOddWhenTheMarginRangeSpansTwoBars()
        {
            // Margins 50 to 130 leave spans 160 apart: in 1100 the fewest bars (9) are odd, in
            // 1000 they are even (8).
            foreach (var (So, ilosc) in new[] { (1100d, 11), (1000d, 9) })
            {
                var przeslo = new RozmieszczeniePretow()
                {
                    So = So,
                    szerokoscPreta = 15,
                    o1_ZakresMin = 50,
                    o1_ZakresMax = 130,
                    rozstawKsiazkowy = 100,
                    rozstawKsiazkowyMax = 102,
                    rozstawKsiazkowyMin = 90,
                    ilePol = 1,
                    wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.nieparzysta,
                    typElementu = RozmieszczeniePretow.TypElementu.przeslo
                };
                przeslo.Policz();
                Assert.True(przeslo.wynikPoprawny);
                Assert.Equal(ilosc, przeslo.iloscPretow);
            }
        }
    }
}
