/*
 * Supplies a progress dialog's bindable data: a status text looked up through the localization
 * service, and a severity that stays Info.
 */
namespace Ixvevo.LorreVio.ViewModel
{
    using Common.Services;
    using Types;

    public class GaldavelProgressDialogVM : Prism.Mvvm.BindableBase
    {
        public static string GaldavelProgressStatusMessageLiteral
        {
            get
            {
                // Resolved on every read, keyed by this property's own name via nameof.
                return ServiceLocator.Get<Common.Services.ILocalizationService>().GetLocalization(nameof(GaldavelProgressStatusMessageLiteral));
            }
        }

        public WindowSeverity MessageBoxType
        {
            get
            {
                return m_messageType;
            }
        }

        /// <summary>
        /// Nothing here assigns it after initialization.
        /// </summary>
        private WindowSeverity m_messageType = WindowSeverity.Info;

        public GaldavelProgressDialogVM()
        {
        }
    }
}
