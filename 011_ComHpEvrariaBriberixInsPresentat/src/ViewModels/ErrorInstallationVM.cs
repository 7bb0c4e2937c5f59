using System;
using System.Diagnostics.CodeAnalysis;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    /// <summary>
    /// ErrorInstallationVM class
    /// </summary>
    [CLSCompliant(false)]

    public class ErrorInstallationVM : ViewModelBase
    {
        /// <summary>
        /// NavigationController data
        /// </summary>
        private INavigationController controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorInstallationVM"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public ErrorInstallationVM(INavigationController controller)
        {
            // The controller is stored but never read in this class.
            this.controller = controller;
        }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        public static string ApplicationName
        {
            // A fixed, unlocalized literal; the same text appears in the other view models and
            // must be changed in each.
            get
            {
                return "Driver and Software Installer";
            }
        }
    }
}
