/*
 * Brick slup with prefix "M" whose A and B are read from the WymiarA and WymiarB properties rather
 * than from Przekroj. ZamienWymiaryAB, called from SetSlupZSasiedniejStrony, exchanges those two
 * property values.
 */
using TelmeRo.WlasciwosciClasses;
using System;

namespace TelmeRo.ProjectClasses.Elementy
{
    [Serializable]
    public class SlupMurowany : ElementSlup
    {
        private static readonly string prefix = "M";

        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            // Both branches return the same "M", whatever flag is passed.
            return wersjaPosesja ? prefix : prefix;
        }

        public override string GetPrefix(bool wersjaPosesja)
        {
            return wersjaPosesja ? prefix : prefix + Element.prefixPanelowe;
        }

        public override string GetPrefix()
        {
            return WersjaPosesja ? prefix : prefix + Element.prefixPanelowe;
        }

        public override double GetWymiarA()
        {
            return this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WymiarA);
        }

        public override double GetWymiarB()
        {
            return this.GetWartoscWybranaDouble(NazwaWlasciwosciEnum.WymiarB);
        }

        /// <summary>
        /// Both values are read before either is written, so B receives the original A. For
        /// example, A=300 and B=400 become A=400 and B=300.
        /// </summary>
        public void ZamienWymiaryAB()
        {
            double tmp = GetWymiarA();
            double tmp2 = GetWymiarB();
            this.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarA).WartoscWybranaDouble = tmp2;
            this.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarB).WartoscWybranaDouble = tmp;
        }

        public override double GetWymiarADoWyswietlenia()
        {
            // Reads the WymiarA property directly instead of going through GetWymiarA.
            return this.GetWlasciwosc(NazwaWlasciwosciEnum.WymiarA).WartoscWybranaDouble;
        }
    }
}
