/*
 * Requires implementers to expose only a read-only Wysokosc value.
 */
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    public interface IDaszekSlupa
    {
        double Wysokosc { get; }
    }
}
