/*
 * Declares saving credential text to a file path and restoring it, each with an encryption flag.
 */
namespace Ixvevo.LorreVio.AppServices.Services
{
    public interface ICredentialsService
    {
        bool SaveCredentials(string objectToSerialize, string filePath, bool isNecessaryEncrypt);

        string RestoreCredentials(string filePath, bool isNecessaryDecrypt);
    }
}
