using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Renledex.Interface
{
    /// <summary>
    /// Adds the required to select the text of a WPF text box once it receives keyboard focus via mouse or tab navigation. 
    /// </summary>
    public class ClickSelectTextBox : TextBox
    {
        public ClickSelectTextBox()
        {
            // When the TextBox is clicked, send focus to it (or its template's countaining focusable element) and mark the event
            // as handled to suppress the default handling which would remove focus.
            AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            // Passing true lets these handlers run even after the TextBox's own handling has
            // marked the event handled.
            AddHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            AddHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
        }

        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is TextBox textBox)
                textBox.SelectAll();
        }

        /// <summary>
        /// Only the first click on an unfocused box is swallowed, so the selection made on
        /// GotKeyboardFocus survives. Later clicks place the caret as usual.
        /// </summary>
        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to the enclosing TextBox. A source that is not a
            // UIElement gives null, and the click is left alone.
            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null && !(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var textBox = (TextBox)parent;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    e.Handled = true;
                }
            }
        }
    }
}
