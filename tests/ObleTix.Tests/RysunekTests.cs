using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Rysunek;
using TelmeRo.Drawing;
using TelmeRo.ProjectClasses.Elementy;
using Xunit;

namespace ObleTix.Tests
{
    /// <summary>
    /// The drawing primitives and what the front view makes of them, and every pattern the
    /// service draws.
    /// </summary>
    public class RysunekTests(StartProgramuFixture program)
    {
        /// <summary>
        /// Parts place their drawn templates by mirroring them (Y up in the template, down on the
        /// screen) and moving them to their insertion point; the WPF shapes follow.
        /// </summary>
        [Fact]
        public void MovedScaledAndMirroredPrimitivesDrawWhereTheyWereMoved()
        {
            program.Wykonaj(() =>
            {
                var linia = new Linia(new Point(0, 0), new Point(10, 5));
                linia.OdbicieLustrzaneWzdluzOsiX();
                linia.TranslacjaOWektor(100, 200);
                var odcinek = (Line)linia.RysujWPF();
                Assert.Equal((100d, 200d, 110d, 195d), (odcinek.X1, odcinek.Y1, odcinek.X2, odcinek.Y2));
                linia.TranslacjaOSkale(2);
                linia.OdbicieLustrzaneWzdluzOsiY();
                Assert.Equal((new Point(-200, 400), new Point(-220, 390)), (linia.PktPocz, linia.PktKon));

                var luk = new Luk(new Point(0, 0), new Point(-6, 8), new Point(6, 8), 10, 0.93, 2.21, 1.29);
                luk.OdbicieLustrzaneWzdluzOsiX();
                luk.TranslacjaOWektor(50, 60);
                var figura = ((PathGeometry)((Path)luk.RysujWPF()).Data).Figures.Single();
                var segment = (ArcSegment)figura.Segments.Single();
                Assert.Equal(new Point(44, 52), figura.StartPoint);
                Assert.Equal(new Point(56, 52), segment.Point);
                Assert.Equal(new Size(10, 10), segment.Size);
                Assert.Equal(new Point(50, 60), luk.PktSr);

                // A shape moves with its cut-outs, which stay holes in the same path.
                var ksztalt = Prostokat(0, 0, 100, 50);
                ksztalt.DodajDoWyciecia(Prostokat(10, 10, 20, 20));
                ksztalt.OdbicieLustrzaneWzdluzOsiX();
                ksztalt.TranslacjaOWektor(1000, 500);
                var sciezka = (PathGeometry)((Path)ksztalt.RysujWPF()).Data;
                Assert.Equal(2, sciezka.Figures.Count);
                Assert.Equal(new Rect(1000, 450, 100, 50), sciezka.Bounds);
                Assert.Equal(new Rect(1010, 480, 10, 10), new PathGeometry(new[] { sciezka.Figures[1].Clone() }).Bounds);
            });
        }

