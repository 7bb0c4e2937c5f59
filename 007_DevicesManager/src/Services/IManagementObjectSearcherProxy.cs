/*
 * Puts the WMI query and the mapping of a result object to a PrinterConfig behind one interface.
 */
using DevicesManager.Models;
using System.Collections.Generic;
using System.Management;

namespace DevicesManager.Services
{
    public interface IManagementObjectSearcherProxy
    {
        IList<ManagementObject> GetCollection(ManagementScope scope, ObjectQuery query);
        PrinterConfig GetPConfig(ManagementObject m);
    }
}
