using System.Windows;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Window the client's dialogs derive from.
    /// </summary>
    public class AdvancedCustomWindow : Window
    {
    }
}
