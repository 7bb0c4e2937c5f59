using System.Windows;
using System.Windows.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Data grid whose columns share one options menu each: the menu is a DataGridMenuOptions
    /// resource keyed by the column's MenuName, moved into the host panel of the cell it is shown
    /// for (see DataGridCellMenuButton).
    /// </summary>
    public class PageDataGrid : DataGrid
    {
        public static readonly DependencyProperty MenuNameProperty = DependencyProperty.RegisterAttached("MenuName", typeof(string), typeof(PageDataGrid));

        private Panel m_previousHost;
        private string m_previousMenuName;
        private object m_previousDataContext;
        private Panel m_currentHost;
        private string m_currentMenuName;
        private object m_currentDataContext;

        /// <summary>
        /// While true, hovering a cell does not move the menu. A plain field: it is also written
        /// from DataGridCellMenuButton's finalizer.
        /// </summary>
        public bool AvoidDynamicMenuSwitch { get; set; }

        public static string GetMenuName(DataGridColumn column)
        {
            return column == null ? null : (string)column.GetValue(MenuNameProperty);
        }

        public static void SetMenuName(DataGridColumn column, string value)
        {
            column.SetValue(MenuNameProperty, value);
        }

        /// <summary>
        /// Shows the menu named menuName in hostPanel for the row item dataContext. Returns null
        /// while switching is avoided or when no such menu exists.
        /// </summary>
        public DataGridMenuOptions ChangeDisplayedMenu(Panel hostPanel, string menuName, object dataContext)
        {
            var menu = TryFindResource(menuName) as DataGridMenuOptions;
            if (AvoidDynamicMenuSwitch || menu == null || hostPanel == null)
            {
                return null;
            }

            m_previousHost = m_currentHost;
            m_previousMenuName = m_currentMenuName;
            m_previousDataContext = m_currentDataContext;
            m_currentHost = hostPanel;
            m_currentMenuName = menuName;
            m_currentDataContext = dataContext;

            var oldHost = menu.Parent as Panel;
            if (oldHost != hostPanel)
            {
                if (oldHost != null)
                {
                    oldHost.Children.Remove(menu);
                }

                hostPanel.Children.Add(menu);
            }

            menu.DataContext = dataContext;
            return menu;
        }

        /// <summary>
        /// Puts back the menu that was displayed before the keyboard opened one.
        /// </summary>
        public void RestoreDisplayedMenuAfterKeyboardSelection()
        {
            if (m_previousHost != null)
            {
                ChangeDisplayedMenu(m_previousHost, m_previousMenuName, m_previousDataContext);
            }
        }
    }
}
