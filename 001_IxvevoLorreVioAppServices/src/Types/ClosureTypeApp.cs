namespace Ixvevo.LorreVio.AppServices.Types
{
    /// <summary>
    /// How a client session ended; the numbers are explicit, so keep them when adding values.
    /// </summary>
    public enum ClosureTypeApp
    {
        /// <summary>
        /// Default when no closure reason has been set.
        /// </summary>
        None = 0,

        /// <summary>
        /// The believed to be closed
        /// </summary>
        Successfully = 1,

        /// <summary>
        /// The printer is not galdavel mode
        /// </summary>
        PrinterIsNotGaldavelMode = 2,

        /// <summary>
        /// The printer not available
        /// </summary>
        PrinterNotAvailable = 3,

        /// <summary>
        /// The cancel authentication by user
        /// </summary>
        CancelAuthenticationByUser = 4,

        /// <summary>
        /// The close main view and open progress
        /// </summary>
        CloseMainViewAndOpenProgress = 5,

        /// <summary>
        /// The close icon main window
        /// </summary>
        CloseIconMainWindow = 6,

        /// <summary>
        /// The continue anyway
        /// </summary>
        ContinueAnyway = 7,

        /// <summary>
        /// The illegal parameters
        /// </summary>
        IllegalParameters = 8,

        /// <summary>
        /// The invalid credentials
        /// </summary>
        InvalidCredentials = 9,

        /// <summary>
        /// The unknown error
        /// </summary>
        UnknownError = 10,

        /// <summary>
        /// The server unreachable and failover on
        /// </summary>
        ServerUnreachableAndFailoverOn = 11,

        /// <summary>
        /// The URL galdavel sever is null
        /// </summary>
        UrlGaldavelServerIsNull = 12,

        /// <summary>
        /// The authentication failed
        /// </summary>
        AuthenticationKO = 13,

        /// <summary>
        /// The printer does not support galdavel mode
        /// </summary>
        ModeGaldavelNotSupported = 14,
    }
}
