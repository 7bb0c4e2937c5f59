/*
 * Contract for filling a caller-owned observable printer list from a timed, retried network
 * discovery, optionally aimed at one IP, with a settable supported-SKU list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    public interface IDiscoveryManager
    {
        void SetTargetPrinterIp(string ipAddress);

        void DiscoverPrintersByNet(int milliseconds, ObservableCollection<DevicePrinter> printers, int retriesNumber = 1);

        /// <summary>  Set list of supported printer SKUs.  </summary>
        void SetSupportedSKUsList(System.Collections.Generic.ICollection<string> supportedSKUsList);
    }
}
