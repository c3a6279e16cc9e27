/*
 * Adds no geometry; GetListaPrymitywow returns whatever Poprzeczka computes from X, Dp, Gp and
 * wysokoscMontazu.
 */
using System.Collections.Generic;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Poprzeczki
{
    public class PoprzeczkaSrodkowa:Poprzeczka
    {
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return base.GetListaPrymitywow();
        }
    }
}
