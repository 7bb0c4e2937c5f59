namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
	/// Zoom In/Zoom Out Menu.
	/// </summary>
    public class ZoomMenuControl : Control
    {
        /// <summary>
        /// Initializes static members of the <see cref="ZoomMenuControl" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static ZoomMenuControl()
        {
            // Pointing the default style key at this type makes WPF load the theme style keyed by
            // ZoomMenuControl; without it the bare Control style applies and no template renders.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomMenuControl), new FrameworkPropertyMetadata(typeof(ZoomMenuControl)));
        }
    }
}
