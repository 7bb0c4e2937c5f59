using System;
using System.Globalization;
using System.Windows.Data;
using Com.Hp.Selroria.Briberix.NorneLix.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// IntToColorTypeConverter
    /// </summary>
    public class IntToColorTypeConverter : IValueConverter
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
            // value must be a boxed int, or the unboxing throws.
            var iValue = (int)value;
            // parameter must be a Type, and the cast requires that type to be ClusterColorType.
            // Example: 2 is parsed from "2" by number. Undefined numbers parse without error.
            return (ClusterColorType)Enum.Parse((Type)parameter, iValue.ToString(culture));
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
            return Binding.DoNothing;
        }
    }
}
