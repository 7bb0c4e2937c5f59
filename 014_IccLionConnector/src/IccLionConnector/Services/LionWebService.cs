/*
 * Fetches ICC profile data from a printer's paper-management service, taking a fresh channel from
 * the factory on each call. Both methods reject missing arguments before sending anything, and
 * return the service's payload only when its outcome is OK. On any other outcome, or a caught
 * connection failure, they log a warning and return an empty array, so callers read empty as no
 * data.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using IccLionConnector.Contracts;
using IccLionConnector.Converters;
using IccSyncCommon.Contracts;
using IccSyncCommonModels.Models;
using Microsoft.Extensions.Logging;

namespace IccLionConnector.Services
{
    public class LionWebService : IWebServiceClient
    {
        private readonly ILogger<IWebServiceClient> m_logger;
        private readonly ILionClientFactory m_lionClientFactory;

        public LionWebService(ILogger<IWebServiceClient> logger, ILionClientFactory lionClientFactory)
        {
            m_logger = logger;
            m_lionClientFactory = lionClientFactory;
        }

        public async Task<CommonProfile[]> GetProfileListRequest(Uri uri)
        {
            if (uri is null) {
                throw new ArgumentNullException("Some parameter null");
            }

            // Stays empty unless the reply reports OK; a CommunicationException is logged, not
            // rethrown, while other exceptions still propagate.
            CommonProfile[] result = Array.Empty<CommonProfile>();

            try {
                // The request is an empty inner message wrapped in its envelope type.
                getProfileListResponse1 response = await m_lionClientFactory.GetChannel(uri).getProfileListAsync(new(new()));

                result = response.GETPROFILELISTRESPONSE.outcome.Equals(Outcome.OK) ? response.GETPROFILELISTRESPONSE.ProfilingList.Profile.ToCommonProfileList().ToArray() : result;
            }
            catch (CommunicationException) {
                m_logger.LogWarning("Printer OffLine");
            }

            return result;
        }

        public async Task<byte[]> GetProfileAsync(Uri uri, string medium, CommonProfilingKey selectors)
        {
            var result = Array.Empty<byte>();

            if (uri is null || selectors is null || string.IsNullOrEmpty(medium)) {
                throw new ArgumentNullException("Some parameter is null");
            }

            try {
                ILionPaperManagement lionPaperManagement = m_lionClientFactory.GetChannel(uri);

                // profileId is picked by name, not by number: the ColorSpace member name is parsed
                // into PublicIccEnum, and a name absent there yields default, which is UNDEFINED;
                // Key instead carries the same value cast by its integer.
                getProfileResponse1 response = await lionPaperManagement.getProfileAsync(new(new()
                {
                    MediumId = medium,
                    Key = ModelConverters.ToProfilingKey(selectors),
                    profileIdSpecified = selectors.IsColorSpaceSpecified,
                    profileId = Enum.TryParse(selectors.ColorSpace.ToString(), out PublicIccEnum publicIccEnum)
                        ? publicIccEnum
                        : default
                }));

                result = response.GETPROFILERESPONSE.outcome.Equals(Outcome.OK) ? response.GETPROFILERESPONSE.ProfileContents : result;
            }
            catch (CommunicationException) {
                m_logger.LogWarning("Request error");
            }
            catch (SocketException) {
                m_logger.LogWarning("Host disconnected");
            }

            return result;
        }
    }
}
