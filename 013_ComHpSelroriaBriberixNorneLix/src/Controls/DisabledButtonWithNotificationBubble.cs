using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Button control that handles NotificationBubble, with its own default style for the disabled appearance
    /// </summary>
    public class DisabledButtonWithNotificationBubble : ButtonWithNotificationBubble
    {
        //// In this case the static constructor is relevant to assign the new control's style with default template.

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static DisabledButtonWithNotificationBubble()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DisabledButtonWithNotificationBubble), new FrameworkPropertyMetadata(typeof(DisabledButtonWithNotificationBubble)));
        }

        /// <summary>
        /// Invoked whenever application code or internal processes call ApplyTemplate; positions the notification bubble.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // x becomes the top margin and y the left one, both negative, pulling the bubble up
            // and left over the image corner. With ImageWidth 20: top -10, left -15.
            var x = -(this.ImageWidth / 2d);
            var y = -(this.ImageWidth / 2d) - 5d; // Shifting the bubble to the left to make it visible

            // Null when the template has no PART_Bubble; the margin step is then skipped.
            this.NotificationBubble = this.GetTemplateChild("PART_Bubble") as NotificationBubble;
            if (this.NotificationBubble != null)
            {
                this.NotificationBubble.Margin = new Thickness(y, x, 0, 0);
            }
        }
    }
}
