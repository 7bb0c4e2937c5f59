/*
 * Builds the application's WPF user interface and turns each way the authentication flow can end
 * into a process exit code. ViewManager holds the shared pieces: the view models, the loading of
 * converter and theme resources, and empty virtual hooks for window and dialog events.
 * ViewManagerLorreVio fills those hooks in. Its InitializeComponents loads resources, creates the
 * main window and its view model, wires the view model's close events to the handlers, shows the
 * window and starts Galdavel initialization on a background task. Each close handler maps a
 * ClosureTypeApp value to a named-pipe exit message and Environment.Exit, pairing OK with code 0
 * and KO with code 1.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Com.Hp.Selroria.Briberix.NorneLix.Utils;
using Ixvevo.LorreVio.DI.Container;
using Ixvevo.LorreVio.Common.Services;
using Ixvevo.LorreVio.AppServices.Events;
using Ixvevo.LorreVio.AppServices.Services;
using Ixvevo.LorreVio.AppServices.Types;
using Ixvevo.LorreVio.ViewModel;
using Ixvevo.LorreVio.ViewModel.Interfaces;
using System.Threading.Tasks;

namespace Hp.LorreVio.View.Sources
{
    /// <summary>
    /// Abstract base. Subclasses supply the three windows and InitializeComponents, and override
    /// whichever event hooks they need, since the base versions do nothing.
    /// </summary>
    public abstract class ViewManager
    {
        /// <summary>
        /// Stays null until a subclass assigns MainWindowVm, as
        /// ViewManagerLorreVio.InitializeComponents does.
        /// </summary>
        private IMainWindowVM m_MainWindowVm = null;
        private GaldavelMessageDialogVM m_GaldavelMessageDialogVm = null;

        public abstract void InitializeComponents(string hostName);

        public abstract MainWindow MainDashboardWindow
        {
            get;
        }

        public abstract ProgressDialog ProgressWindowDialog
        {
            get;
        }

        public abstract MessageDialog MessageWindowDialog
        {
            get;
        }

        protected ViewManager()
        {
        }

        protected IMainWindowVM MainWindowVm
        {
            get
            {
                return m_MainWindowVm;
            }
            set
            {
                m_MainWindowVm = value;
            }
        }

        protected GaldavelMessageDialogVM GaldavelMessageDialogVm
        {
            get
            {
                return m_GaldavelMessageDialogVm;
            }
            set
            {
                m_GaldavelMessageDialogVm = value;
            }
        }

        /// <summary>
        /// Being static, it needs no manager instance. Converters are merged before the theme and
        /// skin are applied.
        /// </summary>
        public static void LoadApplicationResources()
        {
            LoadConvertersSupport();
            LoadThemesSupport();
        }

        protected virtual void FinalizeComponent()
        {
        }

        /// <summary>
        /// These base hooks are empty, so a manager that overrides none of them ignores window
        /// closing and every close request from the view model.
        /// </summary>
        protected virtual void MainDashboardWindowClosingEventHandler(object sender, CancelEventArgs eventArgs)
        {
        }

        protected virtual void OnCloseMainWindow(object sender, EventArgs eventArgs)
        {
        }

        protected virtual void OnCloseErrorMessageDialogWindow(object sender, EventArgs eventArgs)
        {
        }

        protected virtual void OnCloseProgressDialogWindow(object sender, EventArgs eventArgs)
        {
        }

        protected virtual void OnOpenErrorDialog(object sender, GaldavelErrorEventArgs eventArgs)
        {
        }

        private static void LoadConvertersSupport()
        {
            // The relative component URI points at a XAML dictionary inside the LorreVio.View
            // assembly. Merging it into Application.Current.Resources makes its converters visible
            // to every window, and it requires an Application object to exist.
            var dictionary = new ResourceDictionary { Source = new Uri(@"/LorreVio.View;component/Sources/Converters/_IndexConverters.xaml", UriKind.Relative) };
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
        }

        private static void LoadThemesSupport()
        {
            // Converting the relative Uri back with ToString gives the same relative path text, so
            // the Theme constructor receives that string unchanged.
            var theme = new Theme(new Uri(@".\LorreVio.Theme.cfg", UriKind.Relative).ToString());

            theme.ApplyToApplication();
            // The skin is chosen through the Skins collection of the theme that was just applied
            // to the application.
            theme.Skins.ApplySkinToApplicationByName(@"LorreVio.HPe.Skin");
        }
    }

    /// <summary>
    /// Concrete manager created by ViewManagerFactory. It keeps its own reference to the main
    /// window and creates the two dialogs lazily.
    /// </summary>
    internal class ViewManagerLorreVio : ViewManager
    {
        private MainWindow m_mainDashboardWindow = null;
        private ProgressDialog m_progressDialog = null;
        private MessageDialog m_messageDialog = null;

        public override MainWindow MainDashboardWindow
        {
            get
            {
                return m_mainDashboardWindow;
            }
        }

        public override ProgressDialog ProgressWindowDialog
        {
            get
            {
                // Created on first access and then reused, so every caller shares one
                // ProgressDialog. MessageWindowDialog below follows the same pattern.
                return m_progressDialog ?? (m_progressDialog = new ProgressDialog());
            }
        }

        public override MessageDialog MessageWindowDialog
        {
            get
            {
                return m_messageDialog ?? (m_messageDialog = new MessageDialog());
            }
        }

        /// <summary>
        /// Signals success to the named-pipe peer before the process exits. If the service was
        /// started, it queues an exit message carrying OK, asks the service to stop, then spins
        /// until the status reads Stopped, so the Environment.Exit that callers run next does not
        /// start while the service is still stopping. A missing or not-started service is skipped
        /// silently.
        /// </summary>
        private static void StopNamedPipesServiceOK()
        {
            INamedPipesService namedPipesService = ServiceLocator.Get<INamedPipesService>();
            if (namedPipesService != null && namedPipesService.Status == NamedPipesServicestatus.Started)
            {
                ServiceLocator.Get<ILoggerService>().Info("   --> Sending OK");
                namedPipesService.InBox.EnqueueFromString((int)ComLibMessageCodes.eExitMessage, "OK");
                namedPipesService.Stop();

                while (namedPipesService.Status != NamedPipesServicestatus.Stopped)
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Same sequence as StopNamedPipesServiceOK but with KO as the payload. Callers pair it
        /// with exit code 1.
        /// </summary>
        private static void StopNamedPipesServiceKO()
        {
            INamedPipesService namedPipesService = ServiceLocator.Get<INamedPipesService>();
            if (namedPipesService != null && namedPipesService.Status == NamedPipesServicestatus.Started)
            {
                ServiceLocator.Get<ILoggerService>().Info("    --> Sending KO");
                namedPipesService.InBox.EnqueueFromString((int)ComLibMessageCodes.eExitMessage, "KO");
                namedPipesService.Stop();

                while (namedPipesService.Status != NamedPipesServicestatus.Stopped)
                {
                    ;
                }
            }
        }

        /// <summary>
        /// The order matters. Resources are merged before MainWindow is constructed so its XAML can
        /// resolve them. The close events are subscribed before anything can raise them. The
        /// progress view is opened before the window is shown. hostName is only handed on to
        /// InitializeGaldavelMode.
        /// </summary>
        public override void InitializeComponents(string hostName)
        {
            ServiceLocator.Get<ILoggerService>().Info("VIEW: Initialization windows UI components.");

            LoadApplicationResources();

            m_mainDashboardWindow = new MainWindow();

            MainWindowVm = new MainWindowVM();
            // Resolved here on the calling thread and captured by the background task below.
            ILorreVioService lorreVioService = ContainerManager.Instance.GetInstance<ILorreVioService>();

            MainWindowVm.CloseGaldavelProgressDialogView += OnCloseProgressDialogWindow;
            MainWindowVm.CloseGaldavelErrorMessageDialogView += OnCloseErrorMessageDialogWindow;
            MainWindowVm.CloseGaldavelMainView += OnCloseMainWindow;

            MainWindowVm.OpenGaldavelProgressBarView();
            OpenMainWindow();

            // Runs on a thread-pool thread and is not awaited, so the completion log line can be
            // written while initialization is still in progress. The outcome reaches this class
            // only through the close events wired above.
            Task.Run(() => { MainWindowVm.InitializeGaldavelMode(lorreVioService, hostName); });

            ServiceLocator.Get<ILoggerService>().Info("VIEW: Initialization completed.");
        }

        /// <summary>
        /// Requires m_mainDashboardWindow and MainWindowVm to be set already, as
        /// InitializeComponents does. Otherwise MainDashboardWindow is null and this throws.
        /// </summary>
        protected void OpenMainWindow()
        {
            MainDashboardWindow.DataContext = MainWindowVm;
            MainDashboardWindow.Closing += MainDashboardWindowClosingEventHandler;
            MainDashboardWindow.Show();
        }

        /// <summary>
        /// Drops only the main window reference. The view model and the lazily created dialogs are
        /// kept.
        /// </summary>
        protected override void FinalizeComponent()
        {
            m_mainDashboardWindow = null;
            base.FinalizeComponent();
        }

        /// <summary>
        /// Every closing of the main window is routed through OnCloseMainWindow as
        /// CloseIconMainWindow, which exits the process with code 1. The closing is never
        /// cancelled.
        /// </summary>
        protected override void MainDashboardWindowClosingEventHandler(object sender, CancelEventArgs eventArgs)
        {
            OnCloseMainWindow(ClosureTypeApp.CloseIconMainWindow, null);
        }

        /// <summary>
        /// The sender is not a window but the boxed ClosureTypeApp reason. Any other sender makes
        /// the cast throw InvalidCastException, and an enum value without a case returns without
        /// exiting. Environment.Exit ends the process, so the break statements after it are never
        /// reached.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "GracefulFailover", Justification = "Reviewed")]
        protected override void OnCloseMainWindow(object sender, EventArgs eventArgs)
        {
            switch ((ClosureTypeApp)sender)
            {
                case ClosureTypeApp.CancelAuthenticationByUser:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> The user has canceled the authentication - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;

                case ClosureTypeApp.Successfully:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> The authentication has finished successfully - Exit(0) <----------");
                    StopNamedPipesServiceOK();
                    Environment.Exit(0);
                    break;

                case ClosureTypeApp.CloseIconMainWindow:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> The user has closed the main window - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;

                // A server that cannot be reached while failover is on counts as success: it sends
                // OK and exits with code 0.
                case ClosureTypeApp.ServerUnreachableAndFailoverOn:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> The user has canceled the authentication. GracefulFailover property is true. - Exit(0) <----------");
                    StopNamedPipesServiceOK();
                    Environment.Exit(0);
                    break;
            }
        }

        /// <summary>
        /// Values without a listed case, including AuthenticationKO and the user cancelling, fall
        /// into default and leave the process running. Only the reasons below end the application
        /// from the error dialog.
        /// </summary>
        protected override void OnCloseErrorMessageDialogWindow(object sender, EventArgs eventArgs)
        {
            switch ((ClosureTypeApp)sender)
            {
                case ClosureTypeApp.CancelAuthenticationByUser:
                case ClosureTypeApp.AuthenticationKO:
                case ClosureTypeApp.CloseIconMainWindow:
                default:
                    break;

                case ClosureTypeApp.PrinterNotAvailable:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Printer not available - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;

                // ContinueAnyway is the only error-dialog reason here that reports OK and exits
                // with code 0.
                case ClosureTypeApp.ContinueAnyway:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Continue Anyway - Exit(0) <----------");
                    StopNamedPipesServiceOK();
                    Environment.Exit(0);
                    break;

                case ClosureTypeApp.IllegalParameters:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Illegal Parameters - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;

                case ClosureTypeApp.InvalidCredentials:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Invalid credentials - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;

                case ClosureTypeApp.UnknownError:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Unknown Error - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;
            }
        }

        /// <summary>
        /// Reasons not listed here leave the process running. A printer that lacks Galdavel mode or
        /// is not in it ends with OK and code 0, while a null server URL ends with KO and code 1.
        /// </summary>
        protected override void OnCloseProgressDialogWindow(object sender, EventArgs eventArgs)
        {
            switch ((ClosureTypeApp)sender)
            {
                case ClosureTypeApp.ModeGaldavelNotSupported:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Printer doesn't support Galdavel mode - Exit(0) <----------");
                    StopNamedPipesServiceOK();
                    Environment.Exit(0);
                    break;

                case ClosureTypeApp.PrinterIsNotGaldavelMode:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Printer isn't in Galdavel mode - Exit(0) <----------");
                    StopNamedPipesServiceOK();
                    Environment.Exit(0);
                    break;
                case ClosureTypeApp.UrlGaldavelServerIsNull:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Server name is null - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;

                // An unreachable printer closes the progress view too; it ends as on the error route.
                case ClosureTypeApp.PrinterNotAvailable:
                    ServiceLocator.Get<ILoggerService>().Info("FINALIZE:  ----------> Printer not available - Exit(1) <----------");
                    StopNamedPipesServiceKO();
                    Environment.Exit(1);
                    break;
            }
        }
    }
}
