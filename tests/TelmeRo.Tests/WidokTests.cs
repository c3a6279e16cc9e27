/*
 * Builds a 15 m run with a wicket, a sliding gate and a double gate, fills it, and draws each
 * element through WidokZPrzodu and WidokZGory at 0.1 px per mm, as SzczegolyCtrl does. The first
 * test checks three things: every front-view shape is named after its element, no two shapes in
 * the run share a name, and the pattern shapes, once transformed, lie on the element's outline
 * within a few pixels of slack. The second test draws the same run twice with fresh top views and
 * requires both passes to end with the same centre line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ObleTix;
using TelmeRo.Drawing;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using Xunit;

namespace TelmeRo.Tests
{
    /// <summary>The front and top views that SzczegolyCtrl draws for the active run.</summary>
    public class WidokTests(StartProgramuFixture program)
    {
        [Fact]
        public void TheFrontAndTopViewsDrawEachElementOfTheRunInItsPlace()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(15);
                Budowa.Wstaw(Budowa.Nowy(new Furtka(true)), MiejsceWstawienia.RzednaPoPrawej, 1000);
                Budowa.Wstaw(Budowa.Nowy(new BramaPrzesuwna(true)), MiejsceWstawienia.RzednaPoPrawej, 6000);
                Budowa.Wstaw(Budowa.Nowy(new BramaDwuskrzydlowa(true)), MiejsceWstawienia.RzednaPoPrawej, 11000);
                Budowa.Wypelnij(odcinek);

                // SzczegolyCtrl.SetCanvasSize / SetDrawingClassVariables / WyrysujCalosc, scale 1 mm = 0.1 px
                const double skala = 0.1;
                WidokMainSetting ustawienia = WidokMainSetting.CreateWidokMainSettingInstance();
                WidokZPrzodu widokZPrzodu = WidokZPrzodu.CreateWidokZPrzoduInstance(ustawienia);
                WidokZGory widokZGory = WidokZGory.CreateWidokZGoryInstance(ustawienia);
                // The top line of elements sits below the top margin by the run's largest upper
                // overhang, so an overhang of 300 mm puts it 30 px lower. The top-edge check
                // further down measures from this line.
                widokZPrzodu.LiniaGornaElementu = widokZPrzodu.MarginesPionGoraPiksele + odcinek.GetMaxNaddatekGornyRysunku() * skala;
                widokZPrzodu.MaxNaddatekNaDaszekSlupa = odcinek.GetMaxNaddatekGornyRysunku() * skala;
                // A left margin of 200 mm becomes 20 px, so an element at Rzedna1 = 6000 starts at
                // x = 20 + 600 = 620 px.
                double poczatek = 200 * skala;

                var nazwy = new List<string>();
                foreach (Element el in odcinek.elementy)
                {
                    double x = poczatek + el.Rzedna1 * skala;
                    // `el as BramaPrzesuwna` is null for every element other than a sliding gate,
                    // so only a sliding gate gets its masking post's B dimension.
                    List<UIElement> gora = widokZGory.GetElement(el, x, skala, odcinek.GetWymiarBMaxSlupaMaskujacego(el as BramaPrzesuwna), false);
                    List<UIElement> przod = widokZPrzodu.GetElement(el, x, skala, true, true);
                    Assert.NotEmpty(gora);
                    // Any value other than Brak in bladRysowaniaWzoru fails the element.
                    Assert.Equal(BladRysowaniaWzoru.Brak, el.bladRysowaniaWzoru);

                    // Every shape is named after its element: "SYM_<symbol>_<UID>_<n>".
                    Assert.All(przod.Cast<FrameworkElement>(), k => Assert.StartsWith("SYM_" + el.Symbol + "_" + el.UID + "_", k.Name));
                    // Names are gathered over the whole run, so the final check also catches a
                    // name repeated in two different elements.
                    nazwy.AddRange(przod.Cast<FrameworkElement>().Select(k => k.Name));

                    // The pattern's shapes (the ObleTix drawing, scaled and placed by one transform)
                    // lie on the element: from its left to its right edge (hinges and a sliding
                    // gate's counterweight reach beyond), from the top of its cap to its bottom.
                    List<Shape> wzor = przod.OfType<Shape>().Where(k => k.RenderTransform is MatrixTransform).ToList();
                    Assert.NotEmpty(wzor);
                    // The shapes get a layout on a Canvas. TransformToAncestor can then carry each
                    // shape's rendered geometry through its MatrixTransform into canvas pixels.
                    var plotno = new Canvas();
                    wzor.ForEach(k => plotno.Children.Add(k));
                    plotno.Measure(new Size(5000, 2000));
                    plotno.Arrange(new Rect(0, 0, 5000, 2000));
                    // Rect.Empty is neutral for Union, so the box starts as the first shape's
                    // bounds and grows with each one.
                    Rect obrys = Rect.Empty;
                    wzor.ForEach(k => obrys.Union(k.TransformToAncestor(plotno).TransformBounds(k.RenderedGeometry.Bounds)));

                    // A counterweight of 2000 mm widens the allowed range by 200 px. It widens the
                    // left bound when the gate opens to the left and the right bound otherwise,
                    // and it is 0 for every other element.
                    double przeciwwaga = el is BramaPrzesuwna brama ? brama.SzerokoscPrzeciwwagi() * skala : 0;
                    bool wLewo = el is BramaPrzesuwna b && b.KierunekOtwieraniaLewy();
                    double gornaKrawedz = widokZPrzodu.LiniaGornaElementu + el.PolozenieY * skala;
                    // 8 px of slack is 6 px for 60 mm of hinges at scale 0.1, plus 2 px of line.
                    const double luz = 6 + 2;   // 60 mm of hinges, 2 px of line
                    Assert.InRange(obrys.Left, x - (wLewo ? przeciwwaga : 0) - luz, x + luz);
                    Assert.InRange(obrys.Right, x + el.GetSzerokoscElementu() * skala - luz, x + el.GetSzerokoscElementu() * skala + (wLewo ? 0 : przeciwwaga) + luz);
                    // The top may rise above the element's top edge by at most its own overhang,
                    // give or take 2 px.
                    Assert.InRange(obrys.Top, gornaKrawedz - el.NaddatekGornyRysunku() * skala - 2, gornaKrawedz + 2);
                    Assert.InRange(obrys.Bottom, gornaKrawedz + el.GetWysokoscElementuForDrawing() * skala - 2, gornaKrawedz + el.GetWysokoscElementuForDrawing() * skala + 2);
                }
                // If Distinct removes nothing, then no two shapes in the run share a name.
                Assert.Equal(nazwy.Count, nazwy.Distinct().Count());
            });
        }

        [Fact]
        public void ARightOpeningSlidingGateMovesTheTopViewsCentreLineOnTheFirstDrawAsOnARedraw()
        {
            program.Wykonaj(() =>
            {
                Odcinek odcinek = Budowa.NowyOdcinek(15);
                BramaPrzesuwna brama = Budowa.Nowy(new BramaPrzesuwna(true));
                brama.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekOtwierania).WartoscWybrana = WartosciWlasciwosciEnum.P;
                Budowa.Wstaw(brama, MiejsceWstawienia.RzednaPoPrawej, 6000);
                Budowa.Wypelnij(odcinek);

                // A pass of SzczegolyCtrl.WyrysujCalosc over the run: the centre line where it ends.
                double Rysuj()
                {
                    // Each pass builds new settings and a new view and starts the centre line at
                    // 500. The two results therefore differ only if drawing itself moves the line
                    // differently on the first pass.
                    WidokZGory widok = WidokZGory.CreateWidokZGoryInstance(WidokMainSetting.CreateWidokMainSettingInstance());
                    widok.PozycjaYSrodekWidokuZGory = 500;
                    foreach (Element el in odcinek.elementy)
                        widok.GetElement(el, 20 + el.Rzedna1 * 0.1, 0.1, odcinek.GetWymiarBMaxSlupaMaskujacego(el as BramaPrzesuwna), false);
                    return widok.PozycjaYSrodekWidokuZGory;
                }
                // The positions are compared to 6 decimal places.
                Assert.Equal(Rysuj(), Rysuj(), 6);
            });
        }
    }
}
