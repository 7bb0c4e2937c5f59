using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    ///     Editable numeric text box control class.
    /// </summary>
    public class EditableNumericTextBox : TextBox, ICommandSource
    {
        /// <summary>
        ///     Dependency property that controls the value of the control.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(EditableNumericTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ValuePropertyChangedEventHandler));

        /// <summary>
        ///     Dependency property that controls the minimum value of this control.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double?), typeof(EditableNumericTextBox),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        ///     Dependency property that controls the maximum value of this control.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double?), typeof(EditableNumericTextBox),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        ///     Dependency property that represents a suffix added to the final value.
        /// </summary>
        public static readonly DependencyProperty SuffixProperty = DependencyProperty.Register(
            "Suffix", typeof(string), typeof(EditableNumericTextBox));

        /// <summary>
        ///     Dependency property used to calculate the decimal increment. It must be the exact value that we want to work with.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
            "Unit", typeof(string), typeof(EditableNumericTextBox));

        /// <summary>
        ///     Dependency property to allow or not the minimum and maximum values. In case of true it doesn't allow them.
        /// </summary>
        public static readonly DependencyProperty AllowExactValuesProperty = DependencyProperty.Register(
            "AllowExactValues", typeof(bool), typeof(EditableNumericTextBox));

        /// <summary>
        ///     The Command property allow us to set on XAML the Command content and
        ///     associates an event handler to CommandChangedEventHandler every time the command changes.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EditableNumericTextBox),
            new PropertyMetadata(null, CommandChangedEventHandler));

        /// <summary>
        ///     The CommandParameterProperty allow us to set on XAML the command parameter that we are going to use after.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(EditableNumericTextBox), new PropertyMetadata());

        /// <summary>
        ///     The CommandTargetProperty allow us to set on XAML the command target that we are going to use after.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register(
            "CommandTarget", typeof(IInputElement), typeof(EditableNumericTextBox), new PropertyMetadata());

        /// <summary>
        ///     Dependency property to check if we can or not write Characters that are not numerical at the TextBox
        /// </summary>
        public static readonly DependencyProperty AllowToWriteCharactersThatAreNotNumericProperty = DependencyProperty.
            Register(
                "AllowToWriteCharactersThatAreNotNumeric", typeof(bool), typeof(EditableNumericTextBox),
                new PropertyMetadata(true));

        // Flag to control the press of escape Key
        private bool m_escapeKeyPressed;

        // Boolean that it's true when we lost focus from EditableNumericTextBox.
        private bool m_valueChangedByLosingFocus;

        // constants
        private const string Millimeters = "Millimeters";
        /// <summary>
        /// Shown in place of an empty entry when the box loses focus or its text is cleared.
        /// </summary>
        private const int InitialValue = 0;


        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="EditableNumericTextBox" /> class.
        /// </summary>
        public EditableNumericTextBox()
        {
            LostFocus += LostFocusEventHandler;
            KeyDown += KeyDownEventHandler;
            TextChanged += TextChangedEventHandler;
        }

        /// <summary>
        ///     Gets or sets the value to modify: this value will be returned on EditableValueChangedEventHandler.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods",
            Justification = "In this case the Value name is the right name, even if exists a GetValue property.")]
        public double? Value
        {
            get { return (double?) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the minimum value allowed.
        /// </summary>
        public double? Minimum
        {
            get { return (double?) GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the maximum value allowed.
        /// </summary>
        public double? Maximum
        {
            get { return (double?) GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        ///     Gets or sets a suffix that will be added to the final value.
        /// </summary>
        public string Suffix
        {
            get { return (string) GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the numeric unit that it is used to calculate the increment value.
        /// </summary>
        public string Unit
        {
            get { return (string) GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        ///     Gets or sets if we can or not write Characters that are not numerical at the TextBox
        /// </summary>
        public bool AllowExactValues
        {
            get { return (bool) GetValue(AllowExactValuesProperty); }
            set { SetValue(AllowExactValuesProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the command to be executed when the user press enter or tab to confirm the value written on text box.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the parameter to send to the command.
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the input element that the command will be executed on.
        /// </summary>
        public IInputElement CommandTarget
        {
            get { return (IInputElement) GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        ///<summary>
        ///     Gets or sets the property that allow to write Characters that are not numeric.
        /// </summary>
        public bool AllowToWriteCharactersThatAreNotNumeric
        {
            get { return (bool) GetValue(AllowToWriteCharactersThatAreNotNumericProperty); }
            set { SetValue(AllowToWriteCharactersThatAreNotNumericProperty, value); }
        }

        /// <summary>
        ///     EventHandler that takes care of managing the lost focus event.
        /// </summary>
        /// <param name="sender">Control that raises the event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void LostFocusEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // The Escape key moves focus, which raises this handler; the flag makes that move
            // restore the text from Value and skip committing the typed entry.
            if (!m_escapeKeyPressed)
            {
                // This flag is set only around the commit, so the command runs only when Value
                // changes as a result of losing focus, not when Value is set by a binding.
                m_valueChangedByLosingFocus = true;
                UpdateValue();
                m_valueChangedByLosingFocus = false;
            }
            else
            {
                UpdateText();
                m_escapeKeyPressed = false;
            }
        }

        /// <summary>
        ///     EventHandler that takes care of managing the key down event.
        /// </summary>
        /// <param name="sender">Control that raises the event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void KeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            // Enter only moves focus; the commit happens in the lost-focus handler that the move
            // triggers.
            if (eventArgs.Key == Key.Return)
            {
                var traversalRequest = new TraversalRequest(FocusNavigationDirection.Next);
                var focusedElement = Keyboard.FocusedElement as UIElement;
                if (focusedElement != null)
                {
                    focusedElement.MoveFocus(traversalRequest);
                }
            }
            else if (eventArgs.Key == Key.Escape)
            {
                m_escapeKeyPressed = true;
                var traversalRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                var focusedElement = Keyboard.FocusedElement as UIElement;
                if (focusedElement != null)
                {
                    focusedElement.MoveFocus(traversalRequest);
                }
            }
        }

        /// <summary>
        ///     EventHandler for text changed event. If the AllowToWriteCharactersThatAreNotNumeric is false it will
        ///     update with new value .
        /// </summary>
        /// <param name="sender">Object that sends this event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void TextChangedEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // When non-numeric characters are not allowed, each edit is parsed at once, so Value
            // follows the text as the user types.
            if (!AllowToWriteCharactersThatAreNotNumeric)
            {
                UpdateValue();
            }
        }

        #region value setup

        /// <summary>
        ///     EventHandler to handle the property changed event for the Value property. Calls to the function that updates
        ///     the text shown by the text box.
        /// </summary>
        /// <param name="obj">Object sending this event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private static void ValuePropertyChangedEventHandler(DependencyObject obj,
            DependencyPropertyChangedEventArgs eventArgs)
        {
            ((EditableNumericTextBox) obj).UpdateWithNewValue((double?) eventArgs.NewValue);
        }

        /// <summary>
        ///     Updates the control with a new Value if it's out of range and updates the text with the new value.
        /// </summary>
        /// <param name="newValue">New value to update with.</param>
        private void UpdateWithNewValue(double? newValue)
        {
            if (newValue != null)
            {
                // Values at or beyond a bound are replaced by that bound rounded to 2 places.
                // Setting Value again re-enters this handler for the new value.
                if (newValue >= Maximum)
                {
                    Value = Math.Round((double) Maximum, 2);
                }

                if (newValue <= Minimum)
                {
                    Value = Math.Round((double) Minimum, 2);
                }
            }

            UpdateText();
            // The command runs only for changes made while committing on lost focus.
            if (m_valueChangedByLosingFocus)
            {
                ExecuteCommand();
            }
        }

        /// <summary>
        ///     Update the text in the text box with the current Value. If the Value is not set the text will be string.empty.
        ///     Sets the selection to the end of the text.
        /// </summary>
        private void UpdateText()
        {
            // Shows at most two decimals with no trailing zeros. For example, 3.5 shows as "3.5",
            // and 3.456 shows as "3.46".
            Text = Value == null ? string.Empty : string.Format(CultureInfo.CurrentCulture, "{0:0.##}", Value);
            // Keeps the caret at the end after the text is rewritten, so typing continues after
            // the last character.
            SelectionStart = Text.Length;
        }

        /// <summary>
        ///     Updates the value to be modified.
        /// </summary>
        private void UpdateValue()
        {
            // Empty text becomes "0" on screen, but Value is not changed here and UpdateText
            // immediately redraws the current Value.
            if (string.IsNullOrEmpty(Text))
            {
                Text = InitialValue.ToString(CultureInfo.CurrentCulture);
                UpdateText();
                return;
            }	

            string text;

            if (string.IsNullOrEmpty(Suffix) || !Text.EndsWith(Suffix, StringComparison.CurrentCultureIgnoreCase))
            {
                text = Text;
            }
            else
            {
                text = Text.Substring(0, Text.IndexOf(Suffix, StringComparison.CurrentCultureIgnoreCase));
            }

            // Check if the text box contains more than 1 decimal
            if (Text.Count(x => x == '.') > 1)
            {
                // Revert to the previous value when the entry has more than one decimal
                if (Value != null)
                {
                    // Value.ToString() is not formatted like UpdateText and uses no explicit
                    // culture.
                    Text = Value.ToString();
                }
            }


                // Text ending in a separator is left unparsed and untouched, so a value such as
                // "3." can still be typed before its decimals.
                if (!string.IsNullOrEmpty(text) && !text.Substring(text.Length - 1, 1).Equals(",") && !text.Substring(text.Length - 1, 1).Equals("."))
                {
                    double newValue;
                    if (
                        double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture,
                            out newValue))
                    {
                        if (Maximum != null)
                        {
                            // Reaching either bound sets Value to that bound and stops, the Minimum
                            // only when committing on lost focus. Bounds are rounded to whole
                            // numbers when Unit is "Millimeters", else to 2 places.
                            if (newValue >= Maximum.Value)
                            {
                                Value = Unit == Millimeters ? Math.Round((double) Maximum) : Math.Round((double) Maximum, 2);
                                UpdateText();
                                return;
                            }
                        }

                        if (Minimum != null)
                        {
                            if (newValue <= Minimum.Value)
                            {
                                if (!m_valueChangedByLosingFocus)
                                {
                                    return;
                                }

                                Value = Unit == Millimeters ? Math.Round((double) Minimum) : Math.Round((double) Minimum, 2);
                                UpdateText();
                                return;
                            }
                        }

                        // With AllowExactValues and a Maximum set, any in-range entry is replaced
                        // by the Maximum.
                        if (Maximum != null && AllowExactValues)
                        {
                            Value = Unit == Millimeters ? Math.Round((double)Maximum) : Math.Round((double)Maximum, 2);
                        }
                        else
                        {
                            // Whole numbers for Millimeters, 2 places otherwise. For example, 12.6
                            // becomes 13 in Millimeters and stays 12.6 otherwise.
                            Value = Unit == Millimeters ? Math.Round(newValue) : Math.Round(newValue, 2);
                        }

                    }

                    UpdateText();
                }			
        }

        #endregion

        #region command subscription

        /// <summary>
        ///     Changes command to the command lastly set.
        /// </summary>
        /// <param name="dependencyObject">Dependency property.</param>
        /// <param name="eventArgs">Event argumants.</param>
        private static void CommandChangedEventHandler(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs eventArgs)
        {
            ((EditableNumericTextBox) dependencyObject).HookUpCommand((ICommand) eventArgs.OldValue,
                (ICommand) eventArgs.NewValue);
        }

        /// <summary>
        ///     Associates a new command.
        /// </summary>
        /// <param name="oldCommand">Previous associated command.</param>
        /// <param name="newCommand">New command to be associated.</param>
        private void HookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                RemoveCommand(oldCommand);
            }

            AddCommand(newCommand);
        }

        /// <summary>
        ///     Unloads the command associated.
        /// </summary>
        /// <param name="oldCommand">Command to remove from the control.</param>
        private void RemoveCommand(ICommand oldCommand)
        {
            oldCommand.CanExecuteChanged -= CanExecuteChangedEventHandler;
        }

        /// <summary>
        ///     Associates a new command.
        /// </summary>
        /// <param name="newCommand">New command to be associated.</param>
        private void AddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += CanExecuteChangedEventHandler;
            }
        }

        /// <summary>
        ///     Determines if the changed event can be executed or not.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="eventArgs">Event params.</param>
        private void CanExecuteChangedEventHandler(object sender, EventArgs eventArgs)
        {
            if (Command != null)
            {
                var routedCommand = Command as RoutedCommand;
                // The control disables itself whenever the bound command reports that it cannot
                // run; a RoutedCommand is asked with the target as well.
                IsEnabled = routedCommand != null
                    ? routedCommand.CanExecute(CommandParameter, CommandTarget)
                    : Command.CanExecute(CommandParameter);
            }
        }

        /// <summary>
        ///     Executes the command if it's possible.
        /// </summary>
        private void ExecuteCommand()
        {
            if (Command != null)
            {
                var routedCommand = Command as RoutedCommand;
                if (routedCommand != null)
                {
                    // The command receives CommandParameter, not the new Value; handlers read the
                    // value through the Value binding.
                    routedCommand.Execute(CommandParameter, CommandTarget);
                }
                else
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        #endregion
    }
}
