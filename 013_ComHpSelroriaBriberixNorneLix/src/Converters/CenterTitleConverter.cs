using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Converter to center title in <c>WebPanel</c>.
    /// </summary>
    public class CenterTitleConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="values">The values produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "External code")]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding order is fixed: a Size, a double, then a ColumnDefinitionCollection with at
            // least four columns. Wrong types throw InvalidCastException.
            double headerWidth = ((Size)values[0]).Width;
            double maxWidth = (double)values[1];
            ColumnDefinitionCollection columnDefinitions = (ColumnDefinitionCollection)values[2];
            double titleEmptyColumnWidth = columnDefinitions[2].ActualWidth;
            double marginEmptyColumnWidth = columnDefinitions[3].ActualWidth;

            // Example: with header 100, margin column 20 and max 150, 100 + 40 < 150 gives 1.
            // Otherwise the result is 2 if the header fits the title column, else 3.
            if (headerWidth + marginEmptyColumnWidth * 2 < maxWidth)
            {
                return 1;
            }

            if (headerWidth < titleEmptyColumnWidth)
            {
                return 2;
            }

            return 3;
        }

        /// <summary>
        /// Converts a value back.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetTypes">The types to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
