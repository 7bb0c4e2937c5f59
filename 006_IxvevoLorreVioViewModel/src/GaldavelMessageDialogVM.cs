namespace Ixvevo.LorreVio.ViewModel
{
    using Prism.Commands;
    using Prism.Mvvm;
    using System;
    using System.Threading.Tasks;
    using Types;

    /// <summary>
    /// View model for message dialog box
    /// </summary>
    public class GaldavelMessageDialogVM : BindableBase
    {
        /// <summary>
        /// current flag value indicates if yes was clicked
        /// </summary>
        private bool yesClicked = false;

        /// <summary>
        /// current flag value indicates if OK was clicked
        /// </summary>
        private bool okeyClicked = false;

        /// <summary>
        /// current flag value indicates if close was clicked
        /// </summary>
        private bool closeClicked = false;

        /// <summary>
        /// current header of a dialog box
        /// </summary>
        private string m_header;

        /// <summary>
        /// current message of the dialog box
        /// </summary>
        private string m_message;

        /// <summary>
        /// current description
        /// </summary>
        private string m_description;

        /// <summary>
        /// current message type
        /// </summary>
        private WindowSeverity m_messageType = WindowSeverity.Info;

        /// <summary>
        /// current button type
        /// </summary>
        private ButtonType m_buttonType;

        /// <summary>
        /// Yes command
        /// </summary>
        private DelegateCommand<object> yesCommand;

        /// <summary>
        /// Okay command
        /// </summary>
        private DelegateCommand<object> okayCommand;

        /// <summary>
        /// Close command
        /// </summary>
        private DelegateCommand<object> closeCommand;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GaldavelMessageDialogVM()
        {
        }

        /// <summary>
        /// paramatrized constructor
        /// </summary>
        /// <param name="header">header</param>
        /// <param name="message">message</param>
        /// <param name="description">description</param>
        /// <param name="type">type</param>
        /// <param name="buttonType">button type</param>
        public GaldavelMessageDialogVM(string header, string message, string description, WindowSeverity type, ButtonType buttonType)
        {
            // Values are set once here and never changed afterwards, so no property change
            // notification is raised for them.
            m_header = header;
            m_message = message;
            m_description = description;
            m_messageType = type;
            m_buttonType = buttonType;
        }

        /// <summary>
        /// dialog box close event
        /// </summary>
        public event EventHandler<EventArgs> CloseMessageDialogEvent;

        /// <summary>
        /// gets value if yes flag is selected
        /// </summary>
        public bool Yes
        {
            get
            {
                return yesClicked;
            }
        }

        /// <summary>
        /// gets value if no flag is selected
        /// </summary>
        public bool No
        {
            get
            {
                // This is just the negation of the yes flag. It is therefore true before any
                // button is pressed, and also after OK or Close, so it is only meaningful for a
                // Yes/No or Yes/Cancel dialog that has closed.
                return !yesClicked;
            }
        }

        /// <summary>
        /// gets value if ok flag is selected
        /// </summary>
        public bool Ok
        {
            get
            {
                // Each flag is only ever set to true and is never reset. Reusing one instance for
                // a second showing keeps the earlier answer.
                return okeyClicked;
            }
        }

        /// <summary>
        /// gets value if close flag is selected
        /// </summary>
        public bool Close
        {
            get
            {
                return closeClicked;
            }
        }

        /// <summary>
        /// Gets button type is Ok
        /// </summary>
        public bool IsButtonTypeOk
        {
            get
            {
                // Exactly one of these four flags is true for a known button type. A value created
                // by the default constructor is the enum's default, which matches whichever member
                // has that value.
                return ButtonBoxType == ButtonType.Ok;
            }
        }

        /// <summary>
        /// Gets button type is Close
        /// </summary>
        public bool IsButtonTypeClose
        {
            get
            {
                return ButtonBoxType == ButtonType.Close;
            }
        }

        /// <summary>
        /// Gets button type is Yes/No type
        /// </summary>
        public bool IsButtonTypeYesNo
        {
            get
            {
                return ButtonBoxType == ButtonType.YesNo;
            }
        }

        /// <summary>
        /// Gets button type is Yes/Cancel type
        /// </summary>
        public bool IsButtonTypeYesCancel
        {
            get
            {
                return ButtonBoxType == ButtonType.YesCancel;
            }
        }

        /// <summary>
        /// Gets dialog box header
        /// </summary>
        public string Header
        {
            get
            {
                return m_header;
            }
        }

        /// <summary>
        /// Gets dialog box message
        /// </summary>
        public string Message
        {
            get
            {
                return m_message;
            }
        }

        /// <summary>
        /// Gets dialog box description
        /// </summary>
        public string Description
        {
            get
            {
                return m_description;
            }
        }

        /// <summary>
        /// Gets dialog box message type
        /// </summary>
        public WindowSeverity MessageBoxType
        {
            get
            {
                return m_messageType;
            }
        }

        /// <summary>
        /// Gets dialog box button type
        /// </summary>
        public ButtonType ButtonBoxType
        {
            get
            {
                return m_buttonType;
            }
        }

        /// <summary>
        /// Gets the Yes command
        /// </summary>
        public DelegateCommand<object> YesCommand
        {
            get
            {
                // The command is created lazily on first access and cached, so later bindings get
                // the same instance.
                return yesCommand ?? (yesCommand = DelegateCommand<object>.FromAsyncHandler(OnCloseWithYes));
            }
        }

        /// <summary>
        /// Gets the Okay Comannd
        /// </summary>
        public DelegateCommand<object> OkayCommand
        {
            get
            {
                return okayCommand ?? (okayCommand = DelegateCommand<object>.FromAsyncHandler(OnCloseWithOk));
            }
        }

        /// <summary>
        /// Gets the Close Command
        /// </summary>
        public DelegateCommand<object> CloseCommand
        {
            get
            {
                return closeCommand ?? (closeCommand = DelegateCommand<object>.FromAsyncHandler(OnCloseWithClose));
            }
        }

        #region Event handlers

        /// <summary>
        /// Yes event handler
        /// </summary>
        /// <param name="button">button clicked</param>
        /// <returns>task</returns>
        protected async Task OnCloseWithYes(object button)
        {
            // The flag is set and the close event is raised on a thread pool thread, not the UI
            // thread. Subscribers that touch the window must marshal back to the UI thread.
            await Task.Run(() =>
            {
                // The flag is set before the event is raised, so a handler reading Yes or No
                // during close sees the answer.
                yesClicked = true;
                CloseDialog();
            });
        }

        /// <summary>
        /// OK event handler
        /// </summary>
        /// <param name="button">button clicked</param>
        /// <returns>task</returns>
        protected async Task OnCloseWithOk(object button)
        {
            await Task.Run(() =>
            {
                // OK and Close use the same order as Yes: the flag is set first, then the event is
                // raised.
                okeyClicked = true;
                CloseDialog();
            });
        }

        /// <summary>
        /// Close event handler
        /// </summary>
        /// <param name="button">button clicked</param>
        /// <returns>task</returns>
        protected async Task OnCloseWithClose(object button)
        {
            await Task.Run(() =>
            {
                closeClicked = true;
                CloseDialog();
            });
        }

        /// <summary>
        /// Raises the dialog close event
        /// </summary>
        protected void CloseDialog()
        {
            // The delegate is copied to a local before the null check, so a subscriber removed
            // from another thread cannot cause a null call between check and invoke.
            EventHandler<EventArgs> handler = CloseMessageDialogEvent;
            if (handler != null)
            {
                // Both sender and args are null, so handlers must not rely on either and should
                // read the result flags from this view model.
                handler(null, null);
            }
        }

        #endregion
    }
}
