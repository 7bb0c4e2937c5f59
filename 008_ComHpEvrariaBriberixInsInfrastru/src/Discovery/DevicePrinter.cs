namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
    /// <summary>
    /// A printer found by discovery or read from the local print queues, as the wizard lists it.
    /// </summary>
    public class DevicePrinter
    {
        public bool IsSelected { get; set; }

        public string NameToDisplay { get; set; }

        /// <summary>The supported SKU name the printer was matched to; for a print queue, its name.</summary>
        public string Model { get; set; }

        public string HostName { get; set; }

        /// <summary>The port of a print queue or the device id of a USB printer.</summary>
        public string ConnectionString { get; set; }

        /// <summary>The address the printer answered from.</summary>
        public string NetworkConnection { get; set; }

        public string DriverName { get; set; }

        public ConnectionType InfoConnectionType { get; set; }
    }
}
