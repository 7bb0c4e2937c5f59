/*
 * Declares how printer proxies are built from discovered printers and how a driver name maps to a
 * device model.
 */
using IccSyncCommon.Models;
using System.Collections.Generic;

namespace DevicesManager.Contracts
{
    public interface IPrinterProxyFactory
    {
        IEnumerable<PrinterProxy> GetProxyClientList();
        DeviceModel GetDeviceModel(string driver);
    }
}
