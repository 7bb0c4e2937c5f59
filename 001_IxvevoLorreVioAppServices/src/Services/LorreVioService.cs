/*
 * Runs the accounting-mode status query against a printer and the authentication exchange with a
 * cost recovery server, keeping the latest credentials XML in memory and in a file under the
 * roaming application data folder. GetGaldavelConfiguration starts a one-shot timer around the
 * printer call and reports timeouts and bad states through a single event.
 * SendAuthenticationRequest posts to the server and hands the reply to
 * ParseAuthenticationResponse, which reloads the stored credentials when the server asks for user
 * input. EmbedCredentialsInResponse fills the returned form and decides whether the credentials
 * stay on disk. The cached XML it leaves behind is what a later success stores.
 */
namespace Ixvevo.LorreVio.AppServices.Services
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Timers;
    using Ixvevo.LorreVio.AppServices.Events;
    using Ixvevo.LorreVio.AppServices.Helpers;
    using Ixvevo.LorreVio.AppServices.Parser;
    using Ixvevo.LorreVio.AppServices.Types;
    using Ixvevo.LorreVio.Common.Services;
    using Ixvevo.LorreVio.Model.CustomForm;

    /// <summary>
    /// Every notification, whether timeout, unreachable printer, wrong mode or progress switch,
    /// goes through GaldavelConfigurationTimeoutEvent. The sender argument carries a ClosureTypeApp
    /// value rather than this instance.
    /// </summary>
    public class LorreVioService : ILorreVioService, IDisposable
    {
        /// <summary>
        /// Milliseconds the printer status call may run before the timeout event fires.
        /// </summary>
        private const int GaldavelConfigurationTimeout = 2000;
        private const string FileCredentialsName = "HPSmartTrackFormCredentials.xml";
        private string m_pathFileCredentials;
        /// <summary>
        /// Credentials XML cached between calls. It is restored from the file, merged with server
        /// replies and read again when the form is filled.
        /// </summary>
        private string m_lastCostRecoveryCredentials = string.Empty;
        /// <summary>
        /// Credentials built by the last EmbedCredentialsInResponse call. A later Success or
        /// MachineNotConfigured reply copies them into the cache.
        /// </summary>
        private string m_currentCostRecoveryCredentials = string.Empty;
        private bool m_saveCredentialsCheckBoxToFile;
        private string m_currentLanguage;
        /// <summary>
        /// Cleared by the first SendAuthenticationRequest, so the retry count is set only once per
        /// instance.
        /// </summary>
        private bool m_firstQueryToCostRecoveryServer = true;
        private Timer m_accountingThreadTimer;
        private bool m_disposed;

        public LorreVioService()
        {
            // The credentials file lives in a fixed subfolder of the roaming application data
            // folder. The other methods append the file name with a backslash.
            m_pathFileCredentials = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\HP\HPSmartTracker";
            // AutoReset false makes the timer fire at most once per Start, 2000 ms after it
            // starts.
            m_accountingThreadTimer = new Timer(GaldavelConfigurationTimeout) { AutoReset = false };
            m_accountingThreadTimer.Elapsed += GetGaldavelConfigurationTimerOnElapsed;
        }

        public event EventHandler<TimeoutEventArgs> GaldavelConfigurationTimeoutEvent;

        public bool SaveCredentialsCheckBoxToFile
        {
            get { return m_saveCredentialsCheckBoxToFile; }
        }

        public string CurrentLanguage
        {
            // A null or empty value, including one set through the setter, is filled again from
            // the localization service on the next read.
            get
            {
                if (string.IsNullOrEmpty(m_currentLanguage))
                {
                    m_currentLanguage = ServiceLocator.Get<ILocalizationService>().CurrentLocale;
                }

                return m_currentLanguage;
            }

            set
            {
                m_currentLanguage = value;
            }
        }

        /// <summary>
        /// A null helper returns null without raising an event. A null status raises
        /// PrinterNotAvailable, and a printer outside accounting mode raises PrinterIsNotGaldavelMode
        /// while its status is still returned.
        /// </summary>
        public GaldavelStatusResponse GetGaldavelConfiguration(IPrinterWebServicesHelper printerWebServicesHelper, string ipAddress)
        {
            GaldavelStatusResponse galdavelStatusResponse = null;

            if (printerWebServicesHelper != null)
            {
                ServiceLocator.Get<ILoggerService>().Info("VIEW_MODEL: The GetGaldavelStatus request is launched this printer: " + ipAddress);
                // The timer runs only while GetGaldavelStatus blocks. If the call takes longer
                // than 2000 ms, Elapsed raises the timeout event on a timer thread. If the call
                // then returns null, PrinterNotAvailable is raised as well.
                m_accountingThreadTimer.Start();
                galdavelStatusResponse = printerWebServicesHelper.GetGaldavelStatus(ipAddress);
                m_accountingThreadTimer.Stop();

                if (galdavelStatusResponse == null)
                {
                    OnGetGaldavelConfigurationTimeoutEvent(ClosureTypeApp.PrinterNotAvailable, new TimeoutEventArgs(false));
                }
                else if (!galdavelStatusResponse.IsPrinterInGaldavelMode)
                {
                    OnGetGaldavelConfigurationTimeoutEvent(ClosureTypeApp.PrinterIsNotGaldavelMode, new TimeoutEventArgs(false));
                }
            }

            return galdavelStatusResponse;
        }

        protected virtual void OnGetGaldavelConfigurationTimeoutEvent(object closingApp, TimeoutEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler<TimeoutEventArgs> handler = GaldavelConfigurationTimeoutEvent;
            if (handler != null)
            {
                handler(closingApp, args);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed")]
        private void GetGaldavelConfigurationTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Only this path raises the event with TimeoutEventArgs(true), with None as the
            // closure type.
            OnGetGaldavelConfigurationTimeoutEvent(ClosureTypeApp.None, new TimeoutEventArgs(true));
        }

        private static Uri BuildAuthenticationUrl(Uri baseUrl)
        {
            ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE: Authentication Url: " + baseUrl + "Authentication");
            // The word is appended to the base URL string with no separator added. A base ending
            // in a slash gains a new last segment, and one without a slash has the word joined
            // onto its last segment.
            return new Uri(baseUrl + "Authentication");
        }

        private void UpdateCredentialsCache(IAuthenticationResponseXmlParser authenticationResponseXmlParser, string xmlDocument)
        {
            // The session and interaction ids are merged only when a cached document exists and
            // has the same version as the cache. Otherwise a non-empty reply replaces the whole
            // cache.
            if (string.IsNullOrEmpty(m_lastCostRecoveryCredentials) || !authenticationResponseXmlParser.HasSameVersion(m_lastCostRecoveryCredentials))
            {
                // If this is the first request or last response and current response versions are different, do not update the sessionid and interactionid.
                if (!string.IsNullOrEmpty(xmlDocument))
                {
                    m_lastCostRecoveryCredentials = xmlDocument;
                }
            }
            else
            {
                string mergedCredentials = authenticationResponseXmlParser.UpdateSessionId(m_lastCostRecoveryCredentials, xmlDocument);
                mergedCredentials = authenticationResponseXmlParser.UpdateInteractionId(mergedCredentials, xmlDocument);

                // A null merge result leaves the cache as it was.
                if (mergedCredentials != null)
                {
                    m_lastCostRecoveryCredentials = mergedCredentials;
                }
            }
        }

        private InteractionForm GetInteractionForm(IAuthenticationResponseXmlParser authenticationResponseXmlParser, string xmlDocument)
        {
            if (xmlDocument == null)
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_SERVICE: ParseAuthenticationCredentials: null response received.");
                return null;
            }

            CredentialsService credentialsService = new CredentialsService();
            string pathFileCredentials = m_pathFileCredentials + @"\" + FileCredentialsName;
            ServiceLocator.Get<ILoggerService>().Info("APP_SERVICE - HPSmartTrackFormCredentials.xml path: " + pathFileCredentials);
            string[] delimiter = new string[] { "#########" };
            // The restored text is expected in the format SaveCredentialsToFile writes:
            // credentials XML, nine '#' characters, then the save-checkbox flag.
            string restoredCredentials = credentialsService.RestoreCredentials(pathFileCredentials, true);

            if (!string.IsNullOrEmpty(restoredCredentials))
            {
                // For example, "<xml>#########True" splits into "<xml>" and "True", so the cache
                // becomes "<xml>" and the flag becomes true.
                string[] contents = restoredCredentials.Split(delimiter, StringSplitOptions.None);

                if (contents.Length == 2)
                {
                    // If it has 2 containers, is the updated version.
                    m_lastCostRecoveryCredentials = contents[0];
                    // bool.ToString() gives "True", so any other text, including "true", sets the
                    // flag to false.
                    m_saveCredentialsCheckBoxToFile = contents[1] == true.ToString() ? true : false;
                }
                else
                {
                    // If it has just one container, is the old version.
                    string[] delimiterFormer = new string[] { "#" };
                    // This fallback accepts only exactly two pieces around a single '#'. XML that
                    // contains a '#' of its own breaks into more pieces and ends up in the branch
                    // below.
                    string[] formerContents = restoredCredentials.Split(delimiterFormer, StringSplitOptions.None);

                    if (formerContents.Length == 2)
                    {
                        m_lastCostRecoveryCredentials = formerContents[0];
                        m_saveCredentialsCheckBoxToFile = formerContents[1] == true.ToString() ? true : false;
                    }
                    else
                    {
                        ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE - Credentials stored in AppData." + pathFileCredentials + " are invalid");
                        // The whole restored text becomes the cache, and the checkbox flag keeps
                        // its previous value.
                        m_lastCostRecoveryCredentials = restoredCredentials;
                    }
                }
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE - Credentials could not be restored from AppData." + pathFileCredentials);
                // The cache takes the restored value as it is, null or empty. That makes
                // UpdateCredentialsCache below treat the reply as a first response.
                m_lastCostRecoveryCredentials = restoredCredentials;
            }

            // The reply's error code is parsed again here. Only UserInteractionNeeded merges the
            // reply into the cache and builds the form from the merged XML.
            AuthenticationErrorCode errorCodeInFormat = authenticationResponseXmlParser.ParseErrorCode(xmlDocument);

            if (errorCodeInFormat.Equals(AuthenticationErrorCode.UserInteractionNeeded))
            {
                UpdateCredentialsCache(authenticationResponseXmlParser, xmlDocument);
                return authenticationResponseXmlParser.ParseInteractionForm(m_lastCostRecoveryCredentials);
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_SERVICE: ParseAuthenticationCredentials: unexpected error code " + AuthenticationResponseXmlParser.ErrorCodeToString(errorCodeInFormat));
                // Any other code returns a form that carries only the error code.
                return new InteractionForm(errorCodeInFormat);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Reviewed")]
        public AuthenticationResponseData SendAuthenticationRequest(Uri url, string requestData, ICostRecoveryWebServicesHelper costRecoveryWebServicesHelper, IAuthenticationResponseXmlParser authenticationResponseXmlParser, bool saveCredentials = true)
        {
            // Invalid arguments return null before any event is raised or any request is sent.
            if (authenticationResponseXmlParser == null || costRecoveryWebServicesHelper == null)
            {
                ServiceLocator.Get<ILoggerService>().Error("APP_SERVICE: PrinterService.GetCredentials: invalid parameters received.");
                return null;
            }

            if (m_firstQueryToCostRecoveryServer)
            {
                // Retries is set to 3 only on the first call to this instance. Later calls leave
                // whatever value the helper holds.
                costRecoveryWebServicesHelper.Retries = 3;
                m_firstQueryToCostRecoveryServer = false;
            }

            // The progress notification is raised before the blocking server call, so handlers can
            // switch views while it runs.
            OnGetGaldavelConfigurationTimeoutEvent(ClosureTypeApp.CloseMainViewAndOpenProgress, new TimeoutEventArgs(false));

            ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE: The request is being sent.");
            string xmlAuthenticationResponse = costRecoveryWebServicesHelper.GetAuthenticationResponse(BuildAuthenticationUrl(url), requestData);

            return ParseAuthenticationResponse(xmlAuthenticationResponse, authenticationResponseXmlParser, saveCredentials);
        }

        private AuthenticationResponseData ParseAuthenticationResponse(string response, IAuthenticationResponseXmlParser authenticationResponseXmlParser, bool saveCredentials)
        {
            // A null reply from the helper yields null rather than a response object with an error
            // code.
            if (response == null)
            {
                ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE: ParseAuthenticationCredentials, null response received.");
                return null;
            }

            AuthenticationResponseData authResponse = new AuthenticationResponseData
            {
                ErrorCode = authenticationResponseXmlParser.ParseErrorCode(response),
            };

            switch (authResponse.ErrorCode)
            {
                // The three listed codes are handled, and any other code returns only the parsed
                // ErrorCode without touching the cache.
                case AuthenticationErrorCode.UserInteractionNeeded:
                    authResponse.CustomForm = GetInteractionForm(authenticationResponseXmlParser, response);
                    break;
                case AuthenticationErrorCode.Success:
                    authResponse.Credentials = authenticationResponseXmlParser.ParseAuthenticationCredentials(response);
                    // The credentials built by the last EmbedCredentialsInResponse call become the
                    // cache. When saving is off, the cache is emptied instead, so the next request
                    // rebuilds from the file or from the reply.
                    m_lastCostRecoveryCredentials = saveCredentials ? this.m_currentCostRecoveryCredentials : string.Empty;
                    break;
                case AuthenticationErrorCode.MachineNotConfigured:
                    m_lastCostRecoveryCredentials = saveCredentials ? this.m_currentCostRecoveryCredentials : string.Empty;
                    break;
            }

            return authResponse;
        }

        public CustomFormValidationData IsFormDataValid(IAuthenticationResponseXmlParser authenticationResponseXmlParser, InteractionForm formData)
        {
            if (authenticationResponseXmlParser != null)
            {
                return authenticationResponseXmlParser.IsFormDataValid(formData);
            }

            // With no parser, the form is reported invalid with an empty message.
            return new CustomFormValidationData(false, string.Empty);
        }

        public string EmbedCredentialsInResponse(IAuthenticationResponseXmlParser authenticationResponseXmlParser, InteractionForm formData, bool saveCredentials)
        {
            AuthenticationRequestData authenticationRequestData = new AuthenticationRequestData();

            if (authenticationResponseXmlParser != null)
            {
                // The parser is given the cached XML before the form is populated from that same
                // XML.
                authenticationResponseXmlParser.SetXmlDocument(m_lastCostRecoveryCredentials);
                authenticationRequestData = authenticationResponseXmlParser.PopulateFormWithCredentials(formData, m_lastCostRecoveryCredentials);
                // This is recorded regardless of saveCredentials, so a later Success reply can
                // still adopt it when the request asked to save.
                m_currentCostRecoveryCredentials = authenticationRequestData.PlainCredentials;

                if (saveCredentials)
                {
                    m_lastCostRecoveryCredentials = authenticationRequestData.PlainCredentials;
                    // This writes the nine-'#' format that GetInteractionForm reads back. The flag
                    // is always "True" here because this branch runs only when saveCredentials is
                    // true.
                    SaveCredentialsToFile(authenticationRequestData.PlainCredentials + "#########" + saveCredentials.ToString());
                }
                else
                {
                    // Declining to save deletes any earlier file, so old credentials are not
                    // restored on the next interaction.
                    RemoveFileCredentials();
                }

                // The populated credentials are wrapped into the custom form response, which is
                // the string returned to the caller.
                authenticationRequestData.Credentials = authenticationResponseXmlParser.BuildCustomFormResponse(formData, authenticationRequestData.Credentials);
                ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE: The credentials for sending to server have been built.");
            }

            // With a null parser, the Credentials of a freshly constructed request object are
            // returned.
            return authenticationRequestData.Credentials;
        }

        public static void CreateFolderIfNotExist(string filePath)
        {
            // The test uses File.Exists, while CreateDirectory does nothing for a folder that
            // already exists.
            if (!string.IsNullOrEmpty(filePath) && !File.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
        }

        public void SaveCredentialsToFile(string updatedCredentials)
        {
            bool isFileSaved = false;
            string fileCredentials = string.Empty;
            CredentialsService credentialsService = new CredentialsService();

            CreateFolderIfNotExist(m_pathFileCredentials);

            // Save file with credentials used to authenticate
            if (Directory.Exists(m_pathFileCredentials))
            {
                fileCredentials = m_pathFileCredentials + @"\" + FileCredentialsName;
            }

            if (!string.IsNullOrEmpty(fileCredentials))
            {
                isFileSaved = credentialsService.SaveCredentials(updatedCredentials, fileCredentials, true);
            }

            // A failed save is only logged as a warning, and the caller receives no result.
            if (isFileSaved)
            {
                ServiceLocator.Get<ILoggerService>().Info("APP_SERVICE: Credentials has been saved successfully.");
            }
            else
            {
                ServiceLocator.Get<ILoggerService>().Warning("APP_SERVICE: Credentials has not been saved.");
            }
        }

        public void RemoveFileCredentials()
        {
            string fileCredentials = m_pathFileCredentials + @"\" + FileCredentialsName;

            // A missing file is silently ignored.
            if (File.Exists(fileCredentials))
            {
                try
                {
                    File.Delete(fileCredentials);
                    ServiceLocator.Get<ILoggerService>().Info("APP_SERVICE: File " + fileCredentials + " removed successfully.");
                }
                catch (IOException ex)
                {
                    ServiceLocator.Get<ILoggerService>().Error("APP_SERVICE: File " + fileCredentials + " could not be removed. \nError: " + ex.Message);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The m_disposed flag makes repeated Dispose calls do nothing.
            if (!m_disposed)
            {
                if (disposing)
                {
                    ServiceLocator.Get<ILoggerService>().Error("APP_SERVICE: The printer service elements is disposing. No unmanaged resources.");
                }

                // The timer is released whether or not disposing is true. Nulling the field stops
                // later disposal from touching it again.
                if (m_accountingThreadTimer != null)
                {
                    m_accountingThreadTimer.Stop();
                    m_accountingThreadTimer.Dispose();
                    m_accountingThreadTimer = null;
                }

                m_disposed = true;
            }
        }
    }
}
