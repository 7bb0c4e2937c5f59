namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Ixvevo.LorreVio.Common.Services;

    /// <summary>
    /// Convert visiblity to boolean
    /// </summary>
    public class VisibilityToBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert visiblity to boolean
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Boolean based on visiblity </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed Visibility gives a converted result.
            if (value is Visibility)
            {
                // Visible gives true. Hidden and Collapsed give false.
                if ((Visibility)value == Visibility.Visible)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From visible to true.");
                    return true;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From hidden/collapsed to false.");
                    return false;
                }
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to visibility.");
            }

            // Unlike the other converters, a wrong type or null gives false, not null, so the
            // binding's fallback value is never used and the target reads as not visible.
            return false;
        }

        /// <summary>
        /// Serializing convertion hasn't been implemented.
        /// </summary>
        /// <param name="value">Unused</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Returns null / logs a warning </returns>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ConvertBack", Justification = "Reviewed")]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is one way only. A reverse update from the target receives null.
            ServiceLocator.Get<ILoggerService>().Warning("APP_VIEW: The 'ConvertBack' method is not implemented.");
            return null; // Use the XAML defined default value
        }

        #endregion
    }
}
