using System;
using System.Windows.Input;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    /// <summary>
    /// InstallerMessageBoxVM
    /// </summary>
    public class InstallerMessageBoxVM : ViewModelBase
    {
        /// <summary>
        /// windowTitle
        /// </summary>
        private string windowTitle = string.Empty;

        /// <summary>
        /// message
        /// </summary>
        private string message = string.Empty;

        /// <summary>
        /// messageType
        /// </summary>
        private HPDIIMessageBoxType messageType = HPDIIMessageBoxType.Info;

        /// <summary>
        /// yesClicked
        /// </summary>
        private bool yesClicked = false;

        /// <summary>
        /// okeyClicked
        /// </summary>
        private bool okeyClicked = false;

        /// <summary>
        /// closeClicked
        /// </summary>
        private bool closeClicked = false;

        /// <summary>
        /// yesCommand
        /// </summary>
        private RelayCommand yesCommand;
        /// <summary>
        /// okayCommand
        /// </summary>
        private RelayCommand okayCommand;
        /// <summary>
        /// closeCommand
        /// </summary>
        private RelayCommand closeCommand;

        /// <summary>
        /// buttonType
        /// </summary>
        private HPDIIButtonBoxType buttonType;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallerMessageBoxVM" /> class.
        /// </summary>
        public InstallerMessageBoxVM()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallerMessageBoxVM" /> class.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="title">title</param>
        /// <param name="type">type</param>
        /// <param name="buttonType">typeButton</param>
        public InstallerMessageBoxVM(string message, string title, HPDIIMessageBoxType type, HPDIIButtonBoxType buttonType)
        {
            this.windowTitle = title;
            this.message = message;
            this.messageType = type;
            this.buttonType = buttonType;
        }

        /// <summary>
        /// a delegate for listening to the messageBox close event
        /// </summary>
        public event EventHandler<EventArgs> CloseMessageBoxForm;

        /// <summary>
        /// Gets the form title.
        /// </summary>
        /// <value>The form title.</value>
        public string FormTitle
        {
            get { return this.windowTitle; }
        }

        /// <summary>
        /// Gets the YES status.
        /// </summary>
        /// <value>The YES status.</value>
        public bool Yes
        {
            get { return this.yesClicked; }
        }

        /// <summary>
        /// Gets the No status.
        /// </summary>
        /// <value>The No status.</value>
        public bool No
        {
            // No is simply the negation of Yes, so it also reads true when the dialog closed
            // through OK or Close, or has not closed yet.
            get { return !this.yesClicked; }
        }

        /// <summary>
        /// Gets the OK status.
        /// </summary>
        /// <value>The OK status.</value>
        public bool Ok
        {
            // Only the flag for the pressed button is set; the flags are never reset, so a reused
            // instance may report several as true.
            get { return this.okeyClicked; }
        }

        /// <summary>
        /// Gets the CLOSE status.
        /// </summary>
        /// <value>The CLOSE status.</value>
        public bool Close
        {
            get { return this.closeClicked; }
        }

        /// <summary>
        /// Determines whether [is button type ok].
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool IsButtonTypeOk
        {
            get
            {
                // Exactly one of these IsButtonType flags is true for a known button type; the
                // view can bind visibility of each button set to them.
                return this.ButtonBoxType == HPDIIButtonBoxType.Ok;
            }
        }

        /// <summary>
        /// Determines whether [is button type close].
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool IsButtonTypeClose
        {
            get
            {
                return this.ButtonBoxType == HPDIIButtonBoxType.Close;
            }
        }

        /// <summary>
        /// Determines whether [is button type yes no].
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool IsButtonTypeYesNo
        {
            get
            {
                return this.ButtonBoxType == HPDIIButtonBoxType.YesNo;
            }
        }

        /// <summary>
        /// Determines whether [is button type yes cancel].
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool IsButtonTypeYesCancel
        {
            get
            {
                return this.ButtonBoxType == HPDIIButtonBoxType.YesCancel;
            }
        }

        /// <summary>
        /// Determines whether [is button type continue cancel].
        /// </summary>
        /// <returns>
        /// true or false
        /// </returns>
        public bool IsButtonTypeContinueCancel
        {
            get
            {
                return this.ButtonBoxType == HPDIIButtonBoxType.ContinueCancel;
            }
        }

        /// <summary>
        /// Gets the yes command.
        /// </summary>
        /// <returns>
        /// yes command.
        /// </returns>
        public ICommand YesCommand
        {
            get
            {
                if (this.yesCommand == null)
                {
                    // Created lazily and cached so the view always binds to the same command
                    // instance.
                    this.yesCommand = new RelayCommand(param => { this.CloseWithYes(); });
                }

                return this.yesCommand;
            }
        }

        /// <summary>
        /// Gets the okay command.
        /// </summary>
        /// <returns>
        /// okay command.
        /// </returns>
        public ICommand OkayCommand
        {
            get
            {
                if (this.okayCommand == null)
                {
                    this.okayCommand = new RelayCommand(param => { this.CloseWithOk(); });
                }

                return this.okayCommand;
            }
        }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <returns>
        /// close command.
        /// </returns>
        public ICommand CloseCommand
        {
            get
            {
                if (this.closeCommand == null)
                {
                    this.closeCommand = new RelayCommand(param => { this.CloseWithClose(); });
                }

                return this.closeCommand;
            }
        }

        /// <summary>
        /// Gets the window title.
        /// </summary>
        /// <value>The window title.</value>
        public string WindowTitle
        {
            get { return windowTitle; }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return message; }
        }

        /// <summary>
        /// Gets the type of the message box.
        /// </summary>
        /// <value>The type of the message box.</value>
        public HPDIIMessageBoxType MessageBoxType
        {
            get { return this.messageType; }
        }

        /// <summary>
        /// Gets the type of the button box.
        /// </summary>
        /// <value>The type of the button box.</value>
        public HPDIIButtonBoxType ButtonBoxType
        {
            get { return this.buttonType; }
        }

        /// <summary>
        /// Loads the message box components.
        /// </summary>
        /// <param name="messageInfo">The message.</param>
        /// <param name="title">Title of the window.</param>
        /// <param name="type">The type.</param>
        /// <param name="buttonTypeInfo">Type of the button.</param>
        public void LoadComponentsMessageBox(string messageInfo, string title, HPDIIMessageBoxType type, HPDIIButtonBoxType buttonTypeInfo)
        {
            // Replaces every field of an instance made with the parameterless constructor. No
            // change notification is raised, so it must run before the view binds, or the old
            // values stay on screen.
            this.windowTitle = title;
            this.message = messageInfo;
            this.messageType = type;
            this.buttonType = buttonTypeInfo;
        }

        /// <summary>
        /// Close Form with YES
        /// </summary>
        protected void CloseWithYes()
        {
            // The flag is set before the close event fires so that handlers closing the window
            // already see the result.
            this.yesClicked = true;
            this.CloseForm();
        }

        /// <summary>
        /// Close Form with OK
        /// </summary>
        protected void CloseWithOk()
        {
            // Same order as CloseWithYes: record the result, then raise the close event.
            this.okeyClicked = true;
            this.CloseForm();
        }

        /// <summary>
        /// Close Form with CLOSE
        /// </summary>
        protected void CloseWithClose()
        {
            // Same order as CloseWithYes: record the result, then raise the close event.
            this.closeClicked = true;
            this.CloseForm();
        }

        /// <summary>
        /// Closes the form after a button has been pressed
        /// </summary>
        protected void CloseForm()
        {
            if (this.CloseMessageBoxForm != null)
            {
                // Raised with null sender and null arguments, so handlers must not rely on either.
                this.CloseMessageBoxForm(null, null);
            }
        }
    }
}
