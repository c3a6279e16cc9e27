/*
 * Entry point for the panel pattern. The XML constructor reads the element type and creates the
 * matching span, wicket or gate class, and GetElementKonstrukcji forwards to it. Those classes
 * derive from this one through the parameterless constructor and override GetElementKonstrukcji
 * themselves.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using System;

namespace ObleTix.Wzory.Panele
{
    public class PaneleMain : WzorMain, IWzory
    {
        private readonly IWzory m;
        public PaneleMain()
        {
        }

        public PaneleMain(Object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    break;
                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    break;
                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    break;
                default:
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Panels are checked only for the error forced by the application; dimensions, bar count
        /// and cut-outs are not tested here, unlike the other patterns.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }

            return true;
        }
    }
}
