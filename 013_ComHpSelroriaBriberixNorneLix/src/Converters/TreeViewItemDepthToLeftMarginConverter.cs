using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Com.Hp.Selroria.Briberix.NorneLix.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Converts a TreeViewItem to a margin based on its level in the hierarchy.
    /// </summary>
    public class TreeViewItemDepthToLeftMarginConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the length of the indent.
        /// </summary>
        /// <value>
        /// The length of the indent.
        /// </value>
        public double Length { get; set; }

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
            var item = value as TreeViewItem;
            if (item == null)
            {
                // Any value that is not a TreeViewItem gets no indent.
                return new Thickness(0.0);
            }

            // Example: with Length 19 and a depth of 2, the left margin is 38.
            return new Thickness(Length * item.GetDepth(), 0.0, 0.0, 0.0);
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
