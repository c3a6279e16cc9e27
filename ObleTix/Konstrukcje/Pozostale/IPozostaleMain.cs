/*
 * Requires implementers to produce an ElementKonstrukcji through one parameterless method.
 */
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    interface IPozostaleMain
    {
        ElementKonstrukcji GetElementKonstrukcji();
    }
}
