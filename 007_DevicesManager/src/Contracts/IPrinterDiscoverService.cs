/*
 * Declares WMI-based printer discovery: raw Win32 printer objects, configured printers, and the
 * host address behind a port name.
 */
using DevicesManager.Models;
using System.Collections.Generic;
using System.Management;

namespace DevicesManager.Contracts
{
	public interface IPrinterDiscoverService
	{
		IEnumerable<PrinterConfig> GetPrinters();
		IEnumerable<ManagementObject> GetWin32Printers();
		string GetIpPrinterUrl(string portname);
	}
}
