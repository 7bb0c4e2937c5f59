using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace IXVEVO.Windows.Utils
{
    /// <summary>
    /// Help to get cell control from a datagrid.
    /// </summary>
    public static class DataGridExtensionMethods
    {
        /// <summary>
        /// Gets the cell.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="row">The row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "'row' parameter should be a DataGridRow")]
        public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int columnIndex)
        {
            // A null grid or row yields null rather than an exception.
            if (grid == null || row == null)
            {
                return null;
            }

            // The presenter exists only once the row's template is realized, so it is searched
            // before scrolling.
            DataGridCellsPresenter presenter = TypedVisualTreeHelper.GetChild<DataGridCellsPresenter>(row);
            if (presenter == null)
            {
                // Scrolling forces the row to be generated, after which the presenter can be
                // found. columnIndex must be a valid column index here, or the indexer throws.
                grid.ScrollIntoView(row, grid.Columns[columnIndex]);
                presenter = TypedVisualTreeHelper.GetChild<DataGridCellsPresenter>(row);
            }

            // The result is null if the cell container has not been generated for that column.
            return presenter == null ? null : (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
        }
    }
}
