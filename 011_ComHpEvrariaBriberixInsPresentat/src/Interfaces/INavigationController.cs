namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces
{
    using System.Windows.Controls;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;

    /// <summary>
    /// The installer's windows as the wizards reach them: the pages, the message box and the
    /// following wizard.
    /// </summary>
    public interface INavigationController
    {
        UserControl StartUpgradeInstallation { get; }

        UserControl ComponentsToUpgradePage { get; }

        UserControl UpgradingComponentsPage { get; }

        UserControl FinishedUpgradePage { get; }

        /// <summary>
        /// The installer's command-line arguments, handed on to the next wizard.
        /// </summary>
        string[] ParameterParser { get; }

        /// <summary>
        /// Shows a message box and returns true when the user answered Yes.
        /// </summary>
        bool AdviceMessageBox(string message, string title, HPDIIMessageBoxType type, HPDIIButtonBoxType buttons, HPDIIOwnerVM owner);

        void ShowWizardMaintenanceInstallationView(string[] parameterParser);
    }
}
