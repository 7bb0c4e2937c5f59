using System;
using System.Threading.Tasks;
using IccSyncCommonModels.Models;

namespace IccSyncCommon.Contracts
{
    /// <summary>
    /// Client of a printer's paper-management service: its ICC profiles and their contents.
    /// </summary>
    public interface IWebServiceClient
    {
        Task<CommonProfile[]> GetProfileListRequest(Uri uri);

        Task<byte[]> GetProfileAsync(Uri uri, string medium, CommonProfilingKey selectors);
    }
}
