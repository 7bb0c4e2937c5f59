/*
 * Turns an editable hierarchical combo box into a type-to-filter list: typed, pasted or deleted
 * text narrows the drop-down to items whose text contains it, ignoring case. The item containers
 * stay in the list; filtering only collapses or shows them, and m_displayedItems holds the
 * containers currently shown, in source order. The first shown item gets a secondary check mark as
 * a highlight, and Enter or Tab turns that highlight into the real selection through DoSelection.
 * If nothing is highlighted, the previous selection comes back. Handlers are attached on Loaded
 * and detached on Unloaded, so filtering only works while the control is in a loaded tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Class wich extends HierarchicalComboBox in purpose of adding custom filtering function
    /// </summary>
    public class FilterHierarchicalComboBox : HierarchicalComboBox
    {
        /// <summary>
        /// Previous selected item
        /// </summary>
        private object m_previousSelectedItem;

        /// <summary>
        /// Input text
        /// </summary>
        private string m_currentText;

        /// <summary>
        /// Items which are displayed in current moment
        /// </summary>
        private readonly IList<HierarchicalComboBoxItem> m_displayedItems;

        /// <summary>
        /// Initializes the <see cref="FilterHierarchicalComboBox" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static FilterHierarchicalComboBox()
        {
            // The default style key points to ComboBox, so this control takes the standard
            // ComboBox style and template instead of one of its own.
            DefaultStyleKeyProperty.OverrideMetadata(
                    typeof(FilterHierarchicalComboBox),
                        new FrameworkPropertyMetadata(typeof(ComboBox)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterHierarchicalComboBox"/> class.
        /// </summary>
        public FilterHierarchicalComboBox()
        {
            m_displayedItems = new List<HierarchicalComboBoxItem>();
            // The control has to be editable so that there is a text box to type the filter into.
            // Built-in text search is turned off so that it does not auto-select items while the
            // custom filter runs.
            IsEditable = true;
            IsTextSearchEnabled = false;
            Loaded += LoadedEventHandler;
        }

        /// <summary>
        /// Loaded event handler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void LoadedEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // These handlers are attached here and not in the constructor, and
            // UnloadedEventHandler removes the same set. A later Loaded therefore adds them again
            // without doubling them.
            GotFocus += GotFocusEventHandler;
            LostFocus += LostFocusEventHandler;
            PreviewKeyUp += PreviewKeyUpEventHandler;
            PreviewKeyDown += PreviewKeyDownEventHandler;
            DropDownOpened += DropDownOpenedEventHanlder;
            DataObject.AddPastingHandler(this, PastingEventHandler);
            PreviewTextInput += PreviewTextInputEventHandler;
            Unloaded += UnloadedEventHandler;
        }

        /// <summary>
        /// Unloaded event handler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void UnloadedEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            Unloaded -= UnloadedEventHandler;
            GotFocus -= GotFocusEventHandler;
            LostFocus -= LostFocusEventHandler;
            PreviewKeyUp -= PreviewKeyUpEventHandler;
            PreviewKeyDown -= PreviewKeyDownEventHandler;
            DropDownOpened -= DropDownOpenedEventHanlder;
            DataObject.RemovePastingHandler(this, PastingEventHandler);
            PreviewTextInput -= PreviewTextInputEventHandler;
        }

        /// <summary>
        /// Got focus event handler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void GotFocusEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // Focusing the control resets any earlier filter and opens the full list at once.
            MakeAllItemsVisible();
            IsDropDownOpen = true;
            eventArgs.Handled = true;
        }

        /// <summary>
        /// Lost focus event hadler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void LostFocusEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // On focus loss the typed filter text is dropped, and the box shows the selected
            // item's text again, or becomes empty if nothing is selected.
            Text = SelectedItem != null ? SelectedItem.ToString() : null;
        }

        /// <summary>
        /// Preview text input event handler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void PreviewTextInputEventHandler(object sender, TextCompositionEventArgs eventArgs)
        {
            var textBox = eventArgs.OriginalSource as TextBox;
            if (textBox != null)
            {
                // The filter text is worked out before the text box applies the keystroke: the
                // current text, minus any selected span, with the typed characters appended. For
                // example, text "Abc" with "bc" selected and "x" typed gives "Ax".
                m_currentText = textBox.Text;
                if (!string.IsNullOrEmpty(textBox.SelectedText))
                {
                    m_currentText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
                }

                // The typed characters are added at the end, not at the caret, so the filter can
                // differ from the final text when typing in the middle.
                m_currentText += eventArgs.Text.ToLower(CultureInfo.CurrentCulture);
                FilterItems();
                ClearVisualSelection();
                var firstVisibleItem = m_displayedItems.FirstOrDefault();
                if (firstVisibleItem != null)
                {
                    // Only the first match is highlighted, and this is the item Enter or Tab will
                    // select.
                    firstVisibleItem.SecondaryCheckIsChecked = true;
                }

                IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Drop down opened event hadler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void DropDownOpenedEventHanlder(object sender, EventArgs eventArgs)
        {
            var comboBox = sender as FilterHierarchicalComboBox;
            if (comboBox != null && string.IsNullOrEmpty(comboBox.Text))
            {
                // The full list is only restored when the box is empty, so opening it while text
                // is typed keeps the current filter.
                MakeAllItemsVisible();
            }
        }

        /// <summary>
        /// Preview key up event handler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void PreviewKeyUpEventHandler(object sender, KeyEventArgs eventArgs)
        {
            // Deletion is handled on key up because by then Text already reflects the removed
            // characters. It is then read back as the new filter.
            if (eventArgs.Key == Key.Back || eventArgs.Key == Key.Delete)
            {
                if (string.IsNullOrEmpty(m_currentText))
                {
                    ClearVisualSelection();
                }

                var comboBoxOnBackspace = sender as FilterHierarchicalComboBox;
                if (comboBoxOnBackspace != null && string.IsNullOrEmpty(comboBoxOnBackspace.Text))
                {
                    // An empty box after deletion means no filter, so every item is shown again.
                    MakeAllItemsVisible();
                }
                else if (!string.IsNullOrEmpty(comboBoxOnBackspace?.Text))
                {
                    m_currentText = comboBoxOnBackspace.Text;
                    FilterItems();
                    ClearVisualSelection();
                    var firstVisibleItem = m_displayedItems.FirstOrDefault();
                    if (firstVisibleItem != null)
                    {
                        firstVisibleItem.SecondaryCheckIsChecked = true;
                    }
                }
            }

            if (eventArgs.Key == Key.Return)
            {
                // Enter commits the highlighted item and then moves focus to the next element.
                // That in turn fires LostFocusEventHandler, which rewrites the text from the
                // selection.
                DoSelection();
                LoseFocus();
            }

            if (eventArgs.Key == Key.Up || eventArgs.Key == Key.Down)
            {
                // After the built-in arrow navigation has changed the selected container, the
                // highlight moves to it. This way a later Enter or Tab commits what the arrows
                // picked.
                ClearVisualSelection();
                var selectedItem = m_displayedItems.FirstOrDefault(x => x.IsSelected);
                if (selectedItem != null)
                {
                    selectedItem.SecondaryCheckIsChecked = true;
                }

                m_previousSelectedItem = SelectedItem;
            }
        }

        /// <summary>
        ///  Preview KeyDown event hadler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void PreviewKeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.Key == Key.Tab)
            {
                // Tab is caught on key down so the selection is committed before focus leaves the
                // control.
                DoSelection();
            }
        }

        /// <summary>
        /// Pasting event hadler
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="eventArgs">event parameters</param>
        private void PastingEventHandler(object sender, DataObjectPastingEventArgs eventArgs)
        {
            var data = eventArgs.DataObject.GetData(typeof(string));
            if (data != null)
            {
                // The pasted string replaces the whole filter instead of being added to the typed
                // text. The paste itself is not cancelled, so the text box still inserts it.
                m_currentText = data.ToString();
            }

            FilterItems();
        }

        /// <summary>
        /// Method filters items
        /// </summary>
        private void FilterItems()
        {
            // Items whose container has not been generated yet return null and are skipped. They
            // are neither hidden nor added to m_displayedItems.
            var itemsList = Items.SourceCollection.Cast<object>().ToList();
            m_displayedItems.Clear();
            foreach (var item in itemsList)
            {
                var itemName = item.ToString();
                var item1 = (HierarchicalComboBoxItem)ItemContainerGenerator.ContainerFromItem(item);
                if (item1 == null)
                {
                    continue;
                }

                if (!item1.IsEnabled)
                {
                    // Disabled items are always collapsed, whatever the filter text is.
                    item1.Visibility = Visibility.Collapsed;
                    if (m_displayedItems.Contains(item1))
                    {
                        m_displayedItems.Remove(item1);
                    }
                }
                else
                {
                    // The match is a case-insensitive substring test on the item's ToString text.
                    // For example, filter "ne" shows "Network" and "Phone" but not "Printer". An
                    // empty filter shows every enabled item.
                    item1.Visibility = itemName.ToLower(CultureInfo.CurrentCulture).Contains(m_currentText.ToLower(CultureInfo.CurrentCulture))
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    if (item1.Visibility == Visibility.Visible)
                    {
                        m_displayedItems.Add(item1);
                    }
                    else
                    {
                        m_displayedItems.Remove(item1);
                    }
                }
            }
        }

        /// <summary>
        /// Method makes all items visible in the drop-down list
        /// </summary>
        private void MakeAllItemsVisible()
        {
            // Unlike FilterItems, this shows disabled items too. It also clears every highlight,
            // and it rebuilds m_displayedItems from all generated containers.
            var itemsList = Items.SourceCollection.Cast<object>().ToList();
            m_displayedItems.Clear();
            foreach (var item in itemsList)
            {
                var guiItem = (HierarchicalComboBoxItem)ItemContainerGenerator.ContainerFromItem(item);
                if (guiItem != null)
                {
                    guiItem.Visibility = Visibility.Visible;
                    guiItem.SecondaryCheckIsChecked = false;
                    m_displayedItems.Add(guiItem);
                }
            }
        }

        /// <summary>
        /// Method to remove focus
        /// </summary>
        private static void LoseFocus()
        {
            // Focus moves on from whichever element holds keyboard focus, which is normally the
            // inner text box, to the next element in tab order.
            var focusRequestNext = new TraversalRequest(FocusNavigationDirection.Next);
            (Keyboard.FocusedElement as UIElement)?.MoveFocus(focusRequestNext);
        }

        /// <summary>
        /// Method removes visual selection of items
        /// </summary>
        private void ClearVisualSelection()
        {
            // Only the shown containers are cleared. Items collapsed by an earlier filter keep any
            // check mark they had until MakeAllItemsVisible runs.
            foreach (var item in m_displayedItems.ToList())
            {
                item.SecondaryCheckIsChecked = false;
            }
        }

        /// <summary>
        /// Method does item selection
        /// </summary>
        private void DoSelection()
        {
            // The current selection is kept so it can be restored when no item is highlighted.
            m_previousSelectedItem = SelectedItem;
            // The selection is cleared before either branch sets it again from the highlight or
            // from the saved value.
            SelectedIndex = -1;
            if (m_displayedItems.Any(x => x.SecondaryCheckIsChecked))
            {
                var selectedItem = m_displayedItems.FirstOrDefault(x => x.SecondaryCheckIsChecked);
                if (selectedItem != null)
                {
                    // The container is selected directly, and the combo box updates SelectedItem
                    // from it.
                    selectedItem.IsSelected = true;
                }
            }
            else
            {
                // With no highlighted match, for example after a filter that matched nothing, the
                // old selection is restored and the full list is shown again.
                SelectedItem = m_previousSelectedItem;
                MakeAllItemsVisible();
            }
        }
    }
}
