/*
 * Named-pipe messaging contract. Start opens a named pipe, MessagesToSubscribe chooses the integer
 * ids to receive, and incoming messages arrive in InBox and through MessageRecieved. Outgoing
 * messages wait in OutBox until Send. Lifecycle changes move through Starting, Started, Stopping
 * and Stopped and are raised as StatusChanged.
 */
namespace Ixvevo.LorreVio.Common.Services
{
    using Ixvevo.LorreVio.Common.Managers;
    using Ixvevo.LorreVio.Common.Types.Messages;

    /// <summary>
    /// Plain sequential values, not flags: Starting is 3, so it cannot be tested as a combination
    /// of bits.
    /// </summary>
    public enum NamedPipesServicestatus
    {
        Stopped = 0x0000,
        Started = 0x0001,
        Stopping = 0x0002,
        Starting = 0x0003,
    }

    /// <summary>
    /// Message ids passed as integers to MessagesToSubscribe and EnqueueMessage.
    /// </summary>
    public enum ComLibMessageCodes
    {
        eReceiveJobToken = 1,
        eReceiveUserName = 2,
        eReceiveProjectID = 3,
        eReceiveAccountID = 4,
        eReceiveComment = 5,
        eReceiveBillable = 6,
        eExitMessage = 9999
    }

    public delegate void NamedPipesStatusEventHandler(object sender, NamedPipesStatusEventsArgs e);

    public interface INamedPipesStatusEventsArgs
    {
        NamedPipesServicestatus Status { get; }
    }

    public delegate void NamedPipesMessageEventHandler(object sender, NamedPipesMessageEventsArgs e);

    public interface INamedPipesMessageEventsArgs
    {
        Message Message { get; }

        NamedPipesServicestatus Status { get; }
    }

    public interface INamedPipesService
    {
        event NamedPipesMessageEventHandler MessageRecieved;

        event NamedPipesStatusEventHandler StatusChanged;

        string NamedPipeName { get; }

        NamedPipesServicestatus Status { get; }

        IMessageQueueManager OutBox { get; }

        IMessageQueueManager InBox { get; }

        void Start(string namePipe);

        void MessagesToSubscribe(int[] msgIds);

        void Stop();

        void Send();

        void EnqueueMessage(int id, string message);

        Message DequeueMessage();

        void OnMessageRecived();

        void OnSatausChange();
    }
}
