/*
 * Slup element whose dimensions A and B are the first and second parts of the selected Przekroj
 * value, split on 'x'. GetSzerokoscElementu returns A. PortaLux and SlupMurowany override these
 * getters with their own sources. ObliczPrzesuniecieOSlup derives an offset from RodzajStopy, B
 * and the project-wide WyrownanieLiniiOgrodzenia setting.
 */
using TelmeRo.WlasciwosciClasses;
using System;
using System.Xml.Serialization;

namespace TelmeRo.ProjectClasses.Elementy
{
    /// <summary>
    /// Słupy oka odzielnongo typu SLUP z projektu. Metody wirtualne w celu przykrycia dla SlupMurowanego.
    /// </summary>
    [Serializable]
    public class ElementSlup : Element
    {
        [XmlElement]
        public bool SlupZSasiedniejStrony;

        public override double GetSzerokoscElementu()
        {
            return GetWymiarA();
        }

        /// <summary>
        /// Wymiar A (szerokość wzdłuż linii ogrodzenia); SlupMurowany i PortaLux mają własne.
        /// </summary>
        public virtual double GetWymiarA()
        {
            return GetWymiarADoWyswietlenia();
        }

        /// <summary>
        /// Returns 0 when there is no Przekroj property. Underscores are removed before parsing, so
        /// a value whose text is "_80x120" yields 80.
        /// </summary>
        public virtual double GetWymiarADoWyswietlenia()
        {
            Wlasciwosc przekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);
            if (przekroj == null)
                return 0;
            string[] przekrojTab = przekroj.WartoscWybrana.ToString().Split('x');
            if (przekrojTab.Length > 0)
                return Double.Parse(przekrojTab[0].Replace("_", string.Empty));
            else
                return 0;
        }

        /// <summary>
        /// Returns 0 when there is no Przekroj property or the text contains no 'x'. For example,
        /// "_80x120" yields 120.
        /// </summary>
        public virtual double GetWymiarB()
        {
            Wlasciwosc przekroj = GetWlasciwosc(NazwaWlasciwosciEnum.Przekroj);
            if (przekroj == null)
                return 0;
            string[] przekrojTab = przekroj.WartoscWybrana.ToString().Split('x');
            if (przekrojTab.Length > 1)
                return Double.Parse(przekrojTab[1].Replace("_", string.Empty));
            else
                return 0;
        }

        public void SetSlupZSasiedniejStrony()
        {
            this.SlupZSasiedniejStrony = true;
            // The swap runs on every call, so calling this twice on a SlupMurowany swaps A and B
            // back while the flag stays true.
            if (this is SlupMurowany)
                ((SlupMurowany)this).ZamienWymiaryAB();
        }

        /// <summary>
        /// Worked cases: with _250x250 and B=200 without wyrownanie, (200+250)/4=112.5. With
        /// _100x150 and B=200, (200+100)/4=75. With wyrownanie on, the results are a fixed 125 or
        /// 50. Any other stopa gives B/2, so 100.
        /// </summary>
        public double ObliczPrzesuniecieOSlup()
        {
            bool wyrownajOgrodzenie = ProjektService.projekt.WyrownanieLiniiOgrodzenia;

            if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy) == WartosciWlasciwosciEnum._250x250)
            {
                if (wyrownajOgrodzenie)
                    return 125;
                else
                    return (this.GetWymiarB() + 250) / 4;
            }
            else if (this.GetWartoscWybrana(NazwaWlasciwosciEnum.RodzajStopy) == WartosciWlasciwosciEnum._100x150)
            {
                if (wyrownajOgrodzenie)
                    return 50;
                else
                    return (this.GetWymiarB() + 100) / 4;
            }
            else
                return this.GetWymiarB() / 2;
        }
    }
}
