/*
 * Extension methods that lazily walk a UIElement's visual or logical tree in depth-first order,
 * yielding each element before its descendants. Two GetChild overloads use these walks to find
 * elements by Name: one collects every match in the logical tree, and the other picks one match in
 * the visual tree.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Renledex.Interface
{
    public static class InterfaceHelpers
    {
        public static IEnumerable<UIElement> GetChildren(this UIElement parent, bool recurse)
        {
            if (parent != null)
            {
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    // Visual children that are not UIElements are skipped together with their
                    // whole subtrees.
                    if (VisualTreeHelper.GetChild(parent, i) is UIElement child)
                    {
                        yield return child;
                        if (recurse)
                        {
                            foreach (UIElement grandchild in GetChildren(child, true))
                            {
                                yield return grandchild;
                            }
                        }
                    }
                }
            }
        }

        public static IEnumerable<UIElement> GetLogicalChildren(this UIElement parent, bool recurse)
        {
            if (parent != null)
            {
                var children = LogicalTreeHelper.GetChildren(parent);
                foreach (var child in children)
                {
                    if (child != null)
                    {
                        // Logical children that are not UIElements, such as plain strings, are
                        // yielded as null. Recursing on them yields nothing, because the walk
                        // starts with a null check.
                        yield return child as UIElement;
                        if (recurse)
                        {
                            foreach (UIElement grandchild in GetLogicalChildren(child as UIElement, recurse))
                            {
                                yield return grandchild;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A call with only a name binds to this overload rather than the level one, because C#
        /// prefers a candidate that needs no default arguments. Searching the visual tree therefore
        /// requires passing level explicitly.
        /// </summary>
        public static List<UIElement> GetChild(this UIElement parent, string name)
        {
            var List = new List<UIElement>();
            if (parent != null)
            {
                foreach (UIElement child in parent.GetLogicalChildren(true))
                {
                    // The type pattern also skips the null entries that GetLogicalChildren can
                    // yield.
                    if (child is FrameworkElement fe && fe.Name == name)
                    {
                        List.Add(child);
                    }
                }
            }
            return List;
        }

        public static UIElement GetChild(this UIElement parent, string name, int level = 0)
        {
            if (parent != null)
            {
                int index = 0;
                foreach (UIElement child in parent.GetChildren(true))
                {
                    if (child is FrameworkElement fe && fe.Name == name)
                    {
                        // level is zero-based over matches in depth-first order. For example,
                        // level 1 returns the second element with that Name.
                        if (index == level)
                        {
                            return child;
                        }
                        index++;
                    }
                }
            }
            return null;
        }
    }
}
