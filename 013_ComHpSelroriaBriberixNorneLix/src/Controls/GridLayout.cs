using System.Windows;
using System.Windows.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Custom grid implementation that allows to set margins for all of its cells
    /// </summary>
    public class GridLayout : Grid
    {
        /// <summary>
        /// Margin for each cell in grid
        /// </summary>
        public static readonly DependencyProperty CellMarginProperty = DependencyProperty.Register(
            "CellMargin",
            typeof(Thickness),
            typeof(GridLayout),
            new FrameworkPropertyMetadata(new Thickness(0)) { AffectsArrange = true, AffectsMeasure = true });

        /// <summary>
        /// Margin for each cell in grid
        /// </summary>
        public Thickness CellMargin
        {
            get { return (Thickness)GetValue(CellMarginProperty); }
            set
            {
                // Bindings and XAML set the value without calling this setter. The margins are
                // also reapplied in MeasureOverride, which this property invalidates.
                SetValue(CellMarginProperty, value);
                UpdateCellsMargin();
            }
        }

        /// <summary>
        /// Called to remeasure a control.
        /// </summary>
        /// <param name="availableSize">The available size that parent can give to the child. This is soft constraint.
        /// Child can return bigger size to indicate that it needs more size.</param>
        /// <returns>The size that this object determines it needs during layout, based on its calculations of
        /// child object allotted sizes</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Margins are applied on every measure, so children added later also get the cell
            // margin. Any Margin set directly on a child is overwritten.
            UpdateCellsMargin();
            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// Updates CellMargin property for each cell in grid
        /// </summary>
        private void UpdateCellsMargin()
        {
            foreach (UIElement cell in InternalChildren)
            {
                var cellFrameworkElement = cell as FrameworkElement;
                if (cellFrameworkElement != null)
                {
                    // Every cell gets the same margin. For example, a margin of 5 leaves 10 units
                    // between neighbouring cells and 5 at the grid edges.
                    cellFrameworkElement.Margin = CellMargin;
                }
            }
        }
    }
}
