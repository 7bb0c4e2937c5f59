namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Data;
    using Com.Hp.Selroria.Briberix.NorneLix.Controls;
    using Ixvevo.LorreVio.ViewModel.Types;

    /* Notes about WindowSeverityConverter class: 
     * - The small difference between WindowSeverityConverter and ValidationStatusConverter class is the Enum used for conversion. 
    */

    /// <summary>
    /// Convert between WindowSeverity and WindowStatusSeverity enum
    /// </summary>
    public class WindowSeverityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert between WindowSeverity and WindowStatusSeverity enum
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>WindowSeverity based on WindowStatusSeverity</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1125:UseShorthandForNullableTypes", Justification = "Revieweds")]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A enum pass from nuget HP_Selroria_Briberix and assign it by view model
            WindowStatusSeverity severity = default(WindowStatusSeverity);
            // Same pattern as ValidationStatusConverter. "as" yields null for null, for other
            // types and for a boxed WindowStatusSeverity, and each case maps by member name.
            switch ((value as Nullable<WindowSeverity>))
            {
                case WindowSeverity.None:
                    severity = WindowStatusSeverity.None;
                    break;
                case WindowSeverity.Warning:
                    severity = WindowStatusSeverity.Warning;
                    break;
                case WindowSeverity.Error:
                    severity = WindowStatusSeverity.Error;
                    break;
                case WindowSeverity.Info:
                    severity = WindowStatusSeverity.Info;
                    break;
                // Unmatched input returns default(WindowStatusSeverity), the zero value, with no
                // log entry.
                default:
                    break;
            }

            return severity;
        }

        /// <summary>
        /// Untested
        /// </summary>
        /// <param name="value">Unused</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>Unused</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1125:UseShorthandForNullableTypes", Justification = "Revieweds")]
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // A enum pass from this app' code and assign it by nuget HP_Selroria_Briberix
            WindowSeverity severity = default(WindowSeverity);
            // Reverse direction. Only a boxed WindowStatusSeverity reaches a case.
            switch ((value as Nullable<WindowStatusSeverity>))
            {
                case WindowStatusSeverity.None:
                    severity = WindowSeverity.None;
                    break;
                case WindowStatusSeverity.Warning:
                    severity = WindowSeverity.Warning;
                    break;
                case WindowStatusSeverity.Error:
                    severity = WindowSeverity.Error;
                    break;
                case WindowStatusSeverity.Info:
                    severity = WindowSeverity.Info;
                    break;
                // Anything else gives default(WindowSeverity), the zero value, and never null.
                default:
                    break;
            }

            return severity;

        }

        #endregion
    }
}
