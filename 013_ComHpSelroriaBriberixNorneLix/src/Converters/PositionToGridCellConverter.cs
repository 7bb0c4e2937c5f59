using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using Com.Hp.Selroria.Briberix.NorneLix.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Converts a position to column and row in the Grid cell
    /// </summary>
    public class PositionToGridCellConverter : IValueConverter
    {
        /// <summary>
        /// The grid cell for each position.
        /// </summary>
        private static readonly IDictionary<Position, GridCellPosition> Positions = new ReadOnlyDictionary<Position, GridCellPosition>(
            new Dictionary<Position, GridCellPosition>
                {
                    { Position.Left, new GridCellPosition(0, 2) },
                    { Position.Top, new GridCellPosition(0, 0) },
                    { Position.Right, new GridCellPosition(0, 2) },
                    { Position.Bottom, new GridCellPosition(0, 4) }
                });

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a Position falls back to default(Position), which must be a key
            // in Positions or the lookup throws.
            var position = value is Position ? (Position)value : default(Position);

            // A parameter that is not a GridElement falls back to default(GridElement). Any value
            // not handled by the cases yields the column.
            switch (parameter is GridElement ? (GridElement)parameter : default(GridElement))
            {
                case GridElement.Column:
                    return Positions[position].Column;
                case GridElement.Row:
                    return Positions[position].Row;
                default:
                    return Positions[position].Column;
            }
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
