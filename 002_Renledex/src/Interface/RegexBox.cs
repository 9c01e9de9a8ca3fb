/*
 * Filters typing by reverting any edit whose trimmed text does not match Expression. It restores
 * the last text that matched, so the box only ever holds matching input. An empty Expression turns
 * the filter off.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Renledex.Interface
{
    public class RegexBox : BindingBox
    {
        private string previousValue;

        public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register("Expression", typeof(string), typeof(RegexBox), new PropertyMetadata(""));

        public RegexBox()
        {
            TextChanged += CheckExpression;
        }

        /// <summary>
        /// The expression/ regular expression as a string to compile for matching
        /// </summary>
        public string Expression { get => (string)GetValue(ExpressionProperty); set => SetValue(ExpressionProperty, value); }

        private void CheckExpression(object sender, TextChangedEventArgs e)
        {
            if (Expression != "" || Expression != string.Empty)
            {
                var index = CaretIndex;
                var dirty = Text;
                // The trimmed text is what gets matched, but the untrimmed text is what is
                // remembered for restoring.
                var text = dirty.Trim();
                var reg = new Regex(Expression, RegexOptions.IgnoreCase);
                if (reg.IsMatch(text))
                {
                    previousValue = dirty;
                    return;
                }

                // Setting Text raises TextChanged again, which re-enters this handler with the
                // restored text. The caret moves back one place, on the view that the rejected
                // edit inserted a single character.
                Text = previousValue;
                if (index > 0)
                {
                    CaretIndex = index - 1;
                }
            }
        }
    }
}
