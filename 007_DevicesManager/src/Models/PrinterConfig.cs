/*
 * Holds one discovered printer's settings. SetUri parses a URL into DeviceURI and leaves it null
 * when the URL is malformed, so callers must test the URI before using it.
 */
using System;

namespace DevicesManager.Models
{
    using System.Diagnostics.CodeAnalysis;
    using IPrintConfig = Contracts.IPrinterConfig;

    public class PrinterConfig : IPrintConfig
    {
        public string DeviceID { get; set; }
        public string PortString { get; set; }
        public string Url { get; set; }
        public Uri DeviceURI { get; private set; }
        public string DriverName { get; set; }

        public void SetUri(string url)
        {
            try
            {
                DeviceURI = new Uri(url);
            }
            catch (UriFormatException)
            {
                // A malformed URL gives null instead of an exception, so a later well-formedness
                // check drops this printer.
                DeviceURI = null;
            }
        }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            var did = String.Join(" ", "DeviceID", DeviceID);
            var port = String.Join(" ", "PortString", PortString);
            var url = String.Join(" ", "Url", Url);
            var drv = String.Join(" ", "DriverName", DriverName);
            // The extra "\n" element means the text starts with two line breaks before the four
            // labelled fields.
            return String.Join("\n", "\n", did, port, url, drv);
        }
    }
}
