#region References

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;
using Prism.Commands;
using Prism.Mvvm;
using Ixvevo.LorreVio.Model.CustomForm;
using Ixvevo.LorreVio.Common.Helpers;
using Ixvevo.LorreVio.Common.Services;
using Ixvevo.LorreVio.AppServices.Types;
using Ixvevo.LorreVio.AppServices.Events;
using Ixvevo.LorreVio.AppServices.Parser;
using Ixvevo.LorreVio.AppServices.Helpers;
using Ixvevo.LorreVio.AppServices.Services;
using Ixvevo.LorreVio.ViewModel.Interfaces;
using Ixvevo.LorreVio.ViewModel.CustomForm;

#endregion

namespace Ixvevo.LorreVio.ViewModel
{
	/// <summary>
	/// ViewModel for DialogGaldavel.
	/// </summary>
	public class MainWindowVM : BindableBase, IMainWindowVM
    {
        #region head

        // Attributes

        private string m_dialogMessage;

		private string m_dialogTitle;

		private ObservableCollection<CustomFormFieldVM> m_customFieldsList;

		private ButtonItem m_primaryButton;
		private ObservableCollection<ButtonItem> m_secondaryButtons;

		private string m_checkBoxText;

        private ILorreVioService m_LorreVioService;

        private bool m_showAuthenticationError;
        private bool m_saveCredentialsChecked;

        private bool m_isCostRecoveryGridVisible;
        private bool m_isProgressBarVisible;
        private bool m_isErrorDialogVisible;

        private Uri m_configurationServerUrl;

        private bool m_isTestMode;
        private bool m_gracefulFailover;
        private string m_configurationSetId;
		private string m_windowHeader;
		private string m_errorDescription;
		private string m_errorMessage;
		private bool m_continueAnywayButtonVisible;
		private bool m_showWarningArea;

		private DelegateCommand<Object> m_closeWindowCommand;
		private DelegateCommand<Object> m_cancelWindowCommand;
		private DelegateCommand<Object> m_closeDialogCommand;
		private DelegateCommand<Object> m_continueAnywayCommand;
		private DelegateCommand<Object> m_showWarningGaldavelDialogLimitCharactersCommand;
		private DelegateCommand m_hideWarningGaldavelDialogLimitCharactersCommand;

		/// <summary>
		/// Occurs when [close galdavel view].
		/// </summary>
		public event EventHandler<EventArgs> CloseGaldavelMainView;

        /// <summary>
        /// Occurs when [close galdavel progress dialog view].
        /// </summary>
        public event EventHandler<EventArgs> CloseGaldavelProgressDialogView;

        /// <summary>
        /// Occurs when [close galdavel error message dialog view].
        /// </summary>
        public event EventHandler<EventArgs> CloseGaldavelErrorMessageDialogView;

        #endregion

		#region literals resources

		/// <summary>
		/// Gets the galdavel progress status message literal.
		/// </summary>
		/// <value>The galdavel progress status message literal.</value>
		public static string GaldavelProgressStatusMessageLiteral
		{
			get { return ServiceLocator.Get<ILocalizationService>().GetLocalization("GaldavelProgressStatusMessageLiteral"); }
		}

		/// <summary>
		/// Gets the galdavel ok literal.
		/// </summary>
		/// <value>The galdavel ok literal.</value>
		public static string GaldavelOkLiteral
		{
			get { return ServiceLocator.Get<ILocalizationService>().GetLocalization("OkLiteral"); }
		}

		/// <summary>
		/// Gets the galdavel cancel literal.
		/// </summary>
		/// <value>The galdavel cancel literal.</value>
		public static string GaldavelCancelLiteral
		{
			get { return ServiceLocator.Get<ILocalizationService>().GetLocalization("CancelLiteral"); }
		}

		/// <summary>
		/// Galdavel Continue Anyway Button.
		/// </summary>
		public static string GaldavelContinueAnyway
		{
			get
			{
				return ServiceLocator.Get<ILocalizationService>()
						.GetLocalization("SendAnywayContentButtonConfirmationInlineMessageMainDashboardWindow_JobListDataGrid");
			}
		}

        /// <summary>
        /// Booleam with the value to show or not the CheckBox.
        /// </summary>
        public static bool IsCheckBoxHidden
        {
            get
            {
                try
                {
                    // This property always returns false, so the check box is never hidden.
                    return false;
                }
                catch(TargetInvocationException)
                {
                    return false;
                }
            }
        }

		#endregion

        #region properties

        /// <summary>
        /// Gets or sets the galdavel dialog title.
        /// </summary>
        /// <value>The galdavel dialog title.</value>
        public string DialogTitle
		{
			get { return m_dialogTitle; }
			set { SetProperty(ref m_dialogTitle, value); }
		}

        /// <summary>
        /// Gets or sets the galdavel dialog message.
        /// </summary>
        /// <value>The galdavel dialog message.</value>
        public string DialogMessage
		{
			get { return m_dialogMessage; }
			set { SetProperty(ref m_dialogMessage, value); }
		}

        /// <summary>
        /// Gets or sets the custom fields list.
        /// </summary>
        /// <value>The custom fields list.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "It is neccessary the getter and setter")]
		public ObservableCollection<CustomFormFieldVM> CustomFieldsList
		{
			get { return m_customFieldsList; }
			set { SetProperty(ref m_customFieldsList, value); }
		}

        /// <summary>
        /// Gets or sets the primary button.
        /// </summary>
        /// <value>The primary button.</value>
        public ButtonItem PrimaryButton
		{
			get { return m_primaryButton; }
			set { SetProperty(ref m_primaryButton, value); }
		}

