namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators
{
    /// <summary>
    /// Result of a process. Success, Successful and ProcessOk are the one outcome under the names
    /// the components, the installation manager and the wizard use.
    /// </summary>
    public enum HPDIIProcessError
    {
        Success = 0,
        Successful = Success,
        ProcessOk = Success,
        Fail,
        Error,
        InstallationError,
        ErrorInParameters,
        StopExecutionByPreviousCancelProgramms,
        UninstallCanceled,
        UninstallationFailed,
        NotPrintedQueue,
        NotReceptionType,
        ConnectionError,
        ProcessError,
    }

    /// <summary>
    /// Status a component reports. A successful end is one value under three names.
    /// </summary>
    public enum HPDIICheckProcessStatus
    {
        None = 0,
        ProcessInProgress,
        ProcessReadyCompleted,
        ProcessCompleted = ProcessReadyCompleted,
        ProcessSuccessCompleted = ProcessReadyCompleted,
        ProcessFailedCompleted,
        ProcessCancelled,
    }

    /// <summary>
    /// Port of a queue: the wizard's names and the driver installer's names for one port are one value.
    /// </summary>
    public enum HPDIIPortType
    {
        None = 0,
        Usb,
        USB = Usb,
        Tcpip,
        Network = Tcpip,
        Ports,
        Printer = Ports,
        ReadeableUSB,
        SelectUsb,
    }

    public enum HPDIITypeOfProcess
    {
        Installation,
        Upgrade,
    }

    public enum HPDIIMaintenanceComponentsToInstall
    {
        Drivers,
    }

    public enum HPDIIStepWizard
    {
        StartUpgradeInstallation,
        SelectComponentsToUpgrade,
        ComponentsToUpgradeLoaded,
        UpgradingComponents,
        UpgradeFinished,
        ProcessError,
        SelectComponentsToInstall,
    }

    public enum HPDIIInstallationProcess
    {
        LaunchComponentsToUpgrade,
        LaunchUpgrade,
    }

    public enum HPDIIPromotionType
    {
        Unknown,
        Machan,
        HPSA,
        SmartApp,
    }

    public enum HPDIIMessageBoxType
    {
        Info,
        Warning,
    }

    public enum HPDIIButtonBoxType
    {
        Ok,
        Close,
        YesNo,
        YesCancel,
        ContinueCancel,
    }

    public enum HPDIIOwnerVM
    {
        WizardUpgradeInstallationView,
    }

    /// <summary>
    /// The installer's exit code (a user's cancel is 3, as the upgrade wizard writes it).
    /// </summary>
    public enum HPDIIExitCode
    {
        Successful = 0,
        SomeFails = 1,
        AllFails = 2,
        InstallationCancelledByUser = 3,
        InstallationCancelled = 4,
    }
}

namespace Com.Hp.Evraria.Briberix.Ins.Model.Enumerators
{
    /// <summary>
    /// Ids of the components; the configuration's driver and app ids.
    /// </summary>
    public enum ComponentId
    {
        PCL3V4,
        PDF,
        PU,
        Machan,
        HPSA,
        HostPreview,
        IccService,
        IccProfiles,
    }

    /// <summary>
    /// Kinds of printer driver named by the configuration's supported drivers.
    /// </summary>
    public enum DriverType
    {
        V3,
        V4,
    }

    public enum ElementType
    {
        Driver,
        Drivers,
        App,
    }

    /// <summary>
    /// Index of each text in a localization entry's string list.
    /// </summary>
    public enum DescriptionType
    {
        Title = 0,
        ShortDescription = 1,
        LongDescription = 2,
    }

    public enum HPDesignjetTypeOfInstallation
    {
        FirstInstallation,
        MaintenanceInstallation,
    }

    public enum HPDiscoveryType
    {
        ByReception,
        ByIP,
        ValidateIp,
        ByUsb,
    }

    /// <summary>
    /// Exit codes of the installers the components run.
    /// </summary>
    public enum CommandResultCode
    {
        Success = 0,
        Error = 1,
        InvalidParameters = 87,
        InternalError = 256,
        RestartInitiated = 1641,
        RestartRequired = 3010,
        FileNotFound = 0x23DB,
    }
}
