/*
 * Abstract WPF view-model base for a printer software installation wizard. It holds the bindable
 * state of the wizard pages, finds printers, and builds the installable driver, app and Icc
 * components from the local configuration and a remote software catalog. It also sorts finished
 * components into result lists that feed the final page and the process exit code. Data moves from
 * StartDiscoverPrinters, which sets SelectedPrinter, to StartComponentsToInstall, which fills
 * Components through the derived GetComponentsToInstall and then runs GetPromotionsToDisplay,
 * whose list StartCarrousel rotates. After a run the Filter methods rebuild the result lists from
 * ComponentsSelected, and SetExitCode reads their counts. Many properties are auto-properties or
 * computed getters that raise no notification, so UpdateVisualElements must follow changes to
 * them; the two static flags are shared by every instance.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Microsoft.Win32;

    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettingsLocalization;
    using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Helpers;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Installation;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces;

    /// <summary>
    /// Wizard installation view model.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed")]
         public abstract class WizardInstallationBase : ViewModelBase
    {
        /// <summary>
        /// Simple member for a newly checked software.
        /// </summary>
        public static bool newSoftwareChecked;

        /// <summary>
        /// Gets the title.
        /// </summary>
        private string title = string.Empty;

        /// <summary>
        /// Simple member object before feature selected event.
        /// </summary>
        private InstallConfigurationBase senderLastObject;

        /// <summary>
        /// Backing fields for the bindable properties below. Each setter that uses one raises
        /// OnPropertyChanged with the property name as a string literal, so renaming a property
        /// means updating that literal as well, or the view stops refreshing.
        /// </summary>
        private bool processing;
        private bool processingError;
        private bool isPrinterRequiredByIP;
        /// <summary>
        /// The wizard opens with the first step marked selected; StartVisualElements later clears
        /// all three step flags before a derived class picks the current one.
        /// </summary>
        private bool firstStepIsSelected = true;
        private bool secondStepIsSelected;
        private bool finishStepIsSelected;
        private bool foundPrinterIsChecked;
        private bool networkConnectIsChecked;
        /// <summary>
        /// Continue and Next start disabled and are turned on by selection logic (host text,
        /// print-to-file, component selection); Close below starts enabled.
        /// </summary>
        private bool isEnabledContinueButton;
        private bool isEnabledNextButton;
        private bool isEnabledSecondaryNextButton;
        private bool isEnabledCloseButton = true;
        private bool isVisibleCarrousel;
        private bool printToFileIsChecked;
        private bool uninstallAllSoftwareIsChecked;
        private bool addPrinterManuallyIsChecked;
        private bool addPrinterUsbIsChecked;
        private bool searchPrinterAgainIsChecked;
        private bool machanIsActivated;
        private bool hpsaIsActivated;
        private bool smartAppIsActivated;
        private bool machanIsSelected;
        private bool hpsaIsSelected;
        private bool smartAppIsSelected;
        /// <summary>
        /// Rewritten on every read of FreeDiskSpace, so it only holds the last formatted text and
        /// is not a cache.
        /// </summary>
        private string freeDiskSpace = string.Empty;
        private string requiredSpace = string.Empty;
        private string hostNameOrIPPrinter = string.Empty;
        private string welcomeTitle = string.Empty;
        /// <summary>
        /// Field initializers run before the constructor body, so this resolves the string service
        /// on its own and formats the ready-to-print sentence with an empty name until a printer or
        /// model assigns CelebrationTitle.
        /// </summary>
        private string celebrationTitle = string.Format(CultureInfo.InvariantCulture, ServiceLocator.GetService<ILiteralStringLocator>().GetStringNames("litPrinterReadyToPrint"), string.Empty);
        private string indexStep = string.Empty;
        /// <summary>
        /// Starts at 1 and is changed only through the protected setter of
        /// NumberOfComponentsInstalled, which raises no notification.
        /// </summary>
        private int numberOfComponentsInstalled = 1;
        /// <summary>
        /// Index into carrouselIdPromotionList of the promotion the next timer tick shows; starts
        /// at 0 and wraps back to 0 after the last entry.
        /// </summary>
        private int switcher;
        private DevicePrinter selectedPrinter;
        private SKUConfigurationData selectedModel;
        private ILiteralStringLocator locator;
        private UserControl stepOneView;
        private UserControl stepTwoView;
        private UserControl stepFinishView;
        private INavigationController controller;
        private PromotionConfiguration machanConfiguration;
        private PromotionConfiguration hpsaConfiguration;
        private PromotionConfiguration smartAppConfiguration;
        private ICommand navigateNextPageCommand;
        private ICommand navigateBackPageCommand;
        private RelayCommand openNavigationCommand;
        /// <summary>
        /// Null until StartCarrousel creates it; that null check is what keeps the carrousel from
        /// being started twice on one instance.
        /// </summary>
        private DispatcherTimer backgroundUpdateTimer;
        /// <summary>
        /// One installation manager per view model, exposed to derived classes as
        /// CurrentInstallationManager and used by ExistAppAndCheckVersionNumber.
        /// </summary>
        private InstallationManager installationManager = new InstallationManager();
        /// <summary>
        /// Cleared at the start of every discovery run and replaced wholesale by most discovery
        /// branches, so no reference to the old collection should be kept.
        /// </summary>
        private ICollection<DevicePrinter> printersList = new Collection<DevicePrinter>();
        private ICollection<InstallConfigurationBase> components = new Collection<InstallConfigurationBase>();
        /// <summary>
        /// Rebuilt by FilterComponentsSelected from the selected entries of Components; every
        /// result filter below reads from this list, not from Components.
        /// </summary>
        private ICollection<InstallConfigurationBase> componentsSelected = new Collection<InstallConfigurationBase>();
        /// <summary>
        /// Result lists, each cleared and refilled by its matching Filter method; the IsVisible
        /// getters and SetExitCode read only their counts.
        /// </summary>
        private ICollection<InstallConfigurationBase> componentsReadyInstalled = new Collection<InstallConfigurationBase>();
        private ICollection<InstallConfigurationBase> componentsFailInstalled = new Collection<InstallConfigurationBase>();
        private ICollection<InstallConfigurationBase> componentsCanceledByInstallation = new Collection<InstallConfigurationBase>();
        private ICollection<InstallConfigurationBase> componentsCancelledByUser = new Collection<InstallConfigurationBase>();
        private ICollection<InstallConfigurationBase> componentsReadyUninstalled = new Collection<InstallConfigurationBase>();
        /// <summary>
        /// Feeds IsVisibleRestartMessage: nonempty when at least one app, as opposed to a driver,
        /// finished its process.
        /// </summary>
        private ICollection<InstallConfigurationBase> appsReadyUninstalled = new Collection<InstallConfigurationBase>();
        private ICollection<InstallConfigurationBase> componentsFailUninstalled = new Collection<InstallConfigurationBase>();
        private ICollection<InstallConfigurationBase> driversReadyInstalled = new Collection<InstallConfigurationBase>();
        /// <summary>
        /// Promotion types in carrousel order, appended by GetPromotionsToDisplay and read by
        /// StartCarrousel and each timer tick.
        /// </summary>
        private IList<HPDIIPromotionType> carrouselIdPromotionList = new List<HPDIIPromotionType>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardInstallationBase"/> class.
        /// </summary>
        protected WizardInstallationBase()
        {
            // The field has no initializer, so at construction this always resolves the string
            // locator from the service locator; derived classes may replace it later through the
            // Locator property.
            if (this.locator == null)
            {
                this.locator = ServiceLocator.GetService<ILiteralStringLocator>();
            }

            // The title is computed once here from the localization data, so later changes to the
            // product name or language do not reach Title, whose getter only returns this field.
            this.title = GetTitleLocalization();
        }

        /// <summary>
        ///  Occurs when CloseWizardWindow event.
        /// </summary>
        public event EventHandler<EventArgs> CloseWizardWindow;

        /// <summary>
        /// Gets the HP image path.
        /// </summary>
        public static string HpImagePath
        {
            get { return "/Resources/Images/HP_Blue_Logo.ico"; }
        }
        /// <summary>
        /// Gets the printer image path.
        /// </summary>
        public static string PrinterImage
        {
            get { return "/Resources/Images/GenericPrinter.png"; }
        }

        /// <summary>
        /// Gets a value indicating whether MachanIsActivated.
        /// </summary>       
        public bool MachanIsActivated
        {
            get
            {
                return this.machanIsActivated;
            }

            set
            {
                // Set to true by GetPromotionsToDisplay once the Machan promotion is supported and
                // present among Components; the HPSA and SmartApp flags below follow the same
                // pattern.
                this.machanIsActivated = value;
                this.OnPropertyChanged("MachanIsActivated");
            }
        }

        /// <summary>
        /// Gets a value indicating whether HpsaIsActivated.
        /// </summary> 
        public bool HpsaIsActivated
        {
            get
            {
                return this.hpsaIsActivated;
            }

            set
            {
                this.hpsaIsActivated = value;
                this.OnPropertyChanged("HpsaIsActivated");
            }
        }

        /// <summary>
        /// Gets a value indicating whether SmartAppIsActivated.
        /// </summary> 
        public bool SmartAppIsActivated
        {
            get
            {
                return this.smartAppIsActivated;
            }

            set
            {
                this.smartAppIsActivated = value;
                this.OnPropertyChanged("SmartAppIsActivated");
            }
        }

        /// <summary>
        /// Gets a value indicating whether MachanIsSelected.
        /// </summary>
        public bool MachanIsSelected
        {
            get
            {
                return this.machanIsSelected;
            }

            set
            {
                // Only ever set to true by StartCarrousel and the timer tick shown here; nothing
                // in this class sets it back to false, so the view decides how the three selected
                // flags exclude each other.
                this.machanIsSelected = value;
                this.OnPropertyChanged("MachanIsSelected");
            }
        }

        /// <summary>
        /// Gets a value indicating whether HpsaIsSelected.
        /// </summary>
        public bool HpsaIsSelected
        {
            get
            {
                return this.hpsaIsSelected;
            }

            set
            {
                this.hpsaIsSelected = value;
                this.OnPropertyChanged("HpsaIsSelected");
            }
        }

        /// <summary>
        /// Gets a value indicating whether SmartAppIsSelected.
        /// </summary>
        public bool SmartAppIsSelected
        {
            get
            {
                return this.smartAppIsSelected;
            }

            set
            {
                this.smartAppIsSelected = value;
                this.OnPropertyChanged("SmartAppIsSelected");
            }
        }

        /// <summary>
        /// Gets the models of the configuration file.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method doesn't require to be static.")]
        public ICollection<SKUConfigurationData> Models
        {
            get
            {
                // Builds a new collection on every read by copying the configured SKU list, so
                // callers can't alter the configuration through it and each refresh of "Models"
                // re-reads the current list.
                ICollection<SKUConfigurationData> models = new Collection<SKUConfigurationData>();

                foreach (SKUConfigurationData model in ConfigManager.ConfigData.SKUConfigurationList)
                {
                    models.Add(model);
                }

                return models;
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title
        {
            get { return this.title; }
        }

        /// <summary>
        /// Gets or sets the StepOneView.
        /// </summary>
        public UserControl StepOneView
        {
          get
            {
                return this.stepOneView;
            }

            set
            {
                this.stepOneView = value;
                this.OnPropertyChanged("StepOneView");
            }
        }

        /// <summary>
        /// Gets or sets the value of the visual element StepTwoView.
        /// </summary>
        public UserControl StepTwoView
        {
            get
            {
                return this.stepTwoView;
            }

            set
            {
                this.stepTwoView = value;
                this.OnPropertyChanged("StepTwoView");
            }
        }

        /// <summary>
        /// Gets or sets the value of the visual element StepFinishView.
        /// </summary>
        public UserControl StepFinishView
        {
          get
            {
                return this.stepFinishView;
            }

            set
            {
                this.stepFinishView = value;
                this.OnPropertyChanged("StepFinishView");
            }
        }

        /// <summary>
        /// Gets or sets the value of the printer selected.
        /// </summary>
        public DevicePrinter SelectedPrinter
        {
            get
            {
                return this.selectedPrinter;
            }

            set
            {
                // A null value leaves the current printer in place but still raises the change
                // notification below, so when StartDiscoverPrinters assigns the first entry of an
                // empty list the earlier selection stays.
                if (value != null)
                {
                    this.selectedPrinter = value;
                    // Marks the new printer selected; the IsSelected flag of a previously selected
                    // printer is not cleared here.
                    this.selectedPrinter.IsSelected = true;

                    // Fills the display name from the SKU configuration only when the printer has
                    // none; Exists guards against no match before Single, but Single still throws
                    // if two SKUs share the name ignoring case.
                    if (this.selectedPrinter.NameToDisplay == null && ConfigManager.ConfigData.SKUConfigurationList.Exists(device => device.SkuName.Equals(this.selectedPrinter.Model, StringComparison.OrdinalIgnoreCase)))
                    {
                        string nameToDisplay = ConfigManager.ConfigData.SKUConfigurationList.Single(x => x.SkuName.Equals(this.selectedPrinter.Model, StringComparison.OrdinalIgnoreCase)).NameToDisplay;
                        if (!string.IsNullOrEmpty(nameToDisplay))
                        {
                            this.selectedPrinter.NameToDisplay = nameToDisplay;
                        }
                    }

                    // Both setters wrap the name in localized sentences, so the two titles hold
                    // formatted text, not the bare name; a null display name is formatted as an
                    // empty argument.
                    this.WelcomeTitle = this.selectedPrinter.NameToDisplay;
                    this.CelebrationTitle = this.selectedPrinter.NameToDisplay;
                }

                this.OnPropertyChanged("SelectedPrinter");
            }
        }

        /// <summary>
        /// Gets or sets the WelcomeTitle.
        /// </summary>
        public string WelcomeTitle
        {
            get
            {
                return this.welcomeTitle;
            }

            set
            {
                // Stores the finished sentence, so reading WelcomeTitle and assigning it back
                // would nest one sentence in another; assign only a printer name.
                this.welcomeTitle = string.Format(CultureInfo.InvariantCulture, ServiceLocator.GetService<ILiteralStringLocator>().GetStringNames("litPrinterHasBeenFound"), value);
                this.OnPropertyChanged("WelcomeTitle");
            }
        }

        /// <summary>
        /// Gets or sets the CelebrationTitle.
        /// </summary>
        public string CelebrationTitle
        {
            get
            {
                return this.celebrationTitle;
            }

            set
            {
                // Example: with a pattern such as "{0} is ready" and value "Model A", the stored
                // title is "Model A is ready"; the setter reformats on each assignment.
                this.celebrationTitle = string.Format(
                     CultureInfo.InvariantCulture,
                     ServiceLocator.GetService<ILiteralStringLocator>().GetStringNames("litPrinterReadyToPrint"),
                     value);
                this.OnPropertyChanged("CelebrationTitle");
            }
        }

        /// <summary>
        /// Gets or sets the value of the visual element selected model.
        /// </summary>
        public SKUConfigurationData SelectedModel
        {
            get
            {
                return this.selectedModel;
            }

            set
            {
                // Null is ignored without any notification, so when PrintToFileIsChecked assigns
                // FirstOrDefault of an empty model list, SelectedModel stays null.
                if (value != null)
                {
                    this.selectedModel = value;
                    // Overwrites any celebration title set from SelectedPrinter; whichever of the
                    // two was assigned last decides the text.
                    this.CelebrationTitle = this.selectedModel.NameToDisplay;
                    this.OnPropertyChanged("SelectedModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Printers list.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "it is necesary")]
        public ICollection<DevicePrinter> PrintersList
        {
            get
            {
                return this.printersList;
            }

            protected set
            {
                // Raises no notification; UpdateVisualElements raises "PrintersList" for the view
                // after discovery.
                this.printersList = value;
            }
        }

        /// <summary>
        /// Gets the id promotions list.
        /// </summary>
        public IList<HPDIIPromotionType> CarrouselIdPromotionList
        {
            get
            {
                return this.carrouselIdPromotionList;
            }
        }

        /// <summary>
        /// Gets or sets the machan configuration.
        /// </summary>
        public PromotionConfiguration MachanConfiguration
        {
            get
            {
                return this.machanConfiguration;
            }

            set
            {
                this.machanConfiguration = value;
                this.OnPropertyChanged("MachanConfiguration");
            }
        }

        /// <summary>
        /// Gets or sets the hpsa configuration.
        /// </summary>
        public PromotionConfiguration HpsaConfiguration
        {
            get
            {
                return this.hpsaConfiguration;
            }

            set
            {
                this.hpsaConfiguration = value;
                this.OnPropertyChanged("HpsaConfiguration");
            }
        }

        /// <summary>
        /// Gets or sets the Hp Print Diagnostics configuration.
        /// </summary>
        public PromotionConfiguration SmartAppConfiguration
        {
            get
            {
                return this.smartAppConfiguration;
            }

            set
            {
                this.smartAppConfiguration = value;
                this.OnPropertyChanged("SmartAppConfiguration");
            }
        }


        /// <summary>
        ///  Gets or sets the Components
        /// </summary>        
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "it is necesary")]
        public ICollection<InstallConfigurationBase> Components
        {
            get
            {
                return this.components;
            }

            protected set
            {
                // Setting a new collection notifies the view, but adding to or clearing the
                // existing collection does not.
                this.components = value;
                this.OnPropertyChanged("Components");
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsSelected
        /// </summary>
        public ICollection<InstallConfigurationBase> ComponentsSelected
        {
            get
            {
                return this.componentsSelected;
            }
        }

        /// <summary>
        ///  Gets or sets the number components selected to install o uninstall.
        /// </summary>
        public int NumberOfComponentsSelected
        {
            // Read live from the selection list, so it only changes after FilterComponentsSelected
            // and only reaches the view when "ComponentsSelected" or this name is raised by the
            // derived class.
            get { return this.componentsSelected.Count; }
        }

        /// <summary>
        ///  Gets or sets the number components installed.
        /// </summary>
        public int NumberOfComponentsInstalled
        {
            get
            {
                return this.numberOfComponentsInstalled;
            }
            
            protected set
            {
                // No notification is raised when this changes.
                this.numberOfComponentsInstalled = value;
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsReadyInstalled
        /// </summary>
        public ICollection<InstallConfigurationBase> ComponentsReadyInstalled
        {
            get
            {
                return this.componentsReadyInstalled;
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsFailInstalled
        /// </summary>
        public ICollection<InstallConfigurationBase> ComponentsFailInstalled
        {
            get
            {
                return this.componentsFailInstalled;
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsCanceledByInstallation
        /// </summary>
        public ICollection<InstallConfigurationBase> ComponentsCanceledByInstallation
        {
            get
            {
                return this.componentsCanceledByInstallation;
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsCancelledByUser
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Cancelled", Justification = "Cancelled is correct spelling in en-uk")]
        public ICollection<InstallConfigurationBase> ComponentsCancelledByUser
        {
            get
            {
                return this.componentsCancelledByUser;
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsReadyUninstalled
        /// </summary>
        public ICollection<InstallConfigurationBase> ComponentsReadyUninstalled
        {
            get
            {
                return this.componentsReadyUninstalled;
            }
        }

        /// <summary>
        ///  Gets or sets the ComponentsFailUninstalled
        /// </summary>
        public ICollection<InstallConfigurationBase> ComponentsFailUninstalled
        {
            get
            {
                return this.componentsFailUninstalled;
            }
        }

        /// <summary>
        ///  Gets or sets the DriversReadyInstalled
        /// </summary>
        public ICollection<InstallConfigurationBase> DriversReadyInstalled
        {
            get
            {
                return this.driversReadyInstalled;
            }
        }

        /// <summary>
        ///  Gets or sets the IsVisibleReadyMessage
        /// </summary>
        public bool IsVisibleReadyMessage
        {
            // These message flags are computed from the live result lists and never notify by
            // themselves; UpdateVisualElements raises their names after the Filter methods run.
            get { return this.componentsReadyInstalled.Count > 0; }
        }

        /// <summary>
        ///  Gets or sets the IsVisibleFailMessage
        /// </summary>
        public bool IsVisibleFailMessage
        {
            get { return this.componentsFailInstalled.Count > 0; }
        }

        /// <summary>
        ///  Gets or sets the IsVisibleCancelInstallationMessage
        /// </summary>
        public bool IsVisibleCancelInstallationMessage
        {
            get { return this.componentsCanceledByInstallation.Count > 0; }
        }

        /// <summary>
        ///  Gets or sets the IsVisibleReadyMessageUninstallation
        /// </summary>
        public bool IsVisibleReadyMessageUninstallation
        {
            get { return this.componentsReadyUninstalled.Count > 0; }
        }

        /// <summary>
        ///  Gets or sets the IsVisibleFailMessageUninstallation
        /// </summary>
        public bool IsVisibleFailMessageUninstallation
        {
            get { return this.componentsFailUninstalled.Count > 0; }
        }
        /// <summary>
        ///  Gets or sets the IsVisibleCancelledMessage
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Cancelled", Justification = "Cancelled is correct spelling in en-uk")]
        public bool IsVisibleCancelledMessage
        {
            get { return this.componentsCancelledByUser.Count > 0; }
        }

        /// <summary>
        ///  Gets or sets the IsVisibleRestartMessage
        /// </summary>
        public bool IsVisibleRestartMessage
        {
            // True when at least one app, not only a driver, is in the ready list built by
            // FilterAppsReadyUninstalled.
            get { return this.appsReadyUninstalled.Count > 0; }
        }

        /// <summary>
        /// Gets or sets the value of the visual elements IsProcessing.
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return this.processing;
            }
            
            set
            {
                this.processing = value;
                this.OnPropertyChanged("IsProcessing");
            }
        }

        /// <summary>
        /// Gets or sets the value of the visual elements IsProcessingError.
        /// </summary>
        public bool IsProcessingError
        {
            get
            {
                return this.processingError;
            }

            set
            {
                this.processingError = value;
                this.OnPropertyChanged("IsProcessingError");
            }
        }

        /// <summary>
        /// Gets or sets the value of the visual element IsPrinterRequiredByIP.
        /// </summary>
        public bool IsPrinterRequiredByIP
        {
            get
            {
                return this.isPrinterRequiredByIP;
            }

            set
            {
                this.isPrinterRequiredByIP = value;
                this.OnPropertyChanged("IsPrinterRequiredByIP");
            }
        }

        /// <summary>
        /// Gets or sets the FirstStepIsSelected.
        /// </summary>
        public bool FirstStepIsSelected
        {
            get
            {
                return this.firstStepIsSelected;
            }

            set
            {
                this.firstStepIsSelected = value;
                this.OnPropertyChanged("FirstStepIsSelected");
            }
        }

        /// <summary>
        /// Gets or sets the SecondStepIsSelected.
        /// </summary>
        public bool SecondStepIsSelected
        {
            get
            {
                return this.secondStepIsSelected;
            }

            set
            {
                this.secondStepIsSelected = value;
                this.OnPropertyChanged("SecondStepIsSelected");
            }
        }

        /// <summary>
        /// Gets or sets the FinishStepIsSelected.
        /// </summary>
        public bool FinishStepIsSelected
        {
            get
            {
                return this.finishStepIsSelected;
            }

            set
            {
                this.finishStepIsSelected = value;
                this.OnPropertyChanged("FinishStepIsSelected");
            }
        }

        /// <summary>
        /// Gets the free disk space in the system.
        /// </summary>
        public string FreeDiskSpace
        {
            get
            {
                // Queried fresh on every read and not notified. Example: 12.3456 GB free is
                // formatted with the current culture as "12.35" and followed by a space and the
                // localized GB unit.
                var hPDesignjetDiskSpace = new HPDesignjetDiskSpace();
                this.freeDiskSpace = string.Format(
                        CultureInfo.CurrentCulture, 
                        "{0:0.##}", 
                        hPDesignjetDiskSpace.GetFreeSpace(HPDesignjetDiskUnit.GigaBytes)) 
                    + " "
                    + this.locator.GetStringNames("litGB");
                
                return this.freeDiskSpace;
            }
        }

        /// <summary>
        /// Gets or sets the required disk space in the system.
        /// </summary>
        public string RequiredSpace
        {
            get
            {
                return this.requiredSpace;
            }

            set
            {
                this.requiredSpace = value;
                this.OnPropertyChanged("RequiredSpace");
            }
        }

        /// <summary>
        /// Gets or sets the foundPrinterCheckBox IsChecked.
        /// </summary>
        public bool FoundPrinterIsChecked
        {
            get
            {
                return this.foundPrinterIsChecked;
            }

            set
            {
                // Checking this option selects network discovery; unchecking it changes nothing
                // but the flag.
                this.foundPrinterIsChecked = value;
                if (this.foundPrinterIsChecked)
                {
                    // This runs the PrintToFileIsChecked setter with false, and that setter only
                    // cross-updates in its true branch, so the two setters never call each other
                    // endlessly.
                    this.PrintToFileIsChecked = false;
                    this.DiscoveryType = HPDiscoveryType.ByReception;
                }
                
                this.OnPropertyChanged("FoundPrinterIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the networkConnectCheckBox IsChecked.
        /// </summary>
        public bool NetworkConnectIsChecked
        {
            get
            {
                return this.networkConnectIsChecked;
            }

            set
            {
                this.networkConnectIsChecked = value;
                if (this.networkConnectIsChecked)
                {
                    // Next is enabled only when a host name or IP is already typed;
                    // CheckIsNotEmptyTextBox reads Length directly, so the text must not be null.
                    this.IsEnabledNextButton = this.CheckIsNotEmptyTextBox(this.HostNameOrIPPrinter);
                    this.DiscoveryType = HPDiscoveryType.ByIP;
                }

                this.OnPropertyChanged("NetworkConnectIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the string for hostname or IP printer.
        /// </summary>
        public string HostNameOrIPPrinter
        {
            get
            {
                return this.hostNameOrIPPrinter;
            }

            set
            {
                this.hostNameOrIPPrinter = value;
                this.IsEnabledNextButton = this.DiscoveryType != HPDiscoveryType.ValidateIp && this.CheckIsNotEmptyTextBox(this.hostNameOrIPPrinter) ? true : false;
                this.OnPropertyChanged("HostNameOrIPPrinter");
            }
        }

        /// <summary>
        /// Gets or sets the isEnabledContinueButton.
        /// </summary>
        public bool IsEnabledContinueButton
        {
            get
            {
                return this.isEnabledContinueButton;
            }

            set
            {
                this.isEnabledContinueButton = value;
                this.OnPropertyChanged("IsEnabledContinueButton");
            }
        }

        /// <summary>
        /// Gets or sets the isEnabledNextButton.
        /// </summary>
        public bool IsEnabledNextButton
        {
            get
            {
                return this.isEnabledNextButton;
            }

            set
            {
                this.isEnabledNextButton = value;
                this.OnPropertyChanged("IsEnabledNextButton");
            }
        }

        /// <summary>
        /// Gets or sets the isEnabledSecondaryNextButton.
        /// </summary>
        public bool IsEnabledSecondaryNextButton
        {
            get
            {
                return this.isEnabledSecondaryNextButton;
            }

            set
            {
                this.isEnabledSecondaryNextButton = value;
                this.OnPropertyChanged("IsEnabledSecondaryNextButton");
            }
        }

        /// <summary>
        /// Gets or sets the IsEnabledCloseButton.
        /// </summary>
        public bool IsEnabledCloseButton
        {
            get
            {
                return this.isEnabledCloseButton;
            }

            set
            {
                this.isEnabledCloseButton = value;
                this.OnPropertyChanged("IsEnabledCloseButton");
            }
        }

        /// <summary>
        /// Gets or sets the IsVisibleCarrousel.
        /// </summary>
        public bool IsVisibleCarrousel
        {
            get
            {
                return this.isVisibleCarrousel;
            }

            set
            {
                this.isVisibleCarrousel = value;
                this.OnPropertyChanged("IsVisibleCarrousel");
            }
        }

        /// <summary>
        /// Gets or sets the value of the visual element isVisibleHelpButton.
        /// </summary>
        public bool IsVisibleHelpButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element isVisibleBackButton.
        /// </summary>
        public bool IsVisibleBackButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleNextButton.
        /// </summary>
        public bool IsVisibleNextButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleContinueButton.
        /// </summary>
        public bool IsVisibleContinueButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleCloseButton.
        /// </summary>
        public bool IsVisibleCloseButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleFinishButton.
        /// </summary>
        public bool IsVisibleFinishButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element isVisibleSecondaryFinishButton.
        /// </summary>
        public bool IsVisibleSecondaryFinishButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual elements IsVisibleSecondaryNextButton.
        /// </summary>
        public bool IsVisibleSecondaryNextButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleDownloadButton.
        /// </summary>
        public bool IsVisibleDownloadButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleRegisterButton.
        /// </summary>
        public bool IsVisibleRegisterButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element IsVisibleSpaceRequiredTextBlock.
        /// </summary>
        public bool IsVisibleSpaceRequiredTextBlock { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element ProgressBarIsVisible.
        /// </summary>
        public bool ProgressBarIsVisible { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element PrinterItemsControl.
        /// </summary>
        public bool PrinterListIsEnable { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element PrintToFileIsChecked.
        /// </summary>
        public bool PrintToFileIsChecked
        {
            get
            {
                return this.printToFileIsChecked;
            }

            set
            {
                this.printToFileIsChecked = value;
                if (this.printToFileIsChecked)
                {
                    // Print to file and the found-printer option exclude each other; Next is
                    // enabled at once because a model list replaces discovery here.
                    this.FoundPrinterIsChecked = false;
                    this.IsEnabledNextButton = true;

                    if (this.SelectedModel == null)
                    {
                        // Defaults the model to the first configured SKU only when none was
                        // chosen; an empty SKU list leaves SelectedModel null.
                        this.SelectedModel = this.Models.FirstOrDefault();
                    }
                }

                // Models is a computed getter with no notification of its own, so it is refreshed
                // here whenever this option changes, on both true and false.
                this.OnPropertyChanged("Models");
                this.OnPropertyChanged("PrintToFileIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the UninstallAllSoftwareIsChecked.
        /// </summary>
        public bool UninstallAllSoftwareIsChecked
        {
            get
            {
                return this.uninstallAllSoftwareIsChecked;
            }

            set
            {
                this.uninstallAllSoftwareIsChecked = value;
                this.OnPropertyChanged("UninstallAllSoftwareIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the NotFoundPrinterIsChecked of uservalidationcontrol.
        /// </summary>
        public bool NotFoundPrinterIsChecked { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element isVisibleHelpMeOneRadioButton.
        /// </summary>
        public bool IsVisibleHelpMeOneRadioButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element isVisibleHelpMeTwoRadioButton.
        /// </summary>
        public bool IsVisibleHelpMeTwoRadioButton { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element isVisiblePrinterNotFoundTextBlock.
        /// </summary>
        public bool IsVisiblePrinterNotFoundTextBlock { get; set; }

        /// <summary>
        /// Gets or sets the value of the visual element isVisiblePrinterNotFoundStartWindowTextBlock.
        /// </summary>
        public bool IsVisiblePrinterNotFoundStartWindowTextBlock { get; set; }

        /// <summary>
        /// Gets or sets the addPrinterManuallyCheckBox IsChecked.
        /// </summary>
        public bool AddPrinterManuallyIsChecked
        {
            get
            {
                return this.addPrinterManuallyIsChecked;
            }

            set
            {
                this.addPrinterManuallyIsChecked = value;
                this.OnPropertyChanged("AddPrinterManuallyIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the value of the radio button bool.
        /// </summary>
        public bool AddPrinterUsbIsChecked
        {
            get
            {
                return this.addPrinterUsbIsChecked;
            }

            set
            {
                this.addPrinterUsbIsChecked = value;
                this.OnPropertyChanged("AddPrinterUsbIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the value of the radio button bool.
        /// </summary>
        public bool SearchPrinterAgainIsChecked
        {
            get
            {
                return this.searchPrinterAgainIsChecked;
            }

            set
            {
                this.searchPrinterAgainIsChecked = value;
                this.OnPropertyChanged("SearchPrinterAgainIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the step label to display.
        /// </summary>
        public string IndexStep
        {
            get
            {
                return this.indexStep;
            }
            
            set
            {
                this.indexStep = value;
                this.OnPropertyChanged("IndexStep");
            }
        }

        /// <summary>
        /// Gets or sets the flag that determine if is basic or Maintenance installation.
        /// </summary>
        public bool IsBasicInstallationSelected { get; set; }

        /// <summary>
        /// Gets or sets the value of the radio button bool.
        /// </summary>
        public bool HelpMeIsChecked { get; set; }

        /// <summary>
        /// Gets or sets the DiscoveryType.
        /// </summary>
        public HPDiscoveryType DiscoveryType { get; set; } 

        /// <summary>
        /// Gets or sets the value of the enumerator progress.
        /// </summary>
        public HPDIIInstallationProcess InstallationProcess { get; set; }

        /// <summary>
        /// Gets or sets the value of the enumerator select wizard.
        /// </summary>
        public HPDIIStepWizard SelectWizard { get; set; }

        /// <summary>
        /// Gets or sets the isInstallingInProgress boolean.
        /// </summary>
        public bool IsInstallingInProgress { get; set; }

        /// <summary>
        /// Gets or sets the isUninstallingInProgress boolean.
        /// </summary>
        public bool IsUninstallingInProgress { get; set; }

        /// <summary>
        /// Gets or sets the isCloseButtonClicked boolean.
        /// </summary>
        public bool IsCloseButtonClicked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsPrinterAddedByUsb flag.
        /// </summary>
        public bool IsPrinterAddedByUsb { get; set; }

        #region Commands

        /// <summary>
        /// Gets the navigate to Next Page. 
        /// </summary>
        public ICommand NavigateNextPageCommand
        { 
            get
            { 
                // Created lazily on first read and cached, so the view always binds to the same
                // command instance; the action defers to the derived SelectNextPage and ignores
                // the command parameter.
                if (this.navigateNextPageCommand == null)
                {
                    this.navigateNextPageCommand = new RelayCommand(
                        param =>
                        {
                            this.SelectNextPage();
                        });
                }
                return this.navigateNextPageCommand;
            }
        }

        /// <summary>
        /// Gets the navigate to Back Page. 
        /// </summary>
        public ICommand NavigateBackPageCommand
        {
            get
            {
                // Same lazy pattern as the next-page command, deferring to the derived
                // SelectBackPage.
                if (this.navigateBackPageCommand == null)
                {
                    this.navigateBackPageCommand = new RelayCommand(
                        param =>
                        {
                            this.SelectBackPage();
                        });
                }
                return this.navigateBackPageCommand;
            }
        }

        #endregion

        /// <summary>
        /// Gets the Installation Directory Path.
        /// </summary>
        protected static string InstallationDirectoryPath
        {
            // Folder of the executing assembly, not the current working directory.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Gets the Apps is Installed.
        /// </summary>
        protected ICollection<InstallConfigurationBase> GetAppsInstalled
        {
            get
            {
                ICollection<InstallConfigurationBase> appsInstalled = new Collection<InstallConfigurationBase>();

                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:GetAppsInstalled()  ---> BEGIN");

                foreach (App appConfig in ConfigManager.ConfigData.AppList)
                {
                    // CreateAppComponent returns null for apps that are not Visible or whose
                    // configuration fails to load, and sets IsInstalled only when
                    // ExistAppAndCheckVersionNumber finds the app; with
                    // UninstallAllSoftwareIsChecked set, any installed version counts and ExistApp
                    // also reads the uninstall command.
                    InstallConfigurationBase app = this.CreateAppComponent(appConfig);

                    // Keeps only apps found on the machine whose configuration allows
                    // uninstalling.
                    if (app != null && app.IsInstalled && app.Uninstall)
                    {
                        // Both flags are reset before the app is returned, so the list starts
                        // unchecked; the registry path, base key and uninstall string filled by
                        // ExistApp stay on the object.
                        app.IsSelected = false;
                        app.IsInstalled = false;
                        appsInstalled.Add(app);
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:GetAppsInstalled()  ---> " + app.Title + " has been added to uninstall.");
                    }
                }

                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:GetAppsInstalled()  ---> END");

                return appsInstalled;
            }
        }

        /// <summary>
        /// Gets or sets Controller.
        /// </summary>
        protected INavigationController Controller
        {
            get { return this.controller; }
            set { this.controller = value;  }
        }

        /// <summary>
        /// Gets or sets Locator.
        /// </summary>
        protected ILiteralStringLocator Locator
        {
            get { return this.locator; }
            set { this.locator = value; }
        }

        /// <summary>
        /// Gets the installation manager.
        /// </summary>
        protected InstallationManager CurrentInstallationManager { get { return this.installationManager; } }

        /// <summary>
        /// Initializes the object with the navigation controller.
        /// </summary>
        public abstract void InitializeObject(INavigationController controllerObject);

        /// <summary>
        /// Selects the second view from the connection type.
        /// </summary>
        protected abstract HPDIIStepWizard SelectSecondViewFromSelectConnectionType(bool selectOption);

        /// <summary>
        /// Navigates to a wizard step.
        /// </summary>
        protected abstract void NavigateTo(HPDIIStepWizard stepWizard);

        /// <summary>
        /// Gets the components to install.
        /// </summary>
        protected abstract ICollection<InstallConfigurationBase> GetComponentsToInstall(SKUConfigurationData skuSelected, HPDIIPortType portType, HPDIIMaintenanceComponentsToInstall typeOfComponent);

        /// <summary>
        /// Navigate on Forward Page.
        /// </summary>
        protected abstract void SelectNextPage();

        /// <summary>
        /// Navigate on Backward Page.
        /// </summary>
        protected abstract void SelectBackPage();

        /// <summary>
        /// Starts the installation worker.
        /// </summary>
        protected abstract void StartInstallationWorker(HPDIIInstallationProcess installationProcess);

        /// <summary>
        /// Handles the feature selection of a component.
        /// </summary>
        protected abstract void OnFeatureSizeChecked(object sender, EventArgs e);

        /// <summary>
        /// Cancel the installing process
        /// </summary>
        public void CancelInstallingProcess()
        {
            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Cancels components that have not started, meaning neither ready, failed nor in
                // progress. A non-Icc component already in progress is left to finish, while an
                // Icc component is cancelled even mid-run.
                if ((!component.IsReady && !component.IsFailed && !component.IsProcessInProgress) ||
                    ((component.IsIcc) && (component.IsProcessInProgress)))
                {
                    // IsCancelled is what the filters read: it keeps the component out of the fail
                    // and cancelled-by-installation lists and puts it in the user-cancelled list,
                    // which makes SetExitCode report a cancellation.
                    component.IsCancelled = true;
                    component.IsDownloadInProgress = false;
                    component.IsProcessInProgress = false;
                    if (component.IsIcc)
                    {
                        component.IsProcessInProgress = false;
                        // A cancelled Icc component also has its details disabled.
                        component.IsDetailsEnabled = false;
                    }
                }
            }
        }
       
        /// <summary>
        /// Gets the commands to open navigation.
        /// </summary>
        public ICommand OpenNavigationCommand
        {
            get
            {
                // Lazily created and cached; the bound command parameter is passed unchanged to a
                // new OpenNavigationCommand on each execution.
                if (this.openNavigationCommand == null)
                {
                    this.openNavigationCommand = new RelayCommand(
                        param =>                    
                        {
                            new OpenNavigationCommand().DoDisplayUrl(param);
                        });
                }

                return this.openNavigationCommand;
            }
        }

        /// <summary>
        /// Delete HP_Designjet_Installer file
        /// </summary>
        public void DeleteFilesAfterClose()
        {
            try
            {
                HPDIntegratedInstallerLogger.Logger.Debug("WizardInstallationBase:DeleteFilesAfterClose ---> BEGIN");

                // Path.GetTempPath returns a path ending in a separator, so plain concatenation
                // names a folder directly under the user's temp directory.
                string pathDirInstaller = Path.GetTempPath() + "HP_Designjet_Installer";

                if (!string.IsNullOrEmpty(pathDirInstaller) && Directory.Exists(pathDirInstaller))
                {
                    string applicationPath = System.Windows.Application.ResourceAssembly.Location;

                    if (!string.IsNullOrEmpty(applicationPath))
                    {
                        HPDIntegratedInstallerLogger.Logger.Debug("WizardInstallationBase:DeleteFilesAfterClose ---> pathDirInstallation:" + pathDirInstaller + "------pathAppliacion:" + applicationPath);

                        // Cleanup runs only when the running application was started from inside
                        // that temp folder; the test is a case-sensitive substring match on the
                        // full path.
                        if (applicationPath.Contains(pathDirInstaller))
                        {
                            var procInfo = new ProcessStartInfo();
                            // cmd /C runs two commands joined by &: choice with /T 10 /D Y waits
                            // about ten seconds and then answers Y by itself, after which RMDIR /S
                            // /Q removes the folder and everything in it without prompting. The
                            // delay lets this process exit first, since files of a running program
                            // can't be deleted.
                            procInfo.Arguments = @"/C choice /C Y /N /D Y /T 10 & RMDIR """ + pathDirInstaller + @""" /S /Q ";
                            procInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            // Both settings keep the console window from showing while the delayed
                            // command runs.
                            procInfo.CreateNoWindow = true;
                            procInfo.FileName = "cmd.exe";

                            HPDIntegratedInstallerLogger.Logger.Debug("WizardInstallationBase:DeleteFilesAfterClose ---> Command Parameters:" + procInfo.Arguments);

                            // Started without waiting; the child process outlives this application
                            // and its result is not checked.
                            Process.Start(procInfo);

                            HPDIntegratedInstallerLogger.Logger.Debug("WizardInstallationBase:DeleteFilesAfterClose --->  Process.Start (cmd.exe) ---> EXECUTED.");
                        }
                    }
                }

                HPDIntegratedInstallerLogger.Logger.Debug("WizardInstallationBase:DeleteFilesAfterClose ---> END");
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so closing the wizard does not fail because
                // of this cleanup.
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:DeleteFilesAfterClose ---> EXCEPTION.");
                HPDIntegratedInstallerLogger.Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Finds the SKU for the current printer in the configuration file.
        /// </summary>
        /// <param name="modelSelectedPrinter">Model of the selected printer.</param>
        /// <returns>returns sku selected.</returns>
        protected static SKUConfigurationData FindSkuInConfigFile(string modelSelectedPrinter)
        {
            SKUConfigurationData skuSelected = null;

            // Scans the whole list without stopping, so if two SKU names match ignoring case the
            // later one is returned; a null model or no match returns null.
            foreach (SKUConfigurationData sku in ConfigManager.ConfigData.SKUConfigurationList)
            {
                if (modelSelectedPrinter != null && modelSelectedPrinter.Equals(sku.SkuName, StringComparison.OrdinalIgnoreCase))
                {
                    skuSelected = sku;
                }
            }

            return skuSelected;
        }

        /// <summary>
        /// Gets the description based on ID driver.
        /// </summary>
        /// <param name="id">Driver or App ID.</param>
        /// <param name="descriptionType">Title, short description or Long description.</param>
        /// <param name="component">Profile component data.</param>
        /// <returns>returns description.</returns>
        protected static string GetDescription(string id, DescriptionType descriptionType, InstallConfigurationBase component)
        {
            string description = string.Empty;
            string nameToDisplay = string.Empty;

            // The placeholder value used outside installation: the product for titles, the family
            // type for short and long descriptions.
            if (descriptionType == DescriptionType.Title)
            {
                nameToDisplay = ConfigManager.ConfigData.Product;
            }
            else
            {
                nameToDisplay = ConfigManager.ConfigData.FamilyType;
            }

            // An empty id or null component returns an empty string; so does an id with no
            // localization match.
            if (!string.IsNullOrEmpty(id) && component != null)
            {
                if (component.IsDriver)
                {
                    foreach (LocalizationDriver driverLocalization in ConfigManager.LocalizationData.Lang.DriverList)
                    {
                        // Driver names are matched exactly, ignoring case; every match overwrites
                        // the result, so the last one wins.
                        if (id.Equals(driverLocalization.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (component.TypeOfProcess == HPDIITypeOfProcess.Installation)
                            {
                                // StringList is indexed by the numeric value of DescriptionType,
                                // so each localization entry must list its strings in the enum's
                                // order; during installation {0} gets the model being installed.
                                description = driverLocalization.StringList[(int)descriptionType].Value.Replace("{0}", component.Model);
                            }
                            else
                            {
                                description = driverLocalization.StringList[(int)descriptionType].Value.Replace("{0}", nameToDisplay);
                            }
                        }
                    }
                }
                else if (component.IsApp)
                {
                    foreach (LocalizationApp appLocalization in ConfigManager.LocalizationData.Lang.AppList)
                    {
                        // Apps match when the id contains the localization name, a case-sensitive
                        // substring test, so a short name can match a longer id; with several
                        // matches the last in the list wins. Example: id "HostPreview" matches
                        // entries named "Preview" and "HostPreview".
                        if (id.Contains(appLocalization.Name))
                        {
                            description = appLocalization.StringList[(int)descriptionType].Value.Replace("{0}", nameToDisplay);
                        }
                    }
                }
                else if (component.IsIcc)
                {
                    if (id.Equals(ConfigManager.LocalizationData.Lang.Icc.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        switch (component.TypeOfProcess)
                        {
                            case HPDIITypeOfProcess.Installation:
                                // Installing Icc: the title gets the SKU family and the short and
                                // long texts get the model; any other DescriptionType value leaves
                                // the text empty.
                                if (descriptionType == DescriptionType.Title)
                                {
                                    description = ConfigManager.LocalizationData.Lang.Icc.StringList[(int)descriptionType].Value.Replace("{0}", component.SkuFamily);
                                }
                                else if (descriptionType == DescriptionType.ShortDescription || descriptionType == DescriptionType.LongDescription)
                                {
                                    description = ConfigManager.LocalizationData.Lang.Icc.StringList[(int)descriptionType].Value.Replace("{0}", component.Model);
                                }

                                break;
                            default:
                                // Any process type other than installation fills {0} with
                                // nameToDisplay for every description kind.
                                description = ConfigManager.LocalizationData.Lang.Icc.StringList[(int)descriptionType].Value.Replace("{0}", nameToDisplay);
                                break;
                        }
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// Gets the description based on the field of promotion.
        /// </summary>
        /// <param name="name">Name of promotion.</param>
        /// <param name="itemSelected">Promotion line.</param>
        /// <returns>Description from localization file.</returns>
        protected static string GetDescriptionByField(string name, int itemSelected)
        {
            string description = string.Empty;

            if (!string.IsNullOrEmpty(name))
            {
                foreach (LocalizationPromotion promoLocalization in ConfigManager.LocalizationData.Lang.PromotionList)
                {
                    if (promoLocalization.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        // itemSelected indexes StringList directly and must be in range; an empty
                        // or unknown name returns an empty string, and the last case-insensitive
                        // name match wins.
                        description = promoLocalization.StringList[itemSelected].Value;
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// Verifies if the Application exists in the registry
        /// </summary>
        /// <param name="appComponent">Represents an App to verify</param>
        /// <param name="displayVersion">Represents the version of the product</param>
        /// <returns>
        /// True:  The App exist.
        /// False: The App doesnt exist.
        /// </returns>
        protected bool ExistApp(InstallConfigurationBase appComponent, out string displayVersion)
        {
            bool appExist = false;
            // The out value is always assigned, and stays empty unless a DisplayVersion value is
            // read below.
            displayVersion = string.Empty;

            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistApp()  ---> BEGIN");

            if (appComponent != null)
            {   
                // The registry view follows the app's configured OSType: "x64" in any case
                // searches the 64-bit view, anything else the 32-bit one.
                RegistryView registryView = string.Equals(appComponent.OSType, "x64", StringComparison.OrdinalIgnoreCase) ? RegistryView.Registry64 : RegistryView.Registry32;
                HPDesignjetTypeOfRegistryBase registryBase = HPDesignjetTypeOfRegistryBase.PreferenceKey;
                // Passes the DisplayName entry name and RegistryEntry to the helper's subkey
                // search under the Windows Uninstall key; the returned path and base key are
                // stored on the component as side effects, and an empty path means not installed.
                appComponent.RegistryPath = HPDesignjetModifyRegistry.SearchRegistryEntryInAllSubkeys("DisplayName", appComponent.RegistryEntry, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", registryView, out registryBase);
                appComponent.RegistryBaseKey = registryBase;
                appExist = !string.IsNullOrEmpty(appComponent.RegistryPath);

                if (appExist)
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistApp()  ---> " + appComponent.Title + " has been FOUND.");

                    // DisplayVersion is optional; without it the caller compares versions against
                    // an empty string.
                    if (HPDesignjetModifyRegistry.ExistRegisterEntry("DisplayVersion", appComponent.RegistryPath, appComponent.RegistryBaseKey, registryView))
                    {
                        displayVersion = HPDesignjetModifyRegistry.ReadRegisterEntry("DisplayVersion", appComponent.RegistryPath, appComponent.RegistryBaseKey, registryView).ToString();

                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistApp()  ---> " + appComponent.Title + " installed version: " + displayVersion);
                    }

                    // The uninstall command is read only in uninstall-all mode and only for apps
                    // whose configuration allows uninstalling.
                    if (appComponent.Uninstall && this.UninstallAllSoftwareIsChecked)
                    {
                        // QuietUninstallString is preferred; the plain UninstallString is read
                        // only when the component's UninstallString is still empty after that
                        // lookup.
                        if (HPDesignjetModifyRegistry.ExistRegisterEntry("QuietUninstallString", appComponent.RegistryPath, appComponent.RegistryBaseKey, registryView))
                        {
                            appComponent.UninstallString = HPDesignjetModifyRegistry.ReadRegisterEntry("QuietUninstallString", appComponent.RegistryPath, appComponent.RegistryBaseKey, registryView).ToString();
                        }

                        if (string.IsNullOrEmpty(appComponent.UninstallString) && HPDesignjetModifyRegistry.ExistRegisterEntry("UninstallString", appComponent.RegistryPath, appComponent.RegistryBaseKey, registryView))
                        {
                            appComponent.UninstallString = HPDesignjetModifyRegistry.ReadRegisterEntry("UninstallString", appComponent.RegistryPath, appComponent.RegistryBaseKey, registryView).ToString();
                        }

                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistApp()  ---> " + appComponent.Title + " uninstall string: " + appComponent.UninstallString);
                    }
                }
            }

            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistApp()  ---> END");

            return appExist;
        }

        /// <summary>
        /// Selects any driver ID from configuration file.
        /// </summary>
        /// <param name="driverId">Driver to select.</param>
        /// <returns>Driver selected.</returns>
        protected static OsIdDriver SelectAnyDriverIdFromConfigFile(string driverId)
        {
            OsIdDriver driverSelected = null;

            try
            {
                Driver driverFound = null;

                // Single demands exactly one configured driver with this id, ignoring case; none
                // or several throws InvalidOperationException.
                driverFound = ConfigManager.ConfigData.DriverList.Single(x => string.Equals(x.Id, driverId, StringComparison.OrdinalIgnoreCase));

                if (driverFound != null && driverFound.OSList.Count > 0)
                {
                    // Likewise exactly one OS entry must match the current architecture value or
                    // "All"; a list holding both an architecture entry and an "All" entry also
                    // throws.
                    driverSelected = driverFound.OSList.Single(x => string.Equals(x.OSType, ArchitectureOS.ArchitectureValue, StringComparison.OrdinalIgnoreCase) || string.Equals(x.OSType, "All", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (InvalidOperationException)
            {
                // Both Single failures arrive here as InvalidOperationException; every failure is
                // logged and the method returns null.
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:SelectAnyDriverIdFromConfigFile()  ---> This collection is empty.");
            }
            catch (Exception)
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:SelectAnyDriverIdFromConfigFile()  ---> We found more than one record matching the criteria.");
            }

            return driverSelected;
        }

        /// <summary>
        /// Check if the field of network connection is valid.
        /// </summary>
        /// <param name="device">Printer device.</param>
        /// <returns>Network addrress.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The device parameter is analyzed.")]
        protected string ValidateAddress(DevicePrinter device)
        {
            string networkAddress = string.Empty;

            if (device != null)
            {
                // Precedence is a reachable host name, then the USB connection string, then the
                // network connection. Checking the host name runs a live probe through
                // IsValidHostName, which also changes DiscoveryType and HostNameOrIPPrinter and
                // clears PrintersList.
                if (this.IsValidHostName(device.HostName))
                {
                    networkAddress = device.HostName;
                }
                else if (device.InfoConnectionType == Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery.ConnectionType.USB)
                {
                    networkAddress = device.ConnectionString;
                }
                else
                {
                    networkAddress = device.NetworkConnection;
                }
            }

            // A null device yields an empty address, which is still logged.
            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ValidateAddress()  ---> Address set to: " + networkAddress);
            return networkAddress;
        }

        /// <summary>
        /// Checks if the printer can be reached by its host name.
        /// </summary>
        /// <param name="hostName">Host name of the printer.</param>
        /// <returns>True if the connection to the host name succeeds.</returns>
        private bool IsValidHostName(string hostName)
        {
            bool validHostName = false;

            // Empty names and the placeholder "-" skip the probe and count as invalid.
            if (!string.IsNullOrEmpty(hostName) && !string.Equals(hostName, "-", StringComparison.OrdinalIgnoreCase))
            {
                // Order matters: DiscoveryType becomes ValidateIp before the host name is
                // assigned, so the HostNameOrIPPrinter setter turns Next off and
                // StartDiscoverPrinters takes its probe-only branch. Neither value is restored
                // afterwards.
                this.DiscoveryType = HPDiscoveryType.ValidateIp;
                this.HostNameOrIPPrinter = hostName;

                // Success here means the IP probe returned a printer; every other result counts as
                // unreachable.
                if (this.StartDiscoverPrinters() == HPDIIProcessError.Success)
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:IsValidHostName()  ---> Connection to hostname " + hostName + " sucessful.");
                    validHostName = true;
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:IsValidHostName()  ---> Connection to hostname " + hostName + " failed.");
                }
            }

            return validHostName;
        }
        
        /// <summary>
        /// Verifies if the Application exists and has the expected Version Number to Install or Upgrade
        /// </summary>
        /// <param name="appComponent">Represents an App to verify</param>
        /// <returns>
        /// True:  The App exist with Version equals or higher than expected.
        /// False: The App doesnt exist, or the Version is lower than expected.
        /// </returns>
        protected bool ExistAppAndCheckVersionNumber(InstallConfigurationBase appComponent)
        {
            bool consistentVersion = false;
            string currentVersion = string.Empty;

            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistAppAndCheckVersionNumber()  ---> BEGIN");

            // ExistApp must find the app first; a null component or an app not found gives false,
            // so the app is still treated as needing installation.
            if ((appComponent != null) && this.ExistApp(appComponent, out currentVersion))
            {
                this.CurrentInstallationManager.GetVersionFromConfigFile(ElementType.App, appComponent.Id.ToString());
                // The expected version is the component's own VersionNumber, which the
                // CreateAppComponent overloads fill from the catalog entry or from the local
                // configuration before calling here.
                string expectedVersion = appComponent.VersionNumber;
                // Starts as consistent; only outside uninstall-all mode can a newer expected
                // version turn it to false. Example: installed "1.2" and expected "1.5", if the
                // helper reports 1.5 as newer, gives false in normal mode and true in
                // uninstall-all mode.
                consistentVersion = true;

                // IF the current Version is lower than Expected Version ->  this version WILL BE UPGRADED
                if (!this.UninstallAllSoftwareIsChecked && HPDesignjetVersion.IsNewVersionAvailable(currentVersion, expectedVersion))
                {
                    consistentVersion = false;
                }   
            }

            return consistentVersion;
        }

        /// <summary>
        /// Method to check if the ICC profiles Exist.
        /// </summary>
        /// <param name="iccComponent">Instance of the ICC component</param>
        /// <returns>True if the ICC profiles exist.</returns>
        protected static bool ExistIccProfiles(InstallConfigurationBase iccComponent)
        {
            bool existICCProfiles = false;

            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistIccProfiles()  ---> BEGIN");

            if (iccComponent != null)
            {
                // One registry key per product, built from ConfigData.Product, whose subkey names
                // are model prefixes of installed profiles.
                string pathKey = @"SOFTWARE\HP\HP Large Format Installer\Products\" + ConfigManager.ConfigData.Product + @"\Icc Profiles Installed";

                // Presence of the key is checked in the 32-bit registry view.
                if (HPDesignjetModifyRegistry.ExistKeyRegister(pathKey, RegistryView.Registry32, HPDesignjetTypeOfRegistryBase.PreferenceKey))
                {
                    var registrySubNames = HPDesignjetModifyRegistry.GetKeyRegister(pathKey, HPDesignjetTypeOfRegistryBase.PreferenceKey).GetSubKeyNames();

                    foreach (string modelPrinter in registrySubNames)
                    {
                        // A case-insensitive prefix match on the model: a subkey named "ABC"
                        // matches models "ABC" and "ABC-24", and the first match ends the scan.
                        if (iccComponent.Model.StartsWith(modelPrinter, StringComparison.OrdinalIgnoreCase))
                        {
                            existICCProfiles = true;
                            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistIccProfiles()  ---> Matching between" + modelPrinter + " and " + iccComponent.Model + " found.");
                            break;
                        }
                    }
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistIccProfiles()  ---> " + pathKey + " not found.");
                }

                HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:ExistIccProfiles()  ---> END");
            }

            // A null component or a missing key returns false, which GetIccProfilesToInstall turns
            // into a preselected component.
            return existICCProfiles;
        }

        /// <summary>
        /// Filter the components selected.
        /// </summary>
        protected void FilterComponentsSelected()
        {
            // Rebuilds the selection from scratch from the IsSelected flags of Components.
            this.ComponentsSelected.Clear();

            foreach (InstallConfigurationBase componentToInstall in this.Components)
            {
                // Lazy query over the list being built; Count() below evaluates it before the Add,
                // so it sees only entries added in earlier iterations.
                var filterValue = componentsSelected.Where(s => s.Id == componentToInstall.Id);

                // Keeps the first selected component of each Id; a later selected component with
                // the same Id, and every unselected one, gets IsSelected false. Example: two
                // selected PDF drivers keep the first and uncheck the second.
                if (componentToInstall.IsSelected && filterValue.Count() == 0)
                {
                    this.ComponentsSelected.Add(componentToInstall);
                    // Also appended to the shared installation info list, which this method does
                    // not clear, so each call appends the selected components again.
                    ConfigurationManager.Instance.InstallationInfo.ComponentsSelectedList.Add(componentToInstall);
                    HPDIntegratedInstallerLogger.Logger.Info(componentToInstall.Title + " added to install.");
                }
                else
                {
                    componentToInstall.IsSelected = false;
                }
            }

            // The static flag turns false after the first call in the process and stays false for
            // every instance.
            if (firstInitialitation)
            {
                firstInitialitation = false;
            }
        }

        /// <summary>
        /// Filter the components are ready to install.
        /// </summary>
        protected void FilterComponentsReadyInstalled()
        {
            this.componentsReadyInstalled.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                if (component.IsReady)
                {
                    this.componentsReadyInstalled.Add(component);

                    // A ready Machan or HPSA component also marks its promotion configuration
                    // installed when one exists; SmartApp has no such link here.
                    switch (component.Id)
                    {
                        case ComponentId.Machan:
                            if (this.MachanConfiguration != null)
                            {
                                this.MachanConfiguration.IsInstalled = true;
                            }

                            break;
                        case ComponentId.HPSA:
                            if (this.HpsaConfiguration != null)
                            {
                                this.HpsaConfiguration.IsInstalled = true;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Filter the components failed to install.
        /// </summary>
        protected void FilterComponentsFailInstalled()
        {
            this.componentsFailInstalled.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Cancelled components are kept out, so a component counts as user-cancelled or as
                // failed, never both.
                if (component.IsFailed && !component.IsCancelled)
                {
                    this.componentsFailInstalled.Add(component);
                }
            }
        }

        /// <summary>
        /// Filter the components cancelled by installation.
        /// </summary>
        protected void FilterComponentsCanceledByInstallation()
        {
            this.componentsCanceledByInstallation.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // As with failures, a component the user cancelled is reported only in the
                // user-cancelled list.
                if (component.IsCanceledByInstallation && !component.IsCancelled)
                {
                    this.componentsCanceledByInstallation.Add(component);
                }
            }
        }

        /// <summary>
        /// Filter the components cancelled by User.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Cancelled", Justification = "Cancelled is correct spelling in en-uk")]
        protected void FilterComponentsCancelledByUser()
        {
            this.componentsCancelledByUser.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Any component flagged cancelled is listed, whatever its other state, including
                // those marked by CancelInstallingProcess.
                if (component.IsCancelled)
                {
                    this.componentsCancelledByUser.Add(component);
                }
            }
        }

        /// <summary>
        /// Filter the components ready to Unistall.
        /// </summary>
        protected void FilterComponentsReadyUninstalled()
        {
            this.componentsReadyUninstalled.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Same source and IsReady flag as FilterComponentsReadyInstalled; the two differ
                // only in which list and message they feed.
                if (component.IsReady)
                {
                    this.componentsReadyUninstalled.Add(component);
                }
            }
        }

        /// <summary>
        /// Filter the App components ready to Unistall.
        /// </summary>
        protected void FilterAppsReadyUninstalled()
        {
            this.appsReadyUninstalled.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Only apps count here, so a run that removed only drivers leaves the restart
                // message hidden.
                if (component.IsReady && component.IsApp)
                {
                    this.appsReadyUninstalled.Add(component);
                }
            }
        }

        /// <summary>
        /// Filter the components failed to Unistall.
        /// </summary>
        protected void FilterComponentsFailUninstalled()
        {
            this.componentsFailUninstalled.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Unlike the install failure filter, cancelled components are not excluded here.
                if (component.IsFailed)
                {
                    this.componentsFailUninstalled.Add(component);
                }
            }
        }

        /// <summary>
        /// Filters the driversReady.
        /// </summary>
        protected void FilterDriversReadyInstalled()
        {
            this.driversReadyInstalled.Clear();

            foreach (InstallConfigurationBase component in this.ComponentsSelected)
            {
                // Drivers only; apps and Icc components that finished are left out.
                if (component.IsDriver && component.IsReady)
                {
                    this.driversReadyInstalled.Add(component);
                }
            }
        }

        /// <summary>
        /// Set the application exit code.
        /// </summary>
        public void SetExitCode()
        {  
            // Successful is the result when nothing was cancelled and nothing failed. The Filter
            // methods must have run first, since only the counts of their lists are read.
            Environment.ExitCode = (int)HPDIIExitCode.Successful;

            // Any cancellation takes priority over failures when choosing the code.
            if (this.ComponentsCanceledByInstallation.Count > 0 || this.ComponentsCancelledByUser.Count > 0)
            {           
                // A cancellation together with at least one failure gives InstallationCancelled; a
                // cancellation without failures gives InstallationCancelledByUser.
                if (this.ComponentsFailInstalled.Count > 0 || this.ComponentsFailUninstalled.Count > 0)
                {
                    // Installation cancelled
                    Environment.ExitCode = (int)HPDIIExitCode.InstallationCancelled;
                }
                else
                {
                    // Installation cancelled by user
                    Environment.ExitCode = (int)HPDIIExitCode.InstallationCancelledByUser;
                }
            }
            else if (this.ComponentsFailInstalled.Count > 0 || this.ComponentsFailUninstalled.Count > 0)
            {     
                // Example: 2 components ready and 1 failed give SomeFails; 0 ready and 1 failed
                // give AllFails.
                if (this.ComponentsReadyInstalled.Count > 0 || this.ComponentsReadyUninstalled.Count > 0)
                {
                    // Some fails
                    Environment.ExitCode = (int)HPDIIExitCode.SomeFails;
                }
                else
                {
                    // All fails
                    Environment.ExitCode = (int)HPDIIExitCode.AllFails;
                }
            }

            // The installation info is saved on every path, after the exit code has been set.
            ConfigurationManager.Instance.SaveToDisk();
        }

        /// <summary>
        /// Start status process variables.
        /// </summary>
        protected void StartStatusProcess()
        {
            // Clears both busy and error indicators, each through its notifying setter.
            this.IsProcessing = false;
            this.IsProcessingError = false;
        }

        /// <summary>
        /// Start default visual elements.
        /// </summary>
        protected void StartVisualElements()
        {
            // Resets the page to a blank state before a derived class shows the controls of the
            // next page.
            this.FirstStepIsSelected = false;
            this.SecondStepIsSelected = false;
            this.FinishStepIsSelected = false;

            // Most of these are auto-properties that raise no notification, so
            // UpdateVisualElements must be called afterwards for the view to see the reset.
            this.IsVisibleHelpButton = false;
            this.IsVisibleBackButton = false;
            this.IsVisibleContinueButton = false;
            this.IsEnabledContinueButton = false;
            this.IsVisibleNextButton = false;
            this.IsEnabledNextButton = false;
            this.IsVisibleCloseButton = false;
            this.IsVisibleFinishButton = false;
            this.IsVisibleSecondaryFinishButton = false;
            this.IsVisibleSecondaryNextButton = false;
            this.IsVisibleDownloadButton = false;
            this.IsVisibleRegisterButton = false;
            this.ProgressBarIsVisible = false;
            this.PrinterListIsEnable = false;
            this.NotFoundPrinterIsChecked = false;
            // Goes through the setter; with false it only notifies and leaves DiscoveryType and
            // the Next button untouched.
            this.NetworkConnectIsChecked = false;
            this.IsVisibleHelpMeOneRadioButton = false;
            this.IsVisibleHelpMeTwoRadioButton = false;
            this.IsVisiblePrinterNotFoundTextBlock = false;
            this.IsVisiblePrinterNotFoundStartWindowTextBlock = false;
            this.IsPrinterAddedByUsb = false;
            this.IsCloseButtonClicked = false;
        }

        /// <summary>
        /// Update Visual elements.
        /// </summary>
        protected void UpdateVisualElements()
        {
            // Raises change notifications for the auto-properties, computed getters and
            // collections the pages bind to, since those don't notify by themselves; call it after
            // changing visibility flags or after the Filter methods.
            this.OnPropertyChanged("PrintersList");
            this.OnPropertyChanged("IsVisibleHelpButton");
            this.OnPropertyChanged("IsVisibleBackButton");
            this.OnPropertyChanged("IsVisibleNextButton");
            this.OnPropertyChanged("IsEnabledNextButton");
            this.OnPropertyChanged("IsVisibleContinueButton");
            this.OnPropertyChanged("IsEnabledContinueButton");
            this.OnPropertyChanged("IsVisibleCloseButton");
            this.OnPropertyChanged("IsVisibleCarrousel");
            this.OnPropertyChanged("IsVisibleFinishButton");
            this.OnPropertyChanged("IsVisibleSecondaryFinishButton");
            this.OnPropertyChanged("IsVisibleSecondaryNextButton");
            this.OnPropertyChanged("IsVisibleDownloadButton");
            this.OnPropertyChanged("IsVisibleRegisterButton");
            this.OnPropertyChanged("ProgressBarIsVisible");
            this.OnPropertyChanged("PrinterListIsEnable");
            this.OnPropertyChanged("NotFoundPrinterIsChecked");
            this.OnPropertyChanged("NetworkConnectIsChecked");
            this.OnPropertyChanged("ComponentsSelected");
            this.OnPropertyChanged("ComponentsReadyInstalled");
            this.OnPropertyChanged("ComponentsFailInstalled");
            this.OnPropertyChanged("ComponentsCanceledByInstallation");
            this.OnPropertyChanged("ComponentsReadyUninstalled");
            this.OnPropertyChanged("ComponentsFailUninstalled");
            this.OnPropertyChanged("IsVisibleReadyMessage");
            this.OnPropertyChanged("IsVisibleFailMessage");
            this.OnPropertyChanged("IsVisibleCancelInstallationMessage");
            this.OnPropertyChanged("IsVisibleReadyMessageUninstallation");
            this.OnPropertyChanged("IsVisibleFailMessageUninstallation");
            this.OnPropertyChanged("IsVisibleCancelledMessage");
            this.OnPropertyChanged("IsVisibleRestartMessage");
            this.OnPropertyChanged("IsVisibleHelpMeOneRadioButton");
            this.OnPropertyChanged("IsVisibleHelpMeTwoRadioButton");
            this.OnPropertyChanged("IsVisiblePrinterNotFoundTextBlock");
            this.OnPropertyChanged("IsVisiblePrinterNotFoundStartWindowTextBlock");
            this.OnPropertyChanged("IsVisibleSpaceRequiredTextBlock");
            this.OnPropertyChanged("IsBasicInstallationSelected");
            this.OnPropertyChanged("IsPrinterAddedByUsb");
        }

        /// <summary>
        /// Gets the OS.
        /// </summary>
        /// <returns> OS. </returns>
        private static string GetOS()
        {
            string OS = "Win7";

            // Windows 8 reports version 6.2, so any major above 6, or 6 with a minor of at least
            // 2, maps to "Win8/10"; everything else maps to "Win7". Example: 6.1 gives "Win7", 6.3
            // and 10.0 give "Win8/10". These strings are compared with the OS_Name entries of the
            // SKU configuration.
            if (Environment.OSVersion.Version.Major > 6 ||
                (Environment.OSVersion.Version.Major == 6 &&
                  Environment.OSVersion.Version.Minor >= 2))
            {
                OS = "Win8/10";
            }

            return OS;
        }

        /// <summary>
        /// Gets a list of driver to install
        /// </summary>
        /// <returns>A list of driver</returns>
        protected internal ICollection<InstallConfigurationBase> GetDriversToInstall(SKUConfigurationData skuSelected, HPDIIPortType portType)
        {
            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetDriversToInstall() ---> Start the process to get the drivers to install.");

            ICollection<InstallConfigurationBase> driversToReturn = new Collection<InstallConfigurationBase>();
                        
            // A null SKU returns an empty collection without any request.
            if (skuSelected != null)
            {
                string OS = GetOS();
                string OSVersion = string.Empty;
                
                // "Win8/10" contains "10" and is sent as Windows NT 10.0; "Win7" contains "7" and
                // is sent as Windows NT 6.1.
                if (OS.Contains("10"))
                {
                    OSVersion = "Windows NT 10.0";
                }
                else if (OS.Contains("7"))
                {
                    OSVersion = "Windows NT 6.1";
                }
                else
                {
                    OSVersion = "";
                }
                
                // A configured catalog address takes precedence over the built-in default.
                string request = ConfigManager.ConfigData.SoftwareCatalogUrl ?? "https://software-catalog.example/ediags/solutions/software/v4?Client=BRIBERIX-INST";

                // Example URL: "...?Client=BRIBERIX-INST&modelname=<SkuName>&os=Windows NT 10.0". The
                // "&os=" part is left out only when OSVersion is empty. SkuName and OSVersion are
                // appended without URL encoding, so the spaces go into the query as they are.
                string restRequest = (!string.IsNullOrEmpty(OSVersion)) ? request + "&modelname=" + skuSelected.SkuName + "&os=" + OSVersion : request + "&modelname=" + skuSelected.SkuName;

                try
                {
                    // ServicePointManager settings are process-wide, so they also apply to every
                    // later web request in this process; TLS 1.2 is forced for this request.
                    ServicePointManager.Expect100Continue = true;
                    ////Force TSL12 to do the request.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ////End Forcing TSL12
                    var requestSettings = (HttpWebRequest)WebRequest.Create(restRequest);
                    var request2 = (HttpWebRequest)WebRequest.Create(restRequest);
                    requestSettings.Method = "GET";
                    // GetResponse throws WebException for error status codes and network failures;
                    // those are caught below and logged, leaving the collection empty.
                    using (var response = (HttpWebResponse)request2.GetResponse())
                    {
                        // Only an OK response is parsed; any other status that does not throw is
                        // written to the console, not to the log.
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (Stream stream = response.GetResponseStream())
                            {
                                using (var reader = new StreamReader(stream))
                                {
                                    // The body is a JSON array of catalog entries; each entry is
                                    // matched against the driver references of the SKU's entries
                                    // for the current OS.
                                    SoftwareVM[] drivers = JsonHelper.JsonDeserialize<SoftwareVM[]>(reader.ReadToEnd());
                                    foreach (SoftwareVM driver in drivers)
                                    {
                                        // Only catalog entries whose Type contains "Driver" are
                                        // considered.
                                        if (driver.Type.Contains("Driver"))
                                        {
                                            foreach (SkuOS skuOS in skuSelected.SkuOSList)
                                            {
                                                if (string.Equals(skuOS.OS_Name, OS, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    // Per OS entry, at most one driver is created from
                                                    // one catalog entry; the flag and break stop after
                                                    // the first success.
                                                    bool driverCreated = false;
                                                    foreach (RefSupportedDriver driverData in skuOS.RefSupportedDriverList)
                                                    {
                                                        // A zip package whose identifier contains "pcl3"
                                                        // maps to the PCL3V4 reference, one containing "pdf"
                                                        // to the PDF reference; the identifier test is
                                                        // case-sensitive.
                                                        if (string.Equals(driver.IdentifierType, "zip", StringComparison.OrdinalIgnoreCase) && !driverCreated && driverData.IdRefSupportedDriver == "PCL3V4" && driver.Identifier.Contains("pcl3") )
                                                        {
                                                            // CreateDriverComponent returns null on a bad id or
                                                            // configuration; the search then goes on with the
                                                            // next reference.
                                                            InstallConfigurationBase component = this.CreateDriverComponent(driverData, skuSelected, portType, ElementType.Driver, driver);
                                                            if (component != null)
                                                            {
                                                                driversToReturn.Add(component);
                                                                driverCreated = true;
                                                                break;
                                                            }
                                                        }
                                                        else if (string.Equals(driver.IdentifierType, "zip", StringComparison.OrdinalIgnoreCase) && !driverCreated && driverData.IdRefSupportedDriver == "PDF" && driver.Identifier.Contains("pdf"))
                                                        {
                                                            InstallConfigurationBase component = this.CreateDriverComponent(driverData, skuSelected, portType, ElementType.Driver, driver);
                                                            if (component != null)
                                                            {
                                                                driversToReturn.Add(component);
                                                                driverCreated = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                            }

                                        }
                                    }
   
                                }
                            }
                        }
                        else
                        {
                            // Non-OK responses leave the collection empty.
                            Console.WriteLine("Error in the request. State code: " + response.StatusCode);

                        }
                    }

                }
                catch (WebException ex)
                {
                    // Example status text: "Timeout(14)", the enum name followed by its numeric
                    // value.
                    var status = ex.Status.ToString() + "(" + (int)ex.Status + ")";
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBaseVM:GetDriversToInstall() ---> Request error. Status: " + status + ". " + ex.Message);
                }
                catch (Exception ex)
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBaseVM:GetDriversToInstall() ---> There is an exception: " + ex.Message);
                }

                // The catalog can list several packages of one driver, so duplicates are pruned
                // per Id, PCL3V4 first and PDF second. The queries are lazy and read the current
                // collection when CleanDuplicatedDriver enumerates them.
                var pcl3Drivers = driversToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.PCL3V4);
                // These calls sit outside the try block, so a version string that Version.Parse
                // can't read throws to the caller.
                driversToReturn = CleanDuplicatedDriver(pcl3Drivers,driversToReturn);
                var pdfDrivers = driversToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.PDF);

                driversToReturn = CleanDuplicatedDriver(pdfDrivers, driversToReturn);
            }
           
            return driversToReturn;
        }

        private ICollection<InstallConfigurationBase> CleanDuplicatedDriver(IEnumerable<InstallConfigurationBase> driversFiltered, ICollection<InstallConfigurationBase> driversToReturn)
        {
            // Nothing is pruned with zero or one entry.
            if (driversFiltered.Count() > 1)
            {
                InstallConfigurationBase majorDriver = null;
                var duplicatedDrivers = new Collection<InstallConfigurationBase>();

                foreach (InstallConfigurationBase driver in driversFiltered)
                {
                    // One pass keeps a running best: an entry is dropped if its version is lower
                    // than the best so far or its download path lacks the current architecture
                    // value; otherwise the previous best is dropped and this one takes its place.
                    // The first entry becomes the best without the architecture test, and on equal
                    // versions the later entry wins.
                    if (majorDriver != null)
                    {
                        if (Version.Parse(driver.VersionNumber) < Version.Parse(majorDriver.VersionNumber) || !driver.FilePath.Contains(ArchitectureOS.ArchitectureValue))
                        {
                            duplicatedDrivers.Add(driver);
                        }
                        else
                        {
                            // Example: versions 1.0, 2.0, 1.5 with matching paths; 1.0 is dropped
                            // when 2.0 arrives, 1.5 is dropped as lower, and only 2.0 remains.
                            duplicatedDrivers.Add(majorDriver);
                            majorDriver = driver;
                        }
                    }
                    else
                    {
                        majorDriver = driver;
                    }
                }
                // Removal happens after the loop because driversFiltered is a lazy view over
                // driversToReturn; removing during enumeration would throw.
                foreach (InstallConfigurationBase driver in duplicatedDrivers)
                {
                    driversToReturn.Remove(driver);
                }
            }

            return driversToReturn;
        }
        /// <summary>
        /// Gets a list of apps
        /// </summary>
        /// <returns>A list of Apps to Install</returns>
        protected ICollection<InstallConfigurationBase> GetAppsToInstall()
        {
            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetAppsToInstall() ---> Returning all the apps included within the installer.");

            ICollection<InstallConfigurationBase> appsToReturn = new Collection<InstallConfigurationBase>();

            // Every visible configured app, built from the local configuration alone; null results
            // from CreateAppComponent are skipped.
            foreach (App appConfig in ConfigManager.ConfigData.AppList)
            {
                InstallConfigurationBase app = this.CreateAppComponent(appConfig);

                if (app != null)
                {
                    appsToReturn.Add(app);
                }
            }

            return appsToReturn;
        }

        /// <summary>
        /// Gets a list of apps with version of SOAR
        /// </summary>
        /// <returns>A list of Apps to Install</returns>
        protected internal ICollection<InstallConfigurationBase> GetAppsToInstall(SKUConfigurationData skuSelected)
        {
            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetAppsToInstall() ---> Returning all the apps included within the installer.");

            ICollection<InstallConfigurationBase> appsToReturn = new Collection<InstallConfigurationBase>();

            // A null SKU skips the request, so the method returns an empty collection.
            if (skuSelected != null)
            {
                string OS = GetOS();
                string OSVersion = string.Empty;
                OSVersion = "";

                // Unlike the driver request, the OS value is never empty: anything not containing
                // "10" is sent as Windows NT 6.1.
                if (OS.Contains("10"))
                {
                    OSVersion = "Windows NT 10.0";
                }
                else
                {
                    OSVersion = "Windows NT 6.1";
                }

                string request = ConfigManager.ConfigData.SoftwareCatalogUrl ?? "https://software-catalog.example/ediags/solutions/software/v4?Client=BRIBERIX-INST";

                string restRequest = (!string.IsNullOrEmpty(OSVersion)) ? request + "&modelname=" + skuSelected.SkuName + "&os=" + OSVersion : request + "&modelname=" + skuSelected.SkuName;

                try
                {
                    ////Force TSL12 to do the request.
                    ServicePointManager.Expect100Continue = true;
                    // Same process-wide protocol settings as in GetDriversToInstall.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    var requestApps = (HttpWebRequest)WebRequest.Create(restRequest);
                    var request2 = (HttpWebRequest)WebRequest.Create(restRequest);
                    requestApps.Method = "GET";
                    
                    // WebException from error statuses or network failures ends the scan and is
                    // logged below; apps collected so far are still returned.
                    using (var response = (HttpWebResponse)request2.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            using (Stream stream = response.GetResponseStream())
                            {
                                using (var reader = new StreamReader(stream))
                                {
                                    SoftwareVM[] apps = JsonHelper.JsonDeserialize<SoftwareVM[]>(reader.ReadToEnd());
                                    foreach (SoftwareVM app in apps)
                                    {
                                        // An entry typed "NOT SUPPORTED", compared exactly and
                                        // case-sensitively, ends the whole method at once,
                                        // returning what was collected so far without the
                                        // duplicate pruning below.
                                        if (app.Type.Equals("NOT SUPPORTED"))
                                        {
                                            return appsToReturn;
                                        }
                                        else if ((app.SoarSoftwareType.Contains("Software") || app.SoarSoftwareType.Contains("IT Advance Installation Package")))
                                        {
                                            // Reached only for entries whose software type
                                            // contains "Software" or "IT Advance Installation
                                            // Package"; other entries are skipped.
                                            foreach (SkuOS skuOS in skuSelected.SkuOSList)
                                            {
                                                if (string.Equals(skuOS.OS_Name, OS, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    foreach (RefSupportedApp appData in skuOS.RefSupportedAppList)
                                                    {
                                                        // Catalog identifier types pair with configured app
                                                        // ids: PU with PU, Click with Machan, HPSA with
                                                        // HPSA, Preview with HostPreview, and IccService
                                                        // with IccService only for an IT Advance
                                                        // Installation Package. There is no break, so one
                                                        // catalog entry can add a component for each
                                                        // matching reference.
                                                        if (string.Equals(app.IdentifierType, "PU", StringComparison.OrdinalIgnoreCase) && string.Equals(appData.IdRefSupportedApp, "PU", StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            // CreateAppComponent returns null when the app is
                                                            // hidden or its configuration doesn't resolve; such
                                                            // entries are skipped.
                                                            InstallConfigurationBase component = this.CreateAppComponent(appData, app);
                                                            if (component != null)
                                                            {
                                                                appsToReturn.Add(component);
                                                            }
                                                        }
                                                        else if (string.Equals(app.IdentifierType, "Click", StringComparison.OrdinalIgnoreCase) && string.Equals(appData.IdRefSupportedApp, "Machan", StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            InstallConfigurationBase component = this.CreateAppComponent(appData, app);
                                                            if (component != null)
                                                            {
                                                                appsToReturn.Add(component);
                                                            }
                                                        }
                                                        else if (string.Equals(app.IdentifierType, "HPSA", StringComparison.OrdinalIgnoreCase) && string.Equals(appData.IdRefSupportedApp, "HPSA", StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            InstallConfigurationBase component = this.CreateAppComponent(appData, app);
                                                            if (component != null)
                                                            {
                                                                appsToReturn.Add(component);
                                                            }
                                                        }
                                                        else if (string.Equals(app.IdentifierType, "Preview", StringComparison.OrdinalIgnoreCase) && string.Equals(appData.IdRefSupportedApp, "HostPreview", StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            InstallConfigurationBase component = this.CreateAppComponent(appData, app);
                                                            if (component != null)
                                                            {
                                                                appsToReturn.Add(component);
                                                            }
                                                        }
                                                        else if (string.Equals(app.IdentifierType, "IccService", StringComparison.OrdinalIgnoreCase) && string.Equals(appData.IdRefSupportedApp, "IccService", StringComparison.OrdinalIgnoreCase) && app.SoarSoftwareType.Contains("IT Advance Installation Package"))
                                                        {

                                                            InstallConfigurationBase component = this.CreateAppComponent(appData, app);
                                                            if (component != null)
                                                            {
                                                                appsToReturn.Add(component);
                                                            }
                                                        }
                                                    }
                                                }

                                            }

                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            Console.WriteLine("Error in the request. State code: " + response.StatusCode);

                        }
                    }

                }
                catch (WebException ex)
                {
                    var status = ex.Status.ToString() + "(" + (int)ex.Status + ")";
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBaseVM:GetAppsToInstall() ---> Request error. Status: " + status + ". " + ex.Message);
                }
                catch (Exception ex)
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBaseVM:GetAppsToInstall() ---> There is an exception: " + ex.Message);
                }
            }

            // Pruning runs only with more than one app, once per app Id, keeping the highest
            // version of each.
            if (appsToReturn.Count() > 1)
            {
                var puAppsFiltered = appsToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.PU);
                // Version.Parse failures here are outside the try block and reach the caller.
                appsToReturn = this.CleanDuplicatedApps(puAppsFiltered, appsToReturn);

                var machanAppsFiltered = appsToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.Machan);
                appsToReturn = this.CleanDuplicatedApps(machanAppsFiltered, appsToReturn);

                var hpsaAppsFiltered = appsToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.HPSA);
                appsToReturn = this.CleanDuplicatedApps(hpsaAppsFiltered, appsToReturn);

                var hostPreviewAppsFiltered = appsToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.HostPreview);
                appsToReturn = this.CleanDuplicatedApps(hostPreviewAppsFiltered, appsToReturn);

                var iccAppsFiltered = appsToReturn.Where<InstallConfigurationBase>((InstallConfigurationBase x) => x.Id == ComponentId.IccService);
                appsToReturn = this.CleanDuplicatedApps(iccAppsFiltered, appsToReturn);
            }
            



            return appsToReturn;
        }

        private ICollection<InstallConfigurationBase> CleanDuplicatedApps(IEnumerable<InstallConfigurationBase> appsFiltered, ICollection<InstallConfigurationBase> appsToReturn)
        {
            // Nothing is pruned with zero or one entry.
            if (appsFiltered.Count() > 1)
            {
                InstallConfigurationBase majorApp = null;
                var duplicatedApp = new Collection<InstallConfigurationBase>();

                foreach (InstallConfigurationBase app in appsFiltered)
                {
                    // Same running-best pass as CleanDuplicatedDriver without the architecture
                    // test. Example: 3.0, 3.1, 3.1; 3.0 is dropped when the first 3.1 arrives,
                    // that one is dropped on the tie, and the last 3.1 remains.
                    if (majorApp != null)
                    {
                        if (Version.Parse(app.VersionNumber) < Version.Parse(majorApp.VersionNumber))
                        {
                            duplicatedApp.Add(app);
                        }
                        else
                        {
                            duplicatedApp.Add(majorApp);
                            majorApp = app;
                        }
                    }
                    else
                    {
                        majorApp = app;
                    }
                }
                // Removal waits until the lazy filter has been fully enumerated.
                foreach (InstallConfigurationBase app in duplicatedApp)
                {
                    appsToReturn.Remove(app);
                }
            }
            
            return appsToReturn;
        }

        /// <summary>
        /// Gets a list of promotions to display
        /// </summary>       
        protected void GetPromotionsToDisplay(SKUConfigurationData skuSelected)
        {
            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetPromotionsToDisplay() ---> Returning all the promotions to display.");

            // A null SKU does nothing.
            if (skuSelected != null)
            {
                string os = GetOS();

                foreach (SkuOS skuOS in skuSelected.SkuOSList)
                {
                    // Only the SKU's entries for the OS name returned by GetOS are used.
                    if (string.Equals(skuOS.OS_Name, os, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (RefSupportedPromotion promo in skuOS.RefSupportedPromotionList)
                        {
                            // The matching app reference may be absent; IsSupported treats null as
                            // supported.
                            RefSupportedApp appPromo = skuOS.RefSupportedAppList.FirstOrDefault(x => x.IdRefSupportedApp == promo.IdRefSupportedPromotion);
                            // The promotion type comes from PromotionConfiguration for this id; an
                            // id it does not map to reaches the default branch and is only logged.
                            PromotionConfiguration promotion = new PromotionConfiguration(promo.IdRefSupportedPromotion);

                            if (promotion != null)
                            {
                                switch (promotion.PromotionType)
                                {
                                    case HPDIIPromotionType.Machan:
                                        // Machan and HPSA promotions need their component in
                                        // Components, so this must run after Components is filled,
                                        // as StartComponentsToInstall does. The activated check
                                        // keeps the first configuration when several entries
                                        // match.
                                        if (IsSupported(appPromo) && !MachanIsActivated && Components.FirstOrDefault(obj => obj.Id == ComponentId.Machan) != null)
                                        {
                                            MachanIsActivated = true;
                                            MachanConfiguration = promotion;
                                        }

                                        break;
                                    case HPDIIPromotionType.HPSA:
                                        if (IsSupported(appPromo) && !HpsaIsActivated && Components.FirstOrDefault(obj => obj.Id == ComponentId.HPSA) != null)
                                        {
                                            HpsaIsActivated = true;
                                            HpsaConfiguration = promotion;
                                        }

                                        break;
                                    case HPDIIPromotionType.SmartApp:
                                        // SmartApp needs no matching component, only support on
                                        // this architecture.
                                        if (IsSupported(appPromo) && !SmartAppIsActivated)
                                        {
                                            SmartAppIsActivated = true;
                                            SmartAppConfiguration = promotion;
                                        }

                                        break;
                                    default:
                                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetPromotionsToDisplay() ---> The promotion id " + promo.IdRefSupportedPromotion + " does not exist.");

                                        break;
                                }
                            }
                        }
                        
                        // Carrousel order is Machan, SmartApp, HPSA. The list is not cleared here,
                        // so each call, and each matching OS entry, appends the active promotions
                        // again.
                        if (this.MachanIsActivated)
                        {
                            this.CarrouselIdPromotionList.Add(HPDIIPromotionType.Machan);
                        }

                        if (this.SmartAppIsActivated)
                        {
                            this.CarrouselIdPromotionList.Add(HPDIIPromotionType.SmartApp);
                        }

                        if (this.HpsaIsActivated)
                        {
                            this.CarrouselIdPromotionList.Add(HPDIIPromotionType.HPSA);
                        }

                        // The carrousel shows only when at least one promotion is active;
                        // StartCarrousel checks this flag before touching the list.
                        this.IsVisibleCarrousel = this.CarrouselIdPromotionList.Count > 0 ? true : false;
                    }
                }
            }
        }

        private static bool IsSupported(RefSupportedApp app)
        {
            // No app reference means supported.
            bool supported = true;

            if (app != null)
            {
                string osArch = string.Empty;
                // The architecture string is "x64" or "x86" for the current machine.
                osArch = ArchitectureOS.Is64Architecture() ?
                        "x64" : "x86";

                // Looks up the configured app whose Id equals the reference id exactly and
                // case-sensitively, and accepts it when any OS entry is that architecture or
                // "All".
                supported = ConfigManager.ConfigData.AppList.FirstOrDefault(x => x.Id == app.IdRefSupportedApp).OSList.Exists(x => (x.OSType == osArch) || (x.OSType == "All"));
            }

            return supported;
        }

        /// <summary>
        /// Create installable driver data component.
        /// </summary>
        /// <param name="driverData">Driver data.</param>
        /// <param name="sku">SKU data.</param>
        /// <param name="port">Port type.</param>
        /// <returns>Driver to install.</returns>
        protected InstallConfigurationBase CreateDriverComponent(RefSupportedDriver driverData, SKUConfigurationData sku, HPDIIPortType port, ElementType elementType, SoftwareVM driver)
        {
            InstallConfigurationBase component = null;

            // A null SKU returns null.
            if (sku != null)
            {
                using (InstallDriverConfigurationVM driverComponent = new InstallDriverConfigurationVM())
                {
                    // ValidateAddress can run a network probe for each driver and changes
                    // DiscoveryType, HostNameOrIPPrinter and PrintersList on the way.
                    driverComponent.Address = this.ValidateAddress(this.SelectedPrinter);
                    driverComponent.Model = sku.SkuName;
                    driverComponent.SkuFamily = sku.SkuFamily;
                    driverComponent.PrinterFamily = sku.PrinterFamily;
                    // The queue name is the selected printer's driver name, or empty when no
                    // printer is selected.
                    driverComponent.QueueName = this.SelectedPrinter != null ? this.SelectedPrinter.DriverName : string.Empty;
                    driverComponent.DriverName = driverData.DriverName;
                    // Enum.Parse throws ArgumentException for a DriverType name that isn't a
                    // member; this line is before the try block, so that exception goes to the
                    // caller.
                    driverComponent.DriverType = (DriverType)Enum.Parse(typeof(DriverType), driverData.DriverType);
                    driverComponent.PortType = port;
                    driverComponent.TypeOfProcess = HPDIITypeOfProcess.Installation;
                    // Descriptions are resolved before Id is set; GetDescription works from the id
                    // string, the component's kind and its model.
                    driverComponent.Title = GetDescription(driverData.IdRefSupportedDriver, DescriptionType.Title, driverComponent);
                    driverComponent.ShortDescription = GetDescription(driverData.IdRefSupportedDriver, DescriptionType.ShortDescription, driverComponent);
                    driverComponent.LongDescription = GetDescription(driverData.IdRefSupportedDriver, DescriptionType.LongDescription, driverComponent);
                    Driver driverFound = null;

                    try
                    {
                        // An id that is not a ComponentId member throws ArgumentException, caught
                        // below; the component is then not returned.
                        driverComponent.Id = (ComponentId)Enum.Parse(typeof(ComponentId), driverData.IdRefSupportedDriver);

                        if (elementType == ElementType.Driver)
                        {
                            // Exactly one configured driver must have this id, ignoring case;
                            // otherwise Single throws and the general catch logs it.
                            driverFound = ConfigManager.ConfigData.DriverList.Single(x => string.Equals(x.Id, driverData.IdRefSupportedDriver, StringComparison.OrdinalIgnoreCase));
                        }

                        // A driver without OS entries still yields a component, but with no path,
                        // version, size or selection set.
                        if (driverFound != null && driverFound.OSList.Count > 0)
                        {
                            // Exactly one OS entry for this architecture or "All" is required, or
                            // Single throws.
                            OsIdDriver driverOS = driverFound.OSList.Single(x => string.Equals(x.OSType, ArchitectureOS.ArchitectureValue, StringComparison.OrdinalIgnoreCase) || string.Equals(x.OSType, "All", StringComparison.OrdinalIgnoreCase));
                            // Download location, version and size come from the catalog entry; the
                            // USB path and mandatory flags come from the local configuration.
                            driverComponent.FilePath = driver.HttpURL;
                            driverComponent.UsbFilePath = driverOS.UsbFilePath;
                            driverComponent.VersionNumber = driver.Version;
                            // Example: a FileSize of 157,286,400 bytes becomes 150 MB.
                            driverComponent.FeatureSize = ConvertBytesToMb(driver.FileSize);
                            driverComponent.Mandatory = driverData.Mandatory;
                            // Mandatory drivers always start selected; others follow the
                            // configured default.
                            driverComponent.IsSelected = driverData.Mandatory || driverData.IsSelected;
                        }

                        // Selection changes of the component are routed to the derived
                        // OnFeatureSizeChecked.
                        driverComponent.FeatureSelected += this.OnFeatureSizeChecked;
                        driverComponent.IsInstalled = false;
                        component = driverComponent;
                    }
                    catch (ArgumentException ex)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetDriversToInstall() ---> The Driver id " + driverData.IdRefSupportedDriver + " is not a member of the ComponentID enumeration.");
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetDriversToInstall() ---> There is an exception: " + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetDriversToInstall() ---> The Driver object is null.");
                        HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBaseVM:GetDriversToInstall() ---> There is an exception: " + ex.Message);
                    }
                }
            }

            return component;
        }

        /// <summary>
        /// Create installable App data component.
        /// </summary>
        /// <param name="appData">App data.</param>
        /// <returns>App to install.</returns>
        protected InstallConfigurationBase CreateAppComponent(RefSupportedApp appData, SoftwareVM software)
        {
            InstallConfigurationBase component = null;

            using (InstallConfigurationBase appComponent = new InstallAppConfigurationVM())
            {
                // Apps are not tied to a printer port.
                appComponent.PortType = HPDIIPortType.None;
                App appFound = null;

                try
                {
                    // A non-member id or a failed configuration lookup jumps to the catch, and
                    // null is returned.
                    appComponent.Id = (ComponentId)Enum.Parse(typeof(ComponentId), appData.IdRefSupportedApp);
                    appFound = ConfigManager.ConfigData.AppList.Single(x => string.Equals(x.Id, appData.IdRefSupportedApp, StringComparison.OrdinalIgnoreCase));

                    if (appFound != null && appFound.OSList.Count > 0)
                    {
                        // Exactly one OS entry for this architecture or "All"; it supplies
                        // installer arguments, registry name, visibility and uninstall settings,
                        // while URL, size and version come from the catalog entry.
                        OsIdApp appOS = appFound.OSList.Single(x => string.Equals(x.OSType, ArchitectureOS.ArchitectureValue, StringComparison.OrdinalIgnoreCase) || string.Equals(x.OSType, "All", StringComparison.OrdinalIgnoreCase));
                        appComponent.FilePath = software.HttpURL;
                        appComponent.InstallerArgs = appOS.InstallerArguments;
                        appComponent.WaitForExit = appOS.WaitForExit;
                        appComponent.FeatureSize = ConvertBytesToMb(software.FileSize);
                        appComponent.RegistryEntry = appOS.RegistryEntry;
                        appComponent.OSType = appOS.OSType;
                        appComponent.Visible = appOS.Visible;
                        appComponent.Uninstall = appOS.Uninstall;
                        appComponent.UninstallCommand = appOS.UninstallCommand;
                        appComponent.RegisterInstallation = appOS.RegisterInstallation;
                        appComponent.VersionNumber = software.Version;
                        appComponent.Mandatory = appData.Mandatory;
                        appComponent.IsSelected = appData.Mandatory || appData.IsSelected;
                        appComponent.TypeOfProcess = HPDIITypeOfProcess.Installation;
                        appComponent.Title = GetDescription(appData.IdRefSupportedApp, DescriptionType.Title, appComponent);
                        appComponent.ShortDescription = GetDescription(appData.IdRefSupportedApp, DescriptionType.ShortDescription, appComponent);
                        appComponent.LongDescription = GetDescription(appData.IdRefSupportedApp, DescriptionType.LongDescription, appComponent);
                    }

                    appComponent.FeatureSelected += this.OnFeatureSizeChecked;

                    // The installed check uses the VersionNumber set above, so an app already
                    // present at an acceptable version starts installed and unchecked, and its
                    // promotion is marked installed.
                    if (this.ExistAppAndCheckVersionNumber(appComponent))
                    {
                        appComponent.IsInstalled = true;
                        appComponent.IsSelected = false;

                        switch (appComponent.Id)
                        {
                            case ComponentId.Machan:
                                if (this.MachanConfiguration != null)
                                {
                                    this.MachanConfiguration.IsInstalled = true;
                                }

                                break;
                            case ComponentId.HPSA:
                                if (this.HpsaConfiguration != null)
                                {
                                    this.HpsaConfiguration.IsInstalled = true;
                                }

                                break;
                        }
                    }

                    // Hidden apps are never returned, even when found installed.
                    if (appComponent.Visible)
                    {
                        component = appComponent;
                    }
                }
                catch (Exception)
                {
                    // Any failure here returns null.
                    HPDIntegratedInstallerLogger.Logger.Error("WizardMaintenanceInstallationVM:GetAppsToInstall() ---> The App object is null.");
                }
            }

            return component;
        }

        /// <summary>
        /// Create installable App data component.
        /// </summary>
        /// <param name="app">App data.</param>
        /// <returns>App to install.</returns>
        protected InstallConfigurationBase CreateAppComponent(App app)
        {
            InstallConfigurationBase component = null;

            using (InstallConfigurationBase appComponent = new InstallAppConfigurationVM())
            {
                appComponent.PortType = HPDIIPortType.None;
                App appFound = null;

                try
                {
                    appComponent.Id = (ComponentId)Enum.Parse(typeof(ComponentId), app.Id);
                    appFound = ConfigManager.ConfigData.AppList.Single(x => string.Equals(x.Id, app.Id, StringComparison.OrdinalIgnoreCase));

                    if (appFound != null && appFound.OSList.Count > 0)
                    {
                        OsIdApp appOS = appFound.OSList.Single(x => string.Equals(x.OSType, ArchitectureOS.ArchitectureValue, StringComparison.OrdinalIgnoreCase) || string.Equals(x.OSType, "All", StringComparison.OrdinalIgnoreCase));
                        // All values, including installer path, size and version, come from the
                        // local configuration; no catalog entry is involved.
                        appComponent.FilePath = appOS.InstallerPath;
                        appComponent.InstallerArgs = appOS.InstallerArguments;
                        appComponent.WaitForExit = appOS.WaitForExit;
                        appComponent.FeatureSize = appOS.FeatureSizeMB;
                        appComponent.RegistryEntry = appOS.RegistryEntry;
                        appComponent.OSType = appOS.OSType;
                        appComponent.Visible = appOS.Visible;
                        appComponent.Uninstall = appOS.Uninstall;
                        appComponent.UninstallCommand = appOS.UninstallCommand;
                        appComponent.RegisterInstallation = appOS.RegisterInstallation;
                        appComponent.VersionNumber = appOS.VersionNumber;
                        // Apps built this way are never mandatory and start selected unless found
                        // installed below.
                        appComponent.Mandatory = false;
                        appComponent.IsSelected = true;
                        appComponent.TypeOfProcess = HPDIITypeOfProcess.Installation;
                        appComponent.Title = GetDescription(app.Id, DescriptionType.Title, appComponent);
                        appComponent.ShortDescription = GetDescription(app.Id, DescriptionType.ShortDescription, appComponent);
                        appComponent.LongDescription = GetDescription(app.Id, DescriptionType.LongDescription, appComponent);
                    }

                    appComponent.FeatureSelected += this.OnFeatureSizeChecked;

                    // With UninstallAllSoftwareIsChecked set, any installed version passes and
                    // ExistApp also reads the uninstall command, which GetAppsInstalled depends
                    // on.
                    if (this.ExistAppAndCheckVersionNumber(appComponent))
                    {
                        appComponent.IsInstalled = true;
                        appComponent.IsSelected = false;

                        switch (appComponent.Id)
                        {
                            case ComponentId.Machan:
                                if (this.MachanConfiguration != null)
                                {
                                    this.MachanConfiguration.IsInstalled = true;
                                }

                                break;
                            case ComponentId.HPSA:
                                if (this.HpsaConfiguration != null)
                                {
                                    this.HpsaConfiguration.IsInstalled = true;
                                }

                                break;
                        }
                    }

                    if (appComponent.Visible)
                    {
                        component = appComponent;
                    }
                }
                catch (Exception)
                {
                    HPDIntegratedInstallerLogger.Logger.Error("WizardMaintenanceInstallationVM:GetAppsToInstall() ---> The App object is null.");
                }
            }

            return component;
        }

        /// <summary>
        /// Gets icc profiles from the configuration file created by the HPDIIntegratedInstaller.
        /// </summary>
        /// <param name="sku">Sku to be searched in the config file.</param>
        /// <returns>Instance of the Icc Profiles component.</returns>
        protected InstallConfigurationBase GetIccProfilesToInstall(SKUConfigurationData sku)
        {
            InstallConfigurationBase component = null;

            if (sku != null)
            {
                using (InstallConfigurationBase iccComponent = new InstallIccConfigurationVM())
                {
                    iccComponent.Id = ComponentId.IccProfiles;
                    // Reads the selectedPrinter field directly, so a printer must be selected
                    // before this runs; the null check above covers only the SKU.
                    iccComponent.Address = this.selectedPrinter.HostName;
                    iccComponent.Ip = this.selectedPrinter.NetworkConnection;
                    iccComponent.Model = sku.SkuName;
                    iccComponent.SkuFamily = sku.SkuFamily;
                    // Reported as zero size, so it does not change the required space total.
                    iccComponent.FeatureSize = 0;
                    iccComponent.Uninstall = true;
                    // Preselected only when no registered profile prefix matches the model.
                    iccComponent.IsSelected = !ExistIccProfiles(iccComponent);
                    iccComponent.TypeOfProcess = HPDIITypeOfProcess.Installation;
                    // Descriptions use the fixed id "IccDll", which must equal the Icc
                    // localization name ignoring case, or all three texts stay empty.
                    iccComponent.Title = GetDescription("IccDll", DescriptionType.Title, iccComponent);
                    iccComponent.ShortDescription = GetDescription("IccDll", DescriptionType.ShortDescription, iccComponent);
                    iccComponent.LongDescription = GetDescription("IccDll", DescriptionType.LongDescription, iccComponent);
                    iccComponent.FeatureSelected += this.OnFeatureSizeChecked;

                    component = iccComponent;
                }
            }

            return component;
        }

        /// <summary>
        /// Discover printers
        /// </summary>
        /// <returns>HPDIIProcessError.</returns>
        protected HPDIIProcessError StartDiscoverPrinters()
        {
            // NotPrintedQueue is the result when nothing below replaces it, such as a failed
            // ValidateIp probe.
            HPDIIProcessError errorType = HPDIIProcessError.NotPrintedQueue;
            
            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:StartDiscoverPrinters() ---> Start discovering printers.");

            ICollection<DevicePrinter> printersFound = new Collection<DevicePrinter>();
            // Cleared for every discovery type, including ValidateIp, which never refills it; the
            // ByIP branch also leaves it empty when no printer answers.
            this.PrintersList.Clear();
            
            DiscoveryManager discoveryManager = null;

            try
            {
                // A constructor failure is logged and reported as NotReceptionType below instead
                // of being rethrown.
                discoveryManager = new DiscoveryManager(new TrinityDiscovery(), ConfigManager.ConfigData.SupportedSKUsList);
            }
            catch (Exception ex)
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:StartDiscoverPrinters() ---> Error discovering printers.");
                HPDIntegratedInstallerLogger.Logger.Error(ex.Message);
            }

            if (discoveryManager == null)
            {
                errorType = HPDIIProcessError.NotReceptionType;
            }
            else
            {
                // The DiscoveryType set by the check boxes or by IsValidHostName picks the method;
                // unlisted values fall back to network discovery.
                switch (this.DiscoveryType)
                {
                    case HPDiscoveryType.ByReception:
                        this.PrintersList = discoveryManager.DiscoverPrintersByNet();                        
                        break;
                    case HPDiscoveryType.ByIP:
                        DevicePrinter printerResearch = discoveryManager.DiscoverPrintersByIP(this.HostNameOrIPPrinter);
                        if (printerResearch != null)
                        {
                            printersFound.Add(printerResearch);
                            this.PrintersList = printersFound;
                        }                        
                        break;
                    case HPDiscoveryType.ValidateIp:
                        // ValidateIp only probes and reports Success; it doesn't change the
                        // selected printer.
                        if (discoveryManager.DiscoverPrintersByIP(this.HostNameOrIPPrinter) != null)
                        {
                            errorType = HPDIIProcessError.Success;
                        }

                        break;
                    case HPDiscoveryType.ByUsb:
                        ICollection<DevicePrinter> printerQueueList = discoveryManager.DiscoverPrintersQueues();
                        ICollection<DevicePrinter> printerUsbList = discoveryManager.DiscoverPrintersByUsb();

                        // USB discovery merges printer queues with directly detected USB devices.
                        this.PrintersList = FilterPrintersByQueueAndUsb(printerQueueList, printerUsbList);
                        break;
                    default:
                        this.PrintersList = discoveryManager.DiscoverPrintersByNet();
                        break;
                }

                if (this.DiscoveryType != HPDiscoveryType.ValidateIp)
                {
                    // A nonempty list is Success, an empty one ConnectionError.
                    if (this.PrintersList.Count > 0)
                    {
                        foreach (DevicePrinter printer in this.PrintersList)
                        {
                            // Printers whose model matches a configured SKU, ignoring case, get
                            // that SKU's display name; Single throws if two SKUs match.
                            if (ConfigManager.ConfigData.SKUConfigurationList.Exists(device => device.SkuName.Equals(printer.Model, StringComparison.OrdinalIgnoreCase)))
                            {
                                string nameToDisplay = ConfigManager.ConfigData.SKUConfigurationList.Single(x => x.SkuName.Equals(printer.Model, StringComparison.OrdinalIgnoreCase)).NameToDisplay;
                                if (!string.IsNullOrEmpty(nameToDisplay))
                                {
                                    printer.NameToDisplay = nameToDisplay;
                                }
                            }
                        }

                        errorType = HPDIIProcessError.Success;
                    }
                    else
                    {
                        errorType = HPDIIProcessError.ConnectionError;
                    }

                    // Selects the first printer; with an empty list the SelectedPrinter setter
                    // ignores the null, so the earlier selection remains.
                    this.SelectedPrinter = this.PrintersList.OfType<DevicePrinter>().FirstOrDefault();
                }
            }

            return errorType;
        }

        private static ICollection<DevicePrinter> FilterPrintersByQueueAndUsb(ICollection<DevicePrinter> printerQueueList, ICollection<DevicePrinter> printerUsbList)
        {
            ICollection<DevicePrinter> printersToReturn = new Collection<DevicePrinter>();

            foreach (DevicePrinter printerUsb in printerUsbList)
            {
                // Only USB devices whose model matches a SKU marked UsbSupported, ignoring case,
                // are considered.
                if (ConfigManager.ConfigData.SKUConfigurationList.Exists(device => device.UsbSupported && device.SkuName.Equals(printerUsb.Model, StringComparison.OrdinalIgnoreCase)))
                {
                    bool printerFound = false;
                    foreach (DevicePrinter printer in printerQueueList.Where(x => x.InfoConnectionType == Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery.ConnectionType.USB))
                    {
                        // A USB queue matches when its model or driver name contains the device
                        // model, ignoring case, and is returned with its Model replaced by the
                        // device model. Example: device "X100" and queue driver name "Queue X100
                        // PCL" return that queue with Model "X100".
                        if (printer.Model.ToUpperInvariant().Contains(printerUsb.Model.ToUpperInvariant()) || printer.DriverName.ToUpperInvariant().Contains(printerUsb.Model.ToUpperInvariant()))
                        {
                            printerFound = true;
                            printer.Model = printerUsb.Model;
                            // A queue that matches two devices is added twice.
                            printersToReturn.Add(printer);
                        }
                    }

                    // With no matching queue the bare device is returned with an empty driver
                    // name, which later becomes the QueueName of created drivers.
                    if (!printerFound)
                    {
                        printerUsb.DriverName = string.Empty;
                        printersToReturn.Add(printerUsb);
                    }
                }
            }

            return printersToReturn;
        }

        /// <summary>
        /// Start Components to Install the Software
        /// </summary>
        /// <returns>HPDIIProcessError.</returns>
        protected HPDIIProcessError StartComponentsToInstall(bool isSkuSelected, HPDIIMaintenanceComponentsToInstall typeOfComponent)
        {
            HPDIIProcessError errorType = HPDIIProcessError.NotPrintedQueue;

            HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:StartComponentsToInstall() ---> Start components to install process.");

            try
            {
               // Any previous component list is cleared first, even when the lookup below fails.
               this.Components.Clear();

                SKUConfigurationData skuData = null;
                HPDIIPortType connectionType = HPDIIPortType.None;

                // isSkuSelected uses the model picked from the list with the Printer port type;
                // otherwise port type and SKU come from the discovered printer, which must not be
                // null or the catch below logs the failure.
                if (isSkuSelected)
                {
                    connectionType = HPDIIPortType.Printer;
                    skuData = this.SelectedModel;
                }
                else
                {
                    connectionType = this.SelectedPrinter.InfoConnectionType == Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery.ConnectionType.USB ? HPDIIPortType.USB : HPDIIPortType.Network;
                    // FindSkuInConfigFile returns null for an unknown model, which skips component
                    // creation.
                    skuData = FindSkuInConfigFile(this.SelectedPrinter.Model);
                }

                if (ConfigManager.ConfigData.SupportedSKUsList != null && skuData != null)
                {
                    // Components must be set before GetPromotionsToDisplay, which looks for Machan
                    // and HPSA in it.
                    this.Components = this.GetComponentsToInstall(skuData, connectionType, typeOfComponent);
                    this.GetPromotionsToDisplay(skuData);

                    // Each component's property changes go to OnComponentPropertyChanged.
                    this.Components.ToList().ForEach(x => x.PropertyChanged += OnComponentPropertyChanged);
                }
                else
                {
                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:StartComponentsToInstall() ---> The supported SKUs list is null o empty.");
                }
            }
            catch (Exception ex)
            {
                HPDIntegratedInstallerLogger.Logger.Error("WizardInstallationBase:StartComponentsToInstall() ---> There was an error accessing the list of supported SKU.");
                HPDIntegratedInstallerLogger.Logger.Error(ex.Message);
            }

            // Both outcomes report Success. With components, Next needs at least one selected
            // driver; with none, Next is enabled so the wizard can move on.
            if (this.Components != null && this.Components.Count > 0)
            {
                errorType = HPDIIProcessError.Success;
                // Required space is recalculated from the new list.
                this.GetTotalFeatureSize();
                this.IsEnabledNextButton = this.CheckSelectedComponents(true);
            }
            else
            {
                errorType = HPDIIProcessError.Success;
                this.IsEnabledNextButton = true;
            }

            return errorType;
        }

        private void OnComponentPropertyChanged(object sender, EventArgs e)
        {
            // Only while the static newSoftwareChecked flag is set is the changing component
            // remembered; the flag is then cleared, so just the first property change after it is
            // raised is captured.
            if (newSoftwareChecked)
            {
                senderLastObject = (InstallConfigurationBase)sender;
                newSoftwareChecked = false;
            }
        }
             

        /// <summary>
        /// Start Carrousel of methods.
        /// </summary>
        protected void StartCarrousel()
        {
            // Runs once per instance: after the timer exists later calls do nothing, and nothing
            // happens unless GetPromotionsToDisplay made the carrousel visible.
            if (this.backgroundUpdateTimer == null && this.IsVisibleCarrousel)
            {               
                // Fallback display time in seconds, kept when the first list entry matches no
                // case.
                int secondsTime = 3;

                if (this.MachanIsActivated)
                {
                    // Images load from ImagePath relative to the parent of the executable's
                    // folder; an absolute local path given to Uri becomes a file URI.
                    string machanPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\..\" + this.MachanConfiguration.ImagePath;
                    this.MachanConfiguration.Image = new BitmapImage(new Uri(machanPath));
                }

                if (this.HpsaIsActivated)
                {
                    string hpsaPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\..\" + this.HpsaConfiguration.ImagePath;
                    this.HpsaConfiguration.Image = new BitmapImage(new Uri(hpsaPath));
                }

                if (this.SmartAppIsActivated)
                {
                    string smartAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\..\" + this.SmartAppConfiguration.ImagePath;
                    this.SmartAppConfiguration.Image = new BitmapImage(new Uri(smartAppPath));
                }

                // Shows the entry at switcher, 0 at first, and takes its Time in seconds; the list
                // must be nonempty, which holds when IsVisibleCarrousel was set by
                // GetPromotionsToDisplay.
                switch (this.CarrouselIdPromotionList[this.switcher])
                {
                    case HPDIIPromotionType.Machan:
                        this.MachanIsSelected = true;
                        secondsTime = this.MachanConfiguration.Time;
                        break;
                    case HPDIIPromotionType.SmartApp:
                        this.SmartAppIsSelected = true;
                        secondsTime = this.SmartAppConfiguration.Time;
                        break;
                    case HPDIIPromotionType.HPSA:
                        this.HpsaIsSelected = true;
                        secondsTime = this.HpsaConfiguration.Time;
                        break;
                    default:
                        break;
                }

                // A single promotion is shown without rotation; only two or more start the timer.
                if (this.CarrouselIdPromotionList.Count > 1)
                {
                    // A DispatcherTimer ticks on the UI thread, so the tick handler can set bound
                    // properties directly.
                    this.backgroundUpdateTimer = new DispatcherTimer(DispatcherPriority.Normal);
                    this.backgroundUpdateTimer.Tick += this.OnBackgroundTimedEvent;
                    // TimeSpan(days, hours, minutes, seconds): only the seconds part is used.
                    this.backgroundUpdateTimer.Interval = new TimeSpan(0, 0, 0, secondsTime);

                    HPDIntegratedInstallerLogger.Logger.Info("WizardInstallationBase:StartCarrousel() ---> Start carrousel process.");
                    this.backgroundUpdateTimer.Start();
                }
            }
        }

        private void OnBackgroundTimedEvent(object sender, EventArgs e)
        {
            // Each tick shows the entry at switcher, sets the next interval to that entry's Time,
            // then advances switcher with wrap-around.
            switch (this.CarrouselIdPromotionList[this.switcher])
            {
                case HPDIIPromotionType.Machan:
                    this.MachanIsSelected = true;
                    this.backgroundUpdateTimer.Interval = new TimeSpan(0, 0, 0, this.MachanConfiguration.Time);
                    break;
                case HPDIIPromotionType.SmartApp:
                    this.SmartAppIsSelected = true;
                    this.backgroundUpdateTimer.Interval = new TimeSpan(0, 0, 0, this.SmartAppConfiguration.Time);
                    break;
                case HPDIIPromotionType.HPSA:
                    this.HpsaIsSelected = true;
                    this.backgroundUpdateTimer.Interval = new TimeSpan(0, 0, 0, this.HpsaConfiguration.Time);
                    break;
                default:
                    break;
            }

            // Trace with Machan 5 s and HPSA 8 s: start shows Machan and waits 5 s; tick 1 shows
            // Machan again, switcher 0 to 1, waits 5 s; tick 2 shows HPSA, switcher 1 to 0, waits
            // 8 s; tick 3 shows Machan again.
            if (this.switcher < this.CarrouselIdPromotionList.Count - 1)
            {
                this.switcher++;
            }
            else
            {
                this.switcher = 0;
            }
        }

        /// <summary>
        /// Get the total features size.
        /// </summary>
        protected void GetTotalFeatureSize()
        {
            // Sums FeatureSize, in MB, of selected components only.
            float requiredSpace = 0;
            foreach (InstallConfigurationBase component in this.Components)
            {
                if (component.IsSelected)
                {
                    requiredSpace += component.FeatureSize;
                }
            }

            // Example: selected sizes 120.5 and 30.25 give "150.75" followed by the localized MB
            // unit; the 0.## format drops trailing zeros, so 150.0 prints "150".
            this.RequiredSpace = string.Format(CultureInfo.CurrentCulture, "{0:0.##}", requiredSpace) + " " + this.locator.GetStringNames("litMB");
            // The label hides when the selected total is zero; the explicit notification is needed
            // because the property is an auto-property.
            this.IsVisibleSpaceRequiredTextBlock = requiredSpace == 0 ? false : true;
            this.OnPropertyChanged("IsVisibleSpaceRequiredTextBlock");
        }

        /// <summary>
        /// Make text for index steps.
        /// </summary>
        /// <returns>Text of the index step.</returns>
        protected string MakeIndexStepText(string name, int currentStep, int totalSteps)
        {
            string indexStepResult = string.Empty;

            if (this.Locator != null)
            {
                // The localized pattern gets currentStep as {0} and totalSteps as {1}; for example
                // "Step {0} of {1}" with 2 and 3 gives "Step 2 of 3". A missing locator gives an
                // empty string.
                indexStepResult = string.Format(CultureInfo.InvariantCulture, this.Locator.GetStringNames(name), currentStep, totalSteps);
            }
            else
            {
                HPDIntegratedInstallerLogger.Logger.Error("Locator is invalid");
            }

            return indexStepResult;
        }

        /// <summary>
        /// Check if a component was selected.
        /// </summary>
        /// <returns>Boolean value.</returns>
        protected bool CheckSelectedComponents(bool isDriver)
        {
            bool selected = false;

            // With isDriver true, the result is true only if some selected component is a driver;
            // with false, any selected component counts. An empty Components list gives false.
            foreach (InstallConfigurationBase component in this.Components)
            {
                if (isDriver && component.IsDriver && component.IsSelected)
                {
                    selected = true;
                }
                else if (!isDriver && component.IsSelected)
                {
                    selected = true;
                }
            }

            return selected;
        }

        /// <summary>
        /// Close the wizard window.
        /// </summary>
        protected void CloseView()
        {
            // Raised with null sender and null args, so handlers must not rely on either; with no
            // subscriber nothing happens.
            if (this.CloseWizardWindow != null)
            {
                this.CloseWizardWindow(null, null);
            }
        }

        private bool CheckIsNotEmptyTextBox(string fieldString)
        {
            // True for any nonempty string, whitespace included; a null argument throws because
            // Length is read directly.
            if (fieldString.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static string GetTitleLocalization()
        {
            string title = string.Empty;

            string product = ConfigManager.ConfigData.Product;

            // Every entry whose id contains the key overwrites the title, so the last match wins;
            // {0} is replaced by the product name, and no match gives an empty title.
            foreach (LocalizationString localization in ConfigManager.LocalizationData.Lang.PrinterSeries.StringList)
            {
                if (localization.Id.Contains("litPrinterSeriesTitle"))
                {
                    title = localization.Value.Replace("{0}", product);
                }
            }

            return title;
        }

        private static float ConvertBytesToMb(int bytes)
        {
            // Divides by 1024 twice and rounds to two decimals, so 1,500,000 bytes become 1.43 MB;
            // the int parameter caps input at about 2048 MB.
            return (float)Math.Round(bytes / 1024.0 / 1024.0, 2);
        }

        /// <summary>
        /// Simple member for first initialitation.
        /// </summary>
        public static bool firstInitialitation = true;
    }
}
