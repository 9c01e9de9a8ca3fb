/*
 * A text box whose Text is always bound through a Binding assembled from the box's own dependency
 * properties. Changing Mode, NotifyOnSourceUpdated, Path, RelativeSource, StringFormat or
 * UpdateSourceTrigger calls the virtual UpdateBinding, which replaces the binding on TextBox.Text.
 * Subclasses override UpdateBinding to add validation and conversion. IsPrinting switches the box
 * between an editable field and a borderless, read-only look.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Renledex.Interface
{
    /// <summary>
    /// Binding Box allow for double to be bound that will always recalculate
    /// </summary>
    public class BindingBox : ClickSelectTextBox
    {
        /// <summary>
        /// IsPrinting defaults to false and only restyles the box through IsPrinting_Changed; it
        /// never rebuilds the binding.
        /// </summary>
        public static readonly DependencyProperty IsPrintingProperty = DependencyProperty.Register("IsPrinting", typeof(bool), typeof(BindingBox), new PropertyMetadata(false, IsPrinting_Changed));

        /// <summary>
        /// Mode, NotifyOnSourceUpdated, Path, RelativeSource, StringFormat and UpdateSourceTrigger
        /// all share BindingChanged, so setting any one of them in XAML or code rebuilds the
        /// binding. The defaults give a two-way binding that writes back to the source when focus
        /// leaves the box.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(BindingMode), typeof(BindingBox), new PropertyMetadata(BindingMode.TwoWay, BindingChanged));

        public static readonly DependencyProperty NotifyOnSourceUpdatedProperty = DependencyProperty.Register("NotifyOnSourceUpdated", typeof(bool), typeof(BindingBox), new PropertyMetadata(true, BindingChanged));

        /// <summary>
        /// The base UpdateBinding binds even while Path is null, whereas DoubleBox's override does
        /// not bind until a Path is set.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(PropertyPath), typeof(BindingBox), new PropertyMetadata(null, BindingChanged));

        public static readonly DependencyProperty RelativeSourceProperty = DependencyProperty.Register("RelativeSource", typeof(RelativeSource), typeof(BindingBox), new PropertyMetadata(null, BindingChanged));

        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register("StringFormat", typeof(string), typeof(BindingBox), new PropertyMetadata(string.Empty, BindingChanged));

        public static readonly DependencyProperty UpdateSourceTriggerProperty = DependencyProperty.Register("UpdateSourceTrigger", typeof(UpdateSourceTrigger), typeof(BindingBox), new PropertyMetadata(UpdateSourceTrigger.LostFocus, BindingChanged));

        public BindingBox()
        {
            // This is set as a local value, which in WPF takes precedence over any Foreground from
            // a style.
            Foreground = Brushes.Black;
            InputBindingsManager.SetUpdatePropertySourceWhenEnterPressed(this, TextBox.TextProperty);
        }

        public bool IsPrinting { get => (bool)GetValue(IsPrintingProperty); set => SetValue(IsPrintingProperty, value); }

        public BindingMode Mode { get => (BindingMode)GetValue(ModeProperty); set => SetValue(ModeProperty, value); }

        public bool NotifyOnSourceUpdated { get => (bool)GetValue(NotifyOnSourceUpdatedProperty); set => SetValue(NotifyOnSourceUpdatedProperty, value); }

        public PropertyPath Path { get => (PropertyPath)GetValue(PathProperty); set => SetValue(PathProperty, value); }

        public RelativeSource RelativeSource { get => (RelativeSource)GetValue(RelativeSourceProperty); set => SetValue(RelativeSourceProperty, value); }

        public string StringFormat { get => (string)GetValue(StringFormatProperty); set => SetValue(StringFormatProperty, value); }

        public UpdateSourceTrigger UpdateSourceTrigger { get => (UpdateSourceTrigger)GetValue(UpdateSourceTriggerProperty); set => SetValue(UpdateSourceTriggerProperty, value); }

        /// <summary>
        /// Each call builds a new Binding from the current property values, because a Binding
        /// cannot be changed once it is in use. SetBinding then replaces whatever binding Text
        /// already had.
        /// </summary>
        public virtual void UpdateBinding()
        {
            var bind = new Binding
            {
                Path = this.Path,
                UpdateSourceTrigger = this.UpdateSourceTrigger,
                RelativeSource = this.RelativeSource,
                StringFormat = this.StringFormat,
                Mode = this.Mode,
                NotifyOnSourceUpdated = this.NotifyOnSourceUpdated
            };
            BindingOperations.SetBinding(this, TextBox.TextProperty, bind);
        }

        private static void BindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // UpdateBinding is virtual, so on a DoubleBox this runs the override that adds range
            // validation and scaling.
            if (d is BindingBox rb && !Equals(e.NewValue, e.OldValue))
            {
                rb.UpdateBinding();
            }
        }

        private static void IsPrinting_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is BindingBox rb)
            {
                // When printing, the box drops its border and background and takes no mouse,
                // keyboard or tab input, so only the bound text shows.
                if ((bool)e.NewValue)
                {
                    rb.BorderBrush = Brushes.Transparent;
                    rb.BorderThickness = new Thickness(0);
                    rb.IsHitTestVisible = false;
                    rb.IsReadOnly = true;
                    rb.Background = Brushes.Transparent;
                    rb.IsTabStop = false;
                }
                else
                {
                    // Leaving print mode restores fixed values: a black border of width 1 and a
                    // white background. Any border or background set elsewhere is overwritten here
                    // rather than restored.
                    rb.BorderBrush = Brushes.Black;
                    rb.BorderThickness = new Thickness(1);
                    rb.IsHitTestVisible = true;
                    rb.IsReadOnly = false;
                    rb.Background = Brushes.White;
                    rb.IsTabStop = true;
                }
            }
        }
    }
}
