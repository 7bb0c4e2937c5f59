using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Ixvevo.LorreVio.Common.Managers;
using Ixvevo.LorreVio.Common.Types.Messages;
using ManagedComLibrary;

namespace Ixvevo.LorreVio.Common.Services
{
    /// <summary>
    /// The named pipe to the program that started the client, carried by the native pipe library
    /// (ComLibrary). InBox holds the messages to send to that program, OutBox the ones received
    /// from it.
    /// </summary>
    public class NamedPipesService : INamedPipesService
    {
        private readonly object m_sendLock = new object();

        // Kept here so that the collector does not free a callback the native library still holds.
        private readonly List<ComLibrary.PipeCallback> m_callbacks = new List<ComLibrary.PipeCallback>();

        // Volatile: the exit paths busy-wait on Status from other threads.
        private volatile NamedPipesServicestatus m_status = NamedPipesServicestatus.Stopped;

        private Message m_lastReceived;

        public event NamedPipesMessageEventHandler MessageRecieved;

        public event NamedPipesStatusEventHandler StatusChanged;

        public string NamedPipeName { get; private set; }

        public NamedPipesServicestatus Status
        {
            get { return m_status; }
        }

        public IMessageQueueManager OutBox { get; } = new MessageQueueManager();

        public IMessageQueueManager InBox { get; } = new MessageQueueManager();

        public void Start(string namePipe)
        {
            NamedPipeName = namePipe;
            SetStatus(NamedPipesServicestatus.Starting);
            ComLibrary.StartPipe(namePipe);
            SetStatus(NamedPipesServicestatus.Started);
        }

        /// <summary>
        /// Each message received later with one of these ids is put in OutBox and raises
        /// MessageRecieved.
        /// </summary>
        public void MessagesToSubscribe(int[] msgIds)
        {
            foreach (int msgId in msgIds)
            {
                int id = msgId;
                ComLibrary.PipeCallback callback = content =>
                {
                    m_lastReceived = new Message(id, Marshal.PtrToStringAnsi(content));
                    OutBox.AddQueue(m_lastReceived);
                    OnMessageRecived();
                };
                m_callbacks.Add(callback);
                ComLibrary.RegisterForMessage(NamedPipeName, id, callback);
            }
        }

        /// <summary>
        /// Sends what is still queued, closes the pipe and ends in Stopped.
        /// </summary>
        public void Stop()
        {
            SetStatus(NamedPipesServicestatus.Stopping);
            Send();
            int result = ComLibrary.StopPipe(NamedPipeName);
            ServiceLocator.Get<ILoggerService>().Info("NAMED_PIPES: pipe " + NamedPipeName + " stopped (" + result + ").");
            SetStatus(NamedPipesServicestatus.Stopped);
        }

        /// <summary>
        /// Sends the queued messages in the order they were queued.
        /// </summary>
        public void Send()
        {
            lock (m_sendLock)
            {
                Message message;
                while ((message = InBox.RemoveQueue()) != null)
                {
                    string content = message.Content ?? string.Empty;
                    var result = ComLibrary.SendPipeMessage(NamedPipeName, message.Id, content, Encoding.UTF8.GetByteCount(content));
                    if (result != ComLibrary.MessageResult.OK)
                    {
                        ServiceLocator.Get<ILoggerService>().Error("NAMED_PIPES: message " + message.Id + " was not sent.");
                    }
                }
            }
        }

        public void EnqueueMessage(int id, string message)
        {
            InBox.EnqueueFromString(id, message);
        }

        public Message DequeueMessage()
        {
            return OutBox.RemoveQueue();
        }

        public void OnMessageRecived()
        {
            MessageRecieved?.Invoke(this, new NamedPipesMessageEventsArgs(m_lastReceived, m_status));
        }

        public void OnSatausChange()
        {
            StatusChanged?.Invoke(this, new NamedPipesStatusEventsArgs(m_status));
        }

        private void SetStatus(NamedPipesServicestatus status)
        {
            m_status = status;
            OnSatausChange();
        }
    }
}
