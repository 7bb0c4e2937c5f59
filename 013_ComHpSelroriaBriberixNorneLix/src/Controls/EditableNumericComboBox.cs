using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// A Combo-Box that allows for editing entries.
    /// </summary>
    public class EditableNumericComboBox : ComboBox, ICommandSource
    {
        /// <summary>
        /// The value property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = 
            DependencyProperty.Register("Value", 
                typeof(double?), 
                typeof(EditableNumericComboBox), 
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValuePropertyChangedEventHandler));

        /// <summary>
        /// The round value property.
        /// </summary>
        public static readonly DependencyProperty RoundValueProperty = 
            DependencyProperty.Register("RoundValue", 
                typeof(bool), 
                typeof(EditableNumericComboBox),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The minimum property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = 
            DependencyProperty.Register("Minimum", 
                typeof(double?), 
                typeof(EditableNumericComboBox),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The maximum property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = 
            DependencyProperty.Register("Maximum", 
                typeof(double?), 
                typeof(EditableNumericComboBox),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The suffix property.
        /// </summary>
        public static readonly DependencyProperty SuffixProperty = DependencyProperty.Register("Suffix", typeof(string), typeof(EditableNumericComboBox));

        /// <summary>
        /// The command property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(EditableNumericComboBox), new PropertyMetadata(null, CommandChangedEventHandler));

        /// <summary>
        /// The command parameter property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(EditableNumericComboBox), new PropertyMetadata());

        /// <summary>
        /// The command target property.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(EditableNumericComboBox), new PropertyMetadata());

        /// <summary>
        /// The original items source of the combo-box.
        /// </summary>
        private IEnumerable m_originalItemsSource;

        /// <summary>
        /// A dictionary that contains the values and the text associated with it without the suffix (if any).
        /// </summary>
        private readonly IDictionary<object, object> m_itemsSourceDictionary;

        /// <summary>
        /// Value that indicates whether the items source of the combobox has been changed internally or not.
        /// </summary>
        private bool m_itemsSourceModifiedInternally;

        /// <summary>
        /// Value that indicates if a custom item was added in combobox.
        /// </summary>
        private bool m_customItemAdded;

        /// <summary>
        /// Value that indicates if the Escape key was pressed.
        /// </summary>
        private bool m_escapeKeyPressed;

        /// <summary>
        /// Value that indicates if the value changed because of losing focus.
        /// </summary>
        private bool m_valueChangedByLosingFocus;

        /// <summary>
        /// Initializes a new instance of the EditableNumericComboBox class.
        /// </summary>
        public EditableNumericComboBox()
        {
            // Editable so any number can be typed; text search is off so typing is not
            // auto-completed to a matching list entry.
            IsEditable = true;
            IsTextSearchEnabled = false;

            LostFocus += LostFocusEventHandler;
            KeyDown += KeyDownEventHandler;
            SelectionChanged += SelectionChangedEventHandler;

            m_itemsSourceDictionary = new Dictionary<object, object>();
        }

        /// <summary>
        /// Gets or sets the encapsulated value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "In this case the Value name is the right name, even if exists a GetValue property.")]
        public double? Value
        {
            get
            {
                return (double?)GetValue(ValueProperty);
            }

            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value should be rounded.
        /// </summary>
        public bool RoundValue
        {
            get
            {
                return (bool)GetValue(RoundValueProperty);
            }

            set
            {
                SetValue(RoundValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the lower limit.
        /// </summary>
        public double? Minimum
        {
            get
            {
                return (double?)GetValue(MinimumProperty);
            }

            set
            {
                SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the upper limit.
        /// </summary>
        public double? Maximum
        {
            get
            {
                return (double?)GetValue(MaximumProperty);
            }

            set
            {
                SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the suffix that is displayed after the value.
        /// </summary>
        public string Suffix
        {
            get
            {
                return (string)GetValue(SuffixProperty);
            }

            set
            {
                SetValue(SuffixProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }

            set
            {
                SetValue(CommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        public object CommandParameter
        {
            get
            {
                return GetValue(CommandParameterProperty);
            }

            set
            {
                SetValue(CommandParameterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command target.
        /// </summary>
        public IInputElement CommandTarget
        {
            get
            {
                return (IInputElement)GetValue(CommandTargetProperty);
            }

            set
            {
                SetValue(CommandTargetProperty, value);
            }
        }

        /// <summary>
        /// After loosing focus, update the value accordingly.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="eventArgs">Arguments with the event.</param>
        private void LostFocusEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // Escape sets the flag before moving focus away, so that path restores the text from
            // Value and drops what was typed; any other focus loss commits the typed text.
            if (!m_escapeKeyPressed)
            {
                // The flag lets UpdateWithNewValue run Command for a committed edit while the
                // drop-down is closed; it is cleared right after so later Value changes from code
                // or bindings do not. If the text parses to the current Value, nothing changes and
                // Command does not run.
                m_valueChangedByLosingFocus = true;
                UpdateValue();
                m_valueChangedByLosingFocus = false;
                return;
            }

            UpdateText();
            m_escapeKeyPressed = false;
        }

        /// <summary>
        /// When escape is pressed, the focus moves to de previous element.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="eventArgs">Arguments with the event.</param>
        private void KeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            // Pressing escape moves the focus to the previous item
            if (eventArgs.Key == Key.Escape)
            {
                // Set before MoveFocus, because moving focus raises LostFocus, which reads it.
                // Escape reaches this handler only from the edit box: OnKeyDown, a class handler
                // that runs first, handles keys from any other source.
                m_escapeKeyPressed = true;
                TraversalRequest traversalRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                UIElement uiElement = Keyboard.FocusedElement as UIElement;
                if (uiElement != null)
                {
                    uiElement.MoveFocus(traversalRequest);
                }
            }
        }

        /// <summary>
        /// When an item is selected, we updated the editable textbox accordingly.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="eventArgs">Arguments with the event.</param>
        private void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs eventArgs)
        {
            if (SelectedItem != null)
            {
                // The item text carries the suffix; UpdateValue strips it and parses the number.
                Text = SelectedItem.ToString();
                UpdateValue();
                return;
            }

            // A cleared selection shows the text of the current Value again.
            UpdateText();
        }

        /// <summary>
        /// Event handler for the changed value in the ItemsSource property.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="eventArgs">Arguments with the event.</param>
        private void ItemsSourcePropertyChangedEventHandler(object sender, EventArgs eventArgs)
        {
            // If the items source is changed due to an internal manipulation, ignore this event
            if (m_itemsSourceModifiedInternally)
            {
                // PopulateItemsSource replaces ItemsSource with its suffixed copy, which raises
                // this handler again; the flag skips exactly that one notification and is reset
                // here.
                m_itemsSourceModifiedInternally = false;
                return;
            }

            // If the previous items source is a INofityCollectionChanged object, unregister to the CollectionChanged event
            INotifyCollectionChanged previousItemsSource = m_originalItemsSource as INotifyCollectionChanged;
            if (previousItemsSource != null)
            {
                previousItemsSource.CollectionChanged -= ItemSourceCollectionChangedEventHandler;
            }

            // If the new items source is a INotifyCollectionChanged object, register to the CollectionChanged event
            INotifyCollectionChanged newItemsSource = ItemsSource as INotifyCollectionChanged;
            if (newItemsSource != null)
            {
                newItemsSource.CollectionChanged += ItemSourceCollectionChangedEventHandler;
            }

            // m_originalItemsSource keeps the caller's collection with raw values; ItemsSource
            // afterwards holds the suffixed strings shown to the user.
            m_originalItemsSource = ItemsSource;

            PopulateItemsSource();
        }

        /// <summary>
        /// Every ItemsSource assignment, including the ones this class makes itself, arrives at
        /// ItemsSourcePropertyChangedEventHandler. An override holds no reference to the control
        /// outside it, as a property descriptor's value-changed handler would.
        /// </summary>
        /// <param name="oldValue">The previous items source.</param>
        /// <param name="newValue">The new items source.</param>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ItemsSourcePropertyChangedEventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// After the ItemsSource changes, PopulateItemsSource it accordingly.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="eventArgs">Arguments with the event.</param>
        private void ItemSourceCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            PopulateItemsSource();
        }

        /// <summary>
        /// Handles event when the Value is changed.
        /// </summary>
        /// <param name="obj">The object changed.</param>
        /// <param name="eventArgs">The arguments of the event.</param>
        private static void ValuePropertyChangedEventHandler(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
            EditableNumericComboBox editableNumericComboBox = (EditableNumericComboBox)obj;
            editableNumericComboBox.UpdateWithNewValue((double?)eventArgs.NewValue);
        }

        /// <summary>
        /// Checks the new value against the boundaries and rounds it if necessary.
        /// </summary>
        /// <param name="newValue">The new value</param>
        private void UpdateWithNewValue(double? newValue)
        {
            if (newValue.HasValue)
            {
                // Comparisons with a null bound are false, so unset limits never clamp. With
                // Maximum 100, 150 becomes 100; that assignment re-enters this callback, which
                // does the remaining updates, and this call returns.
                if (newValue > Maximum)
                {
                    Value = Maximum;
                    return;
                }

                if (newValue < Minimum)
                {
                    Value = Minimum;
                    return;
                }

                // Bounds are checked before rounding; a changed rounded value passes through this
                // callback again. Math.Round rounds halves to even: 2.5 becomes 2, 3.5 becomes 4.
                if (RoundValue)
                {
                    Value = Math.Round(newValue.Value);
                    if (Value != newValue)
                    {
                        return;
                    }
                }
            }
            else
            {
                // Clearing the selection raises SelectionChanged, whose handler sets the text from
                // Value, here empty.
                SelectedItem = null;                
            }

            UpdateText();
            UpdateItems();

            // Command runs for changes picked from the open drop-down or committed on focus loss;
            // Value set by code or a binding while the drop-down is closed does not run it.
            if (IsDropDownOpen || m_valueChangedByLosingFocus)
            {
                ExecuteCommand();
            }
        }

        /// <summary>
        /// Adds the suffix to the elements of the ItemsSource if any, adds values to the dictionary, 
        /// updates the ItemsSource and the items in the list.
        /// </summary>
        private void PopulateItemsSource()
        {
            // Emptying the dictionary in case we are changing the ItemsSource
            m_itemsSourceDictionary.Clear();
            
            // A List<string> so UpdateItems can insert a custom entry into it.
            IList<string> itemsSource = new List<string>();

            // Populating the dictionary with values from the caller's items and the combination of values and suffix;
            // ItemsSource may already hold the suffixed list when the caller's collection changes.
            if (m_originalItemsSource != null)
            {
                foreach (object item in m_originalItemsSource)
                {
                    // The raw item's ToString plus Suffix; with 50 and " mm" this is "50 mm", and
                    // a null Suffix adds nothing. Duplicate items both show, while the dictionary
                    // keeps one entry.
                    string itemString = item + Suffix;
                    itemsSource.Add(itemString);
                    m_itemsSourceDictionary[item] = itemString;
                }
            }

            // Updating the items source internally
            m_itemsSourceModifiedInternally = true;
            ItemsSource = itemsSource;

            UpdateItems();
        }

        /// <summary>
        /// Update the text to make it equal to the Value plus the Suffix.
        /// </summary>
        private void UpdateText()
        {
            // Current-culture formatting: Value 12.5 with Suffix " mm" gives "12.5 mm", or "12,5
            // mm" where the comma is the decimal separator.
            Text = !Value.HasValue ? string.Empty : Value + Suffix;
        }

        /// <summary>
        /// Update the value the make it to reflect the numerical value inside the text.
        /// </summary>
        private void UpdateValue()
        {
            // Empty text does not clear Value; it restores the text of the current Value.
            if (string.IsNullOrEmpty(Text))
            {
                UpdateText();
                return;
            }

            // Removes the suffix, if any, from the textbox and tries to parse it into a double value
            string value;
            // The suffix is matched case-insensitively, and the text is cut at its first
            // occurrence: "10 MM" with Suffix " mm" gives "10".
            if (!string.IsNullOrEmpty(Suffix) && Text.EndsWith(Suffix, StringComparison.CurrentCultureIgnoreCase))
            {
                value = Text.Substring(0, Text.IndexOf(Suffix, StringComparison.CurrentCultureIgnoreCase));
            }
            else
            {
                value = Text;
            }

            double parsedValue;
            // NumberStyles.Float allows surrounding whitespace, a leading sign, a decimal point
            // and an exponent but no thousands separators, so "1,000" fails in a culture that uses
            // comma for thousands and the text reverts.
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out parsedValue))
            {
                // Updating the value
                if (parsedValue != Value)
                {
                    // A null Value always differs from the parsed number, so the first valid entry
                    // sets it.
                    Value = parsedValue;
                }
                else
                {
                    // An equal number changes no property, so only the text is rewritten in
                    // canonical form: "10.0" becomes "10 mm" with Suffix " mm".
                    UpdateText();
                }
            }
            else
            {
                UpdateText();
            }
        }

        /// <summary>
        /// Updates the items of the combo-box so that they are 'in sync' with the ItemsSource and the Value.
        /// </summary>
        private void UpdateItems()
        {
            bool itemFound = false;

            object textToSet = null;

            if (m_customItemAdded)
            {
                m_customItemAdded = false;
                // This assignment is not flagged as internal, so the ItemsSource handler treats it
                // as new and PopulateItemsSource builds a fresh suffixed list, with a nested
                // UpdateItems, before the search below.
                ItemsSource = m_originalItemsSource;
            }

            // Look for a match
            if (m_originalItemsSource != null)
            {
                foreach (object item in m_originalItemsSource)
                {
                    double itemValue;
                    // Raw items are parsed with the current culture and compared exactly; items
                    // that do not parse are skipped.
                    if (double.TryParse(item.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out itemValue))
                    {
                        if (Value != null && itemValue == (double)Value)
                        {
                            // Item found
                            textToSet = m_itemsSourceDictionary[item];
                            itemFound = true;
                            break;
                        }
                    }
                }
            }

            if (!itemFound)
            {
                // If no match, add a item with the new Value (if the Value is not null)
                if (Value != null)
                {
                    // Adds the suffix
                    string newItem = Value.ToString() + Suffix;

                    // Updates the item source, so the custom Value is available to the user
                    textToSet = newItem;

                    // Let's add it to the ItemsSource
                    IList<string> itemSource = ItemsSource as IList<string>;
                    // Succeeds for the List<string> built by PopulateItemsSource; any other
                    // ItemsSource gets no custom entry.
                    if (itemSource != null)
                    {
                        if (!itemSource.Contains(newItem))
                        {
                            // A value not in the list is shown as the first entry. Items.Refresh
                            // is needed because List<string> raises no change notifications.
                            itemSource.Insert(0, newItem);
                            Items.Refresh();
                            m_customItemAdded = true;
                        }
                    }
                }
            }

            if (textToSet != null)
            {
                // Selecting raises SelectionChanged, which sets Text from the item and parses it
                // back into Value.
                SelectedItem = textToSet;
            }
        }

        /// <summary>
        /// Detect that the command property has changed.
        /// </summary>
        /// <param name="dependencyObject">Object.</param>
        /// <param name="eventArgs">Argument of the event with the old value and the new value.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This method is called after the parameter is checked and it is not null.")]
        private static void CommandChangedEventHandler(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ((EditableNumericComboBox)dependencyObject).HookUpCommand((ICommand)eventArgs.OldValue, (ICommand)eventArgs.NewValue);
        }

        /// <summary>
        /// Hooks up a command who's CanExecute Has changed (if the old command is not null and if the command is not null).
        /// </summary>
        /// <param name="oldCommand">Old command.</param>
        /// <param name="newCommand">New command.</param>
        private void HookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            // Unhooking the old command keeps a replaced command from still toggling IsEnabled.
            if (oldCommand != null)
            {
                RemoveCommand(oldCommand);
            }

            AddCommand(newCommand);
        }

        /// <summary>
        /// Removes the command.
        /// </summary>
        /// <param name="oldCommand">Old command.</param>
        private void RemoveCommand(ICommand oldCommand)
        {
            oldCommand.CanExecuteChanged -= CanExecuteChangedEventHandler;
        }

        /// <summary>
        /// Adds the command.
        /// </summary>
        /// <param name="newCommand">New command.</param>
        private void AddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += CanExecuteChangedEventHandler;
            }
        }

        /// <summary>
        /// Handles the CanExecuteChanged event.
        /// </summary>
        /// <param name="sender">Object that called the event.</param>
        /// <param name="eventArgs">Argument for the event  </param>
        private void CanExecuteChangedEventHandler(object sender, EventArgs eventArgs)
        {
            // IsEnabled follows CanExecute only when CanExecuteChanged fires; assigning Command
            // does not evaluate it, and the assignment overwrites a local IsEnabled value.
            if (Command != null)
            {
                // A RoutedCommand needs CommandTarget to route from; a plain ICommand ignores it.
                RoutedCommand routedCommand = Command as RoutedCommand;
                if (routedCommand != null)
                {
                    IsEnabled = routedCommand.CanExecute(CommandParameter, CommandTarget);
                }
                else
                {
                    IsEnabled = Command.CanExecute(CommandParameter);
                }
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        private void ExecuteCommand()
        {
            if (Command != null)
            {
                RoutedCommand routedCommand = Command as RoutedCommand;
                if (routedCommand != null)
                {
                    routedCommand.Execute(CommandParameter, CommandTarget);
                }
                else
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        /// <summary>
        /// When the Enter key is pressed, move the focus to the next element (unless we are typing inside de textbox).
        /// </summary>
        /// <param name="e">Arguments with key pressed event</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e != null)
            {
                // Keys from anything other than the edit box, and Return from anywhere, move focus
                // to the next element and are marked handled, so neither ComboBox nor KeyDown
                // subscribers see them. Return in the edit box thus commits the typed text through
                // LostFocus.
                if (!(e.OriginalSource is TextBox) || e.Key == Key.Return)
                {
                    TraversalRequest traversalRequest = new TraversalRequest(FocusNavigationDirection.Next);
                    UIElement uiElement = Keyboard.FocusedElement as UIElement;
                    if (uiElement != null)
                    {
                        uiElement.MoveFocus(traversalRequest);
                    }

                    e.Handled = true;
                    return;
                }
            }

            base.OnKeyDown(e);
        }
    }
}
