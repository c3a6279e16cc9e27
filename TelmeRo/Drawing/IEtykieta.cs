/*
 * Contract for labels: an insertion Point, a fixedPosition flag and text.
 */
using System.Windows;

namespace TelmeRo.Drawing
{
    public interface IEtykieta
	{
        Point pktWstawienia { get; set; }
        bool fixedPosition { get; set; }
        string Text {get; set;}
	}
}
