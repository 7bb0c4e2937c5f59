/*
 * Sends each discovery run down one of two paths, chosen per call by whether an address is given:
 * a null or empty ip goes to the mDNS-based NetDiscovery, and any other value goes to
 * IppDiscovery. The printer callback is set on and cleared from both inner discoverers, so one
 * SetPrinterDiscovered call covers whichever path a later RunDiscovery takes.
 */
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Wrappers;
using SharpIpp;
using System;
using System.Threading;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    /// <summary>
    /// The installer's discovery: without an address it listens for printers on mDNS
    /// (NetDiscovery); with one it asks that address over IPP (IppDiscovery).
    /// </summary>
    public class TrinityDiscovery : IDiscovery
    {
        /// <summary>
        /// The mDNS path is built with CancellationToken.None, so no token from this class can end
        /// its listening early.
        /// </summary>
        private readonly IDiscovery netDiscovery = new NetDiscovery(new MulticastDns(), CancellationToken.None);
        private readonly IDiscovery ippDiscovery = new IppDiscovery(new SharpIppClient());

        public void RunDiscovery(int milliseconds = 5000, int retryNumber = 1, string ip = "")
        {
            // The default "" counts as no address, and the address is not passed to the mDNS path.
            if (string.IsNullOrEmpty(ip))
                netDiscovery.RunDiscovery(milliseconds, retryNumber);
            else
                ippDiscovery.RunDiscovery(milliseconds, retryNumber, ip);
        }

        public void SetPrinterDiscovered(Action<PrinterEventArgs> printerAction)
        {
            netDiscovery.SetPrinterDiscovered(printerAction);
            ippDiscovery.SetPrinterDiscovered(printerAction);
        }

        public void ClearPrinterDiscovered()
        {
            netDiscovery.ClearPrinterDiscovered();
            ippDiscovery.ClearPrinterDiscovered();
        }
    }
}
