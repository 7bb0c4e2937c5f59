using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Tab control used as a menu, with extra content at the right end of its tab strip.
    /// </summary>
    public class MenuTabControl : TabControl
    {
        public static readonly DependencyProperty RightContentProperty = DependencyProperty.Register("RightContent", typeof(object), typeof(MenuTabControl));

        static MenuTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuTabControl), new FrameworkPropertyMetadata(typeof(MenuTabControl)));
        }

        public object RightContent
        {
            get { return GetValue(RightContentProperty); }
            set { SetValue(RightContentProperty, value); }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new MenuTabControlAutomationPeer(this);
        }
    }
}
