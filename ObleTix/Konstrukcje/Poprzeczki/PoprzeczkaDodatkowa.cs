/*
 * Poprzeczka subtype whose override only calls the base, which yields one four-edge outline.
 */
using System.Collections.Generic;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Poprzeczki
{
	public class PoprzeczkaDodatkowa : Poprzeczka
	{
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return base.GetListaPrymitywow();
        }
    }
}
