namespace Ixvevo.LorreVio.Common.Types.Messages
{
    /// <summary>
    /// One pipe message: a numeric id (see ComLibMessageCodes) and its text.
    /// </summary>
    public class Message
    {
        public Message(int id, string content)
        {
            Id = id;
            Content = content;
        }

        public int Id { get; }

        public string Content { get; }
    }
}
