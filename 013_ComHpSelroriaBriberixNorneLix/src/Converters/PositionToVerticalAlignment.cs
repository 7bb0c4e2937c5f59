using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Com.Hp.Selroria.Briberix.NorneLix.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Converts <c>Position</c> to <c>VerticalAlignment</c>.
    /// </summary>
    public class PositionToVerticalAlignment : IValueConverter
    {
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
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Undefined numbers such as (Position)99 are rejected. A null value makes
            // Enum.IsDefined throw before this check can report it.
            if (!Enum.IsDefined(typeof(Position), value))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'value' parameter {0} does not match an existing Position value.", value));
            }

            var position = (Position)value;

            switch (position)
            {
                // Side positions centre vertically. Top and Bottom map to the opposite edge.
                case Position.Left:
                case Position.Right:
                    return VerticalAlignment.Center;
                case Position.Top:
                    return VerticalAlignment.Bottom;
                case Position.Bottom:
                    return VerticalAlignment.Top;
                default:
                    return VerticalAlignment.Center;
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
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
