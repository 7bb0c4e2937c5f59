namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Collection class for <see cref="NotifyPropertyTemplateHelper" />.
    /// </summary>
    public class NotifyPropertyTemplateHelperCollection : System.Windows.FreezableCollection<NotifyPropertyTemplateHelper>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyTemplateHelperCollection" /> class.
        /// </summary>
        public NotifyPropertyTemplateHelperCollection()
        {
        }
    }
}
