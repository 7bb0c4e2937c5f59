/*
 * Wraps a Makaretu ServiceDiscovery that exists only between Start and Stop. Start builds it for
 * IPv4 only, hooks both answers and queries, and asks for IPP and IPPS service instances. Messages
 * from IPv4 senders go to the single callback currently set. Stop unhooks and disposes the
 * instance, so a later Start can build a new one.
 */
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Wrappers.Interfaces;
using Makaretu.Dns;
using System;
using System.Net.Sockets;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Wrappers
{
    public class MulticastDns : IMulticastDns
    {

        #region FIELDS
        private ServiceDiscovery mDnsService;
        public EventHandler<PrinterEventArgs> printerDetected;
        private Action<MessageEventArgs> messageReceivedCallback;
        #endregion

        public MulticastDns() { }

        #region METHODS
        public void Start()
        {
            // Calling Start again while already running does nothing, and sends no new queries.
            if (mDnsService != null)
                return;

            mDnsService = new ServiceDiscovery();
            // Suppresses repeats of the same message, so each callback sees it once.
            mDnsService.Mdns.IgnoreDuplicateMessages = true;
            mDnsService.Mdns.UseIpv6 = false;
            mDnsService.Mdns.AnswerReceived += OnMessageReceived;
            // Queries from other hosts are forwarded as well, so the callback receives them too.
            mDnsService.Mdns.QueryReceived += OnMessageReceived;
            // ServiceDiscovery starts listening when created; starting again here opens the sockets
            // anew with the settings above, so it comes before the queries: answers reaching the
            // sockets it replaces would be lost.
            mDnsService.Mdns.Start();
            // These requests ask responders to answer by unicast instead of multicast.
            mDnsService.QueryUnicastServiceInstances(new DomainName("_ipp._tcp"));
            mDnsService.QueryUnicastServiceInstances(new DomainName("_ipps._tcp"));            
        }

        public void Stop()
        {
            if (mDnsService == null)
                return;

            // Handlers are detached before Stop and Dispose, so no callback fires during teardown.
            mDnsService.Mdns.AnswerReceived -= OnMessageReceived;
            mDnsService.Mdns.QueryReceived -= OnMessageReceived;
            mDnsService.Mdns.Stop();
            mDnsService.Dispose();
            // Clearing the field lets Stop be repeated harmlessly and lets Start create a fresh
            // instance.
            mDnsService = null;
        }

        public void SetMessageCallback(Action<MessageEventArgs> messageAction)
        {
            messageReceivedCallback = messageAction;
        }

        public void ClearMessageCallback()
        {
            messageReceivedCallback = null;
        }

        private void OnMessageReceived(object sender, MessageEventArgs e)
        {
            // Messages from non-IPv4 senders are dropped here.
            if (messageReceivedCallback != null && e.RemoteEndPoint.AddressFamily == AddressFamily.InterNetwork)
            {
                messageReceivedCallback(e);
            }
        }        
        #endregion
    }
}
