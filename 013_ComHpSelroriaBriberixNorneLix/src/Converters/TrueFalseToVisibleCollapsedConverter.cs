using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Convert true/false to visible/collapsed.
    /// </summary>
    public class TrueFalseToVisibleCollapsedConverter : IValueConverter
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
            if (value is bool)
            {
                return (bool)value ? Visibility.Visible : Visibility.Collapsed;
            }

            // A null value returns DoNothing, which leaves the target unchanged. Any other
            // non-bool value returns null.
            return value == null ? Binding.DoNothing : null;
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
            if (value is Visibility)
            {
                // Only Visible maps back to true. Hidden and Collapsed both map to false.
                return (Visibility)value != Visibility.Collapsed && (Visibility)value != Visibility.Hidden;
            }

            return null;
        }
    }
}
