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
    public class TrueFalseToCollapsedVisibleConverter : IValueConverter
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
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "TrueFalseToCollapsedVisibleConverter", Justification = "Reviewed")]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inverse mapping: true collapses the control and false shows it.
            if (value is bool)
            {
                if ((bool)value)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From true to collapsed.");
                    return Visibility.Collapsed;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From false to visible.");
                    return Visibility.Visible;
                }
            }
            else if (value == null)
            {
                ServiceLocator.Get<ILoggerService>().Warning("APP_VIEW: Do nothing with TrueFalseToCollapsedVisibleConverter.");
                return System.Windows.Data.Binding.DoNothing;
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to boolean.");
            }

            return null; // Use the XAML defined default value
        }

        /// <summary>
        /// Serializing convertion from Visibility to boolean hasn't been implemented.
        /// </summary>
        /// <param name="value">Unused</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Returns null / logs a warning </returns>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ConvertBack", Justification = "Reviewed")]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse mapping here. A TwoWay binding that pushes back through this
            // method receives null.
            ServiceLocator.Get<ILoggerService>().Warning("APP_VIEW: The 'ConvertBack' method is not implemented."); 
            return null; // Use the XAML defined default value
        }

        #endregion
    }
}
