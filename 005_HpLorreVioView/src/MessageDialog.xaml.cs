namespace Hp.LorreVio.View
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog
    {
        /// <summary>
        /// Builds the named buttons and text block declared in the XAML; they exist only after this
        /// call.
        /// </summary>
        public MessageDialog()
        {
            InitializeComponent();
        }
    }
}
