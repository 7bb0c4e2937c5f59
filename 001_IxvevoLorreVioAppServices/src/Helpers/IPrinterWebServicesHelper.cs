using Ixvevo.LorreVio.AppServices.Types;

namespace Ixvevo.LorreVio.AppServices.Helpers
{
    /// <summary>
    /// Interface for Printer Web Services helper
    /// </summary>
    public interface IPrinterWebServicesHelper
    {
        #region Public_methods

        /// <summary>
        /// Gets the galdavel configuration.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <returns>The configuration server.</returns>
        GaldavelStatusResponse GetGaldavelStatus(string ipAddress);

        #endregion Public_methods
    }
}
