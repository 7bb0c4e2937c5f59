/*
 * Abstract view model base for one installable component. It holds the component's descriptive and
 * configuration data, bindable status flags and two events. Concrete subclasses supply the
 * install, uninstall and upgrade logic through the three abstract Run methods, each returning an
 * HPDIIProcessError. Status setters raise PropertyChanged, and derived properties such as
 * ComponentIsEnabled and IsFailedOrCancelled are refreshed by the setters they depend on. Setting
 * Mandatory, IsInstalled or IsSelected also raises FeatureSelected. Only Title, Id, VersionNumber,
 * ProcessStatus and TypeOfProcess are public properties left visible to XmlSerializer; every other
 * public property carries XmlIgnore.
 */
using System;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities;
using Com.Hp.Evraria.Briberix.Ins.Model.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;
using Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities.ExtractAndInstall;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Localization;
using System.Runtime.CompilerServices;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities.Network;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Installation
{
    /// <summary>
    /// Each instance owns its own InstallationManager. The status flags are meant for view binding
    /// through the OnPropertyChanged calls inherited from ViewModelBase.
    /// </summary>
    [Serializable]
    abstract public class InstallConfigurationBase : ViewModelBase
    {
        #region Delegates
        /// <summary>
        /// Its signature matches UpdateSize(int), so UpdateSize can be wrapped in this delegate to
        /// report download progress.
        /// </summary>
        public delegate void UpdateSizeDownloadedCallback(int size);

        #endregion

        #region Constants and Enumerations
        /// <summary>
        /// Raised by LaunchInstallationProcessEvent. The event args carry this component and a copy
        /// of ProcessStatus taken at the moment of raising.
        /// </summary>
        public event EventHandler<InstallationEventArgs> InstallationProcessStatusChanged;
        /// <summary>
        /// Raised by LaunchFeatureCheckedEvent, which the Mandatory, IsInstalled and IsSelected
        /// setters call. It fires on every assignment, even when the value is unchanged.
        /// </summary>
        public event EventHandler<EventArgs> FeatureSelected;

        #endregion

        #region properties

        /// <summary>
        /// Written as a "Title" child element when serialized to XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string ShortDescription { get; set; }
        
        /// <summary>
        /// Counter for WaitForSpecifiedTime, reset to zero at the start of each call. The XmlIgnore
        /// attribute has no effect on a private field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private int maxMilliseconds = 0;

        [System.Xml.Serialization.XmlIgnore()]
        private bool visible = false;
        /// <summary>
        /// Plain visibility flag that only raises its own change notice.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
                OnPropertyChanged("Visible");
            }
        }
         [System.Xml.Serialization.XmlIgnore()]
        private bool mandatory = false;
        /// <summary>
        /// Feeds ComponentIsEnabled, so the setter also notifies that derived property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Mandatory
        {
            get
            {
                return mandatory;
            }
            set
            {
                mandatory = value;
                // FeatureSelected handlers run after the field is updated but before
                // PropertyChanged fires, so they already read the new value.
                LaunchFeatureCheckedEvent();
                OnPropertyChanged("Mandatory");
                OnPropertyChanged("ComponentIsEnabled");
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        private bool isInstalled = false;
        /// <summary>
        /// Like Mandatory, this feeds ComponentIsEnabled and raises FeatureSelected on every set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsInstalled
        {
            get
            {
                return isInstalled;
            }
            set
            {
                isInstalled = value;
                LaunchFeatureCheckedEvent();
                OnPropertyChanged("IsInstalled");
                OnPropertyChanged("ComponentIsEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isSelected = false;
        /// <summary>
        /// Selection changes raise FeatureSelected. ComponentIsEnabled is not notified because it
        /// does not depend on IsSelected.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                LaunchFeatureCheckedEvent();
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// There is no backing field; the value is recomputed on each read. For example,
        /// IsInstalled=true with Mandatory=false gives false, and only the false/false case gives
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ComponentIsEnabled
        {
            get
            {
                return !IsInstalled && !Mandatory;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string LongDescription { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        private bool isDetailsEnabled = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDetailsEnabled
        {
            get
            {
                return isDetailsEnabled;
            }
            set
            {
                isDetailsEnabled = value;
                OnPropertyChanged("IsDetailsEnabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isProcessInProgress = false;
        /// <summary>
        /// This flag and IsProcessCompleted, IsReady and IsFailed are the four flags cleared by
        /// StartStatusProcess.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsProcessInProgress
        {
            get
            {
                return isProcessInProgress;
            }
            set
            {
                isProcessInProgress = value;
                OnPropertyChanged("IsProcessInProgress");
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        private bool isProcessCompleted = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool IsProcessCompleted
        {
            get
            {
                return isProcessCompleted;
            }
            set
            {
                isProcessCompleted = value;
                OnPropertyChanged("IsProcessCompleted");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string FilePath { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string UsbFilePath { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string InstallerArgs { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string UninstallString { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public HPDesignjetTypeOfRegistryBase RegistryBaseKey { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string RegistryPath { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string RegistryEntry { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string OSType { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public float FeatureSize { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string Address { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string Ip { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string Model { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string SkuFamily { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string PrinterFamily { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string DriverName { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public DriverType DriverType { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string QueueName { get; set; }
        
        /// <summary>
        /// Serialized as an XML attribute named "Id" rather than as an element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Id")]
        public ComponentId Id { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool Uninstall { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string UninstallCommand { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool RegisterInstallation { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool WaitForExit { get; set; }

        /// <summary>
        /// Written as a "VersionNumber" element, next to ProcessStatus.
        /// </summary>
        [System.Xml.Serialization.XmlElement("VersionNumber")]
        public string VersionNumber { get; set; }

        //Status of the component internally
        [System.Xml.Serialization.XmlElement("ProcessStatus")]
        public HPDIICheckProcessStatus ProcessStatus { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public HPDIIPortType PortType { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        private bool isDownloadInProgress = false;
        /// <summary>
        /// Download flags are not touched by StartStatusProcess, so they keep their values across a
        /// status reset.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDownloadInProgress
        {
            get
            {
                return isDownloadInProgress;
            }
            set
            {
                isDownloadInProgress = value;
                OnPropertyChanged("IsDownloadInProgress");
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        private bool isDownloadCompleted = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDownloadCompleted
        {
            get
            {
                return isDownloadCompleted;
            }
            set
            {
                isDownloadCompleted = value;
                OnPropertyChanged("IsDownloadCompleted");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isReady = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool IsReady
        {
            get
            {
                return isReady;
            }
            set
            {
                isReady = value;
                OnPropertyChanged("IsReady");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isFailed = false;
        /// <summary>
        /// Also notifies IsFailedOrCancelled, because that property is derived from this flag.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsFailed
        {
            get
            {
                return isFailed;
            }
            set
            {
                isFailed = value;
                OnPropertyChanged("IsFailed");
                OnPropertyChanged("IsFailedOrCancelled");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        private bool isCancelled = false;
        [System.Xml.Serialization.XmlIgnore]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Cancelled", Justification = "Cancelled is correct spelling in en-uk")]
        public bool IsCancelled
        {
            get
            {
                return isCancelled;
            }
            set
            {
                isCancelled = value;
                OnPropertyChanged("IsCancelled");
                OnPropertyChanged("IsFailedOrCancelled");
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Cancelled", Justification = "Cancelled is correct spelling in en-uk")]
        public bool IsFailedOrCancelled
        {
            get
            {
                return IsFailed || IsCancelled;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        private bool isCanceledByInstallation = false;
        /// <summary>
        /// Kept separate from IsCancelled, so setting it neither changes IsFailedOrCancelled nor
        /// raises that property's notice.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsCanceledByInstallation
        {
            get
            {
                return isCanceledByInstallation;
            }
            set
            {
                isCanceledByInstallation = value;
                OnPropertyChanged("IsCanceledByInstallation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isDriver = false;
        [CLSCompliant(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDriver
        {
            get
            {
                return this.isDriver;
            }
            set
            {
                this.isDriver = value;
            }
        }

        /// <summary>
        /// Gets the current installation manager
        /// </summary>
        protected InstallationManager CurrentInstallationManager
        {
            // Returns the manager created by this instance's field initializer, giving subclasses
            // access to it.
            get { return installationManager; }
        }


        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isApp = false;
        [CLSCompliant(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool IsApp
        {
            get
            {
                return this.isApp;
            }
            set
            {
                this.isApp = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        private bool isIcc = false;
        [CLSCompliant(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool IsIcc
        {
            get
            {
                return this.isIcc;
            }
            set
            {
                this.isIcc = value;
            }
        }
        

        /// <summary>
        /// Created once per instance by the field initializer. NonSerialized keeps it out of binary
        /// serialization.
        /// </summary>
        [NonSerialized]
        private InstallationManager installationManager = new InstallationManager();
        [System.Xml.Serialization.XmlIgnore()]
        private string progressDetail = string.Empty;
        /// <summary>
        /// Free-text progress message; each assignment notifies bindings.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string ProgressDetail
        {
            get
            {
                return progressDetail;
            }
            set
            {
                progressDetail = value;
                OnPropertyChanged("ProgressDetail");
            }
        }

        /// <summary>
        /// Serialized as an XML attribute named "TypeOfProcess".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TypeOfProcess")]
        public HPDIITypeOfProcess TypeOfProcess { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Protected, so only subclasses can construct an instance. All field defaults come from
        /// the initializers.
        /// </summary>
        protected InstallConfigurationBase()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the four progress flags before a new run. IsFailed also notifies
        /// IsFailedOrCancelled. IsCancelled, the download flags and ProcessStatus are left
        /// unchanged.
        /// </summary>
        public void StartStatusProcess()
        {
            IsProcessInProgress = false;
            IsProcessCompleted = false;
            IsReady = false;
            IsFailed = false;
        }

        /// <summary>
        /// Each subclass implements these three operations and reports the outcome as an
        /// HPDIIProcessError.
        /// </summary>
        public abstract HPDIIProcessError RunInstall();
        public abstract HPDIIProcessError RunUninstall();
        public abstract HPDIIProcessError RunUpgrade();

        /// <summary>
        /// The null check skips raising when no handler is attached. A new EventArgs is created for
        /// each call.
        /// </summary>
        public void LaunchFeatureCheckedEvent()
        {
            if (FeatureSelected != null)
            {
                FeatureSelected(this, new EventArgs());
            }
        }



        /// <summary>
        /// Set ProcessStatus before calling this, because the status is copied into the event args
        /// at raise time. Nothing is raised when there are no subscribers.
        /// </summary>
        public void LaunchInstallationProcessEvent()
        {
            if (InstallationProcessStatusChanged != null)
            {
                var e = new InstallationEventArgs(this);
                e.Status = ProcessStatus;
                InstallationProcessStatusChanged(this, e);
            }
        }

        /// <summary>
        /// Blocks the calling thread in one-second sleeps until maxTime seconds have passed. For
        /// example, maxTime=3 loops three times: 1000, 2000, then 3000 ms, where 3000 &lt; 3000
        /// fails and the loop ends. Zero or negative input returns at once.
        /// </summary>
        protected void WaitForSpecifiedTime(int maxTime)
        {
            maxMilliseconds = 0;
            if (maxTime > 0 && maxTime < int.MaxValue)
            {
                while (maxMilliseconds < maxTime * 1000)
                {
                    System.Threading.Thread.Sleep(1000);
                    // The counter advances by the fixed sleep length, not by measured elapsed
                    // time.
                    maxMilliseconds += 1000;
                }
            }
        }



        #endregion

        #region Private Methods
        /// <summary>
        /// Backing fields for the two download-progress properties below, both starting at false
        /// and zero.
        /// </summary>
        private bool isCurrentPercentageEnabled = false;
        private int currentSizeDownloaded = 0;
        /// <summary>
        /// Bindable flag whose setter raises its own change notice; nothing else in this class
        /// reads it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsCurrentPercentageEnabled
        {
            get
            {
                return isCurrentPercentageEnabled;
            }
            set
            {
                isCurrentPercentageEnabled = value;
                OnPropertyChanged("IsCurrentPercentageEnabled");
            }
        }
        
        /// <summary>
        /// The unit is whatever the caller passes to UpdateSize. Each set raises PropertyChanged so
        /// progress bindings refresh.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int CurrentSizeDownloaded
        {
            get
            {
                return this.currentSizeDownloaded;
            }
            set
            {
                this.currentSizeDownloaded = value;
                OnPropertyChanged("CurrentSizeDownloaded");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Assigns through the property rather than the field, so PropertyChanged fires. Its
        /// signature matches UpdateSizeDownloadedCallback.
        /// </summary>
        public void UpdateSize(int size)
        {
            
            CurrentSizeDownloaded = size;
        }
        #endregion

      
    }
}
