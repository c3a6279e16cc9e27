/*
 * Implements a numeric spin box made of a text box with up and down buttons, editing a double
 * Value. WPF coercion keeps Value within MinValue and MaxValue and, when ForceExact is set, snaps
 * it to a multiple of Increment. MinValue and MaxValue coerce against each other and re-coerce
 * Value whenever either one changes. The arrow buttons step through AllowedValues when the current
 * value appears in that list, and otherwise add or subtract a step. Typed text is filtered key by
 * key and becomes Value only on Return or loss of focus, through ProcessTextbox. Each change of
 * Value rewrites the text, raises ValueChanged and writes the new number to the bound source
 * property by reflection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Data;

namespace TelmeRo.Controls.NumericUpDownCtrl
{
    public partial class NumericUpDown
    {

        /// <summary>
        /// Static, so one flag is shared by every NumericUpDown: either arrow button sets it to
        /// true, and any key pressed in any instance's text box resets it to false.
        /// </summary>
        public static bool ZmianaPrzyciskami = false;

        /// <summary>
        /// Optional ordered list of stops for the arrow buttons. Lookups use exact double equality
        /// through IndexOf, so a Value that is not in the list falls back to plain stepping.
        /// </summary>
        public static readonly DependencyProperty AllowedValuesProperty = DependencyProperty.Register("AllowedValues", typeof(List<double>), typeof(NumericUpDown), new PropertyMetadata(null));
        public List<double> AllowedValues
        {
            get { return (List<double>)GetValue(AllowedValuesProperty); }
            set { SetValue(AllowedValuesProperty, value); }
        }

        /// <summary>
        /// These flags record whether IncrementUp or IncrementDown was assigned through its CLR
        /// setter; while a flag is false, that arrow button uses Increment instead. The Increment
        /// setter clears both flags.
        /// </summary>
        bool IncrementUpJestUstawione = false;
        bool IncrementDownJestUstawione = false;

        /// <summary>
        /// Direct routing: the event is raised only on this control and does not bubble, so
        /// handlers must be attached to the instance itself.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
        EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Direct, typeof(ValueChangedEventHandler), typeof(NumericUpDown));
        public event ValueChangedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Raised on every text change, before the text is committed to Value. The hash code lets a
        /// receiver tell which instance sent the text, and the third argument carries whether the
        /// text box had focus.
        /// </summary>
        public delegate void ValueChangingDelegate(int nm_hashCode, string wartosc, bool ZmianaBezStrzlek = false);
        public event ValueChangingDelegate ValueChanging;

        //MaxValue
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(100.0, maxValueChangedCallback, coerceMaxValueCallback));

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        // This is called, if the MaxValue is changed, by using the coerceMaxValueCallback the old value is passed as parameter.
        private static object coerceMaxValueCallback(DependencyObject d, object value)    // Value = unsure MaxValue
        {
            // Keeps MaxValue at or above MinValue: with MinValue 0, setting MaxValue to -5 stores
            // 0.
            double min = (d as NumericUpDown).MinValue;
            if ((double)value < min)
            { return min; }
            else return value;
        }

        // This is called after MaxValue is changed.
        private static void maxValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)    // Value = newValue, MinValue unsure
        {
            // MinValue and Value were coerced against the old maximum, so both are coerced again
            // against the new one.
            NumericUpDown numud = d as NumericUpDown;
            numud.CoerceValue(MinValueProperty);
            numud.CoerceValue(ValueProperty);
        }

        //MinValue
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0.0, minValueChangedCallback, coerceMinValueCallback));

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        // This is called, if the MinValue is changed, by using the coerceMinValueCallback the old value is passed as parameter.
        private static object coerceMinValueCallback(DependencyObject d, object value)        // Value = unsure MinValue
        {
            // Mirror of the maximum rule: with MaxValue 100, setting MinValue to 150 stores 100.
            double max = (d as NumericUpDown).MaxValue;
            if ((double)value > max)
            { return max; }
            else return value;
        }

        // This is called after MinValue is changed.
        private static void minValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)    // Value = newValue, MaxValue unsure
        {
            NumericUpDown numud = d as NumericUpDown;
            numud.CoerceValue(MaxValueProperty);
            numud.CoerceValue(ValueProperty);
        }

        // Increment
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(1.0, null, coerceIncrementCallback));

        // Increment
        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set
            {
                SetValue(IncrementProperty, value);
                // These lines run only for assignments made in code; XAML and bindings call
                // SetValue directly and leave the flags as they were.
                IncrementUpJestUstawione = false;
                IncrementDownJestUstawione = false;
            }
        }

        // Increment Up
        public static readonly DependencyProperty IncrementUpProperty =
            DependencyProperty.Register("IncrementUp", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(1.0, null));
        public double IncrementUp
        {
            get { return (double)GetValue(IncrementUpProperty); }
            set { SetValue(IncrementUpProperty, value); IncrementUpJestUstawione = true; }
        }

        // Increment Down
        public static readonly DependencyProperty IncrementDownProperty =
            DependencyProperty.Register("IncrementDown", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(1.0, null));
        public double IncrementDown
        {
            get { return (double)GetValue(IncrementDownProperty); }
            set { SetValue(IncrementDownProperty, value); IncrementDownJestUstawione = true; }
        }

        // This is called, if the increment is changed, by using the coerceIncrementCallback the old value is passed as parameter.
        private static object coerceIncrementCallback(DependencyObject d, object value)    // Value = unsure Increment
        {
            NumericUpDown numud = d as NumericUpDown;

            // Caps the step at the full range: with MinValue 0 and MaxValue 10, an Increment of 50
            // is stored as 10. The cap is applied only when Increment itself is set.
            double maxRange = numud.MaxValue - numud.MinValue;
            if ((double)value > maxRange)
            { return maxRange; }
            else return value;
        }

        // DecimalPlaces
        public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register("DecimalPlaces", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0.0, null, coerceDecimalPlacesCallback));

        public double DecimalPlaces
        {
            get { return (double)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        /// <summary>
        /// Returns the value unchanged, so any DecimalPlaces is accepted; StrignFormatDecimalPlaces
        /// turns it into a format string.
        /// </summary>
        private static object coerceDecimalPlacesCallback(DependencyObject d, object value)
        {
            return value;
        }

        // ForceExact
        public static readonly DependencyProperty ForceExactProperty = DependencyProperty.Register("ForceExact", typeof(bool), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(false, null, coerceForceExactCallback));

        public bool ForceExact
        {
            get { return (bool)GetValue(ForceExactProperty); }
            set { SetValue(ForceExactProperty, value); }
        }

        private static object coerceForceExactCallback(DependencyObject d, object value)
        {
            return value;
        }

        // Value
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0.0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback(valueChangedCallback),
                    new CoerceValueCallback(coerceValueCallback)
            ,false, UpdateSourceTrigger.Explicit), new ValidateValueCallback(validateValueCallback));


        /// <summary>
        /// Value binds two-way by default, but its update trigger is Explicit, so the binding never
        /// pushes to its source on its own; valueChangedCallback writes the source instead. WPF
        /// rejects NaN, infinities and values equal to Double.MinValue or Double.MaxValue, because
        /// both comparisons in validateValueCallback fail for them.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        
        // This is called, after the value has changed.
        private static void valueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {// Value = validated value
            try
            {
                NumericUpDown numud = d as NumericUpDown;
                if (numud is null)
                {
                    return;
                }
                // Formats the display from the coerced value; for example, 3.14159 with
                // DecimalPlaces 2 shows as 3.14.
                numud.txb.Text = double.Parse(e.NewValue.ToString()).ToString(numud.StrignFormatDecimalPlaces());
                ValueChangedEventArgs args2 = new ValueChangedEventArgs(ValueChangedEvent, d, (double)e.OldValue, (double)e.NewValue);
                numud.RaiseEvent(args2);
                // czy jest dostępne wiązanie do źródła
                BindingExpression be = numud.GetBindingExpression(NumericUpDown.ValueProperty);
                // Because the trigger is Explicit, the new number is written straight to the
                // source property that the binding path names. GetProperty looks up a single
                // property name, so a dotted path such as A.B finds nothing and nothing is
                // written. Any exception in this callback is swallowed by the empty catch.
                if (be is not null && be.ResolvedSource is not null && be.ParentBinding is not null && be.ParentBinding.Path is not null && !string.IsNullOrEmpty(be.ParentBinding.Path.Path))
                {
                    be.ResolvedSource.GetType().GetProperty(be.ParentBinding.Path.Path)?.SetValue(be.ResolvedSource, (double)e.NewValue);
                }

            }
            catch (Exception)
            {
            }   }


        // Check if the value-argument to set is valid.
        private static bool validateValueCallback(object value)    // Value = unsure Value
        {
            // Has the operation succeeded ?
            double double_value = (double)value;
            // Value smaller or bigger than minimum/maximum double?
            if (double_value > Double.MinValue && double_value < Double.MaxValue) { return true; }
            else return false;
        }
        /// <summary>
        /// Foreground and Background forward to the inner text box txb. Colours set by
        /// WlasciwosciCtrl therefore affect only the text area, not the buttons.
        /// </summary>
        public  System.Windows.Media.Brush Foreground
        {
            get
            {
                return txb.Foreground;
            }
            set
            {
                txb.Foreground = value;
            }
        }
        public System.Windows.Media.Brush Background
        {
            get
            {
                return txb.Background;
            }
            set
            {
                txb.Background = value;
            }
        }
        // This is called, after the value has changed, by using the coerceValueCallback the old value is passed as parameter.
        private static object coerceValueCallback(DependencyObject d, object value)      // Value = unsure Value
        {
            // Clamps to the range first; with MinValue 0 and MaxValue 100, an input of 120 becomes
            // 100.
            double double_value = (double)value;
            double min = (d as NumericUpDown).MinValue;
            double max = (d as NumericUpDown).MaxValue;
            double double_value_return;
            if (double_value < min)
            {
                double_value_return = min;
            }
            else if (double_value > max)
            {
                double_value_return = max;
            }
            else
            {
                double_value_return = (double)value;
            }

            if ((d as NumericUpDown).ForceExact)
            {
                
                // if ForceExact is true then only allow these values
                double inc = (d as NumericUpDown).Increment;

                // Rounds to the nearer multiple of Increment counted from zero, not from MinValue.
                // With Increment 2, the value 7.5 gives min_fit 6, max_fit 8 and a difference of
                // 1.5; since 0.5 < 1.5, the result is 8. For 7 the difference is 1, and 1 < 1 is
                // false, so ties go to min_fit, giving 6.
                if (double_value_return % inc != 0)
                {
                    double min_fit_value = Math.Truncate(double_value_return / inc) * inc;
                    double max_fit_value = min_fit_value + inc;

                    double difference = double_value_return - min_fit_value;

                    // With Increment 0, the division makes min_fit_value NaN, so this check leaves
                    // the clamped value unchanged.
                    if (!double.IsNaN(min_fit_value) && !double.IsNaN(max_fit_value) && !double.IsNaN(inc))
                    {
                        if (inc - difference < difference)
                        {
                            double_value_return = max_fit_value;
                        }
                        else
                        {
                            double_value_return = min_fit_value;
                        }
                    }
                }

                
            }
            return double_value_return;
        }

        public NumericUpDown()
        {
            InitializeComponent();            
        }
        private void NumericUpDown_Loaded(object sender, RoutedEventArgs e)
        {
            // When Width is unset, it is NaN and the comparison is false, so the text box is not
            // capped.
            if (this.txb.Width > this.Width-3)
            {
                this.txb.MaxWidth = this.Width - this.btnUp.ActualWidth -3;
            }
            // Needed for the first display, because valueChangedCallback runs only when Value
            // changes, and the default value never triggers it.
            this.txb.Text = Value.ToString(StrignFormatDecimalPlaces());
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            ZmianaPrzyciskami = true;
            // If the current Value is in AllowedValues, the next list entry wins. Otherwise the
            // step is added, and coercion then clamps and may snap the result.
            double? nextValue = GetNextAllowedValue();
            if (nextValue.HasValue)
            {
                Value = nextValue.Value;
            }
            else
            {
                // For example, with AllowedValues [1, 2, 5] a Value of 2 goes to 5. A Value of 5
                // is the last entry, so it becomes 5 plus the step and is then clamped to
                // MaxValue.
                this.Value = this.Value + (this.IncrementUpJestUstawione ? this.IncrementUp : this.Increment);
            }
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            ZmianaPrzyciskami = true;
            double? prevValue = GetPreviousAllowedValue();
            if (prevValue.HasValue)
            {
                Value = prevValue.Value;
            }
            else
            {
                this.Value = this.Value - (this.IncrementDownJestUstawione ? this.IncrementDown : this.Increment);
            }
        }

        private void txb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ZmianaPrzyciskami = false;
            // A whitelist: any key not allowed below gets Handled set to true, which stops it from
            // reaching the text box. Ctrl+V is allowed, so pasted text is not filtered here;
            // ProcessTextbox later drops text that does not parse.
            List<Key> keysIgnored = new List<Key>() {
                Key.Tab, Key.OemBackTab, 
                Key.Home, Key.BrowserHome, Key.End, Key.End, 
                Key.Return, Key.Back, Key.BrowserBack,                 
                Key.Right, Key.Left, Key.Up, Key.Down, Key.Delete
            };
            if (e.Key == Key.Home && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                e.Handled = false;
            }
            else if (e.Key == Key.End && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                e.Handled = false;
            }
            else if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                e.Handled = false;
            }
            else if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                e.Handled = false;
            }
            else if (e.Key == Key.X && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                e.Handled = false;
            }
            else if (e.Key == Key.Return)
            {// zatwierdzam
                // Return commits the typed text. Handled stays false, so the key keeps routing to
                // other handlers.
                ProcessTextbox(); 
                e.Handled = false;
                Controls.WlasciwosciCtrl.CzyUserControl = true;
            }
            else if (keysIgnored.Contains(e.Key))
            {// to są sterujące , przechodzą
                e.Handled = false;
            }
            else if (MinValue < 0 && (e.Key == Key.Subtract || e.Key == Key.OemMinus))
            {// kreska , tylko jak jest wartość ujemna
                e.Handled = false;
            }
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {// cyfry z klawiatury
                e.Handled = false;
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {// klawiatura numeryczna
                e.Handled = false;
            }
            else if (this.DecimalPlaces > 0 && (e.Key == Key.OemPeriod || e.Key == Key.OemComma || e.Key == Key.Decimal))
            {// separator                
                e.Handled = false;                
            }
            else
            {                
                // Blocks every other key, for example letters, the minus sign when MinValue is not
                // below zero, and separators when DecimalPlaces is 0.
                e.Handled = true;
            }
        }

        private void ProcessTextbox()
        {
            int prevPosition = txb.CaretIndex;
            // Maps both '.' and ',' to the separator that GetNumberDecimalSeparator reports, so
            // either one typed by the user is parsed as a decimal point.
            txb.Text = txb.Text.Replace(".", SystemMethods.NumberMethods.GetNumberDecimalSeparator()).Replace(",", SystemMethods.NumberMethods.GetNumberDecimalSeparator());
            if (double.TryParse(txb.Text, out double i))
            {
                if (i <= this.MaxValue && i >= this.MinValue)
                {
                    Value = i;
                }
                else if (i < this.MinValue)
                {
                    Value = this.MinValue;
                    // After clamping, the caret goes to the length of the typed text. For example,
                    // with range 0..100, typing 250 sets Value to 100.
                    prevPosition = txb.Text.Length;
                }
                else if (i > this.MaxValue)
                {
                    Value = this.MaxValue;
                    prevPosition = txb.Text.Length;
                }
            }
            // This rewrite is needed because assigning an equal Value raises no change callback,
            // so nothing else would restore the formatting. After a failed parse, it also puts
            // back the text of the last committed Value.
            txb.Text = Value.ToString(StrignFormatDecimalPlaces());
            txb.CaretIndex = prevPosition > 0 ? prevPosition : 0;
            txb.ScrollToEnd();
        }

        private void txb_LostFocus(object sender, RoutedEventArgs e)
        {
            ProcessTextbox();
        }

        private void txb_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a change made while the box has focus sets the shared WlasciwosciCtrl flag;
            // programmatic reformatting of an unfocused box does not.
            if (this.txb.IsFocused)
            {
                Controls.WlasciwosciCtrl.CzyUserControl = true;
            }
            // The event fires for programmatic changes too, such as the reformat in
            // valueChangedCallback. WlasciwosciCtrl matches the hash code against its editors to
            // use this uncommitted text.
            if (ValueChanging is not null)
            {
                ValueChanging(this.GetHashCode(), this.txb.Text,this.txb.IsFocused);
            }
        }

        private string StrignFormatDecimalPlaces()
        {
            // A DecimalPlaces of 0 gives an empty format, which means the general number format; a
            // value of 2 gives "F2".
            if (DecimalPlaces == 0)
            {
                return string.Empty;
            }
            return "F" + DecimalPlaces.ToString();
        }

        public void SetVisibility(Visibility visibility)
        {
            this.txb.Visibility = visibility;
        }

        public string GetFormattedString()
        {
            // Returns the displayed text, which may still hold typed text that has not been
            // committed to Value.
            return this.txb.Text;
        }

        private void btnUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return on a button moves focus to the text box.
            if (e.Key == Key.Return)
            {
                txb.Focus();
            }
        }

        private double? GetNextAllowedValue()
        {
            // Returns null when there is no list, when Value is not found in it, or when Value is
            // the last entry; the caller then falls back to stepping.
            if (AllowedValues == null || AllowedValues.Count == 0) return null;
            int index = AllowedValues.IndexOf(this.Value);
            if (index >= 0 && index < AllowedValues.Count - 1)
                return AllowedValues[index + 1];
            return null;
        }

        private double? GetPreviousAllowedValue()
        {
            if (AllowedValues == null || AllowedValues.Count == 0) return null;
            int index = AllowedValues.IndexOf(this.Value);
            // An index of 0 means the first entry and -1 means absent; both return null.
            if (index > 0)
                return AllowedValues[index - 1];
            return null;
        }
    }

    /// <summary>
    /// A one-way converter that lowers a double by 7, so an input of 20 becomes 13.
    /// </summary>
    class FontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d = (double)value;
            d -= 7;
            return d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported, so only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
}
