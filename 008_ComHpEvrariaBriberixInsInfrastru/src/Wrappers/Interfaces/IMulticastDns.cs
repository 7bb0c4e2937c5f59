/*
 * An mDNS listener that can be started and stopped, with one replaceable callback for received
 * messages.
 */
using Makaretu.Dns;
using System;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Wrappers.Interfaces
{
    public interface IMulticastDns
    {
        void Start();

        void Stop();

        void SetMessageCallback(Action<MessageEventArgs> messageAction);

        void ClearMessageCallback();
    }
}
