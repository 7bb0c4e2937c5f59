/*
 * Provides a drop-down whose items are indented by a per-item level, can show a secondary check on
 * one item matched by text, and runs a bound command when the user picks an item. Each generated
 * HierarchicalComboBoxItem reads its level through LevelPath, and every level change calls back
 * into UpdateEnabledItems so that only items not followed by a deeper item stay enabled.
 * SaveSecondaryItem finds the container whose content text equals SecondaryItem and pushes
 * SecondaryItemIsChecked onto it. It reruns whenever containers may have changed: on a new items
 * source, on container generation, on drop-down open, and on collection changes while open.
 * Command handling follows the ICommandSource pattern, with IsEnabled tracking CanExecute.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Items render as HierarchicalComboBoxItem containers that hold a reference back to this box,
    /// which they need for LevelPath, LevelOffset and UpdateEnabledItems.
    /// </summary>
    public class HierarchicalComboBox : ComboBox, ICommandSource
    {
        /// <summary>
        /// Binding path that each item container evaluates against its own DataContext when loaded,
        /// to obtain its integer level.
        /// </summary>
        public static readonly DependencyProperty LevelPathProperty = DependencyProperty.Register("LevelPath", typeof(string), typeof(HierarchicalComboBox));
        /// <summary>
        /// Left indent per level, in device-independent units; an item at level 2 with an offset of
        /// 10 gets a left margin of 20.
        /// </summary>
        public static readonly DependencyProperty LevelOffsetProperty = DependencyProperty.Register("LevelOffset", typeof(int), typeof(HierarchicalComboBox), new FrameworkPropertyMetadata(0));
        /// <summary>
        /// Compared for exact equality with each container's Content.ToString(); null or empty
        /// means no item carries the secondary check.
        /// </summary>
        public static readonly DependencyProperty SecondaryItemProperty = DependencyProperty.Register("SecondaryItem", typeof(string), typeof(HierarchicalComboBox), new FrameworkPropertyMetadata(SecondaryItemChanged));
        public static readonly DependencyProperty SecondaryItemIsCheckedProperty = DependencyProperty.Register("SecondaryItemIsChecked", typeof(bool), typeof(HierarchicalComboBox), new FrameworkPropertyMetadata(false, SecondaryItemIsCheckedChanged));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(HierarchicalComboBox),
            new PropertyMetadata((ICommand)null, CommandChangedEventHandler));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(HierarchicalComboBox),
            new PropertyMetadata());
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(HierarchicalComboBox),
            new PropertyMetadata());
        /// <summary>
        /// Cleared on every drop-down open; once set, the scroll handler ignores further scroll
        /// events until the next open.
        /// </summary>
        private bool m_scrollFixedForInvisibleItems;
        /// <summary>
        /// Container matched to SecondaryItem by the last SaveSecondaryItem run, or null when
        /// nothing matched or containers were not yet generated.
        /// </summary>
        private HierarchicalComboBoxItem m_secondaryItem;
        /// <summary>
        /// Kept only when the items source raises change notifications, and subscribed to only
        /// while the drop-down is open.
        /// </summary>
        private INotifyCollectionChanged m_currentItemsSource;
        public string LevelPath
        {
            get { return (string)this.GetValue(LevelPathProperty); }
            set { this.SetValue(LevelPathProperty, value); }
        }
        public int LevelOffset
        {
            get { return (int)this.GetValue(LevelOffsetProperty); }
            set { this.SetValue(LevelOffsetProperty, value); }
        }
        public string SecondaryItem
        {
            get { return (string)this.GetValue(SecondaryItemProperty); }
            set { this.SetValue(SecondaryItemProperty, value); }
        }
        private static void SecondaryItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var instance = dependencyObject as HierarchicalComboBox;
            if (instance != null)
            {
                instance.SaveSecondaryItem();
            }
        }
        public bool SecondaryItemIsChecked
        {
            get { return (bool)this.GetValue(SecondaryItemIsCheckedProperty); }
            set { this.SetValue(SecondaryItemIsCheckedProperty, value); }
        }
        private static void SecondaryItemIsCheckedChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var instance = dependencyObject as HierarchicalComboBox;
            if (instance != null)
            {
                instance.RefreshSecondaryItemCheckedStatus();
            }
        }
        public HierarchicalComboBox()
        {
            DropDownOpened += HierarchicalComboBoxDropDownOpenedEventHandler;
            DropDownClosed += HierarchicalComboBoxDropDownClosedEventHandler;
            AddHandler(ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(ScrollChangedEventHandler));
            // Containers are created lazily, so ContainerFromIndex returns null before generation;
            // rerunning on each generator status change lets the match succeed once containers
            // exist.
            ItemContainerGenerator.StatusChanged += delegate { SaveSecondaryItem(); };
        }
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Null for a source without change notifications, in which case later additions or
            // removals are not tracked.
            m_currentItemsSource = newValue as INotifyCollectionChanged;
            SaveSecondaryItem();
        }
        private void HierarchicalComboBoxDropDownOpenedEventHandler(object sender, EventArgs eventArgs)
        {
            // Allows the first downward scroll of this opening to adjust the position again.
            m_scrollFixedForInvisibleItems = false;
            SaveSecondaryItem();
            if (m_currentItemsSource != null)
            {
                // Unsubscribed in the closed handler, so collection changes are tracked only while
                // the list is visible.
                m_currentItemsSource.CollectionChanged += ItemsCollectionChanged;
            }
        }
        private void HierarchicalComboBoxDropDownClosedEventHandler(object sender, EventArgs eventArgs)
        {
            if (m_currentItemsSource != null)
            {
                m_currentItemsSource.CollectionChanged -= ItemsCollectionChanged;
            }
        }
        /// <summary>
        /// Acts only on downward scrolls of the open drop-down. If the selected item has no
        /// generated or no visible container, it scrolls back to the top and marks the fix done
        /// once the offset is within one viewport height. If there is no scroll viewer, no
        /// selection, or the event did not come from this box, it marks the fix done at once, so
        /// later scrolls pass through untouched.
        /// </summary>
        private void ScrollChangedEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            var convertedEventArgs = (ScrollChangedEventArgs)eventArgs;
            if (!IsDropDownOpen || convertedEventArgs.VerticalChange < 0 || m_scrollFixedForInvisibleItems)
            {
                return;
            }
            var scrollViewer = convertedEventArgs.OriginalSource as ScrollViewer;
            if (scrollViewer != null && SelectedItem != null && convertedEventArgs.Source is HierarchicalComboBox)
            {
                var selectedComboBoxItem = ItemContainerGenerator.ContainerFromItem(SelectedItem) as HierarchicalComboBoxItem;
                if (selectedComboBoxItem == null || !selectedComboBoxItem.IsVisible)
                {
                    scrollViewer.ScrollToTop();
                    if (scrollViewer.VerticalOffset < scrollViewer.ViewportHeight)
                    {
                        m_scrollFixedForInvisibleItems = true;
                    }
                }
            }
            else
            {
                m_scrollFixedForInvisibleItems = true;
            }
        }
        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            SaveSecondaryItem();
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new HierarchicalComboBoxItem(this);
        }
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is HierarchicalComboBoxItem;
        }
        /// <summary>
        /// Enables an item only when the next item is not deeper. For levels 0, 1, 1, 0: item 0 is
        /// disabled because 1 &gt; 0, items 1 and 2 are enabled, and the last item is always
        /// enabled. Items without a generated container are skipped, and a missing next container
        /// counts as not deeper.
        /// </summary>
        public void UpdateEnabledItems()
        {
            for (var itemIndex = 0; itemIndex < Items.Count; itemIndex++)
            {
                var currentItem = ItemContainerGenerator.ContainerFromIndex(itemIndex) as HierarchicalComboBoxItem;
                var nextIndex = itemIndex + 1;
                if (currentItem == null) continue;

                if (nextIndex >= Items.Count)
                {
                    currentItem.IsEnabled = true;
                    continue;
                }

                var nextItem = ItemContainerGenerator.ContainerFromIndex(nextIndex) as HierarchicalComboBoxItem;
                currentItem.IsEnabled = nextItem == null || nextItem.ItemLevel <= currentItem.ItemLevel;
            }
        }
        /// <summary>
        /// Clears the cached match first so that a container from an earlier items set is not kept.
        /// The first container whose text equals SecondaryItem wins, and its check state is
        /// refreshed immediately.
        /// </summary>
        private void SaveSecondaryItem()
        {
            m_secondaryItem = null;
            if (string.IsNullOrEmpty(SecondaryItem))
            {
                return;
            }
            for (var itemIndex = 0; itemIndex < Items.Count; itemIndex++)
            {
                var currentItem = ItemContainerGenerator.ContainerFromIndex(itemIndex) as HierarchicalComboBoxItem;
                if (currentItem == null) continue;
                var itemContent = currentItem.Content.ToString();
                if (string.IsNullOrEmpty(itemContent) || itemContent != SecondaryItem) continue;
                m_secondaryItem = currentItem;
                break;
            }
            RefreshSecondaryItemCheckedStatus();
        }
        /// <summary>
        /// With no matched container this does nothing, so setting SecondaryItemIsChecked before
        /// containers exist takes effect only on a later SaveSecondaryItem.
        /// </summary>
        private void RefreshSecondaryItemCheckedStatus()
        {
            if (m_secondaryItem != null)
            {
                m_secondaryItem.SecondaryCheckIsChecked = SecondaryItemIsChecked;
            }
        }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }
        /// <summary>
        /// The command runs only for selections made while the drop-down is open, so selection set
        /// from code or by keyboard while closed does not execute it.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (e == null) return;

            base.OnSelectionChanged(e);
            if (e.AddedItems.Count > 0 && e.AddedItems != e.RemovedItems && IsDropDownOpen)
            {
                ExecuteCommand();
            }
        }
        /// <summary>
        /// Moves the CanExecuteChanged subscription from the old command to the new one; a null new
        /// command leaves nothing subscribed.
        /// </summary>
        private static void CommandChangedEventHandler(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var instance = (HierarchicalComboBox)dependencyObject;
            instance.HookUpCommand((ICommand)eventArgs.OldValue, (ICommand)eventArgs.NewValue);
        }
        private void HookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                RemoveCommand(oldCommand);
            }
            AddCommand(newCommand);
        }
        private void RemoveCommand(ICommand oldCommand)
        {
            oldCommand.CanExecuteChanged -= CanExecuteChangedEventHandler;
        }
        private void AddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += CanExecuteChangedEventHandler;
            }
        }
        /// <summary>
        /// Mirrors the command's CanExecute into IsEnabled. A RoutedCommand is evaluated against
        /// CommandTarget, and any other command with CommandParameter alone.
        /// </summary>
        private void CanExecuteChangedEventHandler(object sender, EventArgs eventArgs)
        {
            if (Command != null)
            {
                var command = Command as RoutedCommand;
                IsEnabled = command != null ? command.CanExecute(CommandParameter, CommandTarget) : Command.CanExecute(CommandParameter);
            }
        }
        /// <summary>
        /// Checks CanExecute before Execute, using the same routed or plain split as the enablement
        /// handler; protected so derived boxes can trigger it.
        /// </summary>
        protected void ExecuteCommand()
        {
            if (Command != null)
            {
                var command = Command as RoutedCommand;
                if (command != null)
                {
                    if (command.CanExecute(CommandParameter, CommandTarget))
                    {
                        command.Execute(CommandParameter, CommandTarget);
                    }
                }
                else if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }
    }
}
