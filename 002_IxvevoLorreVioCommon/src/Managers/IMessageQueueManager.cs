/*
 * Queue of Message items: enqueue raw text under an id, dequeue and count.
 */
using Ixvevo.LorreVio.Common.Types.Messages;

namespace Ixvevo.LorreVio.Common.Managers
{
    public interface IMessageQueueManager
    {
        int Count { get; set; }

        void EnqueueFromString(int id, string message);

        Message RemoveQueue();

        void AddQueue(Message message);
    }
}
