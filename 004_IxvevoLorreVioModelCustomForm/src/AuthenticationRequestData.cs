/*
 * Plain data holder carrying a credentials string alongside a plain credentials string.
 */
namespace Ixvevo.LorreVio.Model.CustomForm
{
    public class AuthenticationRequestData
    {
        public string Credentials { get; set; }

        public string PlainCredentials { get; set; }
    }
}
