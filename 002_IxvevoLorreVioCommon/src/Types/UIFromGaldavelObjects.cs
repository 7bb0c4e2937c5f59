/*
 * Enums for custom form field control types and field validation states.
 */
namespace Ixvevo.LorreVio.Common.Types
{
    public enum CustomFormFieldControlType
    {
        TextBox,
        PasswordTextBox,
        ComboBox,
        CheckBox,
        Separator
    }

    public enum ValidationStatus
    {
        Ready,
        Ok,
        Error,
        Validating
    }
}
