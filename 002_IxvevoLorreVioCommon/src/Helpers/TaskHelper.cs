using System;
using System.Threading.Tasks;

namespace Ixvevo.LorreVio.Common.Helpers
{
    public class TaskHelper : ITaskHelper
    {
        /// <summary>
        /// Runs the action on a thread-pool thread and returns at once.
        /// </summary>
        public void RunAsync(Action action)
        {
            Task.Run(action);
        }
    }
}
