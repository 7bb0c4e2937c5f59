using System.Collections.Generic;
using Ixvevo.LorreVio.Common.Types.Messages;

namespace Ixvevo.LorreVio.Common.Managers
{
    /// <summary>
    /// First-in first-out queue of pipe messages, safe to fill and empty from several threads.
    /// </summary>
    public class MessageQueueManager : IMessageQueueManager
    {
        private readonly Queue<Message> m_queue = new Queue<Message>();

        /// <summary>
        /// Setting a smaller count drops the oldest messages.
        /// </summary>
        public int Count
        {
            get { lock (m_queue) { return m_queue.Count; } }
            set { lock (m_queue) { while (m_queue.Count > value) { m_queue.Dequeue(); } } }
        }

        public void EnqueueFromString(int id, string message)
        {
            AddQueue(new Message(id, message));
        }

        /// <summary>
        /// Returns the oldest message, or null when the queue is empty.
        /// </summary>
        public Message RemoveQueue()
        {
            lock (m_queue)
            {
                return m_queue.Count > 0 ? m_queue.Dequeue() : null;
            }
        }

        public void AddQueue(Message message)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(message);
            }
        }
    }
}
