/*
 * Public contract returning an ElementKonstrukcji from one parameterless method.
 */
using ObleTix.Konstrukcje;
using System.Windows;

namespace ObleTix.Wzory
{
    public interface IWzory
    {
        ElementKonstrukcji GetElementKonstrukcji();
    }
}
