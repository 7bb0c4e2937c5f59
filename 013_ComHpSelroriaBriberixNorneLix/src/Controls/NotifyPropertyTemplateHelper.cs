namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Helper class for notification templates.
    /// </summary>
    public class NotifyPropertyTemplateHelper : Freezable
    {
        /// <summary>
        /// Identifies the <see cref="BindingSource" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty BindingSourceProperty = DependencyProperty.Register("BindingSource", typeof(INotifyPropertyChanged), typeof(NotifyPropertyTemplateHelper));

        /// <summary>
        /// Identifies the <see cref="TargetProperty" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register("TargetProperty", typeof(string), typeof(NotifyPropertyTemplateHelper));

        /// <summary>
        /// Identifies the <see cref="BindToParent" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty BindToParentProperty = DependencyProperty.Register("BindToParent", typeof(bool), typeof(NotifyPropertyTemplateHelper));

        /// <summary>
        /// Identifies the <see cref="StartupLocation" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartupLocationProperty = DependencyProperty.Register("StartupLocation", typeof(ModalWindowStartupLocation), typeof(NotifyPropertyTemplateHelper), new FrameworkPropertyMetadata(ModalWindowStartupLocation.Center));

        /// <summary>
        /// Identifies the <see cref="StartupLocationVerticalOffset" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartupLocationVerticalOffsetProperty = DependencyProperty.Register("StartupLocationVerticalOffset", typeof(double), typeof(NotifyPropertyTemplateHelper), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="StartupLocationHorizontalOffset" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartupLocationHorizontalOffsetProperty = DependencyProperty.Register("StartupLocationHorizontalOffset", typeof(double), typeof(NotifyPropertyTemplateHelper), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="KeepStartupLocation" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty KeepStartupLocationProperty = DependencyProperty.Register("KeepStartupLocation", typeof(bool), typeof(NotifyPropertyTemplateHelper), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="AllowHeaderDrag" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowHeaderDragProperty = DependencyProperty.Register("AllowHeaderDrag", typeof(bool), typeof(NotifyPropertyTemplateHelper), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyTemplateHelper" /> class.
        /// </summary>
        public NotifyPropertyTemplateHelper()
        {
            // CloseKey is a plain CLR property with no metadata default. Key.None is assigned here
            // so the helper has no close key until one is set.
            this.CloseKey = Key.None;
        }

        /// <summary>
        /// Gets or sets binding source.
        /// </summary>
        public INotifyPropertyChanged BindingSource
        {
            // This defaults to null, since the property was registered without metadata.
            get { return (INotifyPropertyChanged)GetValue(BindingSourceProperty); }
            set { SetValue(BindingSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets target property.
        /// </summary>
        public string TargetProperty
        {
            get { return (string)GetValue(TargetPropertyProperty); }
            set { SetValue(TargetPropertyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is bound to parent.
        /// </summary>
        public bool BindToParent
        {
            // This is registered without metadata, so it defaults to false.
            get { return (bool)GetValue(BindToParentProperty); }
            set { SetValue(BindToParentProperty, value); }
        }

        /// <summary>
        /// Gets or sets modal window startup location.
        /// </summary>
        public ModalWindowStartupLocation StartupLocation
        {
            // This defaults to Center, which is also the enum's zero member.
            get { return (ModalWindowStartupLocation)GetValue(StartupLocationProperty); }
            set { SetValue(StartupLocationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the modal window vertical offset.
        /// </summary>
        public double StartupLocationVerticalOffset
        {
            // Both offsets default to 0.0. Metadata defaults must match the property type exactly,
            // so an int 0 there would make registration throw.
            get { return (double)GetValue(StartupLocationVerticalOffsetProperty); }
            set { SetValue(StartupLocationVerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the modal window horizontal offset.
        /// </summary>
        public double StartupLocationHorizontalOffset
        {
            get { return (double)GetValue(StartupLocationHorizontalOffsetProperty); }
            set { SetValue(StartupLocationHorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the startup location (top/left) must not be overridden by the
        /// engine (<see cref="ModalWindow.SizeToContent" />).
        /// </summary>
        public bool KeepStartupLocation
        {
            // This defaults to false.
            get { return (bool)GetValue(KeepStartupLocationProperty); }
            set { SetValue(KeepStartupLocationProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the header drag must be allowed.
        /// </summary>
        public bool AllowHeaderDrag
        {
            // Unlike the other flags, this defaults to true, so header drag is allowed unless
            // turned off.
            get { return (bool)GetValue(AllowHeaderDragProperty); }
            set { SetValue(AllowHeaderDragProperty, value); }
        }

        /// <summary>
        /// Gets or sets notification <see cref="DataTemplate" />s.
        /// </summary>
        public DataTemplate DataTemplate { get; set; }

        /// <summary>
        /// Gets or sets close key.
        /// </summary>
        public Key CloseKey { get; set; }

        /// <summary>
        /// Creates the instance core.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable needs this factory to clone or freeze the helper. Clones copy only the
            // dependency properties registered above. DataTemplate and CloseKey are plain
            // properties, so a copy starts with a null template and Key.None. Deriving from
            // Freezable also lets the helper, when placed in a FreezableCollection, take its
            // owner's inheritance context, so XAML bindings on its dependency properties can
            // resolve.
            return new NotifyPropertyTemplateHelper();
        }
    }
}
