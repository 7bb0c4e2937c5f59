using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Ixvevo.LorreVio.Common.Managers
{
    /// <summary>
    /// Runs actions on the UI thread through the WPF Dispatcher handed to Initialize.
    /// </summary>
    public class UIDispatcherManager : IUIDispatcherManager
    {
        private Dispatcher m_dispatcher;

        /// <summary>
        /// Takes a Dispatcher, or the Dispatcher of a DispatcherObject such as a window.
        /// </summary>
        public void Initialize(object value)
        {
            m_dispatcher = value as Dispatcher ?? (value as DispatcherObject)?.Dispatcher;
        }

        public void FinalizeComponent()
        {
            m_dispatcher = null;
        }

        public DispatcherOperation BeginInvoke(Action action, DispatcherPriority priority = DispatcherPriority.Background)
        {
            return m_dispatcher.BeginInvoke(action, priority);
        }

        public void Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Background)
        {
            m_dispatcher.Invoke(action, priority);
        }

        public bool IsInitialized()
        {
            return m_dispatcher != null;
        }

        /// <summary>
        /// Runs the action on the UI thread and returns when it is done.
        /// </summary>
        public void WaitForUiAction(Action action, DispatcherPriority priority = DispatcherPriority.Background)
        {
            if (InUIThread())
            {
                action();
            }
            else
            {
                Invoke(action, priority);
            }
        }

        /// <summary>
        /// Queues the action behind the UI work already queued at the priority and waits until it ran.
        /// </summary>
        public void WaitForActionsInui(Action action, DispatcherPriority priority = DispatcherPriority.Background)
        {
            BeginInvoke(action, priority).Wait();
        }

        /// <summary>
        /// Empties the queue onto the UI thread, at most maxActionsPerInvoke actions per dispatcher call.
        /// </summary>
        public void DispatchActions(Queue<Action> queue, int maxActionsPerInvoke, DispatcherPriority priority = DispatcherPriority.Background)
        {
            while (queue.Count > 0)
            {
                var batch = new List<Action>();
                while (queue.Count > 0 && batch.Count < maxActionsPerInvoke)
                {
                    batch.Add(queue.Dequeue());
                }

                BeginInvoke(() => batch.ForEach(a => a()), priority);
            }
        }

        public bool InUIThread()
        {
            return m_dispatcher != null && m_dispatcher.CheckAccess();
        }
    }
}
