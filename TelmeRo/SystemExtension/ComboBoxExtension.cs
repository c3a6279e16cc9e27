/*
 * Reads the enum key of a ComboBox's selection, for combos whose items are
 * KeyValuePair<WartosciWlasciwosciEnum, string> entries.
 */
using TelmeRo.WlasciwosciClasses;
using System.Windows.Controls;

namespace TelmeRo.SystemExtension
{
    public static class ComboBoxExtension
    {


        public static WartosciWlasciwosciEnum GetSelectedWartoscWlasciwosciEnum(this ComboBox cb)
        {
            // With no selection, the result is Brak.
            if (cb.SelectedItem == null) return WartosciWlasciwosciEnum.Brak;

            // Items of any other type make this cast throw InvalidCastException.
            return ((System.Collections.Generic.KeyValuePair<WartosciWlasciwosciEnum, string>)cb.SelectedItem).Key;
        }
    }
}
