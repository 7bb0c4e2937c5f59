/*
 * A templated WPF control that shows a toggle button and, in a popup, a list built from
 * ItemsSource; clicking an enabled entry runs Command with that entry or one of its properties and
 * then unchecks the button. OnApplyTemplate looks up the named template parts and stores them in
 * fields that every other method null-checks. RefreshMenu rebuilds the list when the button is
 * checked, and also when ItemsSource or the optional-item properties change after the template is
 * applied. Item properties named by the path properties are read by reflection, and the list order
 * must match ItemsSource so that selection can map back by index.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    public class ButtonItemsMenu : Control
    {
        #region Delegate members & methods

        #region Declaration

        /// <summary>
        /// Starts false and is set to true only at the end of OnApplyTemplate; until then a Checked
        /// event does not rebuild the menu.
        /// </summary>
        private bool m_enabledOptionsMenu;
        /// <summary>
        /// Template parts: each stays null until OnApplyTemplate runs, or if the template lacks a
        /// part with the expected name or type.
        /// </summary>
        private ToggleButton m_displayMenuButton;
        private TextBlock m_textToDisplayTextBlock;
        private Popup m_menuPopup;
        private ListBox m_itemsList;

        public static readonly DependencyProperty TextToDisplayProperty = DependencyProperty.Register(
            "TextToDisplay", typeof (string), typeof (ButtonItemsMenu));

        /// <summary>
        /// Changes trigger ItemsSourceChangedCallback, which either rebuilds the list or only
        /// updates whether the button is enabled.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof (IList), typeof (ButtonItemsMenu),
            new PropertyMetadata(ItemsSourceChangedCallback));

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof (bool?), typeof (ButtonItemsMenu));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof (ICommand), typeof (ButtonItemsMenu));

        /// <summary>
        /// Names a property read by reflection on every item; values that are not int become null
        /// and then never make a heading.
        /// </summary>
        public static readonly DependencyProperty LevelPathProperty = DependencyProperty.Register(
            "LevelPath", typeof (string), typeof (ButtonItemsMenu));

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            "DisplayMemberPath", typeof (string), typeof (ButtonItemsMenu));

        /// <summary>
        /// When set, the property with this name on the selected source item is passed to Command
        /// instead of the item itself.
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register(
            "SelectedValuePath", typeof (string), typeof (ButtonItemsMenu));

        public static readonly DependencyProperty DisplayTextStyleProperty = DependencyProperty.Register(
            "DisplayTextStyle", typeof (Style), typeof (ButtonItemsMenu));

        public static readonly DependencyProperty OptionItemStyleProperty = DependencyProperty.Register(
            "OptionItemStyle", typeof (Style), typeof (ButtonItemsMenu));

        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            "ItemTemplate", typeof (DataTemplate), typeof (ButtonItemsMenu));

        /// <summary>
        /// A string compared with each item's displayed value; a match is collapsed only while
        /// HideOptionalItem is true.
        /// </summary>
        public static readonly DependencyProperty OptionalItemProperty =
            DependencyProperty.Register(
                "OptionalItem", typeof(string), typeof(ButtonItemsMenu),
                new FrameworkPropertyMetadata(OptionalItemChanged));

        public static readonly DependencyProperty HideOptionalItemProperty =
            DependencyProperty.Register(
                "HideOptionalItem", typeof(bool), typeof(ButtonItemsMenu),
                new FrameworkPropertyMetadata(false, OptionalItemChanged));

        /// <summary>
        /// Names a bool property on each item; false collapses the entry, while a missing path or a
        /// non-bool value leaves it visible.
        /// </summary>
        public static readonly DependencyProperty IsVisiblePathProperty = DependencyProperty.Register(
            "IsVisiblePath", typeof (string), typeof (ButtonItemsMenu));

        #endregion // Declaration

        #region Properties

        public string TextToDisplay
        {
            get { return (string) GetValue(TextToDisplayProperty); }
            set { SetValue(TextToDisplayProperty, value); }
        }

        public IList ItemsSource
        {
            get { return (IList) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Once the list part exists, the whole menu is rebuilt. Before that, only the button's
        /// enabled state is set, and only for a non-null list; for example, an empty list disables
        /// the button.
        /// </summary>
        private static void ItemsSourceChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs eventArgs)
        {
            var buttonItemsMenu = dependencyObject as ButtonItemsMenu;

            if (buttonItemsMenu != null && buttonItemsMenu.m_itemsList != null)
            {
                buttonItemsMenu.RefreshMenu();
            }
            else if (buttonItemsMenu != null)
            {
                var itemsList = eventArgs.NewValue as IList;

                if (itemsList != null && buttonItemsMenu.m_displayMenuButton != null)
                {
                    buttonItemsMenu.m_displayMenuButton.IsEnabled = itemsList.Count > 0;
                }
            }
        }

        public bool? IsChecked
        {
            get { return (bool?) GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string LevelPath
        {
            get { return (string) GetValue(LevelPathProperty); }
            set { SetValue(LevelPathProperty, value); }
        }

        public string DisplayMemberPath
        {
            get { return (string) GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public string SelectedValuePath
        {
            get { return (string) GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }

        public Style DisplayTextStyle
        {
            get { return (Style) GetValue(DisplayTextStyleProperty); }
            set { SetValue(DisplayTextStyleProperty, value); }
        }

        public Style OptionItemStyle
        {
            get { return (Style) GetValue(OptionItemStyleProperty); }
            set { SetValue(OptionItemStyleProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate) GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public string OptionalItem
        {
            get { return (string)GetValue(OptionalItemProperty); }
            set { SetValue(OptionalItemProperty, value); }
        }

        public bool HideOptionalItem
        {
            get { return (bool)GetValue(HideOptionalItemProperty); }
            set { SetValue(HideOptionalItemProperty, value); }
        }

        /// <summary>
        /// Shared by OptionalItem and HideOptionalItem, so changing either one re-evaluates every
        /// item's visibility, once the template is applied.
        /// </summary>
        private static void OptionalItemChanged(DependencyObject dependencyObject, 
            DependencyPropertyChangedEventArgs eventArgs)
        {
            var buttonItemsMenu = dependencyObject as ButtonItemsMenu;

            if (buttonItemsMenu != null && buttonItemsMenu.m_itemsList != null)
            {
                buttonItemsMenu.RefreshMenu();
            }
        }

        public string IsVisiblePath
        {
            get { return (string) GetValue(IsVisiblePathProperty); }
            set { SetValue(IsVisiblePathProperty, value); }
        }

        #endregion // Properties

        #region Constructors

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "In this case the static constructor is relevant" + 
                            " to assign the new control's style with default template.")]
        static ButtonItemsMenu()
        {
            // Points the default style key at this type, so the style and template defined for
            // ButtonItemsMenu in the theme resources are used.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonItemsMenu),
                new FrameworkPropertyMetadata(typeof(ButtonItemsMenu)));
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Each part is looked up by name, and a missing part leaves its field null; the handlers
        /// wired here drive opening, closing and rebuilding the menu.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            m_displayMenuButton = GetTemplateChild("PART_OpenMenuButton") as ToggleButton;

            if (m_displayMenuButton != null)
            {
                m_displayMenuButton.MouseEnter += DisplayMenuButtonMouseEnter;
                m_displayMenuButton.MouseLeave += DisplayMenuButtonMouseLeave;
                m_displayMenuButton.MouseRightButtonDown += DisplayMenuButtonMouseRightButtonDown;
                m_displayMenuButton.Checked += DisplayMenuButtonChecked;

                // With a null ItemsSource, the enabled state from the template is left as it is.
                if (ItemsSource != null)
                {
                    m_displayMenuButton.IsEnabled = ItemsSource.Count > 0;
                }
            }

            m_textToDisplayTextBlock = GetTemplateChild("PART_TextToDisplay") as TextBlock;

            if (m_textToDisplayTextBlock != null)
            {
                // DisplayTextStyle is copied to the text block only here; the property has no
                // change callback.
                m_textToDisplayTextBlock.Style = DisplayTextStyle;
            }

            m_menuPopup = GetTemplateChild("PART_MenuPopup") as Popup;
            m_itemsList = GetTemplateChild("PART_ItemsList") as ListBox;
            m_enabledOptionsMenu = true;
        }

        /// <summary>
        /// While the pointer is over the button, the popup does not close itself on outside clicks,
        /// which leaves clicks on the button to the toggle; once the pointer leaves, an outside
        /// click closes it.
        /// </summary>
        private void DisplayMenuButtonMouseEnter(object sender, RoutedEventArgs eventArgs)
        {
            SetPopupStaysOpenValue(true);
        }

        private void DisplayMenuButtonMouseLeave(object sender, RoutedEventArgs eventArgs)
        {
            SetPopupStaysOpenValue(false);
        }

        /// <summary>
        /// The list is rebuilt on every open, so it reflects the current ItemsSource and visibility
        /// settings.
        /// </summary>
        private void DisplayMenuButtonChecked(object sender, RoutedEventArgs eventArgs)
        {
            if (!m_enabledOptionsMenu) return;

            RefreshMenu();
        }

        private void DisplayMenuButtonMouseRightButtonDown(object sender, MouseButtonEventArgs eventArgs)
        {
            ToggleDisplayMenuButton(false);
        }

        /// <summary>
        /// Source is the element that raised the event; if it is not a ListBoxItem, no command
        /// runs, but the button is still unchecked.
        /// </summary>
        private void OptionItemOnMouseLeftButtonUp(object sender, MouseButtonEventArgs eventArgs)
        {
            OnItemSelected(eventArgs.Source);
        }

        private void SetPopupStaysOpenValue(bool value)
        {
            if (m_menuPopup != null)
            {
                m_menuPopup.StaysOpen = value;
            }
        }

        private void ToggleDisplayMenuButton(bool isChecked)
        {
            if (m_displayMenuButton != null)
            {
                m_displayMenuButton.IsChecked = isChecked;
            }
        }

        /// <summary>
        /// Does nothing until both the button and the list parts exist. With a null ItemsSource,
        /// the old entries are kept and only the enabled state is updated.
        /// </summary>
        public void RefreshMenu()
        {
            if (m_displayMenuButton == null || m_itemsList == null) return;

            if (ItemsSource != null)
            {
                // Detaches the click handler from every old entry before the list is cleared, so
                // the discarded entries no longer call back into this control.
                foreach (var item in m_itemsList.Items)
                {
                    ((ListBoxItem) item).MouseLeftButtonUp -= OptionItemOnMouseLeftButtonUp;
                }

                m_itemsList.Items.Clear();

                // Adds exactly one ListBoxItem per source item, in the same order; OnItemSelected
                // relies on this to map a list index back to ItemsSource.
                for (var index = 0; index < ItemsSource.Count; index++)
                {
                    var item = ItemsSource[index];
                    // The next item's level is needed to decide whether this item heads a group;
                    // the last item gets null here.
                    var nextItem = index < ItemsSource.Count - 1 ? ItemsSource[index + 1] : null;
                    int? nextLevelPath = null;

                    // Preparing the next item
                    if (nextItem != null)
                    {
                        // A null next item, or a missing LevelPath, leaves nextLevelPath null.
                        nextLevelPath = LevelPath != null
                            ? nextItem.GetType().GetProperty(LevelPath).GetValue(nextItem, null) as int?
                            : null;
                    }

                    // Preparing the actual item
                    var itemToDisplay =
                        DisplayMemberPath != null
                            ? item.GetType().GetProperty(DisplayMemberPath).GetValue(item, null)
                            : item;
                    var levelPath = LevelPath != null
                        ? item.GetType().GetProperty(LevelPath).GetValue(item, null) as int?
                        : null;
                    // When no path is set, the item counts as visible.
                    var isVisible = IsVisiblePath != null
                        ? item.GetType().GetProperty(IsVisiblePath).GetValue(item, null) as bool?
                        : true;
                    // Because && binds tighter than ||, an item is collapsed if isVisible is
                    // false, or if hiding is on and its display text equals OptionalItem. For
                    // example, a null isVisible gives !null = null, which ?? false turns into not
                    // hidden. A display value that is not a string compares as null.
                    var visibility =
                        (!isVisible ?? false) || HideOptionalItem && OptionalItem == itemToDisplay as string
                            ? Visibility.Collapsed
                            : Visibility.Visible;

                    // An item becomes a disabled heading only when its level is known, is not 1,
                    // and the next item's level is known and greater. With levels 2, 3, 3, the
                    // first item is a heading and the other two are options. The last item is
                    // never a heading, because it has no next level.
                    if (levelPath != null && levelPath != 1 && nextLevelPath != null && nextLevelPath > levelPath)
                    {
                        // Title item for levels
                        var titleItem = new ListBoxItem
                        {
                            Content = itemToDisplay,
                            IsEnabled = false,
                            Style = OptionItemStyle,
                            DataContext = item,
                            Visibility = visibility
                        };

                        // Headings are disabled and get no click handler, so they cannot be
                        // selected.
                        m_itemsList.Items.Add(titleItem);
                    }
                    else
                    {
                        // Item
                        var basicItem = new ListBoxItem
                        {
                            Content = itemToDisplay,
                            IsEnabled = true,
                            Style = OptionItemStyle,
                            DataContext = item,
                            Visibility = visibility
                        };

                        // The direct handler runs the command only when no child element has
                        // already handled the event.
                        basicItem.MouseLeftButtonUp += OptionItemOnMouseLeftButtonUp;
                        // Registering with handledEventsToo true means the button is unchecked
                        // even when a child inside the entry marked the click handled.
                        basicItem.AddHandler(MouseLeftButtonUpEvent,
                            new MouseButtonEventHandler(ChildOptionItemOnMouseLeftButtonUp), true);

                        m_itemsList.Items.Add(basicItem);
                    }
                }
            }

            // Collapsed entries still count as items, so a list whose entries are all hidden keeps
            // the button enabled.
            m_displayMenuButton.IsEnabled = m_itemsList.HasItems;
        }

        private void ChildOptionItemOnMouseLeftButtonUp(object sender, MouseButtonEventArgs eventArgs)
        {
            ToggleDisplayMenuButton(false);
        }

        private void OnItemSelected(object selectedItem)
        {
            var listBoxItem = selectedItem as ListBoxItem;

            if (listBoxItem != null && m_itemsList != null && ItemsSource != null)
            {
                // The position in the ListBox equals the position in ItemsSource because
                // RefreshMenu adds one entry per source item, in order; headings are included but
                // never reach here.
                int index = m_itemsList.Items.IndexOf(listBoxItem);
                var itemToSend = SelectedValuePath != null
                    ? ItemsSource[index].GetType().GetProperty(SelectedValuePath).GetValue(ItemsSource[index], null)
                    : ItemsSource[index];

                // CanExecute is asked with null, not with the value passed to Execute.
                if (Command != null && Command.CanExecute(null))
                {
                    Command.Execute(itemToSend);
                }
            }

            // Unchecks the toggle button whether or not a command ran.
            ToggleDisplayMenuButton(false);
        }

        #endregion // Methods

        #endregion // Delegate members & methods
    }
}
