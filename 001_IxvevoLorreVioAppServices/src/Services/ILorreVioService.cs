using System;
using System.Diagnostics.CodeAnalysis;
using Ixvevo.LorreVio.AppServices.Events;
using Ixvevo.LorreVio.AppServices.Helpers;
using Ixvevo.LorreVio.AppServices.Parser;
using Ixvevo.LorreVio.AppServices.Types;
using Ixvevo.LorreVio.Model.CustomForm;

namespace Ixvevo.LorreVio.AppServices.Services
{
    /// <summary>
    /// AppService Interface that gives access to functions to read/write client credentials from/into PrinterControl 
    /// </summary>
    public interface ILorreVioService
    {
        #region Events

        /// <summary>
        /// Event that provides awareness to subscriber that a galdavel configuration timeout has occurred.
        /// </summary>
        event EventHandler<TimeoutEventArgs> GaldavelConfigurationTimeoutEvent;

        #endregion Events

        #region Attributes

        /// <summary>
        /// Whether the user asked to save credentials to a file.
        /// </summary>
        bool SaveCredentialsCheckBoxToFile { get; }

        /// <summary>
        /// The language currently in use by the client.
        /// </summary>
        string CurrentLanguage { get; }

        #endregion Attributes

        #region Public_methods

        /// <summary>
        /// Determines whether [is form data valid] [the specified form data].
        /// </summary>
        /// <param name="formData">The form data.</param>
        /// <returns>
        /// CustomFormValidationData object type of CustomFormValidationData
        /// </returns>
        CustomFormValidationData IsFormDataValid(IAuthenticationResponseXmlParser authenticationResponseXmlParser , InteractionForm formData);

        /// <summary>
        /// Embeds the credentials in response.
        /// </summary>
        /// <param name="formData">The form data.</param>
        /// <param name="saveCredentials">if set to <c>true</c> [save credentials].</param>
        /// <returns>String value with new credentials with form data</returns>
        string EmbedCredentialsInResponse(IAuthenticationResponseXmlParser authenticationResponseXmlParser, InteractionForm formData, bool saveCredentials);

        /// <summary>
        /// Sends the authentication request.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="requestData">The request data.</param>
        /// <returns>
        /// The AuthenticationResponseData object type of AuthenticationResponseData
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Reviewed")]
        AuthenticationResponseData SendAuthenticationRequest(Uri url, string requestData, ICostRecoveryWebServicesHelper costRecoveryWebServicesHelper, IAuthenticationResponseXmlParser authenticationResponseXmlParser, bool saveCredentials = true);

        /// <summary>
        /// Gets the galdavel configuration.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <returns>GaldavelStatusResponse.</returns> 
        GaldavelStatusResponse GetGaldavelConfiguration(IPrinterWebServicesHelper printerWebServicesHelper, string ipAddress);

        #endregion Public_methods
    }
}
