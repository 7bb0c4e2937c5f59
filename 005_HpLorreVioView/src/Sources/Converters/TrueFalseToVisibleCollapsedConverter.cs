namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Ixvevo.LorreVio.Common.Services;

    /// <summary>
    /// This converter use the WPF buildin API to implement convertion between the boolean value 
    /// and visibility enum.
    /// </summary>
    public class TrueFalseToVisibleCollapsedConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert boolean to Visibility
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Visiblitv based on flag</returns>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "TrueFalseToVisibleCollapsedConverter", Justification = "Reviewed")]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For a bool, true gives Visible and false gives Collapsed. The two log texts say the
            // opposite of what is returned.
            if (value is bool)
            {
                if ((bool)value)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From false to visible.");
                    return Visibility.Visible;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From true to collapsed.");
                    // Collapsed removes the control from layout, so neighbours reflow when the
                    // flag turns false.
                    return Visibility.Collapsed;
                }
            }
            else if (value == null)
            {
                ServiceLocator.Get<ILoggerService>().Warning("APP_VIEW: Do nothing with TrueFalseToVisibleCollapsedConverter.");
                return System.Windows.Data.Binding.DoNothing;
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to boolean.");
            }

            // Only non-null, non-bool values reach this point; null then makes the binding use its
            // fallback value.
            return null; // Use the XAML defined default value
        }

        /// <summary>
        /// Convert visiblity to boolean
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Boolean based on visiblity </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility)
            {
                // Both non-visible states read back as false. Only Visible gives true.
                if (((Visibility)value == Visibility.Collapsed) ||
                   ((Visibility)value == Visibility.Hidden))
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From Collapsed|Hidden to false.");
                    return false;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From Visible to true.");
                    return true;
                }
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to Visibility.");
            }

            return null; // Use the XAML defined default value
        }

        #endregion
    }
}
