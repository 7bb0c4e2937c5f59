namespace IccSyncCommon.Models
{
    /// <summary>
    /// A printer driver the ICC sync works with, the firmware range it accepts and the service its printers speak.
    /// </summary>
    public class DriverCompatible
    {
        public string DriverName { get; set; }
        public string MinVersion { get; set; }
        public string MaxVersion { get; set; }
        public DeviceModel ServiceVersion { get; set; }
    }
}
