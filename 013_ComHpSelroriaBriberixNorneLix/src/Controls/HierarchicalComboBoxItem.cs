/*
 * Acts as the item container for HierarchicalComboBox. When created by the box it binds ItemLevel
 * to the box's LevelPath on its own DataContext at load time. Each level change sets the left
 * margin, asks the box to recompute enabled items, and collapses items with a negative level. A
 * left click copies the item's text into the box's Text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    public class HierarchicalComboBoxItem : ComboBoxItem
    {
        public static readonly DependencyProperty ItemLevelProperty;
        public static readonly DependencyProperty ItemMarginProperty;
        public static readonly DependencyProperty IsSelectableProperty;
        public static readonly DependencyProperty SecondaryCheckIsCheckedProperty;
        /// <summary>
        /// Null when built through the parameterless constructor, which disables the level binding,
        /// margin and click behaviour.
        /// </summary>
        private readonly HierarchicalComboBox m_parent;
        public HierarchicalComboBoxItem(HierarchicalComboBox parentComboBox)
        {
            m_parent = parentComboBox;
            Loaded += HierarchicalComboBoxItemLoaded;
            PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }
        /// <summary>
        /// Runs in the preview phase, so the box's Text is set before the click reaches normal
        /// selection handling.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            if ((m_parent != null) && (Content != null))
            {
                m_parent.Text = Content.ToString();
            }
        }
        /// <summary>
        /// No Loaded or mouse handlers are attached here, so ItemLevel changes only if set
        /// directly, and the margin and the box's enabled items are not updated.
        /// </summary>
        public HierarchicalComboBoxItem()
        {
            m_parent = null;
        }
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static HierarchicalComboBoxItem()
        {
            ItemLevelProperty = DependencyProperty.Register("ItemLevel", typeof(int), typeof(HierarchicalComboBoxItem), new FrameworkPropertyMetadata(0, ItemLevelPropertyChanged));
            ItemMarginProperty = DependencyProperty.Register("ItemMargin", typeof(Thickness), typeof(HierarchicalComboBoxItem));
            IsSelectableProperty = DependencyProperty.Register("IsSelectable", typeof(bool), typeof(HierarchicalComboBoxItem), new PropertyMetadata(true));
            SecondaryCheckIsCheckedProperty = DependencyProperty.Register("SecondaryCheckIsChecked", typeof(bool), typeof(HierarchicalComboBoxItem));
            // Makes WPF look up a default style keyed by this type instead of inheriting the
            // ComboBoxItem style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HierarchicalComboBoxItem), new FrameworkPropertyMetadata(typeof(HierarchicalComboBoxItem)));
        }
        public HierarchicalComboBox ParentHierarchicalComboBox
        {
            get { return m_parent; }
        }
        public int ItemLevel
        {
            get { return (int)GetValue(ItemLevelProperty); }
            set { SetValue(ItemLevelProperty, value); }
        }
        public Thickness ItemMargin
        {
            get { return (Thickness)GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }
        public bool IsSelectable
        {
            get { return (bool)GetValue(IsSelectableProperty); }
            set { SetValue(IsSelectableProperty, value); }
        }
        public bool SecondaryCheckIsChecked
        {
            get { return (bool)GetValue(SecondaryCheckIsCheckedProperty); }
            set { SetValue(SecondaryCheckIsCheckedProperty, value); }
        }
        private void HierarchicalComboBoxItemLoaded(object sender, RoutedEventArgs eventArgs)
        {
            // DataContext is captured as a fixed Source at load time, and each Loaded event
            // replaces the earlier binding with a fresh one.
            var itemLevelBinding = new Binding(m_parent.LevelPath) { Source = DataContext, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            BindingOperations.SetBinding(this, ItemLevelProperty, itemLevelBinding);
        }
        /// <summary>
        /// Margin is level times the box's LevelOffset: level 3 with offset 12 gives a left margin
        /// of 36. A negative level collapses the item. Moving from negative to non-negative clears
        /// the local Visibility, so the style or default value applies again.
        /// </summary>
        private static void ItemLevelPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var instance = (HierarchicalComboBoxItem)dependencyObject;
            if (instance.ParentHierarchicalComboBox != null)
            {
                instance.ItemMargin = new Thickness((int)eventArgs.NewValue * instance.ParentHierarchicalComboBox.LevelOffset, 0, 0, 0);
                instance.ParentHierarchicalComboBox.UpdateEnabledItems();
            }
            if (instance.ItemLevel < 0)
            {
                instance.Visibility = Visibility.Collapsed;
            }
            else if ((int)eventArgs.OldValue < 0)
            {
                instance.ClearValue(UIElement.VisibilityProperty);
            }
        }
    }
}