        /// <summary>
        /// An arc as the parts give it (angles counter-clockwise, in radians), mirrored and scaled
        /// as they place it: its radius and its DXF angles follow its points.
        /// </summary>
        [Fact]
        public void AMirroredOrScaledArcDrawsThroughItsPoints()
        {
            program.Wykonaj(() =>
            {
                // A quarter arc about the origin from (10, 0) to (0, 10), 0 to 90 degrees.
                var luk = new Luk(new Point(0, 0), new Point(10, 0), new Point(0, 10), 10, 0, Math.PI / 2, Math.PI / 2);
                luk.OdbicieLustrzaneWzdluzOsiX();
                luk.TranslacjaOSkale(2);
                var segment = (ArcSegment)((PathGeometry)((Path)luk.RysujWPF()).Data).Figures.Single().Segments.Single();
                Assert.Equal(new Size(20, 20), segment.Size);
                var arc = (netDxf.Entities.Arc)luk.RysujDXF(new netDxf.DxfDocument()).Single();
                // Now from (20, 0) to (0, -20): counter-clockwise from -90 to 0 degrees.
                Assert.Equal((20d, -90d, 0d), (arc.Radius, arc.StartAngle, arc.EndAngle));
                luk.OdbicieLustrzaneWzdluzOsiY();
                arc = (netDxf.Entities.Arc)luk.RysujDXF(new netDxf.DxfDocument()).Single();
                // From (-20, 0) to (0, -20): 180 to 270 degrees.
                Assert.Equal((180d, 270d), (arc.StartAngle, arc.EndAngle));

                // Mirrored along Y alone, the arc turns counter-clockwise on screen.
                luk = new Luk(new Point(0, 0), new Point(10, 0), new Point(0, 10), 10, 0, Math.PI / 2, Math.PI / 2);
                luk.OdbicieLustrzaneWzdluzOsiY();
                segment = (ArcSegment)((PathGeometry)((Path)luk.RysujWPF()).Data).Figures.Single().Segments.Single();
                Assert.Equal(SweepDirection.Counterclockwise, segment.SweepDirection);

                // An arch's DXF centre is raised by its height, which scales too.
                var luk2 = new Luk(new Point(0, 0), new Point(-10, 0), new Point(10, 0), 10, 5);
                luk2.TranslacjaOSkale(2);
                Assert.Equal(10, ((netDxf.Entities.Arc)luk2.RysujDXF(new netDxf.DxfDocument()).Single()).Center.Y);
                // Mirrored along X, it is lowered as much.
                luk2.OdbicieLustrzaneWzdluzOsiX();
                Assert.Equal(-10, ((netDxf.Entities.Arc)luk2.RysujDXF(new netDxf.DxfDocument()).Single()).Center.Y);
            });
        }

        /// <summary>
        /// A dimension moved with the drawing measures the moved points.
        /// </summary>
        [Fact]
        public void AMovedDimensionExportsItsMovedPoints()
        {
            var wymiar = new ObleTix.RysunekWymiarowanie.WymiarLiniowy(new Point(0, 0), new Point(100, 20), 50);
            wymiar.TranslacjaOWektor(10, 5);
            var dxf = (netDxf.Entities.LinearDimension)wymiar.RysujDXF(new netDxf.DxfDocument()).Single();
            Assert.Equal((10d, 5d, 110d, 25d), (dxf.FirstReferencePoint.X, dxf.FirstReferencePoint.Y, dxf.SecondReferencePoint.X, dxf.SecondReferencePoint.Y));
        }

