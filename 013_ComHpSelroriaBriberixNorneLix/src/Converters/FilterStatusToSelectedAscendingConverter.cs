using System;
using System.Globalization;
using System.Windows.Data;
using Com.Hp.Selroria.Briberix.NorneLix.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Value converter to bound and display a FilterStatus value.
    /// </summary>
    public class FilterStatusToSelectedAscendingConverter : IValueConverter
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
            bool ascending;

            // A value that is not a FilterStatusControl is treated as the enum's default value.
            switch (value is FilterStatusControl ? (FilterStatusControl)value : default(FilterStatusControl))
            {
                // Only Ascending yields true. Descending, Neutral and any other value yield false.
                case FilterStatusControl.Ascending:
                    ascending = true;
                    break;
                case FilterStatusControl.Descending:
                case FilterStatusControl.Neutral:
                default:
                    ascending = false;
                    break;
            }

            return ascending;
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
