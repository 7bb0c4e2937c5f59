using IccSyncCommon.Models;
using IccSyncCommon.Services;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace DevicesManager.Services
{
    using Extensions = IccSyncCommon.Utilities.Extensions;
    using LogCategory = Contracts.IFrwCheckService;

    public class FrwCheckService : Contracts.IFrwCheckService
    {
        /// <summary>
        /// Marks firmware that is unknown or unreadable. As the lowest possible Version, it passes
        /// only a range whose minimum is also 0.0.0.0.
        /// </summary>
        private const string INCOMP_VERSION = "0.0.0.0";

        private readonly AppConstants m_constants;
        private readonly IHttpClientFactory m_httpClientFactory;

        private readonly Microsoft.Extensions.Logging.ILogger<LogCategory> m_logger;

        public FrwCheckService(Microsoft.Extensions.Logging.ILogger<LogCategory> logger,
            Microsoft.Extensions.Options.IOptions<AppConstants> constants,
            IHttpClientFactory httpClientFactory)
        {
            m_logger = logger;
            m_constants = constants.Value;
            m_httpClientFactory = httpClientFactory;
        }

        public Version ToVersion(string frw)
        {
            // Empty input maps to the sentinel. Otherwise ToFrwString removes any text before the
            // first digit, so "V1_2_3" becomes "1.2.3".
            if (string.IsNullOrEmpty(frw))
            {
                return new Version(INCOMP_VERSION);
            }
            return new Version(ToFrwString(frw));
        }

        public DriverCompatible GetDrvCompat(string driverName)
        {
            if (string.IsNullOrEmpty(driverName))
            {
                return null;
            }
            // DriverName is matched exactly and case-sensitively, and the first entry wins when
            // names repeat. Null means the driver is not configured.
            return m_constants.DriversCompatible.FirstOrDefault(d => d.DriverName.Equals(driverName));
        }

        public bool IsCompatible(string driver, Uri printerUri)
        {
            // The URI is checked before the feature flag, so a malformed URI is rejected even when
            // firmware checking is off.
            if (!Uri.IsWellFormedUriString(printerUri.AbsoluteUri, UriKind.RelativeOrAbsolute))
            {
                return false;
            }
            if (!m_constants.FrwCheckActivated)
            {
                return true;
            }
            var fmwVersion = GetFmwVersion(printerUri);
            return IsVersionInRange(driver, fmwVersion);
        }

        private bool IsVersionInRange(string driverName, Version version)
        {
            if (version is null || string.IsNullOrEmpty(driverName))
            {
                return false;
            }
            var driverCompatible = GetDrvCompat(driverName);
            if (driverCompatible is null)
            {
                return false;
            }
            var drivMinVersion = ToVersion(driverCompatible.MinVersion);
            var drivMaxVersion = ToVersion(driverCompatible.MaxVersion);
            // Both bounds are inclusive. With Min "1.0" and Max "2.5", version 2.5 passes and
            // 2.5.1 fails, because a missing build component sorts lower.
            var isInRange = version.CompareTo(drivMinVersion) >= 0 && version.CompareTo(drivMaxVersion) <= 0;
            // The sentinel means the firmware could not be read, so only versions that were really
            // read and fall out of range log a warning.
            if (!version.Equals(new Version(INCOMP_VERSION)) && !isInRange)
            {
                m_logger.LogWarning($"Current_v {version}, " +
                    $"Min_v {ToVersion(driverCompatible.MinVersion)} " +
                    $"Max_v:{ToVersion(driverCompatible.MaxVersion)}");
            }
            return isInRange;
        }

        private Version GetFmwVersion(Uri printerUri)
        {
            Version resVersion = new(INCOMP_VERSION);
            string printerFrw = string.Empty;
            try
            {
                var identHostUri = GetIdentHostUri(printerUri);
                // .Result blocks until the fetch ends. The async method catches its own errors and
                // returns the sentinel, and this catch also covers any ToVersion failure.
                printerFrw = GetPrinterIdentificationRelName(identHostUri).Result;
                resVersion = ToVersion(printerFrw);
            }
            catch (Exception)
            {
                // printerFrw is still empty when the failure happens before the fetch returns.
                m_logger.LogError($"Something wrong retrieving Firmware version from printer {printerFrw}");
            }
            return resVersion;
        }

        private string ToFrwString(string frw)
        {
            var res = INCOMP_VERSION;
            try
            {
                frw = Regex.Replace(frw, "_", ".");
                // With no digit present, FirstOrDefault gives '\0', and IndexOf then finds
                // nothing, so "abc" yields the sentinel.
                char firstDigit = frw.Where(d => char.IsDigit(d)).FirstOrDefault();
                int index = frw.IndexOf(firstDigit);
                // Everything from the first digit to the end is kept, including any trailing text.
                res = index >= 0 ? frw.Substring(index, frw.Length - index) : INCOMP_VERSION;
            }
            catch (Exception)
            {
                m_logger.LogError($"Invalid retrieved Firmware string");
            }
            return res;
        }

        private Uri GetIdentHostUri(Uri printerUri)
        {
            // Combines UrlPathShort, the printer's host and IdentificationUrl. The port and path
            // of printerUri are dropped.
            return new Uri(m_constants.UrlPathShort + printerUri.Host + m_constants.IdentificationUrl);
        }

        private async Task<string> GetPrinterIdentificationRelName(Uri identUri)
        {
            var result = INCOMP_VERSION;
            try
            {
                // Each fetch sets the named client's timeout from WebserviceTimeOut, in
                // milliseconds.
                var client = m_httpClientFactory.CreateClient("HttpClientWithSSLUntrusted");
                client.Timeout = TimeSpan.FromMilliseconds(m_constants.WebserviceTimeOut);

                var taskString = await client.GetStringAsync(identUri);

                // The text that GetFrwValue extracts from the response becomes the firmware string
                // for ToVersion.
                result = Extensions.GetFrwValue(taskString);
            }
            catch (HttpRequestException ex)
            {
                // HTTP errors log only the inner exception's message, or an empty string. Other
                // errors log the address. Both return the sentinel.
                m_logger.LogError($"{ex.InnerException?.Message ?? ""}");
            }
            catch (Exception)
            {
                m_logger.LogWarning($"Printer not reachable at {identUri.AbsoluteUri}");
            }
            return result;
        }
    }
}
