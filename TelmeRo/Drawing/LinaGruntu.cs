/*
 * Builds the WPF shapes for the ground layers of a section drawing: an aqua reference line, a
 * green ground line, a brown measured-terrain profile with value labels, and underpinning
 * rectangles. Each method returns a new list of UIElements for the caller to place. Model units
 * map to canvas units as marginesPoczatkowy + x * ratioForDrawing horizontally and
 * LiniaGornaElementu + y * ratioForDrawing vertically, so LiniaGornaElementu must be set before
 * drawing. GetPoziomLiniiGruntu supplies the ground level that both the ground line and the
 * terrain profile use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Inne;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;

namespace TelmeRo.Drawing
{
    public class LinaGruntu
    {
        private readonly Brush BrushLiniaGruntu = Brushes.Green;
        private readonly CanvasDrawing canvasDrawing;

        private readonly WidokMainSetting widokMainSetting;
        private double liniaGornaElementu;

        public double LiniaGornaElementu
        {
            get => liniaGornaElementu;
            set => liniaGornaElementu = value;
        }

        private LinaGruntu(WidokMainSetting widokMainSetting)
        {
            this.widokMainSetting = widokMainSetting;
            this.canvasDrawing = CanvasDrawing.CreateCanvasDrawingInstance(widokMainSetting);
        }

        public static LinaGruntu CreateLinaGruntuInstance(WidokMainSetting widokMainSetting)
        {
            var instance = new LinaGruntu(widokMainSetting);
            return instance;
        }

        public List<UIElement> GetLiniaOdniesienia(double marginesPoczatkowy, double ratioForDrawing)
        {
            // Draws a horizontal line from the start margin to a fixed x of 3000; e.g.
            // LiniaGornaElementu 50, reference level 200 and ratio 0.1 put it at y 70.
            return new List<UIElement>()
            {
                canvasDrawing.GetLine(marginesPoczatkowy, liniaGornaElementu + widokMainSetting.PoziomOdniesieniaEtykietWysokosci * ratioForDrawing, 3000, liniaGornaElementu + widokMainSetting.PoziomOdniesieniaEtykietWysokosci * ratioForDrawing, Brushes.Aqua)
            };
        }

        private double GetPoziomLiniiGruntu(Odcinek odcinek, Element el)
        {
            double gruntEllVpozycja = 0;
            if (el is PortaLux)
            {
                // A PortaLux element's ground sits 60 units above its bottom edge, since
                // PolozenieY plus its height is the bottom and larger values lie lower on the
                // canvas.
                gruntEllVpozycja = el.PolozenieY + el.GetWysokoscElementuForDrawing() - 60; // PortaLux
            }
            else if (!el.IsSlupGruntowy())
            {
                // For other elements where IsSlupGruntowy is false, the ground lies below the
                // element bottom by the clearance, the part of the underpinning above ground and
                // the foundation height.
                gruntEllVpozycja = el.PolozenieY + el.GetWysokoscElementuForDrawing() + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Przeswit) + el.GetPomurowkaNadZiemia() + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu);
            }
            else
            {
                // Starting from double.MaxValue lets Math.Min take the next neighbour's level when
                // only that one exists. With both neighbours, the smaller value wins, which is the
                // line drawn higher.
                gruntEllVpozycja = double.MaxValue;
                // Neighbours are looked up by chainage and must be ElementNieSlup; any other type
                // becomes null through the as cast and is ignored.
                ElementNieSlup elPoprzedni = odcinek.GetElementPoprzedniRzedna(el) as ElementNieSlup;
                ElementNieSlup elNastepny = odcinek.GetElementNastepnyRzedna(el) as ElementNieSlup;
                if (elPoprzedni != null)
                {
                    gruntEllVpozycja = GetPoziomLiniiGruntu(odcinek, elPoprzedni);
                }
                if (elNastepny != null)
                {
                    gruntEllVpozycja = Math.Min(gruntEllVpozycja, GetPoziomLiniiGruntu(odcinek, elNastepny));
                }
                if (elPoprzedni == null && elNastepny == null)
                {
                    // With no usable neighbour, the level is the element's own PolozenieY plus the
                    // section's default Wysokosc.
                    gruntEllVpozycja = el.PolozenieY + odcinek.wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc).WartoscWybranaDouble;
                }
            }

            return gruntEllVpozycja;
        }

        public List<UIElement> GetLiniaGruntu(Odcinek odcinek, double marginesPoczatkowy, double ratioForDrawing)
        {
            return GetLiniaGruntu(odcinek, marginesPoczatkowy, ratioForDrawing, 0, odcinek.elementy.Count - 1, false, 0);
        }

        /// <summary>
        /// Draws elements pozOd to pozDo inclusive by indexing odcinek.elementy directly, so the
        /// range must lie inside the list. With an empty list the short overload passes pozDo -1
        /// and gets an empty result. Example: Rzedna1 500, korektaX 200, ratio 0.5 and margin 20
        /// give x 170.
        /// </summary>
        public List<UIElement> GetLiniaGruntu(Odcinek odcinek, double marginesPoczatkowy, double ratioForDrawing, int pozOd, int pozDo, bool dosunDoZera = true, double korektaX = 0)
        {
            List<UIElement> liniaGruntu = new List<UIElement>();

            for (int iPoz = pozOd; iPoz <= pozDo; iPoz++)
            {
                double x1 = odcinek.elementy[iPoz].Rzedna1 - korektaX;

                double gruntEllVpozycja = GetPoziomLiniiGruntu(odcinek, odcinek.elementy[iPoz]);

                liniaGruntu.Add(canvasDrawing.GetLine(marginesPoczatkowy + x1 * ratioForDrawing, LiniaGornaElementu + gruntEllVpozycja * ratioForDrawing, marginesPoczatkowy + (odcinek.elementy[iPoz].Rzedna2 - korektaX) * ratioForDrawing, LiniaGornaElementu + gruntEllVpozycja * ratioForDrawing, BrushLiniaGruntu, "", 3));

                // A vertical step is drawn at this element's Rzedna2 only when the next element's
                // ground level differs; equal levels leave the horizontal pieces simply joined.
                Element nextEl = odcinek.GetElementNastepnyRzedna(odcinek.elementy[iPoz]);
                if (nextEl != null)
                {
                    double nextGruntEllVpozycja = GetPoziomLiniiGruntu(odcinek, nextEl);
                    if (gruntEllVpozycja != nextGruntEllVpozycja)
                    {
                        liniaGruntu.Add(canvasDrawing.GetLine(marginesPoczatkowy + (odcinek.elementy[iPoz].Rzedna2 - korektaX) * ratioForDrawing, LiniaGornaElementu + gruntEllVpozycja * ratioForDrawing, marginesPoczatkowy + (odcinek.elementy[iPoz].Rzedna2 - korektaX) * ratioForDrawing, LiniaGornaElementu + nextGruntEllVpozycja * ratioForDrawing, BrushLiniaGruntu, "", 3));
                    }
                }
            }
            return liniaGruntu;
        }

        public List<UIElement> GetLiniaTerenuZPomiaru(Odcinek odcinek, double marginesPoczatkowy, double ratioForDrawing)
        {
            return GetLiniaTerenuZPomiaru(odcinek, marginesPoczatkowy, ratioForDrawing, 0);
        }

        /// <summary>
        /// Draws the measured terrain relative to the ground level of the element locked at zero.
        /// Each measurement's Wysokosc is subtracted, so positive values plot above that line.
        /// Nothing is drawn when there are no measurements or no such element.
        /// </summary>
        public List<UIElement> GetLiniaTerenuZPomiaru(Odcinek odcinek, double marginesPoczatkowy, double ratioForDrawing, double korektaX = 0, double SzerokoscCalkowita = 0)
        {
            List<UIElement> liniaGruntu = new List<UIElement>();

            Element mostLeftSlupGruntowy = TelmeRo.ProjectClasses.ProjektService.projekt.obrys.getElementLockedAtZero(odcinek);

            if (odcinek.PomiaryTerenu.Count > 0 && mostLeftSlupGruntowy != null)
            {
                double gruntEllVpozycja = GetPoziomLiniiGruntu(odcinek, mostLeftSlupGruntowy);

                // Sorting a copy by chainage leaves odcinek.PomiaryTerenu in its own order while
                // the segments here run left to right.
                List<PomiarTerenu> pomiaryKopia = new List<PomiarTerenu>(odcinek.PomiaryTerenu.OrderBy(i => i.Rzedna));

                // SzerokoscCalkowita 0 means no clipping: every measurement is drawn at its own
                // chainage and korektaX is ignored. Otherwise only the window from korektaX to
                // SzerokoscCalkowita is drawn, shifted left by korektaX.
                if (SzerokoscCalkowita == 0)
                {
                    for (int i = 0; i < pomiaryKopia.Count; i++)
                    {
                        double x1 = marginesPoczatkowy + pomiaryKopia[i].Rzedna * ratioForDrawing;
                        // E.g. LiniaGornaElementu 50, ground level 300, Wysokosc 20 and ratio 0.5
                        // give y = 50 + 280 * 0.5 = 190.
                        double y1 = LiniaGornaElementu + (gruntEllVpozycja - pomiaryKopia[i].Wysokosc) * ratioForDrawing;

                        if (i < pomiaryKopia.Count - 1)
                        {
                            liniaGruntu.Add(canvasDrawing.GetLine(x1, y1, marginesPoczatkowy + pomiaryKopia[i + 1].Rzedna * ratioForDrawing, LiniaGornaElementu + (gruntEllVpozycja - pomiaryKopia[i + 1].Wysokosc) * ratioForDrawing, Brushes.Brown, "", 2));
                        }

                        // The label's width budget scales with the drawing ratio, and the label
                        // offsets this anchor itself whenever pktWstawienia is read.
                        var etWysokosc = new EtykietaWysokosci(pomiaryKopia[i].Wysokosc.ToString(), widokMainSetting.SzerokoscEtykietyWysokosci * ratioForDrawing)
                        {
                            pktWstawienia = new Point(x1, y1)
                        };

                        liniaGruntu.Add(etWysokosc);
                    }
                }
                else
                {

                    var nesesseryPoints = GetNesesseryPointS(pomiaryKopia, korektaX, SzerokoscCalkowita);
                    for (int i = 0; i < nesesseryPoints.Count; i++)
                    {
                        double x1 = marginesPoczatkowy + nesesseryPoints[i].Key * ratioForDrawing - korektaX * ratioForDrawing;
                        double y1 = LiniaGornaElementu + (gruntEllVpozycja - nesesseryPoints[i].Value) * ratioForDrawing;

                        if (i < nesesseryPoints.Count - 1)
                        {
                            double x2 = marginesPoczatkowy + nesesseryPoints[i + 1].Key * ratioForDrawing - korektaX * ratioForDrawing;
                            double y2 = LiniaGornaElementu + (gruntEllVpozycja - nesesseryPoints[i + 1].Value) * ratioForDrawing;
                            liniaGruntu.Add(canvasDrawing.GetLine(x1, y1, x2, y2, Brushes.Brown, "", 2));
                        }

                        var etWysokosc = new EtykietaWysokosci(nesesseryPoints[i].Value.ToString(), widokMainSetting.SzerokoscEtykietyWysokosci * ratioForDrawing)
                        {
                            pktWstawienia = new Point(x1, y1)
                        };

                        liniaGruntu.Add(etWysokosc);
                    }
                }
            }
            return liniaGruntu;
        }

        /// <summary>
        /// Clips sorted measurements to the window from start to end and interpolates linearly at
        /// an edge that no measurement hits exactly, rounding interpolated values to one decimal.
        /// Points before start are skipped; if every point lies before start, the result is empty.
        /// Example: points (0,10), (10,20) and (30,5) with start 4 and end 20 give (4,14), (10,20)
        /// and (20,12.5).
        /// </summary>
        private List<KeyValuePair<double, double>> GetNesesseryPointS(List<PomiarTerenu> listPomiarow, double start, double end)
        {
            List<KeyValuePair<double, double>> nesesseryPointS = new List<KeyValuePair<double, double>>();
            for (int i = 0; i < listPomiarow.Count; i++)
            {
                if (listPomiarow[i].Rzedna == start)
                {
                    nesesseryPointS.Add(new KeyValuePair<double, double>(listPomiarow[i].Rzedna, listPomiarow[i].Wysokosc));
                }
                else if (listPomiarow[i].Rzedna > start && listPomiarow[i].Rzedna <= end)
                {
                    // Before the first in-window point, when an earlier point exists, the value
                    // interpolated at start is inserted at index 0.
                    if (nesesseryPointS.Count == 0 && i > 0)
                    {
                        double x1 = listPomiarow[i - 1].Rzedna;
                        double y1 = listPomiarow[i - 1].Wysokosc;
                        double x2 = listPomiarow[i].Rzedna;
                        double y2 = listPomiarow[i].Wysokosc;
                        // This equals y1 + slope * (start - x1), the height at start on the line
                        // through the previous and current points.
                        double P = (y1 - y2) / (x1 - x2) * start + (y1 - (y1 - y2) / (x1 - x2) * x1);
                        nesesseryPointS.Insert(0, new KeyValuePair<double, double>(start, Math.Round(P, 1)));
                    }

                    nesesseryPointS.Add(new KeyValuePair<double, double>(listPomiarow[i].Rzedna, listPomiarow[i].Wysokosc));
                    if (listPomiarow[i].Rzedna == end)
                    {
                        break;
                    }
                }
                else if (listPomiarow[i].Rzedna == end)
                {
                    nesesseryPointS.Add(new KeyValuePair<double, double>(listPomiarow[i].Rzedna, listPomiarow[i].Wysokosc));
                    break;
                }
                else if (listPomiarow[i].Rzedna > end) //jeli za zakresem to
                {
                    // If even the first measurement lies past end, the window gets a single point
                    // at start carrying that measurement's height.
                    if (i == 0)
                    {
                        if (nesesseryPointS.Count == 0)
                        {
                            nesesseryPointS.Add(new KeyValuePair<double, double>(start, listPomiarow[i].Wysokosc)); // wysokosci takie jak na pocztku przedzialu
                        }
                        break;
                    }

                    double x1 = listPomiarow[i - 1].Rzedna;
                    double y1 = listPomiarow[i - 1].Wysokosc;
                    double x2 = listPomiarow[i].Rzedna;
                    double y2 = listPomiarow[i].Wysokosc;

                    if (nesesseryPointS.Count == 0)
                    {
                        double P = (y1 - y2) / (x1 - x2) * start + (y1 - (y1 - y2) / (x1 - x2) * x1);
                        nesesseryPointS.Add(new KeyValuePair<double, double>(start, Math.Round(P, 1)));
                    }

                    // The segment crosses end, so the interpolated height at end closes the window
                    // and the walk stops.
                    double P1 = (y1 - y2) / (x1 - x2) * end + (y1 - (y1 - y2) / (x1 - x2) * x1);
                    nesesseryPointS.Add(new KeyValuePair<double, double>(end, Math.Round(P1, 1)));
                    break;
                }
            }
            return nesesseryPointS;
        }

        public List<UIElement> GetPodmurowki(List<Element> elementy, double marginesPoczatkowy, double ratioForDrawing)
        {
            List<UIElement> elementsList = new List<UIElement>();

            foreach (Element element in elementy)
            {
                if (element.HasPodmurowka())
                {
                    // Despite the name, this holds the rectangle's top y: the element bottom plus
                    // the clearance, scaled and offset like the other layers.
                    double xPodmurowki = LiniaGornaElementu + (element.PolozenieY + element.GetWysokoscElementuForDrawing() + element.GetPrzeswit()) * ratioForDrawing;

                    double wysokoscPodmurowki = 200 * ratioForDrawing;
                    // WymiarPodmurowki is read as text split on 'x'. The first part, with
                    // underscores removed, gives the height, so "30x40" at ratio 0.5 gives 15.
                    // double.Parse follows the current culture and throws if that part isn't a
                    // number.
                    string[] wysokoscSzerokoscPodmurowki = element.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki).WartoscWybrana.ToString().Split('x');
                    if (wysokoscSzerokoscPodmurowki.Length > 0)
                    {
                        wysokoscPodmurowki = double.Parse(wysokoscSzerokoscPodmurowki[0].Replace("_", string.Empty)) * ratioForDrawing;
                    }

                    string tag = string.Format("POD_{0}_{1}", element.Symbol, element.UID);
                    elementsList.Add(canvasDrawing.GetRectangle(marginesPoczatkowy + element.Rzedna1 * ratioForDrawing, xPodmurowki, element.GetSzerokoscElementu() * ratioForDrawing, wysokoscPodmurowki, widokMainSetting.BrushMain, Brushes.GhostWhite, tag, 1));
                }
            }

            return elementsList;
        }
    }
}
