/*
 * Draws the active fence segment onto a canvas, selects elements when their drawn shapes or labels
 * are clicked, and applies edits from the details panel. SetCanvasSize works out the margins, the
 * mm-to-pixel ratio and the vertical bands, creates the drawing helpers when they are missing, and
 * then calls SetDrawingClassVariables to pass line positions to them. WyrysujCalosc reads that
 * ratio, the margins and the helpers, so it relies on SetCanvasSize having run first; it clears
 * the canvas and rebuilds it in a fixed stacking order. The apply-changes handler saves an undo
 * snapshot, writes the panel's properties into one or several elements, reports errors, adjusts
 * neighbouring posts and redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using VelvoVo.Classes;
using TelmeRo.ProjectClasses;
using TelmeRo.Drawing;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.Controls;
using TelmeRo.WlasciwosciClasses;
using System.Windows.Threading;

namespace VelvoVo.Controls
{
    public partial class SzczegolyCtrl
    {
        #region DRAWING
        /// <summary>
        /// Rebuilds the whole drawing. Each element of the active segment yields top-view and
        /// front-view UI elements, shifted right by its Rzedna1. These are sorted into buckets that
        /// are added to the canvas in a fixed order, followed by foundations, the overall
        /// dimension, ground lines, the elevation control and the height labels.
        /// </summary>
        private void WyrysujCalosc()
        {
            // Every call starts from an empty canvas, so all shapes and their mouse handlers are
            // new objects on each redraw.
            canvas.Children.Clear();

            // Without an active segment, or before the canvas has been laid out (ActualHeight is
            // 0), the canvas is left empty.
            if (odcinekAktywny == null)
                return;

            if (canvas.ActualHeight == 0)
                return;

            // This is the pixel X of the segment start: the start margin in mm times the
            // pixels-per-mm ratio. For example, a 200 mm margin at ratio 0.5 gives 100 px.
            double startPointPionOgr = marginesPoziomPoczatkowyMM * ratioForDrawing;

            // These are the stacking buckets. They hold post foundation shapes, sliding gates, the
            // remaining post shapes, other non-post elements, elements whose Jednokierunkowa value
            // is Zawiasy180, and height labels that are re-parented at the very end.
            List<UIElement> BramaPrzesuwnaElements = new List<UIElement>();
            List<UIElement> PolyLinePrzedBramaPrzesuwna = new List<UIElement>();
            List<UIElement> EtykietaWysokosciDoPrzerysowaniaNaSamymKoncu = new List<UIElement>();
            List<UIElement> ElementyOproczBramyPrzesuwnejOrazSlupowDoWyrysowaniaNaKoncuOrazElementowMajacychZawias180 = new List<UIElement>();
            List<UIElement> PolyLinePrzedBramaPrzesuwnaZawias = new List<UIElement>();
            List<UIElement> elementyMajaceZawias180Stopni = new List<UIElement>();

            // This must be copied before any element is drawn, because the helpers read it from
            // the shared settings object.
            widokMainSetting.PoziomOdniesieniaEtykietWysokosci = odcinekAktywny.PoziomOdniesieniaEtykietWysokosci;
            
            //zapamiętuję poczatkowa pozycje środka widoku Z Góry, przy przesuwaniu elementu przeciw wadze robię przesunięcia w stosunku do oryginalnej pozycji
            widokZGory.PoczatkowaPozycjaYSrodekWidokuZGory = widokZGory.PozycjaYSrodekWidokuZGory;
       
            foreach (Element el in odcinekAktywny.elementy)
            {
                // The fill brush is set on the shared settings before this element's shapes are
                // produced. The last flag is true for posts, CenterBox and PaxBox.
                widokMainSetting.SetFillBrush(el.Symbol, el.UID, el.IsKotwica(), el.IsSlup() || el.IsCenterBox() || el.IsPaxBox());
                
                List<UIElement> ElementDrawing = new List<UIElement>();

                // The element's own X origin. For example, an origin of 100 px, Rzedna1 2000 mm
                // and ratio 0.05 give 100 + 100 = 200 px.
                double startPointPionOgrLokalny = startPointPionOgr + el.Rzedna1 * ratioForDrawing;

                // For anything that is not a BramaPrzesuwna, the cast yields null before being
                // passed on.
                double elementMaxWymiarB = odcinekAktywny.GetWymiarBMaxSlupaMaskujacego(el as BramaPrzesuwna);
                ElementDrawing.AddRange(widokZGory.GetElement(el, startPointPionOgrLokalny, ratioForDrawing, elementMaxWymiarB, false));
                ElementDrawing.AddRange(widokZPrzodu.GetElement(el, startPointPionOgrLokalny, ratioForDrawing, true, true));

                //etykiety wysokości rysowanę tylko dla elementu aktywnego
                if (UIDAktywnegoElementu == el.UID)
                {
                    // Height labels are added only for the element whose UID matches the active
                    // one.
                    ElementDrawing.AddRange(widokZPrzodu.GetEtykietyWysokosci(el, startPointPionOgrLokalny, ratioForDrawing, true, 100));
                }

                foreach (UIElement ell in ElementDrawing)
                {
                    // Labels carry their own insertion point. They are positioned from it and
                    // raised to Z-index 99. Other items keep whatever placement the helper gave
                    // them.
                    if (ell is IEtykieta)
                    {
                        IEtykieta etykieta = ell as IEtykieta;
                        Canvas.SetLeft(ell, etykieta.pktWstawienia.X);
                        Canvas.SetTop(ell, etykieta.pktWstawienia.Y);
                        Panel.SetZIndex(ell, 99);

                        // Text labels get the same selection behaviour as shapes, but through the
                        // label handler, which reacts to any mouse button.
                        if (etykieta is TextBlock)
                        {
                            (etykieta as TextBlock).PreviewMouseDown += new MouseButtonEventHandler(EtykietaSymbolu_PreviewMouseLeftButtonDown);
                        }

                        // Height labels stay in ElementDrawing as well. They are collected here
                        // only so that they can be moved to the top-level canvas at the end.
                        if (ell is EtykietaWysokosci)
                        {
                            EtykietaWysokosciDoPrzerysowaniaNaSamymKoncu.Add(ell);
                        }
                    }

                    // TextBlock is not a Shape, so a label never receives both handlers.
                    if (ell is Shape)
                    {
                        (ell as Shape).PreviewMouseDown += new MouseButtonEventHandler(Shape_PreviewMouseDown);
                    }
                }

                // Bucket choice. Sliding gates go to their own list. Non-post elements are split
                // by the Zawiasy180 check. Post shapes are split by the word "stopa" in their
                // names.
                if (el is BramaPrzesuwna)
                {
                    BramaPrzesuwnaElements.AddRange(ElementDrawing);
                }
                else if (!el.IsSlup())
                {
                    // Elements whose Jednokierunkowa value is Zawiasy180 are collected separately so they
                    // are drawn after everything else. The property existence check comes first.
                    if (el.GetWlasciwosc(NazwaWlasciwosciEnum.Jednokierunkowa) != null && el.GetWartoscWybrana(NazwaWlasciwosciEnum.Jednokierunkowa) == WartosciWlasciwosciEnum.Zawiasy180)
                        ElementDrawing.ForEach(r => elementyMajaceZawias180Stopni.Add(r));
                    else
                        ElementDrawing.ForEach(r => ElementyOproczBramyPrzesuwnejOrazSlupowDoWyrysowaniaNaKoncuOrazElementowMajacychZawias180.Add(r));
                }
                else //IsSlup
                {
                    // Only items whose exact type is Polyline are taken here. Those named with
                    // "stopa" go to the first-drawn bucket, and all others go to the bucket drawn
                    // after the gates and ordinary elements.
                    List<Polyline> lstPolyOnlyTmp = ElementDrawing.Where(r => r.GetType() == typeof(Polyline)).Cast<Polyline>().ToList();
                    foreach(Polyline plTmp in lstPolyOnlyTmp)
                    {
                        if (plTmp.Name.Contains("stopa"))
                        {
                            PolyLinePrzedBramaPrzesuwna.Add(plTmp);
                        }
                        else
                        {
                            PolyLinePrzedBramaPrzesuwnaZawias.Add(plTmp);
                        }
                    }

                    // For non-Polyline items, only a Path whose name contains "stopa" joins the
                    // early bucket. Every other type, whatever its name, is drawn in the later
                    // post bucket.
                    List<UIElement> lstUIElementNoPolyTmp = ElementDrawing.Where(r => r.GetType() != typeof(Polyline)).ToList();
                    foreach (UIElement elTmp in lstUIElementNoPolyTmp)
                    {
                        if (elTmp.GetType() == typeof(Path) && ((Path)elTmp).Name.Contains("stopa"))
                        {
                            PolyLinePrzedBramaPrzesuwna.Add(elTmp);
                        }
                        else
                        {
                            PolyLinePrzedBramaPrzesuwnaZawias.Add(elTmp);
                        }
                    }
                }
            }
            
            // The add order sets the stacking: foundation parts of posts first, then sliding
            // gates, then other non-post elements, then the rest of the post shapes, and last the
            // elements with the Zawiasy180 value of Jednokierunkowa. Reordering these calls changes what
            // covers what.
            if (PolyLinePrzedBramaPrzesuwna.Count > 0) DodajListeUiElementowJakoCanvasGlownejCanvas(PolyLinePrzedBramaPrzesuwna);

            if (BramaPrzesuwnaElements.Count > 0) DodajListeUiElementowJakoCanvasGlownejCanvas(BramaPrzesuwnaElements);
            
            if (ElementyOproczBramyPrzesuwnejOrazSlupowDoWyrysowaniaNaKoncuOrazElementowMajacychZawias180.Count > 0) 
                DodajListeUiElementowJakoCanvasGlownejCanvas(ElementyOproczBramyPrzesuwnejOrazSlupowDoWyrysowaniaNaKoncuOrazElementowMajacychZawias180);

            if (PolyLinePrzedBramaPrzesuwnaZawias.Count > 0) DodajListeUiElementowJakoCanvasGlownejCanvas(PolyLinePrzedBramaPrzesuwnaZawias);

            if (elementyMajaceZawias180Stopni.Count > 0) DodajListeUiElementowJakoCanvasGlownejCanvas(elementyMajaceZawias180Stopni);

            #region PODMUROWKA
            // Foundations are built from the whole element list and added after all element
            // buckets, so they sit above them in child order. Their shapes are clickable like
            // element shapes.
            List<UIElement> PolylinesAfter = linaGruntu.GetPodmurowki(odcinekAktywny.elementy, startPointPionOgr, ratioForDrawing);

            foreach(UIElement ell in PolylinesAfter)
            {
                if (ell is Shape)
                    (ell as Shape).PreviewMouseDown += new MouseButtonEventHandler(Shape_PreviewMouseDown);
            }

            // Unlike the buckets above, this list is added even when it is empty.
            DodajListeUiElementowJakoCanvasGlownejCanvas(PolylinesAfter);
            #endregion PODMUROWKA

            #region WYMIAROWANIE POZIOME
            //---------------------------------------- Wymiarowanie poziome
            List<UIElement> elWymPion = CanvasDrawing.CreateCanvasDrawingInstance(widokMainSetting).GetWymiarPoziom(
                startPointPionOgr + 0, startPointPionOgr + odcinekAktywny.DlugoscMM() * ratioForDrawing,
                widokZGory.PoczatkowaPozycjaYSrodekWidokuZGory, widokZGory.PozycjaYDolnaWymiarow,
                widokZGory.PozycjaYSrodekWidokuZGory, widokZGory.PozycjaYDolnaWymiarow,
                odcinekAktywny.DlugoscMM().ToString("N0"), string.Empty, true, true);
            // The dimension spans from the segment origin to origin + length × ratio. The text is
            // the length in mm formatted "N0": no decimals, with the current culture's group
            // separator, so 12500 shows as 12,500 under an English culture.
            DodajListeUiElementowJakoCanvasGlownejCanvas(elWymPion);

            // First() expects the helper to return at least one EtykietaTekstowa; it throws
            // InvalidOperationException otherwise. Only that label is positioned from its
            // insertion point.
            EtykietaTekstowa et = elWymPion.Where(r => r is EtykietaTekstowa).First() as EtykietaTekstowa;
            Canvas.SetLeft(et, et.pktWstawienia.X);
            Canvas.SetTop(et, et.pktWstawienia.Y);
            //wymiarowanie poziome
            #endregion WYMIAROWANIE POZIOME

            #region GRUNT
            linaGruntu.GetLiniaTerenuZPomiaru(odcinekAktywny, startPointPionOgr, ratioForDrawing).ForEach(r => {
                // Ground items are added straight to the main canvas rather than through
                // DodajListeUiElementowJakoCanvasGlownejCanvas. Only height labels among them are
                // positioned.
                canvas.Children.Add(r);
                EtykietaWysokosci? etTmp = r as EtykietaWysokosci;
                if(etTmp != null)
                {
                    Canvas.SetLeft(r, etTmp.pktWstawienia.X);
                    Canvas.SetTop(r, etTmp.pktWstawienia.Y);
                }                
            });
            // Here only EtykietaTekstowa items are positioned. Every other item keeps the
            // placement set by the helper.
            linaGruntu.GetLiniaGruntu(odcinekAktywny, startPointPionOgr, ratioForDrawing).ForEach(r => {
                canvas.Children.Add(r);
                EtykietaTekstowa? etTmp = r as EtykietaTekstowa;
                if (etTmp != null)
                {
                    Canvas.SetLeft(r as TextBlock, etTmp.pktWstawienia.X);
                    Canvas.SetTop(r as TextBlock, etTmp.pktWstawienia.Y);
                }
            });
            #endregion GRUNT            

            // The elevation control is centred over its element. X is the midpoint of Rzedna1 and
            // Rzedna2 scaled, minus half the control width, plus the origin. For example, 1000 and
            // 3000 mm at ratio 0.1 with a width of 40 and an origin of 20 give 200 − 20 + 20 = 200
            // px. Clearing at the start keeps it from being added twice.
            if (elevationUpDownCtrl.ActiveElement != null)
            {
                canvas.Children.Add(elevationUpDownCtrl);
                Canvas.SetLeft(elevationUpDownCtrl, (elevationUpDownCtrl.ActiveElement.Rzedna1 + elevationUpDownCtrl.ActiveElement.Rzedna2) / 2 * ratioForDrawing - elevationUpDownCtrl.Width / 2 + startPointPionOgr);
                Canvas.SetTop(elevationUpDownCtrl, elevationUpDownCtrl.Top * ratioForDrawing + linaGruntu.LiniaGornaElementu);
            }

            // The height labels were already placed inside another Canvas. WPF allows one parent
            // per element, so each label must be removed from that parent before it is added to
            // the main canvas. Being added last with Z-index 99 keeps it above the other drawing.
            foreach (UIElement uie in EtykietaWysokosciDoPrzerysowaniaNaSamymKoncu)
            {
                EtykietaWysokosci? etWys = uie as EtykietaWysokosci;

                ((Canvas)LogicalTreeHelper.GetParent(uie)).Children.Remove(uie);

                canvas.Children.Add(uie);
                Canvas.SetLeft(uie, etWys.pktWstawienia.X);
                Canvas.SetTop(uie, etWys.pktWstawienia.Y);
                Panel.SetZIndex(uie, 99);
            }
            canvas.Focus();
        }

        #region KLIKNIĘCIA W SYMBOL
        /// <summary>
        /// The name of any clicked shape is recorded for every mouse button. Selection happens only
        /// for a pressed left button, and only when SprawdzCzyPominacNiezatwierdzoneZmiany returns
        /// true.
        /// </summary>
        void Shape_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ostatniaKliknietaEtykieta = (sender as Shape).Name;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (SprawdzCzyPominacNiezatwierdzoneZmiany())
                {
                    SetSymbolClick((sender as Shape).Name);
                }
            }
        }

        /// <summary>
        /// This handler checks neither the button nor unsaved changes before selecting by name.
        /// </summary>
        void Polyline_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetSymbolClick((sender as Polyline).Name);
        }

        void EtykietaSymbolu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetSymbolClick((sender as TextBlock).Name);
        }

        /// <summary>
        /// The name is split on '_'. The second part must be an element UID on the active segment,
        /// and the third part is passed as the second argument. For example, "r_A17_P1" gives
        /// SetActiveElement("A17", "P1"), followed by resizing the properties panel.
        /// </summary>
        void SetSymbolClick(string name)
        {
            if (String.IsNullOrEmpty(name))
                return;

            string[] names = name.Split('_');

            if (names != null && names.Length > 1)
            {
                if (ProjektService.projekt.obrys.CzyNaAktywnymJestElement(names[1]))
                {
                    SetActiveElement(names[1], names[2]);
                    DostosujRozmiarWlasciwosci();
                }
            }
        }
        #endregion KLIKNIĘCIA W SYMBOL
        #endregion DRAWING

        #region POMOCNICZE
        /// <summary>
        /// Returns early before layout or without an active segment. Otherwise it reloads the
        /// active segment from the project, adds posts from neighbouring segments, and creates the
        /// helpers lazily so that all of them share one widokMainSetting.
        /// </summary>
        private void SetCanvasSize()
        {
            if (canvas.ActualHeight == 0)
                return;

            odcinekAktywny = ProjektService.projekt.obrys.GetAktywnyOdcinek();

            if (odcinekAktywny == null)
                return;

            ProjektService.projekt.obrys.DodajSlupkiZeStronSasiadow();

            #region Classes  
            if (widokMainSetting == null)
                widokMainSetting = TelmeRo.Drawing.WidokMainSetting.CreateWidokMainSettingInstance();
            if (widokZPrzodu == null)
                widokZPrzodu = WidokZPrzodu.CreateWidokZPrzoduInstance(widokMainSetting);
            if (linaGruntu == null)
                linaGruntu = LinaGruntu.CreateLinaGruntuInstance(widokMainSetting);
            if (widokZGory == null)
                widokZGory = WidokZGory.CreateWidokZGoryInstance(widokMainSetting);
            #endregion Classes

            #region Size
            // Dlugosc is on a scale 1000 times smaller than Rzedna2. The larger of the two,
            // converted to mm, lets a counterweight reaching past the end widen the drawing. For
            // example, Dlugosc 12 and a maximum Rzedna2 of 13500 give max(12, 13.5) × 1000 =
            // 13500.
            double MaxDlugoscPoPrzeciwadze = Math.Max(odcinekAktywny.Dlugosc, odcinekAktywny.GetMaxRzedna2() / 1000) * 1000;
            
            marginesPoziomPoczatkowyMM = 200;            
            double poz = odcinekAktywny.PozycjaXPierwszejPrzeciwWagiPrawej();
            // A right counterweight at a negative X widens the start margin to cover it. For
            // example, −800 gives a margin of 1000 mm.
            if(poz < 0) marginesPoziomPoczatkowyMM = Math.Abs(poz) + 200;

            marginesPoziomKoncowyMM = 200;
            //przeciw w w lewo na końcu wyw powyżej
            poz = odcinekAktywny.PozycjaXOstatniejPrzeciwWagiLewej();
            // The end margin grows only when the last left counterweight lies beyond the drawn
            // length. For example, 15000 with the last element's Rzedna2 at 13500 gives 1500 + 200
            // = 1700 mm.
            if(poz != 0)
            {
                if (poz > MaxDlugoscPoPrzeciwadze)
                    marginesPoziomKoncowyMM = Math.Abs(poz) - odcinekAktywny.ElementGetOstatniElement().Rzedna2 + 200;
            }            

            odcinekWysokosc = odcinekAktywny.GetMaxRysunku() - odcinekAktywny.GetMinRysunku();
            odcinekSzerokosc = MaxDlugoscPoPrzeciwadze + marginesPoziomPoczatkowyMM + marginesPoziomKoncowyMM;

            double widokPrzodZGoryWysokosc = canvas.ActualHeight - widokZPrzodu.MarginesPionGoraPiksele - widokZPrzodu.MarginesPionDolPiksele;

            wysokoscWidokPrzodDoRysowania = widokPrzodZGoryWysokosc * proporcjaWidokPrzodDol;
           
            // This is the share of the band left below the front view, used for the top view and
            // the dimensions. For example, ActualHeight 600, margins 50 + 50 and a proportion of
            // 0.6 give a band of 500, a front view of 300 and a bottom part of 200.
            wysokoscDol = widokPrzodZGoryWysokosc * (1 - proporcjaWidokPrzodDol);

            wysokoscWidokPrzodDoRysowania = canvas.ActualHeight - wysokoscDol - widokZPrzodu.MarginesPionGoraPiksele - widokZPrzodu.MarginesPionDolPiksele;
            // The ratio is pixels per mm: the front-view height divided by the drawing's height
            // range plus the largest top overhang. It falls back to 0.1 when the range is not
            // positive. The ×0.9 leaves 10% headroom, so 300 / 3000 = 0.1 becomes 0.09.
            if (odcinekWysokosc > 0)
            {
                ratioForDrawing = wysokoscWidokPrzodDoRysowania / (odcinekWysokosc + odcinekAktywny.GetMaxNaddatekGornyRysunkuWithoutPolozenie());
            }
            else
            {
                ratioForDrawing = 0.1;
            }
            ratioForDrawing *= 0.9;

            wysokoscWidokPrzod = canvas.ActualHeight - wysokoscDol - odcinekAktywny.GetMaxNaddatekGornyRysunku() * ratioForDrawing;

            // Only the width is set from the content; the height follows the layout. For example,
            // 14000 mm at 0.09 gives 1260 px.
            canvas.Width = odcinekSzerokosc * ratioForDrawing;
            #endregion Size

            #region Coordinates
            // This must follow the ratio calculation, because every position set there is scaled
            // by ratioForDrawing.
            SetDrawingClassVariables();
            #endregion Coordinates
        }

        /// <summary>
        /// Pozycja0 equals the front view's bottom line, so the top view starts where the front
        /// view ends. The two dimension lines sit at one-third and two-thirds of the spare margin,
        /// measured up from the canvas bottom. For example, H 600 with proportions 0.6 and 0.25
        /// leave 90 px, which puts the lines at 540 and 570.
        /// </summary>
        private void SetDrawingClassVariables()
        {
            widokZGory.Pozycja0 = canvas.ActualHeight - wysokoscDol - widokZPrzodu.MarginesPionDolPiksele;

            double widokZGoryWysokosc = canvas.ActualHeight * proporcjeWidokZGory;
            double widokZGoryMarginesPion = canvas.ActualHeight * (1 - proporcjaWidokPrzodDol - proporcjeWidokZGory);

            widokZGory.PozycjaYSrodekWidokuZGory = widokZGory.Pozycja0 + widokZGoryWysokosc / 2;
            widokZGory.PozycjaYGornaWymiarow = canvas.ActualHeight - (widokZGoryMarginesPion * 2) / 3;
            widokZGory.PozycjaYDolnaWymiarow = canvas.ActualHeight - (widokZGoryMarginesPion * 1) / 3;

            // This finds the first element whose exact type is SlupStalowy or SlupMurowany. When
            // line alignment is off, the centre line moves by half that post's B dimension,
            // scaled.
            ElementSlup pierwszySlup = (ElementSlup)odcinekAktywny.elementy.Find(r => (r.GetType() == typeof(SlupStalowy) || r.GetType() == typeof(SlupMurowany)));
            if (!ProjektService.projekt.WyrownanieLiniiOgrodzenia && pierwszySlup != null) widokZGory.PozycjaYSrodekWidokuZGory += pierwszySlup.GetWymiarB() / 2 * ratioForDrawing;

            // If no steel post has RodzajID 216, all three lines shift by fixed mm amounts scaled
            // by the ratio. At 0.09 these are 13.5, 6.3 and 4.5 px.
            if (odcinekAktywny.elementy.FindAll(r => r.GetType() == typeof(SlupStalowy) && (int)r.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajID) == 216).Cast<SlupStalowy>().ToList().Count < 1) //obrotnica
            {
                //linia przesunięta w górę gdy nie ma obrotnicy
                widokZGory.PozycjaYSrodekWidokuZGory += 150 * ratioForDrawing; //PRZESUNIĘCIA TO UŚREDNIONE WARTOŚCI
                widokZGory.PozycjaYGornaWymiarow += 70 * ratioForDrawing;
                widokZGory.PozycjaYDolnaWymiarow += 50 * ratioForDrawing;
            }

            // The active symbol and UID are copied into the shared settings the helpers read. The
            // "individual work" text is fetched only while it is still empty.
            widokMainSetting.SymbolAktywnegoElementu = symbolAktywnegoElementu;
            widokMainSetting.UIDAktywnegoElementu = UIDAktywnegoElementu;

            if (String.IsNullOrEmpty(widokMainSetting.DoIndywidualnegoOpracowania))
                widokMainSetting.DoIndywidualnegoOpracowania = LanguageService.GetString("SzczegolyDoIndywidualnegoOpracowania");

            // The element top line is the top margin plus the largest top overhang, scaled. The
            // ground helper uses the same value, and this is also where the elevation control's Y
            // is measured from.
            widokZPrzodu.LiniaGornaElementu = widokZPrzodu.MarginesPionGoraPiksele + odcinekAktywny.GetMaxNaddatekGornyRysunku() * ratioForDrawing;
            linaGruntu.LiniaGornaElementu = widokZPrzodu.LiniaGornaElementu;
            widokZPrzodu.LiniaDolnaElementu = canvas.ActualHeight - wysokoscDol - widokZPrzodu.MarginesPionDolPiksele;
            widokZPrzodu.MaxNaddatekNaDaszekSlupa = odcinekAktywny.GetMaxNaddatekGornyRysunku() * ratioForDrawing;
        }
        #endregion POMOCNICZE

        #region OBSŁUGA
        /// <summary>
        /// Dragging the splitter changes the space available to the canvas, so the drawing is
        /// refreshed.
        /// </summary>
        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            OdswiezRysunek();
        }


        /// <summary>
        /// When WlasciwosciCtrl.CzyUserControl is set, this click is consumed: the flag is reset
        /// and nothing is applied.
        /// </summary>
        private void btnSzczegolyWprowadzZmiany_Click(object sender, RoutedEventArgs e)
        {
            /* USER CONTROLE NAKŁADKA - X - RAZ */
            if (WlasciwosciCtrl.CzyUserControl)
            {                
                btnSzczegolyWprowadzZmiany.Focus();
                WlasciwosciCtrl.CzyUserControl = false;
                return;
            }

            WlasciwosciCtrl.ZmianaKoloruCeownikow = false; //domyślna wartość

            // The wait cursor is disposed on every exit from the block, including the early
            // return. That return also skips the final Refresh.
            using (new WaitCursor())
            {
                if (String.IsNullOrEmpty(symbolAktywnegoElementu) && String.IsNullOrEmpty(UIDAktywnegoElementu))
                    return;

                #region UNDO - POWTÓRZENIE
                // The snapshot is taken before any element changes, so one undo reverts the whole
                // apply. With no symbol and no UID, nothing is saved.
                ProjektService.undoOperation.SaveObrys();
                #endregion UNDO - POWTÓRZENIE

                bool naruszony = false;
                bool czyZostalyZmianyDokoknane = false;
                bool czyKtorasZmianaWprowadzona = false;
                bool czyZmianaSzerokosciBramyPrzesuwnej = false;
                bool czyElementMozeMiecZawias180 = false;


                string[] parametryBledu = null;
                string errMsg = string.Empty;

                // The active element is captured before the update, and the Furtka-related step
                // further down works on this reference.
                Element? elAktywny = odcinekAktywny.GetElementUID(UIDAktywnegoElementu);

                // With a symbol set, every element sharing it is updated. Side sub-elements are
                // updated first wherever an element has both extra parts. Without a symbol, only
                // the active UID is updated.
                if (!String.IsNullOrEmpty(symbolAktywnegoElementu))
                {
                    List<string> lstUIDElementow = odcinekAktywny.ListaUIDDlaSymbolu(symbolAktywnegoElementu);
                    foreach (string UIDTmp in lstUIDElementow)
                    {
                        if (SprawdzCzyAktualizowacSzczegolyPodElementow(odcinekAktywny.GetElementUID(UIDTmp)))
                        {
                            odcinekAktywny.ZaktualizujSzczegolyPodElementow(UIDTmp, SzczegolyWlasciwosciWrocDoLiniiPrzeslo.GetListaWlasciwosci(), SzczegolyWlasciwosciWrocDoLiniiSlup.GetListaWlasciwosci());
                        }

                        // errMsg, parametryBledu and the two flags are overwritten on each pass. After the
                        // loop they reflect only the last element.
                        czyZostalyZmianyDokoknane = odcinekAktywny.ZaktualizujSzczegolyElementu(ref errMsg, ref parametryBledu, UIDTmp, SzczegolyWlasciwosci.GetListaWlasciwosci(), txbUwagii.Text, ref czyZmianaSzerokosciBramyPrzesuwnej, ref czyElementMozeMiecZawias180);
                        // Across the elements, one success sets czyKtorasZmianaWprowadzona and one
                        // failure sets naruszony. For example, with three elements where the
                        // second fails, both flags end up true.
                        if (czyZostalyZmianyDokoknane)
                        {
                            czyKtorasZmianaWprowadzona = true;
                        }
                        else
                        {
                            naruszony = true;
                        }
                    }
                }
                else
                {
                    czyZostalyZmianyDokoknane = odcinekAktywny.ZaktualizujSzczegolyElementu(ref errMsg, ref parametryBledu, UIDAktywnegoElementu, SzczegolyWlasciwosci.GetListaWlasciwosci(), txbUwagii.Text, ref czyZmianaSzerokosciBramyPrzesuwnej, ref czyElementMozeMiecZawias180);
                    if (czyZostalyZmianyDokoknane)
                    {
                        czyKtorasZmianaWprowadzona = true;
                    }
                    else
                    {
                        naruszony = true;
                    }
                }

               
                // The specific message appears only when the last update failed and left a
                // message. Otherwise, any failure produces the generic message about widths
                // breaking the other elements' positions.
                if (!czyZostalyZmianyDokoknane && errMsg != "")
                {
                    ErrorService.WyswietlKomunikat(errMsg, parametryBledu);
                }
                else if (naruszony)
                {
                    ErrorService.WyswietlKomunikat(LanguageService.GetString("SzczegolyMsgZmianaSzerokosciPowodujeNaruszenieRzednychPozostalychElementow"));
                }

                // Follow-up work runs only if at least one update succeeded. The element is
                // fetched again after the update.
                if (czyKtorasZmianaWprowadzona)
                {
                    Element? elTmp = odcinekAktywny.GetElementUID(UIDAktywnegoElementu);

                    #region Przerysowanie słupków przylegających do Bramy przesuwnej gdy zmieniona szerokość lub inne dane
                    // After a sliding-gate width change, the posts are corrected, the front post
                    // is reset to its default, the prices of both neighbours by position are
                    // refilled, and post lengths are recalculated through the menu handler with
                    // null arguments.
                    if (czyZmianaSzerokosciBramyPrzesuwnej)
                    {
                        odcinekAktywny.DokonajKorektySlupowDlaBramyPrzesuwnej(UIDAktywnegoElementu);

                        Element? elPrzesBram = odcinekAktywny.GetElementPoprzedniRzedna(elTmp);
                        Element? elNastBram = odcinekAktywny.GetElementNastepnyRzedna(elTmp);

                        ZmienSlupCzolowyBramyPSnaDomyslny(elTmp as BramaPrzesuwna);

                        if (elPrzesBram != null)
                        {
                            FillCenyElementu(elPrzesBram);
                        }

                        if (elNastBram != null)
                        {
                            FillCenyElementu(elNastBram);
                        }

                        ctxMenuUstawDlugosciSlupow_Click(null, null);
                    }
                    #endregion Przerysowanie słupków przylegających do Bramy przesuwnej gdy zmieniona szerokość lub inne dane

                    #region PRZESUNIĘCIE NA LINIĘ SZCZEGÓŁU
                    // Elements that may have 180-degree hinges, and gates (Furtka), trigger moving
                    // every post back onto the line.
                    if (czyElementMozeMiecZawias180 || elTmp is Furtka)
                        ObslugaWrocDoLinii_WszystkieSlupy(odcinekAktywny.elementy, odcinekAktywny.WsuniecieOgrodzeniaPrzedzialy());
                    #endregion PRZESUNIĘCIE NA LINIĘ SZCZEGÓŁU

                    #region Przerysowanie słupków przylegających do Furtki gdy zmieniona szerokość lub inne dane
                    WyjatekPoprzeczkaDodatkowaWFurtce();

                    ElementNieSlup? elNieSlup = elAktywny as ElementNieSlup; //OSOBNY PRZYPADEK POWODUJĄCY ZMIANĘ SŁUPÓW (rysunek boczny furtki)
                    // For non-post elements, the minimum post section comes from the database,
                    // after which post lengths and the gate direction are set again.
                    if (elNieSlup != null)
                    {
                        elAktywny.MinimalnyPrzekrojSlupa = elNieSlup.PrzekrojSlupaZBazyDanych();                        
                        UstawDlugosciSlupow();

                        UstawKierunekFurtkiSystemUniwersalny();
                    }
                    #endregion Przerysowanie słupków przylegających do Furtki gdy zmieniona szerokość lub inne dane

                    // This is cleared so that the message shown below comes only from the block
                    // updates.
                    errMsg = "";
                    // In block mode, each listed property is pushed to the other elements in turn,
                    // and any call may set errMsg.
                    if (SzczegolyWlasciwosci.CzyZmianaBlokowa)
                    {
                        #region EtykietaWysokosci - split fill cell
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WysDlaTeren1);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WysDlaTeren2);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WysDlaTeren3);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WlasciwoscDlaFurtki);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WlasciwoscDlaFurtki15);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WysokoscTerenDodSasiad);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.DoTekstuNaTabliczceWysGora);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.DoTekstuNaTabliczceWysGora15);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.WysokoscSisciany);
                        AktualizujWlasciwoscBlokowo(ref errMsg, NazwaWlasciwosciEnum.PolozenieDistansera);
                        #endregion EtykietaWysokosci - split fill cell
                    }

                    // The redraw and the panel refill happen before the project is marked changed
                    // and before the block-update error is shown.
                    OdswiezRysunek();
                    FillPanelSzczegoly();

                    ProjektService.ZaszlyZmiany = true;

                    if (errMsg != "")
                    {
                        ErrorService.WyswietlKomunikat(errMsg);
                    }
                }
            }

            #region MAX komponenty - operacja obsłużona natywnie
            // Runs after the using block whether or not any change was applied, but not after the
            // early returns above.
            Refresh();
            #endregion MAX komponenty - operacja obsłużona natywnie
        }
        
        #region SLUPY POBOCZNE - WSZYSTKIE
        /// <summary>
        /// True only when the element exists and has both an additional span and an additional
        /// post.
        /// </summary>
        private bool SprawdzCzyAktualizowacSzczegolyPodElementow(Element? el)
        { 
            if(el != null && el.DodatkowePrzeslo != null && el.DodatkoweSlup != null)
            { 
                return true; 
            }
            return false; 
        }
        #endregion SLUPY POBOCZNE - WSZYSTKIE

        /* CENTERBOX NOWE REGUŁY OD 14-06-2024*/
        private void CenterboxWyczyscNazweUlicyJestPustyNumerDomu(Element elTmp)
        {
            // This applies only to CenterBox. An empty-string value of IllEdgeUlTxt, and not a
            // null one, clears both the street text and the building number.
            if (elTmp is CenterBox)
            {
                /*Jeżeli numer domu jest wyczyszczony, nadaję pustą nazwę ulicy
                 * i sprawdzam czy użytkownik niechcący nie zmienił z NUll na puste - zawsze domyślnie*/
                Wlasciwosc ulicaNumerDomuWyczyszczony = GetWlasciwoscZInterfejsu(NazwaWlasciwosciEnum.IllEdgeUlTxt);
                if (ulicaNumerDomuWyczyszczony != null && ulicaNumerDomuWyczyszczony.WartoscWybranaTekst == string.Empty)
                {
                    Wlasciwosc ulica = GetWlasciwoscZInterfejsu(NazwaWlasciwosciEnum.IllStreetTxt);
                    if (ulica != null) ulica.WartoscWybranaTekst = string.Empty;

                    Wlasciwosc numerBudynku = GetWlasciwoscZInterfejsu(NazwaWlasciwosciEnum.IllStreetNrTxt);
                    if (numerBudynku != null) numerBudynku.WartoscWybranaTekst = string.Empty;
                }
            }
        }

        /// <summary>
        /// Builds a reverse dependency map from each name a property's condition needs to the
        /// properties that need it, without duplicates. For example, if A needs X and Y and B needs
        /// X, the result is {X: [A, B], Y: [A]}.
        /// </summary>
        private Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>> GetKolekcjaZaleznosci()
        {
            Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>> zaleznosci = new Dictionary<NazwaWlasciwosciEnum, List<NazwaWlasciwosciEnum>>();
            foreach (Wlasciwosc w in SzczegolyWlasciwosci.GetListaWlasciwosci())
            {
                List<NazwaWlasciwosciEnum> l = w.GetListaZbiorczaPotrzebnychWartosciDoWarunku();
                if (l.Count > 0)
                {
                    foreach (NazwaWlasciwosciEnum nazwa in l)
                    {
                        if (zaleznosci.ContainsKey(nazwa))
                        {
                            if (!zaleznosci[nazwa].Contains(w.NazwaAplikacyjna))
                            {
                                zaleznosci[nazwa].Add(w.NazwaAplikacyjna);
                            }
                        }
                        else
                        {
                            zaleznosci.Add(nazwa, new List<NazwaWlasciwosciEnum>() { w.NazwaAplikacyjna });
                        }
                    }
                }
            }
            return zaleznosci;
        }

        /// <summary>
        /// Re-validates the changed property, together with those depending on it, on every element
        /// of every segment in the project, not only the active one. Elements lacking the property
        /// are skipped.
        /// </summary>
        private void OdswiezZalezneCzyWarunekSpelniony(NazwaWlasciwosciEnum nazwaWlasciwoscizmieniona)
        {
            foreach (Odcinek o in ProjektService.projekt.obrys.odcinki)
            {
                foreach (Element el in o.elementy)
                {
                    Wlasciwosc w = el.GetWlasciwosc(nazwaWlasciwoscizmieniona);
                    if (w != null)
                    {
                        w.SprawdzPoprawnoscWlasciwosciIZaleznychOdNiej(el);
                    }
                }
            }
        }
        #endregion OBSŁUGA
    }
}
