/*
 * Lets a cell of a PageDataGrid ask the grid to show the options menu tied to its column, passing
 * its own DataContext, either on mouse hover or on Space/Return. When its template is applied it
 * caches the enclosing grid, the nearest Panel and the menu name read from the owning cell's
 * column, and the handlers do nothing unless all three are present. A keyboard opening turns off
 * the grid's AvoidDynamicMenuSwitch-guarded switching until the opened context menu hides. Then it
 * restores the grid's displayed menu and puts focus back on this control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IXVEVO.Windows.Utils;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    public class DataGridCellMenuButton : Control
    {
        private PageDataGrid m_parentDataGrid;
        private Panel m_hostPanel;
        private string m_menuName;

        /// <summary>
        /// True only while this instance has set the grid's AvoidDynamicMenuSwitch and not yet
        /// cleared it; the finalizer reads it to release the grid.
        /// </summary>
        private bool m_hasDisabledDynamicMenuSwitch;

        public static readonly DependencyProperty TextToDisplayProperty = DependencyProperty.Register("TextToDisplay", typeof(string), typeof(DataGridCellMenuButton));
        public static readonly DependencyProperty IsAutoValueProperty = DependencyProperty.Register("IsAutoValue", typeof(bool), typeof(DataGridCellMenuButton));
        public static readonly DependencyProperty AutoValueLiteralProperty = DependencyProperty.Register("AutoValueLiteral", typeof(string), typeof(DataGridCellMenuButton));

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static DataGridCellMenuButton()
        {
            // Points the default style key at this type, so WPF looks for a theme style for this
            // control instead of Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridCellMenuButton), new FrameworkPropertyMetadata(typeof(DataGridCellMenuButton)));
        }

        public DataGridCellMenuButton()
        {
            MouseEnter += MouseEnterEventHandler;
            KeyDown += KeyDownEventHandler;
        }

        /// <summary>
        /// If the control is finalized while its keyboard-opened menu still holds dynamic switching
        /// off, the grid is released from that state here.
        /// </summary>
        ~DataGridCellMenuButton()
        {
            if (m_hasDisabledDynamicMenuSwitch)
            {
                if (m_parentDataGrid != null)
                {
                    m_parentDataGrid.AvoidDynamicMenuSwitch = false;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            // Parents are resolved once per template application and cached; the hover and key
            // handlers only read these cached values.
            m_parentDataGrid = TypedVisualTreeHelper.GetParent<PageDataGrid>(this);
            m_hostPanel = TypedVisualTreeHelper.GetParent<Panel>(this);
            DataGridCell parentCell = TypedVisualTreeHelper.GetParent<DataGridCell>(this);
            if (parentCell != null)
            {
                // The menu name comes from the column, so every button in the same column requests
                // the same menu.
                m_menuName = PageDataGrid.GetMenuName(parentCell.Column);
            }

            base.OnApplyTemplate();
        }

        public string TextToDisplay
        {
            get { return (string)GetValue(TextToDisplayProperty); }
            set { SetValue(TextToDisplayProperty, value); }
        }

        public bool IsAutoValue
        {
            // Falls back to false if the stored value is not a bool.
            get { return (GetValue(IsAutoValueProperty) as bool?) ?? false; }
            set { SetValue(IsAutoValueProperty, value); }
        }

        public string AutoValueLiteral
        {
            get { return GetValue(AutoValueLiteralProperty) as string; }
            set { SetValue(AutoValueLiteralProperty, value); }
        }

        private void MouseEnterEventHandler(object sender, MouseEventArgs eventArgs)
        {
            // Hover only changes which menu the grid displays and does not open it.
            if ((m_parentDataGrid != null) && (m_hostPanel != null) && (!String.IsNullOrEmpty(m_menuName)))
            {
                m_parentDataGrid.ChangeDisplayedMenu(m_hostPanel, m_menuName, DataContext);
            }
        }

        private void KeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            // Space and Return both act as activation keys; other keys are ignored.
            if ((eventArgs.Key == Key.Space) || (eventArgs.Key == Key.Return))
            {
                if ((m_parentDataGrid != null) && (m_hostPanel != null) && (!String.IsNullOrEmpty(m_menuName)))
                {
                    DataGridMenuOptions optionsMenu = m_parentDataGrid.ChangeDisplayedMenu(m_hostPanel, m_menuName, DataContext);
                    if (optionsMenu != null)
                    {
                        // Switching is turned off before the menu opens and stays off until
                        // KeyboardContextMenuIsVisibleChanged sees the menu hide.
                        m_parentDataGrid.AvoidDynamicMenuSwitch = true;
                        m_hasDisabledDynamicMenuSwitch = true;

                        ContextMenu contextMenu = optionsMenu.OpenMenu();
                        if (contextMenu != null)
                        {
                            contextMenu.IsVisibleChanged += KeyboardContextMenuIsVisibleChanged;
                        }
                        else
                        {
                            // With no context menu there will be no visibility event to undo the
                            // switch, so both flags are reset immediately.
                            m_hasDisabledDynamicMenuSwitch = false;
                            m_parentDataGrid.AvoidDynamicMenuSwitch = false;
                        }
                    }
                }
            }
        }

        private void KeyboardContextMenuIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            ContextMenu openContextMenu = (ContextMenu)sender;
            // Showing the menu also raises this event; only the change to hidden (NewValue false)
            // is handled, and the handler stays attached until then.
            if ((bool)eventArgs.NewValue == false && (m_parentDataGrid != null))
            {
                if (m_parentDataGrid != null)
                {
                    m_hasDisabledDynamicMenuSwitch = false;
                    m_parentDataGrid.AvoidDynamicMenuSwitch = false;
                    m_parentDataGrid.RestoreDisplayedMenuAfterKeyboardSelection();
                    // Returns keyboard focus to this button so the user can keep navigating from
                    // the cell that opened the menu.
                    Keyboard.Focus(this);
                }
                
                // Detaching here means each keyboard opening adds exactly one handler, and a later
                // showing of the same menu does not rerun this cleanup.
                openContextMenu.IsVisibleChanged -= KeyboardContextMenuIsVisibleChanged;
            }
        }
    }
}
