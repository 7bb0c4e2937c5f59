namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Start
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Threading;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Services;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Views;
    using Microsoft.Win32;

    /// <summary>
    /// The installer's start: registers the string locator, shows the splash screen and loads the
    /// configuration and texts; then shows the error window when they cannot be read, the lower-version
    /// window when a newer installer is installed, or else runs the upgrade wizard, which sets the exit code.
    /// </summary>
    public static class InstallerEntry
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var application = new System.Windows.Application();
            ServiceLocator.Register<ILiteralStringLocator>(new LiteralStringLocatorService(CultureInfo.CurrentUICulture.Name));
            var splash = new SplashScreenView { DataContext = new SplashScreenVM() };
            splash.Show();

            try
            {
                ConfigManager.Load(AppDomain.CurrentDomain.BaseDirectory);
            }
            catch (Exception e) when (e is IOException || e is InvalidOperationException || e is UnauthorizedAccessException)
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallerEntry: the configuration cannot be read: " + e.Message);
                var errorView = new ErrorInstallationView();
                errorView.DataContext = new ErrorInstallationVM(new InstallerNavigationController(errorView, args));
                ShowInPlaceOfSplash(errorView, splash);
                return (int)HPDIIExitCode.AllFails;
            }

            if (IsNewerInstallerInstalled())
            {
                var lowerView = new LowerInstallationView();
                lowerView.DataContext = new LowerInstallationVM(new InstallerNavigationController(lowerView, args));
                ShowInPlaceOfSplash(lowerView, splash);
                return (int)HPDIIExitCode.InstallationCancelled;
            }

            var window = new WizardUpgradeInstallationView();
            window.Loaded += (sender, e) => splash.Close();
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

        /// <summary>
        /// True when the installer version recorded under the product's key, where InstallationManager
        /// writes it and LowerInstallationVM reads it, is newer than this installer's.
        /// </summary>
        public static bool IsNewerInstallerInstalled()
        {
            string installed = HPDesignjetVersion.GetVersionFromRegistry("Installer Version", @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product, HPDesignjetTypeOfRegistryBase.Installation, RegistryView.Registry32);
            return HPDesignjetVersion.IsNewVersionAvailable(ConfigManager.ConfigData.Version, installed);
        }

        /// <summary>
        /// Shows a window until its Close button, closing the splash screen once it is loaded.
        /// </summary>
        private static void ShowInPlaceOfSplash(Window window, Window splash)
        {
            window.Loaded += (sender, e) => splash.Close();
            window.ShowDialog();
        }
    }
}
