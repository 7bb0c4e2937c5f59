/*
 * Defines the authentication result codes, each with a fixed integer value and Success as zero,
 * and a response that carries one code with an interaction form and a credentials object.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixvevo.LorreVio.Model.CustomForm
{
    public enum AuthenticationErrorCode
    {
        Success = 0,
        UserInteractionNeeded = 1,
        IllegalParameters = 2,
        InvalidCredentials = 3,
        CanceledByUser = 4,
        UnknownError = 5,
        MachineNotConfigured = 6,
    }

    public class AuthenticationResponseData
    {
        public AuthenticationErrorCode ErrorCode { get; set; }

        public InteractionForm CustomForm { get; set; }

        public AuthenticationCredentialsData Credentials { get; set; }
    }
}
