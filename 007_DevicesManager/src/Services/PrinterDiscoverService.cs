/*
 * Finds the local printers whose driver appears in DriversCompatible and builds a PrinterConfig
 * for each. GetWin32Printers queries Win32_Printer through the proxy and filters by driver name.
 * GetPrinters then looks up each match's TCP/IP port host address and builds the service URL from
 * it, the configured port suffix and the UrlPathShort prefix. Both methods are lazy iterators, so
 * the WMI queries run only as the caller enumerates.
 */
using IccSyncCommon.Services;
using DevicesManager.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace DevicesManager.Services
{
    using System.Diagnostics.CodeAnalysis;

    public class PrinterDiscoverService : Contracts.IPrinterDiscoverService
    {
        #region ManagementScope

        private const string mngScope = @"\\.\root\cimv2";
        private const string mngQueryTcpIp = "SELECT * FROM win32_tcpipprinterport";
        private const string mngQueryWin32Printers = "SELECT * FROM Win32_Printer";

        #endregion ManagementScope

        private readonly AppConstants m_constants;

        private readonly IManagementObjectSearcherProxy m_proxy;
        public PrinterDiscoverService(Microsoft.Extensions.Options.IOptions<AppConstants> constants, IManagementObjectSearcherProxy proxy)
        {
            m_constants = constants.Value;

            m_proxy = proxy;
        }
        public IEnumerable<PrinterConfig> GetPrinters()
        {
            foreach (var printer in GetWin32Printers())
            {
                var pConfig = m_proxy.GetPConfig(printer);
                // The TCP/IP port table is queried again for every printer. The trailing '/' is
                // removed so the port suffix can be appended directly.
                pConfig.Url = $"{GetIpPrinterUrl(pConfig.PortString)}".TrimEnd('/');
                var url = $"{pConfig.Url}{m_constants.PaperManagemetWebServicePort}";
                // The prefix is added only when the URL does not already contain it somewhere, so
                // it is never doubled.
                url = url.Contains(m_constants.UrlPathShort) ? url : m_constants.UrlPathShort + url;
                pConfig.SetUri(url);

                yield return pConfig;
            }
        }

        public IEnumerable<ManagementObject> GetWin32Printers()
        {
            ManagementScope scope = new(mngScope);
            ObjectQuery query = new(mngQueryWin32Printers);

            var collection = m_proxy.GetCollection(scope, query);
            // Matching against each configured driver name is exact and case-sensitive. The list
            // of names is rebuilt for every printer object.
            var compatiblePrinters = collection.Where(obj => m_constants.DriversCompatible.Select(d => d.DriverName).Contains(obj.Properties["DriverName"].Value.ToString()));

            foreach (var item in compatiblePrinters)
            {
                yield return item;
            }
        }

        [ExcludeFromCodeCoverage]
        public string GetIpPrinterUrl(string portname)
        {
            ManagementScope scope = new(mngScope);
            ObjectQuery query = new(mngQueryTcpIp);
            var objectCollection = m_proxy.GetCollection(scope, query);
            // With no TCP/IP ports, the empty result leaves GetPrinters with a URL made only of
            // the prefix and the port suffix.
            if (objectCollection.Count == 0)
            {
                return "";
            }
            try
            {
                // Returns the first non-empty HostAddress among ports whose Name exactly equals
                // portname. No match, or a WMI error while reading, gives an empty string.
                return objectCollection.Count == 0 ? string.Empty :
                    (
                    objectCollection.
                    Where(printer => printer.Properties["Name"].Value.ToString().Equals(portname)).
                    Select(col => col["HostAddress"].ToString())?.
                    FirstOrDefault(value => !string.IsNullOrEmpty(value)) ?? string.Empty
                    );
            }
            catch (ManagementException)
            {
                return string.Empty;
            }
        }
    }
}
