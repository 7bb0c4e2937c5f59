/*
 * Event data for the named pipe service. One class carries a status change; the other carries a
 * received message together with a status. Both are read-only after construction.
 */
using System;
using Ixvevo.LorreVio.Common.Types.Messages;

namespace Ixvevo.LorreVio.Common.Services
{
    public class NamedPipesStatusEventsArgs : EventArgs, INamedPipesStatusEventsArgs
    {
        public NamedPipesStatusEventsArgs(NamedPipesServicestatus status)
        {
            Status = status;
        }

        public NamedPipesServicestatus Status { get; }
    }

    public class NamedPipesMessageEventsArgs : EventArgs, INamedPipesMessageEventsArgs
    {
        public NamedPipesMessageEventsArgs(Message message, NamedPipesServicestatus status)
        {
            Message = message;
            Status = status;
        }

        public Message Message { get; }

        public NamedPipesServicestatus Status { get; }
    }
}
