/*
 * Builds the WPF elements for one fence element's front-view drawing. It draws an outline
 * rectangle, a symbol label, the shapes generated from the element's pattern, a fill label, a
 * dimension label for posts, and one or two height labels. Every vertical position is the
 * element's PolozenieY times ratioForDrawing, plus the shared liniaGornaElementu offset. Labels
 * above elements also use maxNaddatekNaDaszekSlupa and the top margin, so these should be set
 * before GetElement or GetEtykietyWysokosci is called. Producing the pattern shapes also writes
 * ZmienneElementy and bladRysowaniaWzoru back onto the element.
 */
using ObleTix;
using ObleTix.Konstrukcje;
using ObleTix.Rysunek;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace TelmeRo.Drawing
{
    public partial class WidokZPrzodu
    {
        /// <summary>
        /// Pixel offset added to each element's scaled PolozenieY, and the baseline the labels
        /// above elements are measured up from; it stays 0 until set.
        /// </summary>
        private double liniaGornaElementu;
        public double LiniaGornaElementu
        {
            get { return liniaGornaElementu; }
            set { liniaGornaElementu = value; }
        }
        private double liniaDolnaElementu;
        public double LiniaDolnaElementu
        {
            get { return liniaDolnaElementu; }
            set { liniaDolnaElementu = value; }
        }
        private double marginesPionGoraPiksele;
        public double MarginesPionGoraPiksele
        {
            get
            {
                // A stored 0 reads back as 40 pixels, so a zero top margin can never take effect
                // through this getter.
                if (this.marginesPionGoraPiksele == 0) return 40;
                return marginesPionGoraPiksele;
            }
            set { marginesPionGoraPiksele = value; }
        }
        private double marginesPionDolPiksele;
        public double MarginesPionDolPiksele
        {
            get
            {
                // As with the top margin, a stored 0 reads back as 20 pixels.
                if (this.marginesPionDolPiksele == 0) return 20;
                return marginesPionDolPiksele;
            }
            set { marginesPionDolPiksele = value; }
        }
        /// <summary>
        /// Subtracted from liniaGornaElementu when placing the labels above elements, so they sit
        /// above this extra height.
        /// </summary>
        private double maxNaddatekNaDaszekSlupa;
        public double MaxNaddatekNaDaszekSlupa
        {
            get { return maxNaddatekNaDaszekSlupa; }
            set { maxNaddatekNaDaszekSlupa = value; }
        }
      
        private readonly CanvasDrawing canvasDrawing;
        private readonly WidokMainSetting widokMainSetting;
        /// <summary>
        /// Instances come only from CreateWidokZPrzoduInstance, and the canvas helper is built from
        /// the same settings object.
        /// </summary>
        private WidokZPrzodu(WidokMainSetting widokMainSetting)
        {
            this.widokMainSetting = widokMainSetting;
            canvasDrawing = CanvasDrawing.CreateCanvasDrawingInstance(widokMainSetting);
        }
        public static WidokZPrzodu CreateWidokZPrzoduInstance(WidokMainSetting widokMainSetting)
        {
            return new WidokZPrzodu(widokMainSetting);
        }

        public List<UIElement> GetEtykietyWysokosci(ProjectClasses.Elementy.Element el, double pozycjaX, double ratioForDrawing, bool oknoSzczegoly = false, int skala_reczna = 100)
        {
            // Scales the horizontal gap before the second label: skala_reczna 100 gives 1.0 and
            // 150 gives 1.5.
            double modyfikatorSkali = skala_reczna / 100d;
            // Steel posts get a single label from GetEtykietyWysokosciSlup, and oknoSzczegoly
            // plays no part for them.
            if (el is SlupStalowy)
                return GetEtykietyWysokosciSlup(el as SlupStalowy, pozycjaX, ratioForDrawing, skala_reczna);
            List<UIElement> list = new List<UIElement>();

            // Element Y grows downward. The top edge is PolozenieY plus the drawn height, and the
            // bottom adds clearance, above-ground base and foundation height. Example: PolozenieY
            // -200 and height 150 give top -50; 10 + 20 + 0 gives bottom -20. With reference level
            // 0 the labels read "20" and "50".
            double polozenieGora = el.PolozenieY + el.GetWysokoscElementuForDrawing();
            double polozenieDol = polozenieGora + el.GetPrzeswit() + el.GetPomurowkaNadZiemia() + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu);
            // Label X is half the element width, capped at 100 units, then scaled. For width 250
            // and ratio 0.5, min(100, 125) = 100, so the label sits 50 px right of pozycjaX.
            double pozycjaEtykietyX = pozycjaX + Math.Min(100, !oknoSzczegoly ? el.GetSzerokoscElementu() / 2 : el.GetSzerokoscElementu() / 2) * ratioForDrawing;

            list.Add(new EtykietaWysokosci(((polozenieDol - this.widokMainSetting.PoziomOdniesieniaEtykietWysokosci) * -1).ToString(), this.widokMainSetting.SzerokoscEtykietyWysokosci + ratioForDrawing * 80, false, skala_reczna)
            {
                pktWstawienia = new Point(pozycjaEtykietyX, liniaGornaElementu + polozenieDol * ratioForDrawing)
            });
            // The second label is added only when top and bottom differ. It is shifted right by
            // the label width + 5 + ratio*80, times the scale factor. For width 40, ratio 0.5 and
            // scale 100 that is 85 px.
            if (polozenieGora != polozenieDol)
            {
                pozycjaEtykietyX += (this.widokMainSetting.SzerokoscEtykietyWysokosci + 5 + ratioForDrawing * 80) * modyfikatorSkali;

                list.Add(new EtykietaWysokosci(((polozenieGora - this.widokMainSetting.PoziomOdniesieniaEtykietWysokosci) * -1).ToString(), this.widokMainSetting.SzerokoscEtykietyWysokosci + ratioForDrawing * 80, false, skala_reczna)
                {
                    pktWstawienia = new Point(pozycjaEtykietyX, liniaGornaElementu + polozenieGora * ratioForDrawing)
                });
            }
            return list;
        }
        /// <summary>
        /// Places one label at the post's PolozenieY on its right edge, showing the negated
        /// distance from the reference level, with the label's flag argument set to true.
        /// </summary>
        private List<UIElement> GetEtykietyWysokosciSlup(SlupStalowy el, double pozycjaX, double ratioForDrawing,int skala_reczna)
        {
            List<UIElement> list = new List<UIElement>();

            double pozycjaEtykietyX = pozycjaX + el.GetSzerokoscElementu() * ratioForDrawing ;
            double wartoscWysokosciSlupa = (el.PolozenieY - this.widokMainSetting.PoziomOdniesieniaEtykietWysokosci) * -1;
            

            list.Add(new EtykietaWysokosci(wartoscWysokosciSlupa.ToString(), this.widokMainSetting.SzerokoscEtykietyWysokosci + ratioForDrawing * 80,true,skala_reczna)
            {
                pktWstawienia = new Point(pozycjaEtykietyX, liniaGornaElementu + el.PolozenieY * ratioForDrawing)
            });
            return list;
        }

        /// <summary>
        /// Each added element is named prefix + licznik, and licznik increases after every use, so
        /// names stay unique within one element. listaZWzoru runs first because it uses the first
        /// counter values. Its result count also decides the outline: transparent when the pattern
        /// produced shapes, black otherwise.
        /// </summary>
        public List<UIElement> GetElement(ProjectClasses.Elementy.Element el, double pozycjaX, double ratioForDrawing, bool WidokOgrodzeniaNazwy, bool WidokOgrodzeniaTabelki)
        {
            string prefix = GetSymbolePrefixForName(el);
            int licznik = 0;

            List<UIElement> listElement = new List<UIElement>();
            double elementSzerokosc = el.GetSzerokoscElementu() * ratioForDrawing;
            if (el is Przeslo)
            {
                // For a span, the drawing starts after the mounting gap and its width excludes
                // that gap.
                pozycjaX += (el as Przeslo).GetLuzMontazowy() * ratioForDrawing;
                elementSzerokosc = (el as Przeslo).GetSzerokoscBezLuzuMontazowego() * ratioForDrawing;
            }
            double elementWysokosc = el.GetWysokoscElementuForDrawing() * ratioForDrawing;
            List<UIElement> listaEtykietFunalmentu = listaZWzoru(el,pozycjaX,ratioForDrawing,prefix, ref licznik);

            // PortaLux elements get no outline rectangle.
            if (!(el is ProjectClasses.Elementy.PortaLux))
                listElement.Add(canvasDrawing.GetRectangle(pozycjaX, liniaGornaElementu + el.PolozenieY * ratioForDrawing, elementSzerokosc, elementWysokosc, listaEtykietFunalmentu.Count > 0 ? Brushes.Transparent : Brushes.Black, Brushes.Transparent, prefix + licznik++, przerywana: false));
            // dodawanie etykiet nazwy
            if (!(el is ProjectClasses.Elementy.PortaLux))
            {
                // Centered horizontally, and raised above the top line by the extra height plus a
                // quarter of the top margin (10 px with the default 40).
                listElement.Add(canvasDrawing.GetEtykietaTekstowa(new Point(pozycjaX + elementSzerokosc / 2, liniaGornaElementu - this.maxNaddatekNaDaszekSlupa - this.MarginesPionGoraPiksele / 4), el.Symbol, widokMainSetting.FillEtykietaSymboluBrush, prefix + licznik++,true));
            }
            else if (WidokOgrodzeniaNazwy && (el as ProjectClasses.Elementy.PortaLux).GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia) != null)
            {
                // Direction L puts the symbol at 4/5 of the width, shifted left by (GetWymiarA() -
                // WymiarASlupowPodstawy) * ratioForDrawing. Any other direction puts it at 1/5.
                if ((el as ProjectClasses.Elementy.PortaLux).GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia).WartoscWybrana == WartosciWlasciwosciEnum.L)
                {
                    double ratio = !(el is PortaLux) ? 1 : ((el as PortaLux).GetWymiarA() - PortaLux.WymiarASlupowPodstawy) * ratioForDrawing;
                    double pozycjaXWartosci = pozycjaX - ratio;
                    listElement.Add(canvasDrawing.GetEtykietaTekstowa(new Point(pozycjaXWartosci + elementSzerokosc * 4 / 5, liniaGornaElementu - this.maxNaddatekNaDaszekSlupa - this.MarginesPionGoraPiksele / 4), el.Symbol, widokMainSetting.FillEtykietaSymboluBrush, prefix + licznik++,true));

                }
                else
                {
                    listElement.Add(canvasDrawing.GetEtykietaTekstowa(new Point(pozycjaX + elementSzerokosc * 1 / 5, liniaGornaElementu - this.maxNaddatekNaDaszekSlupa - this.MarginesPionGoraPiksele / 4), el.Symbol, widokMainSetting.FillEtykietaSymboluBrush, prefix + licznik++,true));
                }
            }
            else
            {
                listElement.Add(canvasDrawing.GetEtykietaTekstowa(new Point(pozycjaX + elementSzerokosc / 2, liniaGornaElementu - this.maxNaddatekNaDaszekSlupa - this.MarginesPionGoraPiksele / 4), el.Symbol, widokMainSetting.FillEtykietaSymboluBrush, prefix + licznik++,true));
            }
            //dodanie wzoru w postaci etykiet funalmentu
            listElement.AddRange(listaEtykietFunalmentu);

            //dodanie etykiet wypelnienia
            if (!el.WersjaPosesja && !el.IsSlup())
            {
                // Centered on the rectangle. Elements with WersjaPosesja set and posts get no fill
                // label.
                listElement.Add(canvasDrawing.GetEtykietaTekstowaWypelnieniePanela(new Point(pozycjaX + elementSzerokosc / 2, liniaGornaElementu + el.PolozenieY * ratioForDrawing + elementWysokosc / 2), el.GetWlasciwosc(NazwaWlasciwosciEnum.Wypelnienie).GetStringWartoscWybranaToDisplay(), widokMainSetting.FillEtykietaSymboluBrush, elementSzerokosc));
            }

            //dodanie etykiety slupa najazodwego
            if (el.IsSlup() && !(el is PortaLux) && WidokOgrodzeniaTabelki)
            {
                //dodanie etykiet nad daszkiem 
                ElementSlup so = el as ElementSlup;
                // Text such as "120x80", with " LED" appended for an LED roof. It sits three
                // quarters of the top margin above the top line, above the symbol label's quarter
                // (30 px versus 10 px with the default 40).
                string wartosc = so.GetWymiarADoWyswietlenia().ToString() + "x" + so.GetWymiarB().ToString();
                if (so.GetWartoscWybrana(NazwaWlasciwosciEnum.Daszek) == WartosciWlasciwosciEnum.LED)
                    wartosc += " LED";
                EtykietaTekstowa etryket = canvasDrawing.GetEtykietaTekstowa(new Point(pozycjaX + elementSzerokosc / 2, liniaGornaElementu - this.maxNaddatekNaDaszekSlupa - this.MarginesPionGoraPiksele * 3 / 4), wartosc, widokMainSetting.FillEtykietaSymboluBrush, prefix + licznik++,false);
                RotateTransform rtT = new RotateTransform(0);
                etryket.RenderTransform = rtT;
                listElement.Add(etryket);
            }

            return listElement;
        }
        /// <summary>
        /// Resolves the parser as listaZWzoru does, but only for three types and without the
        /// SystemUniwersalny override. The generated shapes are discarded, only ZmienneElementy is
        /// copied to the element, and bladRysowaniaWzoru is left unchanged.
        /// </summary>
        public void FillZmienneElementy(Element el)
        {
            SerwisOgrodzen Serwis = new SerwisOgrodzen();
            string parser = el.GetWzorParser();
            if (el is SlupStalowy)
                parser = el.GetType().Name.ToString();
            else if (el is SlupMurowany)
                parser = el.GetType().Name.ToString();
            else if (el is CenterBox)
                parser = el.GetType().Name.ToString();
            ElementKonstrukcji EK = Serwis.GetElementKonstrukcji(el.ZwrocKonstruktorRysowaniaXML(), parser);
            EK.GetListaPrymitywow();
            el.ZmienneElementy = EK.ZmienneElementy;
        }
        /// <summary>
        /// Zwraca listę elementów z wygenerowanego wzoru
        /// </summary>
        private List<UIElement> listaZWzoru(ProjectClasses.Elementy.Element el, double pozycjaX, double ratioForDrawing, string prefix, ref int licznik)
        {
            SerwisOgrodzen Serwis = new SerwisOgrodzen();
            // Most element types use their pattern parser. The listed types instead use their
            // class name as the parser key.
            string parser = el.GetWzorParser();
            if (el is SlupStalowy)
                parser = el.GetType().Name.ToString();
            else if (el is SlupMurowany)
                parser = el.GetType().Name.ToString();
            else if (el is CenterBox)
                parser = el.GetType().Name.ToString();
            else if (el is PortaLux)
                parser = el.GetType().Name.ToString();
            else if (el is PaxBox)
                parser = el.GetType().Name.ToString();
            // SystemUniwersalny takes priority over every choice above, including the class-name
            // keys.
            if (el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia) == WartosciWlasciwosciEnum.SystemUniwersalny)
                parser = el.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajOgrodzenia).ToString();
            ElementKonstrukcji EK = Serwis.GetElementKonstrukcji(el.ZwrocKonstruktorRysowaniaXML(), parser);
            List<ObiektRysunku> obiektyWzoru = EK.GetListaPrymitywow();
            el.ZmienneElementy = EK.ZmienneElementy;
            // Kept on the element so that the check below, and other callers, can see whether
            // pattern generation failed.
            el.bladRysowaniaWzoru = EK.BladWzoru;
            List<UIElement> listElement = TransformacjaObiektowRysunku(obiektyWzoru, el, pozycjaX, ratioForDrawing, prefix, ref licznik);
            // A sliding gate with a run-on post also draws that post's shapes. They are shifted by
            // the post's offset (Item2), minus the real-versus-nominal width difference when the
            // gate opens to the right. Both shape lists share the same counter.
            if (el is BramaPrzesuwna && (el as BramaPrzesuwna).GetWartoscWybrana(NazwaWlasciwosciEnum.SlupNajazdowy) != WartosciWlasciwosciEnum.Brak)
            {
                pozycjaX += ((el as BramaPrzesuwna).GetObiektDodatkowegoSlupaNajazdowego().Item2 - ((el as BramaPrzesuwna).KierunekOtwieraniaPrawy() ?  (el as BramaPrzesuwna).GetRzeczywistaSzerokoscElementu() - el.GetSzerokoscElementu() : 0)) * ratioForDrawing;
                SlupStalowy obiektDodatkowegoSlupa = (el as BramaPrzesuwna).GetObiektDodatkowegoSlupaNajazdowego().Item1;
                obiektyWzoru = Serwis.GetElementKonstrukcji(obiektDodatkowegoSlupa.ZwrocKonstruktorRysowaniaXML(), obiektDodatkowegoSlupa.GetType().Name.ToString()).GetListaPrymitywow();
                listElement.AddRange(TransformacjaObiektowRysunku(obiektyWzoru, el, pozycjaX, ratioForDrawing, prefix, ref licznik));
            }
            // Shows the configured text in red at the element's center, split into one line per
            // space-separated word, only when the pattern reported an error. pozycjaX may already
            // include the gate-post shift from above.
            if (el.bladRysowaniaWzoru != BladRysowaniaWzoru.Brak && !string.IsNullOrEmpty(widokMainSetting.DoIndywidualnegoOpracowania))
            {
                Point p = new Point(pozycjaX + el.GetSzerokoscElementu() / 2 * ratioForDrawing, el.PolozenieY * ratioForDrawing + liniaGornaElementu + el.GetWysokoscElementuForDrawing() / 2 * ratioForDrawing);
                string[] l = widokMainSetting.DoIndywidualnegoOpracowania.Split(' ');
                listElement.Add(canvasDrawing.GetEtykietaTekstowa(p, l.ToList(), Brushes.Red, ""));
            }


            return listElement;
        }

        private static string GetSymbolePrefixForName(ProjectClasses.Elementy.Element el, bool wymairy = false)
        {
            // Example: Symbol "P1" and UID 7 give "SYM_P1_7_", so GetElement names its first shape
            // "SYM_P1_7_0".
            return "SYM_" + el.Symbol + "_" + el.UID + "_";
        }
    }
}
