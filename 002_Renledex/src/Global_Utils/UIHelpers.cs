using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Xml.Serialization;

namespace Renledex.Global_Utils
{
    public static class UIHelpers
    {

        /// <summary>
        /// Returns the real parent of the given element.
        /// </summary>
        public static System.Windows.DependencyObject GetParentObject(this System.Windows.DependencyObject child)
        {
            if (child == null)
                return null;

            //handle content elements separately
            var contentElement = child as System.Windows.ContentElement;
            if (contentElement != null)
            {
                // ContentOperations finds the parent of content elements that have one.
                System.Windows.DependencyObject parent = System.Windows.ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;

                var fce = contentElement as System.Windows.FrameworkContentElement;
                // A framework content element falls back to its logical Parent.
                return fce != null ? fce.Parent : null;
            }

            //also try searching for parent in framework elements (such as DockPanel, etc)
            var frameworkElement = child as System.Windows.FrameworkElement;
            if (frameworkElement != null)
            {
                // For framework elements the logical parent comes first; the visual parent is the
                // fallback.
                System.Windows.DependencyObject parent = frameworkElement.Parent;
                if (parent != null)
                    return parent;
            }

            //if it's not a ContentElement/FrameworkElement, rely on VisualTreeHelper
            return System.Windows.Media.VisualTreeHelper.GetParent(child);
        }

        /// <summary>
        /// Tries to locate a given item within the visual tree, starting with (and including) the passed in object.
        /// </summary>
        public static T TryFindParent<T>(this System.Windows.DependencyObject child)
          where T : System.Windows.DependencyObject
        {
            // The search begins with the parent of child, so child itself is never returned.
            System.Windows.DependencyObject parentObject = GetParentObject(child);

            // Returns null once the top of the tree is reached without a match.
            if (parentObject == null)
                return null;

            //check if the parent matches the type we're looking for
            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                // Recurses upward, one level per call.
                return TryFindParent<T>(parentObject);
            }
        }
    }
}
