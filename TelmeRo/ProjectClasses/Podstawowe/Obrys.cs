/*
 * Keeps a fence outline as a list of straight segments, each labelled with a single capital
 * letter, together with the symbol of the active segment and a few drawing settings. Adding or
 * deleting a segment first turns segments so that connected ones meet end to start. It then
 * relabels every chain of connected segments with consecutive letters from A, so letter and list
 * order follow the chains. Forward and backward walks over matching start and end points drive the
 * closed-outline checks, the next and previous active segment, element order across segment
 * borders, and elevation sums from the element locked at zero. FillWithDefaults builds a new
 * element's property values from the active segment's default properties, so an active segment
 * that exists is required. Copy and LoadFromCopy copy the segment list so outline state can be
 * saved and restored.
 */
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using System.Linq;
using TelmeRo.ProjectClasses.Elementy;
using System;
using TelmeRo.SystemExtension;
using TelmeRo.WlasciwosciClasses;
using TelmeRo.Controls;
using ObleTix;
using static TelmeRo.SystemExtension.PointExtension;
using ObleTix.Konstrukcje;
using static TelmeRo.ProjectClasses.Elementy.Element;
using System.ComponentModel;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    public class Obrys
    {
        /// <summary>
        /// Segments of the outline. After PrzeliterujOdcinki the list is sorted by symbol, and
        /// GetAbsoluteElevationOther compares positions in it as chain order.
        /// </summary>
        [XmlArrayItem(typeof(Odcinek))]
        public List<Odcinek> odcinki = new List<Odcinek>();

        /// <summary>
        /// Symbol of the active segment, or empty when none is active. Renumbering moves it to the
        /// segment's new letter, and clears it when that segment is gone.
        /// </summary>
        public string aktywnyOdcinek = string.Empty;

        [XmlElement]
        public bool widocznoscDomku = true;
        [XmlElement]
        public string domekName;
        [XmlElement]
        public int rotationDomek;
        [XmlElement]
        private bool poziomOdniesieniaWGornejLinii = true;
        public bool PoziomOdniesieniaWGornejLinii { get { return poziomOdniesieniaWGornejLinii; } set { poziomOdniesieniaWGornejLinii = value; } }
        public Obrys()
        {
            this.domekName = "domek.png";
            odcinki = new List<Odcinek>();
        }

        /// <summary>
        /// Looks a segment up by symbol through GetOdcinek, so case is ignored ("b" finds "B"), and
        /// an unknown symbol gives null.
        /// </summary>
        public Odcinek this[string symbolOdcinka]
        {
            get { return GetOdcinek(symbolOdcinka); }
        }


        /// <summary>
        /// Symbols are single characters counted up from 'A', so a new segment is allowed only
        /// while the next symbol is at most 'Z'. When 'Z' is taken the next code is 91, the
        /// character '[', and the answer is false. On an empty outline the next symbol is "A" and
        /// the answer is true.
        /// </summary>
        public bool CzyMoznaDodacOdcinekZeWzgleduNaIlosc()
        {
            string sym = GetSymbolForNowyOdcinek();
            if (sym.ToCharArray()[0] > 'Z')
                return false;
            return true;
        }

        /// <summary>
        /// Method DodajOdcinek(Point pktStart, Point pktEnd)
        /// returns string symbol dodanego odcinka
        /// </summary>     
        public string DodajOdcinek(Point pktStart, Point pktEnd)
        {
            // The segment is turned first so that czyStronaZewnetrznaOdSrodkaFormy reports its
            // normal side as outward; otherwise its two points are swapped.
            if (!czyStronaZewnetrznaOdSrodkaFormy(pktStart, pktEnd))
            {
                Point tem = pktStart;
                pktStart = pktEnd;
                pktEnd = tem;
            }
            string result = GetSymbolForNowyOdcinek();
            Odcinek odcinekDoDodania = new Odcinek
            {
                pktStart = pktStart,
                pktEnd = pktEnd,
                Symbol = GetSymbolForNowyOdcinek(),
                SystemOgrodzen = ProjektService.projekt.SystemOgrodzen
            };
            odcinekDoDodania.InitWlasciwosciDomyslne();
            odcinekDoDodania.PropertyChanged += OdcDoDodania_PropertyChanged;

            // The direction is then aligned with the existing segments. A new start on an existing
            // start, or a new end on an existing end, means the ends clash, so the segment is
            // reversed. Each reversal assigns from the pktStart and pktEnd parameters, so several
            // matches give the same reversed result instead of toggling it back. End-to-start and
            // start-to-end contacts are already in chain order and are left alone.
            foreach (Odcinek odc in odcinki)
            {
                if (odcinekDoDodania.pktStart == odc.pktStart)
                {
                    odcinekDoDodania.pktStart = pktEnd;
                    odcinekDoDodania.pktEnd = pktStart;
                }
                else if (odcinekDoDodania.pktStart == odc.pktEnd)
                {
                    //prawidłowe, zostaw bez zmiany
                }
                else if (odcinekDoDodania.pktEnd == odc.pktEnd)
                {
                    odcinekDoDodania.pktStart = pktEnd;
                    odcinekDoDodania.pktEnd = pktStart;
                }
                else if (odcinekDoDodania.pktEnd == odc.pktStart)
                {
                    //prawidłowe, zostaw bez zmiany
                }
            }
            // Renumbering after the add also runs SkontrolujStartPointEndPoint over the whole
            // outline and gives each chain consecutive letters.
            odcinki.Add(odcinekDoDodania);
            PrzeliterujOdcinki();
            // Every segment of the new segment's chain takes the largest absolute label reference
            // level in the outline. The list holds at least the new segment here, so Max has a
            // value.
            ustawPoziomOdniesieniaOdcinkowPolaczonych(odcinekDoDodania, odcinki.Max(o => Math.Abs(o.PoziomOdniesieniaEtykietWysokosci)));
            return result;
        }

        /// <summary>
        /// Decides whether the left-hand normal of the direction stP to endP points away from the
        /// fixed point (25, 17). It compares the distance from that point to the segment midpoint
        /// with the distance to the midpoint moved one unit along the normal, and returns true when
        /// the moved point is not closer. Example: (0,0) to (10,0) has normal (0,1); the midpoint
        /// (5,0) is about 26.25 away and the moved point (5,1) about 25.61, so the result is false
        /// and DodajOdcinek swaps the points.
        /// </summary>
        public bool czyStronaZewnetrznaOdSrodkaFormy(Point stP, Point endP)
        {
            int obszarX = 25;
            int obszarY = 17;
            double dlY = endP.Y - stP.Y;
            double dlX = endP.X - stP.X;
            Point wektorPoprzeczny = new Point();
            double dlWekPoprzecznego = Math.Sqrt(Math.Pow(dlY, 2) + Math.Pow(dlX, 2));
            // The normal (-dy, dx) divided by the length is a unit vector. For a zero-length
            // segment the length is 0, both parts are NaN, both distances are NaN, the comparison
            // is false and the method returns true.
            wektorPoprzeczny.X = (-1 * dlY) / dlWekPoprzecznego;
            wektorPoprzeczny.Y = (1 * dlX) / dlWekPoprzecznego;
            Point pktSrodkowy = new Point();
            pktSrodkowy.X = (stP.X + endP.X) / 2;
            pktSrodkowy.Y = (stP.Y + endP.Y) / 2;
            Point Pkt1 = new Point();
            Pkt1.X = pktSrodkowy.X + wektorPoprzeczny.X;
            Pkt1.Y = pktSrodkowy.Y + wektorPoprzeczny.Y;
            double dlugosc1 = Math.Sqrt(Math.Pow(obszarX - (Pkt1.X), 2) + Math.Pow(obszarY - (Pkt1.Y), 2));
            double dlugosc2 = Math.Sqrt(Math.Pow(obszarX - (pktSrodkowy.X), 2) + Math.Pow(obszarY - (pktSrodkowy.Y), 2));

            if (dlugosc2 > dlugosc1)
                return false;
            else
                return true;
        }

        private void OdcDoDodania_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Method PrzeliterujOdcinki()
        /// poprawia ewentualne błędy literowe. takie jak brak liter w zwiazku z usunieciem lub przesunięcie litery wstecz.
        /// poprawia ewentualne błędy literowe wynikajace z blednego wprowadzenie odcinka przez uzytkownika. takie jak odwrotne wstawienie punktu start i point w kazdym odcinku.
        /// jezeli odcink byl zaznaczony przy usunewciu lub innej modyfikacji literowej jest odnajdywany.
        ///
        /// </summary> 
        private void PrzeliterujOdcinki()
        {
            // With no segments nothing can be active, so the active symbol is cleared and nothing
            // else is done.
            if (this.odcinki.Count == 0)
            {
                this.aktywnyOdcinek = string.Empty;
                return;
            }

            // Directions are fixed first, because the chain walks below follow end-to-start links
            // only.
            SkontrolujStartPointEndPoint();

            // Letters are handed out in chain order: for each segment not yet mapped, its whole
            // chain is listed from the chain's first start point, and each member gets the next
            // letter. Example: a chain of three segments and a separate chain of two become A, B,
            // C and D, E, whatever letters they had before.
            int startChar = 'A';
            // powtorzone holds the old symbols already mapped, so members of a chain that was
            // already listed are not walked again.
            List<string> powtorzone = new List<string>();
            Dictionary<string, string> odwzorowanie = new Dictionary<string, string>();
            foreach (Odcinek odcinek in odcinki)
            {
                if (!powtorzone.Contains(odcinek.Symbol))
                {
                    List<Odcinek> polaczone = ZnajdzOdcinkiPolaczoneZeSoba(odcinek.Symbol);
                    foreach (Odcinek each in polaczone)
                    {
                        odwzorowanie.Add(each.Symbol, GetSymbol(startChar++));
                        powtorzone.Add(each.Symbol);
                    }
                }
            }

            //przepisz znaki
            if (odwzorowanie.Count > 0)
            {
                // Every segment then takes its new symbol from the map built above.
                foreach (Odcinek odcinek in odcinki)
                {
                    odcinek.Symbol = odwzorowanie[odcinek.Symbol];
                }
            }

            // Sorting by the new symbol makes list order follow the chains, which
            // GetAbsoluteElevationOther relies on when it compares list positions.
            odcinki = odcinki.OrderBy(r => r.Symbol).ToList<Odcinek>();
            // The selection moves to the active segment's new letter. If its old symbol is not in
            // the map, for example because the segment was deleted, the selection is cleared.
            if (odwzorowanie.ContainsKey(aktywnyOdcinek))
            {
                this.aktywnyOdcinek = odwzorowanie[aktywnyOdcinek];
            }
            else
            {
                aktywnyOdcinek = string.Empty;
            }
            return;
        }

        /// <summary>
        /// Method SkontrolujStartPointEndPoint()
        /// poprawia ewentualne błędy wynikajace z blednego wprowadzenie odcinka przez uzytkownika. takie jak odwrotne wstawienie punktu start i point w kazdym odcinku.
        ///
        /// </summary> 
        public void SkontrolujStartPointEndPoint()
        {
            List<string> symboleJuzPrzejrzane = new List<string>();
            // With zero or one segment there is no neighbour to compare, so nothing changes.
            if (this.odcinki.Count <= 1)
                return;
            // The walk starts at the first segment. At each step it looks for another segment that
            // starts where this one starts or ends where this one ends. Such a head-to-head or
            // tail-to-tail contact means the neighbour runs the wrong way, so the neighbour is
            // flipped with ZamienPunkty and the walk moves on to it.
            Odcinek odcinek = this.odcinki[0];
            while (odcinek != null)
            {
                symboleJuzPrzejrzane.Add(odcinek.Symbol);
                Odcinek odcinekStartPoint = GetOdcinekStartPoint(odcinek.pktStart, odcinek.Symbol);
                Odcinek odcinekEndPoint = GetOdcinekEndPoint(odcinek.pktEnd, odcinek.Symbol);

                //w pierwszej kolejnosci realizacja przejscia po licznych nie przejerzannych odcinkach

                if (odcinekEndPoint != null && !symboleJuzPrzejrzane.Contains(odcinekEndPoint.Symbol))
                {
                    odcinekEndPoint.ZamienPunkty();
                    odcinek = odcinekEndPoint;
                    continue;
                }
                if (odcinekStartPoint != null && !symboleJuzPrzejrzane.Contains(odcinekStartPoint.Symbol))
                {
                    odcinekStartPoint.ZamienPunkty();
                    odcinek = odcinekStartPoint;
                    continue;
                }
                // When neither neighbour is unvisited, the walk jumps to an unvisited segment. The
                // loop keeps the last such segment in list order, and the walk ends once every
                // symbol has been visited.
                odcinek = null;
                foreach (Odcinek each in odcinki)
                {
                    if (!symboleJuzPrzejrzane.Contains(each.Symbol))
                        odcinek = each;
                }
            }
        }

        /// <summary>
        /// Another segment whose start coincides with p by Identyczny, skipping the segment named
        /// symbolAktualnego. Returns the first match in list order, or null.
        /// </summary>
        private Odcinek GetOdcinekStartPoint(Point p, string symbolAktualnego)
        {
            IEnumerable<Odcinek> result = odcinki.Where(r => r.pktStart.Identyczny(p) && !r.Symbol.Equals(symbolAktualnego));
            if (result.Any() == false)
                return null;
            return result.First();
        }


        /// <summary>
        /// Like GetOdcinekStartPoint, but it matches end points instead of start points.
        /// </summary>
        private Odcinek GetOdcinekEndPoint(Point p, string symbolAktualnego)
        {
            IEnumerable<Odcinek> result = odcinki.Where(r => r.pktEnd.Identyczny(p) && !r.Symbol.Equals(symbolAktualnego));
            if (result.Any() == false)
                return null;
            return result.First();
        }


        /// <summary>
        /// Returns the chain that contains the segment with this symbol, listed from the chain's
        /// first segment onward.
        /// </summary>
        private List<Odcinek> ZnajdzOdcinkiPolaczoneZeSoba(string symbol)
        {
            Odcinek odcinekASymbolem = GetOdcinek(symbol);
            Point p = ZnajdzPoczatkowyStartPoint(odcinekASymbolem);

            return GetListaOdcinkowPolaczonych(p);
        }

        /// <summary>
        /// Follows a chain forward: it starts at the segment whose start is pktStart, then keeps
        /// taking the segment that starts at the current end. It stops at an open end or when it
        /// would revisit a segment, so a closed outline is listed once.
        /// </summary>
        private List<Odcinek> GetListaOdcinkowPolaczonych(Point pktStart)
        {
            List<Odcinek> resultList = new List<Odcinek>();
            Odcinek odc = GetOdcinek(pktStart);
            while (odc != null)
            {
                if (odc != null)
                    resultList.Add(odc);
                odc = GetOdcinekNastepny(odc.pktEnd);
                if (odc != null && resultList.Where(r => r.Symbol.Equals(odc.Symbol)).Any())
                    odc = null;
            }
            return resultList;
        }

        /// <summary>
        /// Looks the segment up by symbol and passes it to the overload below.
        /// </summary>
        public Point ZnajdzPoczatkowyStartPoint(string symbolOdcinka)
        {
            Odcinek p = GetOdcinek(symbolOdcinka);
            return ZnajdzPoczatkowyStartPoint(p);
        }

        public Point ZnajdzPoczatkowyStartPoint(Odcinek odcinek)
        {
            Point result = new Point();
            // sprawdz czy dany odcinek znajduje sie w obrysie zamknietym
            //jesli tak, nalezy zwrócic Point StartPoint odcinka zawierajacego minimalny symbol spośród odcinków zawartych w tym obrysie zamknietym
            if (CzyOdcinkiTworzaObrysZamkniety(odcinek.Symbol))
            {
                List<Odcinek> odcinkiSkladajaceSieNaObrys = GetOdcinkiObrysuZamknietego(odcinek.Symbol);
                string minSymbol = odcinkiSkladajaceSieNaObrys.Min(r => r.Symbol);
                result = odcinkiSkladajaceSieNaObrys.Where(r => r.Symbol.Equals(minSymbol)).First().pktStart;
            }
            else
            {
                // For an open chain the walk goes backwards through segments that end at the
                // current start and keeps the last start seen. It stops where no segment ends
                // there, or when a segment repeats. Example: for the chain A→B→C asked from C, it
                // steps to B, then to A, and returns A's start.
                List<string> przejrzaneSymbolodcinka = new List<string>();

                while (odcinek != null)
                {
                    if (odcinek != null)
                    {
                        result = odcinek.pktStart;
                        przejrzaneSymbolodcinka.Add(odcinek.Symbol);
                    }
                    odcinek = GetOdcinekPoprzedni(odcinek.pktStart);
                    if (odcinek != null && przejrzaneSymbolodcinka.Contains(odcinek.Symbol))
                        odcinek = null;
                }
            }
            return result;
        }

        /// <summary>
        /// The next free symbol is the highest GetSymbolNumber over all segments plus one, cast to
        /// a character: with 67 as the highest the result is 68, "D". An empty outline starts at
        /// "A". Gaps below the highest letter are not filled here; after PrzeliterujOdcinki the
        /// letters run from A without gaps.
        /// </summary>
        public string GetSymbolForNowyOdcinek()
        {
            if (odcinki.Count == 0)
                return "A";

            char result = (char)(int.Parse(odcinki.Max(r => r.GetSymbolNumber()).ToString()) + 1);
            return result.ToString();
        }

        /// <summary>
        /// Turns a character code into a one-letter string; for example, 65 gives "A".
        /// </summary>
        public string GetSymbol(int litera)
        {
            char result = (char)(litera);
            return result.ToString();
        }

        /// <summary>
        /// Collects the endpoints of all segments whose X equals pkt.X or whose Y equals pkt.Y
        /// exactly, into a new list that replaces the one passed in. A point can appear more than
        /// once, for example a corner shared by two segments, or an endpoint that matches both
        /// coordinates. Returns whether anything was found.
        /// </summary>
        public bool CzyKtorasZeWspolrzednychSiePokrywa(Point pkt, ref List<Point> pktToSelect)
        {
            pktToSelect = new List<Point>();
            IEnumerable<Odcinek> temp1 = odcinki.Where(r => r.pktStart.X.Equals(pkt.X));
            if (temp1.Any())
            {
                pktToSelect.AddRange(temp1.Select(r => r.pktStart).ToList<Point>());
            }
            temp1 = odcinki.Where(r => r.pktEnd.X.Equals(pkt.X));
            if (temp1.Any())
            {
                pktToSelect.AddRange(temp1.Select(r => r.pktEnd).ToList<Point>());
            }
            temp1 = odcinki.Where(r => r.pktStart.Y.Equals(pkt.Y));
            if (temp1.Any())
            {
                pktToSelect.AddRange(temp1.Select(r => r.pktStart).ToList<Point>());
            }
            temp1 = odcinki.Where(r => r.pktEnd.Y.Equals(pkt.Y));
            if (temp1.Any())
            {
                pktToSelect.AddRange(temp1.Select(r => r.pktEnd).ToList<Point>());
            }
            return pktToSelect.Count > 0;
        }

        /// <summary>
        /// The argument is upper-cased and then compared exactly, so stored symbols are expected in
        /// upper case. Returns the first match in list order, or null.
        /// </summary>
        public Odcinek GetOdcinek(string symbol)
        {
            IEnumerable<Odcinek> temp = odcinki.Where(r => r.Symbol.Equals(symbol.ToUpper()));
            if (temp.Any())
                return temp.First();
            return null;
        }

        /// <summary>
        /// Null when nothing is active or when the active symbol no longer names a segment.
        /// </summary>
        public Odcinek GetAktywnyOdcinek()
        {
            return GetOdcinek(aktywnyOdcinek);
        }

        /// <summary>
        /// The segment whose start coincides with startPoint by Identyczny; the first in list
        /// order, or null.
        /// </summary>
        public Odcinek GetOdcinek(Point startPoint)
        {
            IEnumerable<Odcinek> temp = odcinki.Where(r => r.pktStart.Identyczny(startPoint));
            if (temp.Any())
                return temp.First();
            return null;
        }

        /// <summary>
        /// The segment that ends exactly at p (Point.Equals, with no tolerance), which is the one
        /// before p in chain order.
        /// </summary>
        public Odcinek GetOdcinekPoprzedni(Point p)
        {
            IEnumerable<Odcinek> temp = odcinki.Where(r => r.pktEnd.Equals(p));
            if (temp.Any())
                return temp.First();
            return null;
        }

        /// <summary>
        /// The segment before the named one. The symbol must exist, because its start point is read
        /// without a check.
        /// </summary>
        public Odcinek GetOdcinekPoprzedni(string symbol)
        {
            Odcinek temp = GetOdcinek(symbol);
            return GetOdcinekPoprzedni(temp.pktStart);
        }

        /// <summary>
        /// The segment that starts exactly at p, which is the one after p in chain order.
        /// </summary>
        public Odcinek GetOdcinekNastepny(Point p)
        {
            IEnumerable<Odcinek> temp = odcinki.Where(r => r.pktStart.Equals(p));
            if (temp.Any())
                return temp.First();
            return null;
        }

        /// <summary>
        /// The segment after the named one, found from its end point.
        /// </summary>
        public Odcinek GetOdcinekNastepny(string symbol)
        {
            Odcinek temp = GetOdcinek(symbol);
            return GetOdcinekNastepny(temp.pktEnd);
        }

        /// <summary>
        /// Follows the chain forward from this segment and answers true as soon as some segment
        /// ends at the first segment's start. It answers false for an unknown symbol, at an open
        /// end, and when the walk enters a loop that does not pass through the first segment.
        /// </summary>
        public bool CzyOdcinkiTworzaObrysZamkniety(string symbol)
        {
            Odcinek odcinek = this.GetOdcinek(symbol);
            if (odcinek == null)
                return false;
            Point pktStart = odcinek.pktStart;
            List<Odcinek> przejrzane = new List<Odcinek>();
            while (odcinek != null)
            {
                if (odcinek.pktEnd == pktStart)
                    return true;
                przejrzane.Add(odcinek);
                odcinek = GetOdcinekNastepny(odcinek.pktEnd);
                if (odcinek != null && przejrzane.Contains(odcinek))
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Lists segments forward from this one up to the segment that ends at its start. In this
        /// class it is called only after CzyOdcinkiTworzaObrysZamkniety returned true. On an open
        /// chain it returns the segments up to the open end.
        /// </summary>
        public List<Odcinek> GetOdcinkiObrysuZamknietego(string symbol)
        {
            List<Odcinek> przejrzaneOdcinki = new List<Odcinek>();
            Odcinek odcinek = this.GetOdcinek(symbol);
            if (odcinek == null)
                return przejrzaneOdcinki;
            Point pktStart = odcinek.pktStart;
            while (odcinek != null)
            {
                if (odcinek != null)
                    przejrzaneOdcinki.Add(odcinek);
                if (odcinek.pktEnd == pktStart)
                    return przejrzaneOdcinki;
                odcinek = GetOdcinekNastepny(odcinek.pktEnd);
            }
            return przejrzaneOdcinki;
        }

        /// <summary>
        /// True when more than one segment has an endpoint at p by Identyczny. Each segment is
        /// counted once, even if both its ends match.
        /// </summary>
        public bool CzyZPunktuWychodzaDwaOdcinki(Point p)
        {
            IEnumerable<Odcinek> odc = odcinki.Where(r => (r.pktStart.Identyczny(p)) || (r.pktEnd.Identyczny(p)));
            if (odc.Any() && odc.ToList<Odcinek>().Count > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the candidate segment against every existing segment, except one with exactly the
        /// same start and end. A crossing counts only when the segments meet at a point that is not
        /// an endpoint of the existing segment, so touching at a shared corner is allowed. Example:
        /// existing (0,0)-(10,0) and candidate (5,-5)-(5,5) meet at (5,0), so the result is true.
        /// Candidate (10,0)-(10,5) meets it at (10,0), an existing endpoint, so that contact does
        /// not count.
        /// </summary>
        public bool SprawdzPrzeciecie(Point startPoint, Point endPoint)
        {
            foreach (Odcinek o in odcinki)
            {
                if ((!o.pktStart.Identyczny(startPoint) || !o.pktEnd.Identyczny(endPoint)))
                {
                    FindIntersection(o.pktStart, o.pktEnd, startPoint, endPoint, out bool lines_intersect, out bool segments_intersect, out Point intersection, out Point close_p1, out Point close_p2);
                    if (segments_intersect && !intersection.Identyczny(o.pktStart) && !intersection.Identyczny(o.pktEnd))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Intersects segment p1-p2 with p3-p4 in the form p1 + t1·(p2 − p1) and p3 + t2·(p4 − p3),
        /// and also returns the closest points on the two segments. Example: p1 (0,0), p2 (10,0),
        /// p3 (5,-5), p4 (5,5) give denominator −100, t1 = −50 / −100 = 0.5 and t2 = 50 / 100 =
        /// 0.5. The intersection is (5,0), and both parameters are in [0, 1].
        /// </summary>
        private void FindIntersection(Point p1, Point p2, Point p3, Point p4,
            out bool lines_intersect, out bool segments_intersect,
            out Point intersection,
            out Point close_p1, out Point close_p2)
        {
            // Get the segments' parameters.
            double dx12 = p2.X - p1.X;
            double dy12 = p2.Y - p1.Y;
            double dx34 = p4.X - p3.X;
            double dy34 = p4.Y - p3.Y;

            // Solve for t1 and t2
            double denominator = (dy12 * dx34 - dx12 * dy34);

            double t1 =
                ((p1.X - p3.X) * dy34 + (p3.Y - p1.Y) * dx34)
                / denominator;
            // Parallel lines make the denominator 0 and t1 infinite. For collinear segments t1 is
            // 0/0, which is NaN and not infinite, so the code goes on. Every comparison with NaN
            // is false, so segments_intersect ends up false.
            if (double.IsInfinity(t1))
            {
                // The lines are parallel (or close enough to it).
                lines_intersect = false;
                segments_intersect = false;
                intersection = new Point(double.NaN, double.NaN);
                close_p1 = new Point(double.NaN, double.NaN);
                close_p2 = new Point(double.NaN, double.NaN);
                return;
            }
            lines_intersect = true;

            double t2 =
                ((p3.X - p1.X) * dy12 + (p1.Y - p3.Y) * dx12)
                / -denominator;

            // Find the point of intersection.
            intersection = new Point(p1.X + dx12 * t1, p1.Y + dy12 * t1);

            // The segments intersect if t1 and t2 are between 0 and 1.
            segments_intersect =
                ((t1 >= 0) && (t1 <= 1) &&
                 (t2 >= 0) && (t2 <= 1));

            // Find the closest points on the segments.
            if (t1 < 0)
            {
                t1 = 0;
            }
            else if (t1 > 1)
            {
                t1 = 1;
            }

            if (t2 < 0)
            {
                t2 = 0;
            }
            else if (t2 > 1)
            {
                t2 = 1;
            }

            // t1 and t2 were clamped to [0, 1] above, so these are the points on each segment
            // closest to the other line's crossing.
            close_p1 = new Point(p1.X + dx12 * t1, p1.Y + dy12 * t1);
            close_p2 = new Point(p3.X + dx34 * t2, p3.Y + dy34 * t2);
        }

        /// <summary>
        /// Reports whether the new segment lies on the same line as a run and shares part of it.
        /// Lines are compared by exact slope and intercept. A vertical segment's infinite slope is
        /// replaced by 0, and its X is used as its intercept.
        /// </summary>
        public bool CzyOdcinkiLezaWJednejLinii(Point StartPt, Point EndPt)
        {
            // A zero-length segment gives 0/0, which is NaN and not infinite. NaN equals nothing,
            // so such a segment never counts as lying on the same line.
            double m1 = (StartPt.Y - EndPt.Y) / (StartPt.X - EndPt.X);
            if (double.IsInfinity(m1) && StartPt.X - EndPt.X == 0)
                m1 = 0;

            double b1 = StartPt.X - EndPt.X == 0 ? EndPt.X : EndPt.Y - (m1 * EndPt.X);


            foreach (Odcinek o in odcinki)
            {
                double m2 = (o.pktStart.Y - o.pktEnd.Y) / (o.pktStart.X - o.pktEnd.X);
                if (double.IsInfinity(m2) && o.pktStart.X - o.pktEnd.X == 0)
                    m2 = 0;
                double b2 = o.pktStart.X - o.pktEnd.X == 0 ? o.pktEnd.X : o.pktEnd.Y - (m2 * o.pktEnd.X);

                // Because vertical lines use m = 0 and b = X, a vertical line x = c and a
                // horizontal line y = c get the same pair. The dot product test below rejects
                // them, because perpendicular directions give 0.
                if (m2 == m1 && b2 == b1)
                {
                    // Dot product of the two direction vectors. For two segments on the same line
                    // it is non-zero unless one of them has zero length.
                    double iloczynWekt = (StartPt.X - EndPt.X) * (o.pktStart.X - o.pktEnd.X) + (StartPt.Y - EndPt.Y) * (o.pktStart.Y - o.pktEnd.Y);

                    if (iloczynWekt != 0)
                    {
                        // Overlap is found by testing, with tolerance 0.001, whether an endpoint
                        // of either segment lies within the other. Touching end to end counts: new
                        // (0,0)-(10,0) and existing (10,0)-(20,0) share the point (10,0), which
                        // lies on the new segment, so the result is true.
                        if (CzyPunktLezyNaLinii(StartPt, EndPt, o.pktStart, 0.001))
                        {
                            return true;
                        }
                        if (CzyPunktLezyNaLinii(StartPt, EndPt, o.pktEnd, 0.001))
                        {
                            return true;
                        }
                        if (CzyPunktLezyNaLinii(o.pktStart, o.pktEnd, StartPt, 0.001))
                        {
                            return true;
                        }
                        if (CzyPunktLezyNaLinii(o.pktStart, o.pktEnd, EndPt, 0.001))
                        {
                            return true;
                        }
                    }
                }
            }

            //tym metoda wykrywa, gdy dwa odcinki leza na tej samej prostej
            // jezeli tak nalezy oznajmic tego uzytkownikowi
            return false;
        }

        /// <summary>
        /// Tests, with tolerance epsilon, whether pt lies on segment pt1-pt2. Points outside the
        /// bounding box grown by epsilon are rejected first. For a nearly vertical or nearly
        /// horizontal segment, the matching coordinate then only has to be close to an endpoint's.
        /// Otherwise the method computes the line's x at pt.Y and its y at pt.X, and accepts if
        /// either is within epsilon. Example: on (0,0)-(10,10), pt (5,5) gives x = 5, so true; pt
        /// (5,6) gives x = 6 and y = 5, both off by 1, so false.
        /// </summary>
        public bool CzyPunktLezyNaLinii(Point pt1, Point pt2, Point pt, double epsilon = 0.001)
        {
            if (pt.X > Math.Max(pt1.X, pt2.X) + epsilon)
                return false;
            if (pt.X < Math.Min(pt1.X, pt2.X) - epsilon)
                return false;
            if (pt.Y > Math.Max(pt1.Y, pt2.Y) + epsilon)
                return false;
            if (pt.Y < Math.Min(pt1.Y, pt2.Y) - epsilon)
                return false;

            if (Math.Abs(pt2.X - pt1.X) < epsilon)
            {
                return (Math.Abs(pt1.X - pt.X) < epsilon || Math.Abs(pt2.X - pt.X) < epsilon);
            }

            if (Math.Abs(pt2.Y - pt1.Y) < epsilon)
            {
                return (Math.Abs(pt1.Y - pt.Y) < epsilon || Math.Abs(pt2.Y - pt.Y) < epsilon);
            }

            double x = pt1.X + (pt.Y - pt1.Y) * (pt2.X - pt1.X) / (pt2.Y - pt1.Y);
            double y = pt1.Y + (pt.X - pt1.X) * (pt2.Y - pt1.Y) / (pt2.X - pt1.X);

            return (Math.Abs(pt.X - x) < epsilon || Math.Abs(pt.Y - y) < epsilon);
        }

        /// <summary>
        /// The symbol after the active one by character code. If that letter is missing it wraps to
        /// "A", and it gives empty when "A" is missing too. Example: with A to C and C active, "D"
        /// is missing, so "A" is returned. The active symbol must be non-empty, because its first
        /// character is read.
        /// </summary>
        public string GetPossibleNextActive()
        {
            int kod = aktywnyOdcinek.ToCharArray()[0];
            if (CzyOdcinekIstnieje(GetSymbol(kod + 1)))
                return GetSymbol(kod + 1);
            if (CzyOdcinekIstnieje("A"))
                return "A";
            return string.Empty;
        }

        /// <summary>
        /// The active segment changes only when there is a target.
        /// ProjektService.undoOperation.SaveObrys is called before the change.
        /// </summary>
        public void SetNextActive()
        {
            string nextActive = GetPossibleNextActive();
            if (nextActive != string.Empty)
            {
                ProjektService.undoOperation.SaveObrys(false);
                aktywnyOdcinek = nextActive;
            }
        }

        /// <summary>
        /// False when there is no target, or when the target is the active segment itself, as when
        /// only A exists and A is active.
        /// </summary>
        public bool IsNextPossible()
        {
            string pNextActive = GetPossibleNextActive();
            if (string.IsNullOrEmpty(pNextActive) || pNextActive.Equals(aktywnyOdcinek))
                return false;
            return true;
        }

        /// <summary>
        /// The symbol before the active one by character code. If it is missing, the highest
        /// existing letter from Z down to A is taken, so stepping back from A wraps to the last
        /// segment. Example: with A to C and A active, code 64 names no segment and the scan
        /// returns "C".
        /// </summary>
        public string GetPossiblePrevActive()
        {
            int kod = aktywnyOdcinek.ToCharArray()[0];
            if (CzyOdcinekIstnieje(GetSymbol(kod - 1)))
                return GetSymbol(kod - 1);
            for (int i = 90; i >= 65; i--)
            {
                if (CzyOdcinekIstnieje(GetSymbol(i)))
                    return GetSymbol(i);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same pattern as SetNextActive, stepping backwards.
        /// </summary>
        public void SetPrevActive()
        {
            string prevActive = GetPossiblePrevActive();
            if (prevActive != string.Empty)
            {
                ProjektService.undoOperation.SaveObrys(false);
                aktywnyOdcinek = prevActive;
            }
        }

        /// <summary>
        /// False when there is no target, or when the target is the active segment itself.
        /// </summary>
        public bool IsPrevPossible()
        {
            string prevNextActive = GetPossiblePrevActive();
            if (string.IsNullOrEmpty(prevNextActive) || prevNextActive.Equals(aktywnyOdcinek))
                return false;
            return true;
        }

        /// <summary>
        /// Uses the indexer, so the letter is matched without regard to case.
        /// </summary>
        public bool CzyOdcinekIstnieje(string litera)
        {
            return this[litera] != null;
        }

        /// <summary>
        /// Method SetActive(string symbolAktywnego)
        /// zmienia wartość odcinka aktywnego
        /// </summary> 
        public void SetActive(string symbolAktywnego)
        {
            this.aktywnyOdcinek = symbolAktywnego;
        }

        /// <summary>
        /// Picks a default when the active symbol is empty or no longer exists. The scan from A to
        /// Z does not stop at the first hit, so the last existing letter, the highest one, becomes
        /// active. With no segments the value is left unchanged.
        /// </summary>
        public void CheckAciveAndSetDefault()
        {
            if (string.IsNullOrEmpty(this.aktywnyOdcinek) || !CzyOdcinekIstnieje(this.aktywnyOdcinek))
            {
                for (int i = 65; i <= 90; i++)
                {
                    if (CzyOdcinekIstnieje(GetSymbol(i)))
                    {
                        this.aktywnyOdcinek = GetSymbol(i);
                    }
                }
            }
        }

        public string GetActive()
        {
            return this.aktywnyOdcinek;
        }

        /// <summary>
        /// Calls SaveObrys before clearing the segments, then clears the selection too.
        /// </summary>
        public void UsunWszystkieOdcinki()
        {
            ProjektService.undoOperation.SaveObrys(false);
            odcinki.Clear();
            this.aktywnyOdcinek = string.Empty;
        }


        /// <summary>
        /// False for an unknown symbol; true for an existing segment whose Dlugosc is exactly 0.
        /// </summary>
        public bool CzyOdcinekMaZerowaDlugosc(string symbol)
        {
            Odcinek o = GetOdcinek(symbol);
            if (o != null && o.Dlugosc == 0)
                return true;
            return false;
        }

        /// <summary>
        /// After removal the remaining segments are relabelled. Example: deleting B from the chain
        /// A, B, C leaves A and C unconnected, so they form two chains and become A and B. An
        /// unknown symbol removes nothing, but renumbering still runs.
        /// </summary>
        public void UsunOdcinek(string symbolOdcinkaDoUsuniecia)
        {
            ProjektService.undoOperation.SaveObrys(false);
            Odcinek o = this[symbolOdcinkaDoUsuniecia];
            this.odcinki.Remove(o);
            PrzeliterujOdcinki();
        }

        /// <summary>
        /// False when the list is missing or empty.
        /// </summary>
        public bool SaOdcinki()
        {
            if (this.odcinki == null)
                return false;
            if (this.odcinki.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Without a letter the active segment is used, and with none active the result is null.
        /// The returned object is the segment's own defaults, which UzupelnijWartosciWlasciwosci
        /// updates in place.
        /// </summary>
        public WlasciwosciDomyslne GetWlasciwosciDomyslneOdcinka(string litera = "")
        {
            if (string.IsNullOrEmpty(litera))
                litera = this.aktywnyOdcinek;

            if (string.IsNullOrEmpty(litera))//not selected
                return null;
            WlasciwosciDomyslne wd = GetOdcinek(litera).wlasciwosciDomyslne;
            wd.UzupelnijWartosciWlasciwosci();

            return wd;
        }
        /// <summary>
        /// Copies the default properties of one segment (the active one when no letter is given) to
        /// every other segment. Each gets a new WlasciwosciDomyslne filled with copies of the
        /// source entries. The source is skipped because its symbol and WersjaPosesja both match.
        /// An unknown source changes nothing.
        /// </summary>
        public void WypelnijWartosciDomyslneDlaPozostalychOdcinkow(string litera = "")
        {
            if (string.IsNullOrEmpty(litera))
                litera = this.aktywnyOdcinek;

            Odcinek kopiaAktywnego = GetOdcinek(litera);
            if (kopiaAktywnego != null)
            {
                foreach (Odcinek odc in odcinki)
                {
                    if ((odc.Symbol != kopiaAktywnego.Symbol) || (odc.WersjaPosesja != kopiaAktywnego.WersjaPosesja))
                    {
                        odc.wlasciwosciDomyslne = new WlasciwosciDomyslne();
                        foreach (WlasciwoscDomyslna wDK in kopiaAktywnego.wlasciwosciDomyslne.lista)
                        {
                            odc.wlasciwosciDomyslne.lista.Add(wDK.Copy());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when an active segment exists and its indexer finds an element for the given
        /// symbol.
        /// </summary>
        public bool CzyNaAktywnymJestElement(string symbol)
        {
            if (GetAktywnyOdcinek() != null)
            {
                if (GetAktywnyOdcinek()[symbol] != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The symbol of the first segment in list order whose element list contains el, or empty
        /// when none does.
        /// </summary>
        public string GetOdcinekPoElemencie(Element el)
        {
            IEnumerable<Odcinek> odc = odcinki.Where(r => r.elementy.Contains(el));
            if (!odc.Any())
                return string.Empty;

            return odc.First().Symbol;
        }

        /// <summary>
        /// Totals element counts for an order over all segments. Posts copied from a neighbouring
        /// segment and SlupMurowany elements are left out. Elements that CzyElementySaIdentyczne
        /// treats as identical share one entry, whose key is the first such element met. Example:
        /// three of an element on A and two identical ones on B give one entry with count 5.
        /// </summary>
        public Dictionary<Element, int> GetElementsForZamowienie()
        {
            Dictionary<Element, int> listaElementow = new Dictionary<Element, int>();
            foreach (Odcinek odcinek in odcinki)
            {
                Dictionary<string, int> localListaZawartych = odcinek.GetKolekcjaUIDElementuIloscElementu(true);
                foreach (string uid in localListaZawartych.Keys)
                {
                    Element el = odcinek.GetElementUID(uid);
                    if ((el.IsSlupZSasiedniejStrony() == false) && (el is SlupMurowany == false))
                    {
                        IEnumerable<KeyValuePair<Element, int>> temp = listaElementow.Where(r => odcinek.CzyElementySaIdentyczne(r.Key, el, true));
                        if (temp.Any())
                        {
                            listaElementow[temp.First().Key] = temp.First().Value + localListaZawartych[uid];
                        }
                        else
                        {
                            listaElementow.Add(el, localListaZawartych[uid]);

                        }
                    }
                }
            }
            return listaElementow;
        }

        /// <summary>
        /// Every segment that holds an element with el's UID. The same UID can be listed on several
        /// segments, which GetOdcinekNaKtorymJestElement sorts out.
        /// </summary>
        public List<Odcinek> GetOdcinkiNaKtorychJestElement(Element el)
        {
            List<Odcinek> lo = new List<Odcinek>();
            foreach (Odcinek o in odcinki)
            {
                if (o.GetElementUID(el.UID) != null)
                    lo.Add(o);
            }
            return lo;
        }

        /// <summary>
        /// MemberwiseClone copies every field. The segment list is then replaced by a new list of
        /// Copy results, so the copy does not share the list with this outline.
        /// </summary>
        public Obrys Copy()
        {
            Obrys result = (Obrys)this.MemberwiseClone();

            result.odcinki = new List<Odcinek>();
            foreach (Odcinek odc in odcinki)
            {
                Odcinek copyOdcinek = odc.Copy();
                result.odcinki.Add(copyOdcinek);
            }

            return result;
        }
        /// <summary>
        /// Restores only the active symbol and the segments, as fresh copies of those in obrysCopy.
        /// The house settings and the reference-level flag keep their current values.
        /// </summary>
        public void LoadFromCopy(Obrys obrysCopy)
        {
            this.aktywnyOdcinek = obrysCopy.aktywnyOdcinek;
            this.odcinki = new List<Odcinek>();
            foreach (Odcinek odc in obrysCopy.odcinki)
            {
                Odcinek copyOdcinek = odc.Copy();
                this.odcinki.Add(copyOdcinek);
            }
        }

        /// <summary>
        /// A new element UID: a GUID string with its hyphens replaced by 'A'. A new GUID is drawn
        /// while the result matches a UID already used by an element on any segment.
        /// </summary>
        public string GetNewUID()
        {
            IEnumerable<string> allElement = odcinki.SelectMany(r => r.elementy.Select(e => e.UID));

            List<string> odpowiedzi;
            if (allElement.Any())
            {
                odpowiedzi = allElement.ToList<string>();
            }
            else
            {
                odpowiedzi = new List<string>();
            }

            string result = Guid.NewGuid().ToString().Replace("-", "A");
            while (odpowiedzi.Contains(result))
            {
                result = Guid.NewGuid().ToString();
            }

            return result;
        }

        /// <summary>
        /// Fills a new element's property list from the active segment's default properties. The
        /// active segment must exist, because it is read through the indexer throughout. For each
        /// property that has a default of the same name, a copy of that default is the source. For
        /// height, an offset addWysokosci is built from the element type, footing, pattern and
        /// variant, and then added to range values. Other properties follow type-specific rules or
        /// their own defaults. Helper Przeslo objects filled by recursive calls supply a default
        /// panel's pattern, height or clearance.
        /// </summary>
        public void FillWithDefaults(Element el, bool centerbox = false)
        {
            // The element's property list is replaced with a fresh one for its prefix.
            el.ListaWlasciwosci = WlasciwosciService.GetListaWlasciwosciForNewElement(el.GetPrefix());
            // dodajDouble starts at -100 and is written to a sodalit panel's WysokoscFundamentu at
            // the end. Only the sodalit Przeslo branch for the height property changes it.
            double dodajDouble = -100;
            // czyMaPodmurowke is true when the default footing type is set to anything other than
            // BezPodmurowki or Brak.
            bool czyMaPodmurowke = false;
            Wlasciwosc wlRodzajPodmurowkiDomyslny = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki, "");
            if (wlRodzajPodmurowkiDomyslny != null)
            {
                if (wlRodzajPodmurowkiDomyslny.WartoscWybrana != WartosciWlasciwosciEnum.BezPodmurowki && wlRodzajPodmurowkiDomyslny.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                    czyMaPodmurowke = true;
            }

            foreach (Wlasciwosc wl in el.ListaWlasciwosci)
            {
                Wlasciwosc temp1 = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(wl.NazwaAplikacyjna, "");
                if (temp1 != null)
                {
                    Wlasciwosc wlDomKopia = temp1.Copy();
                    double addWysokosci = 0;
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc)
                    {
                        Wlasciwosc montaz = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz, "");
                        Przeslo przPom = null;

                        // A steel post to be concreted in gets the extra burial length of a
                        // default panel. For a sodalit pattern where that length is 0, 80 is used
                        // instead.
                        if (el is SlupStalowy && montaz.WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania)
                        {
                            if (przPom == null)
                            {
                                przPom = new Przeslo(el.WersjaPosesja);
                                this.FillWithDefaults(przPom);
                            }
                            addWysokosci = addWysokosci + przPom.NaddatekDlugosciWkopaniaSlupaWZiemie();
                            WartosciWlasciwosciEnum tempWybrane = przPom.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor);
                            if (tempWybrane.ToString().ToLower().Contains("sodalit"))
                            {
                                if (addWysokosci == 0)
                                    addWysokosci = 80;
                            }
                        }

                        // Boxes and brick posts follow a default panel. For a sodalit pattern the
                        // offset is the panel's height plus its foundation height minus the
                        // default height; otherwise it is the panel's clearance from GetPrzeswit.
                        // For boxes the helper panel is filled with the centerbox flag.
                        if (el.IsCenterBox() || el.IsPaxBox() || el is SlupMurowany)
                        {
                            if (przPom == null)
                            {
                                przPom = new Przeslo(el.WersjaPosesja);
                                if (el.IsCenterBox() || el.IsPaxBox())
                                    this.FillWithDefaults(przPom, true);
                                else
                                    this.FillWithDefaults(przPom);
                            }
                            WartosciWlasciwosciEnum tempWybrane = przPom.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor);
                            if (tempWybrane.ToString().ToLower().Contains("sodalit"))
                                addWysokosci = addWysokosci + przPom.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc) + przPom.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu) - wlDomKopia.GetWartoscWybranaDouble();
                            else
                                addWysokosci = addWysokosci + przPom.GetPrzeswit();

                        }
                        // Panels and non-ground steel posts with a footing, of their own or from
                        // the defaults, get their height adjusted for the footing.
                        if (el is Przeslo || (el is SlupStalowy && !el.IsSlupGruntowy()))
                        {
                            if (el.HasPodmurowka() || czyMaPodmurowke)
                            {
                                Wlasciwosc pDom = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki, "");
                                if (pDom != null && pDom.WartoscWybrana != WartosciWlasciwosciEnum.BezPodmurowki)
                                {
                                    // The footing height is worked out only when the element has
                                    // no footing of its own, so the footing comes from the
                                    // defaults; otherwise it stays 0. It comes from the element's
                                    // WymiarPodmurowki set to the default, or from a temporary
                                    // Przeslo that holds a copy of the default WymiarPodmurowki.
                                    double wysPodmurowki = 0;
                                    if (!el.HasPodmurowka())
                                    {
                                        if (el.HasWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki))
                                        {
                                            //wymiary podmurówki może być ustawiony dla sąsiednich słupów
                                            //w elemencie też ma znaczenie ale tylko w momencie bratcia podmirówki
                                            //natoamist dla słupów jest bez znaczenia, ale trzeba chociaż raz to ustawić 
                                            //dlatego jest przypisana wartość podmurówki
                                            el.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki).WartoscWybrana = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki, "").WartoscWybrana;
                                            wysPodmurowki = el.WysokoscPodmurowki();
                                        }
                                        else
                                        {
                                            wysPodmurowki = new Przeslo { ListaWlasciwosci = { this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarPodmurowki, "").Copy() } }.WysokoscPodmurowki();
                                        }
                                    }
                                    double skokWysokosci = 0;
                                    Wlasciwosc wlWysokosc = wl.Copy();
                                    // For the posesja version, the height comes from the default
                                    // Wysokosc, and the step skokWysokosci from the value whose
                                    // Warunek names this element's pattern. Otherwise the height
                                    // is a range taken from WysokoscOgrodzenia and the step stays
                                    // 0.
                                    if (el.WersjaPosesja)
                                    {
                                        wlWysokosc.WartoscWybranaDouble = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc, "").WartoscWybranaDouble;
                                        string warunekWysokosci = "Wzor = '" + el.GetWzor() + "'";
                                        foreach (WartosciWlasciwosci wrWys in wlWysokosc.listaWartosci)
                                        {
                                            if (wrWys.Warunek == warunekWysokosci)
                                            {
                                                skokWysokosci = wrWys.skok;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        wlWysokosc.Typ = TypWlasciwosci.Zakres;
                                        wlWysokosc.WartoscWybranaDouble = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzenia, "").WartoscWybranaDouble;
                                    }

                                    // The starting value 30 is always overwritten by
                                    // UstalGlebokoscPodmorowki. daSieUstawic reports whether the
                                    // formula depth could be used.
                                    double glebokoscWkopania = 30;
                                    bool daSieUstawic = true;
                                    UstalGlebokoscPodmorowki(ref glebokoscWkopania, ref daSieUstawic, ref addWysokosci, el, wysPodmurowki, skokWysokosci);

                                    Wlasciwosc wlGlebokoscWkopaniaPodmurowki = el.GetWlasciwosc(NazwaWlasciwosciEnum.GlebokoscWkopaniaPodmurowki);
                                    if (wlGlebokoscWkopaniaPodmurowki != null)
                                        wlGlebokoscWkopaniaPodmurowki.WartoscWybranaDouble = glebokoscWkopania;

                                    // Clearance and the footing term below are applied only when
                                    // the formula depth was usable.
                                    if (daSieUstawic)
                                    {
                                        double przes = 30;
                                        UstalPrzeswit(ref przes, wysPodmurowki, wlWysokosc, el, centerbox);

                                        double glebWkopaniaBL = 50;

                                        if (el.HasWlasciwosc(NazwaWlasciwosciEnum.Przeswit))
                                        {
                                            el.GetWlasciwosc(NazwaWlasciwosciEnum.Przeswit).WartoscWybranaDouble = przes;
                                        }
                                        if (this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana != WartosciWlasciwosciEnum.SystemUniwersalny)
                                        {
                                            // Outside the universal system the height is lowered
                                            // by wysPodmurowki − glebokoscWkopania − 50. With a
                                            // formula depth this equals skokWysokosci: for footing
                                            // 250 and step 100, 250 − 100 − 50 = 100. Elements
                                            // other than panels get the 50 back.
                                            addWysokosci = addWysokosci - (wysPodmurowki - glebokoscWkopania - glebWkopaniaBL);
                                            if (!(el is Przeslo))
                                                addWysokosci = addWysokosci + glebWkopaniaBL;
                                        }
                                    }

                                }
                            }
                        }


                        // For sodalit patterns the offset is replaced, not added to. A panel takes
                        // the fence height minus 80. From 1900 up that gives -20; below, it gives
                        // the value minus 1920, but never less than -100. The result is negated
                        // into the offset. Fence 1800 gives 1720, then -200, clamped to -100, so
                        // +100. Fence 1950 gives 1870, so -50 and +50. Other sodalit elements get
                        // -80.
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit"))
                        {
                            if (el is Przeslo)
                            {
                                Wlasciwosc wlWysokosc = wl.Copy();
                                if (el.WersjaPosesja)
                                {
                                    wlWysokosc.WartoscWybranaDouble = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc, "").WartoscWybranaDouble;
                                }
                                else
                                {
                                    wlWysokosc.Typ = TypWlasciwosci.Zakres;
                                    wlWysokosc.WartoscWybranaDouble = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzenia, "").WartoscWybranaDouble;
                                }

                                double wysokoscOgrodzenia = wlWysokosc.WartoscWybranaDouble;


                                wysokoscOgrodzenia = wysokoscOgrodzenia - 80;
                                if (wysokoscOgrodzenia >= 1900)
                                    dodajDouble = -20;
                                else
                                    dodajDouble = wysokoscOgrodzenia - 1920;
                                if (dodajDouble < -100)
                                    dodajDouble = -100;
                                addWysokosci = -dodajDouble;

                            }
                            else
                            {
                                addWysokosci = -80;
                            }
                        }

                        // Pattern corrections match a substring of the lower-case pattern name.
                        // berylal adds 20. Then, first match in this order: malachital100 adds 20,
                        // malachital140 subtracts 40, and trawertynal200 and trawertynal400 each
                        // add 20.
                        if (el is Przeslo)
                        {
                            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("berylal"))
                            {
                                addWysokosci = addWysokosci + 20;
                            }
                        }

                        if (el is Przeslo)
                        {
                            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("malachital100"))
                            {
                                addWysokosci = addWysokosci + 20;
                            }
                            else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("malachital140"))
                            {
                                addWysokosci = addWysokosci - 40;
                            }
                            else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("trawertynal200"))
                            {
                                addWysokosci = addWysokosci + 20;
                            }
                            else if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("trawertynal400"))
                            {
                                addWysokosci = addWysokosci + 20;
                            }

                        }

                        // With the convex variant Wypukla, non-ground posts and boxes are lowered
                        // by the panel arch height WysokoscLuku from a fresh panel property list.
                        // Its selected value is used if set, otherwise its default parsed as a
                        // number.
                        Wlasciwosc wlWersja = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wersja, "");
                        if (wlWersja != null)
                        {
                            if (wlWersja.WartoscWybrana == WartosciWlasciwosciEnum.Wypukla)
                            {
                                if ((el is ElementSlup && !el.IsSlupGruntowy()) || el.IsCenterBox() || el.IsPaxBox())
                                {
                                    IEnumerable<Wlasciwosc> temp = WlasciwosciService.GetListaWlasciwosciForNewElement(Przeslo.GetPrefixStatic(el.WersjaPosesja)).Where(r => r.NazwaAplikacyjna == NazwaWlasciwosciEnum.WysokoscLuku);
                                    if (temp.Any())
                                    {
                                        if (temp.First().CzyJestWartoscWybranaDouble())
                                        {
                                            addWysokosci = addWysokosci - temp.First().WartoscWybranaDouble;
                                        }
                                        else if (temp.First().IsWartoscDomyslnaDouble())
                                        {
                                            addWysokosci = addWysokosci - double.Parse(temp.First().WartoscDomyslna);
                                        }
                                    }
                                }
                            }
                        }

                        // In the universal system a steel post offers only height values with step
                        // 200. Everywhere else the step-200 values are hidden and the rest are
                        // shown.
                        if (el is SlupStalowy && this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "") != null && this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                        {
                            foreach (WartosciWlasciwosci wrWys in wl.listaWartosci)
                            {
                                if (wrWys.skok != 200)
                                    wrWys.Wyswietlic = false;
                                else
                                    wrWys.Wyswietlic = true;
                            }
                        }
                        else
                        {
                            foreach (WartosciWlasciwosci wrWys in wl.listaWartosci)
                            {
                                if (wrWys.skok != 200)
                                    wrWys.Wyswietlic = true;
                                else
                                    wrWys.Wyswietlic = false;
                            }
                        }
                    }
                    // Elements other than panels take the default width for their pattern from
                    // WlasciwosciService. For a CenterBox the next block runs after this one, so
                    // its own default width is the value kept.
                    if (wlDomKopia.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc)
                    {
                        if (!(el is Przeslo))
                        {
                            if (el.HasWlasciwosc(NazwaWlasciwosciEnum.Wzor))
                                wlDomKopia.WartoscWybranaDouble = WlasciwosciService.GetSzerokoscDomyslna(el.GetPrefix(), el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor));
                        }
                    }
                    if (wlDomKopia.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc)
                    {
                        if (el is CenterBox)
                        {
                            wlDomKopia.WartoscWybranaDouble = wl.GetWartoscDomyslnaDouble();
                        }
                    }
                    // The mounting bracket is the standard one for the default fence type and
                    // filling variant.
                    if (wlDomKopia.NazwaAplikacyjna == NazwaWlasciwosciEnum.UchwytMontazowy)
                    {
                        Wlasciwosc dRO = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "");
                        Wlasciwosc dWW = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WariantWypelnienia, "");
                        wlDomKopia.SetWartoscWybranaLancuch(WlasciwosciService.GetUchwytStandardowy(dRO.WartoscWybrana,dWW.WartoscWybrana));
                    }
                    // A range height uses the default fence height WysokoscOgrodzenia as its
                    // source when that default exists. A text-list height whose default has a
                    // different type takes the first value whose condition holds, and the rest of
                    // this property is skipped.
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc && wl.Typ == TypWlasciwosci.Zakres)
                    {
                        Wlasciwosc wlWysokoscOgrodzenia;
                        if ((wlWysokoscOgrodzenia = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzenia, "")) != null)
                        {
                            wlDomKopia = wlWysokoscOgrodzenia;
                        }
                    }
                    else if (wl.Typ != wlDomKopia.Typ)
                    {
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Wysokosc && wl.Typ == TypWlasciwosci.Lancuch)
                        {
                            wl.SetWartoscWybranaLancuch(wl.listaWartosci.Where(r => r.WarunekSpelniony).First().NazwaAplikacyjna);
                            continue;
                        }
                    }

                    // While the post-insertion window flag is set, colour and mounting take the
                    // default's value lists. For posts, the conditions on those colour values are
                    // also cleared.
                    if (WlasciwosciCtrl.oknoWstawieniaSlupa)
                    {
                        if (temp1.NazwaAplikacyjna == NazwaWlasciwosciEnum.Kolor)
                        {
                            el.GetWlasciwosc(temp1.NazwaAplikacyjna).listaWartosci = wlDomKopia.listaWartosci;
                            if (el is ElementSlup)
                            {
                                foreach (WartosciWlasciwosci wd in el.GetWlasciwosc(temp1.NazwaAplikacyjna).listaWartosci)
                                {
                                    wd.Warunek = string.Empty;
                                }
                            }
                        }
                        if (temp1.NazwaAplikacyjna == NazwaWlasciwosciEnum.Montaz)
                        {
                            el.GetWlasciwosc(temp1.NazwaAplikacyjna).listaWartosci = wlDomKopia.listaWartosci;
                        }
                    }

                    // A text-list value is copied only if the element's list offers the default's
                    // choice. A missing value list ends the whole method at once, skipping the
                    // remaining properties and the final panel steps.
                    if (wlDomKopia.Typ == TypWlasciwosci.Lancuch)
                    {
                        if (wl.listaWartosci == null)
                            return;
                        if (wl.listaWartosci.Where(x => x.NazwaAplikacyjna == wlDomKopia.WartoscWybrana).Count() > 0)
                            wl.SetWartoscWybranaLancuch(wlDomKopia.WartoscWybrana);
                    }
                    else if (wl.Typ == TypWlasciwosci.Zakres)
                    {
                        // A range value is the default plus the offset; for example, default 1500
                        // with offset 100 gives 1600.
                        wl.WartoscWybranaDouble = wlDomKopia.WartoscWybranaDouble + addWysokosci;

                        if (el is SlupStalowy)
                        {
                            if ((el.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.DoZabetonowania) || (this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz, "").WartoscWybrana == WartosciWlasciwosciEnum.DoZabetonowania))
                            {
                                // Steel posts to be concreted in are rounded up to the next
                                // multiple of 100: 1730 becomes 1800, while 1800 stays as it is.
                                if (wl.WartoscWybranaDouble / 100 != Math.Truncate(wl.WartoscWybranaDouble / 100))
                                {
                                    wl.WartoscWybranaDouble = Math.Truncate(wl.WartoscWybranaDouble / 100) * 100 + 100;
                                }
                            }
                        }

                        // The channel-count range follows the construction when the element's
                        // height differs from the default and its pattern is in
                        // ListaWzorowKtoraPosiadaIloscProfili. Its upper bound is then the
                        // IloscCeownikow1 count plus the IloscCeownikow2 count of the construction
                        // element. Otherwise the upper bound is copied from the default.
                        if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.IloscCeownikow)
                        {
                            if (this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc, "").WartoscWybranaDouble != el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc)
                                && GlobalneListy.ListaWzorowKtoraPosiadaIloscProfili.Contains(el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor)))
                            {
                                SerwisOgrodzen serwisOgrodzen = new SerwisOgrodzen();
                                ElementKonstrukcji elementKonst = serwisOgrodzen.GetElementKonstrukcji(el.ZwrocKonstruktorRysowaniaXML(), el.GetWzorParser());
                                if (elementKonst.ZmienneElementy.ContainsKey(ZmienneElementy.IloscCeownikow1))
                                {
                                    wl.listaWartosci.ElementAtOrDefault(0).ZakresDo = (int)elementKonst.ZmienneElementy[ZmienneElementy.IloscCeownikow1];
                                }

                                if (elementKonst.ZmienneElementy.ContainsKey(ZmienneElementy.IloscCeownikow2))
                                {
                                    wl.listaWartosci.ElementAtOrDefault(0).ZakresDo += (int)elementKonst.ZmienneElementy[ZmienneElementy.IloscCeownikow2];
                                }
                            }
                            else if (wl.listaWartosci.Count > 0)
                            {
                                wl.listaWartosci.ElementAtOrDefault(0).ZakresDo = wlDomKopia.listaWartosci.ElementAtOrDefault(0).ZakresDo;
                            }
                        }
                    }
                }
                else if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.UchwytMontazowy)
                {
                    // Without a default, the bracket comes from the element's own fence type and
                    // filling variant, and it also becomes the property's default value.
                    WartosciWlasciwosciEnum rodzOgrodzenia = el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                    WartosciWlasciwosciEnum wariantWypelnienia = el.GetWartoscWybrana(NazwaWlasciwosciEnum.WariantWypelnienia);
                    wl.SetWartoscWybranaLancuch(WlasciwosciService.GetUchwytStandardowy(rodzOgrodzenia, wariantWypelnienia));
                    wl.WartoscDomyslna = wl.WartoscWybrana.ToString();
                }

                else if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc && el.HasWlasciwosc(NazwaWlasciwosciEnum.Wzor))
                {
                    // A width property on an element with a pattern takes the service default
                    // width for that pattern, unless the service answers -1.
                    Wlasciwosc wzor = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wzor);
                    int szerokoscDomyslna = WlasciwosciService.GetSzerokoscDomyslna(el.GetPrefix(), wzor.WartoscWybrana);
                    if (szerokoscDomyslna != -1)
                    {
                        wl.WartoscWybranaDouble = szerokoscDomyslna;
                    }
                }
                else
                {
                    // Non-panel elements with a filling take the lower bound of the width range
                    // whose Warunek names the element's fence type. A non-posesja Furtka keeps its
                    // default width if it lies within that range. The rest of the loop is skipped
                    // for this property.
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Szerokosc && el.HasWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie) && !(el is Przeslo))
                    {
                        Wlasciwosc rodzOgrodzenia = el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia);
                        string warunek = "RodzajOgrodzenia = '" + rodzOgrodzenia.WartoscWybrana + "'";
                        foreach (WartosciWlasciwosci wlWart in wl.listaWartosci)
                        {
                            if (wlWart.Warunek == warunek)
                            {
                                wl.WartoscWybranaDouble = wlWart.ZakresOd;
                                if (el is Furtka)
                                {
                                    if (!el.WersjaPosesja && wlWart.ZakresOd <= double.Parse(wl.WartoscDomyslna) && double.Parse(wl.WartoscDomyslna) <= wlWart.ZakresDo)
                                    {
                                        wl.WartoscWybranaDouble = double.Parse(wl.WartoscDomyslna);
                                    }
                                }
                            }
                        }
                        continue;
                    }
                    // An unset mounting gap becomes the range average in the universal system.
                    // Otherwise it is 15 for NOFpionowe fences or U6 brackets, and 10 for the
                    // rest.
                    if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.LuzMontazowy && !wl.CzyJestWartoscWybranaDouble())
                    {
                        if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                        {
                            wl.WartoscWybranaDouble = wl.GetWartoscWybranaDoubleSrednia();
                        }
                        else
                        {
                            wl.WartoscWybranaDouble = (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.NOFpionowe || el.GetWartoscWybrana(NazwaWlasciwosciEnum.UchwytMontazowy) == WartosciWlasciwosciEnum.U6) ? 15 : 10;
                        }
                    }
                    else if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.Przeswit && this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz, "") != null && this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Montaz, "").WartoscWybrana == WartosciWlasciwosciEnum.Stopa)
                    {
                        // With foot mounting Stopa, the clearance is 50 for Przeslo, Furtka and
                        // BramaDwuskrzydlowa, and 100 for BramaPrzesuwna. Other types keep theirs.
                        if (el is Przeslo || el is Furtka || el is BramaDwuskrzydlowa)
                        {
                            wl.WartoscWybranaDouble = 50;
                        }
                        else if (el is BramaPrzesuwna)
                        {
                            wl.WartoscWybranaDouble = 100;
                        }
                    }
                    else if (wl.NazwaAplikacyjna == NazwaWlasciwosciEnum.RodzajElementu)
                    {
                        // Elements with the PaxBox prefix get ElementPaxBox. Height and width
                        // conditions are then refreshed with FastWayWarunekSpelniony.
                        if (el != null && el.GetPrefix() == PaxBox.prefix)
                        {
                            wl.WartoscWybrana = WartosciWlasciwosciEnum.ElementPaxBox;
                        }
                        el.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.Wysokosc, true, false);
                        el.FastWayWarunekSpelniony(NazwaWlasciwosciEnum.Szerokosc, true, false);
                    }
                    else
                    {
                        // Any other property refreshes its conditions, starts from its own
                        // defaults, and then has its selected values checked.
                        el.FastWayWarunekSpelniony(wl.NazwaAplikacyjna, false, false);
                        wl.InicjujDomyslnymi();
                        wl.CheckWartoscWybrana();
                        wl.CheckWartoscWybranaDouble();
                    }
                }
            }
            // Universal-system panels get their height adjusted by ZmienWysokoscUniwersalny, using
            // their footing type.
            if (el is Przeslo)
            {
                if (el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia) != null && el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia).WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
                {

                    Wlasciwosc wl = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                    Wlasciwosc wlRodzajPodmurowki = el.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajPodmurowki);
                    WlasciwosciCtrl.ZmienWysokoscUniwersalny(wl, wlRodzajPodmurowki);
                }
            }
            // Sodalit panels store dodajDouble as their foundation height. It is -100 unless the
            // sodalit branch computed it for the height property.
            if (el is Przeslo)
            {
                WartosciWlasciwosciEnum tempWybrane = el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor);
                if (tempWybrane.ToString().ToLower().Contains("sodalit"))
                {
                    el.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscFundamentu).WartoscWybranaDouble = dodajDouble;
                }
            }
        }

        /// <summary>
        /// Gives every segment of this segment's chain the same label reference level.
        /// </summary>
        public void ustawPoziomOdniesieniaOdcinkowPolaczonych(Odcinek odcinek, double poziomOdniesienia)
        {
            List<Odcinek> odclistaOdcPPoll = ZnajdzOdcinkiPolaczoneZeSoba(odcinek.Symbol);
            foreach (Odcinek o in odclistaOdcPPoll)
            {
                o.PoziomOdniesieniaEtykietWysokosci = poziomOdniesienia;
            }
        }

        /// <summary>
        /// The height of a CenterBox from the active segment's defaults, or -1 for other elements
        /// or when the height or its default is missing. A default panel is filled with the
        /// centerbox flag, and the offset is computed as in FillWithDefaults for boxes. The base is
        /// the default WysokoscOgrodzenia when present, otherwise the default height.
        /// </summary>
        public double WyliczanieWysokosciDlaCenterBox(Element el)
        {
            double result = -1;
            if (el is CenterBox)
            {
                Wlasciwosc wl = el.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc);
                if (wl != null)
                {
                    Wlasciwosc wlDom = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(wl.NazwaAplikacyjna, "");
                    if (wlDom != null)
                    {
                        Wlasciwosc wlDomKopia = wlDom.Copy();
                        double dodajDouble = 0;
                        Przeslo przPom = new Przeslo(el.WersjaPosesja);
                        if (el.IsCenterBox() || el.IsPaxBox())
                            this.FillWithDefaults(przPom, true);
                        WartosciWlasciwosciEnum tempWybrane = przPom.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor);
                        if (tempWybrane.ToString().ToLower().Contains("sodalit"))
                            dodajDouble = dodajDouble + przPom.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Wysokosc) + przPom.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu) - wlDom.GetWartoscWybranaDouble();
                        else
                            dodajDouble = dodajDouble + przPom.GetPrzeswit();

                        Wlasciwosc wlWysokoscOgrodzenia = this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.WysokoscOgrodzenia, "");
                        if (wlWysokoscOgrodzenia != null)
                            wlDomKopia = wlWysokoscOgrodzenia;
                        result = wlDomKopia.WartoscWybranaDouble + dodajDouble;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the clearance. In the universal system it is 50 for height 1650; otherwise 80
        /// without a footing and 50 with one. Outside that system, a panel with its own footing
        /// gets 80 when built as a box helper and 30 otherwise. Anything else keeps the caller's
        /// value.
        /// </summary>
        private void UstalPrzeswit(ref double przeswit, double wysokoscPodmurowki, Wlasciwosc wlWysokosc, Element el, bool centerbox)
        {
            if (this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                if (wlWysokosc.WartoscWybranaDouble == 1650)
                {
                    przeswit = 50;
                }
                else
                {
                    if (wysokoscPodmurowki == 0)
                        przeswit = 80;
                    else
                        przeswit = 50;
                }
                return;
            }
            else if (el is Przeslo && el.HasPodmurowka())
            {
                if (centerbox)
                    przeswit = 80;
                else
                    przeswit = 30;
            }
        }

        /// <summary>
        /// The footing dig depth is footing height minus step minus 50; for example, 250 − 100 − 50
        /// = 100. Non-posesja elements, and depths below 0 or above the footing height, fall back
        /// to 50. They are then marked as not settable, and the height is lowered by the step. In
        /// the universal system, footings of 200, 250 and 300 get 20, 70 and 120, each 180 less
        /// than the footing.
        /// </summary>
        private void UstalGlebokoscPodmorowki(ref double glebokoscWkopania, ref bool daSieUstawic, ref double dodajDouble, Element el, double wysokoscPodmurowki, double skokWysokosci)
        {
            glebokoscWkopania = wysokoscPodmurowki - skokWysokosci - 50;
            daSieUstawic = true;
            if ((!el.WersjaPosesja) || (glebokoscWkopania > wysokoscPodmurowki) || (glebokoscWkopania < 0))
            {
                glebokoscWkopania = 50;
                daSieUstawic = false;
                dodajDouble = dodajDouble - skokWysokosci;
            }
            if (this[this.aktywnyOdcinek].wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajOgrodzenia, "").WartoscWybrana == WartosciWlasciwosciEnum.SystemUniwersalny)
            {
                if (wysokoscPodmurowki == 200)
                    glebokoscWkopania = 20;
                else if (wysokoscPodmurowki == 250)
                    glebokoscWkopania = 70;
                else if (wysokoscPodmurowki == 300)
                    glebokoscWkopania = 120;
            }
        }

        /// <summary>
        /// Finds the element locked at zero in the chain that contains this segment, checking
        /// segments in chain order. SingleOrDefault throws when one segment holds more than one
        /// locked element, so at most one per segment is expected. Returns null for a null segment
        /// or when nothing is locked.
        /// </summary>
        public Element getElementLockedAtZero(Odcinek odcinek)
        {
            if (odcinek == null)
            {
                return null;
            }

            List<Odcinek> odcinki = ZnajdzOdcinkiPolaczoneZeSoba(odcinek.Symbol);

            Element result = null;
            foreach (var currentOdcinek in odcinki)
            {
                result = currentOdcinek.elementy.SingleOrDefault(el => el.LockedAtZero);
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the elevation delta that CalculateAbsoluteElevation adds up. Steel posts are
        /// refused, the chain must have a locked element, and the locked element itself cannot be
        /// changed.
        /// </summary>
        public void setElementElevationDelta(Element el, int elevationDelta)
        {
            if (el is SlupStalowy)
            {
                throw new ArgumentException(string.Format("Nie można zmienić wysokości elementu {0}, ponieważ jest to słup stalowy", el));
            }

            var locked = getElementLockedAtZero(GetOdcinekNaKtorymJestElement(el))
                ?? throw new InvalidOperationException(string.Format("Nie można zmienić wysokości elementu {0}, ponieważ na tym odcinku żaden element nie jest zablokowany", el));

            if (locked.UID == el.UID)
            {
                throw new ArgumentException(String.Format("Nie można zmienić wysokości elementu {0}, ponieważ jest on zablokowany w zerze", el));
            }

            el.ElevationDelta = elevationDelta;
        }

        /// <summary>
        /// Adds up ElevationDelta from the locked element to the target, both included, walking
        /// right or left across segment borders. Example: locked 0, next +20, target −10 give 10.
        /// Returns null when the walk runs out before it reaches the target.
        /// </summary>
        private int? CalculateAbsoluteElevation(Element lockedEl, Element targetEl, bool searchRight)
        {
            int? result = 0;

            Element currElement = lockedEl;

            while (currElement != null && currElement.UID != targetEl.UID)
            {
                result = result + currElement.ElevationDelta;
                currElement = searchRight ? GetElementNastepny(currElement) : GetElementPoprzedni(currElement);
            }

            if (currElement == null)
            {
                result = null;
            }
            else
            {
                result = result + currElement.ElevationDelta;
            }

            return result;
        }

        /// <summary>
        /// The element before el: the previous one on its own segment, or else the last element of
        /// the nearest earlier segment that has one, skipping posts copied from a neighbour.
        /// </summary>
        private Element GetElementPoprzedni(Element el)
        {
            Element result = null;

            Odcinek odcinek = GetOdcinekNaKtorymJestElement(el);

            if (odcinek.GetElementPoprzedni(el) != null)
            {
                return odcinek.GetElementPoprzedni(el);
            }

            // Check elements on previous odcinki
            for (Odcinek currentOdcinek = GetOdcinekPoprzedni(odcinek.Symbol); currentOdcinek != null; currentOdcinek = GetOdcinekPoprzedni(currentOdcinek.Symbol))
            {
                // Ignore slupy booked from previous odcinek
                result = currentOdcinek.elementy.LastOrDefault(s => !s.IsSlupZSasiedniejStrony());

                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The element after el: the next one on its own segment, or else the first element of the
        /// nearest later segment that has one, skipping posts copied from a neighbour.
        /// </summary>
        private Element GetElementNastepny(Element el)
        {
            Element result = null;

            Odcinek odcinek = GetOdcinekNaKtorymJestElement(el);

            if (odcinek.GetElementNastepny(el) != null)
            {
                return odcinek.GetElementNastepny(el);
            }

            // Check elements on next odcinki
            for (Odcinek currentOdcinek = GetOdcinekNastepny(odcinek.Symbol); currentOdcinek != null; currentOdcinek = GetOdcinekNastepny(currentOdcinek.Symbol))
            {
                // Ignore slupy booked from next odcinek
                result = currentOdcinek.elementy.FirstOrDefault(s => !s.IsSlupZSasiedniejStrony());

                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Steel posts take their elevation from their neighbours; other elements are summed from
        /// the locked element.
        /// </summary>
        public int GetAbsoluteElevation(Element el)
        {
            if (el is SlupStalowy)
            {
                return GetAbsoluteElevationSteelPost(el as SlupStalowy);
            }
            else
            {
                return GetAbsoluteElevationOther(el);
            }
        }

        /// <summary>
        /// A steel post follows the higher of its neighbours by ordinate. A sliding gate
        /// BramaPrzesuwna before the post that does not open left is ignored; otherwise, a sliding
        /// gate after it that opens left is ignored. int.MinValue marks a missing side, so Max
        /// picks the other side. Example: neighbours at 20 and 50 give 50. With no side left, the
        /// post is summed like any other element.
        /// </summary>
        private int GetAbsoluteElevationSteelPost(SlupStalowy slup)
        {
            int result = 0;

            Element nextElement = GetElementNastepnyRzedna(slup);
            Element prevElement = GetElementPoprzedniRzedna(slup);

            int prevElementElevation = int.MinValue;
            int nextElementElevation = int.MinValue;

            if ((prevElement as BramaPrzesuwna)?.KierunekOtwieraniaLewy() == false)
            {
                prevElement = null;
            }
            else if ((nextElement as BramaPrzesuwna)?.KierunekOtwieraniaLewy() == true)
            {
                nextElement = null;
            }

            if (prevElement == null && nextElement == null)
            {
                result = ProjektService.projekt.obrys.GetAbsoluteElevationOther(slup);
            }
            else
            {
                if (prevElement != null)
                {
                    prevElementElevation = ProjektService.projekt.obrys.GetAbsoluteElevationOther(prevElement);
                }

                if (nextElement != null)
                {
                    nextElementElevation = ProjektService.projekt.obrys.GetAbsoluteElevationOther(nextElement);
                }

                result = Math.Max(prevElementElevation, nextElementElevation);
            }

            return result;
        }

        /// <summary>
        /// Elements in a chain with no locked element are at 0. Otherwise the walk direction comes
        /// from comparing the list positions of el's segment and the locked element's segment,
        /// which follow chain order after renumbering. Within one segment, positions on that
        /// segment are compared. The walk must reach el, because Value is read.
        /// </summary>
        private int GetAbsoluteElevationOther(Element el)
        {
            int result = 0;

            var currentOdcinek = GetOdcinekNaKtorymJestElement(el);
            var locked = getElementLockedAtZero(currentOdcinek);
            if (locked != null)
            {

                var lastLockedOdcinek = GetOdcinekNaKtorymJestElement(locked);

                bool searchRight;
                if (odcinki.IndexOf(currentOdcinek) < odcinki.IndexOf(lastLockedOdcinek))
                {
                    searchRight = false;
                }
                else if (odcinki.IndexOf(currentOdcinek) > odcinki.IndexOf(lastLockedOdcinek))
                {
                    searchRight = true;
                }
                else
                {
                    // Search within odcinek
                    searchRight = currentOdcinek.GetElementPosition(el) > currentOdcinek.GetElementPosition(locked);
                }
                result = CalculateAbsoluteElevation(locked, el, searchRight).Value;
            }

            return result;
        }

        /// <summary>
        /// Clears every delta and lock in the chain, so elevations start again from 0.
        /// </summary>
        public void resetElevations(Odcinek odcinek)
        {
            List<Odcinek> currOdcinki = ZnajdzOdcinkiPolaczoneZeSoba(odcinek.Symbol);

            foreach (var odc in currOdcinki)
            {
                odc.elementy.ForEach(el =>
                {
                    el.ElevationDelta = 0;
                    el.LockedAtZero = false;
                });
            }
        }

        /// <summary>
        /// Locks el at zero, unless it is a steel post or its chain already has a locked element.
        /// </summary>
        public void lockElementAtZero(Element el)
        {
            if (el is SlupStalowy)
            {
                throw new ArgumentException(string.Format("Nie można zablokować elementu {0}, ponieważ jest to słup stalowy", el));
            }

            Element locked;
            if ((locked = getElementLockedAtZero(GetOdcinekNaKtorymJestElement(el))) != null)
            {
                throw new InvalidOperationException(string.Format("Nie można zablokować elementu {0}, ponieważ element {1} jest już zablokowany", el, locked));
            }

            el.LockedAtZero = true;
        }

        /// <summary>
        /// Finds an element's home segment. The same UID can be listed on up to three segments,
        /// where the other entries are posts copied from a neighbour. With two, the second is taken
        /// when the first entry is such a copy. With three, the first entry that is not a copy is
        /// taken, or else the third. More than three throws.
        /// </summary>
        public Odcinek GetOdcinekNaKtorymJestElement(Element el)
        {
            var result = GetOdcinkiNaKtorychJestElement(el);
            if (result.Count == 0)
            {
                return null;
            }
            else if (result.Count == 1)
            {
                return result[0];
            }
            else if (result.Count == 2)
            {
                // stojak z sąsiedniej odcinka
                if (result[0].GetElementUID(el.UID).IsSlupZSasiedniejStrony())
                {
                    return result[1];
                }
                else
                {
                    return result[0];
                }
            }
            else if (result.Count == 3)
            {
                if (!result[0].GetElementUID(el.UID).IsSlupZSasiedniejStrony())
                {
                    return result[0];
                }
                else if (!result[1].GetElementUID(el.UID).IsSlupZSasiedniejStrony())
                {
                    return result[1];
                }
                else
                {
                    return result[2];
                }
            }
            else
            {
                throw new ArgumentException(string.Format("Element {0} znajduje się na więcej niż trzech odcinkach", el));
            }
        }

        /// <summary>
        /// The next element by ordinate. Each segment that holds el is asked with that segment's
        /// own instance, and the first non-null answer is returned.
        /// </summary>
        public Element GetElementNastepnyRzedna(Element el)
        {
            foreach (var odcinek in GetOdcinkiNaKtorychJestElement(el))
            {
                Element result = odcinek.GetElementNastepnyRzedna(odcinek.GetElementUID(el.UID));
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// The same search, for the previous element by ordinate.
        /// </summary>
        public Element GetElementPoprzedniRzedna(Element el)
        {
            foreach (var odcinek in GetOdcinkiNaKtorychJestElement(el))
            {
                Element result = odcinek.GetElementPoprzedniRzedna(odcinek.GetElementUID(el.UID));
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts into the segment named by strona; the result and any message come from
        /// Odcinek.WstawElement.
        /// </summary>
        public bool WstawElement(ref string desc, ref string[] parameters, string strona, Element newElement, string uidIstniejacego, double[] przedzialPrzedUsunieciemElementu)
        {
            var odcinek = this[strona];
            return odcinek.WstawElement(ref desc, ref parameters, newElement, uidIstniejacego);
        }

        /// <summary>
        /// Checks whether a steel post fits before the first real element of the next segment,
        /// meaning the first element that is not a neighbour copy or has Rzedna1 above 0. If the
        /// post's GetWymiarB exceeds that element's Rzedna1, or, with no such element, the
        /// segment's Dlugosc times 1000, the answer is false. The message key goes to desc and the
        /// next segment's symbol to parameters[0]. newElement must be a SlupStalowy, because it is
        /// cast.
        /// </summary>
        private bool SprawdzCzyEwDuchZmiesciSieZSasiedniejStrony(ref string desc, ref string[] parameters, string strona, Element newElement)
        {
            if (parameters == null)
            {
                parameters = new string[1];
            }
            //strona = odcinek - Symbol

            //sprawdzic dla pierwszego/ostatniego elementu w odcinku poprzedzajacy / następny czy zmiesci sie

            var currOdcinek = GetOdcinekPoprzedni(strona);
            var nextOdcinek = GetOdcinekNastepny(strona);

            if (nextOdcinek != null)
            {
                Element lastElement = nextOdcinek.elementy.Where(e => !e.IsSlupZSasiedniejStrony() || e.Rzedna1 > 0).FirstOrDefault();
                if (lastElement != null)
                {
                    if (((SlupStalowy)newElement).GetWymiarB() > lastElement.Rzedna1)
                    {
                        desc = "SzczegolyMsgZmianaSzerokosciPowodujeNaruszenieRzednychPozostalychElementow";
                        parameters[0] = nextOdcinek.Symbol;
                        return false;
                    }
                }
                else
                {
                    if (((SlupStalowy)newElement).GetWymiarB() > (nextOdcinek.Dlugosc * 1000))
                    {
                        desc = "SzczegolyMsgZmianaSzerokosciPowodujeNaruszenieRzednychPozostalychElementow";
                        parameters[0] = nextOdcinek.Symbol;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the posts copied from neighbouring segments. All existing copies are removed
        /// first, so repeated calls do not pile them up and copies are not copied again. Each
        /// segment then gets a copy of the post that ends the previous segment, at ordinate 0, and
        /// a copy of the post that starts the next segment, at its own end.
        /// </summary>
        public void DodajSlupkiZeStronSasiadow()
        {
            var desc = string.Empty;

            //Usunąć wszystkie słupki "z sąsiedniej strony"
            foreach (Odcinek o in odcinki)
            {
                // Copies are collected first and removed afterwards, so the list is not changed
                // while it is being scanned by index.
                List<Element> els = new List<Element>();
                for (int i = 0; i < o.elementy.Count; i++)
                {
                    if (o.elementy[i].IsSlupZSasiedniejStrony())
                    {
                        els.Add(o.elementy[i]);
                    }
                }

                foreach (Element e in els)
                {
                    o.elementy.Remove(e);
                }
            }

            //Gdzie się da, ustawić słupek z sąsiedniej strony
            foreach (Odcinek o in odcinki)
            {
                //ew. poprzedni odcinek
                var temp = GetOdcinekPoprzedni(o.pktStart);

                Element last = null;
                string[] paramsMsg = null;
                if (temp != null)
                {
                    last = temp.GetLastElement();
                }

                // An element counts only if its type derives directly from ElementSlup, because
                // BaseType is compared. It must also be a real post whose Rzedna2 nearly equals
                // the previous segment's length in millimetres.
                if (temp != null && last != null && last.GetType().BaseType == typeof(ElementSlup)
                    && last.IsSlupZSasiedniejStrony() == false && MathUtils.IsAlmostEqual(last.Rzedna2, temp.DlugoscMM()))
                {
                    ElementSlup el = last.Copy() as ElementSlup;
                    el.SetSlupZSasiedniejStrony();
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaPoPrawej;
                    el.rzednaWstawienia = 0;
                    WstawElement(ref desc, ref paramsMsg, o.Symbol, el, "", null);
                }

                var temp1 = GetOdcinekNastepny(o.pktEnd);
                Element first = null;
                if (temp1 != null)
                {
                    first = temp1.GetFirstElement();
                }

                // Mirrors the step above: the next segment's first real post at Rzedna1 0 is
                // copied to this segment's end, at its length in millimetres. The insertion
                // results are not checked.
                if (temp1 != null && first != null && first.GetType().BaseType == typeof(ElementSlup)
                     && first.IsSlupZSasiedniejStrony() == false && (first as ElementSlup).Rzedna1 == 0)
                {
                    ElementSlup el = first.Copy() as ElementSlup;
                    el.SetSlupZSasiedniejStrony();
                    el.miejsceWstawienia = MiejsceWstawienia.RzednaPoLewej;
                    el.rzednaWstawienia = o.DlugoscMM();
                    WstawElement(ref desc, ref paramsMsg, o.Symbol, el, "", null);
                }
            }
        }

        /// <summary>
        /// True when any segment holds a neighbour copy with this UID, meaning the post has been
        /// copied to a neighbouring segment.
        /// </summary>
        public bool CzySlupNieBedacyDuchemPosiadaDucha(string uid)
        {
            foreach (Odcinek o in odcinki)
            {
                if (o.elementy.Where(r => r.UID.Equals(uid) && r.IsSlupZSasiedniejStrony()).Any())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The highest group id over all runs plus 1, or 1 when no run has elements.
        /// </summary>
        public int GetNextIdGrupy()
        {
            int result = 0;
            foreach (Odcinek odcinek in odcinki)
            {
                // Segments without elements are skipped, because Max throws on an empty sequence.
                if (odcinek.elementy.Count > 0)
                {
                    result = Math.Max(result, odcinek.elementy.Max(r => r.IdGrupyWstawionychElementow));
                }
            }
            return result + 1;
        }

    }
}
