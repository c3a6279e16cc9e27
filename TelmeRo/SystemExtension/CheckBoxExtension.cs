/*
 * Extends the WPF CheckBox so a null (indeterminate) IsChecked state reads as false.
 */
using System.Windows.Controls;

namespace TelmeRo.SystemExtension
{
    public static class CheckBoxExtension
    {
        public static bool IsTrueChecked(this CheckBox cb)
        {
            return cb.IsChecked.GetValueOrDefault();
        }
    }
}
