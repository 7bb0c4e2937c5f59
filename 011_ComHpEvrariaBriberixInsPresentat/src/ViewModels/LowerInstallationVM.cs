using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Input;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    /// <summary>
    /// LowerInstallationVM class
    /// </summary>
    [CLSCompliant(false)]

    public class LowerInstallationVM : ViewModelBase
    {
        /// <summary>
        /// NavigationController data
        /// </summary>
        private INavigationController controller;
        /// <summary>
        /// command
        /// </summary>
        private RelayCommand openNavigationCommand;
        /// <summary>
        /// locator
        /// </summary>
        private ILiteralStringLocator locator;

        /// <summary>
        /// Initializes a new instance of the <see cref="LowerInstallationVM"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public LowerInstallationVM(INavigationController controller)
        {
            this.controller = controller;
            // The check always passes in the constructor, since no field initializer sets the
            // locator; the service locator supplies it unless a subclass later replaces it through
            // the Locator setter.
            if (this.locator == null)
            {
                this.locator = ServiceLocator.GetService<ILiteralStringLocator>();
            }
        }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        public static string ApplicationName
        {
            get
            {
                return "Driver and Software Installer";
            }
        }

        /// <summary>
        /// Gets the open navigation command.
        /// </summary>
        /// <value>The open navigation command.</value>
        public ICommand OpenNavigationCommand
        {
            get
            {
                if (this.openNavigationCommand == null)
                {
                    // Each execution builds a fresh OpenNavigationCommand and passes the command
                    // parameter straight through as the item to display.
                    this.openNavigationCommand = new RelayCommand(param => new OpenNavigationCommand().DoDisplayUrl(param));
                }

                return this.openNavigationCommand;
            }
        }

        /// <summary>
        /// Gets the MessageVersionInstallers.
        /// </summary>
        /// <value>The MessageVersionInstallers</value>
        public string MessageVersionInstallers
        {
            get
            {
                // Recomputed on every read, so each binding refresh reads the registry and formats
                // the text again.
                return this.MakeMessageVersionText();
            }
        }

        /// <summary>
        /// Gets the locator.
        /// </summary>
        /// <value>The locator.</value>
        protected ILiteralStringLocator Locator
        {
            get
            {
                return this.locator;
            }

            set
            {
                this.locator = value;
            }
        }

        /// <summary>
        /// Makes the text string of need update
        /// </summary>
        /// <returns>texto to show</returns>
        public string MakeMessageVersionText()
        {
            string message = string.Empty;
            
            // The product id from configuration is appended below this key, for example a product
            // "P1" gives "SOFTWARE\HP\HP Large Format Installer\Products\P1".
            const string ROOTREG = @"SOFTWARE\HP\HP Large Format Installer\Products";
            
            string productId = ConfigManager.ConfigData.Product;
            string registryPath = ROOTREG + @"\" + productId;
            string moduleVersion = ConfigManager.ConfigData.Version;
            // Read from the 32-bit registry view, so a 64-bit process still sees the same key as a
            // 32-bit installer. ToString is called on the result directly, so a null return throws
            // here before any logging.
            string installerVersion = HPDesignjetModifyRegistry.ReadRegisterEntry("Installer Version", registryPath, HPDesignjetTypeOfRegistryBase.Installation, Microsoft.Win32.RegistryView.Registry32).ToString();

            // Without a locator the method logs an error and returns an empty string instead of
            // throwing.
            if (this.Locator != null)
            {
                // The localized template gets the module version as {0} and the installed
                // installer version as {1}; the invariant culture keeps formatting independent of
                // the user's locale.
                message = string.Format(CultureInfo.InvariantCulture, this.Locator.GetStringNames("litErrorLowerInstallation2"), moduleVersion, installerVersion);
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("Locator is invalid");
            }

            return message;
        }
    }
}
