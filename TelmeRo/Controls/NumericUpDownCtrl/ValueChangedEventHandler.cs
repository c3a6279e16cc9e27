/*
 * Handler signature receiving the sender and a ValueChangedEventArgs with old and new values.
 */
namespace TelmeRo.Controls.NumericUpDownCtrl
{
	public delegate void ValueChangedEventHandler(
		object sender, ValueChangedEventArgs e);
}
