using System.Windows;
using System.Windows.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Button whose content is an image of width ImageWidth, with a NotificationBubble at the
    /// image's corner; the bubble is the template part that a derived control hands in.
    /// </summary>
    public class ButtonWithNotificationBubble : Button
    {
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(ButtonWithNotificationBubble), new FrameworkPropertyMetadata(20d));

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        /// <summary>
        /// The bubble of the applied template; its Content is the notification shown.
        /// </summary>
        public NotificationBubble NotificationBubble { get; set; }
    }
}
