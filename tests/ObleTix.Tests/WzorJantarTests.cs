/*
 * Each test builds one element the way the insert dialog does, hands it to the pattern
 * construction service and checks the result. It checks the tree of parts, the pattern error, the
 * drawn primitives and the shared values the construction reports. Every body runs through the
 * fixture's Wykonaj on the App's thread and starts with NowyProjektZOdcinkiem, because NowyElement
 * takes its defaults from the active run of the one static project. Ustaw changes an element in
 * place, so the next Konstrukcja call builds a fresh construction from the changed drawing XML.
 * Czesci, Ksztalty and Granice turn the result into typed parts, WPF shapes and their bounds for
 * the assertions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;
using TelmeRo.Drawing;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using Xunit;

namespace ObleTix.Tests
{
    /// <summary>
    /// The construction of the pattern the database holds (Jantar), for each element kind, fed
    /// and read as 003 does: the element's drawing XML and pattern name go to
    /// SerwisOgrodzen.GetElementKonstrukcji; the front view reads the primitives, BladWzoru and
    /// ZmienneElementy.
    /// </summary>
    public class WzorJantarTests(StartProgramuFixture program)
    {
        /// <summary>
        /// WidokZPrzodu.listaZWzoru: steel posts go by their type name, the rest by GetWzorParser.
        /// </summary>
        internal static ElementKonstrukcji Konstrukcja(Element el)
        {
            // For a steel post the parser is the literal type name "SlupStalowy"; for the other
            // kinds it is the pattern name, which the panel test shows is "Jantar" for the
            // database's defaults.
            string parser = el is SlupStalowy ? el.GetType().Name : el.GetWzorParser();
            // A new service is made on each call, and the element is read at that moment, so
            // property changes made before the call are always reflected.
            return new SerwisOgrodzen().GetElementKonstrukcji(el.ZwrocKonstruktorRysowaniaXML(), parser);
        }

        /// <summary>
        /// Depth-first flattening of the parts tree: each child is yielded first if it is a T, then
        /// its own descendants, at any depth. The root itself is never included. For example, a
        /// root holding A (a T) which holds B (a T) gives [A, B].
        /// </summary>
        private static List<T> Czesci<T>(ElementKonstrukcji ek) =>
            ek.ListaElementowKonstrukcji.SelectMany(r => (r is T t ? new List<T> { t } : new List<T>()).Concat(Czesci<T>(r))).ToList();

        /// <summary>
        /// The change is made on the element's own property object, so it lasts for every later
        /// construction of that element.
        /// </summary>
        private static void Ustaw(Element el, NazwaWlasciwosciEnum nazwa, WartosciWlasciwosciEnum wartosc) =>
            el.GetWlasciwosc(nazwa).WartoscWybrana = wartosc;

        /// <summary>Bounds of a drawn shape in the primitive's own (mm) coordinates.</summary>
        private static Rect Granice(Shape s) => s is Line l ? new Rect(new Point(l.X1, l.Y1), new Point(l.X2, l.Y2)) : ((Path)s).Data.Bounds;

        /// <summary>
        /// A simple primitive gives one shape and a compound one gives all of its shapes; any other
        /// kind adds nothing. The order of the primitives is kept.
        /// </summary>
        internal static List<Shape> Ksztalty(IEnumerable<ObiektRysunku> prymitywy) =>
            prymitywy.SelectMany(p => p is ObiektRysunkuProsty prosty ? new List<Shape> { prosty.RysujWPF() }
                                    : p is ObiektRysunkuZlozony zlozony ? zlozony.RysujWPF() : new List<Shape>()).ToList();

        [Fact]
        public void PanelGetsThreeRailsAndBarsSpacedSymmetricallyWithACrossInEachGap()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // Reading the pattern name first confirms the element really gets the database's
                // pattern before its parts are checked.
                var przeslo = program.NowyElement(new Przeslo(true));
                Assert.Equal("Jantar", przeslo.GetWzorParser());

                var ek = Konstrukcja(przeslo);

                Assert.Equal(BladRysowaniaWzoru.Brak, ek.BladWzoru);
                Assert.NotEmpty(ek.GetListaPrymitywow());
                // Exactly one of each of the three rail kinds, searched through the whole tree.
                Assert.Single(Czesci<PoprzeczkaGorna>(ek));
                Assert.Single(Czesci<PoprzeczkaSrodkowa>(ek));
                Assert.Single(Czesci<PoprzeczkaDolna>(ek));
                // Bar insertion points are sorted so that First and Last are the outermost bars.
                var prety = Czesci<KsztaltownikPionowy>(ek).Select(r => r.XWstaw).OrderBy(x => x).ToList();
                Assert.True(prety.Count > 1);
                // One cross in each gap between neighbouring bars: n bars give n − 1 crosses.
                Assert.Equal(prety.Count - 1, Czesci<ElementOzdobnyX>(ek).Count);
                // End gap o1 between 50 and 102.4, the same on both sides of the 2000 wide panel.
                double szerokosc = przeslo.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc);
                // Symmetry means the first bar's offset equals the last bar's distance from the
                // far edge. For example, with a width of 2000 and the first bar at 80, the last
                // must sit at 1920, so 80 + 1920 = 2000, compared to six decimal places.
                Assert.InRange(prety.First(), 50, 102.4);
                Assert.Equal(szerokosc, prety.First() + prety.Last(), 6);
            });
        }

        [Fact]
        public void WicketGetsTwoHingesOfTheKindItsSizeNeedsAndItsLock()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var furtka = program.NowyElement(new Furtka(true));

                var ek = Konstrukcja(furtka);

                Assert.Equal(BladRysowaniaWzoru.Brak, ek.BladWzoru);
                var zawiasy = Czesci<Zawias>(ek);
                // Exactly two hinges, counted anywhere in the tree.
                Assert.Equal(2, zawiasy.Count);
                // 1000 x 1500 is within the M16 limits; 003 asks the service for the same kind.
                Assert.All(zawiasy, r => Assert.Equal(RodzajZawiasu.M16, r.rodzajZawiasu));
                // The element's own hinge report must agree with the hinges the construction
                // placed.
                Assert.Equal("M16", furtka.GetRodzajZawiasow());
                Assert.Equal(RodzajZamka.LAKY, Assert.Single(Czesci<Zamek>(ek)).rodzajZamka);

                // Above 1700 high and wider than 1200 it takes M20 hinges.
                furtka.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble = 1800;
                // Both dimensions are changed before the construction is rebuilt, so the hinge
                // kind is checked for the combined size.
                furtka.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc).WartoscWybranaDouble = 1250;
                Assert.All(Czesci<Zawias>(Konstrukcja(furtka)), r => Assert.Equal(RodzajZawiasu.M20, r.rodzajZawiasu));
                Assert.Equal("M20", furtka.GetRodzajZawiasow());
            });
        }

        [Fact]
        public void SlidingGateReportsItsRealWidthAndGetsItsLock()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var brama = program.NowyElement(new BramaPrzesuwna(true));

                var ek = Konstrukcja(brama);

                Assert.Equal(BladRysowaniaWzoru.Brak, ek.BladWzoru);
                Assert.NotEmpty(ek.GetListaPrymitywow());
                // IsType both checks that the stored value is a boxed double and unboxes it for
                // the later comparisons.
                double rzeczywista = Assert.IsType<double>(ek.ZmienneElementy[ZmienneElementy.RzeczywistaSzerokoscBP]);
                Assert.True(rzeczywista > 0);
                // Compared exactly, with no tolerance: the element must report the very value the
                // construction stored.
                Assert.Equal(rzeczywista, brama.GetRzeczywistaSzerokoscElementu());
                Assert.True(Assert.Single(Czesci<Zamek>(ek)).ZamekBramyPrzesuwnej);
            });
        }

        [Fact]
        public void DoubleGateGetsHingesOnBothLeavesAndItsLock()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var brama = program.NowyElement(new BramaDwuskrzydlowa(true));

                var ek = Konstrukcja(brama);

                Assert.Equal(BladRysowaniaWzoru.Brak, ek.BladWzoru);
                double szerokosc = brama.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc);
                var zawiasy = Czesci<Zawias>(ek);
                // One hinge on each side of the midpoint is required; a hinge lying exactly at
                // width / 2 counts for neither leaf.
                Assert.Contains(zawiasy, r => r.pktWstawienia.X < szerokosc / 2);
                Assert.Contains(zawiasy, r => r.pktWstawienia.X > szerokosc / 2);
                Assert.Single(Czesci<Zamek>(ek));
                // A gate opened by hand has no drive rail for 003 to match a wicket's rail to.
                Assert.False(ek.ZmienneElementy.ContainsKey(ZmienneElementy.PolozeniePoprzeczkiNapedowej));
            });
        }

        [Fact]
        public void PostIsItsSectionWideWithTheCapCentredOnTopAsHighAsTheViewReservesForIt()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // The two caps the database offers: the D2 envelope (default) and the flat D0.
                foreach (var daszekSlupa in new[] { WartosciWlasciwosciEnum.D2Koperta, WartosciWlasciwosciEnum.D0Zaslepka })
                {
                    // A fresh post on each pass, so the cap chosen on the first pass does not
                    // carry into the second.
                    var slup = program.NowyElement(new SlupStalowy(true));
                    Ustaw(slup, NazwaWlasciwosciEnum.Daszek, daszekSlupa);

                    var prymitywy = Konstrukcja(slup).GetListaPrymitywow();

                    // Exactly two primitives, with the post body first; the cast below throws if
                    // the first one is not a simple primitive.
                    Assert.Equal(2, prymitywy.Count);
                    Rect slupek = Granice(((ObiektRysunkuProsty)prymitywy[0]).RysujWPF());
                    // Exact Rect equality: the body starts at the origin, as wide as dimension A
                    // and as high as the drawing height.
                    Assert.Equal(new Rect(0, 0, slup.GetWymiarA(), slup.GetWysokoscElementuForDrawing()), slupek);
                    // The cap: mirrored and moved onto the top edge's middle, covering the post.
                    var daszek = Ksztalty(prymitywy.Skip(1)).Select(Granice).Aggregate(Rect.Union);
                    Assert.True(slup.NaddatekGornyRysunku() > 0);
                    // The cap's top lies the top allowance above the post's top edge at y = 0.
                    // With an allowance of 30, for example, the top is −30.
                    Assert.Equal(-slup.NaddatekGornyRysunku(), daszek.Top, 6);
                    // The cap's horizontal centre matches the post's. A post 60 wide, for example,
                    // needs the cap centred at x = 30.
                    Assert.Equal(slupek.Width / 2, (daszek.Left + daszek.Right) / 2, 6);
                    Assert.True(daszek.Left <= slupek.Left && daszek.Right >= slupek.Right);
                }
            });
        }

        [Fact]
        public void DimensionsOutsideThePatternsRangeGiveThePatternErrorTheViewShows()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // The view is used here to show that its GetElement stores the construction's
                // error on the element itself.
                var widok = WidokZPrzodu.CreateWidokZPrzoduInstance(WidokMainSetting.CreateWidokMainSettingInstance());
                var przeslo = program.NowyElement(new Przeslo(true));
                var szerokosc = przeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Szerokosc);
                var wysokosc = przeslo.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);

                // Jantar panels: height 500-2500, width 500-3000, the limits included.
                szerokosc.WartoscWybranaDouble = 3000;
                wysokosc.WartoscWybranaDouble = 500;
                widok.GetElement(przeslo, 0, 0.1, false, false);
                // The limits themselves, 3000 wide and 500 high, draw without error, so the range
                // is inclusive.
                Assert.Equal(BladRysowaniaWzoru.Brak, przeslo.bladRysowaniaWzoru);

                // Just beyond the upper width limit.
                szerokosc.WartoscWybranaDouble = 3010;
                widok.GetElement(przeslo, 0, 0.1, false, false);
                Assert.Equal(BladRysowaniaWzoru.NieprawidloweParametryWejsciowe, przeslo.bladRysowaniaWzoru);

                szerokosc.WartoscWybranaDouble = 2000;
                // The width is back inside the range, so only the height causes the error; this
                // time it is read straight from the construction.
                wysokosc.WartoscWybranaDouble = 490;
                var ek = Konstrukcja(przeslo);
                Assert.Equal(BladRysowaniaWzoru.NieprawidloweParametryWejsciowe, ek.BladWzoru);
                // Only the placeholder for individual design is drawn, no bars.
                Assert.Empty(ek.ListaElementowKonstrukcji);
                // The construction has no parts, yet it still draws primitives.
                Assert.NotEmpty(ek.GetListaPrymitywow());
            });
        }

        [Fact]
        public void GatesGetALockWhenOpenedByHandOrPreparedForADriveWithALockOnly()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // Each case pairs the opening mode and the lock setting with whether a lock is
                // expected.
                var przypadki = new[]
                {
                    (naped: WartosciWlasciwosciEnum.Reczna, zamek: WartosciWlasciwosciEnum.Ornamentowy, zZamkiem: true),
                    (naped: WartosciWlasciwosciEnum.PodNaped, zamek: WartosciWlasciwosciEnum.Ornamentowy, zZamkiem: true),
                    (naped: WartosciWlasciwosciEnum.PodNaped, zamek: WartosciWlasciwosciEnum.Brak, zZamkiem: false),
                    (naped: WartosciWlasciwosciEnum.Automatyczny, zamek: WartosciWlasciwosciEnum.Ornamentowy, zZamkiem: false),
                };
                foreach (var p in przypadki)
                {
                    // A new pair of gates for each case, both given the same mode and lock, so the
                    // two kinds are held to the same rule.
                    Element dwuskrzydlowa = program.NowyElement(new BramaDwuskrzydlowa(true));
                    Element przesuwna = program.NowyElement(new BramaPrzesuwna(true));
                    foreach (var brama in new[] { dwuskrzydlowa, przesuwna })
                    {
                        Ustaw(brama, NazwaWlasciwosciEnum.SposobOtwierania, p.naped);
                        Ustaw(brama, NazwaWlasciwosciEnum.Zamek, p.zamek);
                    }

                    var ekD = Konstrukcja(dwuskrzydlowa);
                    var ekP = Konstrukcja(przesuwna);

                    Assert.Equal(BladRysowaniaWzoru.Brak, ekD.BladWzoru);
                    Assert.Equal(BladRysowaniaWzoru.Brak, ekP.BladWzoru);
                    // Only the presence of a lock is checked here, not how many there are.
                    Assert.Equal(p.zZamkiem, Czesci<Zamek>(ekD).Any());
                    Assert.Equal(p.zZamkiem, Czesci<Zamek>(ekP).Any());
                    // Any drive gets the drive rail, whose height 003 gives the wicket beside it.
                    Assert.Equal(p.naped != WartosciWlasciwosciEnum.Reczna, ekD.ZmienneElementy.ContainsKey(ZmienneElementy.PolozeniePoprzeczkiNapedowej));
                }
            });
        }

        [Fact]
        public void SlidingGateGetsTheLockCatchOnlyWhenRunOnFromTheFrontWithALock()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // null: the database's default gate, run on from the front ("Od czoła") with a lock.
                var przypadki = new (WartosciWlasciwosciEnum? najazd, WartosciWlasciwosciEnum zamek, bool zChwytakiem)[]
                {
                    (null, WartosciWlasciwosciEnum.Ornamentowy, true),
                    (WartosciWlasciwosciEnum.OdCzolaSlupa, WartosciWlasciwosciEnum.Brak, false),
                    (WartosciWlasciwosciEnum.NajazdBoczny, WartosciWlasciwosciEnum.Ornamentowy, false),
                };
                foreach (var p in przypadki)
                {
                    var brama = program.NowyElement(new BramaPrzesuwna(true));
                    // When the case holds null, Najazd is left at the gate's default from
                    // FillWithDefaults.
                    if (p.najazd != null)
                        Ustaw(brama, NazwaWlasciwosciEnum.Najazd, p.najazd.Value);
                    Ustaw(brama, NazwaWlasciwosciEnum.Zamek, p.zamek);

                    var ek = Konstrukcja(brama);

                    // The catch is looked for by its type name, and only among the construction's
                    // direct parts, not through the whole tree.
                    Assert.Equal(p.zChwytakiem, ek.ListaElementowKonstrukcji.Any(r => r.GetType().Name == "ChwytakBramyPS"));
                }
            });
        }

        [Fact]
        public void DoubleGatesLockSitsOnTheActiveLeaf()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // Each pair gives the active leaf setting and whether the lock is then expected
                // left of the midpoint.
                foreach (var (aktywne, lewe) in new[] { (WartosciWlasciwosciEnum.L, true), (WartosciWlasciwosciEnum.P, false) })
                {
                    var brama = program.NowyElement(new BramaDwuskrzydlowa(true));
                    Ustaw(brama, NazwaWlasciwosciEnum.SkrzydloCzynne, aktywne);

                    var zamek = Assert.Single(Czesci<Zamek>(Konstrukcja(brama)));

                    // The lock lies left of width / 2 exactly when the left leaf is active.
                    Assert.Equal(lewe, zamek.pktWstawienia.X < brama.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) / 2);
                }
            });
        }

        [Fact]
        public void WicketsHingesFollowTheOpeningDirectionWithTheLockOnTheOtherSide()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // L_PO / P_UL: hinges on the right; P_PO / L_UL: on the left. PO opens into the
                // property, UL to the street (the 180° hinges turn that way).
                var przypadki = new[]
                {
                    (kierunek: WartosciWlasciwosciEnum.LPO, prawe: true, naUlice: false),
                    (kierunek: WartosciWlasciwosciEnum.PUL, prawe: true, naUlice: true),
                    (kierunek: WartosciWlasciwosciEnum.PPO, prawe: false, naUlice: false),
                    (kierunek: WartosciWlasciwosciEnum.LUL, prawe: false, naUlice: true),
                };
                foreach (var p in przypadki)
                {
                    var furtka = program.NowyElement(new Furtka(true));
                    Ustaw(furtka, NazwaWlasciwosciEnum.KierunekOtwierania, p.kierunek);
                    // The half width is taken from the default width, which no case changes.
                    double polowa = furtka.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Szerokosc) / 2;

                    var ek = Konstrukcja(furtka);

                    var zawiasy = Czesci<Zawias>(ek);
                    Assert.Equal(2, zawiasy.Count);
                    Assert.All(zawiasy, r =>
                    {
                        Assert.Equal(p.prawe, r.ZawiasyPrawe);
                        // Both the hinge's own side flag and its position must name the same side.
                        Assert.Equal(p.prawe, r.pktWstawienia.X > polowa);
                        Assert.Equal(p.naUlice ? Zawias.KierunkiOtwierania.NaUlice : Zawias.KierunkiOtwierania.DoPosesji, r.KierunekOtwierania);
                    });
                    var zamek = Assert.Single(Czesci<Zamek>(ek));
                    // The lock is always on the side opposite the hinges, by its flag and by its
                    // position.
                    Assert.Equal(!p.prawe, zamek.zamekPoPrawej);
                    Assert.Equal(!p.prawe, zamek.pktWstawienia.X > polowa);
                }
            });
        }

        [Fact]
        public void WicketsCrossesSitMidwayBetweenItsBarsWhicheverSideTheHingesAre()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                // LPO: the leaf starts after the catch space; PPO: after the hinge space.
                foreach (var kierunek in new[] { WartosciWlasciwosciEnum.LPO, WartosciWlasciwosciEnum.PPO })
                {
                    var furtka = program.NowyElement(new Furtka(true));
                    Ustaw(furtka, NazwaWlasciwosciEnum.KierunekOtwierania, kierunek);

                    var ek = Konstrukcja(furtka);

                    // The sorted bar positions give the spacing from the first gap; this needs at
                    // least two bars, or prety[1] throws.
                    var prety = Czesci<KsztaltownikPionowy>(ek).Select(r => r.XWstaw).OrderBy(x => x).ToList();
                    var krzyze = Czesci<ElementOzdobnyX>(ek);
                    Assert.NotEmpty(krzyze);
                    // Each cross must be half a gap from its nearest bar. For example, with bars
                    // at 100 and 220 the gap is 120, so every cross lies 60 from the nearest bar,
                    // whichever side the leaf starts on.
                    Assert.All(krzyze, k => Assert.Equal((prety[1] - prety[0]) / 2, prety.Min(x => System.Math.Abs(k.pktWstawienia.X - x)), 6));
                }
            });
        }
    }
}
