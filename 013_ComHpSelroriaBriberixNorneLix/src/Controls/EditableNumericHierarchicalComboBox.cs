using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    ///     Editable numeric hierarchical combo box control class.
    /// </summary>
    public class EditableNumericHierarchicalComboBox : HierarchicalComboBox
    {
        /// <summary>
        ///     Dependency property that controls the minimum value of this control.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double?), typeof(EditableNumericHierarchicalComboBox),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        ///     Dependency property that controls the maximum value of this control.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double?), typeof(EditableNumericHierarchicalComboBox),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        ///     Dependency property that represents a suffix added to the final value.
        /// </summary>
        public static readonly DependencyProperty SuffixProperty = DependencyProperty.Register(
            "Suffix", typeof(string), typeof(EditableNumericHierarchicalComboBox));

        /// <summary>
        ///     The EditableValueChangedCommand property allow us to set on XAML the Command content and
        ///     associates an event handler to EditableValueChangedCommandChangedEventHandler every time the command changes.
        /// </summary>
        public static readonly DependencyProperty EditableValueChangedCommandProperty =
            DependencyProperty.Register(
                "EditableValueChangedCommand", typeof(ICommand), typeof(EditableNumericHierarchicalComboBox),
                new PropertyMetadata(null, EditableValueChangedCommandChangedEventHandler));

        /// <summary>
        ///     The EditableValueChangedCommandParameterProperty allow us to set on XAML the command parameter
        ///     that we are going to use after.
        /// </summary>
        public static readonly DependencyProperty EditableValueChangedCommandParameterProperty =
            DependencyProperty.Register(
                "EditableValueChangedCommandParameter", typeof(object), typeof(EditableNumericHierarchicalComboBox),
                new PropertyMetadata());

        /// <summary>
        ///     The EditableValueChangedCommandTargetProperty allow us to set on XAML the command target
        ///     that we are going to use after.
        /// </summary>
        public static readonly DependencyProperty EditableValueChangedCommandTargetProperty =
            DependencyProperty.Register(
                "EditableValueChangedCommandTarget", typeof(IInputElement), typeof(EditableNumericHierarchicalComboBox),
                new PropertyMetadata());

        /// <summary>
        ///     Determine if the control allow editable text with more than one decimal
        /// </summary>
        public static readonly DependencyProperty DecimalFormatProperty =
            DependencyProperty.Register("DecimalFormat", typeof (string), typeof (EditableNumericHierarchicalComboBox),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        ///     Determine if the control allow all the decimals to present
        /// </summary>
        public static readonly DependencyProperty DisableValueWithDecimalsProperty =
            DependencyProperty.Register("DisableValueWithDecimals", typeof (bool), typeof (EditableNumericHierarchicalComboBox),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// True between the first key press and the value being confirmed, restored or replaced by
        /// a selection; while false, losing focus does nothing.
        /// </summary>
        private bool m_editing;

        /// <summary>
        /// Snapshot taken on the first key press of an edit, so Escape or an unparsable entry can
        /// bring back the selection shown before editing began.
        /// </summary>
        private object m_previousSelectedItem;

        private string m_previousText;


        /// <summary>
        ///     Initializes static members of the
        ///     <see cref="EditableNumericHierarchicalComboBox" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static EditableNumericHierarchicalComboBox()
        {
            // Reuses the stock ComboBox style and template, so this control looks like a plain
            // ComboBox without a style of its own.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(EditableNumericHierarchicalComboBox),
                new FrameworkPropertyMetadata(typeof(ComboBox)));
        }


        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="EditableNumericHierarchicalComboBox" /> class.
        /// </summary>
        public EditableNumericHierarchicalComboBox()
        {
            // The control must be editable, or there is no text for the user to type a number
            // into.
            IsEditable = true;
            // Text search is off so typed digits are not auto-completed into the text of an
            // existing item.
            IsTextSearchEnabled = false;
            LostFocus += LostFocusEventHandler;
            PreviewKeyDown += PreviewKeyDownEventHandler;
            SelectionChanged += EditableNumericHierarchicalComboBoxSelectionChangedEventHandler;
            PreviewTextInput += PreviewTextInputEventHandler;
            // Pasted text goes through the same digit and range check as typed text, which
            // keystroke filtering alone would not catch.
            DataObject.AddPastingHandler(this, PastingEventHandler);
        }
        #region properties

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
        ///     Gets or sets the command to be executed when the user press enter or tab to confirm the value written on text box.
        /// </summary>
        public ICommand EditableValueChangedCommand
        {
            get { return (ICommand) GetValue(EditableValueChangedCommandProperty); }
            set { SetValue(EditableValueChangedCommandProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the parameter to send to the command.
        /// </summary>
        public object EditableValueChangedCommandParameter
        {
            get { return GetValue(EditableValueChangedCommandParameterProperty); }
            set { SetValue(EditableValueChangedCommandParameterProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the input element that the command will be executed on.
        /// </summary>
        public IInputElement EditableValueChangedCommandTarget
        {
            get { return (IInputElement) GetValue(EditableValueChangedCommandTargetProperty); }
            set { SetValue(EditableValueChangedCommandTargetProperty, value); }
        }
        /// <summary>
        ///     Gets or sets to determine if the control allow editable text with more than one decimal
        /// </summary>
        public string DecimalFormat
        {
            get { return (string) GetValue(DecimalFormatProperty); }
            set { SetValue(DecimalFormatProperty, value); }
        }

        /// <summary>
        ///     Gets or sets to determine if the control allow all the decimals to present
        /// </summary>
        public bool DisableValueWithDecimals
        {
            get { return (bool) GetValue(DisableValueWithDecimalsProperty); }
            set { SetValue(DisableValueWithDecimalsProperty, value); }
        }

        #endregion

        #region methods

        /// <summary>
        ///     EventHandler that takes care of managing the lost focus event.
        /// </summary>
        /// <param name="sender">Control that raises the event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void LostFocusEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            if (m_editing)
            {
                UpdateValue();
            }
        }

        /// <summary>
        ///     EventHandler that takes care of managing the keydown event.
        /// </summary>
        /// <param name="sender">Control that raises the event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void PreviewKeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            // The first key press of an edit only snapshots the current state and is not acted on,
            // so an Enter or Escape pressed as the first key is neither confirmed nor restored.
            if (!m_editing)
            {
                m_previousSelectedItem = SelectedItem;
                m_previousText = Text;
                m_editing = true;
                return;
            }

            if (eventArgs.Key == Key.Return)
            {
                // The value is committed before focus moves; the lost-focus handler then sees
                // m_editing false and does not commit it a second time.
                UpdateValue();
                var traversalRequest = new TraversalRequest(FocusNavigationDirection.Next);
                var focusedElement = Keyboard.FocusedElement as UIElement;
                if (focusedElement != null)
                {
                    focusedElement.MoveFocus(traversalRequest);
                }
            }
            else if (eventArgs.Key == Key.Escape)
            {
                // Restoring first clears m_editing, so the focus move that follows does not commit
                // the typed text on lost focus.
                RestoreOldValue();
                var traversalRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                var focusedElement = Keyboard.FocusedElement as UIElement;
                if (focusedElement != null)
                {
                    focusedElement.MoveFocus(traversalRequest);
                }
            }
        }

        /// <summary>
        ///     Handler that allows to manage SelectionChanged's event.
        /// </summary>
        /// <param name="sender">Control where the event is raised.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void EditableNumericHierarchicalComboBoxSelectionChangedEventHandler(object sender,
            SelectionChangedEventArgs eventArgs)
        {
            // Picking an item from the list ends the edit, so losing focus afterwards does not
            // parse the item text as a typed value.
            m_editing = false;
        }

        /// <summary>
        /// Handler that allows manage the TextInput on the control
        /// </summary>
        /// <param name="sender">Control where the event is raised.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void PreviewTextInputEventHandler(object sender, TextCompositionEventArgs eventArgs)
        {
            // Filtering is applied only when DisableValueWithDecimals is true; otherwise any
            // character may be typed and is checked only on commit.
            if (!DisableValueWithDecimals)
            {
                return;
            }

            var textBox = eventArgs.Device.Target as TextBox;
            // Suffix is spliced into a character class unescaped, so its characters are allowed
            // one by one. For example, with Suffix "mm", any 'm' passes. A decimal separator never
            // passes this check.
            if (!Regex.IsMatch(eventArgs.Text, "[0-9" + Suffix + "]"))
            {
                eventArgs.Handled = true;
                return;
            }

            // Rejects a keystroke whose resulting text would not parse or would fall outside
            // Minimum and Maximum.
            if (textBox != null)
                if (!IsFinalValueValid(textBox, eventArgs.Text))
                {
                    eventArgs.Handled = true;
                }
        }
        /// <summary>
        /// Handler that allows manage the Pasting on the control
        /// </summary>
        /// <param name="sender">Control where the event is raised.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void PastingEventHandler(object sender, DataObjectPastingEventArgs eventArgs)
        {
            if (!DisableValueWithDecimals)
            {
                return;
            }

            var textBox = eventArgs.OriginalSource as TextBox;
            var textInput = eventArgs.DataObject.GetData(typeof (string)).ToString();
            // Unlike the keystroke check, this requires the pasted text to end in a run of digits
            // or suffix characters.
            if (Regex.IsMatch(textInput, "[0-9" + Suffix + "]+$") == false)
            {
                eventArgs.CancelCommand();
                return;
            }
            if(textBox != null)
                if (!IsFinalValueValid(textBox,textInput))
                {
                    eventArgs.CancelCommand();
                }

        }
        /// <summary>
        ///     Updates the value to modify and raises the EditableValueChangedCommand.
        /// </summary>
        private void UpdateValue()
        {
            // An empty entry is not treated as zero: the value from before the edit comes back
            // instead.
            if (string.IsNullOrEmpty(Text))
            {
                RestoreOldValue();
                return;
            }

            string text;
            // The suffix is removed only when it ends the text, and the cut is made at its first
            // occurrence. For example, with Suffix "mm", "12mm" parses as 12.
            if (string.IsNullOrEmpty(Suffix) || !Text.EndsWith(Suffix, StringComparison.CurrentCultureIgnoreCase))
            {
                text = Text;
            }
            else
            {
                text = Text.Substring(0, Text.IndexOf(Suffix, StringComparison.CurrentCultureIgnoreCase));
            }

            double newValue;
            if (
                double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture,
                    out newValue))
            {
                // A null Maximum or Minimum makes these comparisons false, so that bound is not
                // applied. For example, with Maximum 100, an entry of 150 becomes 100.
                if (newValue > Maximum)
                {
                    newValue = (double) Maximum;
                }
                else if (newValue < Minimum)
                {
                    newValue = (double) Minimum;
                }

                // The command receives the clamped value before the text is reformatted.
                EditableValueChangedExecuteCommand(newValue);
                UpdateDisplayValue(newValue);
                m_editing = false;
            }
            else
            {
                RestoreOldValue();
            }
        }

        /// <summary>
        ///     Restores the last old value.
        /// </summary>
        private void RestoreOldValue()
        {
            // The text is set before the item, so a remembered selection, when present, decides
            // what is finally shown.
            if (m_previousSelectedItem != null)
            {
                Text = m_previousText;
                SelectedItem = m_previousSelectedItem;
            }
            else
            {
                Text = m_previousText;
            }

            m_editing = false;
        }

        /// <summary>
        /// Choose between show with a Decimal Format or not
        /// </summary>
        /// <param name="newValue">New Value to Show</param>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
            MessageId = "System.Windows.Controls.ComboBox.set_Text(System.String)",
            Justification = "Logic used for a decimal format.")]
        private void UpdateDisplayValue(double newValue)
        {

            // When Text is null the display is cleared and newValue is not shown.
            if (Text == null)
            {
                Text = string.Empty;
                return;
            }

            if (string.IsNullOrEmpty(DecimalFormat))
                Text = newValue + Suffix;
            else
            {
                // DecimalFormat is spliced into a custom format string. For example, DecimalFormat
                // "00" gives "{0:0.00}", so 3.5 shows as "3.50" before the suffix.
                Text = string.Format(CultureInfo.CurrentCulture, "{0:0." + DecimalFormat + "}",
                newValue) + Suffix;
            }
        }

        /// <summary>
        /// check if the key pressed is valid
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="addedText"></param>
        /// <returns></returns>
        private bool IsFinalValueValid(TextBox textBox, string addedText)
        {
            var oldText = textBox.Text;
            string finalText;

            // Builds the text as it would look after the insertion or selection replacement, so
            // the whole result is validated and not only the new characters.
            if (textBox.SelectionLength == 0)
                finalText = oldText.Insert(textBox.CaretIndex, addedText);
            else
            {
                var textLeft = textBox.SelectionStart > 0 ? oldText.Substring(0, textBox.SelectionStart) : string.Empty;
                var textRight = textBox.SelectionStart + textBox.SelectionLength < oldText.Length
                    ? oldText.Substring(textBox.SelectionStart + textBox.SelectionLength)
                    : string.Empty;

                finalText = textLeft + addedText + textRight;
            }

            string text;
            if (string.IsNullOrEmpty(Suffix) || !finalText.EndsWith(Suffix, StringComparison.CurrentCultureIgnoreCase))
            {
                text = finalText;
            }
            else
            {
                text = finalText.Substring(0, finalText.IndexOf(Suffix, StringComparison.CurrentCultureIgnoreCase));
            }
            double newValue;
            if (
                double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture,
                    out newValue))
            {
                // Unlike the commit step, which clamps, the filter rejects out-of-range text, but
                // text with fewer characters than Minimum's whole part may still grow into range.
                // For example, with Minimum 10, typing the first digit "1" of "15" is allowed.
                if (Minimum.HasValue && newValue < Minimum.Value &&
                    text.Length >= Math.Truncate(Minimum.Value).ToString(CultureInfo.InvariantCulture).Length)
                    return false;

                if (Maximum.HasValue && newValue > Maximum.Value)
                    return false;
            }
            else
                return false;
            return true;
        }

        #region command subscription

        /// <summary>
        ///     Changes command to the command lastly set.
        /// </summary>
        /// <param name="dependencyObject">Dependency property.</param>
        /// <param name="eventArgs">Event argumants.</param>
        private static void EditableValueChangedCommandChangedEventHandler(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs eventArgs)
        {
            ((EditableNumericHierarchicalComboBox) dependencyObject).
                EditableValueChangedHookUpCommand((ICommand) eventArgs.OldValue, (ICommand) eventArgs.NewValue);
        }

        /// <summary>
        ///     Associates a new command.
        /// </summary>
        /// <param name="oldCommand">Previous associated command.</param>
        /// <param name="newCommand">New command to be associated.</param>
        private void EditableValueChangedHookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                EditableValueChangedRemoveCommand(oldCommand);
            }

            EditableValueChangedAddCommand(newCommand);
        }

        /// <summary>
        ///     Unloads the command associated.
        /// </summary>
        /// <param name="oldCommand">Command to remove from the control.</param>
        private void EditableValueChangedRemoveCommand(ICommand oldCommand)
        {
            oldCommand.CanExecuteChanged -= EditableValueChangedCanExecuteChangedEventHandler;
        }

        /// <summary>
        ///     Associates a new command.
        /// </summary>
        /// <param name="newCommand">New command to be associated.</param>
        private void EditableValueChangedAddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += EditableValueChangedCanExecuteChangedEventHandler;
            }
        }

        /// <summary>
        ///     Determines if the changed event can be executed or not.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="eventArgs">Event params.</param>
        private void EditableValueChangedCanExecuteChangedEventHandler(object sender, EventArgs eventArgs)
        {
            if (EditableValueChangedCommand != null)
            {
                var editableValueChangedRoutedCommand =
                    EditableValueChangedCommand as RoutedCommand;
                // The control disables itself whenever the bound command reports that it cannot
                // run; a RoutedCommand is asked with the target as well.
                IsEnabled = editableValueChangedRoutedCommand != null
                    ? editableValueChangedRoutedCommand.CanExecute(
                        EditableValueChangedCommandParameter, EditableValueChangedCommandTarget)
                    : EditableValueChangedCommand.CanExecute(EditableValueChangedCommandParameter);
            }
        }

        /// <summary>
        ///     Executes the command if it's possible.
        /// </summary>
        /// <param name="commandParameter">The command parameter to use in the command.</param>
        private void EditableValueChangedExecuteCommand(double commandParameter)
        {
            if (EditableValueChangedCommand != null)
            {
                var editableValueChangedRoutedCommand =
                    EditableValueChangedCommand as RoutedCommand;
                if (editableValueChangedRoutedCommand != null)
                {
                    // Without a bound parameter the command gets the bare double; with one, it
                    // gets an object array holding the value followed by the parameter.
                    if (EditableValueChangedCommandParameter == null)
                    {
                        editableValueChangedRoutedCommand.Execute(commandParameter, EditableValueChangedCommandTarget);
                    }
                    else
                    {
                        var parameters = new[] {commandParameter, EditableValueChangedCommandParameter};
                        editableValueChangedRoutedCommand.Execute(parameters, EditableValueChangedCommandTarget);
                    }
                }
                else
                {
                    if (EditableValueChangedCommandParameter == null)
                    {
                        EditableValueChangedCommand.Execute(commandParameter);
                    }
                    else
                    {
                        var parameters = new[] {commandParameter, EditableValueChangedCommandParameter};
                        EditableValueChangedCommand.Execute(parameters);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
