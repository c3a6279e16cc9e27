/*
 * Defers to Poprzeczka, which draws one rectangle from (X, wysokoscMontazu) to (X + Dp,
 * wysokoscMontazu + Gp).
 */
using System.Collections.Generic;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Poprzeczki
{
    /// <summary>
    /// Klasa odpowiada za poprzeczkę górną
    /// </summary>
	public class PoprzeczkaGorna : Poprzeczka
	{
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return base.GetListaPrymitywow();
        }
    }
}
