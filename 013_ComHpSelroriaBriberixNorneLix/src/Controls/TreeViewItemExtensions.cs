namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// <see cref="TreeViewItem" />'s extensions.
    /// </summary>
    public static class TreeViewItemExtensions
    {
        /// <summary>
        /// Gets the depth of a <see cref="TreeViewItem" />.
        /// </summary>
        /// <param name="item">Item which depth will be checked.</param>
        /// <returns>Item depth.</returns>
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            // The loop body returns on its first pass, so this acts as a recursive climb: each
            // ancestor item adds one. Root items give 0 and their children give 1.
            while ((parent = GetParent(item)) != null)
            {
                return parent.GetDepth() + 1;
            }

            return 0;
        }

        /// <summary>
        /// Gets the parent of a <see cref="TreeViewItem" />.
        /// </summary>
        /// <param name="item">Item which parent will be retrieved.</param>
        /// <returns>Parent item.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "'is' checks are necessary.")]
        private static TreeViewItem GetParent(TreeViewItem item)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(item);
            // This skips non-item visuals between items, such as presenters and panels. It stops
            // at the TreeView, so root items get null. An item outside a visual tree also gets
            // null and counts as depth 0.
            while (parent != null && !(parent is TreeViewItem) && !(parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as TreeViewItem;
        }
    }
}
