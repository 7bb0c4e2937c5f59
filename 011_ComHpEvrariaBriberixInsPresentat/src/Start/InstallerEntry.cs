namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Start
{
    using System;
    using System.Globalization;
    using System.Windows.Threading;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Services;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Views;

    /// <summary>
    /// The installer's start: loads the configuration and texts, registers the string locator and
    /// runs the upgrade wizard; the process ends with the exit code the wizard sets.
    /// </summary>
    public static class InstallerEntry
    {
        [STAThread]
        public static int Main(string[] args)
        {
            ConfigManager.Load(AppDomain.CurrentDomain.BaseDirectory);
            var application = new System.Windows.Application();
            ServiceLocator.Register<ILiteralStringLocator>(new LiteralStringLocatorService(CultureInfo.CurrentUICulture.Name));

            var window = new WizardUpgradeInstallationView();
            var wizard = new WizardUpgradeInstallationVM();
            bool closedByWizard = false;
            wizard.CloseWizardWindow += (sender, e) =>
            {
                closedByWizard = true;
                window.Close();
            };

            // The window's own close button asks as the Cancel button does.
            window.Closing += (sender, e) =>
            {
                if (!closedByWizard)
                {
                    e.Cancel = true;
                    window.Dispatcher.BeginInvoke(new Action(wizard.CancelProcess), DispatcherPriority.Background);
                }
            };

            window.DataContext = wizard;
            wizard.InitializeObject(new InstallerNavigationController(window, args));
            application.Run(window);
            return Environment.ExitCode;
        }
    }
}
