namespace Com.Hp.Evraria.Briberix.Ins.Presentation.Services
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Threading;
    using System.Windows;
    using Infrastructure.Services;

    /// <summary>
    ///     Service to localize strings
    /// </summary>
    public class LiteralStringLocatorService : ILiteralStringLocator
    {
        private bool initialized;

        private string currentUICulture = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="LiteralStringLocatorService"/> class.
        /// </summary>
        /// <param name="currentCulture">the current culture.</param>
        public LiteralStringLocatorService(string currentCulture)
        {
            // The culture name is only parsed on the first lookup, so an invalid name throws from
            // GetStringNames, not from here.
            this.currentUICulture = currentCulture;
        }

        /// <summary>
        ///     Returns the name contained on the file from the current language
        /// </summary>
        /// <param name="idValue">Identification name on the file</param>
        /// <returns>
        ///     <see cref="string" />
        ///     Information
        /// </returns>
        public string GetStringNames(string idValue)
        {
            string valueString = string.Empty;

            // Check for null application to determine
            // whether it is run from Test Code
            if (Application.Current != null)
            {
                // The lock makes the one-time setup run once. The UI culture is set only on the
                // thread that makes the first call.
                lock (this)
                {
                    if (!this.initialized)
                    {
                        // First access
                        Thread.CurrentThread.CurrentUICulture =
                            new CultureInfo(this.currentUICulture);
                        HPDIntegratedInstallerLogger.Logger.Debug("LiteralStringLocatorService.GetStringNames() --> CurrentUICulture: " + CultureInfo.CurrentUICulture);

                        // Merging the dictionaries later, after the version 3.5 of framework, it only keeps
                        // the lang files of XAMLs that are exist on the App dictionary, so it is necessary to put
                        // this files here to merge them.
                        ResourceDictionary dictionary = new ResourceDictionary
                            {
                                Source = new Uri("/Resources/LocStringDic.xaml", UriKind.Relative)
                            };

                        // Load the corresponding language from App dictionary
                        Application.Current.Resources.MergedDictionaries.Add(dictionary);
                        // Set only after the merge succeeds, so a failed merge is retried on the
                        // next call.
                        this.initialized = true;
                    }
                }

                try
                {
                    // This will retrieve the string for the current language
                    valueString = Application.Current.FindResource(idValue) as string;
                }
                catch (ResourceReferenceKeyNotFoundException)
                {
                    // A key is not defined on the all the localization file related to the application according it language.
                    HPDIntegratedInstallerLogger.Logger.Error("Key <" + idValue + "> not found!!! Return empty string");
                }
            }

            // Empty when there is no Application, as in tests, or when the key is missing. It is
            // null when the key maps to a resource that is not a string.
            return valueString;
        }
    }
}
