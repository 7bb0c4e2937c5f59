namespace Ixvevo.LorreVio.AppServices.Types
{
    /// <summary>
    /// Error Type enumerator
    /// </summary>
    public enum GaldavelErrorType
    {
        /// <summary>
        /// The printer unreachable
        /// </summary>
        PrinterUnreachable,

        /// <summary>
        /// The printer unreachable and HA on to recovery print job at local area
        /// </summary>
        ServerUnreachableAndFailoverOn,

        /// <summary>
        /// The printer unreachable and HA off
        /// </summary>
        ServerUnreachableAndFailoverOff,

        /// <summary>
        /// The can not reprint remote job
        /// </summary>
        CannotReprintRemoteJob,

        /// <summary>
        /// The generic
        /// </summary>
        Generic,

        /// <summary>
        /// The illegal parameters
        /// </summary>
        IllegalParameters,

        /// <summary>
        /// The invalid credentials
        /// </summary>
        InvalidCredentials,

        /// <summary>
        /// The unknown error
        /// </summary>
        UnknownError
    }
}
