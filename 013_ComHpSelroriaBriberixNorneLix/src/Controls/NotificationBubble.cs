using System.Windows;
using System.Windows.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Small bubble over a button's image showing its Content (for example a count); hidden while
    /// Content is null.
    /// </summary>
    public class NotificationBubble : ContentControl
    {
        static NotificationBubble()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NotificationBubble), new FrameworkPropertyMetadata(typeof(NotificationBubble)));
        }
    }
}
