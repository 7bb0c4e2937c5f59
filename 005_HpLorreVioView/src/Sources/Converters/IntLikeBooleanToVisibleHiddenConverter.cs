namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Ixvevo.LorreVio.Common.Services;

    /// <summary>
    /// Converter for binding an int-like boolean to Visibility on control
    /// /XAML.
    ///
    /// C value  > 0 --> Visible
    /// C value &lt;= 0 --> Hidden
    ///
    /// The XAML defined default value applies if no converter can be found
    /// e.g. when bound to NULL or a non-int-like datatype.
    /// </summary>
    public class IntLikeBooleanToVisibleHiddenConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert int to Visibility
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Visiblitv based on flag</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object imageVisibility = null;

            // Only a boxed int matches. long, short, double or a nullable int holding null all
            // take the error path, even when their value is numeric.
            if (value is int)
            {
                int theValue = (int)value;

                // Zero and negative numbers both hide the control: 3 gives Visible, while 0 and -1
                // give Hidden. Hidden, not Collapsed, keeps the layout space.
                imageVisibility = (theValue > 0) ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_VIEW: The 'value' parameter cannot be casted to int.");
                // This returns null directly, with the same effect as the null return at the end
                // of the method.
                return null;
            }

            return imageVisibility;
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
            ServiceLocator.Get<ILoggerService>().Warning("APP_VIEW: The 'ConvertBack' method is not implemented.");
            return null;
        }

        #endregion
    }
}
