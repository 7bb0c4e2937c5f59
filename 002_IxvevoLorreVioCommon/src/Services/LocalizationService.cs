using System.Globalization;
using System.Resources;

namespace Ixvevo.LorreVio.Common.Services
{
    /// <summary>
    /// Reads the client's strings from Resources/Strings.resx (English); another culture's strings
    /// come from its satellite resources when they are shipped, else the English text is used.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private static readonly ResourceManager Strings =
            new ResourceManager("Ixvevo.LorreVio.Common.Resources.Strings", typeof(LocalizationService).Assembly);

        private CultureInfo m_culture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Culture name such as "en-US"; starts as the user's UI culture.
        /// </summary>
        public string CurrentLocale
        {
            get { return m_culture.Name; }
        }

        public void SetLocale(string locale)
        {
            m_culture = CultureInfo.GetCultureInfo(locale);
        }

        /// <summary>
        /// Returns the text for the key, or null when no strings hold the key.
        /// </summary>
        public string GetLocalization(string key)
        {
            return Strings.GetString(key, m_culture);
        }
    }
}
