namespace Hp.LorreVio.View
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog
    {
        /// <summary>
        /// Builds the content panel declared in the XAML; it exists only after this call.
        /// </summary>
        public ProgressDialog()
        {
            InitializeComponent();
        }
    }
}
