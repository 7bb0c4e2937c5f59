/*
 * Code-behind for the installer's windows and wizard pages. Each constructor only calls
 * InitializeComponent, which loads the view's XAML, so its named elements, resources and bindings
 * exist once construction returns. DataContext is set afterwards by whoever creates the view.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Views
{
    using System.Windows;
    using System.Windows.Controls;

    // The views' code: each loads its XAML.
    public partial class WizardUpgradeInstallationView : Window
    {
        public WizardUpgradeInstallationView()
        {
            this.InitializeComponent();
        }
    }

    public partial class StartUpgradeInstallationPage : UserControl
    {
        public StartUpgradeInstallationPage()
        {
            this.InitializeComponent();
        }
    }

    public partial class ComponentsToUpgradePage : UserControl
    {
        public ComponentsToUpgradePage()
        {
            this.InitializeComponent();
        }
    }

    public partial class UpgradingComponentsPage : UserControl
    {
        public UpgradingComponentsPage()
        {
            this.InitializeComponent();
        }
    }

    public partial class FinishedUpgradePage : UserControl
    {
        public FinishedUpgradePage()
        {
            this.InitializeComponent();
        }
    }

    public partial class InstallerMessageBoxView : Window
    {
        /// <summary>
        /// InstallerNavigationController creates this view for each message and closes it through
        /// its view model's CloseMessageBoxForm event.
        /// </summary>
        public InstallerMessageBoxView()
        {
            this.InitializeComponent();
        }
    }

    public partial class SplashScreenView : Window
    {
        /// <summary>
        /// InstallerEntry shows this view first and closes it when the next window raises Loaded.
        /// </summary>
        public SplashScreenView()
        {
            this.InitializeComponent();
        }
    }

    public partial class LowerInstallationView : Window
    {
        public LowerInstallationView()
        {
            this.InitializeComponent();
        }
    }

    public partial class ErrorInstallationView : Window
    {
        public ErrorInstallationView()
        {
            this.InitializeComponent();
        }
    }
}
