/*
 * Encrypts and decrypts strings; InitializeSeed prepares key material before first use.
 */
namespace Ixvevo.LorreVio.Common.Helpers.Serialize
{
    public interface ICryptographyService
    {
        void InitializeSeed();

        string Encrypt(string original);

        string Decrypt(string encrypted);
    }
}
