namespace Ixvevo.LorreVio.Common.Services
{
    /// <summary>
    /// Ids of the job data the client sends to its caller over the pipe, as ComLibMessageCodes numbers them.
    /// </summary>
    public static class NotificationType
    {
        public const int JobToken = (int)ComLibMessageCodes.eReceiveJobToken;
        public const int UserName = (int)ComLibMessageCodes.eReceiveUserName;
        public const int ProjectId = (int)ComLibMessageCodes.eReceiveProjectID;
        public const int AccountId = (int)ComLibMessageCodes.eReceiveAccountID;
        public const int Comment = (int)ComLibMessageCodes.eReceiveComment;
        public const int IsBillable = (int)ComLibMessageCodes.eReceiveBillable;
    }
}
