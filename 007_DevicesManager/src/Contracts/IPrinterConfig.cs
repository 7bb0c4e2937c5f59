/*
 * Describes a printer's device ID, driver, port and URL, plus a method that sets its URI.
 */
namespace DevicesManager.Contracts
{
    public interface IPrinterConfig
    {
        string DeviceID { get; set; }
        string DriverName { get; set; }
        string PortString { get; set; }
        string Url { get; set; }

        void SetUri(string url);
    }
}
