/*
 * Runs WMI queries against the system and copies a Win32_Printer object's fields into a
 * PrinterConfig.
 */
using System.Linq;
using ManagementScope = System.Management.ManagementScope;
using ObjectQuery = System.Management.ObjectQuery;
using ManagementObject = System.Management.ManagementObject;
using ManagementObjectSearcher = System.Management.ManagementObjectSearcher;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using DevicesManager.Models;

namespace DevicesManager.Services
{
    [ExcludeFromCodeCoverage]
    public class ManagementObjectSearcherProxy : IManagementObjectSearcherProxy
    {
        public IList<ManagementObject> GetCollection(ManagementScope scope, ObjectQuery query)
        {
            // The results are copied into an immutable list, so callers can read Count and
            // enumerate it more than once.
            return (new ManagementObjectSearcher(scope, query).Get()).Cast<ManagementObject>().ToImmutableList();
        }

        public PrinterConfig GetPConfig(ManagementObject m)
        {
            // Only Name, PortName and DriverName are copied. The caller fills in Url and
            // DeviceURI.
            return new PrinterConfig()
            {
                DeviceID = m.Properties["Name"].Value.ToString(),
                PortString = m.Properties["PortName"].Value.ToString(),
                DriverName = m.Properties["DriverName"].Value.ToString()
            };
        }
    }
}
