using System;
using Ixvevo.LorreVio.Common.Helpers;
using Ixvevo.LorreVio.Common.Services;

namespace Ixvevo.LorreVio.AppServices.Helpers
{
    /// <summary>
    /// Posts authentication forms as XML to the cost recovery server with no caching, one retry and
    /// an 8 second timeout.
    /// </summary>
    public class CostRecoveryWebServicesHelper : ICostRecoveryWebServicesHelper
    {
        #region Attributes

        /// <summary>
        /// The http client helper
        /// </summary>
        private readonly IHttpClientHelper m_httpClientHelper;

        /// <summary>
        /// Reads and sets the _retries
        /// </summary>
        private int m_retries;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CostRecoveryWebServicesHelper" /> class.
        /// </summary>
        /// <param name="httpClientHelper">The HTTP client helper.</param>
        public CostRecoveryWebServicesHelper(IHttpClientHelper httpClientHelper)
        {
            // A null helper is kept; the constructor skips setup, but every later call then fails
            // on the null field.
            m_httpClientHelper = httpClientHelper;

            if (m_httpClientHelper != null)
            {
                m_httpClientHelper.SupportedContentType = "text/xml";
                m_httpClientHelper.SetNoCacheControl = true;
                // Starts at one retry, while the Retries property still reads 0 until it is set.
                m_httpClientHelper.Retries = 1;

                SetHttpTimeout();

                ServiceLocator.Get<ILoggerService>().Info("APP_SERVICE: HTTP Timeout set to " + m_httpClientHelper.Timeout);
            }
        }

        #endregion Constructors

        #region Public_methods

        /// <summary>
        /// Gets the retries.
        /// </summary>
        /// <value>
        /// The retries.
        /// </value>
        public int Retries
        {
            get
            {
                return m_retries;
            }

            set
            {
                m_retries = value;
                // Setting this also pushes the count to the HTTP helper, so both stay in step.
                m_httpClientHelper.Retries = m_retries;
            }
        }

        #endregion Public_methods

        #region Private_methods

        /// <summary>
        /// Sets the HTTP timeout.
        /// </summary>
        private void SetHttpTimeout()
        {
            // Set web services request timeout.
            const int TimeoutInMilliseconds = 8000; // 8 seconds
            // Timeout is in milliseconds; 8000 gives 8 seconds per request.
            m_httpClientHelper.Timeout = TimeoutInMilliseconds;
        }

        #endregion Private_methods

        #region PrintServerWebServices

        /// <summary>
        /// Get authentication response
        /// </summary>
        /// <param name="url">POST-Request URL</param>
        /// <param name="authenticationRequest">The POST-Request XmlDocument</param>
        /// <returns>The authentication Response</returns>
        public string GetAuthenticationResponse(Uri url, string authenticationRequest)
        {
            // The request string is sent as the POST body and the raw response text is returned.
            return m_httpClientHelper.HttpUploadData(url, authenticationRequest, HttpMethod.Post, null);
        }
        #endregion PrintServerWebServices
    }
}
