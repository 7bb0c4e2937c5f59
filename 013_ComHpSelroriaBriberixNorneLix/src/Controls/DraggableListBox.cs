using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using IXVEVO.Windows.Utils;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// The draggableListBox allows the items to be dragged into other locations in the listbox.
    /// The listbox can still be used as a normal listbox. There also is the possibility to detect that an item was dragged.
    /// </summary>
    public class DraggableListBox : ListBox
    {
        #region Variables

        /// <summary>
        /// Holds all the Listboxitems.
        /// </summary>
        private IList<ListBoxItem> m_listBoxItemList;

        /// <summary>
        /// Holds the ScrollViewer of the underlying scrollbox.
        /// </summary>
        private ScrollViewer m_scrollViewer;

        ////Dependency Properties

        /// <summary>
        /// The drag adorner style property.
        /// </summary>
        public static readonly DependencyProperty DragAdornerStyleProperty = DependencyProperty.Register("DragAdornerStyle", typeof(Style), typeof(DraggableListBox));

        /// <summary>
        /// The drag adorner text property.
        /// </summary>
        public static readonly DependencyProperty DragAdornerTextProperty = DependencyProperty.Register("DragAdornerText", typeof(string), typeof(DraggableListBox));

        /// <summary>
        /// The item drop property.
        /// </summary>
        public static readonly DependencyProperty ItemsDroppedProperty = DependencyProperty.Register(
            "ItemsDropped",
            typeof(ICommand),
            typeof(DraggableListBox),
            new UIPropertyMetadata(null));
        
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the drag adorner style.
        /// This is option. If this is set, the item being dragged will have this style
        /// </summary>
        public Style DragAdornerStyle
        {
            get { return (Style)GetValue(DragAdornerStyleProperty); }
            set { SetValue(DragAdornerStyleProperty, value); }
        }

        /// <summary>
        /// Sets the drag adorner text. 
        /// This is optional. If this isn't set, there will be no text on the adorner
        /// </summary>
        public string DragAdornerText
        {
            get { return (string)GetValue(DragAdornerTextProperty); }
            set { SetValue(DragAdornerTextProperty, value); }
        }
        #endregion

        #region Init
        ////Constructors

        /// <summary>
        /// Initializes static members of the <see cref="DraggableListBox"/> class. 
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static DraggableListBox()
        {
            // Keyed to ListBox, so the control uses the standard ListBox theme style instead of a
            // style of its own.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DraggableListBox), new FrameworkPropertyMetadata(typeof(ListBox)));   
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DraggableListBox"/> class.
        /// </summary>
        public DraggableListBox()
        {
            PreviewDrop += ListBoxItemPreviewDrop;
            PreviewMouseLeftButtonDown += MouseLeftButtonDownEventhandler;
            SelectionChanged += SelectionChangedEventHandler;
            PreviewDragOver += PreviewDragOverEventHandler;
        }
        #endregion

        /// <summary>
        /// Gets the template for this DraggableListBox.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Cached for auto-scroll during a drag; if no ScrollViewer is found,
            // VerticalAutoScroll does nothing.
            m_scrollViewer = TypedVisualTreeHelper.GetChild<ScrollViewer>(this);

            base.OnApplyTemplate();
        }
        
        /// <summary>
        /// This callback function is executed when the user, by dragging and dropping the item, has changed the position of an item
        /// in the collection.
        /// </summary>
        public ICommand ItemsDropped
        {
            get { return (ICommand)GetValue(ItemsDroppedProperty); }
            set { SetValue(ItemsDroppedProperty, value); }
        }

        /// <summary>
        /// Executes ItemsDropped command, whose parameter is an array with two elements: the insertionPosition and the dropped items.
        /// </summary>
        /// <param name="insertionPosition">Position where the dragged item was inserted in the collection.</param>
        /// <param name="droppedItems">Dropped items, by default SelectedItem</param>
        public void OnItemsDropped(int insertionPosition, object droppedItems)
        {
            // Checks to make sure an delegate has been registered
            if (ItemsDropped != null)
            {
                // Calls the delegate
                ItemsDropped.Execute(new object[] { insertionPosition, droppedItems });
            }
        }

        #region Private Methods

        /// <summary>
        /// Adds the listboxitem to the PreviewMouseMove Event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="eventArgs">Indicates the EventArgs of the event</param>
        private void MouseLeftButtonDownEventhandler(object sender, EventArgs eventArgs)
        {
            // If there are any prviously added items remove the handler.
            if (m_listBoxItemList != null)
            {
                // Containers are collected again on every press because they can be created or
                // removed between presses; unhooking first keeps a container that stays from
                // getting a second handler.
                foreach (ListBoxItem listBoxItem in m_listBoxItemList)
                {
                    listBoxItem.PreviewMouseMove -= ListBoxItemPreviewMouseMoveEventHandler;
                }
            }

            // Get the list of all the listBoxItems.
            m_listBoxItemList = TypedVisualTreeHelper.GetChildCollection<ListBoxItem>(this);
            if (m_listBoxItemList != null)
            {
                foreach (ListBoxItem listBoxItem in m_listBoxItemList)
                {
                    listBoxItem.PreviewMouseMove += ListBoxItemPreviewMouseMoveEventHandler;
                }
            }
        }

        /// <summary>
        /// Handles event when the mouse is moved over the the listboxitem.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="eventArgs">Indicates the event args</param>
        private void ListBoxItemPreviewMouseMoveEventHandler(object sender, MouseEventArgs eventArgs)
        {
            // If the mouse pressed LEFT button
            if (Mouse.PrimaryDevice.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            // Relative to this list; used as the adorner's starting point.
            Point position = eventArgs.GetPosition(this);

            // Moves that start on a scroll bar or in an EditableTextBlock are scrolling or
            // editing, not drags. The Button check matches only when the Button itself is the
            // original source.
            if (TypedVisualTreeHelper.GetParent<ScrollBar>(((DependencyObject)eventArgs.OriginalSource)) != null)
            {
                return;
            }

            if (TypedVisualTreeHelper.GetParent<EditableTextBlock>((DependencyObject)eventArgs.OriginalSource) != null)
            {
                return;
            }

            Button button = eventArgs.OriginalSource as Button;
            if (button != null)
            {
                return;
            }

            if (Items.Count == 0)
            {
                return;
            }

            // Only the item at SelectedIndex is dragged, even with several items selected;
            // SelectedItems.Count only changes the adorner look. The range check keeps Items[...]
            // in bounds.
            int itemsSelectedIndexes = SelectedIndex;

            if (itemsSelectedIndexes < 0 || itemsSelectedIndexes > Items.Count - 1)
            {
                return;
            }

            DependencyObject currentObject = this;
            UIElement visualAdornerParent = null;

            // The walk goes to the root and keeps the last hit, so the adorner uses the outermost
            // element that has an adorner layer.
            while (currentObject != null)
            {
                UIElement possibleAdornerParent = currentObject as UIElement;
                if (possibleAdornerParent != null && AdornerLayer.GetAdornerLayer(possibleAdornerParent) != null)
                {
                    visualAdornerParent = possibleAdornerParent;                    
                }

                currentObject = VisualTreeHelper.GetParent(currentObject);
            }

            DragAndDropGridAdorner dragAndDropGridAdorner = null;
            // Without DragAdornerStyle no adorner content is built, and the adorner is created
            // with null content.
            if (DragAdornerStyle != null)
            {
                dragAndDropGridAdorner = new DragAndDropGridAdorner();
                dragAndDropGridAdorner.SetValue(StyleProperty, DragAdornerStyle);
                dragAndDropGridAdorner.SetValue(DragAndDropGridAdorner.TextProperty, DragAdornerText);
                dragAndDropGridAdorner.SetValue(DragAndDropGridAdorner.SeveralItemsProperty, SelectedItems.Count > 1);
            }

            PageDataGridAdorner dataGridAdorner = null;
            if (visualAdornerParent != null)
            {
                dataGridAdorner = new PageDataGridAdorner(visualAdornerParent, new Point(position.X, position.Y), 0, 0, 0.6, dragAndDropGridAdorner, false, false);
            }

            // Holds the currently dragged ListBoxItem.
            object selectedItem = Items[itemsSelectedIndexes];

            // Create a data object of type object containing the selected item so the whole object is dropped elsewhere.
            DataObject dataObject = new DataObject(typeof(object), selectedItem);

            // Start the drag operation.
            DragDrop.DoDragDrop(this, dataObject, DragDropEffects.All);

            // Remove the drag adorner.
            if (dataGridAdorner != null)
            {
                // DoDragDrop blocks until the drop or cancel, so this removal runs after either
                // outcome.
                dataGridAdorner.Remove();
            }
        }

        /// <summary>
        /// Handles event when a drag item is dropped.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="eventArgs">Indicates the event args</param>
        private void ListBoxItemPreviewDrop(object sender, DragEventArgs eventArgs)
        {
            ListBoxItem listBoxItem = TypedVisualTreeHelper.GetParent<ListBoxItem>(eventArgs.OriginalSource as DependencyObject);

            // Dropping an item on itself changes nothing and runs no command.
            if (listBoxItem != null && listBoxItem.Content == SelectedItem)
            {
                return;
            }

            // Get the index that the item was dropped at, if no index can be found its dropped at the end. Calls a function with the item and index.
            int insertionPosition;
            // Dropping on empty space or on an element outside any item maps to the last index,
            // Items.Count - 1, not past the end; with an empty list that is -1.
            if (listBoxItem != null && Items.Contains(listBoxItem.Content))
            {
                insertionPosition = Items.IndexOf(listBoxItem.Content);
            }
            else
            {
                insertionPosition = Items.Count - 1;
            }

            // Drops from outside this list also reach here. The dragged data, stored under the
            // System.Object format, is not read; the command always receives SelectedItem, which
            // can be null.
            OnItemsDropped(insertionPosition, SelectedItem);
        }

        /// <summary>
        /// Handles event when the listbox selection is changed.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="eventArgs">Indicates the event args</param>
        private void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs eventArgs)
        {
            // SelectionChanged bubbles, so selectors inside item templates raise it here too; only
            // this list's own changes scroll.
            if (eventArgs.Source != eventArgs.OriginalSource || eventArgs.Source != this)
            {
                return;
            }

            ScrollIntoView(SelectedItem);
        }

        /// <summary>
        /// Called while hovering over the listbox
        /// </summary>
        /// <param name="sender">Object that called the event</param>
        /// <param name="eventArgs">Argument for the event </param>
        private void PreviewDragOverEventHandler(object sender, DragEventArgs eventArgs)
        {
            Point point = eventArgs.GetPosition(this);
            VerticalAutoScroll(point);
        }

        /// <summary>
        /// Called while hovering over the listbox
        /// </summary>
        /// <param name="currentMousePosition">Current position of the mouse</param>
        private void VerticalAutoScroll(Point currentMousePosition)
        {
            const double MarginInPixels = 25;

            if (m_scrollViewer != null)
            {
                // With CanContentScroll the offset counts items, so a step is one item; otherwise
                // it counts pixels and a step is 50.
                double scrollSize = m_scrollViewer.CanContentScroll ? 1 : 50;
                // The band reaches 25 pixels on both sides of the bottom edge. With ActualHeight
                // 300, Y from 275 to 325 scrolls down one step per DragOver event.
                if (Math.Abs(currentMousePosition.Y - m_scrollViewer.ActualHeight) <= MarginInPixels)
                {
                    m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset + scrollSize);
                }

                // Y up to 25, including negative values above the list, scrolls up one step.
                if (currentMousePosition.Y <= MarginInPixels)
                {
                    m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset - scrollSize);
                }
            }
        }
        #endregion
    }
}
