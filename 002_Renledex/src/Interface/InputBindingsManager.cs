/*
 * Attached property that makes Enter in an element push a chosen binding back to its source.
 * Setting it hooks the element's PreviewKeyDown, and the handler reads the stored property back to
 * find the binding.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Renledex.Interface
{
    /// <summary>
    /// Attached property: pressing Enter in the element writes the binding of the named property
    /// back to its source, as leaving the element would.
    /// </summary>
    public static class InputBindingsManager
    {
        /// <summary>
        /// Its value is the dependency property whose binding is pushed.
        /// </summary>
        public static readonly DependencyProperty UpdatePropertySourceWhenEnterPressedProperty = DependencyProperty.RegisterAttached(
            "UpdatePropertySourceWhenEnterPressed", typeof(DependencyProperty), typeof(InputBindingsManager), new PropertyMetadata(null, OnChanged));

        public static void SetUpdatePropertySourceWhenEnterPressed(DependencyObject d, DependencyProperty value) => d.SetValue(UpdatePropertySourceWhenEnterPressedProperty, value);
        public static DependencyProperty GetUpdatePropertySourceWhenEnterPressed(DependencyObject d) => (DependencyProperty)d.GetValue(UpdatePropertySourceWhenEnterPressedProperty);

        static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                // Removing first keeps repeated sets from adding the handler twice; null only
                // unhooks.
                element.PreviewKeyDown -= KeyDown;
                if (e.NewValue != null)
                    element.PreviewKeyDown += KeyDown;
            }
        }

        /// <summary>
        /// Elements without that binding are skipped through the null check.
        /// </summary>
        static void KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && sender is DependencyObject d)
                BindingOperations.GetBindingExpression(d, GetUpdatePropertySourceWhenEnterPressed(d))?.UpdateSource();
        }
    }
}
