/*
 * Searches the WPF visual tree for elements of a requested type, walking up through ancestors or
 * down through descendants with VisualTreeHelper. GetParent climbs one parent at a time, and
 * GetChild returns the first matching descendant in depth-first order. The two list methods create
 * an empty list and hand it to private recursive overloads that append matches to it.
 * GetChildCollection gathers the outermost matches, while FlattenTypeHierarchy follows only
 * unbroken chains of matching elements down from the root.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace IXVEVO.Windows.Utils
{
    /// <summary>
    /// Helps find type in a visual tree.
    /// </summary>
    public static class TypedVisualTreeHelper
    {
        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <typeparam name="T">The parent type.</typeparam>
        /// <param name="element">The element.</param>
        /// <returns>Parent of type.</returns>
        public static T GetParent<T>(DependencyObject element) where T : Visual
        {
            if (element is Visual)
            {
                T parent = default(T);
                // Each pass climbs one level and stops at the first ancestor of type T, or when
                // the root's null parent is reached; the starting element itself is never tested,
                // so passing in a T does not return it.
                while (parent == null && element != null)
                {
                    element = VisualTreeHelper.GetParent(element);
                    parent = element as T;
                }

                return parent;
            }

            // A non-Visual input, such as a content element, returns null without any walk.
            return default(T);
        }

        /// <summary>
        /// Gets the child.
        /// </summary>
        /// <typeparam name="T">The child type.</typeparam>
        /// <param name="element">The element.</param>
        /// <returns>Child of type.</returns>
        public static T GetChild<T>(DependencyObject element) where T : Visual
        {
            T child = null;
            if (element != null)
            {
                int visualChildrenCount = VisualTreeHelper.GetChildrenCount(element);
                for (int i = 0; i < visualChildrenCount; i++)
                {
                    var visualChild = (Visual)VisualTreeHelper.GetChild(element, i);
                    if (visualChild == null)
                    {
                        continue;
                    }

                    // A child that is not T has its whole subtree searched before the next sibling
                    // is tried, so the first match in depth-first order wins.
                    child = visualChild as T ?? GetChild<T>(visualChild);
                    if (child != null)
                    {
                        break;
                    }
                }
            }

            return child;
        }

        /// <summary>
        /// Gets the child.
        /// </summary>
        /// <typeparam name="T">The child type.</typeparam>
        /// <param name="element">The element.</param>
        /// <returns>List of child.</returns>
        public static List<T> GetChildCollection<T>(object element) where T : Visual
        {
            var listChild = new List<T>();
            // An element that is not a DependencyObject becomes null here, which yields an empty
            // list.
            GetChildCollection(element as DependencyObject, listChild);
            return listChild;
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <typeparam name="T">The child type.</typeparam>
        /// <param name="rootElement">The parent element.</param>
        /// <returns>List of children without hierarchy.</returns>
        public static List<T> FlattenTypeHierarchy<T>(object rootElement) where T : Visual
        {
            var listChild = new List<T>();
            FlattenTypeHierarchy(rootElement as DependencyObject, listChild);
            return listChild;
        }

        private static void GetChildCollection<T>(DependencyObject element, List<T> childCollection) where T : Visual
        {
            if (element != null)
            {
                int visualChildrenCount = VisualTreeHelper.GetChildrenCount(element);

                for (int i = 0; i < visualChildrenCount; i++)
                {
                    DependencyObject visualChild = VisualTreeHelper.GetChild(element, i);
                    // Recursion stops at a match, so a T nested inside another T is not collected;
                    // for Grid > Button > Button with T = Button, only the outer Button is added.
                    if (visualChild is T)
                    {
                        childCollection.Add((T)visualChild);
                    }
                    else if (visualChild != null)
                    {
                        GetChildCollection(visualChild, childCollection);
                    }
                }
            }
        }

        private static void FlattenTypeHierarchy<T>(DependencyObject rootElement, List<T> childCollection) where T : Visual
        {
            if (rootElement == null || childCollection == null)
            {
                return;
            }

            int visualChildrenCount = VisualTreeHelper.GetChildrenCount(rootElement);

            for (int i = 0; i < visualChildrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(rootElement, i);
                // Only matching children are descended into, so a T behind a non-T wrapper is
                // skipped; with T = Panel, root > Border > Grid yields an empty list.
                if (child is T)
                {
                    childCollection.Add((T)child);
                    FlattenTypeHierarchy(child, childCollection);
                }
            }
        }
    }
}