        /// <summary>
        /// The front view and the DXF export each read a pattern's primitives; a second read
        /// draws the end caps and connectors once, as the first.
        /// </summary>
        [Fact]
        public void APatternReadTwiceDrawsItsPartsOnce()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                foreach (var (element, wzor) in new (TelmeRo.ProjectClasses.Elementy.Element, string)[]
                         { (new Przeslo(true), "Trawertyn Plus"), (new Furtka(true), "Trawertyn Plus"), (new Furtka(true), "Szmaragd") })
                {
                    var xml = (XElement)program.NowyElement(element).ZwrocKonstruktorRysowaniaXML();
                    xml.Element("Wzor").Value = wzor;
                    xml.Element("RodzajOgrodzenia").Value = "NOFpionowe";
                    var ek = new SerwisOgrodzen().GetElementKonstrukcji(xml, wzor);
                    int ile = ek.GetListaPrymitywow().Count;
                    Assert.True(ile > 0, wzor);
                    Assert.Equal(ile, ek.GetListaPrymitywow().Count);
                }
            });
        }

        /// <summary>
        /// A custom letterbox is sent as "width;height" of the element's two sizes; a size with
        /// a fraction draws the wicket rather than throwing.
        /// </summary>
        [Fact]
        public void AWicketWithACustomLetterboxOfFractionalSizeDraws()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var xml = (XElement)program.NowyElement(new Furtka(true)).ZwrocKonstruktorRysowaniaXML();
                xml.Element("Wzor").Value = "Rubin 2";
                xml.Element("RodzajOgrodzenia").Value = "NOFpionowe";
                xml.Element("SkrzynkaNaListy").Value = "Inna";
                xml.Element("SkrzynkaNaListyInnaWymiary").Value = 300.5 + ";" + 400;
                var ek = new SerwisOgrodzen().GetElementKonstrukcji(xml, "Rubin 2");
                Assert.NotEmpty(ek.GetListaPrymitywow());
            });
        }

        /// <summary>
        /// An aluminium wicket's material list holds each stile and infill post once.
        /// </summary>
        [Fact]
        public void AluminiumWicketsListEachPartOnce()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var xml = (XElement)program.NowyElement(new Furtka(true)).ZwrocKonstruktorRysowaniaXML();
                foreach (string wzor in new[] { "MalachitAL100", "MalachitAL140" })
                {
                    xml.Element("Wzor").Value = wzor;
                    var czesci = new SerwisOgrodzen().GetElementKonstrukcji(xml, wzor).ListaElementowKonstrukcji;
                    Assert.Single(czesci, r => r.GetType().Name == "ProfilLewy");
                    Assert.Single(czesci, r => r.GetType().Name == "ProfilPrawy");
                    Assert.Equal(czesci.Count, czesci.Distinct().Count());
                }
            });
        }

        /// <summary>
        /// A pull handle is drawn from the wicket's insertion point: the sodalit handle's outline
        /// spans the wicket's height, and an aluminium 1400 handle on a tall wicket moves with the
        /// insertion point's Y.
        /// </summary>
        [Fact]
        public void AWicketsPullHandleFollowsItsHeightAndInsertionPoint()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var xml = (XElement)program.NowyElement(new Furtka(true)).ZwrocKonstruktorRysowaniaXML();
                xml.Element("RodzajOgrodzenia").Value = "NOFpionowe";
                xml.Element("Wzor").Value = "SodalitMD1";
                xml.Element("Wysokosc").Value = "1200";
                xml.Element("RodzajKlamki").Value = "antaba";
                var ek = new SerwisOgrodzen().GetElementKonstrukcji(xml, "SodalitMD1");
                Assert.Equal(BladRysowaniaWzoru.Brak, ek.BladWzoru);
                var obrys = ek.ListaElementowKonstrukcji.OfType<Antaba>().Single().GetListaPrymitywow()
                    .SelectMany(p => ((ObiektRysunkuZlozony)p).RysujWPF())
                    .Select(k => k is Line l ? new Rect(new Point(l.X1, l.Y1), new Point(l.X2, l.Y2)) : ((Path)k).Data.Bounds)
                    .Aggregate(Rect.Union);
                Assert.InRange(obrys.Height, 1199, 1201);

                xml.Element("Wysokosc").Value = "1800";
                xml.Element("RodzajKlamki").Value = "antaba1400";
                foreach (string wzor in new[] { "BerylAL", "TrawertynAL200" })
                {
                    xml.Element("Wzor").Value = wzor;
                    double[] y = new[] { "0;0", "0;100" }.Select(pkt =>
                    {
                        xml.SetElementValue("PktWstawienia", pkt);
                        return new SerwisOgrodzen().GetElementKonstrukcji(xml, wzor).ListaElementowKonstrukcji.OfType<Antaba>().Single().pktWstawienia.Y;
                    }).ToArray();
                    Assert.Equal(y[0] + 100, y[1], 6);
                }
            });
        }

        private static Ksztalt Prostokat(double x1, double y1, double x2, double y2)
        {
            var k = new Ksztalt(true);
            k.DodajDoObwiedni(new Linia(new Point(x1, y1), new Point(x2, y1)));
            k.DodajDoObwiedni(new Linia(new Point(x2, y1), new Point(x2, y2)));
            k.DodajDoObwiedni(new Linia(new Point(x2, y2), new Point(x1, y2)));
            k.DodajDoObwiedni(new Linia(new Point(x1, y2), new Point(x1, y1)));
            return k;
        }

        [Fact]
        public void FrontViewDrawsEachPrimitiveAsAShapeScaledAndPlacedAtTheElement()
        {
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var widok = WidokZPrzodu.CreateWidokZPrzoduInstance(WidokMainSetting.CreateWidokMainSettingInstance());
                var przeslo = program.NowyElement(new Przeslo(true));
                const double x = 50, skala = 0.1;

                int ileKsztaltow = WzorJantarTests.Ksztalty(WzorJantarTests.Konstrukcja(przeslo).GetListaPrymitywow()).Count;

                var elementy = widok.GetElement(przeslo, x, skala, false, false);

                // The pattern's shapes come first (names prefix + 0, 1, ...), each scaled by the
                // view's ratio and moved to the element.
                string prefix = "SYM_" + przeslo.Symbol + "_" + przeslo.UID + "_";
                var nazwy = Enumerable.Range(0, ileKsztaltow).Select(i => prefix + i).ToList();
                var ksztalty = elementy.OfType<Shape>().Where(r => nazwy.Contains(r.Name)).ToList();
                Assert.True(ileKsztaltow > 50);
                Assert.Equal(ileKsztaltow, ksztalty.Count);
                // A panel stands its assembly clearance in from the element's place.
                var macierz = new Matrix(skala, 0, 0, skala, x + przeslo.GetLuzMontazowy() * skala, widok.LiniaGornaElementu + przeslo.PolozenieY * skala);
                Assert.All(ksztalty, r => Assert.Equal(macierz, Assert.IsType<MatrixTransform>(r.RenderTransform).Matrix));
                Assert.Contains(ksztalty, r => r is Path);
            });
        }

        /// <summary>
        /// Every pattern name the service takes draws a panel of the default size (the database's
        /// Jantar panel, 2000 x 1500, within every pattern's range) without an exception.
        /// </summary>
        [Fact]
        public void EveryPatternDrawsADefaultPanel()
        {
            string[] wzory =
            {
                "Agat", "Malachit 100/P-20", "Malachit 80/P-40", "Malachit 60/P-40", "Malachit 120/P-20", "Opal", "Ametyst",
                "Beryl", "Jantar", "Jaspis", "Onyks", "Rubin 1", "Rubin 2", "Szafir 3", "Szmaragd", "Trawertyn", "Trawertyn MX",
                "Trawertyn MX Plus", "Trawertyn Plus", "Turkus", "MOF1F", "MOF2F", "MOF1G", "MOF2G", "KWARC", "Panele",
                "SystemUniwersalny", "BerylAL", "MalachitAL100", "MalachitAL140", "SodalitMD1", "SodalitMD3", "SodalitMD4",
                "SodalitMD7", "SodalitMD8", "TrawertynAL200", "TrawertynAL400",
            };
            program.Wykonaj(() =>
            {
                program.NowyProjektZOdcinkiem();
                var xml = (XElement)program.NowyElement(new Przeslo(true)).ZwrocKonstruktorRysowaniaXML();
                var bledy = new List<string>();
                foreach (string wzor in wzory)
                {
                    // As 003 sends it: the pattern name in the XML too, and the universal system's
                    // fence kind.
                    xml.Element("Wzor").Value = wzor;
                    xml.Element("RodzajOgrodzenia").Value = wzor == "SystemUniwersalny" ? wzor : "NOFpionowe";
                    try
                    {
                        var ek = new SerwisOgrodzen().GetElementKonstrukcji(xml, wzor);
                        var prymitywy = ek.GetListaPrymitywow();
                        foreach (var p in prymitywy)
                        {
                            if (p is ObiektRysunkuProsty prosty) prosty.RysujWPF();
                            else if (p is ObiektRysunkuZlozony zlozony) zlozony.RysujWPF();
                            else if (p is ObiektRysunkuRaster raster) raster.RysujWPF();
                        }
                        if (prymitywy.Count == 0)
                            bledy.Add(wzor + ": nothing drawn");
                        else if (ek.BladWzoru == BladRysowaniaWzoru.NieprawidloweParametryWejsciowe)
                            bledy.Add(wzor + ": out of its dimension range");
                    }
                    catch (System.Exception e)
                    {
                        bledy.Add(wzor + ": " + e.GetType().Name + " " + e.Message + e.StackTrace?.Split('\n').FirstOrDefault());
                    }
                }
                Assert.True(bledy.Count == 0, string.Join("\n", bledy));
            });
        }
    }
}
