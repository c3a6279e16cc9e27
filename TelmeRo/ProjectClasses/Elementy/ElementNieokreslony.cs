/*
 * Concrete ElementNieSlup with prefix "N". Both of its required overrides always throw, so callers
 * must not ask it for a wkopanie naddatek or a przekroj.
 */
using System;
namespace TelmeRo.ProjectClasses.Elementy
{
    /// <summary>
    /// Zwykle bramki i furtki
    /// </summary>
    [Serializable]
    public class ElementNieokreslony : ElementNieSlup
    {
        public override string GetPrefix()
        {
            return "N";
        }

        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            // Throws NotImplementedException, while the przekroj override throws
            // InvalidOperationException, so a single catch of one type will not cover both.
            throw new NotImplementedException("Element nieokreślony nie ma naddatku wkopania w ziemie");
        }

        public override WlasciwosciClasses.PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            throw new InvalidOperationException("Element niekoreślony nie ma wymiarów słupa");
        }
    }
}
