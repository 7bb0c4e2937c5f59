namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Ixvevo.LorreVio.Common.Services;

    /// <summary>
    /// Converter for binding IsShown/IsHidden or any other property of type bool
    /// to child control with the inverse Visibility property in XAML.
    /// E.g. Binding IsVisible controlling Dock:Panel Visibility Hidden
    /// to IsHidden is not directly possible (Argh!), but using this converter,
    /// the semantics are right and there is no need to switch to Collapsed
    /// (which might have unintended side effects).
    ///
    /// The XAML defined default value applies if no converter can be found
    /// e.g. when bound to NULL or a non boolean datatype.
    /// </summary>
    public class TrueFalseToHiddenVisibleConverter : IValueConverter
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
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inverse of TrueFalseToVisibleHiddenConverter: true hides and false shows. The log
            // texts below still read as the non-inverted mapping and do not match the values
            // returned.
            if (value is bool)
            {
                if ((bool)value)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From true to visible.");
                    // Hidden keeps layout space, so toggling this flag does not shift sibling
                    // controls.
                    return Visibility.Hidden;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From false to hidden.");
                    return Visibility.Visible;
                }
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to bool.");
            }

            // A non-bool value, including null, falls through here after the error log.
            return null; // Use the XAML defined default value
        }

        /// <summary>
        /// Convert Visibility to boolean
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Boolean based on visiblity</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility)
            {
                // Only Hidden maps back to true. Visible and Collapsed both give false, so
                // Collapsed set on the target reads back as "shown".
                if ((Visibility)value == Visibility.Hidden)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From Hidden to true.");
                    return true;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From Visible|Collapsed to false.");
                    return false;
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
