/*
 * Drives the upgrade wizard through four pages. A start page leads to a page listing installed
 * drivers and apps that have a newer version in the configuration, then an upgrade page with
 * progress text, then a finish page that hands off to the maintenance wizard. NavigateTo sets the
 * flags and view for a step and, for the two long steps, starts a BackgroundWorker through
 * StartInstallationWorker. DoWorkUpgradeInstallation dispatches on the shared InstallationProcess
 * value, and RunWorkerUpgradeInstallationCompleted advances only when the work returned ProcessOk.
 * InitializeObject must run first so that Controller is set before any view is read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Installation;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces;
using Microsoft.Win32;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    /// <summary> Define all the logic to upgrade all components.</summary>
    public class WizardUpgradeInstallationVM : WizardInstallationBase
    {
        #region ATTRIBUTES

        /// <summary> Thread that performs the installation. </summary>
        private BackgroundWorker worker;

        /// <summary> Object for define command from cancel button.</summary>
        private RelayCommand cancelProcessCommand;

        #endregion ATTRIBUTES

        #region CONSTRUCTORS

        /// <summary>Initializes a new instance of the <see cref="WizardUpgradeInstallationVM"/> class.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method to call is not virtual method, it's an abstract method and I know that the call is for it, not for virtual bass clas method.")]
        public WizardUpgradeInstallationVM()
        {
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        /// <summary>Gets the name of the application.</summary>
        public static string ApplicationName
        {
            // Used as the caption of both cancel confirmation boxes in CanExecuteCancelling.
            get { return "Driver and Software Installer"; }
        }

        /// <summary> Gets or sets a value indicating whether system is performing the upgrading process.</summary>
        public bool IsUpgradingInProgress { get; set; }

        /// <summary> Gets or sets a value indicating whether "Next" button listener had been clicked in the upgrade installation process.</summary>
        /// <value><c>true</c> if "Next" button in the upgrade installation process is clicked; otherwise, <c>false</c>.</value>
        public bool IsNextButtonInUpgradeProcessClicked { get; set; }

        /// <summary> Gets Command for define command from cancel button. </summary>
        public ICommand CancelProcessCommand
        {
            // The command is created lazily on the first read and the same instance is returned
            // afterwards, so every binding shares one command.
            get
            {
                if (this.cancelProcessCommand == null)
                {
                    // The command parameter is ignored; executing the command always goes through
                    // CancelProcess and its confirmation box.
                    this.cancelProcessCommand = new RelayCommand(
                                                            param => { this.CancelProcess(); });
                }

                return this.cancelProcessCommand;
            }
        }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary> Process the "Cancel" button to finish the installation. </summary>
        public void CancelProcess()
        {
            // Nothing happens unless the message box result is true, so a refused confirmation
            // leaves the wizard and the exit code untouched.
            if (this.CanExecuteCancelling())
            {
                // The flag is raised before CloseView so that code reacting to the close can tell
                // it came from the user and not from the normal finish path.
                this.IsCloseButtonClicked = true;
                // The exit code is set before the view closes, so the process reports a user
                // cancel even if no later step changes it.
                Environment.ExitCode = (int)HPDIIExitCode.InstallationCancelledByUser;
                this.CloseView();
                HPDIntegratedInstallerLogger.Logger.Info(
                   @"WizardUpgradeInstallationVM.CancelProcess --> the process has been " +
                    "cancelled manually.");
            }
        }

        /// <summary> Checks the the process is canceled and close all views before to exit from installation. </summary>
        /// <returns> If process can be canceled. </returns>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Cancelling", Justification = "Cancelling is correct spelling in en-uk")]
        public bool CanExecuteCancelling()
        {
            // While an upgrade is running, the box shows only an Ok button with a different text,
            // because the user is informed rather than asked; its result is returned as
            // AdviceMessageBox gives it.
            if (this.IsUpgradingInProgress)
            {
                return this.Controller.AdviceMessageBox(
                                                      Locator.GetStringNames("litCancellingInformationMessageUpgrade"),
                                                      WizardUpgradeInstallationVM.ApplicationName,
                                                      HPDIIMessageBoxType.Warning,
                                                      HPDIIButtonBoxType.Ok,
                                                      HPDIIOwnerVM.WizardUpgradeInstallationView);
            }

            // Outside an upgrade, a Yes/No question is asked, and its answer decides whether
            // CancelProcess closes the wizard.
            return this.Controller.AdviceMessageBox(
                                                     Locator.GetStringNames("litCancellingInformationMessage"),
                                                     WizardUpgradeInstallationVM.ApplicationName,
                                                     HPDIIMessageBoxType.Warning,
                                                     HPDIIButtonBoxType.YesNo,
                                                     HPDIIOwnerVM.WizardUpgradeInstallationView);
        }

        /// <summary> Perform the initialization of main logic. </summary>
        /// <param name="controllerObject"> Reference of the controller. </param>
        public override void InitializeObject(INavigationController controllerObject)
        {
            // Controller must be assigned before NavigateTo, because the first step reads
            // Controller.StartUpgradeInstallation for its view.
            this.Controller = controllerObject;
            // The upgrade wizard always begins at its own start page, not at the generic first
            // step of the base class.
            this.NavigateTo(HPDIIStepWizard.StartUpgradeInstallation);
        }

        #endregion PUBLIC METHODS

        #region PROTECTED METHODS

        /// <summary> Redefine to select second step according with the option of the SelectConnectionType page. </summary>
        /// <param name="selectOption"> If SIT connection is selected. </param>
        /// <returns> Second step. </returns>
        protected override HPDIIStepWizard SelectSecondViewFromSelectConnectionType(bool selectOption)
        {
            // The connection-type choice is ignored here; whatever is passed, the component
            // selection step follows.
            return HPDIIStepWizard.SelectComponentsToInstall;
        }

        /// <summary>Redefine the navigation method for each view depend on the selected step.</summary>
        /// <param name="stepWizard">Step number to display</param>
        protected override void NavigateTo(HPDIIStepWizard stepWizard)
        {
            // StartVisualElements runs before any flag of the step is set and UpdateVisualElements
            // after the switch, so each case only sets the flags and view its step needs.
            this.StartVisualElements();
            // SelectWizard is stored before the switch, so SelectNextPage and SelectBackPage later
            // decide from this value. Steps without a case, such as ProcessError, only get the
            // visual calls.
            this.SelectWizard = stepWizard;

            switch (stepWizard)
            {
                // First page: Next is shown and enabled at once, since nothing has to load.
                case HPDIIStepWizard.StartUpgradeInstallation:
                    this.FirstStepIsSelected = true;
                    this.IsVisibleNextButton = true;
                    this.IsEnabledNextButton = true;
                    this.StepOneView = this.Controller.StartUpgradeInstallation;
                    break;

                // Next is shown but not enabled here. It becomes enabled only when the worker
                // finishes loading and RunWorkerUpgradeInstallationCompleted navigates to
                // ComponentsToUpgradeLoaded, or when a component checkbox changes.
                case HPDIIStepWizard.SelectComponentsToUpgrade:
                    this.SecondStepIsSelected = true;
                    this.IsVisibleNextButton = true;
                    this.IsVisibleSpaceRequiredTextBlock = true;
                    this.StepTwoView = this.Controller.ComponentsToUpgradePage;
                    // Loads the list in the background through StartComponentsToUpgrade, so the
                    // page appears before the registry and configuration lookups end.
                    this.StartInstallationWorker(HPDIIInstallationProcess.LaunchComponentsToUpgrade);
                    break;

                // Reached only from the completed handler after a successful load; the view set on
                // the previous step stays in place and Next is enabled.
                case HPDIIStepWizard.ComponentsToUpgradeLoaded:
                    this.SecondStepIsSelected = true;
                    this.IsVisibleNextButton = true;
                    this.IsEnabledNextButton = true;
                    break;

                // IsUpgradingInProgress switches CanExecuteCancelling to the Ok-only box for as
                // long as the upgrade runs.
                case HPDIIStepWizard.UpgradingComponents:
                    this.SecondStepIsSelected = true;
                    this.IsVisibleNextButton = true;
                    this.ProgressBarIsVisible = true;
                    this.IsUpgradingInProgress = true;
                    this.IsInstallingInProgress = false;
                    // The selection is filtered before the worker starts, because
                    // DoWorkUpgradeInstallation passes ComponentsSelected to StartUpgrade and uses
                    // NumberOfComponentsSelected for the progress text.
                    this.FilterComponentsSelected();
                    this.StepTwoView = this.Controller.UpgradingComponentsPage;
                    this.StartInstallationWorker(HPDIIInstallationProcess.LaunchUpgrade);
                    break;

                // Clearing IsUpgradingInProgress restores the Yes/No cancel question on the finish
                // page.
                case HPDIIStepWizard.UpgradeFinished:
                    this.FinishStepIsSelected = true;
                    this.IsVisibleNextButton = true;
                    this.IsEnabledNextButton = true;
                    this.IsUpgradingInProgress = false;
                    this.FilterComponentsReadyInstalled();
                    this.FilterComponentsFailInstalled();
                    // The exit code is set after both result filters, which leaves it able to
                    // reflect which components were installed or failed.
                    this.SetExitCode();
                    this.StepFinishView = this.Controller.FinishedUpgradePage;
                    break;
            }

            this.UpdateVisualElements();
        }

        /// <summary> Redefine to get the components selected filtered according with the types of components to install. </summary>
        /// <param name="skuSelected"> SKU selected. </param>
        /// <param name="portType"> Type of port. </param>
        /// <param name="typeOfComponent"> Type of component(drivers, tools, drivers and tools). </param>
        /// <returns> Collection of components with installation info selected. </returns>
        protected override ICollection<InstallConfigurationBase> GetComponentsToInstall(
                                                                                        SKUConfigurationData skuSelected,
                                                                                        HPDIIPortType portType,
                                                                                        HPDIIMaintenanceComponentsToInstall typeOfComponent)
        {
            // A null SKU yields this empty collection and not null, so callers can enumerate the
            // result without checking.
            ICollection<InstallConfigurationBase> componentsToReturn = new Collection<InstallConfigurationBase>();
            if (skuSelected != null)
            {
                // Drivers and apps are each sorted by Id on their own and then joined, so all
                // drivers come before all apps. For example, drivers with Ids 5 and 2 and an app
                // with Id 1 give the order 2, 5, 1.
                ICollection<InstallConfigurationBase> drivers = this.GetDriversToInstall(skuSelected, portType);
                componentsToReturn =
                     componentsToReturn.Concat(drivers.OrderBy(driver => driver.Id)).ToList();
                ICollection<InstallConfigurationBase> apps = this.GetAppsToInstall(skuSelected);
                componentsToReturn =
                    componentsToReturn.Concat(apps.OrderBy(app => app.Id)).ToList();
            }

            return componentsToReturn;
        }

        /// <summary> Redefined method to select the next page in the wizard. </summary>
        protected override void SelectNextPage()
        {
            // Next is a state machine on the current step. Steps without a case, such as
            // SelectComponentsToUpgrade while loading or UpgradingComponents, make Next do
            // nothing.
            switch (this.SelectWizard)
            {
                case HPDIIStepWizard.StartUpgradeInstallation:
                    this.NavigateTo(HPDIIStepWizard.SelectComponentsToUpgrade);
                    break;

                case HPDIIStepWizard.ComponentsToUpgradeLoaded:
                    this.NavigateTo(HPDIIStepWizard.UpgradingComponents);
                    break;

                // After a failed process, Next jumps to the finish page, so the user can still
                // leave through the normal finish path.
                case HPDIIStepWizard.ProcessError:
                    this.NavigateTo(HPDIIStepWizard.UpgradeFinished);
                    break;

                case HPDIIStepWizard.UpgradeFinished:
                    // The maintenance wizard is opened with the same parsed parameters before this
                    // view closes. The flag is set before CloseView so the close can be told apart
                    // from a cancel.
                    this.Controller.ShowWizardMaintenanceInstallationView(this.Controller.ParameterParser);
                    this.IsNextButtonInUpgradeProcessClicked = true;
                    this.CloseView();
                    break;
            }
        }

        /// <summary> Redefined method to select the previous page in the wizard. </summary>
        protected override void SelectBackPage()
        {
            // Back only acts on the error step, where it returns to component selection. That
            // restarts the loading worker and rebuilds the list from scratch.
            switch (this.SelectWizard)
            {
                case HPDIIStepWizard.ProcessError:
                    this.NavigateTo(HPDIIStepWizard.SelectComponentsToUpgrade);
                    break;
            }
        }

        /// <summary> INIT the thread worker to perform the maintenance driver installation. </summary>
        /// <param name="installationProcess">Installation process type</param>
        protected override void StartInstallationWorker(HPDIIInstallationProcess installationProcess)
        {
            // InstallationProcess is set before the worker starts, because
            // DoWorkUpgradeInstallation and the completed handler both read it to choose their
            // branch.
            this.InstallationProcess = installationProcess;
            // StartStatusProcess runs on the calling thread before the background work begins.
            this.StartStatusProcess();

            using (this.worker = new BackgroundWorker())
            {
                this.worker.WorkerReportsProgress = false;
                this.worker.WorkerSupportsCancellation = false;
                // DoWork runs on a pool thread. RunWorkerCompleted is raised through the
                // synchronization context captured by RunWorkerAsync, which lets the completed
                // handler navigate and change view state.
                this.worker.DoWork += this.DoWorkUpgradeInstallation;
                this.worker.RunWorkerCompleted += this.RunWorkerUpgradeInstallationCompleted;
                // Progress and cancellation are off, so the only feedback during the work is what
                // DoWork sets on shared properties and the result read by the completed handler.
                this.worker.RunWorkerAsync();
            }
        }

        /// <summary> Processing of task in background. </summary>
        /// <param name="sender">Reference of the object. </param>
        /// <param name="e"> Arguments for the task. </param>
        protected void DoWorkUpgradeInstallation(object sender, DoWorkEventArgs e)
        {
            // Without event arguments there is no place to store a result, so the work is skipped
            // entirely.
            if (e == null)
            {
                HPDIntegratedInstallerLogger.Logger.Error(
                    "WizardUpgradeInstallationVM:DoWorkUpgradeInstallation() ---> The process has ever been initiated.");
                return;
            }

            HPDIntegratedInstallerLogger.Logger.Info(
                "WizardUpgradeInstallationVM:DoWorkUpgradeInstallation() ---> The worker launch the process.");

            // Both flags are reset on every run, so a retry after a failure starts with
            // IsProcessingError false.
            this.IsProcessing = true;
            this.IsProcessingError = false;
            switch (this.InstallationProcess)
            {
                case HPDIIInstallationProcess.LaunchUpgrade:
                    // The counter starts at 1 so the text names the component being upgraded, for
                    // example 1 of 3. OnUpgradeProcessIsCompletedStatus then advances it as each
                    // component completes.
                    this.NumberOfComponentsInstalled = 1;
                    this.IndexStep = this.MakeIndexStepText("litUpgradingComponent", this.NumberOfComponentsInstalled, this.NumberOfComponentsSelected);
                    // The handler is attached before StartUpgrade, so completion events raised
                    // during the upgrade update the progress text.
                    this.CurrentInstallationManager.ProcessIsCompletedStatusChanged += this.OnUpgradeProcessIsCompletedStatus;
                    // StartUpgrade's return value becomes e.Result, which the completed handler
                    // reads to decide whether to go to the finish page.
                    e.Result = this.CurrentInstallationManager.StartUpgrade(this.ComponentsSelected);
                    break;
                case HPDIIInstallationProcess.LaunchComponentsToUpgrade:
                    // StartComponentsToUpgrade returns ProcessOk only when at least one upgradable
                    // component was found.
                    e.Result = this.StartComponentsToUpgrade();
                    break;
            }

            // e.Result holds a boxed HPDIIProcessError, which is unboxed here to flag failures for
            // the view.
            if ((HPDIIProcessError)e.Result == HPDIIProcessError.ProcessError)
            {
                this.IsProcessingError = true;
                HPDIntegratedInstallerLogger.Logger.Error(
                    "WizardUpgradeInstallationVM:DoWorkUpgradeInstallation() ---> The process has failed.");
            }
        }

        /// <summary> Process this task when the background worker is completed, it launches the next page only if the process has been successfully and finished. </summary>
        /// <param name="sender">Reference of the object. </param>
        /// <param name="e"> Arguments for the task. </param>
        protected void RunWorkerUpgradeInstallationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With no arguments there is no result to inspect, so the wizard stays on its current
            // step.
            if (e == null)
            {
                HPDIntegratedInstallerLogger.Logger.Error(
                    "WizardUpgradeInstallationVM:DoWorkMaintenanceInstallation() --->  The process has failed.");
                return;
            }

            // The step only advances when the worker threw nothing and reported ProcessOk. On any
            // other outcome, IsProcessing stays true and no navigation happens.
            if (e.Error == null && (HPDIIProcessError)e.Result == HPDIIProcessError.ProcessOk)
            {
                HPDIntegratedInstallerLogger.Logger.Info(
                    "WizardUpgradeInstallationVM:DoWorkMaintenanceInstallation() ---> The process has been finished successfully.");
                this.IsProcessing = false;
                // Maps the finished work to the next step: a loaded list gives
                // ComponentsToUpgradeLoaded, and a completed upgrade gives UpgradeFinished.
                switch (this.InstallationProcess)
                {
                    case HPDIIInstallationProcess.LaunchUpgrade:
                        this.SelectWizard = HPDIIStepWizard.UpgradeFinished;
                        break;
                    case HPDIIInstallationProcess.LaunchComponentsToUpgrade:
                        this.SelectWizard = HPDIIStepWizard.ComponentsToUpgradeLoaded;
                        break;
                }

                this.NavigateTo(this.SelectWizard);
            }
        }

        /// <summary> Redefined method that tell us that a new component selected for upgrade has been marking as selected and the next button has to change. </summary>
        /// <param name="sender">Reference for object component which send the event. </param>
        /// <param name="e"> Event oArguments for event. </param>
        protected override void OnFeatureSizeChecked(object sender, EventArgs e)
        {
            // The total size is recomputed first, then Next is enabled only when
            // CheckSelectedComponents accepts the current selection. Unchecking every component
            // can therefore disable Next.
            this.GetTotalFeatureSize();
            this.IsEnabledNextButton = this.CheckSelectedComponents(false);
        }

        #endregion PROTECTED METHODS

        #region PRIVATE METHODS

        /// <summary> Event to show in the Wizard that an upgrade process is completed. </summary>
        /// <param name="sender"> Reference of the object. </param>
        /// <param name="e"> EventArgs associated of the event. </param>
        private void OnUpgradeProcessIsCompletedStatus(object sender, EventArgs e)
        {
            // The prefix increment advances the counter before formatting. With 3 selected
            // components the text goes from 1 of 3 to 2 of 3 after the first completion, and to 3
            // of 3 after the second.
            this.IndexStep = this.MakeIndexStepText(
                "litUpgradingComponent",
                ++this.NumberOfComponentsInstalled,
                this.NumberOfComponentsSelected);
        }

        /// <summary> Start components to upgrade process. </summary>
        /// <returns> Process state result. </returns>
        private HPDIIProcessError StartComponentsToUpgrade()
        {
            // The default is failure, so the caller gets ProcessError unless components are
            // actually found.
            var result = HPDIIProcessError.ProcessError;

            HPDIntegratedInstallerLogger.Logger.Info(
                   "WizardUpgradeInstallationVM:StartComponentsToUpgrade() ---> Start components to upgrade process.");
            try
            {
                // Any exception from clearing or rebuilding is logged and swallowed. The count
                // check below then decides the result, so an emptied or null list gives
                // ProcessError.
                this.Components.Clear();
                this.Components = this.GetComponentsToUpgrade();
            }
            catch (Exception exception)
            {
                HPDIntegratedInstallerLogger.Logger.Info(
                    "WizardUpgradeInstallationVM:StartComponentsToUpgrade() ---> There was an error accessing the list of supported SKU.");
                HPDIntegratedInstallerLogger.Logger.Info(
                    exception.Message);
            }

            // Next is set from the current selection right away, because every built component
            // starts selected.
            if (this.Components != null && this.Components.Count > 0)
            {
                result = HPDIIProcessError.ProcessOk;
                this.GetTotalFeatureSize();
                this.IsEnabledNextButton = this.CheckSelectedComponents(false);
            }

            return result;
        }

        /// <summary> Get components with new versions available. </summary>
        /// <returns>List of available components with new versions. </returns>
        private ICollection<InstallConfigurationBase> GetComponentsToUpgrade()
        {
            // Drivers are found first and their cleaned names kept in driverNameKeys. The app pass
            // needs those names to find the configuration entries of the installed models.
            ICollection<InstallConfigurationBase> componentsToReturn = new List<InstallConfigurationBase>();
            string appVersionInstalled = string.Empty;
            string driverNameKey = string.Empty;
            var driverNameKeys = new List<string>();
            // The driver names installed on the machine drive the first loop; drivers absent from
            // the machine are never offered.
            var driversFound = this.CurrentInstallationManager.GetPrintersDriversInstalled().ToList();

            foreach (string driverName in driversFound)
            {
                // An empty id means the installed driver has no match in the configuration, and
                // that driver is skipped without building a component.
                string driverNameId = InstallationManager.GetInfoRequired(driverName, HPDIIMaintenanceComponentsToInstall.Drivers);
                if (!string.IsNullOrEmpty(driverNameId))
                {
                    InstallConfigurationBase driverComponent = new InstallDriverConfigurationVM();
                    {
                        // Each candidate starts selected and not mandatory, so the user can
                        // uncheck it on the list page.
                        driverComponent.IsSelected = true;
                        driverComponent.IsInstalled = false;
                        driverComponent.Mandatory = false;
                        driverComponent.DriverName = driverName;
                        driverComponent.TypeOfProcess = HPDIITypeOfProcess.Upgrade;
                        driverComponent.Title =
                            GetDescription(driverNameId, DescriptionType.Title, driverComponent);
                        driverComponent.ShortDescription =
                            GetDescription(driverNameId, DescriptionType.ShortDescription, driverComponent);
                        driverComponent.LongDescription =
                            GetDescription(driverNameId, DescriptionType.LongDescription, driverComponent);

                        // Enum.Parse throws ArgumentException for an id that is not a ComponentId
                        // member. The catch logs it and the component is then disposed, since it
                        // was never added.
                        try
                        {
                            driverComponent.Id = (ComponentId)Enum.Parse(typeof(ComponentId), driverNameId);
                            OsIdDriver driverConfig = SelectAnyDriverIdFromConfigFile(driverNameId);
                            // The 32-bit registry view is the default. The 64-bit view is used
                            // only when a driver configuration was found and the OS architecture
                            // is x64, compared without regard to case.
                            RegistryView viewType = RegistryView.Registry32;

                            if (driverConfig != null)
                            {
                                driverComponent.FilePath = driverConfig.FilePath;
                                driverComponent.FeatureSize = driverConfig.FeatureSizeMB;
                                viewType = string.Equals(ArchitectureOS.ArchitectureValue, "x64", StringComparison.OrdinalIgnoreCase) ? RegistryView.Registry64 : RegistryView.Registry32;
                            }

                            // Get current version installed.
                            string versionInstalled = HPDesignjetVersion.GetVersionFromRegistry(
                                "DriverVersion",
                                this.CurrentInstallationManager.GetRegistryDriverPath(driverComponent.Id.ToString(), driverComponent.DriverName),
                                HPDesignjetTypeOfRegistryBase.LocalMachine,
                                viewType);

                            // The cleaned name is recorded even if this driver turns out not to
                            // need an upgrade, so its model still supplies app versions in the
                            // second loop.
                            driverNameKey = this.CleanDriverName(driverComponent.DriverName);
                            driverNameKeys.Add(driverNameKey);
                            
                            // Get new version from the configuration file.
                            SKUConfigurationData skuInformation = WizardInstallationBase.FindSkuInConfigFile(driverNameKey);
                            // The available version comes from the driver with the same Id in that
                            // SKU's USB driver list. If there is none, versionAvailable stays
                            // empty.
                            InstallConfigurationBase availableComponent = this.GetDriversToInstall(skuInformation, HPDIIPortType.SelectUsb).Where(x => x.Id == driverComponent.Id).FirstOrDefault();
                            string versionAvailable = string.Empty;
                            if (availableComponent != null)
                            {
                                versionAvailable = availableComponent.VersionNumber;
                            }

                            if (HPDesignjetVersion.IsNewVersionAvailable(versionInstalled, versionAvailable))
                            {
                                driverComponent.FeatureSelected += this.OnFeatureSizeChecked;
                                // Only the first driver component for a given Id is added, so two
                                // installed drivers that resolve to one Id produce one entry. The
                                // later one is disposed below.
                                if (componentsToReturn.Where(x => x.Id == driverComponent.Id).Count() == 0)
                                {
                                    // FilePath and VersionNumber are replaced with the
                                    // configuration's values, so the upgrade installs the
                                    // available file and not the one from the installed-driver
                                    // lookup.
                                    driverComponent.FilePath = availableComponent.FilePath;
                                    driverComponent.VersionNumber = availableComponent.VersionNumber;
                                    componentsToReturn.Add(driverComponent);
                                }
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            HPDIntegratedInstallerLogger.Logger.Info(
                                "WizardMaintenanceInstallationVM:GetDriversToUninstall() ---> The Driver id " +
                                driverNameId + " is not a member of the ComponentID enumeration.");
                            HPDIntegratedInstallerLogger.Logger.Info(
                                "WizardInstallationBaseVM:GetDriversToInstall() ---> There is an exception: " +
                                ex.Message);
                        }

                        // Every component that was built but not returned is disposed here,
                        // whether it was skipped, a duplicate or failed to parse.
                        if (!componentsToReturn.Contains(driverComponent))
                        {
                            driverComponent.Dispose();
                        }
                    }
                }
            }

            // Apps come from the installation manager's list of app ids, not from what is
            // installed. ExistApp then filters to those present on the machine.
            foreach (string appId in this.CurrentInstallationManager.GetAppsIdsToInstall())
            {
                InstallConfigurationBase appComponent = new InstallAppConfigurationVM();
                {
                    appComponent.IsSelected = true;
                    appComponent.IsInstalled = false;
                    appComponent.Mandatory = false;
                    try
                    {
                        // As with drivers, an unknown id throws ArgumentException, which is
                        // logged, and the unadded component is disposed below.
                        appComponent.Id = (ComponentId)Enum.Parse(typeof(ComponentId), appId);
                        OsIdApp appConfig = this.CurrentInstallationManager.SelectAnyAppIdFromConfigFile(appId);
                        // Without a configuration entry, the component keeps empty paths and
                        // descriptions, yet it still goes through the installed-version check.
                        if (appConfig != null)
                        {
                            appComponent.FilePath = appConfig.InstallerPath;
                            appComponent.InstallerArgs = appConfig.InstallerArguments;
                            appComponent.FeatureSize = appConfig.FeatureSizeMB;
                            appComponent.RegistryEntry = appConfig.RegistryEntry;
                            appComponent.OSType = appConfig.OSType;
                            appComponent.Uninstall = appConfig.Uninstall;
                            appComponent.UninstallCommand = appConfig.UninstallCommand;
                            appComponent.RegisterInstallation = appConfig.RegisterInstallation;
                            appComponent.VersionNumber = appConfig.VersionNumber;
                            appComponent.TypeOfProcess = HPDIITypeOfProcess.Upgrade;
                            appComponent.Title =
                              GetDescription(appId, DescriptionType.Title, appComponent);
                            appComponent.ShortDescription =
                                GetDescription(appId, DescriptionType.ShortDescription, appComponent);
                            appComponent.LongDescription =
                                GetDescription(appId, DescriptionType.LongDescription, appComponent);
                        }

                        // Get current version installed.
                        if (this.ExistApp(appComponent, out appVersionInstalled))
                        {
                            // The available version is taken from the first installed model whose
                            // configuration lists this app.
                            InstallConfigurationBase availableComponent = driverNameKeys
                                .Select(key => WizardInstallationBase.FindSkuInConfigFile(key))
                                .Where(sku => sku != null)
                                .SelectMany(sku => this.GetAppsToInstall(sku))
                                .Where(x => x.Id == appComponent.Id).FirstOrDefault();
                            // If no installed model lists the app, versionAvailable stays empty.
                            string versionAvailable = string.Empty;
                            if (availableComponent != null)
                            {
                                versionAvailable = availableComponent.VersionNumber;
                            }

                            // Unlike the driver loop, apps are not checked for a duplicate Id
                            // before being added.
                            if (HPDesignjetVersion.IsNewVersionAvailable(appVersionInstalled, versionAvailable))
                            {
                                appComponent.FeatureSelected += this.OnFeatureSizeChecked;
                                appComponent.FilePath = availableComponent.FilePath;
                                appComponent.VersionNumber = availableComponent.VersionNumber;
                                componentsToReturn.Add(appComponent);
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info(
                            "WizardMaintenanceInstallationVM:GetDriversToUninstall() ---> The Driver id " +
                            appId + " is not a member of the ComponentID enumeration.");
                        HPDIntegratedInstallerLogger.Logger.Info(
                            "WizardInstallationBaseVM:GetDriversToInstall() ---> There is an exception: " +
                            ex.Message);
                    }

                    // Apps that are not installed, have no newer version, or failed to parse are
                    // disposed here.
                    if (!componentsToReturn.Contains(appComponent))
                    {
                        appComponent.Dispose();
                    }
                }
            }

            // The final list is sorted by Id across drivers and apps together. OrderBy is stable,
            // so equal Ids keep the order they were added in.
            return componentsToReturn.OrderBy(component => component.Id).ToList();
        }

        /// <summary>
        /// Cuts a driver name before its PDF or V4 marker, so the remainder can be used as a key
        /// for finding the SKU in the configuration.
        /// </summary>
        private string CleanDriverName(string driverName)
        {
            string result = driverName;
            int driverVersionPosition = 0;
            // PDF is checked first, so a name containing both markers is cut at PDF.
            if (driverName.Contains("PDF"))
            {
                driverVersionPosition = driverName.IndexOf("PDF");
            }
            else if (driverName.Contains("V4"))
            {
                driverVersionPosition = driverName.IndexOf("V4");
            }

            // A marker at position 0, or no marker at all, leaves the name unchanged.
            if (driverVersionPosition > 0)
            {
                // Remove drops the character just before the marker as well. For example, "Plotter
                // X PDF" has the marker at index 10 and Remove(9) gives "Plotter X".
                result = driverName.Remove(driverVersionPosition - 1);
            }

            return result;
        }

        #endregion PRIVATE METHODS
    }
}
