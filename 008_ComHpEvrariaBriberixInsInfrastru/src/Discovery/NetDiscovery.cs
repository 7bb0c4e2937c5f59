/*
 * Finds printers by listening to mDNS traffic for a set number of rounds, each lasting the given
 * milliseconds. Every round registers MulticastActivity with the IMulticastDns wrapper, starts it,
 * waits, then stops it and clears the callback. A "ty=" model name is taken from each received
 * answer; only names containing HP, DESIGNJET or PAGEWIDE go to the caller's callback, together
 * with the sender's address, on the WPF dispatcher thread. The cancellation token can end the run
 * between rounds or during a wait. Messages that arrive while no printer callback is set are
 * dropped.
 */
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Wrappers.Interfaces;
using Makaretu.Dns;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    public class NetDiscovery : IDiscovery
    {
        #region FIELDS
        private IMulticastDns mDns;
        private CancellationToken Token;
        /// <summary>
        /// Recreated for every message, so it stops repeat callbacks for one sender only within
        /// that message's answers.
        /// </summary>
        private List<string> printers;
        private Action<PrinterEventArgs> printerDiscovered;        
        #endregion

        public NetDiscovery(IMulticastDns mdns, CancellationToken token)
        {
            mDns = mdns;
            Token = token;
        }


        #region METHODS
        /// <summary>
        /// Starts the appropriate service to discover nearby printers.
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <param name="retriesNumber"></param>
        /// <param name="ip"></param>
        public void RunDiscovery(int milliseconds = 10000, int retriesNumber = 3,string ip = "")
        {
            for (int i = 0; i < retriesNumber; i++)
            {
                if (Token.IsCancellationRequested)
                {
                    break;
                }

                // The callback is set before Start because Start sends the queries, and replies
                // that arrive before registration would not be forwarded.
                mDns.SetMessageCallback(new Action<MessageEventArgs>(MulticastActivity));
                mDns.Start();

                bool cancelled = false;
                try
                {
                    // When the token is cancelled the wait throws, and the catch turns that into a
                    // flag so the cleanup below still runs.
                    Task.Delay(milliseconds, Token).Wait();
                }
                catch
                {
                    cancelled = true;
                }

                // Runs on both the timeout path and the cancelled path, so the listener is always
                // stopped before the loop ends.
                mDns.Stop();
                mDns.ClearMessageCallback();

                if (cancelled)
                {
                    break;
                }
            }
        }


        public void SetPrinterDiscovered(Action<PrinterEventArgs> printerAction)
        {
            printerDiscovered = printerAction;
        }

        public void ClearPrinterDiscovered()
        {
            printerDiscovered = null;
        }


        #region validation
        /// <summary>
        /// MulticastActivity uses mDNS for printer discovery instead of SSDP
        /// </summary>
        /// <param name="msg">MDNS service registration record received</param>
        private void MulticastActivity(MessageEventArgs msg)
        {
            if (printerDiscovered == null)
                return;
            printers = new List<string>();

            string address;
            string modelname;
            foreach (var answer in msg.Message.Answers)
            {
                // The address belongs to the message's sender, so it is the same for every answer
                // in the loop. After one answer is reported, the Contains check skips the rest.
                address = msg.RemoteEndPoint.Address.ToString();
                HPDIntegratedInstallerLogger.Logger.Debug("Device IP detected: " + address + " --> ");
                if (!printers.Contains(address))
                {
                    // Takes the text between ty= and the next quote. For example, an answer
                    // containing "ty=HP Model 1" gives HP Model 1. An answer without that field
                    // gives an empty string and is skipped.
                    modelname = Regex.Match(answer.ToString(), @"\""ty=([^\""]+)\""")?.Groups[1]?.Value;
                    if (!string.IsNullOrEmpty(modelname))
                    {
                        HPDIntegratedInstallerLogger.Logger.Debug("Device IP detected: " + address + " --> MODELNAME:" + modelname);
                        // The check ignores case, and the return ends the whole message, not only
                        // this answer.
                        if (!modelname.ToUpper().Contains("HP") && !modelname.ToUpper().Contains("DESIGNJET") && !modelname.ToUpper().Contains("PAGEWIDE"))
                            return;
                        printers.Add(address);
                        // Invoke runs the callback on the UI thread and blocks the receiving
                        // thread until it finishes. It needs a running WPF Application.
                        System.Windows.Application.Current.Dispatcher.Invoke(() => printerDiscovered(new PrinterEventArgs(modelname, address)));
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
