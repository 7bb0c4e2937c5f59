/*
 * Names button combinations, from a single button to paired choices.
 */
namespace Ixvevo.LorreVio.ViewModel.Types
{
    public enum ButtonType
    {
        Ok,
        YesNo,
        YesCancel,
        Cancel,
        Close
    }
}
