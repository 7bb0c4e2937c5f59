using System.Windows;
using System.Windows.Controls;
using Ixvevo.LorreVio.ViewModel.CustomForm;

namespace Hp.LorreVio.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the cost-recovery window that ViewManager binds to MainWindowVM.
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A password box cannot be bound, so the field's text (restored credentials included) is put in on load.
        /// </summary>
        private void OnPasswordLoaded(object sender, RoutedEventArgs eventArgs)
        {
            var box = (PasswordBox)sender;
            box.Password = ((CustomFormFieldVM)box.DataContext).Text ?? string.Empty;
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs eventArgs)
        {
            var box = (PasswordBox)sender;
            ((CustomFormFieldVM)box.DataContext).Text = box.Password;
            ReportLimit(box, box.Password.Length, box.MaxLength);
        }

        private void OnFieldTextChanged(object sender, TextChangedEventArgs eventArgs)
        {
            var box = (TextBox)sender;
            ReportLimit(box, box.Text.Length, box.MaxLength);
        }

        /// <summary>
        /// Hands the field's limit command the limit once the text reaches it, and 0 (warning hidden) below it.
        /// </summary>
        private static void ReportLimit(FrameworkElement box, int length, int maxLength)
        {
            var field = box.DataContext as CustomFormFieldVM;
            if (field != null && field.CommandValidateLimitChar != null)
            {
                field.CommandValidateLimitChar.Execute(length >= maxLength ? maxLength : 0);
            }
        }
    }
}
