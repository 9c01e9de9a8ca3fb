/*
 * Numeric entry box built on RegexBox's keystroke filter. It binds Text through a ScaleConverter
 * and checks the typed value with a DoubleRangeValidation. Changing the bounds, AllowBounds or
 * ScaleFactor rebuilds the binding, because each Binding captures these values when it is created.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Renledex.Interface
{
    public class DoubleBox : RegexBox
    {
        /// <summary>
        /// AllowBounds true (the default) makes Min and Max themselves acceptable, since it is
        /// passed inverted as IsOpen.
        /// </summary>
        public static readonly DependencyProperty AllowBoundsProperty = DependencyProperty.Register("AllowBounds", typeof(bool), typeof(DoubleBox), new PropertyMetadata(true, CreateBinding));

        public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register("MaximumValue", typeof(double), typeof(DoubleBox), new PropertyMetadata(double.PositiveInfinity, CreateBinding));

        public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register("MinimumValue", typeof(double), typeof(DoubleBox), new PropertyMetadata(double.NegativeInfinity, CreateBinding));

        /// <summary>
        /// The ScaleFactor value is copied into a new ScaleConverter, so the binding must be
        /// rebuilt whenever it changes.
        /// </summary>
        public static readonly DependencyProperty ScaleFactorProperty = DependencyProperty.Register("ScaleFactor", typeof(double), typeof(DoubleBox), new PropertyMetadata(1.0, CreateBinding));

        public DoubleBox()
        {
            // The pattern accepts partial entries such as "", "-", "." or "-1." so that a number
            // can be typed one character at a time. Input such as "1.2.3" or "1e5" is rejected
            // keystroke by keystroke.
            Expression = "^[-]?\\d{0,}?[.]?\\d{0,}?$";
        }

        public bool AllowBounds { get => (bool)GetValue(AllowBoundsProperty); set => SetValue(AllowBoundsProperty, value); }

        public double MaximumValue { get => (double)GetValue(MaximumValueProperty); set => SetValue(MaximumValueProperty, value); }

        public double MinimumValue { get => (double)GetValue(MinimumValueProperty); set => SetValue(MinimumValueProperty, value); }

        public double ScaleFactor { get => (double)GetValue(ScaleFactorProperty); set => SetValue(ScaleFactorProperty, value); }

        public virtual IValueConverter CreateConverter()
        {
            return new ScaleConverter
            {
                ScaleFactor = ScaleFactor,
            };
        }

        public override void UpdateBinding()
        {
            // No binding is made until Path is set; a later change to Path triggers the rebuild.
            if (this.Path == null) return;
            var bind = new Binding
            {
                Path = this.Path,
                UpdateSourceTrigger = this.UpdateSourceTrigger,
                RelativeSource = this.RelativeSource,
                StringFormat = this.StringFormat,
                Mode = this.Mode,
            };
            // A ValidationRule runs on the raw typed text before ConvertBack by default, so Min
            // and Max apply to the displayed, scaled value. For example, with ScaleFactor 1000 and
            // Max 500, typing 600 fails even though the source would receive 0.6.
            bind.ValidationRules.Add(CreateValidationRule());
            bind.Converter = CreateConverter();
            bind.NotifyOnSourceUpdated = NotifyOnSourceUpdated;
            BindingOperations.SetBinding(this, TextBox.TextProperty, bind);
        }

        private static void CreateBinding(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DoubleBox rb && !object.Equals(e.NewValue, e.OldValue))
            {
                rb.UpdateBinding();
            }
        }

        private ValidationRule CreateValidationRule()
        {
            return new DoubleRangeValidation
            {
                Min = MinimumValue,
                Max = MaximumValue,
                IsOpen = !AllowBounds,
            };
        }
    }
}
