using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Extended version of TextBox control with placeholder functionality for showing a hint text when the TextBox control is empty
    /// </summary>
    public class FilterTextBox : System.Windows.Controls.TextBox, ICommandSource
    {
        /// <summary>
        /// Placeholder hint text
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty;

        /// <summary>
        /// Hint text color
        /// </summary>
        public static readonly DependencyProperty WatermarkColorProperty;

        /// <summary>
        /// Flag indicating whether text exists in the input field or not
        /// </summary>
        public static readonly DependencyProperty HasTextProperty;

        /// <summary>
        /// Flag indicating whether Filter Icon is clicked or not
        /// </summary>
        public static readonly DependencyProperty IsMouseLeftButtonDownProperty;

        /// <summary>
        /// Command that should be executed when event is fired
        /// </summary>
        public static readonly DependencyProperty CommandProperty;

        /// <summary>
        /// Definition of CommandParameter property
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty;

        /// <summary>
        /// Definition of CommandTarget property
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty;

        /// <summary>
        /// HasCancelingEditing property
        /// </summary>
        public static readonly DependencyProperty HasCancelingEditingProperty;

        /// <summary>
        /// Gets or sets hint text
        /// </summary>
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the hint text
        /// </summary>
        public Brush WatermarkColor
        {
            get { return (Brush)GetValue(WatermarkColorProperty); }
            set { SetValue(WatermarkColorProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether input text exists
        /// </summary>
        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
            private set { SetValue(HasTextProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the Filter Icon is clicked or not
        /// </summary>
        public bool IsMouseLeftButtonDown
        {
            get { return (bool)GetValue(IsMouseLeftButtonDownProperty); }
            private set { SetValue(IsMouseLeftButtonDownProperty, value); }
        }

        /// <summary>
        /// Gets or sets command that should be executed when event is fired
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Read-write object that contains parameters associated with the interface
        /// </summary>
        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets the user interface element where the command targets
        /// </summary>
        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        /// <summary>
        /// Indicates whether the Contact control sent the cancel editing command to the FilterTextBox
        /// </summary>
        public bool HasCancelingEditing
        {
            get { return (bool)GetValue(HasCancelingEditingProperty); }
            set { SetValue(HasCancelingEditingProperty, value); }
        }

        /// <summary>
        /// Initializes static members of the <see cref="FilterTextBox" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Fields are dependency properties. The Constructor is needed")]
        static FilterTextBox()
        {
            WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(FilterTextBox));
            WatermarkColorProperty = DependencyProperty.Register("WatermarkColor", typeof(Brush), typeof(FilterTextBox));
            // HasText and IsMouseLeftButtonDown default to false.
            HasTextProperty = DependencyProperty.Register("HasText", typeof(bool), typeof(FilterTextBox), new PropertyMetadata());
            IsMouseLeftButtonDownProperty = DependencyProperty.Register("IsMouseLeftButtonDown", typeof(bool), typeof(FilterTextBox), new PropertyMetadata());
            CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(FilterTextBox), new PropertyMetadata(null, CommandChangedEventHandler));
            CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(FilterTextBox), new PropertyMetadata(null));
            CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(FilterTextBox), new PropertyMetadata(null));
            HasCancelingEditingProperty = DependencyProperty.Register("HasCancelingEditing", typeof(bool), typeof(FilterTextBox), new PropertyMetadata(OnCurrentChangeOfEditingMode));
            // A FilterTextBox style keyed by this type must exist in the theme resources, or the
            // control has no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterTextBox), new FrameworkPropertyMetadata(typeof(FilterTextBox)));
        }

        /// <summary>
        /// Occurs when the Text property value changes 
        /// </summary>
        /// <param name="e">The event data for a <see cref="RoutedEvent"/> </param>
        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // HasText is private-set and only tracks whether the text is empty. The template can
            // use it to toggle the watermark and the clear icon.
            HasText = Text.Length != 0;
            // The command runs on every text change, including Escape, the clear icon and pastes.
            // A bound filter therefore updates per keystroke without any explicit trigger.
            ExecuteCommand();
        }

        /// <summary>
        /// Builds the visual tree for the FilterTextBox control when a new template is applied
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The paste handler is added each time a template is applied. Applying a new template
            // adds it again.
            DataObject.AddPastingHandler(this, OnPaste);
            // The template part is optional. Without PART_FilterIconBorder, clicking to clear the
            // text is simply unavailable.
            var filterIconBorder = GetTemplateChild("PART_FilterIconBorder") as System.Windows.Controls.Border;
            if(filterIconBorder != null)
            {
                filterIconBorder.MouseLeftButtonDown += IconBorderMouseLeftButtonDownEventHandler;
                filterIconBorder.MouseLeftButtonUp += IconBorderMouseLeftButtonUpEventHandler;
                filterIconBorder.MouseLeave += IconBorderMouseLeaveEventHandler;
            }
        }

        /// <summary>
        /// OnKeyDown Handler
        /// </summary>
        /// <param name="e">key event</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A null event argument is ignored entirely, including the base key handling.
            if (e != null)
            {
                // Escape clears the text before the base handling runs. The resulting TextChanged
                // event also executes the command.
                if (e.Key == Key.Escape)
                {
                    Text = string.Empty;
                }

                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// This event handler appends the plain text of the pasted data
        /// and cancels the default paste command.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The event data.</param>
        private void OnPaste(object sender, DataObjectPastingEventArgs eventArgs)
        {
            // Pastes that carry no string data fall through to the default paste behaviour.
            if (eventArgs.DataObject.GetDataPresent(typeof(string)))
            {
                // The pasted text is always appended at the end, not at the caret, and the
                // default paste is cancelled. This means pasted text never replaces a selection.
                Text += (string)eventArgs.DataObject.GetData(typeof(string));
                eventArgs.CancelCommand();
            }
        }

        /// <summary>
        ///  Mouse left button down event handler for the FilterIconBorder
        /// </summary>
        /// <param name="obj">
        /// The source of the event
        /// </param>
        /// <param name="eventArgs">
        /// The event data
        /// </param>
        private void IconBorderMouseLeftButtonDownEventHandler(object obj, MouseButtonEventArgs eventArgs)
        {
            IsMouseLeftButtonDown = true;
        }

        /// <summary>
        ///  Mouse left button up event handler to for the FilterIconBorder
        /// </summary>
        /// <param name="sender">
        /// The source of the event
        /// </param>
        /// <param name="eventArgs">
        /// The event data
        /// </param>
        private void IconBorderMouseLeftButtonUpEventHandler(object sender, MouseButtonEventArgs eventArgs)
        {
            // A clear happens only when both the press and the release occur on the icon. Leaving
            // the icon in between resets the flag, so the release does nothing.
            if (!IsMouseLeftButtonDown)
            {
                return;
            }

            // Clearing an already empty box is skipped, which avoids an extra text change and an
            // extra command run.
            if (HasText)
            {
                Text = string.Empty;
            }

            IsMouseLeftButtonDown = false;
        }

        /// <summary>
        /// Mouse leave event handler to the FilterIconBorder
        /// </summary>
        /// <param name="sender">
        /// The source of the event
        /// </param>
        /// <param name="eventArgs">
        /// The event data
        /// </param>
        private void IconBorderMouseLeaveEventHandler(object sender, MouseEventArgs eventArgs)
        {
            IsMouseLeftButtonDown = false;
        }

        /// <summary>
        ///  A property changed event handler for ‘HasCancelingEditing’ dependency property
        /// </summary>
        /// <param name="dependencyObject">
        /// FilterTextBox dependency object
        /// </param>
        /// <param name="eventArgs">
        /// The event data
        /// </param>
        public static void OnCurrentChangeOfEditingMode(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            FilterTextBox filterTextBox = (FilterTextBox)dependencyObject;
            bool isCanceledEditingMode = (bool)eventArgs.NewValue;
            // Only a change to true has an effect. It forces HasText to false even if text is
            // present, until the next text change recomputes it.
            if (filterTextBox != null && isCanceledEditingMode)
            {
                filterTextBox.HasText = false;
            }
        }

        /// <summary>
        /// Method that hooks upd command and command parameters when the dependency property changes
        /// </summary>
        /// <param name="dependencyObject">
        /// FilterTextBox dependency object
        /// </param>
        /// <param name="eventArgs">
        /// The event data
        /// </param>
        private static void CommandChangedEventHandler(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            FilterTextBox filterTextBox = ((FilterTextBox)dependencyObject);
            filterTextBox.HookUpCommand((ICommand)eventArgs.OldValue, (ICommand)eventArgs.NewValue);
        }

        /// <summary>
        /// Removes old command and adds new commands
        /// </summary>
        /// <param name="oldCommand">
        /// ‘ICommand’ object
        /// </param>
        /// <param name="newCommand">
        /// ‘ICommand’ object
        /// </param>
        private void HookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            // The old command is unhooked before the new one is hooked, so the control listens to
            // at most one command at a time. Setting the command to null only unhooks.
            if (oldCommand != null)
            {
                RemoveCommand(oldCommand);
            }

            AddCommand(newCommand);
        }

        /// <summary>
        /// Method removes old command
        /// </summary>
        /// <param name="oldCommand">
        /// ‘ICommand’ object
        /// </param>
        private void RemoveCommand(ICommand oldCommand)
        {
            // CanExecuteChanged on CommandManager-based commands may hold handlers weakly, so this
            // control's handler may not keep it alive.
            oldCommand.CanExecuteChanged -= CanExecuteChangedEventHandler;
        }

        /// <summary>
        /// Method adds new command
        /// </summary>
        /// <param name="newCommand">
        /// ‘ICommand’ object
        /// </param>
        private void AddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += CanExecuteChangedEventHandler;
            }
        }

        /// <summary>
        /// Handler of CanExecute method for the command
        /// </summary>
        /// <param name="sender">
        /// The source of the event
        /// </param>
        /// <param name="eventArgs">
        /// The event data
        /// </param>
        private void CanExecuteChangedEventHandler(object sender, EventArgs eventArgs)
        {
            // Events from a command that has already been replaced are ignored only through this
            // null check. The current Command is the one that gets evaluated, not the sender.
            if (Command != null)
            {
                var command = Command as RoutedCommand;
                // When a command's CanExecute changes, the whole text box is enabled or disabled
                // to match it. A RoutedCommand is evaluated against CommandTarget, and any other
                // command only against its parameter.
                IsEnabled = command != null ? command.CanExecute(CommandParameter, CommandTarget) : Command.CanExecute(CommandParameter);
            }
        }

        /// <summary>
        /// Execution of the command
        /// </summary>
        private void ExecuteCommand()
        {
            if (Command != null)
            {
                // A RoutedCommand executes against CommandTarget. Any other ICommand uses only the
                // parameter.
                var command = Command as RoutedCommand;
                if (command != null)
                {
                    command.Execute(CommandParameter, CommandTarget);
                }
                else
                {
                    Command.Execute(CommandParameter);
                }
            }
        }
    }
}
