namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Ixvevo.LorreVio.Common.Services;

    /// <summary>
    /// Convert bool to Visiblity and back.
    /// Converter for binding IsShown/IsHidden or an other property of type bool
    /// to dialog anmd child control' Visibility property in XAML.
    ///
    /// The XAML defined default value applies if no converter can be found
    /// e.g. when bound to NULL or a non boolean datatype.
    /// </summary>
    public class TrueFalseToVisibleHiddenConverter : IValueConverter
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
            // Only a boxed bool passes. Null and other types such as a string "True" are logged as
            // errors.
            if (value is bool)
            {
                if ((bool)value)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From true to visible.");
                    return Visibility.Visible;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From false to hidden.");
                    // False maps to Hidden, not Collapsed, so the control keeps its layout space
                    // while it is not shown.
                    return Visibility.Hidden;
                }
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to bool.");
            }

            // Returning null here, not Binding.DoNothing, tells the binding to use its fallback or
            // default value.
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
                // Only Visible maps back to true. Hidden and Collapsed both give false, so a true,
                // Visible, true round trip is stable, but Collapsed does not survive a round trip.
                if ((Visibility)value == Visibility.Visible)
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From Visible to true.");
                    return true;
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Info("APP_VIEW: HPLIB_CONVERTER --> From Hidden|Collapsed to false.");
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
