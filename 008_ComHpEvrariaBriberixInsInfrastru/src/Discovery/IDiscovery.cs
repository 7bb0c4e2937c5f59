/*
 * Contract for one discovery pass that reports each printer it finds through a replaceable
 * PrinterEventArgs callback.
 */
using System;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    public interface IDiscovery
    {
        void RunDiscovery(int milliseconds = 5000, int retryNumber = 1, string ip = "");

        void SetPrinterDiscovered(Action<PrinterEventArgs> printerAction);

        void ClearPrinterDiscovered();
    }
}
