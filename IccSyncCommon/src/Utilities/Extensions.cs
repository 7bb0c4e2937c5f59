using System.Linq;
using System.Xml.Linq;

namespace IccSyncCommon.Utilities
{
    public static class Extensions
    {
        /// <summary>
        /// The firmware release on a printer's identification page
        /// (&lt;Identification&gt;&lt;FirmwareRelease&gt;...&lt;/FirmwareRelease&gt;&lt;/Identification&gt;); empty when absent.
        /// </summary>
        public static string GetFrwValue(string identification)
        {
            return XDocument.Parse(identification).Descendants().FirstOrDefault(e => e.Name.LocalName == "FirmwareRelease")?.Value ?? string.Empty;
        }
    }
}
