/*
 * Contract for anything that supplies its drawing as ObiektRysunku objects.
 */
using netDxf.Entities;
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje
{
    interface IElementKonstrukcji
    {
        List<ObiektRysunku> GetListaPrymitywow();
    }
}
