/*
 * PortaLux slup with fixed dimensions A=1605 and B=1116, independent of Przekroj. Its PolozenieY
 * is lowered by IleWystajeNadOgrodzenie, which compares its Wysokosc with a neighbour's
 * ground-line level or height. Ground-line levels come from GetPoziomLiniiGruntuDlaPortalux, which
 * walks the neighbours of the active odcinek recursively. A static set and a per-instance flag
 * stop these calls from looping between adjacent elements.
 */
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;

namespace TelmeRo.ProjectClasses.Elementy
{
    [Serializable]
    public class PortaLux : ElementSlup
    {
        const double WymiarA = 1605; // mm
        const double WymiarB = 1116;
        /// <summary>
        /// Subtracted in each protrusion formula, and also in the ground-line level computed for a
        /// neighbouring PortaLux.
        /// </summary>
        const double PodniesienieULoGruntowe = 60;

        public PortaLux() : base() { }

        public PortaLux(bool wersjaPosesja) : base()
        {
            WersjaPosesja = wersjaPosesja;
        }

        private static readonly string prefix = "O";

        /// <summary>
        /// Shared by all PortaLux instances. It holds only the elements on the current recursion
        /// path of GetPoziomLiniiGruntuDlaPortalux, so that an element already being processed is
        /// not visited again.
        /// </summary>
        private static readonly HashSet<Element> liczoneLinieGruntu = new HashSet<Element>();

        [NonSerialized]
        private bool liczeniePolozeniaY;

        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            // Gives "O" or "OO". The instance GetPrefix methods append Element.prefixPanelowe
            // instead of a second "O".
            return wersjaPosesja ? prefix : prefix + prefix;
        }

        public override string GetPrefix(bool wersjaPosesja)
        {
            return wersjaPosesja ? prefix : prefix + Element.prefixPanelowe;
        }
        
        public override string GetPrefix()
        {
            return WersjaPosesja ? prefix : prefix + Element.prefixPanelowe;
        }

