/*
 * Holds the current locale and looks up localized strings by key.
 */
namespace Ixvevo.LorreVio.Common.Services
{
    public interface ILocalizationService
    {
        string CurrentLocale { get; }

        void SetLocale(string locale);

        string GetLocalization(string key);
    }
}
