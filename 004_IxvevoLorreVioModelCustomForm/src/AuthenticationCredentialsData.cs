/*
 * Plain data holder that pairs an authentication error code with user, project and account
 * identifiers, a billable flag, comments and a job token.
 */
namespace Ixvevo.LorreVio.Model.CustomForm
{
    public class AuthenticationCredentialsData
    {
        public AuthenticationErrorCode ErrorCode { get; set; }

        public string UserName { get; set; }

        public string ProjectId { get; set; }

        public string AccountId { get; set; }

        //Indicates if the current Job is billable or not
        public bool IsBillable { get; set; }

        public string Comments { get; set; }

        public string JobToken { get; set; }
    }
}
