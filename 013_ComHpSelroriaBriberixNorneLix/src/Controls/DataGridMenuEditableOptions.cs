/*
 * Extends DataGridMenuOptions with a template text box that shows the selected option and accepts
 * a typed value, which is delivered through EditableValueChangedCommand. The first key press in
 * the box snapshots SelectedItem and DisplayOption, sets m_editing and calls DisableOptionsMenu.
 * Return or losing focus commits; Escape rolls back to the snapshot and moves focus away. Numeric
 * commits strip Suffix, parse in the current culture, clamp to Minimum/Maximum and may round by
 * DecimalFormat; alphanumeric commits only check emptiness and MaxLength. With
 * DisableValueWithDecimals, typing and pasting are filtered, and the command's CanExecute drives
 * IsEnabled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    public class DataGridMenuEditableOptions : DataGridMenuOptions
    {
        /// <summary>
        /// Height used when IsFullView is not true; FullHeight is NaN, which WPF treats as
        /// automatic height.
        /// </summary>
        private const double CompactHeight = 18;
        private const double FullHeight = double.NaN;

        /// <summary>
        /// Applied to the text box only in OnApplyTemplate; a later change takes effect on the next
        /// template application.
        /// </summary>
        public static readonly DependencyProperty EditableTextStyleProperty = DependencyProperty.Register("EditableTextStyle", typeof(Style), typeof(DataGridMenuOptions));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double?), typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double?), typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty SuffixProperty = DependencyProperty.Register("Suffix", typeof(string), typeof(DataGridMenuEditableOptions));
        /// <summary>
        /// Null and false both select the compact height in SwitchViewMode.
        /// </summary>
        public static readonly DependencyProperty IsFullViewProperty = DependencyProperty.Register("IsFullView", typeof(bool?), typeof(DataGridMenuEditableOptions), new PropertyMetadata(null, OnViewModeChanged));

        /// <summary>
        /// Changing the command moves the CanExecuteChanged subscription from the old command to
        /// the new one.
        /// </summary>
        public static readonly DependencyProperty EditableValueChangedCommandProperty = DependencyProperty.Register("EditableValueChangedCommand", typeof(ICommand), typeof(DataGridMenuEditableOptions), new PropertyMetadata(null, EditableValueChangedCommandChangedEventHandler));
        /// <summary>
        /// When non-null, the command receives a two-element array (entered value, this parameter)
        /// instead of the entered value alone.
        /// </summary>
        public static readonly DependencyProperty EditableValueChangedCommandParameterProperty = DependencyProperty.Register("EditableValueChangedCommandParameter", typeof(object), typeof(DataGridMenuEditableOptions), new PropertyMetadata());
        public static readonly DependencyProperty EditableValueChangedCommandTargetProperty = DependencyProperty.Register("EditableValueChangedCommandTarget", typeof(IInputElement), typeof(DataGridMenuEditableOptions), new PropertyMetadata());

        public static readonly DependencyProperty DecimalFormatProperty = DependencyProperty.Register("DecimalFormat", typeof(string), typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty DisableValueWithDecimalsProperty = DependencyProperty.Register("DisableValueWithDecimals", typeof(bool), typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty AllowAlphanumericValueProperty = DependencyProperty.Register("AllowAlphanumericValue", typeof(bool), typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Zero means no length limit in UpdateAlphanumericValue.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        private TextBox m_displayAndSetSelectedValueTextBox;
        /// <summary>
        /// True from the first key press in the text box until a successful commit or a restore.
        /// </summary>
        private bool m_editing;

        /// <summary>
        /// Snapshot taken when editing starts, used by RestoreOldValue.
        /// </summary>
        private object m_previousSelectedItem;
        private string m_previousText;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static DataGridMenuEditableOptions()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridMenuEditableOptions), new FrameworkPropertyMetadata(typeof(DataGridMenuEditableOptions)));
        }

        public Style EditableTextStyle
        {
            get { return (Style)GetValue(EditableTextStyleProperty); }
            set { SetValue(EditableTextStyleProperty, value); }
        }

        public double? Minimum
        {
            get { return (double?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Maximum
        {
            get { return (double?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public string Suffix
        {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }

        public bool? IsFullView
        {
            get { return (bool?)GetValue(IsFullViewProperty); }
            set { SetValue(IsFullViewProperty, value); }
        }

        public ICommand EditableValueChangedCommand
        {
            get { return (ICommand)GetValue(EditableValueChangedCommandProperty); }
            set { SetValue(EditableValueChangedCommandProperty, value); }
        }

        public object EditableValueChangedCommandParameter
        {
            get { return GetValue(EditableValueChangedCommandParameterProperty); }
            set { SetValue(EditableValueChangedCommandParameterProperty, value); }
        }

        public IInputElement EditableValueChangedCommandTarget
        {
            get { return (IInputElement)GetValue(EditableValueChangedCommandTargetProperty); }
            set { SetValue(EditableValueChangedCommandTargetProperty, value); }
        }

        public string DecimalFormat
        {
            get { return (string)GetValue(DecimalFormatProperty); }
            set { SetValue(DecimalFormatProperty, value); }
        }

        public bool DisableValueWithDecimals
        {
            get { return (bool)GetValue(DisableValueWithDecimalsProperty); }
            set { SetValue(DisableValueWithDecimalsProperty, value); }
        }

        public bool AllowAlphanumericValue
        {
            get { return (bool)GetValue(AllowAlphanumericValueProperty); }
            set { SetValue(AllowAlphanumericValueProperty, value); }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no TextBox with this name, none of the editing handlers are
            // attached.
            m_displayAndSetSelectedValueTextBox = GetTemplateChild("PART_DisplayAndEditSelectedValue") as TextBox;
            if (m_displayAndSetSelectedValueTextBox != null)
            {
                m_displayAndSetSelectedValueTextBox.MouseEnter += TexBoxMouseEnterEventHandler;
                m_displayAndSetSelectedValueTextBox.MouseLeave += TextBoxMouseLeaveEventHandler;
                m_displayAndSetSelectedValueTextBox.LostFocus += LostFocusEventHandler;
                m_displayAndSetSelectedValueTextBox.PreviewKeyDown += PreviewKeyDownEventHandler;

                m_displayAndSetSelectedValueTextBox.Style = EditableTextStyle;
                // Read once here, so filtering is attached only if the flag is set when the
                // template is applied.
                if (DisableValueWithDecimals)
                {
                    m_displayAndSetSelectedValueTextBox.PreviewTextInput += PreviewTextInputEventHandler;

                    DataObject.AddPastingHandler(m_displayAndSetSelectedValueTextBox, PastingEventHandler);
                }
            }

            // Re-templating drops any edit in progress.
            m_editing = false;
        }

        private void PreviewKeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            // The key that starts an edit is not examined further, so a first Return or Escape
            // only begins editing.
            if (!m_editing)
            {
                m_previousSelectedItem = SelectedItem;
                m_previousText = DisplayOption;
                m_editing = true;

                DisableOptionsMenu();
            }
            else
            {
                if (eventArgs.Key == Key.Return)
                {
                    if (AllowAlphanumericValue)
                    {
                        UpdateAlphanumericValue();
                    }
                    else
                    {
                        UpdateValue();
                    }
                    // Marked handled so the Return does not continue on to the text box or the
                    // grid.
                    eventArgs.Handled = true;
                }
                else if (eventArgs.Key == Key.Escape)
				{
					RestoreOldValue();
					// Moving focus raises LostFocus, but RestoreOldValue has already cleared
					// m_editing, so that handler only re-enables the menu and commits nothing.
					TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Previous);
					UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
					if (keyboardFocus != null)
					{
						keyboardFocus.MoveFocus(tRequest);
					}

					eventArgs.Handled = true;
                }
            }
        }

        private void LostFocusEventHandler(object sender, RoutedEventArgs e)
        {
            // A successful Return commit has already cleared m_editing, so losing focus afterwards
            // does not send the value a second time.
            if (m_editing)
            {
                if (AllowAlphanumericValue)
                {
                    UpdateAlphanumericValue();
                }
                else
                {
                    UpdateValue();
                }
            }

            // The menu is re-enabled on every focus loss, whether or not an edit was in progress.
            EnableOptionsMenu();
        }

        private void TexBoxMouseEnterEventHandler(object sender, MouseEventArgs e)
        {
            if (m_displayAndSetSelectedValueTextBox != null)
            {
                // Border shows only in full view; the caret is moved to the end of the text on
                // both enter and leave.
                m_displayAndSetSelectedValueTextBox.BorderThickness = IsFullView == true ? new Thickness(1) : new Thickness(0);
                m_displayAndSetSelectedValueTextBox.SelectionStart = m_displayAndSetSelectedValueTextBox.Text.Length;
            }
        }

        private void TextBoxMouseLeaveEventHandler(object sender, MouseEventArgs e)
        {
            if (m_displayAndSetSelectedValueTextBox != null)
            {
                m_displayAndSetSelectedValueTextBox.BorderThickness = new Thickness(0);
                m_displayAndSetSelectedValueTextBox.SelectionStart = m_displayAndSetSelectedValueTextBox.Text.Length;
            }
        }

        private static void EditableValueChangedCommandChangedEventHandler(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ((DataGridMenuEditableOptions)dependencyObject).EditableValueChangedHookUpCommand((ICommand)eventArgs.OldValue, (ICommand)eventArgs.NewValue);
        }

        private void PreviewTextInputEventHandler(object sender, TextCompositionEventArgs eventArgs)
        {
            TextBox targetTextBox = eventArgs.Device.Target as TextBox;
            // The pattern is unanchored, so it passes if any character is a digit or one of
            // Suffix's characters, which are inserted into the character class individually; with
            // Suffix "%", typing "." or "," fails, which is how decimal separators are kept out.
            if (!Regex.IsMatch(eventArgs.Text, "[0-9" + Suffix + "]"))
            {
                eventArgs.Handled = true;
            }
            else
            {
                // Even an allowed character is refused if the text it would produce does not parse
                // or exceeds Maximum.
                if (targetTextBox != null && !IsFinalValueValid(targetTextBox, eventArgs.Text))
                {
                    eventArgs.Handled = true;
                }
            }
        }

        private void PastingEventHandler(object sender, DataObjectPastingEventArgs eventArgs)
        {
            TextBox targetTextBox = eventArgs.OriginalSource as TextBox;
            // The pattern is anchored only at the end, so the pasted text must end with one or
            // more digit or Suffix characters; the whole-text check follows.
            string clipboardText = eventArgs.DataObject.GetData(typeof(string)).ToString();
            if (!Regex.IsMatch(clipboardText, "[0-9" + Suffix + "]+$"))
            {
                // Cancelling the command stops the paste entirely rather than inserting part of
                // it.
                eventArgs.CancelCommand();
            }
            else
            {
                if (targetTextBox != null && !IsFinalValueValid(targetTextBox, clipboardText))
                {
                    eventArgs.CancelCommand();
                }
            }
        }

        public static void OnViewModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ((DataGridMenuEditableOptions)dependencyObject).SwitchViewMode();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Controls.TextBox.set_Text(System.String)", Justification = "Logic used for a decimal format.")]
        private void UpdateValue()
        {
            string newValue = m_displayAndSetSelectedValueTextBox.Text;
            // An empty box is treated as a cancelled edit, not as zero.
            if (String.IsNullOrEmpty(newValue))
            {
                RestoreOldValue();
                return;
            }

            string numericValue;
            // The number is cut at the first case-insensitive occurrence of Suffix; with Suffix
            // "mm", "25MM" gives "25".
            if (!String.IsNullOrEmpty(Suffix) && newValue.EndsWith(Suffix, StringComparison.CurrentCultureIgnoreCase))
            {
                numericValue = newValue.Substring(0, newValue.IndexOf(Suffix, StringComparison.CurrentCultureIgnoreCase));
            }
            else
            {
                numericValue = m_displayAndSetSelectedValueTextBox.Text;
            }

            double result;
            // NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal point
            // and an exponent but no thousands separators; "1e2" parses to 100.
            if (double.TryParse(numericValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                // Comparisons with a null bound are false, so an unset bound never clamps; with
                // Maximum 100, "250" becomes 100.
                if ((result > Maximum) && (Maximum != null))
                {
                    result = (double)Maximum;
                }
                else if ((result < Minimum) && (Minimum != null))
                {
                    result = (double)Minimum;
                }

                if (!String.IsNullOrEmpty(DecimalFormat))
                {
                    // DecimalFormat is appended after "0." in a custom format; with "00", 3.14159
                    // formats as "3.14" and parses back to 3.14, so rounding happens through text
                    // in the current culture.
                    result = double.Parse(String.Format(CultureInfo.CurrentCulture, "{0:0." + DecimalFormat + "}", result), CultureInfo.CurrentCulture);
                }

                // The command receives the clamped double, possibly packed with
                // EditableValueChangedCommandParameter.
                EditableValueChangedExecuteCommand(result);

                m_editing = false;
            }
            else
            {
                // Unparsable text, such as "abc" or a lone Suffix, rolls back instead of being
                // sent.
                RestoreOldValue();
            }
        }

        private void UpdateAlphanumericValue()
        {
            string newValue = m_displayAndSetSelectedValueTextBox.Text;
            // Text longer than a non-zero MaxLength is rolled back, not truncated; with MaxLength
            // 4, "ABCDE" restores the old value.
            if (String.IsNullOrEmpty(newValue) || ((MaxLength != 0) && (newValue.Length > MaxLength)))
            {
                RestoreOldValue();
                return;
            }

            EditableValueChangedExecuteCommand(m_displayAndSetSelectedValueTextBox.Text);

            m_editing = false;
        }

        private void RestoreOldValue()
        {
            // A null snapshot leaves the current selection untouched.
            if (m_previousSelectedItem != null)
            {
                SelectedItem = m_previousSelectedItem;
            }

            // Text is rolled back with repeated Undo until it equals the snapshot or the undo
            // stack is empty, so it may stop at the earliest undoable state.
            while (m_displayAndSetSelectedValueTextBox.Text != m_previousText && m_displayAndSetSelectedValueTextBox.CanUndo)
            {
                m_displayAndSetSelectedValueTextBox.Undo();
            }

            m_editing = false;
        }

        private void EditableValueChangedHookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                EditableValueChangedRemoveCommand(oldCommand);
            }
            // EditableValueChangedAddCommand ignores a null new command, so clearing the property
            // only unsubscribes.
            EditableValueChangedAddCommand(newCommand);
        }

        private void EditableValueChangedRemoveCommand(ICommand oldCommand)
        {
            oldCommand.CanExecuteChanged -= EditableValueChangedCanExecuteChangedEventHandler;
        }

        private void EditableValueChangedAddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += EditableValueChangedCanExecuteChangedEventHandler;
            }
        }

        private void EditableValueChangedCanExecuteChangedEventHandler(object sender, EventArgs eventArgs)
        {
            // The whole control's IsEnabled follows CanExecute, but only when the command raises
            // CanExecuteChanged, not when the command is assigned.
            if (EditableValueChangedCommand != null)
            {
                // A RoutedCommand is evaluated against EditableValueChangedCommandTarget; other
                // commands only receive the parameter.
                RoutedCommand command = EditableValueChangedCommand as RoutedCommand;
                if (command != null)
                {
                    IsEnabled = command.CanExecute(EditableValueChangedCommandParameter, EditableValueChangedCommandTarget);
                }
                else
                {
                    IsEnabled = EditableValueChangedCommand.CanExecute(EditableValueChangedCommandParameter);
                }
            }
        }

        private void EditableValueChangedExecuteCommand(object commandParameter)
        {
            if (EditableValueChangedCommand != null)
            {
                RoutedCommand command = EditableValueChangedCommand as RoutedCommand;
                if (command != null)
                {
                    // The same packing rule applies to both command kinds: the value alone, or an
                    // array of the value and the configured parameter.
                    if (EditableValueChangedCommandParameter == null)
                    {
                        command.Execute(commandParameter, EditableValueChangedCommandTarget);
                    }
                    else
                    {
                        object[] parameters = { commandParameter, EditableValueChangedCommandParameter };
                        command.Execute(parameters, EditableValueChangedCommandTarget);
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
                        object[] parameters = { commandParameter, EditableValueChangedCommandParameter };
                        EditableValueChangedCommand.Execute(parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text the box would hold after the insertion and checks it the way a commit
        /// would parse it.
        /// </summary>
        private bool IsFinalValueValid(TextBox textBox, string addedText)
        {
            string finalText;
            string textBoxText = textBox.Text;
            if (textBox.SelectionLength == 0)
            {
                // With no selection the new text goes in at the caret; text "12", caret 1, typed
                // "5" gives "152".
                finalText = textBoxText.Insert(textBox.CaretIndex, addedText);
            }
            else
            {
                // A selection is replaced; text "1234", SelectionStart 1, SelectionLength 2, added
                // "9" gives "1" + "9" + "4" = "194".
                string finalTextStart = textBox.SelectionStart > 0 ? textBoxText.Substring(0, textBox.SelectionStart) : String.Empty;
                string finalTextEnd = (textBox.SelectionStart + textBox.SelectionLength) < textBoxText.Length ? textBoxText.Substring(textBox.SelectionStart + textBox.SelectionLength) : String.Empty;
                finalText = finalTextStart + addedText + finalTextEnd;
            }

            string numericValue;
            if (!String.IsNullOrEmpty(Suffix) && finalText.EndsWith(Suffix, StringComparison.CurrentCultureIgnoreCase))
            {
                numericValue = finalText.Substring(0, finalText.IndexOf(Suffix, StringComparison.CurrentCultureIgnoreCase));
            }
            else
            {
                numericValue = finalText;
            }

            double result;
            if (double.TryParse(numericValue, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                // An unparsable result or one above Maximum is invalid here, unlike commit, which
                // clamps; this stops typing beyond Maximum. Partial entries below Minimum, such
                // as "1" on the way to "15" with Minimum 10, are allowed and clamped on commit.
                if (Maximum != null && (result > (double)Maximum))
                {
                    return false;
                }
            }
            else
            {
                // A lone Suffix in an empty box leaves an empty numeric part, which fails to parse
                // and is refused.
                return false;
            }

            return true;
        }

        private void SwitchViewMode()
        {
            if (m_displayAndSetSelectedValueTextBox != null)
            {
                // Before the template is applied there is no text box, and nothing is resized.
                m_displayAndSetSelectedValueTextBox.Height = IsFullView == true ? FullHeight : CompactHeight;
            }
        }
    }
}