        public WartosciWlasciwosciEnum GetKierunekZadaszenia()
        {
            Wlasciwosc w = this.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia);
            if (w != null)
                return w.WartoscWybrana;
            else
                return WartosciWlasciwosciEnum.Brak;
        }

        public bool CzyKierunekZadaszeniaLewy()
        {
            Wlasciwosc w = this.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia);
            if (w != null && w.WartoscWybrana == WartosciWlasciwosciEnum.L)
                return true;
            return false;
        }

        public double GetSzerokoscElementuPrzesunietego()
        {
            // With a left KierunekZadaszenia the width is WymiarASlupowPodstawy (450) instead of
            // 1605.
            if (this.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia) != null && this.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia).WartoscWybrana == WartosciWlasciwosciEnum.L)
                return WymiarASlupowPodstawy;
            else
                return GetWymiarA();
        }

        public override double GetSzerokoscElementu()
        {
            return GetWymiarA();
        }

        public override double GetWymiarA()
        {
            return WymiarA;
        }

        public override double GetWymiarB()
        {
            return WymiarB;
        }

        public override double GetWymiarADoWyswietlenia()
        {
            return WymiarA;
        }

        public override string GetPolishName()
        {
            return "PortaLux";
        }

        public override double PolozenieY
        {
            get
            {
                // Two adjacent PortaLux read each other's PolozenieY through
                // GetPoziomLiniiGruntuDlaPortalux. While this instance is mid-computation, it
                // returns the unadjusted base value so the mutual calls terminate.
                if (liczeniePolozeniaY)
                    return base.PolozenieY;
                Element Nast = ProjektService.projekt.obrys.GetElementNastepnyRzedna(this);
                Element Poprz = ProjektService.projekt.obrys.GetElementPoprzedniRzedna(this);

                liczeniePolozeniaY = true;
                try
                {
                    // Example: Wysokosc 2000 and a previous slup at ground level 1500 give
                    // 2000-1500-60=440, so PolozenieY is the base value minus 440.
                    return base.PolozenieY - IleWystajeNadOgrodzenie(Poprz, this, Nast);
                }
                finally
                {
                    // Clearing the flag in finally keeps the guard from staying set if the
                    // computation throws.
                    liczeniePolozeniaY = false;
                }
            }
        }

        private static double GetPoziomLiniiGruntuDlaPortalux(Element el)
        {
            double PoziomLiniiGruntu = 0;
            // Neighbours here come from the active odcinek, whereas PolozenieY looks them up on
            // the whole obrys.
            Podstawowe.Odcinek odcinek = ProjektService.projekt.obrys.GetAktywnyOdcinek();

            // sprawdzenie czy poprzednia/nastepna nie jest portaluxem i jak nie to wywołanie rekurencyjne
            if (el is PortaLux)
            {
                // For a neighbouring PortaLux, its own bottom edge (PolozenieY plus drawing
                // height) is taken, minus the 60 podniesienie.
                PoziomLiniiGruntu = el.PolozenieY + el.GetWysokoscElementuForDrawing() - PortaLux.PodniesienieULoGruntowe;
            }
            else if (!el.IsSlupGruntowy())
            {
                // For an element that is not a slup gruntowy, the level is the sum of its
                // position, drawing height, Przeswit, pomurowka above ground and
                // WysokoscFundamentu.
                PoziomLiniiGruntu = el.PolozenieY + el.GetWysokoscElementuForDrawing() + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.Przeswit) + el.GetPomurowkaNadZiemia() + el.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WysokoscFundamentu);
            }
            else
            {
                // MaxValue is a sentinel so Math.Min takes the first real neighbour value; it is
                // overwritten when no side gives a usable value.
                PoziomLiniiGruntu = Double.MaxValue;
                // Added before recursing so a neighbour does not recurse back into this element;
                // it is removed again at the end.
                liczoneLinieGruntu.Add(el);
                Element poprzedni = odcinek.GetElementPoprzedniRzedna(el);
                Element nastepny = odcinek.GetElementNastepnyRzedna(el);
                // sprawdzenie czy poprzedni element jest nie porta lux i wywolanie rekurencyjne z zasadą min
                // sprawdzenie czy element nastepmy nie jest portaluxem i przypisani przez porownanie mniejszej wartosci
                if (poprzedni != null && !(poprzedni is PortaLux) && !liczoneLinieGruntu.Contains(poprzedni))
                {
                    PoziomLiniiGruntu = GetPoziomLiniiGruntuDlaPortalux(poprzedni);
                }
                if (nastepny != null && !(nastepny is PortaLux) && !liczoneLinieGruntu.Contains(nastepny))
                {
                    // Takes the lower of the two neighbours' levels. If only one neighbour
                    // qualifies, MaxValue leaves that neighbour's value unchanged.
                    PoziomLiniiGruntu = Math.Min(PoziomLiniiGruntu, GetPoziomLiniiGruntuDlaPortalux(nastepny));
                }
                // końcowe sprawdzenie czy dalej poziom lini gruntu nie wyznczony
                // jeżeli tak to wykorzystanie wysokosci linii ogrodzenia. 
                if (poprzedni == null || poprzedni is PortaLux || liczoneLinieGruntu.Contains(poprzedni))
                {
                    if (nastepny == null || nastepny is PortaLux || liczoneLinieGruntu.Contains(nastepny))
                    {
                        PoziomLiniiGruntu = el.PolozenieY + ProjektService.projekt.obrys.GetAktywnyOdcinek().wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc,"").WartoscWybranaDouble;
                    }
                }
                liczoneLinieGruntu.Remove(el);

            }
            return PoziomLiniiGruntu;
        }

        #region Statyczne

        /// <summary>
        /// Returns 0 when the PortaLux has no KierunekZadaszenia property. When a neighbour is an
        /// ElementSlup (including a PortaLux) on either or both sides with no ElementNieSlup, the
        /// previous one takes priority and its ground-line level is used. Otherwise an
        /// ElementNieSlup neighbour's Wysokosc and Przeswit are used, and which side is preferred
        /// depends on the direction. Example: Wysokosc 2200 and an ElementNieSlup of 1500 with
        /// przeswit 100 give 2200-1500-100-60=540.
        /// </summary>
        public static double IleWystajeNadOgrodzenie(Element elPoprz, PortaLux slup, Element elNast)
        {

            double ileWystaje = 0;

            if (slup.GetWlasciwosc(NazwaWlasciwosciEnum.KierunekZadaszenia) != null)
            {
                if (elNast is ElementSlup && elPoprz is ElementSlup)
                {
                    ileWystaje = slup.Wysokosc - GetPoziomLiniiGruntuDlaPortalux(elPoprz) - PodniesienieULoGruntowe;
                }
                else if (elNast == null && elPoprz is ElementSlup)
                {
                    ileWystaje = slup.Wysokosc - GetPoziomLiniiGruntuDlaPortalux(elPoprz) - PodniesienieULoGruntowe;
                }
                else if (elNast is ElementSlup && elPoprz == null)
                {
                    ileWystaje = slup.Wysokosc - GetPoziomLiniiGruntuDlaPortalux(elNast) - PodniesienieULoGruntowe;
                }
                else if (slup.GetWartoscWybrana(NazwaWlasciwosciEnum.KierunekZadaszenia) != WartosciWlasciwosciEnum.P)
                {
                    if (elNast != null && elNast is ElementNieSlup)
                    {

                        ileWystaje = slup.Wysokosc - elNast.Wysokosc - elNast.GetPrzeswit() - PodniesienieULoGruntowe;
                    }
                    else if (elPoprz != null && elPoprz is ElementNieSlup)
                    {

                        ileWystaje = slup.Wysokosc - elPoprz.Wysokosc - elPoprz.GetPrzeswit() - PodniesienieULoGruntowe;
                    }
                }
                else
                {
                    // With direction P, the previous ElementNieSlup is preferred over the next
                    // one.
                    if (elPoprz != null && elPoprz is ElementNieSlup)
                    {

                        ileWystaje = slup.Wysokosc - elPoprz.Wysokosc - elPoprz.GetPrzeswit() - PodniesienieULoGruntowe;
                    }
                    else if (elNast != null && elNast is ElementNieSlup)
                    {
                        ileWystaje = slup.Wysokosc - elNast.Wysokosc - elNast.GetPrzeswit() - PodniesienieULoGruntowe;
                    }
                }
            }
            return ileWystaje;
        }

        public static double WymiarASlupowPodstawy
        {
            get
            {
                // Fixed width used by GetSzerokoscElementuPrzesunietego for a left
                // KierunekZadaszenia.
                return 450;
            }
        }

        #endregion
    }
}
