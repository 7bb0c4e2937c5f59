using System;

namespace Ixvevo.LorreVio.Common.Helpers
{
    public enum HttpMethod { Get, Post, Put }

    public interface IHttpClientHelper
    {
        string SupportedContentType { get; set; }
        string AcceptableResponse { get; set; }
        bool SetNoCacheControl { get; set; }
        int Timeout { get; set; }
        int Retries { get; set; }
        string HttpGet(Uri url);
        string HttpUploadData(Uri url, string postData, HttpMethod method, string headerInfo);
    }
}
