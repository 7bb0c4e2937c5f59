/*
 * Gives the upgrade wizard its four pages, the command-line arguments it was started with and a
 * modal message box shown over the window passed in. The pages are created once, together with the
 * controller, so each navigation to a page shows the same instance with the state it kept.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Start
{
    using System.Windows;
    using System.Windows.Controls;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Views;

    /// <summary>
    /// The upgrade wizard's pages and message box, shown over its window.
    /// </summary>
    public class InstallerNavigationController : INavigationController
    {
        private readonly Window owner;

        public InstallerNavigationController(Window owner, string[] arguments)
        {
            this.owner = owner;
            this.ParameterParser = arguments;
        }

        public UserControl StartUpgradeInstallation { get; } = new StartUpgradeInstallationPage();

        public UserControl ComponentsToUpgradePage { get; } = new ComponentsToUpgradePage();

        public UserControl UpgradingComponentsPage { get; } = new UpgradingComponentsPage();

        public UserControl FinishedUpgradePage { get; } = new FinishedUpgradePage();

        public string[] ParameterParser { get; }

        /// <summary>
        /// The view is owned by the wizard's window so it stays over it. ShowDialog blocks until
        /// the view model's CloseMessageBoxForm closes the view, and only then is Yes read. The
        /// owner argument is not used to choose the owner window.
        /// </summary>
        public bool AdviceMessageBox(string message, string title, HPDIIMessageBoxType type, HPDIIButtonBoxType buttons, HPDIIOwnerVM owner)
        {
            var messageBox = new InstallerMessageBoxVM(message, title, type, buttons);
            var view = new InstallerMessageBoxView { DataContext = messageBox, Owner = this.owner };
            messageBox.CloseMessageBoxForm += (sender, e) => view.Close();
            view.ShowDialog();
            return messageBox.Yes;
        }

        /// <summary>
        /// The maintenance wizard is not part of this code base: the upgrade wizard closes and the
        /// installer ends with its exit code.
        /// </summary>
        public void ShowWizardMaintenanceInstallationView(string[] parameterParser)
        {
            // Only logs; nothing is opened, and control goes back to the caller.
            HPDIntegratedInstallerLogger.Logger.Info("InstallerNavigationController: no maintenance wizard; the installer ends after the upgrade.");
        }
    }
}
