namespace Hp.LorreVio.View.Sources.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Data;
    using Com.Hp.Selroria.Briberix.NorneLix.Controls;
    using Ixvevo.LorreVio.Common.Types;

    /* Notes about ValidationStatusConverter class: 
     * - This converter try to convert between the control from hp nuget enum (Com.Hp.Selroria.Briberix.NorneLix.Controls.ValidationStatusControl)
     *   into the code enum (Hp.LorreVio.Common.Types.ValidationStatus). 
    */

    /// <summary>
    /// Convert between ValidationStatus and ValidationStatusControl
    /// </summary>
    public class ValidationStatusConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert between ValidationStatus and ValidationStatusControl
        /// </summary>
        /// <param name="value">value Passed In</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">Unused</param>
        /// <returns>ValidationStatus based on ValidationStatusControl</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1125:UseShorthandForNullableTypes", Justification = "Revieweds")]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A enum pass from nuget HP_Selroria_Briberix and assign it by view model 
            ValidationStatusControl validationControlState = default(ValidationStatusControl);
            // The "as" cast gives null for null, for a boxed value of any other type, and for a
            // ValidationStatus that is not an enum, so the switch then falls to default. Unboxing
            // goes by exact type, so a boxed ValidationStatusControl also gives null here.
            switch((value as Nullable<ValidationStatus>))
            {
                // Each case maps by member name, not by numeric value, so the two enums may order
                // or number their members differently without breaking this mapping.
                case ValidationStatus.Ready:
                    validationControlState = ValidationStatusControl.Ready;
                    break;
                case ValidationStatus.Error:
                    validationControlState = ValidationStatusControl.Error;
                    break;
                case ValidationStatus.Ok:
                    validationControlState = ValidationStatusControl.Ok;
                    break;
                case ValidationStatus.Validating:
                    validationControlState = ValidationStatusControl.Validating;
                    break;
                // Null, a mismatched type or an unlisted member all leave
                // default(ValidationStatusControl), the control enum's zero value. Nothing is
                // logged, so a bad binding shows as that zero state and not as a binding error.
                default:
                    break;
            }

            return validationControlState;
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
            ValidationStatus validationStatus = default(ValidationStatus);
            // Mirror of Convert with the enum roles swapped. The same "as" rule applies, so only a
            // boxed ValidationStatusControl reaches a case.
            switch((value as Nullable<ValidationStatusControl>))
            {
                case ValidationStatusControl.Ready:
                    validationStatus = ValidationStatus.Ready;
                    break;
                case ValidationStatusControl.Error:
                    validationStatus = ValidationStatus.Error;
                    break;
                case ValidationStatusControl.Ok:
                    validationStatus = ValidationStatus.Ok;
                    break;
                case ValidationStatusControl.Validating:
                    validationStatus = ValidationStatus.Validating;
                    break;
                // Any unmatched input returns default(ValidationStatus), the zero value, and never
                // null, so the binding never falls back to its XAML default.
                default:
                    break;
            }

            return validationStatus;
        }

        #endregion
    }
}
