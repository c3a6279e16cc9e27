/*
 * Requires a read-only Wysokosc and a read-only czySkrocPret flag.
 */
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public interface IZakonczeniePreta
    {
        double Wysokosc { get; }
        bool czySkrocPret { get; }
    }
}
