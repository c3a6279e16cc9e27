/*
 * Event data for a WPF routed event that carries the double value before and after a change, both
 * set once at construction.
 */
using System.Windows;

namespace TelmeRo.Controls.NumericUpDownCtrl
{
	public class ValueChangedEventArgs : RoutedEventArgs
	{
		public ValueChangedEventArgs(RoutedEvent routedEvent, object source,
			double oldValue, double newValue) : base(routedEvent, source)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public double OldValue { get; private set; }
		public double NewValue { get; private set; }
	}
}
