using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Presentation.Interfaces;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    /// <summary>
    /// SplashScreenVM class
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Is necessary to instance.")]
    public class SplashScreenVM
    {
        #region Properties 
        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public static string ApplicationName
        {
            get { return "Driver and Software Installer"; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public static string Description
        {
            get
            {
                // Resolved through the service locator on every read, and the result is not
                // null-checked here, so the locator service must be registered before the splash
                // screen binds.
                return ServiceLocator.GetService<ILiteralStringLocator>().GetStringNames("litInstallerDescription");
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public static string Version
        {
            get
            {
                // Takes the version of the assembly holding this class, which may differ from the
                // entry executable's.
                Assembly currentApp = Assembly.GetExecutingAssembly();
                Version ver = currentApp.GetName().Version;

                if (currentApp.GetName().Version != null)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", ver.Major, ver.Minor);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the copyright.
        /// </summary>
        /// <value>
        /// The copyright.
        /// </value>
        public static string Copyright
        {
            // A fixed literal; it is not read from the assembly attributes.
            get { return "© Copyright 2024 Northwind Imaging Ltd."; }
        }
        #endregion

    }
}
