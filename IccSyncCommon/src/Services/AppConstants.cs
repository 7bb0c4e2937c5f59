using System.Collections.Generic;
using IccSyncCommon.Models;

namespace IccSyncCommon.Services
{
    /// <summary>
    /// Settings of the ICC sync, bound as options.
    /// </summary>
    public class AppConstants
    {
        /// <summary>Scheme put before a printer host, e.g. "http://".</summary>
        public string UrlPathShort { get; set; }

        /// <summary>Put after the printer host for its paper-management service, e.g. ":8085".</summary>
        public string PaperManagemetWebServicePort { get; set; }

        /// <summary>Put after the printer host for its identification page.</summary>
        public string IdentificationUrl { get; set; }

        /// <summary>Milliseconds.</summary>
        public int WebserviceTimeOut { get; set; }

        public bool FrwCheckActivated { get; set; }

        public List<DriverCompatible> DriversCompatible { get; set; } = new();
    }
}
