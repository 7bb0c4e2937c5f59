using System;

namespace Ixvevo.LorreVio.AppServices.Types
{
    /// <summary>
    /// Represents the configuration server for a GALDAVEL environment and whether the printer is in GALDAVEL mode.
    /// </summary>
    public class GaldavelStatusResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GaldavelStatusResponse"/> class.
        /// </summary>
        /// <param name="isPrinterInGaldavelMode">If printer is in Galdavel Mode</param>
        /// <param name="configurationServerUrl">Configuration Server Url for Provisioning</param>
        /// <param name="configurationSetId">Configuration Set Id</param>
        /// <param name="gracefulFailover">Graceful Failover</param>
        public GaldavelStatusResponse(bool isPrinterInGaldavelMode, Uri configurationServerUrl, string configurationSetId, bool gracefulFailover)
        {
            // Values are stored as passed with no checks, so a null configurationServerUrl or
            // configurationSetId is kept as null.
            this.IsPrinterInGaldavelMode = isPrinterInGaldavelMode;
            // The URL is not checked against IsPrinterInGaldavelMode, so it may be set even when
            // the printer is not in Galdavel mode.
            this.ConfigurationServerUrl = configurationServerUrl;
            this.ConfigurationSetId = configurationSetId;
            // GracefulFailover is kept as given, and all four properties stay settable so callers
            // can change them after construction.
            this.GracefulFailover = gracefulFailover;
        }

        /// <summary>
        /// Gets or sets if printer is in Galdavel Mode.
        /// </summary>
        /// <value>
        /// The is printer in Galdavel mode.
        /// </value>
        public bool IsPrinterInGaldavelMode { get; set; }

        /// <summary>
        /// Gets or sets the CS url.
        /// </summary>
        /// <value>
        /// The configuration server URL.
        /// </value>
        public Uri ConfigurationServerUrl { get; set; }

        /// <summary>
        /// Gets or sets the config setid.
        /// </summary>
        /// <value>
        /// The config setid.
        /// </value>
        public string ConfigurationSetId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [graceful failover].
        /// </summary>
        /// <value>
        /// <c>true</c> if [graceful failover]; otherwise, <c>false</c>.
        /// </value>
        public bool GracefulFailover { get; set; }
    }
}
