using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using Ixvevo.LorreVio.AppServices.Types;
using Ixvevo.LorreVio.Common.Helpers;
using Ixvevo.LorreVio.Common.Services;

namespace Ixvevo.LorreVio.AppServices.Helpers
{
    /// <summary>
    /// Reads a printer's status document over HTTPS and turns it into a GaldavelStatusResponse.
    /// </summary>
    public class PrinterWebServicesHelper : IPrinterWebServicesHelper
    {
        #region Attributes

        private readonly IHttpClientHelper m_httpClientHelper;
        /// <summary>
        /// Document and namespace manager are reused across calls, so one instance should not serve
        /// concurrent queries.
        /// </summary>
        private XmlDocument m_xmlDocument;
        private XmlNamespaceManager m_namespaceManager;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterWebServicesHelper" /> class.
        /// </summary>
        /// <param name="httpClientHelper">The HTTP client helper.</param>
        public PrinterWebServicesHelper(IHttpClientHelper httpClientHelper)
        {
            m_httpClientHelper = httpClientHelper;

            if (m_httpClientHelper != null)
            {
                m_httpClientHelper.SetNoCacheControl = true;

                // Set web services request timeout.
                const int TimeoutInMilliseconds = 8000; // 8 seconds
                // Same 8 second timeout as the cost recovery helper; no content type or retry
                // count is set here.
                m_httpClientHelper.Timeout = TimeoutInMilliseconds;
            }
        }

        #endregion Constructors

        #region Public_methods

        /// <summary>
        /// Gets the galdavel configuration.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <returns>GaldavelStatusResponse.</returns>
        public GaldavelStatusResponse GetGaldavelStatus(string ipAddress)
        {
            string statusMessageReceived = QueryStatus(ipAddress);
            // A null reply ends the check with a null result, which callers must treat as no
            // answer, not as "not in galdavel mode".
            if (statusMessageReceived == null)
            {
                ServiceLocator.Get<ILoggerService>().Info("APP_SERVICE: The GetGaldavelStatus response is null.");
                return null;
            }

            m_xmlDocument = XmlHelper.LoadXmlDocument(statusMessageReceived) as XmlDocument;
            // Must run after loading the document, since the manager is built from that document's
            // name table.
            BuildNamespaceManager();
            bool isGaldavel = IsPrinterInGaldavelMode();

            Uri serverUrl = null;
            string serverUrlId = string.Empty;
            bool gracefulFailover = false;
            // Server URL, id and failover are only read in galdavel mode; otherwise they stay null,
            // empty and false.
            if (isGaldavel)
            {
                serverUrl = GetConfigurationServerUrl();
                serverUrlId = GetConfigurationSetId();
                gracefulFailover = GetGracefulFailover();

                ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE: The printer is in GALDAVEL MODE. \n\t Server URL --> " + serverUrl + "\n\t ID         --> " + serverUrlId + "\n\t Failover   --> " + gracefulFailover + "\n");
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Info("APP_SERVICE: The printer " + ipAddress + " isn't in GALDAVEL MODE.");
            }

            return new GaldavelStatusResponse(isGaldavel, serverUrl, serverUrlId, gracefulFailover);
        }

        #endregion Public_methods

        #region Client_web_services

        /// <summary>
        /// Querys the status. GET https://[IP_ADRESS]/BRIBERIXWebServices/Galdavel/Status.xml
        /// </summary>
        /// <param name="ipAddress">IP address of Printer</param>
        /// <returns>
        ///  The response from Printer
        /// </returns>
        private string QueryStatus(string ipAddress)
        {
            // The address is inserted as is, so a host name or host:port also works.
            return m_httpClientHelper.HttpGet(new Uri("https://" + ipAddress + "/BRIBERIXWebServices/Galdavel/Status.xml"));
        }

        #endregion Client_web_services

        #region Status

        /// <summary>
        /// Builds the namespace manager.
        /// </summary>
        private void BuildNamespaceManager()
        {
            m_namespaceManager = new XmlNamespaceManager(m_xmlDocument.NameTable);
            // The "st" prefix here must match the prefix used in every XPath below.
            m_namespaceManager.AddNamespace("st", "http://www.printvendor.example/Galdavel/StatusSchema");
        }

        /// <summary>
        /// Determines whether the printer is in GALDAVEL MODE from the status document.
        /// </summary>
        /// <returns>True, printer is in GALDAVEL MODE; otherwise False</returns>
        private bool IsPrinterInGaldavelMode()
        {
            // Only the root element is namespaced; Status has no prefix. A missing Status node
            // throws here.
            return XmlHelper.GetSingleNodeValue(m_xmlDocument, "/st:StatusInformation/Status", m_namespaceManager).ToLower(CultureInfo.CurrentCulture).Equals("active");
        }

        /// <summary>
        /// Gets the configuration server URL.
        /// </summary>
        /// <returns>The server URL, or null if missing or invalid.</returns>
        private Uri GetConfigurationServerUrl()
        {
            string stringUri = XmlHelper.GetSingleNodeValue(m_xmlDocument, "/st:StatusInformation/ServerURL", m_namespaceManager);

            if (stringUri != null)
            {
                try
                {
                    return new Uri(stringUri);
                }
                catch (UriFormatException)
                {
                    // A malformed URL is treated the same as a missing one.
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the configuration server Id.
        /// </summary>
        /// <returns>The Id of Server</returns>
        private string GetConfigurationSetId()
        {
            return XmlHelper.GetSingleNodeValue(m_xmlDocument, "/st:StatusInformation/ConfigurationSetID", m_namespaceManager);
        }

        /// <summary>
        /// Gets the graceful failover setting.
        /// </summary>
        /// <returns>True if graceful failover is enabled; otherwise False</returns>
        private bool GetGracefulFailover()
        {
            try
            {
                string setting = XmlHelper.GetSingleNodeValue(m_xmlDocument, "/st:StatusInformation/Extensions/GracefulFailover", m_namespaceManager);

                // Boolean.Parse accepts only "true" or "false", in any case and with surrounding
                // spaces.
                if (setting != null)
                    return Boolean.Parse(setting);
            }
            catch (FormatException)
            {
                // Any other text counts as failover off.
                return false;
            }

            return false;
        }

        #endregion
    }
}
