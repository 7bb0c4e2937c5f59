#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels;
using Microsoft.Win32;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    /// <summary>
    /// This class serves as entry point for Installation and Uninstallation operations
    /// </summary>
    public sealed class InstallationManager
    {
        /// <summary>
        /// Driver Queue
        /// </summary>
        private string queueDriverType = string.Empty;

        /// <summary>
        /// Download manager instance
        /// </summary>
        private DownloadManager downloadmanagerParent;

        /// <summary>
        /// This event is raised when a installation or uninstallation process has finished.
        /// </summary>
        public event EventHandler<EventArgs> ProcessIsCompletedStatusChanged;

        /// <summary>
        /// Selects any driver entry from configuration file
        /// </summary>
        /// <param name="driverId">A driver identifier</param>
        /// <returns>Returns any driver entry from configuration file</returns>
        public static OsIdDriver SelectAnyDriverIdFromConfigFile(string driverId)
        {
            OsIdDriver osId = null;

            try
            {
                IEnumerable<Driver> driverEntry = from x in ConfigManager.ConfigData.DriverList where string.Equals(x.Id, driverId, StringComparison.OrdinalIgnoreCase) select x;
                if (driverEntry != null && driverEntry.Single().OSList.Count > 0)
                {
                    osId = driverEntry.Single().OSList.Single(x => string.Equals(x.OSType, ArchitectureOS.ArchitectureValue, StringComparison.OrdinalIgnoreCase) || string.Equals(x.OSType, "All", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (InvalidOperationException)
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:SelectAnyDriverIdFromConfigFile()  ---> This collection is empty.");
            }
            catch (Exception)
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:SelectAnyDriverIdFromConfigFile()  ---> We found more than one record matching the criteria.");
            }

            return osId;
        }

        /// <summary>
        /// This method start to download file selected
        /// </summary>
        /// <param name="componentsToInstall">Collection of components to install</param>
        public void StartDownload(ICollection<InstallConfigurationBase> componentsToInstall)
        {
            foreach (InstallConfigurationBase component in componentsToInstall)
            {
                if (component.IsIcc == false)
                {
                    component.IsDownloadInProgress = true;
                    this.downloadmanagerParent = new DownloadManager(component);
                    this.downloadmanagerParent.Download();
                }
            }
        }

        /// <summary>
        /// Start installation process.
        /// </summary>
        /// <param name="componentsToInstall">Collection of components to install</param>
        /// <param name="typeOfInstallation">Type of installation</param>
        /// <returns>Returns error or success if the process finish successfully</returns>
        public HPDIIProcessError StartInstallation(ICollection<InstallConfigurationBase> componentsToInstall, HPDesignjetTypeOfInstallation typeOfInstallation)
        {
            HPDIIProcessError error = HPDIIProcessError.Successful;
            HPDIIProcessError errorDriver = HPDIIProcessError.Successful;
            bool haveRegister = true;
            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:StartInstallation() ---> Start components to install process.");
            bool driverFound = false;

            if (componentsToInstall == null)
            {
                error = HPDIIProcessError.ErrorInParameters;
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:StartInstallation() ---> Error in parameters.");
                return error;
            }

            this.StartDownload(componentsToInstall);

            foreach (InstallConfigurationBase component in componentsToInstall)
            {
                component.InstallationProcessStatusChanged += this.OnInstallationProcessStatus;

                switch (typeOfInstallation)
                {
                    case HPDesignjetTypeOfInstallation.FirstInstallation:
                        {
                            // After any driver in the collection has failed, each later component
                            // is skipped. The break leaves only the switch, not the foreach, so
                            // the loop still runs through the rest and subscribes each one to the
                            // status event without installing it.
                            InstallConfigurationBase driverInError = componentsToInstall.FirstOrDefault(obj => obj.IsDriver && obj.IsFailed);

                            if (driverInError != null)
                            {
                                if (driverInError.IsDriver)
                                {
                                    errorDriver = HPDIIProcessError.StopExecutionByPreviousCancelProgramms;
                                    break;
                                }
                            }

                            if (component.IsDriver || component.IsApp)
                            {
                                // Do a wait idle per 10 minutes in the background for each component that we really need installed or uninstalled
                                if (component.IsDownloadInProgress)
                                {
                                    int i = 0;

                                    // Polls every 3000 ms for at most 200 rounds, so one component
                                    // can block this thread for about 600 s (10 minutes). The loop
                                    // ends early once the download completes, is cancelled or
                                    // fails.
                                    while (component.IsDownloadCompleted == false && component.IsCancelled == false && component.IsFailed == false && i < 200)
                                    {
                                        HPDIntegratedInstallerLogger.Logger.Error(string.Concat("ComponentDownloadedRetries-->The component ", component.DisplayName, " is not downloaded in retry: ", i));
                                        System.Threading.Thread.Sleep(3000);
                                        i++;
                                    }

                                    // In this case we set IsFailed = true because we don't want continue
                                    if (i == 200)
                                    {
                                        component.IsFailed = true;
                                    }
                                }
                            }

                            // Call the method of Components
                            errorDriver = component.RunInstall();
                            // Apps and ICC components count as supported only when a driver
                            // earlier in the same collection installed successfully. Drivers must
                            // therefore come before apps in the collection, or every app is
                            // flagged as cancelled.
                            bool conditionDriverSupported = false;
                            if (component.IsDriver && errorDriver == HPDIIProcessError.Successful)
                            {
                                driverFound = true;
                            }
                            else
                            {
                                if (component.IsApp || component.IsIcc)
                                {
                                    if (driverFound)
                                    {
                                        conditionDriverSupported = true;
                                    }
                                }

                                // The flag is set after RunInstall has already run. Its effect
                                // here is to keep the component out of the registry writes below.
                                if ((component.IsApp || component.IsIcc) && !conditionDriverSupported)
                                {
                                    component.IsCanceledByInstallation = true;
                                }
                                else
                                {
                                    if (errorDriver != HPDIIProcessError.Successful)
                                    {
                                        HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:StartInstallation() ---> The installation of " + component.Title + " has failed.");
                                    }
                                }
                            }

                            // Only components that installed successfully and were not flagged are
                            // written to the registry. A failed component leaves no entry, so
                            // cleanup has nothing to remove for it.
                            if (errorDriver == HPDIIProcessError.Successful && !component.IsCanceledByInstallation)
                            {
                                // The product key is written once per call and before the first
                                // queue or app entry. This ensures the parent key under Products
                                // exists before the Queues Installed subkey is created beneath it.
                                if (haveRegister)
                                {
                                    // Register the program Large Format Installer
                                    RegisterInstaller();
                                    haveRegister = false;
                                }

                                // Register the Queues Installed
                                if (component.IsDriver)
                                {
                                    RegisterDriversInstalled(component);
                                }
                                else if (component.IsApp && driverFound)
                                {
                                    // Register the App Uninstall Command
                                    RegisterAppUninstallCommand(component);

                                    // Register the Apps Installed
                                    RegisterAppIntegratedInstallation(component);
                                }
                            }

                            break;
                        }

                    case HPDesignjetTypeOfInstallation.MaintenanceInstallation:
                        {
                            // In maintenance mode a failed driver stops all later components, just
                            // as in the first installation. Unlike that path, apps here do not
                            // depend on a driver having succeeded.
                            if (componentsToInstall.FirstOrDefault(obj => obj.IsDriver && obj.IsFailed) != null)
                            {
                                break;
                            }

                            if (component.IsDriver || component.IsApp)
                            {
                                // Do a wait idle per 10 minutes in the background for each component that we really need installed or uninstalled
                                if (component.IsDownloadInProgress)
                                {
                                    int i = 0;

                                    while (component.IsDownloadCompleted == false && component.IsCancelled == false && component.IsFailed == false && i < 200)
                                    {
                                        HPDIntegratedInstallerLogger.Logger.Error(string.Concat("ComponentDownloadedRetries-->The component ", component.DisplayName, " is not downloaded in retry: ", i));
                                        System.Threading.Thread.Sleep(3000);
                                        i++;
                                    }

                                    // In this case we set IsFailed = true because we don't want continue
                                    if (i == 200)
                                    {
                                        component.IsFailed = true;
                                    }
                                }
                            }

                            // Call the method of Components
                            errorDriver = component.RunInstall();
                            // Maintenance installs never call RegisterInstaller. They rely on the
                            // product key created by an earlier first installation.
                            if (errorDriver == HPDIIProcessError.Successful)
                            {
                                // Register the Queues Installed
                                if (component.IsDriver)
                                {
                                    RegisterDriversInstalled(component);
                                }
                                else if (component.IsApp)
                                {
                                    // Register the App Uninstall Command
                                    RegisterAppUninstallCommand(component);

                                    // Register the Apps Installed
                                    RegisterAppIntegratedInstallation(component);
                                }
                            }

                            break;
                        }
                }
            }

            // Per-component results are not folded into the returned value. Only a null collection
            // produces a non-success code here; outcomes are reported through the component flags
            // and the status event.
            return error;
        }

        /// <summary>
        /// Start uninstallation process.
        /// </summary>
        /// <param name="componentsToUninstall">Collection of components to uninstall</param>
        /// <returns>Returns error or success if the process finish successfully</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "It is used in maintenance viewmodel.")]
        public HPDIIProcessError StartUninstallation(ICollection<InstallConfigurationBase> componentsToUninstall)
        {
            HPDIIProcessError error = HPDIIProcessError.Successful;

            bool uninstallationCanceled = false;

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:StartUninstallation() ---> Start components to uninstall process.");

            if (componentsToUninstall == null)
            {
                error = HPDIIProcessError.ErrorInParameters;
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:StartUninstallation() ---> Error in parameters.");
                return error;
            }

            try
            {
                // error keeps the last component failure, so a later success does not hide it,
                // while a cancellation anywhere is kept separately in uninstallationCanceled.
                foreach (InstallConfigurationBase component in componentsToUninstall)
                {
                    component.InstallationProcessStatusChanged += this.OnInstallationProcessStatus;

                    HPDIIProcessError componentError = component.RunUninstall();
                    if (componentError != HPDIIProcessError.Successful)
                    {
                        error = componentError;
                    }

                    if (error == HPDIIProcessError.UninstallCanceled)
                    {
                        uninstallationCanceled = true;
                    }
                }

                // Call to deleteKeyRegisterInstaller()
                DeleteInstallerRegisterkeys();

                // Checks if the process had no erros or it was canceled by an event.
                bool successfulUninstallation = (error == HPDIIProcessError.Successful) && !uninstallationCanceled;
                if (successfulUninstallation)
                {
                    HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:StartUninstallation() ---> Uninstalling process has finished successfully.");
                    error = HPDIIProcessError.Successful;
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:StartUninstallation() ---> Uninstalling process has failed.");
                    error = HPDIIProcessError.UninstallationFailed;
                }
            }
            catch (Exception ex)
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:StartUninstallation() ---> Unistalling process has failed. Exception: " + ex.Message);
                error = HPDIIProcessError.UninstallCanceled;
            }

            return error;
        }

        /// <summary>
        /// Starts upgrade process.
        /// </summary>
        /// <param name="componentsToUpgrade">Collection of components to upgrade</param>
        /// <returns>Returns error or success if the process finish successfully</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "It is used in maintenance viewmodel.")]
        public HPDIIProcessError StartUpgrade(ICollection<InstallConfigurationBase> componentsToUpgrade)
        {
            HPDIIProcessError error = HPDIIProcessError.Successful;
            bool needRegister = true;
            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:StartUpgrade() ---> Start components to upgrade process.");

            if (componentsToUpgrade == null)
            {
                error = HPDIIProcessError.ErrorInParameters;
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:StartUpgrade() ---> Error in parameters.");
                return error;
            }

            this.StartDownload(componentsToUpgrade);

            foreach (InstallConfigurationBase component in componentsToUpgrade)
            {
                component.InstallationProcessStatusChanged += this.OnInstallationProcessStatus;

                if (component.IsDriver || component.IsApp)
                {
                    // Do a wait idle per 10 minutes in the background for each component that we really need installed or uninstalled
                    if (component.IsDownloadInProgress)
                    {
                        int i = 0;

                        // As on the install paths, the wait stops on a failed download, and a
                        // timeout marks the component as failed.
                        while (component.IsDownloadCompleted == false && component.IsCancelled == false && component.IsFailed == false && i < 200)
                        {
                            HPDIntegratedInstallerLogger.Logger.Error(string.Concat("ComponentDownloadedRetries-->The component ", component.DisplayName, " is not downloaded in retry: ", i));
                            System.Threading.Thread.Sleep(3000);
                            i++;
                        }

                        if (i == 200)
                        {
                            component.IsFailed = true;
                        }
                    }
                }

                // A component whose download failed is not upgraded. Every component that
                // upgrades successfully goes through both app registration calls, drivers
                // included. Those methods act only when UninstallCommand is set or
                // RegisterInstallation is true.
                if (!component.IsFailed && component.RunUpgrade() == HPDIIProcessError.Successful)
                {
                    if (needRegister)
                    {
                        // Register the program Large Format Installer
                        RegisterInstaller();
                        needRegister = false;
                    }

                    // Register the Apps Uninstall
                    RegisterAppUninstallCommand(component);

                    // Register the Apps Installed
                    RegisterAppIntegratedInstallation(component);
                }
            }

            return error;
        }

        /// <summary>
        /// Gets registers installed for DTM.
        /// </summary>
        /// <returns>Collection of Drivers installed</returns>
        public ICollection<string> GetPrintersDriversInstalled()
        {
            ICollection<string> components = new Collection<string>();

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetPrintersDriversInstalled()  ---> BEGIN");

            // Get the driver path key in the registry and get it
            string keyPathDriver = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

            // Lists every print queue on the machine. Each subkey name under Printers is a queue
            // name.
            RegistryKey queuesPath = HPDesignjetModifyRegistry.GetKeyRegister(keyPathDriver, HPDesignjetTypeOfRegistryBase.HKLM);

            if (queuesPath != null)
            {
                // Recursivo for get all registry for Queues installed
                foreach (string queueInstallerName in queuesPath.GetSubKeyNames())
                {
                    // Concat name for entry in key path DTM
                    string keyPathEntryDriverQueueName = keyPathDriver + @"\" + queueInstallerName;

                    // Driver name for queue
                    string queueDriverName = HPDesignjetModifyRegistry.ExistRegisterEntry("Printer Driver", keyPathEntryDriverQueueName, HPDesignjetTypeOfRegistryBase.HKLM) ? HPDesignjetModifyRegistry.ReadRegisterEntry("Printer Driver", keyPathEntryDriverQueueName, HPDesignjetTypeOfRegistryBase.HKLM, RegistryView.Registry32).ToString() : string.Empty;

                    // The Id needed to refer to drivers is obtained here.
                    queueDriverType = GetInfoRequired(queueDriverName, HPDIIMaintenanceComponentsToInstall.Drivers);

                    // The Driver is registered by the DTM and we found it in the config file
                    if (string.IsNullOrEmpty(queueDriverType) == false)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetPrintersDriversInstalled()  ---> Queue: " + queueInstallerName + " with driver: " + queueDriverName + " (" + queueDriverType + ") has been FOUND.");
                        // The collection holds driver names, not queue names. When several queues
                        // share one driver, that driver name appears once per queue.
                        components.Add(queueDriverName);
                    }
                }

                queuesPath.Close();
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetPrintersDriversInstalled()  ---> There is none driver installed and registered.");
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetPrintersDriversInstalled()  ---> END");
            return components;
        }

        /// <summary>
        /// Gets registers installed for DTM.
        /// </summary>
        /// <returns>Collection of Apps installed</returns>
        public ICollection<string> GetAppsIdsToInstall()
        {
            ICollection<string> components = new Collection<string>();

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetAppsIdsToInstall()  ---> BEGIN");

            foreach (App appConfig in ConfigManager.ConfigData.AppList)
            {
                // Get the entry name parameter for searching in registry
                components.Add(appConfig.Id);
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetAppsIdsToInstall()  ---> END");

            return components;
        }

        /// <summary>
        /// Counts the installed drivers and applications that have a newer version available.
        /// </summary>
        /// <returns>Number of components to upgrade</returns>
        public int CountComponentsToUpgrade()
        {
            int counter = 0;
            string modelSelectedPrinter = string.Empty;
            // The wizard view model is used here only to build the component lists for a SKU.
            WizardInstallationBase installWizard = new WizardUpgradeInstallationVM();

            // Check if there are drivers that need to be updated.
            foreach (string queueInstalledName in GetPrintersDriversInstalled()) // The registered queues are obtained here.
            {
                // Here we are to get the driver id known by the config file that coincides with the registered driver.
                string registerQueueDriverId = GetInfoRequired(queueInstalledName, HPDIIMaintenanceComponentsToInstall.Drivers);

                // The Driver is registered by the DTM and we found it in the config file
                if (string.IsNullOrEmpty(registerQueueDriverId) == false) // The provided driver have some service on Large Format Installer (Is supported)
                {
                    // Select any driver in config file to obtain the version
                    OsIdDriver driverEntry = SelectAnyDriverIdFromConfigFile(registerQueueDriverId);

                    // Get the sistem architecture
                    RegistryView architecture = RegistryView.Registry32;
                    string OSType = string.Empty;
                    // This repeats the lookup done just above and yields the same id. It is used
                    // to choose the driver store version folder and to match the component below.
                    string regQueueDriverType = GetInfoRequired(queueInstalledName, HPDIIMaintenanceComponentsToInstall.Drivers);
                    string regKeyPath = string.Empty;

                    if (driverEntry != null)
                    {
                        // The driver key path depends on the driver id. For example, on x64 a PDF
                        // or PCL3V4 driver named "ABC PDF" is read from
                        // SYSTEM\CurrentControlSet\Control\Print\Environments\Windows
                        // x64\Drivers\Version-4\ABC PDF, and any other id uses Version-3.
                        architecture = string.Equals(ArchitectureOS.ArchitectureValue, "x64", StringComparison.OrdinalIgnoreCase) ? RegistryView.Registry64 : RegistryView.Registry32;
                        OSType = string.Equals(ArchitectureOS.ArchitectureValue, "x64", StringComparison.OrdinalIgnoreCase) ? "Windows x64" : "Windows NT x86";
                        regKeyPath = (regQueueDriverType.Equals("PDF", StringComparison.OrdinalIgnoreCase) || regQueueDriverType.Equals("PCL3V4", StringComparison.OrdinalIgnoreCase)) ?
                            @"SYSTEM\CurrentControlSet\Control\Print\Environments\" + OSType + @"\Drivers\Version-4\" + queueInstalledName :
                            @"SYSTEM\CurrentControlSet\Control\Print\Environments\" + OSType + @"\Drivers\Version-3\" + queueInstalledName;
                    }

                    // When driverEntry is null, regKeyPath stays empty and the 32-bit view is
                    // used. An absent value gives an empty installed version.
                    string driverVersion = HPDesignjetModifyRegistry.ExistRegisterEntry("DriverVersion", regKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, architecture) ? HPDesignjetModifyRegistry.ReadRegisterEntry("DriverVersion", regKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, architecture).ToString() : string.Empty;

                    // The SKU name is derived from the driver name with its PDF or V4 suffix
                    // removed. The last value assigned here is also used for the app check below.
                    modelSelectedPrinter = CleanDriverName(queueInstalledName);

                    // We get the SKU from config file
                    SKUConfigurationData skuSelected = this.FindSkuInConfigFile(modelSelectedPrinter);

                    // We get the drivers that fit with the sku
                    ICollection<InstallConfigurationBase> driversActualVersions = installWizard.GetDriversToInstall(skuSelected, HPDIIPortType.ReadeableUSB);

                    // Here we compare if exist at least one driver in the list
                    if (driversActualVersions.Count() > 0)
                    {
                        // We select one item from the list using the name which is the variable driverType
                        InstallConfigurationBase component = driversActualVersions.FirstOrDefault(x => x.Id.ToString().Equals(regQueueDriverType));
                        string versionNew = string.Empty;
                        if (component != null)
                        {
                            // We got the version to confirm
                            versionNew = component.VersionNumber;
                        }

                        if (HPDesignjetVersion.IsNewVersionAvailable(driverVersion, versionNew))
                        {
                            counter++;
                        }
                    }
                }
            }

            // Check if there are apps that need to be updated.
            foreach (string appId in this.GetAppsIdsToInstall())
            {
                // Select any driver in config file to obtain the version
                OsIdApp entryApp = this.SelectAnyAppIdFromConfigFile(appId);

                // Get the sistem architecture
                RegistryView architecture = RegistryView.Registry32;
                if (entryApp != null)
                {
                    // The view is chosen from the OSType of the config entry, not from the running
                    // OS. An entry of type "All" therefore searches the 32-bit view.
                    architecture = string.Equals(entryApp.OSType, "x64", StringComparison.OrdinalIgnoreCase) ? RegistryView.Registry64 : RegistryView.Registry32;

                    HPDesignjetTypeOfRegistryBase registryRoot = HPDesignjetTypeOfRegistryBase.HKLM;
                    // The app is located by its DisplayName under the Uninstall key. registryRoot
                    // receives the hive where it was found.
                    string entryAppNameKey = HPDesignjetModifyRegistry.SearchRegistryEntryInAllSubkeys(@"DisplayName", entryApp.RegistryEntry, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", architecture, out registryRoot);
                    string appRegistryVersion = HPDesignjetVersion.GetVersionFromRegistry(@"DisplayVersion", entryAppNameKey, registryRoot, architecture);

                    // We get the SKU from config file
                    SKUConfigurationData skuSelected = this.FindSkuInConfigFile(modelSelectedPrinter);

                    // We get the applications that fit with the sku
                    InstallConfigurationBase applicationVersionConfigFile = installWizard.GetAppsToInstall(skuSelected).Where(x => x.Id.ToString().Equals(appId)).FirstOrDefault();

                    string versionNew = string.Empty;
                    if (applicationVersionConfigFile != null)
                    {
                        // We got the version to confirm
                        versionNew = applicationVersionConfigFile.VersionNumber;
                    }

                    if (HPDesignjetVersion.IsNewVersionAvailable(appRegistryVersion, versionNew))
                    {
                        counter++;
                    }
                }
            }

            return counter;
        }

        /// <summary>
        /// Find sku in the config file
        /// </summary>
        /// <param name="modelSelectedPrinter">A model selected printer</param>
        /// <returns>Configuration sku</returns>
        private SKUConfigurationData FindSkuInConfigFile(string modelSelectedPrinter)
        {
            SKUConfigurationData skuSelected = null;
            ICollection<SKUConfigurationData> configSku = ConfigManager.ConfigData.SKUConfigurationList;

            // The comparison ignores case, and the last matching SKU in the list wins. The result
            // is null when nothing matches or when the model name is null.
            foreach (SKUConfigurationData currentSku in configSku)
            {
                // If the model printer got from the registry is different of null and is equals to current
                // item we got the config sku
                if (modelSelectedPrinter != null && modelSelectedPrinter.Equals(currentSku.SkuName, StringComparison.OrdinalIgnoreCase))
                {
                    skuSelected = currentSku;
                }
            }

            return skuSelected;
        }

        /// <summary>
        /// Clean driver version from the name
        /// </summary>
        /// <param name="driverName">Driver name</param>
        /// <returns>Driver without version</returns>
        private string CleanDriverName(string driverName)
        {
            string cleanDriverName = driverName;
            int indexOfVersion = 0;

            // PDF is checked before V4, and both checks are case-sensitive. Whichever token is
            // found is removed together with the character just before it. For example, "ABC PDF"
            // gives IndexOf 4 and Remove(3), which leaves "ABC".
            if (driverName.Contains("PDF"))
            {
                indexOfVersion = driverName.IndexOf("PDF");
            }
            else if (driverName.Contains("V4"))
            {
                indexOfVersion = driverName.IndexOf("V4");
            }

            // A token at index 0, or no token at all, leaves the name unchanged. This also keeps
            // Remove from receiving -1.
            if (indexOfVersion > 0)
            {
                cleanDriverName = driverName.Remove(indexOfVersion - 1);
            }

            return cleanDriverName;
        }

        /// <summary>
        /// Gets the OS Name according to its version
        /// </summary>
        private static string OsName
        {
            get
            {
                // By default it is Win7 and this is setted when is not greater than 6.2
                string osName = "Win7";

                // Version 6.2 and above maps to the "Win8/10" entries in the configuration.
                // Anything lower, for example 6.1, maps to "Win7".
                if (Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 2))
                {
                    osName = "Win8/10";
                }

                return osName;
            }
        }

        /// <summary>
        /// Gets name of driver from config file or Queue description from config file
        /// </summary>
        /// <param name="componentId">Component identifier</param>
        /// <param name="typeOfComponent">Type of component</param>
        /// <returns>Name of a driver from config file.</returns>
        public static string GetInfoRequired(string componentId, HPDIIMaintenanceComponentsToInstall typeOfComponent)
        {
            string retCode = string.Empty;

            try
            {
                // Only the Drivers type is resolved. Any other type returns an empty string.
                if (typeOfComponent == HPDIIMaintenanceComponentsToInstall.Drivers)
                {
                    RefSupportedDriver driverSupported = new RefSupportedDriver();
                    driverSupported.DriverName = componentId;

                    RefSupportedDriver driverRef = new RefSupportedDriver();

                    // Test all SKU Configuration, to find the id driver that corresponds to the current OS The OS name is got with the property OsName
                    foreach (SKUConfigurationData skuItem in ConfigManager.ConfigData.SKUConfigurationList)
                    {
                        // If the id is empty we don't know the id driver that we need to install
                        if (string.IsNullOrEmpty(retCode))
                        {
                            // A SKU with no entry for the current OsName is skipped, and the
                            // search goes on with the next SKU.
                            driverRef = skuItem.SkuOSList.FirstOrDefault(y => string.Equals(y.OS_Name, OsName, StringComparison.OrdinalIgnoreCase))?.RefSupportedDriverList.FirstOrDefault(x => x.DriverName.Equals(driverSupported.DriverName, StringComparison.OrdinalIgnoreCase));
                            if (driverRef != null)
                            {
                                retCode = driverRef.IdRefSupportedDriver;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetInfoRequired() ---> The object is null." + ex.Message);
                // Callers must accept null as well as an empty string as "not found".
                retCode = null;
            }

            return retCode;
        }

        /// <summary>
        /// Gets version of driver from config file or get version of installer from config file.
        /// </summary>
        /// <param name="elementType">Element type</param>
        /// <param name="id">Element identifier</param>
        /// <returns>Version of driver or installer from Large Format Installer config file.</returns>
        public string GetVersionFromConfigFile(ElementType elementType, string id)
        {
            string version = string.Empty;

            if (elementType == ElementType.Drivers)
            {
                // The registered driver name is first mapped to its configuration id. An unmatched
                // name gives null or empty, and the version stays empty.
                OsIdDriver entryDriver = SelectAnyDriverIdFromConfigFile(GetInfoRequired(id, HPDIIMaintenanceComponentsToInstall.Drivers));
                if (entryDriver != null)
                {
                    version = entryDriver.VersionNumber;
                }
            }
            else
            {
                OsIdApp entryApp = SelectAnyAppIdFromConfigFile(id);
                if (entryApp != null)
                {
                    version = entryApp.VersionNumber;
                }
            }

            return version;
        }

        /// <summary>
        /// Method Select any App id from the config file.
        /// </summary>
        /// <param name="appId">A application identifier</param>
        /// <returns>Returns a click and go id entry. It's necessary specify the id application</returns>
        public OsIdApp SelectAnyAppIdFromConfigFile(string appId)
        {
            OsIdApp osId = null;

            // Existence is tested with case-sensitive equality, but the entry is then fetched
            // ignoring case. An id that matches only by case is therefore not found.
            bool exist = ConfigManager.ConfigData.AppList.Exists(x => x.Id == appId);
            if (exist)
            {
                App appEntry = ConfigManager.ConfigData.AppList.Single(x => string.Equals(x.Id, appId, StringComparison.OrdinalIgnoreCase));
                exist = appEntry.OSList.Exists(x => x.OSType == ArchitectureOS.ArchitectureValue || x.OSType == "All");
                if (exist)
                {
                    // When both an architecture-specific entry and an "All" entry exist, the one
                    // that comes first in OSList is used.
                    osId = appEntry.OSList.First(x => string.Equals(x.OSType, ArchitectureOS.ArchitectureValue, StringComparison.OrdinalIgnoreCase) || string.Equals(x.OSType, "All", StringComparison.OrdinalIgnoreCase));
                }
            }

            return osId;
        }

        /// <summary>
        /// Gets the registry path of a driver.
        /// </summary>
        /// <param name="regQueueDriverType">Queue Driver Type</param>
        /// <param name="driverName">Driver Name</param>
        /// <returns>Driver Register Path.</returns>
        public string GetRegistryDriverPath(string regQueueDriverType, string driverName)
        {
            string regPath = string.Empty;

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetRegistryDriverPath()  ---> BEGIN");

            if (string.IsNullOrEmpty(regQueueDriverType) == false)
            {
                // Version 4 for create path in the registry.
                if (regQueueDriverType.Equals("PCL3V4", StringComparison.OrdinalIgnoreCase) || regQueueDriverType.Equals("PDF", StringComparison.OrdinalIgnoreCase))
                {
                    regPath = @"SYSTEM\CurrentControlSet\Control\Print\Environments\" + this.GetArchitectureFolderForDriver() + @"\Drivers\Version-4\" + driverName;
                }
                else
                {
                    regPath = @"SYSTEM\CurrentControlSet\Control\Print\Environments\" + this.GetArchitectureFolderForDriver() + @"\Drivers\Version-3\" + driverName;
                }

                HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetRegistryDriverPath()  ---> " + regPath);
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:GetRegistryDriverPath()  ---> Error: The argument received is null or empty.");
            }

            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:GetRegistryDriverPath()  ---> END");

            return regPath;
        }

        /// <summary>
        /// Gets the architecture type folder for driver context.
        /// </summary>
        /// <returns>The architecture Name for Driver.</returns>
        public string GetArchitectureFolderForDriver()
        {
            string architectureNameForDriver = string.Empty;

            // These folder names are the print environment key names Windows uses under
            // Control\Print\Environments.
            if (ArchitectureOS.Is64Architecture())
            {
                architectureNameForDriver = "Windows x64";
            }
            else
            {
                architectureNameForDriver = "Windows NT x86";
            }

            return architectureNameForDriver;
        }

        /// <summary>
        /// Delete the register key from installer registry.
        /// </summary>
        private static void DeleteInstallerRegisterkeys()
        {
            // key Paths Queues, Apps and Icc Profiles
            string keyPathApp = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\Apps Installed";
            string keyPathQueue = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\Queues Installed";
            string keyPathIccProfiles = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\Icc Profiles Installed";

            // Validate register for Application, Queues and Icc Profiles are empty
            if (HPDesignjetModifyRegistry.CountRegistrySonKeys(keyPathApp, HPDesignjetTypeOfRegistryBase.HKLM) == 0
                && HPDesignjetModifyRegistry.CountRegistrySonKeys(keyPathQueue, HPDesignjetTypeOfRegistryBase.HKLM) == 0
                && !HPDesignjetModifyRegistry.ExistKeyRegister(keyPathIccProfiles, RegistryView.Registry32, HPDesignjetTypeOfRegistryBase.HKLM))
            {
                // In this case delete Printer Name.
                if (HPDesignjetModifyRegistry.DeleteKeyTreeRegister(ConfigManager.ConfigData.Product, @"SOFTWARE\HP\HP Large Format Installer\Products", HPDesignjetTypeOfRegistryBase.HKLM))
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys() ---> Key: " + ConfigManager.ConfigData.Product + " deleted in key Path: SOFTWARE\\HP\\HP Large Format Installer\\Products --> Sucessfully");
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys()  ---> ERROR Deleting Key " + ConfigManager.ConfigData.Product + " in key Path: SOFTWARE\\HP\\HP Large Format Installer\\Products");
                }
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Info("WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys()  ---> Key register " + ConfigManager.ConfigData.Product + " in key Path: SOFTWARE\\HP\\HP Large Format Installer\\Products has not been erased because exist subkeys for Queues, Apps or Icc Profiles.");
            }

            // Validate register for Product are empty
            if (HPDesignjetModifyRegistry.CountRegistrySonKeys(@"SOFTWARE\HP\HP Large Format Installer\Products", HPDesignjetTypeOfRegistryBase.HKLM) == 0
                && HPDesignjetModifyRegistry.CountRegistrySonKeys(@"SOFTWARE\HP\HP Large Format Installer", HPDesignjetTypeOfRegistryBase.HKLM) == 1)
            {
                // In this case delete key @"HP Large Format Installer".
                if (HPDesignjetModifyRegistry.DeleteKeyTreeRegister(@"HP Large Format Installer", @"SOFTWARE\HP", HPDesignjetTypeOfRegistryBase.HKLM))
                {
                    HPDIntegratedInstallerLogger.Logger.Info(@"WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys() ---> Key: HP Large Format Installer deleted in key Path: SOFTWARE\HP --> Sucessfully");
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error(@"WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys()  ---> ERROR Deleting Key HP Large Format Installer in key Path: SOFTWARE\HP");
                }
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Info(@"WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys()  ---> Key register HP Large Format Installer in key Path: SOFTWARE\HP has not been erased because some installer product installed exist.");
            }

            // Validate register for Product are empty
            if (HPDesignjetModifyRegistry.CountRegistrySonKeys(@"SOFTWARE\HP", HPDesignjetTypeOfRegistryBase.HKLM) == 0)
            {
                // In this case delete key @"HP".
                if (HPDesignjetModifyRegistry.DeleteKeyTreeRegister(@"HP", @"SOFTWARE", HPDesignjetTypeOfRegistryBase.HKLM))
                {
                    HPDIntegratedInstallerLogger.Logger.Info(@"WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys() ---> Key: HP deleted in key Path: SOFTWARE --> Sucessfully");
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error(@"WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys()  ---> ERROR Deleting Key HP in key Path: SOFTWARE");
                }
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Info(@"WizardMaintenanceInstallationVM:DeleteInstallerRegisterkeys()  ---> Key register HP in key Path: SOFTWARE has not been erased because some installer product installed exist.");
            }
        }

        /// <summary>
        /// Register Drivers Installed. This method is executed just when one driver is installed.
        /// </summary>
        /// <param name="component">Component to register.</param>
        private static void RegisterDriversInstalled(InstallConfigurationBase component)
        {
            bool success = false;
            // Each queue gets its own subkey, named after the queue, under the product's Queues
            // Installed key. RegistryCleaner later reads this key by the same queue name.
            string keyPath = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\Queues Installed";

            if (component != null && component.IsDriver)
            {
                // Create key with name of queue.
                success = HPDesignjetModifyRegistry.CreateKeyRegister(component.QueueName, keyPath, HPDesignjetTypeOfRegistryBase.HKLM);
                if (success)
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterDriversInstalled() ---> Key Queues Installed in key Path: " + keyPath + " --> Created Sucessfully");

                    // Concat name for entry in key path HP\Large Format Installer\Queues Installed
                    string entryKeyPath = keyPath + @"\" + component.QueueName;

                    // write name of queue installed
                    success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installed Queue Name", component.QueueName, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);

                    if (success)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterDriversInstalled() ---> Entry Installed Queue Name in " + entryKeyPath + " --> Created Sucessfully");
                    }
                    else
                    {
                        HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> ERROR Creating entry Installed Queue Name in " + entryKeyPath);
                    }

                    // write address of queue installed
                    success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installed Queue Address", component.Address, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);

                    if (success)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterDriversInstalled() ---> Entry Installed Queue Address in " + entryKeyPath + " --> Created Sucessfully");
                    }
                    else
                    {
                        HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> ERROR Creating entry Installed Queue Address in " + entryKeyPath);
                    }

                    // write driver of queue installed
                    success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installed Queue Driver", component.DriverName, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);

                    if (success)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterDriversInstalled() ---> Entry Installed Queue Driver in " + entryKeyPath + " --> Created Sucessfully");
                    }
                    else
                    {
                        HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> ERROR Creating entry Installed Queue Driver in " + entryKeyPath);
                    }

                    // write the sku of the printer corresponded to the current queue
                    if (component.Model != null && string.Compare(component.Model, string.Empty, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installed SKU Name", component.Model, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);
                    }
                    else
                    {
                        HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> There is not Internet Conexion. SelectedPrinter is null.");
                    }

                    if (success)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterDriversInstalled() ---> Entry Installed SKU Name in " + entryKeyPath + " --> Created Sucessfully");
                    }
                    else
                    {
                        HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> ERROR Creating entry Installed SKU Name in " + entryKeyPath);
                    }

                    // Write the driver type of queue to be able to read it
                    success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installed Queue Driver Type", component.Id.ToString(), entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);

                    if (success)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterDriversInstalled() ---> Entry Installed Queue Driver Type in " + entryKeyPath + " --> Created Sucessfully");
                    }
                    else
                    {
                        HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> ERROR Creating entry Installed Queue Driver Type in " + entryKeyPath);
                    }
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterDriversInstalled() ---> ERROR Creating Key Queues Installed in key Path: " + keyPath);
                }
            }
        }

        /// <summary>
        /// Register Application Uninstall Command. This method is executed just when one application is installed.
        /// </summary>
        /// <param name="component">Component to register.</param>
        private static void RegisterAppUninstallCommand(InstallConfigurationBase component)
        {
            // Apps without an uninstall command are skipped entirely, so no registry lookup
            // happens for them.
            if (component != null && !string.IsNullOrEmpty(component.UninstallCommand))
            {
                // Get the sistem architecture
                RegistryView architecture = string.Equals(component.OSType, "x64", StringComparison.OrdinalIgnoreCase) ? RegistryView.Registry64 : RegistryView.Registry32;

                // Write the path and entry in registry, for this case the driver set the version.
                HPDesignjetTypeOfRegistryBase registryRoot = HPDesignjetTypeOfRegistryBase.HKLM;

                // Only a leading %FOLDER% token is expanded. A command that does not start with %
                // is kept as it is.
                string uninstallCommand = ParseSpecialFolder(component.UninstallCommand, architecture);

                // The app's own Uninstall entry is found by DisplayName. The path and hive found
                // are kept on the component for later use.
                component.RegistryPath = HPDesignjetModifyRegistry.SearchRegistryEntryInAllSubkeys(@"DisplayName", component.RegistryEntry, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", architecture, out registryRoot);
                component.RegistryBaseKey = registryRoot;
                // QuietUninstallString is written beside the entry that the app's own installer
                // created.
                if (HPDesignjetModifyRegistry.CreateRegisterEntry(@"QuietUninstallString", uninstallCommand, component.RegistryPath, component.RegistryBaseKey, RegistryValueKind.Unknown))
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterAppInstalled() ---> Entry QuietUninstallString in " + component.RegistryPath + " --> Created Sucessfully");
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterAppInstalled() ---> ERROR Creating entry QuietUninstallString in " + component.RegistryPath);
                }
            }
        }

        /// <summary>
        /// Register Application Integrated InstallationAppIntegratedInstallation. This method is executed just when one application is installed.
        /// </summary>
        /// <param name="component">Component to register.</param>
        private static void RegisterAppIntegratedInstallation(InstallConfigurationBase component)
        {
            if (component != null && component.RegisterInstallation)
            {
                // Get the sistem architecture
                RegistryView architecture = string.Equals(component.OSType, "x64", StringComparison.OrdinalIgnoreCase) ? RegistryView.Registry64 : RegistryView.Registry32;

                // Write the path and entry in registry, for this case the driver set the version.
                HPDesignjetTypeOfRegistryBase registryRoot = HPDesignjetTypeOfRegistryBase.HKLM;

                // The InstallerType value "Integrated" marks the app's Uninstall entry as one
                // installed through this installer.
                string installerType = "Integrated";

                component.RegistryPath = HPDesignjetModifyRegistry.SearchRegistryEntryInAllSubkeys(@"DisplayName", component.RegistryEntry, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", architecture, out registryRoot);
                component.RegistryBaseKey = registryRoot;
                if (HPDesignjetModifyRegistry.CreateRegisterEntry(@"InstallerType", installerType, component.RegistryPath, component.RegistryBaseKey, RegistryValueKind.Unknown))
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterAppInstalled() ---> Entry InstallerType in " + component.RegistryPath + " --> Created Sucessfully");
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterAppInstalled() ---> ERROR Creating entry InstallerType in " + component.RegistryPath);
                }
            }
        }

        /// <summary>
        /// Parse Special folder for registry
        /// </summary>
        /// <param name="uninstallCommand">Uninstall command from parse</param>
        /// <param name="registryView">Registry view of Architecture</param>
        /// <returns>Uninstall command parsed.</returns>
        private static string ParseSpecialFolder(string uninstallCommand, RegistryView registryView)
        {
            string uninstallCommandReturn = uninstallCommand;
            string uninstallCommandParsed = string.Empty;
            string substitutionPattern = "^%.*%"; // Solo reemplaza el primer elemento de la cadena y tiene que estar al principio.

            if (Regex.IsMatch(uninstallCommand, substitutionPattern))
            {
                // Get the special folder name
                string specialName = Regex.Match(uninstallCommand, substitutionPattern).Value.ToUpper(CultureInfo.InvariantCulture);

                // The token is uppercased first, so the cases match regardless of how the
                // configuration wrote it.
                switch (specialName)
                {
                    case @"%APPDATA%":
                        uninstallCommandParsed = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        break;
                    case @"%LOCALAPPDATA%":
                        uninstallCommandParsed = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        break;
                    case @"%PROGRAMDATA%":
                        uninstallCommandParsed = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                        break;
                    case @"%PROGRAMFILES%":
                        // A 32-bit registry view on a 64-bit OS points at the 32-bit Program Files
                        // folder. Every other combination uses the native Program Files folder.
                        uninstallCommandParsed = Environment.Is64BitOperatingSystem && registryView == RegistryView.Registry32 ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) : Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                        break;
                    default:
                        // An unrecognised token is put back uppercased, not expanded.
                        uninstallCommandParsed = specialName;
                        break;
                }

                uninstallCommandReturn = Regex.Replace(uninstallCommand, substitutionPattern, uninstallCommandParsed);
            }

            // A command with no leading % token is returned unchanged.
            return uninstallCommandReturn;
        }

        /// <summary>
        /// Register Program and the list of Drivers and Apps installed
        /// </summary>
        private static void RegisterInstaller()
        {
            bool success = false;

            // First, write the product name kay
            success = HPDesignjetModifyRegistry.CreateKeyRegister(ConfigManager.ConfigData.Product, @"SOFTWARE\HP\HP Large Format Installer\Products", HPDesignjetTypeOfRegistryBase.HKLM);

            if (success)
            {
                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterInstaller() ---> Key " + ConfigManager.ConfigData.Product + " in key Path: SOFTWARE\\HP\\HP Large Format Installer\\Products --> Created Sucessfully");
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterInstaller() ---> ERROR Creating Key " + ConfigManager.ConfigData.Product + " in key Path: SOFTWARE\\HP\\HP Large Format Installer\\Products");
            }

            // Concatenate path name for entry value name Installer Name
            string entryKeyPath = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product;

            // Write the name value in registry
            success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installer Name", ConfigManager.ConfigData.Title, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);
            if (success)
            {
                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterInstaller() ---> Entry Installer Name in " + entryKeyPath + " --> Created Sucessfully");
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterInstaller() ---> ERROR Creating entry Installer Name in " + entryKeyPath);
            }

            // Write version of installer in registry
            success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installer Version", ConfigManager.ConfigData.Version, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);
            if (success)
            {
                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterInstaller() ---> Entry Installer Version in " + entryKeyPath + " --> Created Sucessfully");
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterInstaller() ---> ERROR Creating entry Installer Version in " + entryKeyPath);
            }

            // Write the location of installer in registry
            string installerPath = Assembly.GetEntryAssembly().Location;

            success = HPDesignjetModifyRegistry.CreateRegisterEntry(@"Installer Path", installerPath, entryKeyPath, HPDesignjetTypeOfRegistryBase.HKLM, RegistryValueKind.Unknown);
            if (success)
            {
                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:RegisterInstaller() ---> Entry Installer Path in " + entryKeyPath + " --> Created Sucessfully");
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:RegisterInstaller() ---> ERROR Creating entry Installer Path in " + entryKeyPath);
            }
        }

        /// <summary>
        /// This method clean up registry directory.
        /// </summary>
        /// <param name="keyPath">The path of the key that contains the sub-keys.</param>
        public static void RegistryCleaner(string keyPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(keyPath))
                {
                    // keyPath must be "Queues Installed" or "Apps Installed". Any other value logs
                    // the key as unexpected, and its subkeys are kept, except those whose name
                    // contains ICC.
                    string keyPathDriver = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\" + keyPath;
                    RegistryKey queuesPath = HPDesignjetModifyRegistry.GetKeyRegister(keyPathDriver, HPDesignjetTypeOfRegistryBase.HKLM);

                    if (queuesPath != null)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:RegisterUpdater() ---> Checking " + keyPath);

                        // Recursivo for get all registry for Queues installed
                        foreach (string queueInstallerName in queuesPath.GetSubKeyNames())
                        {
                            bool eraseable = false;

                            RegistryView architecture = ArchitectureOS.Is64Architecture() ? RegistryView.Registry64 : RegistryView.Registry32;
                            // Any subkey whose name contains "ICC", ignoring case, is always
                            // deleted without further checks.
                            eraseable = queueInstallerName.ToUpperInvariant().Contains("ICC");

                            if (!eraseable)
                            {
                                // Concat registry dtm queue name folder with queue installed in folder of installer
                                string keyPathEntryDriverQueueName = keyPathDriver + @"\" + queueInstallerName;

                                // Getting key object
                                if (HPDesignjetModifyRegistry.GetKeyRegister(keyPathEntryDriverQueueName, HPDesignjetTypeOfRegistryBase.HKLM) != null)
                                {
                                    string searchRegistry = string.Empty;

                                    switch (keyPath)
                                    {
                                        case "Queues Installed":
                                            // A registered queue is stale when its queue key no
                                            // longer exists under Print\Printers.
                                            searchRegistry = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + queueInstallerName;
                                            break;

                                        case "Apps Installed":
                                            // An app is stale when the registry path recorded for
                                            // it no longer exists. If the value is missing,
                                            // ToString throws and the catch below ends the whole
                                            // cleanup.
                                            searchRegistry = HPDesignjetModifyRegistry.ReadRegisterEntry(@"App Registry Path", keyPathEntryDriverQueueName, HPDesignjetTypeOfRegistryBase.HKLM, RegistryView.Registry32).ToString();
                                            break;

                                        default:
                                            HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:RegisterUpdater() ---> Unexpected key path: " + keyPath);
                                            break;
                                    }

                                    // If its not empty
                                    eraseable = !string.IsNullOrEmpty(searchRegistry) && !HPDesignjetModifyRegistry.ExistKeyRegister(searchRegistry, architecture, HPDesignjetTypeOfRegistryBase.HKLM);
                                }
                            }

                            if (eraseable)
                            {
                                // Clean entry
                                if (HPDesignjetModifyRegistry.DeleteKeyTreeRegister(queueInstallerName, keyPathDriver, HPDesignjetTypeOfRegistryBase.HKLM))
                                {
                                    HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:RegisterUpdater() ---> Key: " + queueInstallerName + " deleted in key Path: " + keyPathDriver + " --> Sucessfully");
                                }
                                else
                                {
                                    HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:RegisterUpdater() ---> ERROR Deleting Key " + queueInstallerName + " in key Path: " + keyPathDriver);
                                }
                            }
                        }

                        queuesPath.Close();
                        HPDIntegratedInstallerLogger.Logger.Info("InstallationManager:RegisterUpdater() ---> END");
                    }
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:RegisterUpdater() ---> The key path is null or empty.");
                }
            }
            catch (Exception ex)
            {
                HPDIntegratedInstallerLogger.Logger.Error("InstallationManager:RegisterUpdater() ---> An exception occurred while removing the key.");
                HPDIntegratedInstallerLogger.Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// This method invokes the event for when the process is complete.
        /// </summary>
        private void LaunchProcessIsCompletedStatusEvent()
        {
            // Check if there are subscribers to the event.
            if (this.ProcessIsCompletedStatusChanged != null)
            {
                // Trigger the event.
                this.ProcessIsCompletedStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Suscriber for ProcessIsCompletedStatusChanged event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event args.</param>
        private void OnInstallationProcessStatus(object sender, InstallationEventArgs e)
        {
            HPDIICheckProcessStatus processStatus = e.Status; // Status of the process of Installation or Uninstallation.
            InstallConfigurationBase componentProgress = e.Component;

            // StartStatusProcess runs for every status, before the switch, including any status
            // not handled below.
            componentProgress.StartStatusProcess();

            // Each Start method subscribes this handler again. A component passed to several calls
            // therefore triggers the handler once per subscription.
            switch (processStatus)
            {
                case HPDIICheckProcessStatus.ProcessInProgress:
                    componentProgress.IsProcessInProgress = true;
                    componentProgress.IsDownloadInProgress = false;
                    break;
                case HPDIICheckProcessStatus.ProcessReadyCompleted:
                    // A completed or failed process raises the completion event once for each
                    // component, not once per batch.
                    componentProgress.IsProcessCompleted = true;
                    componentProgress.IsReady = true;
                    this.LaunchProcessIsCompletedStatusEvent();
                    break;
                case HPDIICheckProcessStatus.ProcessFailedCompleted:
                    componentProgress.IsProcessCompleted = true;
                    componentProgress.IsFailed = true;
                    this.LaunchProcessIsCompletedStatusEvent();
                    break;
                case HPDIICheckProcessStatus.ProcessCancelled:
                    componentProgress.IsProcessCompleted = true;
                    componentProgress.IsProcessInProgress = false;
                    componentProgress.IsDownloadInProgress = false;
                    this.LaunchProcessIsCompletedStatusEvent();
                    break;
            }
        }
    }
}
