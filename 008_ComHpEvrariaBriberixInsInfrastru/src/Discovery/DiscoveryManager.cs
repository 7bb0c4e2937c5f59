using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    /// <summary>
    /// Lists printers for the installer wizard: on the network (mDNS, or IPP at one address) through
    /// its discovery, and the local print queues and USB printers from Windows (WMI). A found model is
    /// reported under the longest supported SKU name it contains; a printer matching none is left out.
    /// </summary>
    public class DiscoveryManager : IDiscoveryManager
    {
        // The same defaults as IDiscovery.RunDiscovery.
        private const int DefaultMilliseconds = 5000;
        private const int DefaultRetries = 1;

        private readonly IDiscovery discovery;
        private ICollection<string> supportedSKUsList;
        private string targetPrinterIp = string.Empty;

        public DiscoveryManager(IDiscovery discovery, ICollection<string> supportedSKUsList)
        {
            this.discovery = discovery;
            this.supportedSKUsList = supportedSKUsList;
        }

        public void SetTargetPrinterIp(string ipAddress)
        {
            targetPrinterIp = ipAddress ?? string.Empty;
        }

        public void SetSupportedSKUsList(ICollection<string> supportedSKUsList)
        {
            this.supportedSKUsList = supportedSKUsList;
        }

        /// <summary>
        /// Without a target address, printers announced on the network; with one, the printer there.
        /// A printer already in the collection (same address) is not added again.
        /// </summary>
        public void DiscoverPrintersByNet(int milliseconds, ObservableCollection<DevicePrinter> printers, int retriesNumber = 1)
        {
            bool byAddress = !string.IsNullOrEmpty(targetPrinterIp);
            discovery.SetPrinterDiscovered(found =>
            {
                string model = MatchSupportedSku(found.PrinterName);
                if (model != null && !printers.Any(p => p.NetworkConnection == found.IpAddress))
                {
                    printers.Add(new DevicePrinter
                    {
                        Model = model,
                        // "-" is the wizard's mark for no host name (mDNS gives only the address).
                        HostName = byAddress ? found.IpAddress : "-",
                        NetworkConnection = found.IpAddress,
                        InfoConnectionType = ConnectionType.Network
                    });
                }
            });

            try
            {
                discovery.RunDiscovery(milliseconds, retriesNumber, targetPrinterIp);
            }
            finally
            {
                discovery.ClearPrinterDiscovered();
            }
        }

        public ICollection<DevicePrinter> DiscoverPrintersByNet()
        {
            var printers = new ObservableCollection<DevicePrinter>();
            SetTargetPrinterIp(string.Empty);
            DiscoverPrintersByNet(DefaultMilliseconds, printers, DefaultRetries);
            return printers;
        }

        /// <summary>The printer at a host name or address, or null when none answers in time.</summary>
        public DevicePrinter DiscoverPrintersByIP(string hostOrIp)
        {
            if (string.IsNullOrWhiteSpace(hostOrIp))
                return null;

            var printers = new ObservableCollection<DevicePrinter>();
            SetTargetPrinterIp(hostOrIp.Trim());
            try
            {
                DiscoverPrintersByNet(DefaultMilliseconds, printers, DefaultRetries);
            }
            finally
            {
                SetTargetPrinterIp(string.Empty);
            }

            return printers.FirstOrDefault();
        }

        /// <summary>The local print queues; a queue on a USB port is a USB printer.</summary>
        public ICollection<DevicePrinter> DiscoverPrintersQueues()
        {
            var queues = new Collection<DevicePrinter>();
            using (var searcher = new ManagementObjectSearcher("SELECT Name, DriverName, PortName FROM Win32_Printer"))
            {
                foreach (ManagementBaseObject queue in searcher.Get())
                {
                    string port = Convert.ToString(queue["PortName"]);
                    queues.Add(new DevicePrinter
                    {
                        Model = Convert.ToString(queue["Name"]),
                        NameToDisplay = Convert.ToString(queue["Name"]),
                        DriverName = Convert.ToString(queue["DriverName"]),
                        ConnectionString = port,
                        InfoConnectionType = port.StartsWith("USB", StringComparison.OrdinalIgnoreCase) ? ConnectionType.USB : ConnectionType.Network
                    });
                }
            }

            return queues;
        }

        /// <summary>The printers plugged in over USB whose name holds a supported SKU.</summary>
        public ICollection<DevicePrinter> DiscoverPrintersByUsb()
        {
            var printers = new Collection<DevicePrinter>();
            using (var searcher = new ManagementObjectSearcher("SELECT Name, PNPDeviceID FROM Win32_PnPEntity WHERE PNPDeviceID LIKE 'USBPRINT%'"))
            {
                foreach (ManagementBaseObject device in searcher.Get())
                {
                    string model = MatchSupportedSku(Convert.ToString(device["Name"]));
                    if (model != null)
                        printers.Add(new DevicePrinter { Model = model, ConnectionString = Convert.ToString(device["PNPDeviceID"]), InfoConnectionType = ConnectionType.USB });
                }
            }

            return printers;
        }

        private string MatchSupportedSku(string model)
        {
            if (string.IsNullOrEmpty(model) || supportedSKUsList == null)
                return string.IsNullOrEmpty(model) ? null : model;

            return supportedSKUsList
                .Where(sku => !string.IsNullOrEmpty(sku) && model.IndexOf(sku, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderByDescending(sku => sku.Length)
                .FirstOrDefault();
        }
    }
}
