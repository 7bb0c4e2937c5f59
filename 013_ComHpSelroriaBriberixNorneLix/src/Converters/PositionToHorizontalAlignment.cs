using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Com.Hp.Selroria.Briberix.NorneLix.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Converts <c>Position</c> to <c>HorizontalAlignment</c>.
    /// </summary>
    public class PositionToHorizontalAlignment : IValueConverter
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
            // As in the vertical converter, undefined values are rejected and null makes
            // Enum.IsDefined throw.
            if (!Enum.IsDefined(typeof(Position), value))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'value' parameter {0} does not match an existing Position value.", value));
            }

            var position = (Position)value;

            switch (position)
            {
                // Top and Bottom centre horizontally. Left and Right align to their own side.
                case Position.Top:
                case Position.Bottom:
                    return HorizontalAlignment.Center;
                case Position.Left:
                    return HorizontalAlignment.Left;
                case Position.Right:
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Center;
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
