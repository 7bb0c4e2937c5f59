using System;

namespace Ixvevo.LorreVio.AppServices.Helpers
{
    /// <summary>
    /// Lets the service send authentication requests without depending on the concrete HTTP helper.
    /// </summary>
    public interface ICostRecoveryWebServicesHelper
    {
        #region Attributes

        /// <summary>
        /// Gets and Sets the _retries
        /// </summary>
        int Retries { get; set; }

        #endregion Attributes

        #region Public_methods

        /// <summary>
        /// Get authentication response
        /// </summary>
        /// <param name="url">POST-Request URL</param>
        /// <param name="authenticationRequest">The POST-Request XmlDocument</param>
        /// <returns>The authentication Response</returns>
        string GetAuthenticationResponse(Uri url, string authenticationRequest);

        #endregion Public_methods
    }
}
