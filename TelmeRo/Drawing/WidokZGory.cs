/*
 * Builds the WPF shapes for the top-down view of a fence. Each GetElement call draws one element,
 * given the element, its scaled X position and the drawing ratio. GetElement finds the element's
 * neighbours on the outline, shifts the shared centre-line Y around sliding gates, picks screen or
 * print sizes, hands off to the drawing method for the element's type, then adds dimension lines,
 * a counterweight dimension and an anchor marker. PozycjaYSrodekWidokuZGory and the dimension Y
 * ends persist between calls, and most per-type methods read the neighbours set at the start of
 * GetElement. Setbacks are written onto the elements and read back by their neighbours.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using System.Linq;
using System.Windows.Shapes;
using System.Windows;

namespace TelmeRo.Drawing
{
	/// <summary>
	/// Calls depend on order. Each GetElement call leaves the centre-line Y and the dimension start
	/// and end Y values that the next call uses, so drawing elements out of outline order would
	/// join dimensions and shifts to the wrong positions.
	/// </summary>
	public class WidokZGory
	{
        /// <summary>
        /// Y of the view's reference line. Only UstawNastawyWydruk reads it, and it measures the
        /// print-mode click and opening heights as the distance from here to the centre line.
        /// </summary>
        double pozycja0;
        double poczatkowapozycjaYSrodekWidokuZGory;
        /// <summary>
        /// Current centre-line Y of the fence in this view. GetElement moves it up or down around
        /// sliding gates with Najazd OdCzolaSlupa, and that move carries into every later call
        /// rather than being undone after the element.
        /// </summary>
        double pozycjaYSrodekWidokuZGory;
		/// <summary>
		/// Y at which horizontal dimension lines are drawn by GetElement. GetWymiarOdcinkaWydruk
		/// uses 105 % of this value instead.
		/// </summary>
		double pozycjaYGornaWymiarow;
        double pozycjaYDolnaWymiarow;
        /// <summary>
        /// Read from the project when the instance is built and read again at the start of every
        /// GetElement call. False means elements sit on one side of the centre line: drawing
        /// methods then use the full depth (not half) as the upward offset, so shapes hang above
        /// the line instead of being centred on it.
        /// </summary>
        bool WyrowanieLiniiOgrodzenia = ProjektService.projekt.WyrownanieLiniiOgrodzenia;
        public double Pozycja0 { get => pozycja0; set => pozycja0 = value; }
        public double PoczatkowaPozycjaYSrodekWidokuZGory { get => poczatkowapozycjaYSrodekWidokuZGory; set => poczatkowapozycjaYSrodekWidokuZGory = value; }
        public double PozycjaYSrodekWidokuZGory { get => pozycjaYSrodekWidokuZGory; set => pozycjaYSrodekWidokuZGory = value; }
        public double PozycjaYGornaWymiarow { get => pozycjaYGornaWymiarow; set => pozycjaYGornaWymiarow = value; }
        public double PozycjaYDolnaWymiarow { get => pozycjaYDolnaWymiarow; set => pozycjaYDolnaWymiarow = value; }
        /// <summary>
        /// True selects UstawNastawyWydruk, which scales the click and opening heights to the gap
        /// between Pozycja0 and the centre line. False selects UstawNastawy, which scales them only
        /// by the drawing ratio.
        /// </summary>
        public bool WersjaWydruk;

        
        /// <summary>
        /// Thickness in pixels of the outline rectangles for gate leaves, wicket leaves and panels.
        /// The drawing ratio does not scale it, and the counterweight dimension also subtracts it.
        /// </summary>
        int szerokoscProstokata = 2;
        /// <summary>
        /// Y ends of the extension lines for the next dimension. They persist across GetElement
        /// calls, so a dimension opened at the first element can be closed at a later post.
        /// </summary>
        double pozycjaYPoczatkowaWymiaru;
        double pozycjaYKoncowaWymiaru;
        /// <summary>
        /// These starting values are replaced on every GetElement call, by UstawNastawy or
        /// UstawNastawyWydruk, before anything is drawn.
        /// </summary>
        double marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu = 30;
        /// <summary>
        /// Half-height of the transparent hit rectangles. Each element gets one spanning the centre
        /// line plus and minus this value, named with the element's prefix.
        /// </summary>
        double wysokoscKlikania = 10;
        /// <summary>
        /// Height used to derive swing angles as atan(height / leaf width) for gates and wickets.
        /// It also lifts the anchor marker above the centre line.
        /// </summary>
        double wysokoscOtwarciaBramyFurtki = 10;
        
        /// <summary>
        /// Neighbours of the element being drawn, looked up by Rzedna in GetElement. The per-type
        /// methods and ObliczWyrownanieElementu read them, so those methods give correct results
        /// only when called from GetElement.
        /// </summary>
        Element elPoprzedni;
        Element elNastepny;
        /// <summary>
        /// Built in the constructor from the same settings object. Every shape, line, label and
        /// dimension in this class is created through it.
        /// </summary>
        readonly CanvasDrawing canvasDrawing;
        private readonly WidokMainSetting widokMainSetting;
        /// <summary>
        /// Private so that instances come only from CreateWidokZGoryInstance, which passes the
        /// settings straight through.
        /// </summary>
        private WidokZGory(WidokMainSetting widokMainSetting)
        {
            this.widokMainSetting = widokMainSetting;
            canvasDrawing = CanvasDrawing.CreateCanvasDrawingInstance(widokMainSetting);
        }
        public static WidokZGory CreateWidokZGoryInstance(WidokMainSetting widokMainSetting) => new WidokZGory(widokMainSetting);
		/// <summary>
		/// Returns every shape for one element: the type-specific drawing, then dimensions, the
		/// counterweight dimension for sliding gates and the anchor marker. It also updates the
		/// shared centre line and dimension Y ends. When oferta is true, line widths scale with
		/// ratioForDrawing (10 × ratio); otherwise they are a fixed 2 pixels.
		/// wymiarBMaxSlupaSasiada is only forwarded to the sliding-gate method, which may replace
		/// it with a neighbour post's offset.
		/// </summary>
		public List<UIElement> GetElement(Element el, double pozycjaX, double ratioForDrawing, double wymiarBMaxSlupaSasiada, bool oferta = false)
		{
            // Refreshed on each call, so a change to the project's alignment setting takes effect
            // from the next element drawn.
            WyrowanieLiniiOgrodzenia = ProjektService.projekt.WyrownanieLiniiOgrodzenia;
            // Inner spacing in millimetres. It is used only when placing the counterweight
            // dimension line below.
            int szerokoscProstokataOdlegloscWewnetrzna = 3;
            // Neighbours are by Rzedna along the outline. Either may be null at the ends, and the
            // null checks below rely on that.
            elPoprzedni = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(el);
            elNastepny = ProjektService.projekt.obrys.GetElementNastepnyRzedna(el);
            if (elPoprzedni != null)
            {
                ProjektService.projekt.obrys.GetElementPoprzedniRzedna(elPoprzedni);
            }
            if (elNastepny != null)
            {
                ProjektService.projekt.obrys.GetElementNastepnyRzedna(elNastepny);
            }
            // Line width that the centre-line corrections and dimension starts must allow for.
            // Example: with oferta and ratio 0.1 it is 1; without oferta it stays 2 regardless of
            // ratio.
            double szerokoscStosowana = 0;
            
            if (oferta)
            {
                szerokoscStosowana = 10 * ratioForDrawing; //10 = moze byc 1 lub 10 - szer aktywnych elementów
            }
            else
            {
                szerokoscStosowana = 2; //10 = moze byc 1 lub 10 - szer aktywnych elementów
            }

            // A right-opening sliding gate shifts the line below by its clearance, which
            // GetBramaPrzesuwna works out from the gate's neighbours: it is worked out first here.
            if (el is BramaPrzesuwna)
                GetBramaPrzesuwna(el as BramaPrzesuwna, pozycjaX, ratioForDrawing, wymiarBMaxSlupaSasiada, true);

            if (!WyrowanieLiniiOgrodzenia)
            {
                // Post right after a left-opening sliding gate: the line moves up by the gate's
                // clearance and then back down by half the post depth less the line width. Example
                // with ratio 0.1, clearance 80, depth 100 and width 2: −8 + (5 − 2) = −5. The
                // clearance read here is the one stored on the gate when it was drawn in the
                // previous call.
                if (el is ElementSlup && (elPoprzedni is BramaPrzesuwna) && ((BramaPrzesuwna)elPoprzedni).KierunekOtwieraniaLewy() && ((BramaPrzesuwna)elPoprzedni).GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.OdCzolaSlupa)
                {
                    PozycjaYSrodekWidokuZGory -= ((BramaPrzesuwna)elPoprzedni).luzPomiedzySlupami * ratioForDrawing;
                    PozycjaYSrodekWidokuZGory += ((ElementSlup)el).GetWymiarB() / 2 * ratioForDrawing - szerokoscStosowana;
                    if (el is SlupMurowany && ((BramaPrzesuwna)elPoprzedni).GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
                    {
                        // A brick post combined with a run-on post on the gate also moves the line
                        // down by half its depth, half the run-on post's section and a fixed 20,
                        // all scaled by the ratio.
                        PozycjaYSrodekWidokuZGory += (((ElementSlup)el).GetWymiarB() / 2 + ((BramaPrzesuwna)elPoprzedni).GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().Item1 / 2 + 20) * ratioForDrawing;
                    }
                }
                // Right-opening sliding gate after a post: the line moves down by the gate's
                // clearance, which the call above has just recomputed. It then moves up by half
                // the previous post's depth less the line width, the mirror of the case above.
                if (el is BramaPrzesuwna && (elPoprzedni is ElementSlup) && ((BramaPrzesuwna)el).KierunekOtwieraniaPrawy() && ((BramaPrzesuwna)el).GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.OdCzolaSlupa)
                {
                    PozycjaYSrodekWidokuZGory += ((BramaPrzesuwna)el).luzPomiedzySlupami * ratioForDrawing;
                    PozycjaYSrodekWidokuZGory -= (((ElementSlup)elPoprzedni).GetWymiarB() / 2 * ratioForDrawing - szerokoscStosowana);
                    if (elPoprzedni is SlupMurowany && ((BramaPrzesuwna)el).GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
                    {
                        PozycjaYSrodekWidokuZGory -= (((ElementSlup)elPoprzedni).GetWymiarB() / 2 + ((BramaPrzesuwna)el).GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().Item1 / 2 + 20) * ratioForDrawing;
                    }

                }
            }
            else
            {
                // Aligned mode uses the same two cases without the half-depth correction, because
                // posts are already centred on the line. Here the cases are exclusive (else if),
                // and the line width is subtracted only in the brick-post branch.
                if (el is ElementSlup && (elPoprzedni is BramaPrzesuwna) && ((BramaPrzesuwna)elPoprzedni).KierunekOtwieraniaLewy() && ((BramaPrzesuwna)elPoprzedni).GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.OdCzolaSlupa)
                {
                    PozycjaYSrodekWidokuZGory -= ((BramaPrzesuwna)elPoprzedni).luzPomiedzySlupami * ratioForDrawing;
                    if (el is SlupMurowany && ((BramaPrzesuwna)elPoprzedni).GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
                    {
                        PozycjaYSrodekWidokuZGory += (((ElementSlup)el).GetWymiarB() / 2 + ((BramaPrzesuwna)elPoprzedni).GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().Item1 / 2 + 20) * ratioForDrawing - szerokoscStosowana;
                    }
                }
                else if (el is BramaPrzesuwna && (elPoprzedni is ElementSlup) && ((BramaPrzesuwna)el).KierunekOtwieraniaPrawy() && ((BramaPrzesuwna)el).GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.OdCzolaSlupa)
                {
                    PozycjaYSrodekWidokuZGory += ((BramaPrzesuwna)el).luzPomiedzySlupami * ratioForDrawing;
                    if (elPoprzedni is SlupMurowany && ((BramaPrzesuwna)el).GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
                    {
                        PozycjaYSrodekWidokuZGory -= (((ElementSlup)elPoprzedni).GetWymiarB() / 2 + ((BramaPrzesuwna)el).GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego().Item1 / 2 + 20) * ratioForDrawing-szerokoscStosowana;
                    }
                }
            }

            List<UIElement> l = new List<UIElement>();
			// The presets depend on the current centre line in print mode, so they are set after
			// the shifts above.
			if (!WersjaWydruk)
			{
				UstawNastawy(ratioForDrawing);
			}
			else
			{
				UstawNastawyWydruk(ratioForDrawing);
			}
            // Dispatches on the runtime type. Gates, wickets and panels are drawn with oferta true
            // whatever the caller passed, while posts get the caller's flag. An element matching
            // none of these types adds no shape but still gets dimension and anchor handling
            // below.
            if (el is BramaPrzesuwna)
            {
                l.AddRange(GetBramaPrzesuwna(el as BramaPrzesuwna, pozycjaX, ratioForDrawing, wymiarBMaxSlupaSasiada, true));
            }
            else if (el is BramaDwuskrzydlowa)
            {
                l.AddRange(GetBramaDwuskrzydlowa(el as BramaDwuskrzydlowa, pozycjaX, ratioForDrawing, true));
            }
            else if (el is Furtka)
            {
                l.AddRange(GetFurtka(el as Furtka, pozycjaX, ratioForDrawing, true));
            }
            else if (el is Przeslo)
            {
                l.AddRange(GetPrzeslo(el as Przeslo, pozycjaX, ratioForDrawing, true));
            }
            else if (el is SlupStalowy)
            {
                // Steel posts with a 300x60 section get the dedicated drawing. Among other steel
                // posts, WrocDoLinii set to Tak adds the return-to-line parts; all remaining ones
                // get the plain post.
                if (el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj) != null && (el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana == WartosciWlasciwosciEnum._300x60x2 || el.GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj).WartoscWybrana == WartosciWlasciwosciEnum._300x60x3))
                {
                    l.AddRange(GetSlupJaspis(el as SlupStalowy, pozycjaX, ratioForDrawing, oferta));
                }
                else if (el.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii) != null && el.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii).WartoscWybrana == WartosciWlasciwosciEnum.Tak)
                {
                    l.AddRange(GetSlupStalowyZPowrotemDoLinii(el as SlupStalowy, pozycjaX, ratioForDrawing, oferta));
                }
                else
                {
                    l.AddRange(GetSlupStalowy(el as SlupStalowy, pozycjaX, ratioForDrawing, oferta));
                }
            }
            else if (el is SlupMurowany)
            {
                l.AddRange(GetSlupMurowany(el as SlupMurowany, pozycjaX, ratioForDrawing, oferta));
            }
            else if (el is PaxBox)
            {
                l.AddRange(GetPaxBox(el as PaxBox, pozycjaX, ratioForDrawing, oferta));
            }
            else if (el is CenterBox)
            {
                l.AddRange(GetCenterBox(el as CenterBox, pozycjaX, ratioForDrawing, oferta));
            }
            else if (el is PortaLux)
            {
                l.AddRange(GetPortalux(el as PortaLux, pozycjaX, ratioForDrawing, oferta));
            }
            // The first element starts the dimension chain at the current centre line. If it is
            // also the last element, the chain ends there too.
            if (elPoprzedni == null)
			{
				pozycjaYPoczatkowaWymiaru = PozycjaYSrodekWidokuZGory;
                if (elNastepny == null)
                {
                    pozycjaYKoncowaWymiaru = PozycjaYSrodekWidokuZGory;
                }
			}

			// A post that closes a run of non-post elements fixes the end Y of the dimension for
			// that run at the current centre line.
			if (el != null && elPoprzedni != null && el.IsSlup() && !elPoprzedni.IsSlup())
			{
				pozycjaYKoncowaWymiaru = PozycjaYSrodekWidokuZGory;
            }
            //wymiary
            if (el.IsSlup() && elPoprzedni != null && !elPoprzedni.IsSlup() && el.Rzedna1 != 0)
            {
                //poczatek wymiaru
                string s;
				s = GetPrefixForName(elPoprzedni, true);
				string text = Math.Round(elPoprzedni.GetSzerokoscElementu(), 1).ToString();
				l.AddRange(canvasDrawing.GetWymiarPoziom(pozycjaX - (elPoprzedni.GetSzerokoscElementu() + szerokoscStosowana) * ratioForDrawing, pozycjaX, pozycjaYPoczatkowaWymiaru, PozycjaYGornaWymiarow, pozycjaYKoncowaWymiaru, PozycjaYGornaWymiarow, text, s, true, true));
                pozycjaYPoczatkowaWymiaru = pozycjaYKoncowaWymiaru;
            }
            else if (!el.IsSlup() && elNastepny == null)
            {
                //wstaw wymiar elementu
                string s;
                s = GetPrefixForName(el, true);
                string text = Math.Round(el.GetSzerokoscElementu(), 1).ToString();
                l.AddRange(canvasDrawing.GetWymiarPoziom(pozycjaX, pozycjaX + el.GetSzerokoscElementu() * ratioForDrawing, pozycjaYPoczatkowaWymiaru, PozycjaYGornaWymiarow, pozycjaYKoncowaWymiaru, PozycjaYGornaWymiarow, text, s, true, true));

            }
            //szerokosc przecinwwagi
            if (el is BramaPrzesuwna)
            {
                // Counterweight dimension values in pixels. pomWieksze is the gate clearance;
                // pomMniejsze adds a fixed 110 to it. Which of the two is the start and which is
                // the end extension depends on the opening direction.
                double szerSlupaProwadzacego = el.GetBramaPrzesuwna().GetWymiaryPrzekrojuSlupaProwadzacego().Item1 * ratioForDrawing;
                double szerokoscBramy = el.GetBramaPrzesuwna().GetSzerokoscElementu() * ratioForDrawing;
                double szer = el.GetBramaPrzesuwna().SzerokoscPrzeciwwagi() * ratioForDrawing;
                double pomWieksze = ((BramaPrzesuwna)el).luzPomiedzySlupami * ratioForDrawing;
                double pomMniejsze = 1 * 110 * ratioForDrawing + ((BramaPrzesuwna)el).luzPomiedzySlupami * ratioForDrawing;
                // Only drawn when the gate has a counterweight. Left-opening spans from pozycjaX −
                // width to pozycjaX; right-opening spans from the gate end outward. The line sits
                // 90 + clearance + 6 (all × ratio) + 2 + the guide-post width above the centre
                // line; for example, ratio 0.1, clearance 80 and guide post 80 give centre − 27.6.
                if (szer > 0)
                {
                    l.AddRange(canvasDrawing.GetWymiarPoziom(el.GetBramaPrzesuwna().KierunekOtwieraniaLewy() ? pozycjaX - szer : pozycjaX + szerokoscBramy, el.GetBramaPrzesuwna().KierunekOtwieraniaLewy() ? pozycjaX : pozycjaX + szerokoscBramy + szer, PozycjaYSrodekWidokuZGory - (el.GetBramaPrzesuwna().KierunekOtwieraniaLewy() ? pomWieksze : pomMniejsze), (PozycjaYSrodekWidokuZGory - 90 * ratioForDrawing - ((BramaPrzesuwna)el).luzPomiedzySlupami * ratioForDrawing - 2 * szerokoscProstokataOdlegloscWewnetrzna * ratioForDrawing - szerokoscProstokata - szerSlupaProwadzacego), PozycjaYSrodekWidokuZGory - (el.GetBramaPrzesuwna().KierunekOtwieraniaLewy() ? pomMniejsze : pomWieksze), PozycjaYSrodekWidokuZGory - 90 * ratioForDrawing - ((BramaPrzesuwna)el).luzPomiedzySlupami * ratioForDrawing - 2 * szerokoscProstokataOdlegloscWewnetrzna * ratioForDrawing - szerokoscProstokata - szerSlupaProwadzacego, el.GetBramaPrzesuwna().SzerokoscPrzeciwwagi().ToString(), string.Empty, true, true));
                }
            }
            // Anchor marker: pozycjaX is assumed to map Rzedna1, so the insertion point lies at
            // pozycjaX + (rzednaWstawienia − Rzedna1) × ratio. Example: pozycjaX 500, ratio 0.1,
            // Rzedna1 3000, rzednaWstawienia 3500 gives X 550. The label shows rzednaWstawienia /
            // 1000, and a vertical line rises 300 × ratio plus the opening height from the centre
            // line.
            if(el.IsKotwica())
            {
                double dlugoscOtwarcia = 300;
                double istspw = (pozycjaX / ratioForDrawing - el.Rzedna1 + el.rzednaWstawienia) * ratioForDrawing;
                EtykietaTekstowa et = canvasDrawing.GetEtykietaTekstowaPikietiaz(new Point(istspw, PozycjaYSrodekWidokuZGory - dlugoscOtwarcia * ratioForDrawing - wysokoscOtwarciaBramyFurtki), el.rzednaWstawienia / 1000, widokMainSetting.BrushKotwica, dlugoscOtwarcia * ratioForDrawing * 2 / 3);
				l.Add(et);
                Line line = canvasDrawing.GetLine(istspw , PozycjaYSrodekWidokuZGory, istspw, PozycjaYSrodekWidokuZGory - dlugoscOtwarcia * ratioForDrawing - wysokoscOtwarciaBramyFurtki, widokMainSetting.BrushKotwica, "", 1, false);
                l.Add(line);
            }
			return l;
		}

		/// <summary>
		/// Screen presets, all proportional to the ratio. Example at ratio 0.1: margin 6, click
		/// half-height 30.5 − 6 = 24.5, opening height 24.5 − 10.17 ≈ 14.33.
		/// </summary>
		private void UstawNastawy(double ratioForDrawing)
		{
			marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu = 60 * ratioForDrawing;
			wysokoscKlikania = 305 * ratioForDrawing - marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu;
			wysokoscOtwarciaBramyFurtki = 305 * ratioForDrawing - marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu - 305 * ratioForDrawing / 3;
		}

		/// <summary>
		/// Print presets follow the distance d between the centre line and Pozycja0: click
		/// half-height is d − margin and opening height is 0.3·d − margin. Example: d 100, ratio
		/// 0.1 gives 99 and 29. When 0.3·d is below the margin, the opening height is negative,
		/// which reverses the sign of the swing angles derived from it.
		/// </summary>
		private void UstawNastawyWydruk(double ratioForDrawing)
		{
			wysokoscKlikania = 10 * ratioForDrawing;
			wysokoscOtwarciaBramyFurtki = 10 * ratioForDrawing;
			marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu = 10 * ratioForDrawing;
			wysokoscKlikania = (PozycjaYSrodekWidokuZGory - Pozycja0) - marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu;
			wysokoscOtwarciaBramyFurtki = PozycjaYSrodekWidokuZGory - Pozycja0 - marginesBezpieczenstwaBramyFurtkiDoLiniWidokuZPrzodu - (PozycjaYSrodekWidokuZGory - Pozycja0) * 7 / 10;
		}

        //___________________________________________________________________________________________
        private List<UIElement> GetBramaPrzesuwna(BramaPrzesuwna brama, double pozycjaX, double ratioForDrawing, double wymiarBSlupMax, bool oferta = false)
        {
            // Draws a sliding gate: a hit rectangle over the real leaf width, the leaf raised by
            // its clearance and extended by the counterweight on the opening side, the guide-post
            // square, an optional run-on post, a station label and green lines for the open
            // position. As a side effect it stores the clearance on the gate, which GetElement
            // reads both before and after drawing.
            string prefix = GetPrefixForName(brama);
            int liczlB = 0;
            double odleglosc = 0;
            // GetElement always passes oferta true here, so in practice this is 10 × ratio.
            if (oferta)
            {
                odleglosc = 10 * ratioForDrawing;
            }
            else
            {
                odleglosc = 2;
            }
            // Nominal and real widths can differ; the counterweight and front profile widths are
            // used for the open-position marks. All four values are in pixels.
            double szerokoscBramy = brama.GetSzerokoscElementu() * ratioForDrawing;
            double szerokoscBramyRzeczywista = brama.GetRzeczywistaSzerokoscElementu() * ratioForDrawing;
            double szerokoscPrzeciwwagi = brama.SzerokoscPrzeciwwagi() * ratioForDrawing;
            double szerokoscKsztaltownikaCzolowego = brama.SzerokoscKsztaltownikaCzolowego() * ratioForDrawing;
            brama.GetWlasciwosc(NazwaWlasciwosciEnum.Zamek);
            double pozycjaYSrodekWidokuZGoryTemp = PozycjaYSrodekWidokuZGory;
            // Right-opening gates are pushed right by the nominal minus real width so the real
            // leaf ends where the nominal one does. Example: 4000 nominal, 3800 real, ratio 0.1
            // gives +20.
            if(!brama.KierunekOtwieraniaLewy())
            {
                pozycjaX += (szerokoscBramy - szerokoscBramyRzeczywista);
            }
            // A steel post before the gate that does not return to the line (WrocDoLinii Nie)
            // passes its setback to the gate, and the gate is drawn that much higher. The shared
            // centre line is left unchanged.
            if (elPoprzedni != null && elPoprzedni is SlupStalowy)
            {
                var wrocLini = elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
                if (wrocLini != null)
                {
                    if (wrocLini.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
                    {
                        brama.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
                        pozycjaYSrodekWidokuZGoryTemp -= brama.PolozenieCofnietejLiniiOgrodzenia;
                    }
                }
            }
            // Clearance starts at half the line width plus 70; the neighbour post offset chosen
            // below is added to it. Example: odleglosc 1 and an offset of 50 give 120.5, which
            // callers scale by the ratio.
            brama.luzPomiedzySlupami = odleglosc * 0.5 + 70;
            double SzerSlupaProwadzacegoTemp = brama.GetWymiaryPrzekrojuSlupaProwadzacego().Item1 * ratioForDrawing;
            // Neighbour post offsets are doubled when elements sit on one side of the line, and
            // used as they are when aligned.
            double semuCoPrzesuwa = 1;
            if (!WyrowanieLiniiOgrodzenia)
            {
                semuCoPrzesuwa = 2;
            }
            // For side run-on (NajazdBoczny) the tests run in this order: the next post for a
            // left-opening gate when its doubled offset beats the current value; the previous post
            // for a right-opening gate on the same test; the previous post for any left-opening
            // gate; and finally any next post. If none matches, the caller's value stays.
            if (brama.GetWartoscWybrana(NazwaWlasciwosciEnum.Najazd) == WartosciWlasciwosciEnum.NajazdBoczny)
            {

                // Example, aligned: left-opening, next post offset 50, caller's value 80; since
                // 100 > 80, the value becomes 50 × 1 = 50.
                if ((elNastepny is ElementSlup) && brama.KierunekOtwieraniaLewy() && ((ElementSlup)elNastepny).ObliczPrzesuniecieOSlup() * 2 > wymiarBSlupMax)
                {
                    wymiarBSlupMax = ((ElementSlup)elNastepny).ObliczPrzesuniecieOSlup() * semuCoPrzesuwa;
                }
                else if ((elPoprzedni is ElementSlup) && brama.KierunekOtwieraniaPrawy() && ((ElementSlup)elPoprzedni).ObliczPrzesuniecieOSlup() * 2 > wymiarBSlupMax)
                {
                    wymiarBSlupMax = ((ElementSlup)elPoprzedni).ObliczPrzesuniecieOSlup() * semuCoPrzesuwa;
                }
                else if (brama.KierunekOtwieraniaLewy() && elPoprzedni is ElementSlup)
                {
                    wymiarBSlupMax = ((ElementSlup)elPoprzedni).ObliczPrzesuniecieOSlup() * semuCoPrzesuwa;
                }
                else if (elNastepny is ElementSlup)
                {
                    wymiarBSlupMax = ((ElementSlup)elNastepny).ObliczPrzesuniecieOSlup() * semuCoPrzesuwa;
                }
            }
            else
            {
                // Other run-on types: a left-opening gate takes the previous post's offset;
                // otherwise the next post's offset is taken. If neither neighbour is a post, the
                // caller's value stays.
                if (brama.KierunekOtwieraniaLewy() && elPoprzedni is ElementSlup)
                {
                    wymiarBSlupMax = ((ElementSlup)elPoprzedni).ObliczPrzesuniecieOSlup() * semuCoPrzesuwa;
                }
                else if (elNastepny is ElementSlup)
                {
                    wymiarBSlupMax = ((ElementSlup)elNastepny).ObliczPrzesuniecieOSlup() * semuCoPrzesuwa;
                }
            }
            brama.luzPomiedzySlupami += wymiarBSlupMax;
            List<UIElement> l = new List<UIElement>();
            // Transparent rectangle for hit testing, centred on the gate's own line over the real
            // width.
            l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - wysokoscKlikania, szerokoscBramyRzeczywista, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
            // The leaf, drawn clearance × ratio above the gate's line. It extends by the
            // counterweight width to the left for left-opening gates; for right-opening gates the
            // extra width runs to the right of pozycjaX.
            l.Add(canvasDrawing.GetRectangle(brama.KierunekOtwieraniaLewy() ? pozycjaX - szerokoscPrzeciwwagi : pozycjaX, pozycjaYSrodekWidokuZGoryTemp - brama.luzPomiedzySlupami * ratioForDrawing - szerokoscProstokata, szerokoscBramyRzeczywista + szerokoscPrzeciwwagi, szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odleglosc));
            // listTemp refers to the same list as l, so the guide-post rectangle added next stays
            // in the returned list.
            var listTemp = l;
            double przesuniecie = brama.luzPomiedzySlupami * ratioForDrawing + odleglosc * 0.5 + 1 * 90 * ratioForDrawing; //0.5 z powodu że na wydruku linia widna działa w połowie
            // Guide-post square with its side equal to the post's section. It sits left of
            // pozycjaX for left-opening gates and right of the real leaf end otherwise, one full
            // side above the offset computed above.
            l.Add(canvasDrawing.GetRectangle(brama.KierunekOtwieraniaLewy() ? pozycjaX - SzerSlupaProwadzacegoTemp : pozycjaX + szerokoscBramyRzeczywista, pozycjaYSrodekWidokuZGoryTemp - przesuniecie - szerokoscProstokata - SzerSlupaProwadzacegoTemp, SzerSlupaProwadzacegoTemp, SzerSlupaProwadzacegoTemp, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 0));
            l = listTemp;
            //element doklejany SLPU
            if (brama.GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy) != null)
            {
                if (brama.GetWlasciwosc(NazwaWlasciwosciEnum.SlupNajazdowy).WartoscWybrana != WartosciWlasciwosciEnum.Brak)
                {
                    brama.GetWymiaryPrzekrojuDodatkowegoSlupaNajazdowego();
                    SlupStalowy ELEMENT = brama.GetObiektDodatkowegoSlupaNajazdowego().Item1;
                    l.AddRange(GetSlupStalowy(ELEMENT, pozycjaX + brama.GetObiektDodatkowegoSlupaNajazdowego().Item2 * ratioForDrawing, ratioForDrawing, oferta,(pozycjaYSrodekWidokuZGoryTemp - (brama.GetObiektDodatkowegoSlupaNajazdowego().Item3 * ratioForDrawing) - (odleglosc + szerokoscProstokata) / 2)));
                }
            }
            // Station of the fully open leaf end. Left-opening gives Rzedna1 − (width +
            // counterweight + front profile); right-opening gives Rzedna2 plus the same sum,
            // divided by 1000. Example: Rzedna1 10000, 4000 + 1500 + 100 gives 4.4.
            double temppodpis = brama.KierunekOtwieraniaLewy() ? (brama.Rzedna1-(brama.GetSzerokoscElementu()+brama.SzerokoscPrzeciwwagi()+brama.SzerokoscKsztaltownikaCzolowego())) / 1000 : (brama.Rzedna2+ (brama.GetSzerokoscElementu() + brama.SzerokoscPrzeciwwagi() + brama.SzerokoscKsztaltownikaCzolowego())) / 1000;
            // Label placed 300 × ratio above the gate line, at the open position on the opening
            // side.
            l.Add(canvasDrawing.GetEtykietaTekstowaPikietiaz(new Point(brama.KierunekOtwieraniaLewy() ? pozycjaX - (szerokoscBramyRzeczywista + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego) : pozycjaX + szerokoscBramyRzeczywista * 2 + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego, pozycjaYSrodekWidokuZGoryTemp - 300 * ratioForDrawing), temppodpis, Brushes.Green, 300 * ratioForDrawing * 2 / 3));
            // Green horizontal line on the leaf's Y, from the open position back toward the
            // counterweight end. It shows where the leaf travels when opened.
            l.Add(canvasDrawing.GetLine(brama.KierunekOtwieraniaLewy() ? pozycjaX - (szerokoscBramyRzeczywista + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego) : pozycjaX + szerokoscBramyRzeczywista + szerokoscPrzeciwwagi, pozycjaYSrodekWidokuZGoryTemp - brama.luzPomiedzySlupami * ratioForDrawing - szerokoscProstokata, brama.KierunekOtwieraniaLewy() ? pozycjaX - szerokoscPrzeciwwagi : pozycjaX + szerokoscBramyRzeczywista * 2 + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego, pozycjaYSrodekWidokuZGoryTemp - brama.luzPomiedzySlupami * ratioForDrawing - szerokoscProstokata, Brushes.Green, prefix + liczlB++, szerokoscProstokata, true));
            // Green vertical tick 300 × ratio tall at the open position. It connects the travel
            // line to the station label.
            l.Add(canvasDrawing.GetLine(brama.KierunekOtwieraniaLewy() ? pozycjaX - (szerokoscBramyRzeczywista + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego) : pozycjaX + szerokoscBramyRzeczywista * 2 + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego, pozycjaYSrodekWidokuZGoryTemp - brama.luzPomiedzySlupami * ratioForDrawing - szerokoscProstokata, brama.KierunekOtwieraniaLewy() ? pozycjaX - (szerokoscBramyRzeczywista + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego) : pozycjaX + szerokoscBramyRzeczywista * 2 + szerokoscPrzeciwwagi + szerokoscKsztaltownikaCzolowego, pozycjaYSrodekWidokuZGoryTemp - brama.luzPomiedzySlupami * ratioForDrawing - szerokoscProstokata - 300 * ratioForDrawing, Brushes.Green, prefix + liczlB++, 1, false));
            return l;
        }
		//___________________________________________________________________________________________
		private List<UIElement> GetBramaDwuskrzydlowa(BramaDwuskrzydlowa brama, double pozycjaX, double ratioForDrawing, bool oferta = false)
		{
			// Draws a swing gate, single or double leaf. Each leaf is a thin rectangle rotated by
			// an angle taken from the opening height, and a thin line joins the hinge area to the
			// swung end of the leaf. The gate also takes a setback from a previous steel post and
			// a one-side offset when not aligned.
			string prefix = GetPrefixForName(brama);
			int liczlB = 0;
			double szerokoscBramy = brama.GetSzerokoscElementu() * ratioForDrawing;
			// RodzajBramy Jednoskrzydlowa selects single-leaf drawing. For a single leaf,
			// SkrzydloCzynne L says the left leaf width is the one that moves.
			bool jednoskrzydlowa = false;
			if (brama.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajBramy) == WartosciWlasciwosciEnum.Jednoskrzydlowa)
			{
				jednoskrzydlowa = true;
			}
			bool skrzydloLewe = false;
			if (brama.GetWartoscWybrana(NazwaWlasciwosciEnum.SkrzydloCzynne) == WartosciWlasciwosciEnum.L)
			{
				skrzydloLewe = true;
			}
			brama.GetWartoscWybrana(NazwaWlasciwosciEnum.SkrzydloCzynne);
			double alfaLewe = 0;
			double alfaPrawe = 0;
			double kat = 0;
			double pozycjaYSrodekWidokuZGoryTemp = PozycjaYSrodekWidokuZGory;
			// Swing angle in degrees is atan(opening height / leaf width in pixels). Example:
			// height 14.33, leaf 1500 at ratio 0.1 is 150 pixels, giving about 5.46°. For a double
			// gate the right leaf gets the negative angle so the two leaves open toward opposite
			// sides.
			if (jednoskrzydlowa)
			{
				double szerSkrzydla = skrzydloLewe ? brama.GetSzerokoscSkrzydloPoLewej() : brama.GetSzerokoscSkrzydloPoPrawej();
				kat = Math.Atan(wysokoscOtwarciaBramyFurtki / (szerSkrzydla * ratioForDrawing)) * 180 / Math.PI;
			}
			else
			{
				alfaLewe = Math.Atan(wysokoscOtwarciaBramyFurtki / (brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing)) * 180 / Math.PI;
				alfaPrawe = -Math.Atan(wysokoscOtwarciaBramyFurtki / (brama.GetSzerokoscSkrzydloPoPrawej() * ratioForDrawing)) * 180 / Math.PI;
			}

			// As for sliding gates, a previous steel post with WrocDoLinii Nie hands its setback
			// on, and this gate is drawn higher by it.
			if (elPoprzedni != null && elPoprzedni is SlupStalowy)
			{
				var wrocLini = elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
				if (wrocLini != null)
				{
					if (wrocLini.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
					{
						brama.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
						pozycjaYSrodekWidokuZGoryTemp -= brama.PolozenieCofnietejLiniiOgrodzenia;
					}
				}

			}
			// Opening into the property mirrors every angle, so the leaves swing to the other side
			// of the line.
			if (brama.KierunekOtwieraniaDoPosesji())
			{
				alfaLewe = -alfaLewe;
				alfaPrawe = -alfaPrawe;
				kat = -kat;
			}

			// grubosc is the length of the tick between double leaves. razCylindra (9 × ratio) is
			// the end gap: leaves are shortened by four of them and start one in from the hinge.
			double grubosc = 10;
			double razCylindra = ratioForDrawing * 9;
			double odlOd = 0;
			if (oferta)
			{
				odlOd = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				odlOd = 2; // multiply 10 gdy oferta
			}

			// When not aligned, the gate sits above the line by the offset from its neighbouring
			// posts (see ObliczWyrownanieElementu), scaled to pixels.
			var wyznacznikDlaPochylania = 0.0;
			if (!WyrowanieLiniiOgrodzenia)
			{
				
				wyznacznikDlaPochylania = ObliczWyrownanieElementu(brama) * ratioForDrawing;
			}

			List<UIElement> l = new List<UIElement>();
			// Two identical transparent hit rectangles are added; only their name suffixes differ.
			l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - wysokoscKlikania, szerokoscBramy, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - wysokoscKlikania, szerokoscBramy, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			if (jednoskrzydlowa)
			{
				Polyline skrzydlo;
				// Left active leaf starts one gap in from pozycjaX and turns by +kat. A right
				// active leaf starts four gaps in and turns by −kat about a point one gap before
				// the gate's right end. The turn point's Y ignores the one-side offset.
				if (skrzydloLewe)
				{
					double x1 = pozycjaX + razCylindra;
					double x2 = pozycjaX + razCylindra;
					double koniec = kat;
					skrzydlo = canvasDrawing.GetRectangle(x1, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - szerokoscProstokata / 2, szerokoscBramy - (razCylindra * 4), szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 2, koniec, x2, pozycjaYSrodekWidokuZGoryTemp - szerokoscProstokata / 2);
				}
				else
				{
					double x1 = pozycjaX + razCylindra * 4;
					double x2 = pozycjaX + szerokoscBramy - razCylindra;
					double koniec = -kat;
					skrzydlo = canvasDrawing.GetRectangle(x1, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - szerokoscProstokata / 2, szerokoscBramy - (razCylindra * 4), szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 2, koniec, x2, pozycjaYSrodekWidokuZGoryTemp - szerokoscProstokata / 2);
				}

				l.Add(skrzydlo);
				// The leaf's corner is mapped through its RenderTransform to find where the swung
				// leaf ends. A thin line from the hinge point (zawias) on the unshifted centre
				// line to that corner shows the swing.
				var temp = skrzydlo.RenderTransform;
				Point startSkrzydla;
				Point zawias = new Point() { Y = pozycjaYSrodekWidokuZGoryTemp };
				if (skrzydloLewe)
				{
					startSkrzydla = temp.Transform(new Point(skrzydlo.Points[2].X, skrzydlo.Points[2].Y));
					zawias.X = pozycjaX + brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing;
				}
				else
				{
					startSkrzydla = temp.Transform(new Point(skrzydlo.Points[3].X, skrzydlo.Points[3].Y));
					zawias.X = pozycjaX;
				}

				l.Add(canvasDrawing.GetLine(zawias.X, zawias.Y, startSkrzydla.X, startSkrzydla.Y, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 1, false));
			}
			else
			{
				// Short vertical tick where the two leaves meet, grubosc long and centred on the
				// gate's line.
				l.Add(canvasDrawing.GetLine(pozycjaX + brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - grubosc / 2, pozycjaX + brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania + grubosc / 2, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 1, false));
				// Left leaf turns about its left end and right leaf about its right end. Both are
				// shortened by four gaps, and the right one starts three gaps past the joint.
				var skrzydloLewea = canvasDrawing.GetRectangle(pozycjaX + razCylindra, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - szerokoscProstokata / 2, brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing - (razCylindra * 4), szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odlOd, alfaLewe, pozycjaX + razCylindra, pozycjaYSrodekWidokuZGoryTemp - szerokoscProstokata / 2);
				var skrzydloPrawe = canvasDrawing.GetRectangle(pozycjaX + brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing + razCylindra * 3, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania - szerokoscProstokata / 2, brama.GetSzerokoscSkrzydloPoPrawej() * ratioForDrawing - (razCylindra * 4), szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odlOd, alfaPrawe, pozycjaX + szerokoscBramy - razCylindra, pozycjaYSrodekWidokuZGoryTemp - szerokoscProstokata / 2);
				l.Add(skrzydloLewea);
				l.Add(skrzydloPrawe);
				// Each leaf's corner is mapped through its transform. A line from the joint at the
				// gate's line to each mapped corner marks the two swings.
				var temp = skrzydloLewea.RenderTransform;
				var startSkrzydla = temp.Transform(new Point(skrzydloLewea.Points[2].X, skrzydloPrawe.Points[2].Y));
				l.Add(canvasDrawing.GetLine(pozycjaX + brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania, startSkrzydla.X, startSkrzydla.Y, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 1, false));
				temp = skrzydloPrawe.RenderTransform;
				startSkrzydla = temp.Transform(new Point(skrzydloPrawe.Points[0].X, skrzydloPrawe.Points[0].Y));

				l.Add(canvasDrawing.GetLine(pozycjaX + brama.GetSzerokoscSkrzydloPoLewej() * ratioForDrawing, pozycjaYSrodekWidokuZGoryTemp - wyznacznikDlaPochylania, startSkrzydla.X, startSkrzydla.Y, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, 1, false));
			}

			return l;
		}

		//___________________________________________________________________________________________
		private Point PktLiniiOtwierania(double szerokoscSkrzydla, double pozycjaX, double ratioForDrawing, double katPochyleniaSkrzydloLewe, double przestrzenX, double pozycjaY)
		{

			// Returns the free end of a leaf turned by the given angle from pozycjaX +
			// przestrzenX. The leaf length b is the width in pixels less four gaps; x moves by
			// b·cos(a) and y by b·|sin(a)|, upward for positive angles. Example: b 100, a 30°
			// gives x + 86.6 and y − 50.
			int kierunek = katPochyleniaSkrzydloLewe > 0 ? 1 : -1;
			double b = szerokoscSkrzydla * ratioForDrawing - przestrzenX * 4;
			double cosa = Math.Cos(katPochyleniaSkrzydloLewe * Math.PI / 180) * b;
			double cosb = Math.Sqrt(Math.Pow(b, 2) - Math.Pow(cosa, 2));
			var zwrocony = new Point() { X = pozycjaX + przestrzenX + cosa, Y = pozycjaY - kierunek * cosb };
			return zwrocony;
		}


        //Za punkt gorny lewy panela wensy!
		private Point PktLiniiOtwierania_2(double x, double y, double szerokoscLinii, double kat, WartosciWlasciwosciEnum kierunekOtwierania)
		{
			// Point at the end of a line of length szerokoscLinii turned by kat degrees. LUL and
			// PPO measure from x; PUL and LPO measure back from x + length and move y the opposite
			// way. Example: length 100, 10° gives (x + 98.48, y + 17.36) for LUL. Any other
			// direction returns (0, 0).
			Point pkt;
			pkt = new Point();
			double cosKat = Math.Cos(kat * Math.PI / 180) * szerokoscLinii;
			double sinKat = Math.Sin(kat * Math.PI / 180) * szerokoscLinii;
			if (kierunekOtwierania == WartosciWlasciwosciEnum.LUL)
			{
				pkt.X = x + cosKat;
				pkt.Y = y + sinKat;
			}
			else if (kierunekOtwierania == WartosciWlasciwosciEnum.PUL)
			{
				pkt.X = x + szerokoscLinii - cosKat;
				pkt.Y = y - sinKat;
			}
			if (kierunekOtwierania == WartosciWlasciwosciEnum.LPO)
			{
				pkt.X = x + szerokoscLinii - cosKat;
				pkt.Y = y - sinKat;
			}
			else if (kierunekOtwierania == WartosciWlasciwosciEnum.PPO)
			{
				pkt.X = x + cosKat;
				pkt.Y = y + sinKat;
			}
			return pkt;
		}

        //_______________________________________________________________________________________________
        private List<UIElement> GetFurtka(Furtka furtka, double pozycjaX, double ratioForDrawing, bool oferta = false)
        {
            // Draws a wicket as a hit rectangle, a leaf rotated about its hinge and a line to the
            // swung end. Its setback comes from a neighbouring PortaLux or steel post and is
            // stored on the wicket. Leaf length is the width less a 9 × ratio inset at each end.
            // Example: width 1000 at ratio 0.1 gives 100 − 1.8 = 98.2.
            string prefix = GetPrefixForName(furtka);
            int liczlB = 0;
            double szerokoscFurtki = furtka.GetSzerokoscElementu() * ratioForDrawing;
            double grubosc = szerokoscProstokata;
            double kat = Math.Atan(wysokoscOtwarciaBramyFurtki / szerokoscFurtki) * 180 / Math.PI;
            double grubszaLiniaProstokataNa90stopni = ratioForDrawing * 9;
            double pozycjaSlupaX = 0;
            double pozycjaSlupaY = PozycjaYSrodekWidokuZGory;
            //pozycja furtki
            double dodatekXLewe = pozycjaX + szerokoscFurtki;
            double dodatekYPrawe = PozycjaYSrodekWidokuZGory;
            double dodatekXPrawe = pozycjaX + grubszaLiniaProstokataNa90stopni;
            double przestrzenMiedzyScianami = szerokoscFurtki - 2 * grubszaLiniaProstokataNa90stopni;
            double dodatekXPrawePrzestrzenMiedzyscianami = pozycjaX + przestrzenMiedzyScianami;
            // Next to a PortaLux roofed to the left and mounted away from the property
            // (OdPosesji), the setback is the depth of a default-built PortaLux less the previous
            // steel post width, or half that width when aligned; both are in pixels. If the
            // PortaLux has no roof direction, the stored setback is left as it was.
            if (elNastepny != null && elNastepny is PortaLux)
            {
                var kierunekZadaszenia = elNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia);
                var umiejscowienie = furtka.GetWlasciwosc(NazwaWlasciwosciEnum.UmiejscowienieNaSlupiePortaluxa);
                if (kierunekZadaszenia != null)
                {
                    if (umiejscowienie != null && umiejscowienie.WartoscWybrana == WartosciWlasciwosciEnum.OdPosesji && kierunekZadaszenia.WartoscWybrana == WartosciWlasciwosciEnum.L)
                    {
                        double szerSlupaPoprzedniego = 0;
                        
                        if (elPoprzedni != null && elPoprzedni is SlupStalowy)
                        {
                            szerSlupaPoprzedniego = elPoprzedni.GetSzerokoscElementu() * ratioForDrawing;
                        }
                        if (!WyrowanieLiniiOgrodzenia)
                        {
                            double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerSlupaPoprzedniego;
                            furtka.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
                        }
                        else
                        {
                            double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerSlupaPoprzedniego / 2;
                            furtka.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
                        }
                    }
                    else
                    {
                        furtka.PolozenieCofnietejLiniiOgrodzenia = 0;
                    }
                }
            }
            else if (elPoprzedni != null && elPoprzedni is PortaLux)
            {
                var kierunekZadaszenia = elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia);
                var umiejscowienie = furtka.GetWlasciwosc(NazwaWlasciwosciEnum.UmiejscowienieNaSlupiePortaluxa);
                if (kierunekZadaszenia != null)
                {
                    if (umiejscowienie != null && umiejscowienie.WartoscWybrana == WartosciWlasciwosciEnum.OdPosesji && kierunekZadaszenia.WartoscWybrana == WartosciWlasciwosciEnum.P)
                    {
                        double szerSlupaPoprzedniego = 0;
                        if (elNastepny != null && elNastepny is SlupStalowy)
                        {
                            szerSlupaPoprzedniego = elNastepny.GetSzerokoscElementu() * ratioForDrawing;
                        }
                        if (!WyrowanieLiniiOgrodzenia)
                        {
                            double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerSlupaPoprzedniego;
                            furtka.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
                        }
                        else
                        {
                            double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerSlupaPoprzedniego / 2;
                            furtka.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
                        }
                        pozycjaSlupaY -= furtka.PolozenieCofnietejLiniiOgrodzenia;
                    }
                    else
                    {
                        furtka.PolozenieCofnietejLiniiOgrodzenia = 0;
                    }
                }
            }
            //elementeprev
            else if (elPoprzedni != null && elPoprzedni is SlupStalowy)
			{
				if ((elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii))?.WartoscWybrana != WartosciWlasciwosciEnum.Nie)
				{
					elPoprzedni.PolozenieCofnietejLiniiOgrodzenia = 0;
				}
				furtka.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
				pozycjaSlupaY -= furtka.PolozenieCofnietejLiniiOgrodzenia;
				
			}
			else if (elNastepny != null && elNastepny is SlupStalowy)
			{
                // Before a steel post: a missing WrocDoLinii or Brak gives no setback; otherwise
                // the wicket takes the value currently stored on the next post.
                if ((elNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii)?.WartoscWybrana ?? WartosciWlasciwosciEnum.Brak) == WartosciWlasciwosciEnum.Brak)
                {
                    furtka.PolozenieCofnietejLiniiOgrodzenia = 0;
                }
                else
                {
				    furtka.PolozenieCofnietejLiniiOgrodzenia = elNastepny.PolozenieCofnietejLiniiOgrodzenia;
                }
				pozycjaSlupaY -= furtka.PolozenieCofnietejLiniiOgrodzenia;
			}

            // The opening direction picks the hinge X (pozycjaSlupaX) and the start of the swing
            // line. Right-hinged directions (PUL, PPO) also negate the angle. Any other value
            // leaves the hinge at X 0.
            if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LUL)
            {
                pozycjaSlupaX = dodatekXPrawe;
                dodatekXLewe = dodatekXPrawePrzestrzenMiedzyscianami;
            }
            else if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.LPO)
            {
                pozycjaSlupaX = dodatekXPrawePrzestrzenMiedzyscianami;
                dodatekXLewe = dodatekXPrawe;
            }
            else if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PUL)
            {
                pozycjaSlupaX = dodatekXPrawePrzestrzenMiedzyscianami;
                kat = -kat;
                dodatekXLewe = dodatekXPrawe;
            }
            else if (furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania) == WartosciWlasciwosciEnum.PPO)
			{
				pozycjaSlupaX = dodatekXPrawe;
				kat = -kat;
				dodatekXLewe = dodatekXPrawePrzestrzenMiedzyscianami;
			}

			// The one-side offset is skipped after a PortaLux, because the setback computed above
			// already places the wicket.
			double mProst = 0;
			if (!WyrowanieLiniiOgrodzenia && !(elPoprzedni is PortaLux))
			{
				mProst = ObliczWyrownanieElementu(furtka) * ratioForDrawing;
			}
			// End of the swing line, worked out from the inset start and the leaf length, at the
			// offset line Y.
			Point pkt = PktLiniiOtwierania_2(dodatekXPrawe, PozycjaYSrodekWidokuZGory - mProst, przestrzenMiedzyScianami, kat, furtka.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekOtwierania));

			// grubosc is reused here as line thickness: 10 × ratio with oferta, otherwise 2.
			if (oferta)
			{
				grubosc = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				grubosc = 2; // multiply 10 gdy oferta
			}
			var prostokatFurtki = canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - mProst - wysokoscKlikania, szerokoscFurtki, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0);

			// Leaf rectangle drawn at the setback Y and rotated by kat about (pozycjaSlupaX,
			// pozycjaSlupaY).
			var h1 = canvasDrawing.GetRectangle(dodatekXPrawe, PozycjaYSrodekWidokuZGory - furtka.PolozenieCofnietejLiniiOgrodzenia - mProst, przestrzenMiedzyScianami, szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, grubosc, kat, pozycjaSlupaX, pozycjaSlupaY);
			// Swing line from the leaf's free-end side to the computed end point, both moved up by
			// the setback.
			var h2 = canvasDrawing.GetLine(dodatekXLewe, dodatekYPrawe - mProst - furtka.PolozenieCofnietejLiniiOgrodzenia, pkt.X, pkt.Y - furtka.PolozenieCofnietejLiniiOgrodzenia, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, grubosc, false);


			return new List<UIElement>() { prostokatFurtki, h1, h2};
		}

		//_____________________________________________________________________________________
		private List<UIElement> GetPrzeslo(Przeslo przeslo, double pozycjaX, double ratioForDrawing, bool oferta = false, bool obrcone90stopni = false, double szerSlupDlaObr = 0 )
		{
			// Draws a panel as a hit rectangle plus the panel body, shortened by an end gap on
			// each side. Normally it runs along the line. When rotated it is a vertical bar rising
			// from the line, used for the extra panel of a return-to-line post.
			string prefix = GetPrefixForName(przeslo);
			int liczlB = 0;
			double szerokoscFurtki = przeslo.GetSzerokoscElementu() * ratioForDrawing;
			// End gap of 35 × ratio on each side; panels whose pattern name contains "sodalit"
			// (any case) use 10 × ratio. Example: width 2000 at ratio 0.1 gives a body 200 − 7 =
			// 193 pixels long.
			double grubosc = ratioForDrawing * 35;
			double odl = 0;
			if (przeslo.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit"))
			{
				grubosc = ratioForDrawing * 10; //dla sodalitu jest inny wymiar
			}
			// Along the line, a previous steel post with WrocDoLinii Nie passes on its setback;
			// any other previous steel post resets it to 0. With other neighbours, the stored
			// value stays.
			if (!obrcone90stopni)
			{
				if (elPoprzedni != null && elPoprzedni is SlupStalowy)
				{
					var wrocLini = elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
					if (wrocLini != null && wrocLini.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
					{
						przeslo.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
					}
					else
					{
						przeslo.PolozenieCofnietejLiniiOgrodzenia = 0;
					}
				}
			}
			if (oferta)
			{
				odl = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				odl = 2; // multiply 10 gdy oferta
			}
			double grubPolow = 0;
			// When not aligned, the unscaled offset is stored on the panel.
			// ObliczWyrownanieElementu reads it back when a following sodalit panel comes after a
			// sodalit panel, so consecutive ones share the same offset.
			if (!WyrowanieLiniiOgrodzenia)
            {
				przeslo.PrzesuniecieWzględemLiniiOgrodzenia = ObliczWyrownanieElementu(przeslo);
				grubPolow = ObliczWyrownanieElementu(przeslo) * ratioForDrawing;
			}
			else
			{
				// Aligned rotated panels start half a post width further right, so the bar stands
				// at the middle of the post.
				if (obrcone90stopni)
				{
					pozycjaX += szerSlupDlaObr / 2 * ratioForDrawing;
                }
			}
			//___________________________________
			List<UIElement> l = new List<UIElement>();

			if (obrcone90stopni)
			{
				// The rotated length excludes the mounting play at both ends. The bar is
				// szerokoscProstokata wide and reaches upward from just above the line.
				szerokoscFurtki = (przeslo.GetSzerokoscElementu() - przeslo.GetLuzMontazowy() * 2) * ratioForDrawing;
				l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - grubPolow - wysokoscKlikania, szerokoscFurtki, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
				l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - grubPolow - szerokoscProstokata / 2 - szerokoscFurtki - grubosc, szerokoscProstokata, szerokoscFurtki - grubosc * 2, widokMainSetting.BrushNoActiveNieSlup, widokMainSetting.BrushNoActiveNieSlup, prefix + liczlB++, odl));
			}
			else
			{

				l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - grubPolow - wysokoscKlikania, szerokoscFurtki, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
				// Panel body drawn between the end gaps, moved up by the one-side offset and the
				// setback.
				l.Add(canvasDrawing.GetRectangle(pozycjaX + grubosc, PozycjaYSrodekWidokuZGory - grubPolow - szerokoscProstokata / 2 - przeslo.PolozenieCofnietejLiniiOgrodzenia, szerokoscFurtki - grubosc * 2, szerokoscProstokata, widokMainSetting.FillWidokZGoryWypelnienieBrush, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			}
			return l;
		}
		/// <summary>
		/// Draws a steel post that returns to the line: the post itself, then its extra panel as a
		/// rotated bar and its extra post, all at the same X. A null extra part is skipped. The
		/// extra post is drawn on the shared centre line, not at the rotated panel's far end.
		/// </summary>
		private List<UIElement> GetSlupStalowyZPowrotemDoLinii(SlupStalowy slup, double pozycjaX, double ratioForDrawing, bool oferta = false, double pozycjaY = 0)
		{
			bool rot = true;
			List<UIElement> l = new List<UIElement>();
			l.AddRange(GetSlupStalowy(slup, pozycjaX, ratioForDrawing, oferta));
			if (slup.DodatkowePrzeslo != null)
			{
				l.AddRange(GetPrzeslo(slup.DodatkowePrzeslo as Przeslo, pozycjaX, ratioForDrawing, oferta, rot, slup.GetSzerokoscElementu()));
			}
			if (slup.DodatkoweSlup != null)
			{
				l.AddRange(GetSlupStalowy(slup.DodatkoweSlup as SlupStalowy, pozycjaX, ratioForDrawing, oferta));
			}

			return l;
		}
		//_____________________________________________________________________________________
		private List<UIElement> GetSlupStalowy(SlupStalowy slup, double pozycjaX, double ratioForDrawing, bool oferta = false, double pozycjaY = 0)
		{
			// Draws a steel post with an optional foot and the post rectangle. A non-zero pozycjaY
			// replaces the shared centre line; the run-on post of sliding gates uses this. With
			// WrocDoLinii set, the post moves to the setback line.
			string prefix = GetPrefixForName(slup);
			int liczlB = 0;
			double szerokoscSlupa = slup.GetSzerokoscElementu() * ratioForDrawing;
			double grubosc = slup.GetWymiarB() * ratioForDrawing;
			double odl = 0;
			var wrocDoLini = slup.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
			var obslugaWroc = slup.GetWlasciwosc(NazwaWlasciwosciEnum.ObsluzWrocDoLinii);
			double pozycjaYSrodekWidokuZGoryTemp = PozycjaYSrodekWidokuZGory;
			if (pozycjaY != 0)
			{
				pozycjaYSrodekWidokuZGoryTemp = pozycjaY;
			}
			List<UIElement> l = new List<UIElement>();
			// Foot sizes: _100x150 gives 150 × 100, any other type 250 × 250, both scaled.
			// StartowaPrawa aligns the foot's right edge with the post and StartowaLewa its left
			// edge; otherwise the foot is centred. Example: post 60, foot 150, ratio 0.1 puts a
			// centred foot at pozycjaX − 4.5.
			if (slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.Stopa)
			{
				var wymiarStopy = slup.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy);
				var kierunek = slup.GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy);
				double bokStopaX = (wymiarStopy.WartoscWybrana == WartosciWlasciwosciEnum._100x150 ? 150 : 250) * ratioForDrawing;
				double bokStopaY = (wymiarStopy.WartoscWybrana == WartosciWlasciwosciEnum._100x150 ? 100 : 250) * ratioForDrawing;
				double startX = pozycjaX + szerokoscSlupa / 2 - bokStopaX / 2;
				int mnoz = 0;
				if (kierunek.WartoscWybrana == WartosciWlasciwosciEnum.StartowaPrawa)
				{
					startX = pozycjaX - bokStopaX + szerokoscSlupa;
					mnoz = 1;
				}
				else if (kierunek.WartoscWybrana == WartosciWlasciwosciEnum.StartowaLewa)
				{
					startX = pozycjaX;
					mnoz = -1;
				}
				if (oferta)
				{
					odl = 3 * ratioForDrawing; // multiply 1 gdy oferta
				}
				else
				{
					odl = 1; // multiply 1 gdy oferta
				}
				var przesuniecie = 0.0;
				// When not aligned, the foot rises by half the post depth so it stays centred
				// under a post that hangs above the line.
				if (!WyrowanieLiniiOgrodzenia)
				{
					przesuniecie = slup.GetWymiarB() / 2 * ratioForDrawing;
				}
				var stopa = canvasDrawing.GetStopa(mnoz, startX, pozycjaYSrodekWidokuZGoryTemp - bokStopaY / 2 - przesuniecie, bokStopaX, bokStopaY, odl, slup.GetSzerokoscElementu(), (wymiarStopy.WartoscWybrana == WartosciWlasciwosciEnum._100x150 ? 150 : 250), ratioForDrawing);
				l.Add(stopa);
			}
			if (oferta)
			{
				odl = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				odl = 2; // multiply 10 gdy oferta
			}
			// Post rectangle offset: half depth when centred; the full depth when not aligned or
			// when an explicit Y is given.
			double grubPolow = grubosc / 2;
			if (!WyrowanieLiniiOgrodzenia || pozycjaY != 0)
			{
				grubPolow = grubosc;
			}

			// With WrocDoLinii set (not Brak), a first post, or one next to a wicket mounted
			// OdPosesji, gets a setback of the default PortaLux depth less its width (or half its
			// width when aligned). Otherwise it takes the previous element's setback. The post
			// then moves up by the setback plus its width (or half) and hangs down from there.
			if (wrocDoLini != null && wrocDoLini.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
			 {
				if(elPoprzedni == null || (elPoprzedni is Furtka && elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.UmiejscowienieNaSlupiePortaluxa) != null && elPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.UmiejscowienieNaSlupiePortaluxa) == WartosciWlasciwosciEnum.OdPosesji))
                {
					if (!WyrowanieLiniiOgrodzenia)
					{
						double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerokoscSlupa;
						slup.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
					}
					else
					{
						double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerokoscSlupa / 2;
						slup.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
					}
				}
				else if (elNastepny != null && elNastepny is Furtka && elNastepny.GetWlasciwosc(NazwaWlasciwosciEnum.UmiejscowienieNaSlupiePortaluxa) != null && elNastepny.GetWartoscWybrana(NazwaWlasciwosciEnum.UmiejscowienieNaSlupiePortaluxa) == WartosciWlasciwosciEnum.OdPosesji)
                {
					if (!WyrowanieLiniiOgrodzenia)
					{
						double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerokoscSlupa;
						slup.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
					}
					else
					{
						double polaOfset = new PortaLux().GetWymiarB() * ratioForDrawing - szerokoscSlupa / 2;
						slup.PolozenieCofnietejLiniiOgrodzenia = polaOfset;
					}
				}
				else
				{
					slup.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
				}

				if (!WyrowanieLiniiOgrodzenia)
				{
					pozycjaYSrodekWidokuZGoryTemp = pozycjaYSrodekWidokuZGoryTemp - slup.PolozenieCofnietejLiniiOgrodzenia- szerokoscSlupa;
				}
				else
				{
					pozycjaYSrodekWidokuZGoryTemp = pozycjaYSrodekWidokuZGoryTemp - slup.PolozenieCofnietejLiniiOgrodzenia - szerokoscSlupa/2;
				}
				grubPolow = 0;
			}
			// Hit rectangle and post rectangle share the same Y, which already includes any
			// setback.
			l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - wysokoscKlikania, szerokoscSlupa, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - grubPolow, szerokoscSlupa, grubosc, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			return l;
		}
		//_____________________________________________________________________________________
		private List<UIElement> GetSlupJaspis(SlupStalowy slup, double pozycjaX, double ratioForDrawing, bool oferta = false)
		{
			// Draws a 300x60 steel post with a fixed 60 depth and an optional foot. It does not
			// take setbacks and always uses the shared centre line.
			string prefix = GetPrefixForName(slup);
			int liczlB = 0;
			double szerokoscSlupa = slup.GetSzerokoscElementu() * ratioForDrawing;
			double grubosc = 60 * ratioForDrawing; //60 na reke zostawic!
			double odl = 0;
			List<UIElement> l = new List<UIElement>();
			if (oferta)
			{
				odl = 3 * ratioForDrawing; // multiply 3 gdy oferta
			}
			else
			{
				odl = 1; // multiply 1 gdy oferta
			}
			double grubPolow = grubosc / 2;
			if (!WyrowanieLiniiOgrodzenia)
			{
				grubPolow = grubosc;
			}
			if (slup.GetWartoscWybrana(NazwaWlasciwosciEnum.Montaz) == WartosciWlasciwosciEnum.Stopa)
			{
				double bokStopaX = 0;
				double bokStopaY = 0;
				var rodzajStopaStalowej = slup.GetWlasciwosc(NazwaWlasciwosciEnum.RodzajStopy);
				var kierunek = slup.GetWlasciwosc(NazwaWlasciwosciEnum.TypStopy);
				// A foot type of Brak still draws a 400 × 250 foot. The start direction only moves
				// the foot's X here; mnoz stays 0, and GetStopa always receives 400 as its size.
				if (rodzajStopaStalowej.WartoscWybrana != WartosciWlasciwosciEnum.Brak)
				{
					bokStopaX = (rodzajStopaStalowej.WartoscWybrana == WartosciWlasciwosciEnum._100x150 ? 150 : 250) * ratioForDrawing;
					bokStopaY = (rodzajStopaStalowej.WartoscWybrana == WartosciWlasciwosciEnum._100x150 ? 100 : 250) * ratioForDrawing;
				}
				else
				{
					bokStopaX = 400 * ratioForDrawing;
					bokStopaY = 250 * ratioForDrawing;
				}
				double startX = pozycjaX + szerokoscSlupa / 2 - bokStopaX / 2;
				int mnoz = 0;
				if (kierunek.WartoscWybrana == WartosciWlasciwosciEnum.StartowaPrawa)
				{
					startX = pozycjaX - bokStopaX + szerokoscSlupa;
				}
				else if (kierunek.WartoscWybrana == WartosciWlasciwosciEnum.StartowaLewa)
				{
					startX = pozycjaX;
				}

				double przesuniecie = 0;
				if (!WyrowanieLiniiOgrodzenia)
				{
					przesuniecie = slup.GetWymiarB() / 2 * ratioForDrawing;
				}

				var stopa = canvasDrawing.GetStopa(mnoz, startX, PozycjaYSrodekWidokuZGory - bokStopaY / 2 - przesuniecie, bokStopaX, bokStopaY, odl, slup.GetSzerokoscElementu(), 400, ratioForDrawing);
				l.Add(stopa);
			}
			l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - grubPolow, szerokoscSlupa, grubosc, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));

			return l;
		}
		//_____________________________________________________________________________________
		private List<UIElement> GetSlupMurowany(SlupMurowany slup, double pozycjaX, double ratioForDrawing, bool oferta = false)
		{
			// Draws a brick post as a hit rectangle, an A × B body (A along the line) and a brick
			// pattern. With the half-depth offset it is centred on the line when aligned;
			// otherwise it hangs above the line.
			string prefix = GetPrefixForName(slup);
			int liczlB = 0;
			double wymiarA = slup.GetWymiarA() * ratioForDrawing;
			double wymiarB = slup.GetWymiarB() * ratioForDrawing;
			double odl = 0;
			if (oferta)
			{
				odl = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				odl = 2; // multiply 10 gdy oferta
			}
			double wymiarBPolowa = wymiarB / 2;
			if (!WyrowanieLiniiOgrodzenia)
			{
				wymiarBPolowa = wymiarB;
			}
			List<UIElement> l = new List<UIElement>();
			l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - wysokoscKlikania, wymiarA, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - wymiarBPolowa, wymiarA, wymiarB, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			liczlB = KreksujSlupMurowany(pozycjaX, prefix, liczlB, wymiarA, wymiarB, l);
			return l;
		}

		/// <summary>
		/// Hatches a brick post and returns the advanced name counter so that names stay unique in
		/// the same list. It uses three rows B/3 apart and six columns A/6 apart. Rows 0 and 2 get
		/// joints at odd columns (A/3, 2A/3, A) and row 1 at even columns (A/6, A/2, 5A/6), giving
		/// staggered bricks.
		/// </summary>
		private int KreksujSlupMurowany(double pozycjaX, string prefix, int licznik, double wymiarA, double wymiarB, List<UIElement> lista)
		{
			double[] liniiPoziome = new double[3];
			double[] liniiPionowe = new double[6];
			double wymiarBPolowa = wymiarB / 2;
			if (!WyrowanieLiniiOgrodzenia)
			{
				wymiarBPolowa = wymiarB;
			}
			for (int i = 0; i < liniiPoziome.Length; i++)
			{
				liniiPoziome[i] = PozycjaYSrodekWidokuZGory - wymiarBPolowa + (i + 1) * wymiarB / liniiPoziome.Length;
			}
			for (int i = 0; i < liniiPionowe.Length; i++)
			{
				liniiPionowe[i] = pozycjaX + (i + 1) * wymiarA / liniiPionowe.Length;
			}
			// Each row's joints run from the previous row line, starting at the top edge, down to
			// this row's line.
			double lastYPos = PozycjaYSrodekWidokuZGory - wymiarBPolowa;
			for (int i = 0; i < liniiPoziome.Length; i++)
			{
				lista.Add(canvasDrawing.GetLine(pozycjaX, liniiPoziome[i], pozycjaX + wymiarA, liniiPoziome[i], widokMainSetting.BrushMain, prefix + licznik++, 1, false));
				for (int j = 0; j < liniiPionowe.Length; j++)
				{
					if (i % 2 == 0 && j % 2 != 0)
					{
						lista.Add(canvasDrawing.GetLine(liniiPionowe[j], lastYPos, liniiPionowe[j], liniiPoziome[i], widokMainSetting.BrushMain, prefix + licznik++, 1, false));
					}
					else if (i % 2 != 0 && j % 2 == 0)
					{
						lista.Add(canvasDrawing.GetLine(liniiPionowe[j], lastYPos, liniiPionowe[j], liniiPoziome[i], widokMainSetting.BrushMain, prefix + licznik++, 1, false));
					}
				}
				lastYPos = liniiPoziome[i];
			}
			return licznik;
		}
		//_____________________________________________________________________________________
		private List<UIElement> GetCenterBox(CenterBox slup, double pozycjaX, double ratioForDrawing, bool oferta = false)
		{
			// Draws a CenterBox as a hit rectangle, a body and a lengthwise line inset 10 pixels
			// at each end. The line lies on the centre line when aligned, or at mid-depth when the
			// body hangs above the line.
			const double SZEROKOSC_SLUPA_CENTER_BOX_BOK = 300;
			string prefix = GetPrefixForName(slup);
			int liczlB = 0;
			double odl = 0;
			if (oferta)
			{
				odl = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				odl = 2;
			}
			double wymiarA = slup.GetWymiarA() * ratioForDrawing;
			// Example: a depth of 350 is drawn as 300 and a depth of 250 as 250, before scaling.
			double wymiarB = (slup.GetWymiarB() < SZEROKOSC_SLUPA_CENTER_BOX_BOK ? slup.GetWymiarB() : SZEROKOSC_SLUPA_CENTER_BOX_BOK) * ratioForDrawing; // center box always 300mm
			double odlEdge = 10;
			double pozycjaYSrodekWidokuZGoryTemp = PozycjaYSrodekWidokuZGory;
			double wymiarBPolowa = wymiarB / 2;
			double przesuniecieWzgledemLiniiOgrodzenia = 0;
			// A previous steel post with WrocDoLinii Nie passes on its setback, and the box is
			// drawn that much higher.
			if (elPoprzedni != null && elPoprzedni is SlupStalowy)
			{
				var wrocLini = elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
				if (wrocLini != null)
				{
					if (wrocLini.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
					{
						slup.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
						pozycjaYSrodekWidokuZGoryTemp -= slup.PolozenieCofnietejLiniiOgrodzenia;
					}
				}
			}
			if (!WyrowanieLiniiOgrodzenia)
			{
				wymiarBPolowa = wymiarB;
				przesuniecieWzgledemLiniiOgrodzenia = wymiarB / 2;
			}

			List<UIElement> l = new List<UIElement>();
			l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - wysokoscKlikania, wymiarA, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			l.Add(canvasDrawing.GetRectangle(pozycjaX, pozycjaYSrodekWidokuZGoryTemp - wymiarBPolowa, wymiarA, wymiarB, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			l.Add(canvasDrawing.GetLine(pozycjaX + odlEdge, pozycjaYSrodekWidokuZGoryTemp - przesuniecieWzgledemLiniiOgrodzenia, pozycjaX + wymiarA - odlEdge, pozycjaYSrodekWidokuZGoryTemp - przesuniecieWzgledemLiniiOgrodzenia, widokMainSetting.BrushMain, prefix + liczlB++, odl, false));
			return l;
		}
		//_____________________________________________________________________________________
		private List<UIElement> GetPaxBox(PaxBox slup, double pozycja2dX, double ratioForDrawing, bool oferta = false)
		{
			// Same drawing as the CenterBox, with depth capped at 300. Here the line thickness
			// also sets the inner line's thickness.
			string prefix = GetPrefixForName(slup);
			int liczlB = 0;
			double grubosc = 0;
			if (oferta)
			{
				grubosc = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				grubosc = 2;
			}
			double wymiarA = slup.GetWymiarA() * ratioForDrawing;
			double wymiarB = (slup.GetWymiarB() < 300 ? slup.GetWymiarB() : 300) * ratioForDrawing;
			double odlEdge = 10;
			double pozycjaYSrodekWidokuZGoryTemp = PozycjaYSrodekWidokuZGory;
			double wymiarBPolowa = wymiarB / 2;
			double przesuniecieWzgledemLiniiOgrodzenia = 0;
			if (elPoprzedni != null && elPoprzedni is SlupStalowy)
			{
				var wrocLini = elPoprzedni.GetWlasciwosc(NazwaWlasciwosciEnum.WrocDoLinii);
				if (wrocLini != null)
				{
					if (wrocLini.WartoscWybrana == WartosciWlasciwosciEnum.Nie)
					{
						slup.PolozenieCofnietejLiniiOgrodzenia = elPoprzedni.PolozenieCofnietejLiniiOgrodzenia;
						pozycjaYSrodekWidokuZGoryTemp -= slup.PolozenieCofnietejLiniiOgrodzenia;
					}
				}
			}
			if (!WyrowanieLiniiOgrodzenia)
			{
				wymiarBPolowa = wymiarB;
				przesuniecieWzgledemLiniiOgrodzenia = wymiarB / 2;
			}

			List<UIElement> l = new List<UIElement>();
			l.Add(canvasDrawing.GetRectangle(pozycja2dX, pozycjaYSrodekWidokuZGoryTemp - wysokoscKlikania, wymiarA, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			l.Add(canvasDrawing.GetRectangle(pozycja2dX, pozycjaYSrodekWidokuZGoryTemp - wymiarBPolowa, wymiarA, wymiarB, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, grubosc));
			l.Add(canvasDrawing.GetLine(pozycja2dX + odlEdge, pozycjaYSrodekWidokuZGoryTemp - przesuniecieWzgledemLiniiOgrodzenia, pozycja2dX + wymiarA - odlEdge, pozycjaYSrodekWidokuZGoryTemp - przesuniecieWzgledemLiniiOgrodzenia, widokMainSetting.BrushMain, prefix + liczlB++, grubosc, false));
			return l;
		}

		//_____________________________________________________________________________________
		private List<UIElement> GetPortalux(PortaLux slup, double pozycjaX, double ratioForDrawing, bool oferta = false)
		{
			// A PortaLux whose outline length equals the base post width and whose roof points
			// left is moved left by the extra width. Example: A exceeding the base by 300 at ratio
			// 0.1 moves it 30 pixels, so the roof extends to the left.
			if (slup != null)
				if (slup.Rzedna2 - slup.Rzedna1 == PortaLux.WymiarASlupowPodstawy)
					if (slup.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia) != null)
						if (slup.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia).WartoscWybrana == WartosciWlasciwosciEnum.L)
							pozycjaX -= ((slup.GetWymiarA() - PortaLux.WymiarASlupowPodstawy) * ratioForDrawing);
			string prefix = GetPrefixForName(slup);
			double szerokoscPortalu = slup.GetWymiarA() * ratioForDrawing;
			double dlugoscPortalu = slup.GetWymiarB() * ratioForDrawing;
			// Roof to the right (P) places the three panel sockets from pozycjaX at offsets 0, 125
			// and 250. Otherwise they are mirrored from the right edge, ending at A, A − 125 and A
			// − 250 (× ratio).
			double socketFactor = -1;
			double socketDimensionCorrectorFactor = szerokoscPortalu;
			double factorXPanels = -1;
			if (slup != null)
				if (slup.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia) != null)
					if (slup.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia).WartoscWybrana == WartosciWlasciwosciEnum.P)
					{
						socketFactor = 1;
						socketDimensionCorrectorFactor = 0;
						factorXPanels = 0;
					}
			int liczlB = 0;
			double odl = 0;
			if (oferta)
			{
				odl = 10 * ratioForDrawing; // multiply 10 gdy oferta
			}
			else
			{
				odl = 2;
			}
			List<UIElement> l = new List<UIElement>();
			// The body extends B pixels up from the centre line. Each socket set has 50-, 50- and
			// 200-wide pieces, 100 deep, in a row at the top and a row at the bottom.
			l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - dlugoscPortalu - wysokoscKlikania, szerokoscPortalu, 2 * wysokoscKlikania, Brushes.Transparent, Brushes.Transparent, prefix + liczlB++, 0));
			l.Add(canvasDrawing.GetRectangle(pozycjaX, PozycjaYSrodekWidokuZGory - dlugoscPortalu, szerokoscPortalu, dlugoscPortalu, widokMainSetting.BrushMain, Brushes.Transparent, prefix + liczlB++, odl, true));
			l.Add(canvasDrawing.GetRectangle(pozycjaX + 50 * ratioForDrawing * factorXPanels + socketDimensionCorrectorFactor, PozycjaYSrodekWidokuZGory - dlugoscPortalu, 50 * ratioForDrawing, 100 * ratioForDrawing, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			l.Add(canvasDrawing.GetRectangle(pozycjaX + 50 * ratioForDrawing * factorXPanels + socketFactor * 125 * ratioForDrawing + socketDimensionCorrectorFactor, PozycjaYSrodekWidokuZGory - dlugoscPortalu, 50 * ratioForDrawing, 100 * ratioForDrawing, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			l.Add(canvasDrawing.GetRectangle(pozycjaX + 200 * ratioForDrawing * factorXPanels + socketFactor * 250 * ratioForDrawing + socketDimensionCorrectorFactor, PozycjaYSrodekWidokuZGory - dlugoscPortalu, 200 * ratioForDrawing, 100 * ratioForDrawing, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			l.Add(canvasDrawing.GetRectangle(pozycjaX + 50 * ratioForDrawing * factorXPanels + socketDimensionCorrectorFactor, PozycjaYSrodekWidokuZGory - 100 * ratioForDrawing, 50 * ratioForDrawing, 100 * ratioForDrawing, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			l.Add(canvasDrawing.GetRectangle(pozycjaX + 50 * ratioForDrawing * factorXPanels + socketFactor * 125 * ratioForDrawing + socketDimensionCorrectorFactor, PozycjaYSrodekWidokuZGory - 100 * ratioForDrawing, 50 * ratioForDrawing, 100 * ratioForDrawing, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));
			l.Add(canvasDrawing.GetRectangle(pozycjaX + 200 * ratioForDrawing * factorXPanels + socketFactor * 250 * ratioForDrawing + socketDimensionCorrectorFactor, PozycjaYSrodekWidokuZGory - 100 * ratioForDrawing, 200 * ratioForDrawing, 100 * ratioForDrawing, widokMainSetting.BrushMain, widokMainSetting.FillWidokZGoryWypelnienieBrush, prefix + liczlB++, odl));

			return l;
		}

		//________________________________________________________________________________________________________
		private string GetPrefixForName(Element el, bool wymairy = false)
		{
			// Shape names are this prefix plus a per-element counter, for example prefix + 0,
			// prefix + 1. "WZGW_" marks dimension shapes and "WZG_" marks element shapes, so the
			// two groups can be told apart by name.
			return (wymairy ? "WZGW_" : "WZG_") + el.Symbol + "_" + el.UID + "_";
		}


		//_____________________________________________________________________________________
		public List<UIElement> GetWymiarOdcinkaWydruk(double pozycjaX1, double pozycjaX2, double wymiarStrony, double wymiarOdcinka, bool strzalkaLewa, bool strzalkaPrawa)
		{
			// Print dimension for a span split across pages. When the part shown differs from the
			// whole, the label reads "part z whole", with the part formatted "#.#"; for example,
			// 1234.56 of 5000 gives "1234.6 z 5000". The line sits at 105 % of the top dimension
			// Y, so 200 becomes 210.
			List<UIElement> l = new List<UIElement>();
			string info = wymiarStrony != wymiarOdcinka ? wymiarStrony.ToString("#.#") + " z " + wymiarOdcinka.ToString() : wymiarOdcinka.ToString();
			l.AddRange(canvasDrawing.GetWymiarPoziom(pozycjaX1, pozycjaX2, pozycjaYPoczatkowaWymiaru, pozycjaYGornaWymiarow * 105 / 100, pozycjaYKoncowaWymiaru, pozycjaYGornaWymiarow * 105 / 100, info, "WZGW_", strzalkaLewa, strzalkaPrawa));
			return l;
		}

        /// <summary>
        /// Unscaled offset of an element from the fence line when elements sit on one side; callers
        /// multiply it by the ratio. A sodalit panel after a sodalit panel reuses that panel's
        /// stored offset. Otherwise, posts on both sides give half the smaller depth (80 and 100
        /// give 40), and a single post neighbour gives half its depth. PortaLux neighbours count as
        /// no post, and no post gives 0.
        /// </summary>
        double ObliczWyrownanieElementu(Element el, bool przesunietaLiniaogrodzenia = false)
        {
			
			if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit")  && elPoprzedni is Przeslo && el is Przeslo)
            {
				if (elPoprzedni.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("sodalit"))
                {
					return elPoprzedni.PrzesuniecieWzględemLiniiOgrodzenia;
				}
			}
            if (elPoprzedni is ElementSlup && elNastepny is ElementSlup && !(elPoprzedni is PortaLux) && !(elNastepny is PortaLux))
            {
                var elPoprzedniSlup = ((ElementSlup)elPoprzedni).GetWymiarB();
                var elNastepnySlup = ((ElementSlup)elNastepny).GetWymiarB();
                if (elPoprzedniSlup < elNastepnySlup)
                {
                    return elPoprzedniSlup / 2;
                }
                else
                {
                    return elNastepnySlup / 2;
                }
            }
            else if (elPoprzedni is ElementSlup && !(elPoprzedni is PortaLux))
            {
                var elPoprzedniSlup = ((ElementSlup)elPoprzedni).GetWymiarB();
                return elPoprzedniSlup / 2;

            }
            else if (elNastepny is ElementSlup && !(elNastepny is PortaLux))
            {
                var elNastepnySlup = ((ElementSlup)elNastepny).GetWymiarB();
                return elNastepnySlup / 2;

            }

            return 0;
        }
    }
}
