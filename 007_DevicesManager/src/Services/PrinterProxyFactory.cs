/*
 * Turns discovered printers into PrinterProxy entries. Each printer is kept only if it passes
 * three filters in order: its driver maps to a known device model, its DeviceURI is well formed,
 * and the firmware check accepts it. The list is built lazily, so WMI discovery, HTTP firmware
 * requests and logging all happen as the caller enumerates.
 */
using IccSyncCommon.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace DevicesManager.Services
{
    using LogCategory = Contracts.IPrinterProxyFactory;

    public class PrinterProxyFactory : Contracts.IPrinterProxyFactory
    {
        private readonly Microsoft.Extensions.Logging.ILogger<LogCategory> m_logger;
        private readonly Contracts.IPrinterDiscoverService m_printerDiscoverService;
        private readonly Contracts.IFrwCheckService m_frwCheckService;

        public PrinterProxyFactory(Microsoft.Extensions.Logging.ILogger<LogCategory> logger,
            Contracts.IPrinterDiscoverService printerDiscoverService,
            Contracts.IFrwCheckService frwCheckService)
        {
            m_logger = logger;
            m_printerDiscoverService = printerDiscoverService;
            m_frwCheckService = frwCheckService;
        }

        public IEnumerable<PrinterProxy> GetProxyClientList()
        {
            foreach (var printer in m_printerDiscoverService.GetPrinters())
            {
                var deviceModel = GetDeviceModel(printer.DriverName);
                // The cheap configuration lookup runs first. The firmware check may make an HTTP
                // request, so it runs last.
                if (deviceModel.Equals(DeviceModel.DCPModelUnknown))
                {
                    continue;
                }
                // A null DeviceURI, left by a malformed URL, passes null here, which
                // IsWellFormedUriString reports as not well formed.
                if (!Uri.IsWellFormedUriString(printer.DeviceURI?.AbsoluteUri, UriKind.RelativeOrAbsolute))
                {
                    continue;
                }
                if (!m_frwCheckService.IsCompatible(printer.DriverName, printer.DeviceURI))
                {
                    continue;
                }

                m_logger.LogInformation($"{printer.DeviceURI?.AbsoluteUri} <-- Created channel {deviceModel} at {DateTime.Now}");
                yield return new PrinterProxy { QueueName = printer.DeviceID, ProxyUri = printer.DeviceURI, DeviceModel = deviceModel };
            }
        }

        public DeviceModel GetDeviceModel(string driver)
        {
            // An empty driver, or one missing from DriversCompatible, maps to DCPModelUnknown.
            // Otherwise the matching entry's ServiceVersion is the model.
            return !string.IsNullOrEmpty(driver) ?
                m_frwCheckService.GetDrvCompat(driver)?.ServiceVersion ?? DeviceModel.DCPModelUnknown :
                DeviceModel.DCPModelUnknown;
        }
    }
}
