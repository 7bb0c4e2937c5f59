using System;

namespace IccSyncCommon.Models
{
    /// <summary>
    /// A local print queue and the address of its printer's paper-management service.
    /// </summary>
    public class PrinterProxy
    {
        public string QueueName { get; set; }
        public Uri ProxyUri { get; set; }
        public DeviceModel DeviceModel { get; set; }
    }
}
