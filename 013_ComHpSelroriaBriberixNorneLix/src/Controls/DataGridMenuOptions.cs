/*
 * Displays a grid cell's selected option as text and offers the options in a pop-up menu. The
 * SelectedItem change callback keeps DisplayOption equal to the selected value's ToString text, so
 * a binding and a menu click both update the display. A left button release calls OpenMenu.
 * OpenMenu builds a new ContextMenu from ItemsSource on each call, checks the entry equal to
 * SelectedItem, and wires each entry's click to write its Header back to SelectedItem.
 * DisableOptionsMenu and EnableOptionsMenu only toggle a flag, and OpenMenu tests that flag first.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Shows the selected option of a grid cell; a click opens a menu of the options in
    /// ItemsSource, and picking one sets SelectedItem.
    /// </summary>
    public class DataGridMenuOptions : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataGridMenuOptions));
        /// <summary>
        /// Two-way by default, so a pick made in the menu flows back to the bound row item. The
        /// change callback then refreshes DisplayOption.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataGridMenuOptions), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedItemChanged));
        public static readonly DependencyProperty DisplayOptionProperty = DependencyProperty.Register("DisplayOption", typeof(string), typeof(DataGridMenuOptions));

        /// <summary>
        /// Set by DisableOptionsMenu and cleared by EnableOptionsMenu. While it is true, OpenMenu
        /// returns before it builds anything.
        /// </summary>
        private bool m_optionsMenuDisabled;

        static DataGridMenuOptions()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridMenuOptions), new FrameworkPropertyMetadata(typeof(DataGridMenuOptions)));
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Text of the selected option.
        /// </summary>
        public string DisplayOption
        {
            get { return (string)GetValue(DisplayOptionProperty); }
            set { SetValue(DisplayOptionProperty, value); }
        }

        public void DisableOptionsMenu()
        {
            m_optionsMenuDisabled = true;
        }

        public void EnableOptionsMenu()
        {
            m_optionsMenuDisabled = false;
        }

        /// <summary>
        /// Opens the options menu below this control; null while the menu is disabled or there
        /// are no options.
        /// </summary>
        public ContextMenu OpenMenu()
        {
            // A null ItemsSource and a disabled menu both mean no menu is created.
            if (m_optionsMenuDisabled || ItemsSource == null)
            {
                return null;
            }

            // The menu is placed against this control, so it opens directly below the cell,
            // whatever the pointer position.
            var menu = new ContextMenu { PlacementTarget = this, Placement = PlacementMode.Bottom };
            foreach (object option in ItemsSource)
            {
                // The static Equals treats two nulls as equal and otherwise calls the option's own
                // Equals, so a value-equal option is checked even when it is a different instance
                // from SelectedItem.
                var menuItem = new DataGridMenuOptionsMenuItem { Header = option, IsChecked = Equals(option, SelectedItem) };
                // The handler reads the clicked item's Header, which holds the option object
                // itself, so SelectedItem receives the original item and not its text.
                menuItem.Click += (sender, eventArgs) => SelectedItem = ((MenuItem)sender).Header;
                menu.Items.Add(menuItem);
            }

            // An ItemsSource that yields nothing gives a null result as well, so callers get null
            // for every case in which no menu is shown.
            if (menu.Items.Count == 0)
            {
                return null;
            }

            menu.IsOpen = true;
            return menu;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // The returned menu is not kept here; it stays open until it closes itself.
            OpenMenu();
        }

        /// <summary>
        /// A null selection clears the text. Any other value shows its ToString result, for example
        /// 5 shows as "5".
        /// </summary>
        private static void SelectedItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ((DataGridMenuOptions)dependencyObject).DisplayOption = eventArgs.NewValue == null ? null : eventArgs.NewValue.ToString();
        }
    }
}