        /// <summary>
        /// Gets or sets the secondary buttons.
        /// </summary>
        /// <value>The secondary buttons.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "It is neccessary the getter and setter")]
		public ObservableCollection<ButtonItem> SecondaryButtons
		{
			get { return m_secondaryButtons; }
			set { SetProperty(ref m_secondaryButtons, value); }
		}

        /// <summary>
        /// Gets or sets the galdavel check box text.
        /// </summary>
        /// <value>The galdavel check box text.</value>
        public string CheckBoxText
		{
			get { return m_checkBoxText; }
			set { SetProperty(ref m_checkBoxText, value); }
		}

		/// <summary>
		/// Gets or sets the checkbox state.
		/// </summary>
		/// <value>The checkbox state.</value>
		public bool SaveCredentialsChecked
        {
			get { return m_saveCredentialsChecked; }
			set
			{
				m_saveCredentialsChecked = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the name of the host.
		/// </summary>
		/// <value>The name of the host.</value>
		public string HostName { get; set; }

		/// <summary>
		/// Gets or sets the galdavel error type.
		/// </summary>
		/// <value>The galdavel error type.</value>
		public GaldavelErrorType GaldavelErrorForClosing { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show authentication error].
        /// </summary>
        /// <value><c>true</c> if [show authentication error]; otherwise, <c>false</c>.</value>
        public bool ShowAuthenticationError
        {
            get {  return m_showAuthenticationError; }
            set
            {
                m_showAuthenticationError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show visual component].
        /// </summary>
        public bool IsCostRecoveryGridVisible
        {
            get { return m_isCostRecoveryGridVisible; }
            set
            {
                m_isCostRecoveryGridVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is progress bar visible].
        /// </summary>
        public bool IsProgressBarVisible
        {
            get { return m_isProgressBarVisible; }
            set
            {
                m_isProgressBarVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is error dialog visible].
        /// </summary>
        public bool IsErrorDialogVisible
        {
            get { return m_isErrorDialogVisible; }
            set
            {
                m_isErrorDialogVisible = value;
                OnPropertyChanged();
            }
        }

		/// <summary>
		/// Gets or sets the window header.
		/// </summary>
		public string WindowHeader
		{
			get { return m_windowHeader; }
			set
			{
				if (m_windowHeader != value)
				{
					m_windowHeader = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the error description.
		/// </summary>
		public string ErrorDescription
		{
			get { return m_errorDescription; }
			set
			{
				m_errorDescription = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		public string ErrorMessage
		{
			get { return m_errorMessage; }
			set
			{
				m_errorMessage = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets the continue anyway button.
		/// </summary>
		public bool ContinueAnywayButtonVisible
		{
			get { return m_continueAnywayButtonVisible; }
			set
			{
				m_continueAnywayButtonVisible = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [show warning area].
		/// </summary>
		public bool ShowWarningArea
		{
			get { return m_showWarningArea; }
			set
			{
				m_showWarningArea = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets the close window command.
		/// </summary>
		public DelegateCommand<Object> CloseWindowCommand
		{
			get
			{
				if (m_closeWindowCommand != null)
				{
					return m_closeWindowCommand;
				}
				// The command is created on first access and cached, so the form buttons always
				// get the same command instance.
				m_closeWindowCommand = DelegateCommand<Object>.FromAsyncHandler(OnCloseMainWindow);
				return m_closeWindowCommand;
			}
		}

		/// <summary>
		/// Gets the cancel window command.
		/// </summary>
		public DelegateCommand<Object> CancelWindowCommand
		{
			get
			{
				if (m_cancelWindowCommand != null)
				{
					return m_cancelWindowCommand;
				}
				m_cancelWindowCommand = DelegateCommand<Object>.FromAsyncHandler(OnCancelMainWindow);
				return m_cancelWindowCommand;
			}
		}

		/// <summary>
		/// Gets the close dialog command.
		/// </summary>
		public DelegateCommand<Object> CloseDialogCommand
		{
			get
			{
				if (m_closeDialogCommand != null)
				{
					return m_closeDialogCommand;
				}
				m_closeDialogCommand = DelegateCommand<Object>.FromAsyncHandler(OnCloseMessageErrorDialog);
				return m_closeDialogCommand;
			}
		}

		/// <summary>
		/// Gets the continue anyway command.
		/// </summary>
		public DelegateCommand<Object> ContinueAnywayCommand
		{
			get
			{
				if (m_continueAnywayCommand != null)
				{
					return m_continueAnywayCommand;
				}
				
                return (m_continueAnywayCommand = DelegateCommand<Object>.FromAsyncHandler(OnContinueAnyway));
			}
		}

		/// <summary>
		/// Gets the show warning galdavel dialog limit characters command.
		/// </summary>
		public DelegateCommand<Object> ShowWarningGaldavelDialogLimitCharactersCommand
		{
			get
			{
				if (m_showWarningGaldavelDialogLimitCharactersCommand != null)
				{
					return m_showWarningGaldavelDialogLimitCharactersCommand;
				}
				m_showWarningGaldavelDialogLimitCharactersCommand = new DelegateCommand<object>(OnShowWarningGaldavelDialogLimitCharacters);
				return m_showWarningGaldavelDialogLimitCharactersCommand;
			}
		}

		/// <summary>
		/// Gets the hide warning galdavel dialog limit characters command.
		/// </summary>
		public DelegateCommand HideWarningGaldavelDialogLimitCharactersCommand
		{
			get
			{
				if (m_hideWarningGaldavelDialogLimitCharactersCommand != null)
				{
					return m_hideWarningGaldavelDialogLimitCharactersCommand;
				}
				m_hideWarningGaldavelDialogLimitCharactersCommand = new DelegateCommand(OnHideWarningGaldavelDialogLimitCharacters);
				return m_hideWarningGaldavelDialogLimitCharactersCommand;
			}
		}

		#endregion

		#region utils methods

		private static string ErrorToString(GaldavelErrorType errorType)
		{
			switch (errorType)
			{
				case GaldavelErrorType.PrinterUnreachable:
					return "Printer unreachable";
				case GaldavelErrorType.ServerUnreachableAndFailoverOff:
					return "Server unreachable and graceful failover set to off";
				case GaldavelErrorType.ServerUnreachableAndFailoverOn:
					return "Server unreachable and graceful failover set to on";
			}
			return String.Empty;
		}

		private static bool IsFakePrinter(String printerAddress)
		{
			// The prefix check ignores case using the current culture.
			return printerAddress.StartsWith("fake://", StringComparison.CurrentCultureIgnoreCase);
		}

		private static String ParseBillableFieldToOn_Off(Boolean isBillableValue)
		{
			// The pipe receives the billable flag as the text "ON" or "OFF".
			return isBillableValue ? "ON" : "OFF";
		}

		private static bool CheckIfCredentialsUndefined(AuthenticationCredentialsData credentials)
		{
			bool undefined = false;

			// Credentials count as undefined only if all three are null or empty; the billable
			// flag is logged but does not affect the result.
			if (String.IsNullOrEmpty(credentials.AccountId) &&
				String.IsNullOrEmpty(credentials.Comments) &&
				String.IsNullOrEmpty(credentials.ProjectId))
			{
				ServiceLocator.Get<ILoggerService>().Warning("VIEWMODEL: Undefined credentials");
				ServiceLocator.Get<ILoggerService>().Warning("\t\t* Account Id = Undefined");
				ServiceLocator.Get<ILoggerService>().Warning("\t\t* Comments = Undefined");
				ServiceLocator.Get<ILoggerService>().Warning("\t\t* Project Id = Undefined");
                ServiceLocator.Get<ILoggerService>().Warning("\t\t* Is Billable = " + credentials.IsBillable);
				undefined = true;
			}
			return undefined;
		}
	#endregion utils methods

        #region CostRecoveryDialog methods

        /// <summary>
        /// Initializes the galdavel mode.
        /// </summary>
        /// <param name="lorreVioService">The lorrevio service. Este servicio ya está inicializado.</param>
        /// <param name="printerAddress">The printer address. For example: "https://printer"</param>
        public void InitializeGaldavelMode(ILorreVioService lorreVioService, String printerAddress)
        {
            m_LorreVioService = lorreVioService;
            HttpClientHelper httpClientHelper = new HttpClientHelper();

            ServiceLocator.Get<ILoggerService>().Info("VIEW_MODEL: Galdavel service is starting...");
            if (IsFakePrinter(printerAddress))
            {
                return;
            }

            // The timeout handler is attached before the printer is queried so a timeout raised
            // during GetGaldavelConfiguration reaches this view model; every early return below
            // detaches it again to avoid a duplicate subscription on the next call.
            m_LorreVioService.GaldavelConfigurationTimeoutEvent += GaldavelConfigurationTimeoutEventHandler;

            GaldavelStatusResponse galdavelStatus = m_LorreVioService.GetGaldavelConfiguration( new PrinterWebServicesHelper(httpClientHelper), printerAddress);

            if (galdavelStatus == null)
            {
                ServiceLocator.Get<ILoggerService>().Error("VIEW_MODEL: Printer web services related to Galdavel not responding.");
                m_LorreVioService.GaldavelConfigurationTimeoutEvent -= GaldavelConfigurationTimeoutEventHandler;
                OnCloseProgresDialogView(ClosureTypeApp.PrinterNotAvailable);
                return;
            }

            if (!galdavelStatus.IsPrinterInGaldavelMode)
            {
                ServiceLocator.Get<ILoggerService>().Error("VIEW_MODEL: Printer isn't in Galdavel mode.");
                m_LorreVioService.GaldavelConfigurationTimeoutEvent -= GaldavelConfigurationTimeoutEventHandler;
                OnCloseProgresDialogView(ClosureTypeApp.PrinterIsNotGaldavelMode);
                return;
            }

            if (galdavelStatus.ConfigurationServerUrl == null)
            {
                ServiceLocator.Get<ILoggerService>().Error("VIEW_MODEL: Printer web services is sending a null value to the Galdavel server name.");
                m_LorreVioService.GaldavelConfigurationTimeoutEvent -= GaldavelConfigurationTimeoutEventHandler;
                OnCloseProgresDialogView(ClosureTypeApp.UrlGaldavelServerIsNull);
                return;
            }

            // This check is always true at this point, since the non-Galdavel case returned above.
            if (galdavelStatus.IsPrinterInGaldavelMode)
            {
                PrintJobInGaldavelMode(galdavelStatus, httpClientHelper);
            }
        }

        private void PrintJobInGaldavelMode(GaldavelStatusResponse galdavelStatus, HttpClientHelper httpClientHelper)
        {
	        const bool displayResponse = true;

            ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Printer in Galdavel mode. Start authentication...");

            string currentLanguage = m_LorreVioService.CurrentLanguage;
            AuthenticationResponseXmlParser authenticationResponseXmlParser = new AuthenticationResponseXmlParser(galdavelStatus.ConfigurationSetId, currentLanguage);
            AuthenticationResponseData authenticationResponse = m_LorreVioService.SendAuthenticationRequest(galdavelStatus.ConfigurationServerUrl,
                    authenticationResponseXmlParser.InitialAuthenticationRequest, new CostRecoveryWebServicesHelper(httpClientHelper),
                    authenticationResponseXmlParser, displayResponse);

            SaveCredentialsChecked = m_LorreVioService.SaveCredentialsCheckBoxToFile;
            // The handler is detached only after the authentication request, so timeouts from that
            // request are still handled; a later form submission attaches it again in
            // SendFormData.
            m_LorreVioService.GaldavelConfigurationTimeoutEvent -= GaldavelConfigurationTimeoutEventHandler;

            // A null response means the server could not be reached; the graceful failover flag
            // from the printer decides whether the error screen offers Continue Anyway.
            if (authenticationResponse == null)
            {
                ServiceLocator.Get<ILoggerService>().Warning("VIEWMODEL: Cannot contact Cost Recovery Server. Sending print job to \"Others\" project.");

                GaldavelErrorType galdavelServiceError = galdavelStatus.GracefulFailover ?
                        GaldavelErrorType.ServerUnreachableAndFailoverOn : GaldavelErrorType.ServerUnreachableAndFailoverOff;

                ShowGaldavelErrorDialog(galdavelServiceError);
            }
            else if (authenticationResponse.ErrorCode != AuthenticationErrorCode.Success && (
                     authenticationResponse.ErrorCode != AuthenticationErrorCode.UserInteractionNeeded))
            {
                ParseAuthenticationResponse(authenticationResponse);
            }
            else if (authenticationResponse.ErrorCode == AuthenticationErrorCode.Success && (
                     CheckIfCredentialsUndefined(authenticationResponse.Credentials)))
            {
                ServiceLocator.Get<ILoggerService>().Error("VIEWMODEL: The server has not configured credentials.");
                SaveJobTokenWhenServerIsConfiguredToNoneCredentials(authenticationResponse);
                ParseAuthenticationResponse(authenticationResponse);
            }
            else if (authenticationResponse.ErrorCode == AuthenticationErrorCode.Success)
            {
                // Credentials that the server already holds for this job reach the pipe as those of
                // a submitted form do, and the job goes on.
                INamedPipesService namedPipesService = ServiceLocator.Get<INamedPipesService>();
                if (namedPipesService != null && namedPipesService.Status == NamedPipesServicestatus.Started)
                {
                    AuthenticationCredentialsData credentials = authenticationResponse.Credentials;
                    namedPipesService.InBox.EnqueueFromString(NotificationType.JobToken, credentials.JobToken ?? String.Empty);
                    namedPipesService.InBox.EnqueueFromString(NotificationType.UserName, credentials.UserName ?? String.Empty);
                    namedPipesService.InBox.EnqueueFromString(NotificationType.ProjectId, credentials.ProjectId ?? String.Empty);
                    namedPipesService.InBox.EnqueueFromString(NotificationType.AccountId, credentials.AccountId ?? String.Empty);
                    namedPipesService.InBox.EnqueueFromString(NotificationType.Comment, credentials.Comments ?? String.Empty);
                    namedPipesService.InBox.EnqueueFromString(NotificationType.IsBillable, ParseBillableFieldToOn_Off(credentials.IsBillable));
                    namedPipesService.Send();
                }

                ParseAuthenticationResponse(authenticationResponse);
            }
            else if (authenticationResponse.ErrorCode == AuthenticationErrorCode.UserInteractionNeeded)
            {
                ShowCostRecoveryDialog(authenticationResponse.CustomForm, galdavelStatus.ConfigurationServerUrl,
                        galdavelStatus.ConfigurationSetId, galdavelStatus.GracefulFailover, false);
            }
        }

        /// <summary>
        /// Shows the cost recovery dialog.
        /// </summary>
        /// <param name="formData">The form data.</param>
        /// <param name="configurationServerUrl">The configuration server url.</param>
        /// <param name="configurationSetId">The configuration set id.</param>
        /// <param name="gracefulFailover">if set to <c>true</c> [graceful failover].</param>
        /// <param name="isTestMode">if set to <c>true</c> [is test mode].</param>
        private void ShowCostRecoveryDialog(InteractionForm formData, Uri configurationServerUrl, String configurationSetId, Boolean gracefulFailover, Boolean isTestMode)
        {
            // A null form or a form whose own code is not UserInteractionNeeded leaves all views unchanged;
            // the second case is only logged.
            if (formData != null)
            {
                if (formData.ErrorCode.Equals(AuthenticationErrorCode.UserInteractionNeeded))
                {
                    ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Displaying cost recovery dialog.");
                    InitializeComponent(formData, configurationServerUrl, configurationSetId, gracefulFailover, isTestMode);
                }
                else
                {
                    ServiceLocator.Get<ILoggerService>().Error("VIEWMODEL: Error to show cost recovery dialog: " +
                                                               AuthenticationResponseXmlParser.ErrorCodeToString(formData.ErrorCode));
                }
            }
        }

		/// <summary>
		/// Prepares the window to display the cost recovery dialog.
		/// </summary>
		/// <param name="formData">Data from Cost Recovery Server or the driver.</param>
		/// <param name="configurationServerUrl">Url of the Cost Recovery Server.</param>
		/// <param name="configurationSetId">Configuration Set id.</param>
		/// <param name="gracefulFailover">If graceful failover is enabled or not.</param>
		/// <param name="isTestMode">If debug mode is enabled or not.</param>
		private void InitializeComponent(InteractionForm formData, Uri configurationServerUrl, String configurationSetId, Boolean gracefulFailover, Boolean isTestMode)
        {
			m_configurationServerUrl = configurationServerUrl;
			m_configurationSetId = configurationSetId;
			m_isTestMode = isTestMode;
            m_gracefulFailover = gracefulFailover;
            ShowAuthenticationError = false;

			if (formData != null)
			{
				UpdateFormData(formData);
			}

			CheckBoxText = ServiceLocator.Get<ILocalizationService>().GetLocalization("SaveCredentialsLiteral");
			ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: CheckBoxText value is '" + CheckBoxText + "'");

            // Si no nos dan un código por defecto en caso de que se caiga
            // el configuration server, la opción por defecto es que no haya failover
            if (m_gracefulFailover)
                GaldavelErrorForClosing = GaldavelErrorType.ServerUnreachableAndFailoverOn;
            else
                GaldavelErrorForClosing = GaldavelErrorType.ServerUnreachableAndFailoverOff;

			OpenGaldavelMainView();
        }

        /// <summary>
        /// Updates the form data.
        /// </summary>
        /// <param name="formData">The form data.</param>
        private void UpdateFormData(InteractionForm formData)
        {
            ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Start the UpdateFormData method.");

            DialogTitle = formData.DialogTitle;
            DialogMessage = formData.DialogMessage;

	        // Each field gets the limit-characters command so the field can report its character
	        // limit back to this view model.
	        List<CustomFormFieldVM> customFormFields = CostRecoveryTypesConverter.ModelToVM(formData.CustomFormFields);
			foreach (CustomFormFieldVM ccustomFormFieldVm in customFormFields)
			{
				ccustomFormFieldVm.CommandValidateLimitChar = ShowWarningGaldavelDialogLimitCharactersCommand;
			}
			CustomFieldsList = new ObservableCollection<CustomFormFieldVM>(customFormFields);

			PrimaryButton = formData.PrimaryButton;
            // Only the primary button submits the form; every secondary button is wired to cancel
            // the print job.
            PrimaryButton.Command = CloseWindowCommand;
			// formData.SecondaryButtons must not be null, as the ObservableCollection constructor
			// throws on a null source.
			SecondaryButtons = new ObservableCollection<ButtonItem>(formData.SecondaryButtons);
			foreach (ButtonItem button in SecondaryButtons)
			{
				button.Command = CancelWindowCommand;
			}

            ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Finish the UpdateFormData method.");
        }

		#endregion

		#region interface methods

		/// <summary>
		/// Shows the progress dialog.
		/// </summary>
		/// <param name="closeType">Type of the close.</param>
		/// <param name="showDialog">if set to <c>true</c> [show dialog].</param>
		private void ShowGaldavelProgressDialog(ClosureTypeApp closeType, Boolean showDialog)
        {
            // When the event asks for the dialog, the cost recovery grid is shown again instead of
            // closing; otherwise a timed out job keeps the progress bar and any other closure type
            // closes the progress view with that type.
            if (showDialog)
            {
                OpenGaldavelMainView();
            }
            else
            {
                if (closeType == ClosureTypeApp.CloseMainViewAndOpenProgress)
                {
                    OpenGaldavelProgressBarView();
                }
                else
                {
                    OnCloseProgresDialogView(closeType);
                }
            }
        }

        /// <summary>
        /// Shows the galdavel error dialog.
        /// </summary>
        /// <param name="errorType">Type of the error.</param>
        public void ShowGaldavelErrorDialog(GaldavelErrorType errorType)
        {
	        ServiceLocator.Get<ILoggerService>().Error("VIEWMODEL: GALDAVEL --> Error received: " + ErrorToString(errorType));
			// This is stored before the screen opens because OnCloseMessageErrorDialog reads it to
			// choose the closure type.
			GaldavelErrorForClosing = errorType;

			// Actualiza los campos del error antes de mostrar la ventana
			UpdateError(errorType);

			// Muestra la ventana de error
			OpenGaldavelErrorDialogView();
        }


        // Actualiza los atributos del error según la causa
		private void UpdateError(GaldavelErrorType errorType)
		{
			// Cases that set no ErrorMessage, or no ErrorDescription, keep the text from the
			// previous error. An error type with no case here leaves every field unchanged.
			switch (errorType)
			{
				// Error causados por la impresora
				case GaldavelErrorType.PrinterUnreachable:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("PrinterNotAvailableLiteral");
					ErrorDescription = ServiceLocator.Get<ILocalizationService>().GetLocalization("PrinterNotAvailableDescription");
					ShowWarningArea = false;
					ContinueAnywayButtonVisible = false;
					break;

				// Error causados por el servidor
				case GaldavelErrorType.ServerUnreachableAndFailoverOff:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("CostRecoveryServerDownTitleLiteral");
					ErrorMessage = ServiceLocator.Get<ILocalizationService>().GetLocalization("PrinterNotAvailableMessage");
					ErrorDescription = ServiceLocator.Get<ILocalizationService>().GetLocalization("ServerUnreachableNoFailoverDescription");
					ShowWarningArea = true;
					ContinueAnywayButtonVisible = false;
					break;

				case GaldavelErrorType.ServerUnreachableAndFailoverOn:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("CostRecoveryServerDownTitleLiteral");
					ErrorMessage = ServiceLocator.Get<ILocalizationService>().GetLocalization("ServerUnreachableFailoverMessage");
					ErrorDescription = ServiceLocator.Get<ILocalizationService>().GetLocalization("ServerUnreachableFailoverDescription");
					ShowWarningArea = true;
					ContinueAnywayButtonVisible = true;
					break;

				// Error causado por haber intentado re-imprimir un trabajo local
				case GaldavelErrorType.CannotReprintRemoteJob:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("CannotReprintRemoteTitleLiteral");
                    ErrorDescription = ServiceLocator.Get<ILocalizationService>().GetLocalization("CannotReprintRemoteDescription");
					ShowWarningArea = false;
					ContinueAnywayButtonVisible = false;
					break;

				// Errores causados en el proceso de autenticación
				case GaldavelErrorType.IllegalParameters:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("IllegalParametersLiteral");
					ErrorMessage = ServiceLocator.Get<ILocalizationService>().GetLocalization("PrinterNotAvailableMessage");
					ShowWarningArea = true;
					ContinueAnywayButtonVisible = false;
					break;

				case GaldavelErrorType.InvalidCredentials:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("InvalidCredentialsLiteral");
					ErrorMessage = ServiceLocator.Get<ILocalizationService>().GetLocalization("PrinterNotAvailableMessage");
					ShowWarningArea = true;
					ContinueAnywayButtonVisible = false;
					break;

				case GaldavelErrorType.UnknownError:
					WindowHeader = ServiceLocator.Get<ILocalizationService>().GetLocalization("UnknownErrorLiteral");
					ErrorMessage = ServiceLocator.Get<ILocalizationService>().GetLocalization("PrinterNotAvailableMessage");
					ShowWarningArea = true;
					ContinueAnywayButtonVisible = false;
					break;
			}
		}
		#endregion interface methods

        #region evals rest response

		/// <summary>
		/// Sends the notification to the pipe.
		/// If validation fails process continues anyway to print the job.
		/// </summary>
		/// <param name="formData">The form data.</param>
		/// <param name="authenticationResponseXmlParser">The xml parser validator.</param>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AccountID", Justification = "The literal is right.")]
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "JobToken", Justification = "The literal is right.")]
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ProjectID", Justification = "The literal is right.")]
		private void ValidateCredentials(InteractionForm formData, AuthenticationResponseXmlParser authenticationResponseXmlParser)
		{
			// The job data goes to the pipe only when credentials came back with code Success and the
			// pipe service has started; the response is parsed in every non-null case so the
			// matching screen still appears.
			AuthenticationResponseData authenticationResponse = SendFormData(formData, authenticationResponseXmlParser);
            if (authenticationResponse != null)
            {
                if (authenticationResponse.Credentials != null &&
                    authenticationResponse.ErrorCode == AuthenticationErrorCode.Success)
                {
                    INamedPipesService namedPipesService = ServiceLocator.Get<INamedPipesService>();
                    if (namedPipesService != null && namedPipesService.Status == NamedPipesServicestatus.Started)
                    {
                        // Null values are turned into empty strings so every notification is
                        // enqueued, keeping a fixed order of six entries before Send.
                        String jobToken = String.IsNullOrEmpty(authenticationResponse.Credentials.JobToken) ? String.Empty : authenticationResponse.Credentials.JobToken;
                        String userName = String.IsNullOrEmpty(authenticationResponse.Credentials.UserName) ? String.Empty : authenticationResponse.Credentials.UserName;
                        String projectId = String.IsNullOrEmpty(authenticationResponse.Credentials.ProjectId) ? String.Empty : authenticationResponse.Credentials.ProjectId;
                        String accountId = String.IsNullOrEmpty(authenticationResponse.Credentials.AccountId) ? String.Empty : authenticationResponse.Credentials.AccountId;
                        String comment = String.IsNullOrEmpty(authenticationResponse.Credentials.Comments) ? String.Empty : authenticationResponse.Credentials.Comments;
                        String isBillable = ParseBillableFieldToOn_Off(authenticationResponse.Credentials.IsBillable);

                        ServiceLocator.Get<ILoggerService>().Info("Sending to pipe: ");
                        ServiceLocator.Get<ILoggerService>().Info("    --> JobToken: " + jobToken);
                        ServiceLocator.Get<ILoggerService>().Info("    --> UserName: " + userName);
                        ServiceLocator.Get<ILoggerService>().Info("    --> ProjectID: " + projectId);
                        ServiceLocator.Get<ILoggerService>().Info("    --> AccountID: " + accountId);
                        ServiceLocator.Get<ILoggerService>().Info("    --> Comment: " + comment);
                        ServiceLocator.Get<ILoggerService>().Info("    --> Billable: " + isBillable);

                        ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.JobToken, jobToken);
                        ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.UserName, userName);
                        ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.ProjectId, projectId);
                        ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.AccountId, accountId);
                        ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.Comment, comment);
                        ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.IsBillable, isBillable);
                        ServiceLocator.Get<INamedPipesService>().Send();
                    }
                }
                ParseAuthenticationResponse(authenticationResponse);
            }
            else
            {
                // A null response here means the server could not be reached during submission;
                // the failover flag saved when the form opened picks the error type.
                GaldavelErrorType galdavelServiceError = m_gracefulFailover ?
                        GaldavelErrorType.ServerUnreachableAndFailoverOn : GaldavelErrorType.ServerUnreachableAndFailoverOff;

                ShowGaldavelErrorDialog(galdavelServiceError);
            }
		}

		/// <summary>
		/// Saves the JobToken when the server has no credentials configured (no tiene configurado ningún servidor de autenticación).
		/// </summary>
		/// <param name="authenticationResponse">The authentication response.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This member not must be static")]
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "JobToken", Justification = "The literal is right.")]
        private void SaveJobTokenWhenServerIsConfiguredToNoneCredentials(AuthenticationResponseData authenticationResponse)
        {
            // Only the token, user name and billable flag are sent, because the server returned no
            // account, project or comment data.
            INamedPipesService namedPipesService = ServiceLocator.Get<INamedPipesService>();
            if (namedPipesService != null && namedPipesService.Status == NamedPipesServicestatus.Started)
            {
                String jobToken = String.IsNullOrEmpty(authenticationResponse.Credentials.JobToken) ? String.Empty : authenticationResponse.Credentials.JobToken;
                String userName = String.IsNullOrEmpty(authenticationResponse.Credentials.UserName) ? String.Empty : authenticationResponse.Credentials.UserName;
                String isBillable = ParseBillableFieldToOn_Off(authenticationResponse.Credentials.IsBillable);

                ServiceLocator.Get<ILoggerService>().Info("Sending to pipe: ");
                ServiceLocator.Get<ILoggerService>().Info("    --> JobToken: " + jobToken);
                ServiceLocator.Get<ILoggerService>().Info("    --> UserName: " + userName);
                ServiceLocator.Get<ILoggerService>().Info("    --> Billable: " + isBillable);

                ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.JobToken, jobToken);
                ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.UserName, userName);
                ServiceLocator.Get<INamedPipesService>().InBox.EnqueueFromString(NotificationType.IsBillable, isBillable);
                ServiceLocator.Get<INamedPipesService>().Send();
            }
        }

		/// <summary>
		/// Integrates the data from the form into the original response and checks the resulting response
		/// with the rest of the services to determine its validity.
		/// </summary>
		/// <param name="formData">The form data.</param>
		/// <param name="authenticationResponseXmlParser">The xml parser validator.</param>
		/// <returns>The resulting AuthenticationResponse object modified with the form data.</returns>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "JobToken", Justification = "Reviewed")]
		private AuthenticationResponseData SendFormData(InteractionForm formData, AuthenticationResponseXmlParser authenticationResponseXmlParser)
        {
            ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Data entered by the user is valid. Validating credentials...");
            // The save-credentials checkbox is passed both when building the request and as the
            // last argument of the request call.
            String xml = m_LorreVioService.EmbedCredentialsInResponse(authenticationResponseXmlParser, formData, SaveCredentialsChecked);

            // The timeout handler is attached only for the duration of this request and detached
            // right after it returns.
            m_LorreVioService.GaldavelConfigurationTimeoutEvent += GaldavelConfigurationTimeoutEventHandler;

            AuthenticationResponseData response = m_LorreVioService.SendAuthenticationRequest(
                    m_configurationServerUrl, xml, new CostRecoveryWebServicesHelper(new HttpClientHelper()),
                    authenticationResponseXmlParser, SaveCredentialsChecked);

            m_LorreVioService.GaldavelConfigurationTimeoutEvent -= GaldavelConfigurationTimeoutEventHandler;

            return response;
        }

		/// <summary>
		/// Parses the authentication response which informs if the job can be printed, searches for results that can't be adjusted or sends
		/// job with errors when the resulting response is invalid.
		/// </summary>
		/// <param name="authenticationResponse">The authentication response.</param>
		private void ParseAuthenticationResponse(AuthenticationResponseData authenticationResponse)
        {
            String codeReceived = AuthenticationResponseXmlParser.ErrorCodeToString(authenticationResponse.ErrorCode);
            ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL - Code Received: " + codeReceived);

            // Error codes not listed here are only logged, so the visible screen stays as it is.
            switch (authenticationResponse.ErrorCode)
            {
                case AuthenticationErrorCode.Success:
                    ShowAuthenticationError = false;
                    // In test mode a successful response leaves the dialog open instead of closing
                    // it and continuing the print job.
                    if (m_isTestMode == false)
                        OnCloseMainView(ClosureTypeApp.Successfully);
                    break;

                case AuthenticationErrorCode.UserInteractionNeeded:
                    UpdateFormData(authenticationResponse.CustomForm);
                    break;

                case AuthenticationErrorCode.InvalidCredentials:
                    ShowAuthenticationError = true;
                    ShowGaldavelErrorDialog(GaldavelErrorType.InvalidCredentials);
                    break;

                case AuthenticationErrorCode.IllegalParameters:
                    ShowAuthenticationError = true;
                    ShowGaldavelErrorDialog(GaldavelErrorType.IllegalParameters);
                    break;
                case AuthenticationErrorCode.UnknownError:
                    ShowAuthenticationError = true;
                    ShowGaldavelErrorDialog(GaldavelErrorType.UnknownError);
                    break;
            }
        }

        #endregion

        #region Show Dialog Methods

        private void OpenGaldavelErrorDialogView()
        {
            IsCostRecoveryGridVisible = false;
            IsProgressBarVisible = false;
            IsErrorDialogVisible = true;
        }

        /// <summary>
        /// Opens the galdavel progress bar view.
        /// </summary>
        public void OpenGaldavelProgressBarView()
        {
            IsCostRecoveryGridVisible = false;
            IsProgressBarVisible = true;
            IsErrorDialogVisible = false;
        }

        private void OpenGaldavelMainView()
        {
            IsCostRecoveryGridVisible = true;
            IsProgressBarVisible = false;
            IsErrorDialogVisible = false;
        }

        #endregion

        #region Button Commands

		private async Task OnCloseMainWindow(Object button)
		{
			// The form is validated and sent on a worker thread, so the button handler does not
			// block the UI thread while the server responds.
			await Task.Run(() =>
			{
                ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Button clicked in Cost Recovery dialog.");
				// A command parameter that is not a ButtonItem only logs the click and does
				// nothing else.
				ButtonItem selectedButton = button as ButtonItem;
				if (selectedButton == null)
				{
					return;
				}

				// Update model
				InteractionForm modelFormData = new InteractionForm(CostRecoveryTypesConverter.VMToModel(CustomFieldsList.ToList()), selectedButton, new List<ButtonItem>());

				ServiceLocator.Get<ILoggerService>().Info("VIEWMODEL: Validando data form...");
				AuthenticationResponseXmlParser parser = new AuthenticationResponseXmlParser(m_configurationSetId);

				CustomFormValidationData formValidationResult = m_LorreVioService.IsFormDataValid(parser, modelFormData);
				if (formValidationResult.IsValidForm)
				{
					ValidateCredentials(modelFormData, parser);
				}
				else
				{
					ServiceLocator.Get<ILoggerService>().Warning("VIEWMODEL: Data entered by the user is invalid.");
					// Only the field whose Id matches InvalidFieldId is marked invalid; marks on
					// fields set earlier are not cleared.
					foreach (CustomFormFieldVM customFormField in CustomFieldsList)
					{
						if (customFormField.Id.Equals(formValidationResult.InvalidFieldId))
						{
							customFormField.ValidationStatus = Common.Types.ValidationStatus.Error;
						}
					}
				}
			});
		}

		private async Task OnCancelMainWindow(Object button)
		{
			await Task.Run(() => OnCloseMainView(ClosureTypeApp.CancelAuthenticationByUser));
		}

		private async Task OnContinueAnyway(Object button)
		{
			// Continue Anyway closes the error view with a closure type that prints the job
			// without the cost recovery dialog.
			await Task.Run(() => OnCloseErrorMessageDialogView(ClosureTypeApp.ContinueAnyway));
		}

		private void OnShowWarningGaldavelDialogLimitCharacters(Object value)
		{
			// Parameters that are not boxed ints are ignored. Zero hides the warning; any other
			// number is put into the localized message through its format placeholder, for example
			// 50 as the limit.
			if (value is int) // Los datos entran por binding, así que hay que fiarse de la interfaz
			{
				int limitNumber = ((int)value);
				if (limitNumber != 0)
				{
					string messageWarning = ServiceLocator.Get<ILocalizationService>().GetLocalization("NumberLimitCharactersReachedContentGaldavelWarningLiteral");
					ErrorMessage = string.Format(CultureInfo.InvariantCulture, messageWarning, limitNumber);
					ShowAuthenticationError = true;
				}
				else
				{
					ShowAuthenticationError = false;
				}
			}
		}

		private void OnHideWarningGaldavelDialogLimitCharacters()
		{
			ShowAuthenticationError = false;
		}

		private async Task OnCloseMessageErrorDialog(Object button)
		{
			await Task.Run(() =>
			{
				// Only IllegalParameters, InvalidCredentials and UnknownError have their own
				// closure type; every other error, including the server-unreachable ones, closes
				// as PrinterNotAvailable.
				ClosureTypeApp closureTypeApp = ClosureTypeApp.ContinueAnyway;
				switch (GaldavelErrorForClosing)
				{
					case GaldavelErrorType.IllegalParameters:
						closureTypeApp = ClosureTypeApp.IllegalParameters;
						break;

					case GaldavelErrorType.InvalidCredentials:
						closureTypeApp = ClosureTypeApp.InvalidCredentials;
						break;

					case GaldavelErrorType.UnknownError:
						closureTypeApp = ClosureTypeApp.UnknownError;
						break;

					default:
						closureTypeApp = ClosureTypeApp.PrinterNotAvailable;
						break;
				}
				OnCloseErrorMessageDialogView(closureTypeApp);
			});
		}

        #endregion

        #region Event Handler

        private void GaldavelConfigurationTimeoutEventHandler(Object sender, TimeoutEventArgs eventArgs)
        {
            // The closure type travels in the sender argument rather than in the event args, so
            // this cast assumes every raiser of GaldavelConfigurationTimeoutEvent passes a boxed
            // ClosureTypeApp; any other sender throws InvalidCastException here.
            ClosureTypeApp closeType = (ClosureTypeApp) sender;
            // Closure types other than PrinterIsNotGaldavelMode and CloseMainViewAndOpenProgress are ignored by this
            // handler.
            switch (closeType)
            {
                case ClosureTypeApp.PrinterIsNotGaldavelMode:
                    ShowGaldavelProgressDialog(closeType, eventArgs.ShowDialog);
                    break;

                // A timeout only switches to the progress bar once; if the bar is already showing,
                // repeated timeout events are ignored so the view is not reset each time.
                case ClosureTypeApp.CloseMainViewAndOpenProgress:
                    if (!IsProgressBarVisible)
                        ShowGaldavelProgressDialog(closeType, eventArgs.ShowDialog);
                    break;
                    
			}
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when [close galdavel view].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void OnCloseMainView(Object sender)
        {
            EventHandler<EventArgs> handler = CloseGaldavelMainView;
            // Event args are always null; listeners must read the closure type from the sender
            // argument.
            handler?.Invoke(sender, null);
        }

        /// <summary>
        /// Called when [close galdavel progress dialog view].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void OnCloseProgresDialogView(Object sender)
        {
            EventHandler<EventArgs> handler = CloseGaldavelProgressDialogView;
            handler?.Invoke(sender, null);
        }

        /// <summary>
        /// Called when [close galdavel error message dialog view].
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void OnCloseErrorMessageDialogView(Object sender)
        {
            EventHandler<EventArgs> handler = CloseGaldavelErrorMessageDialogView;
            handler?.Invoke(sender, null);
        }

        #endregion
	}
}
