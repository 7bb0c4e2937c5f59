/*
 * Sends GET, POST or PUT requests and returns the response body as text, or null once every try
 * has failed. Request builds a new HttpWebRequest on each try from the shared settings: timeout,
 * Accept header, no-cache switch and content type. It logs each failed try through the service
 * locator's logger and then tries again. The loop makes 1 + Retries tries in all.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.Text;
using Ixvevo.LorreVio.Common.Services;

namespace Ixvevo.LorreVio.Common.Helpers
{
    /// <summary>
    /// HttpUploadData turns the chosen value into the request verb by upper-casing its name, so Put
    /// becomes "PUT".
    /// </summary>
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

    /// <summary>
    /// Plain HTTP(S) client: returns the response body, or null when the request fails or times out
    /// on every try. A printer's HTTPS service has a self-signed certificate, so any certificate
    /// the server presents is accepted.
    /// </summary>
    public class HttpClientHelper : IHttpClientHelper
    {
        public string SupportedContentType { get; set; }

        public string AcceptableResponse { get; set; }

        public bool SetNoCacheControl { get; set; }

        /// <summary>
        /// Milliseconds per try; 0 keeps the framework's default.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Tries made after a failed first one.
        /// </summary>
        public int Retries { get; set; }

        public string HttpGet(Uri url)
        {
            return Request(url, "GET", null, null);
        }

        /// <summary>
        /// Sends postData as UTF-8 text; headerInfo, when given, is one "Name: value" header.
        /// </summary>
        public string HttpUploadData(Uri url, string postData, HttpMethod method, string headerInfo)
        {
            // postData must not be null, or Request treats the call as having no body and sends no
            // content.
            return Request(url, method.ToString().ToUpperInvariant(), postData, headerInfo);
        }

        private string Request(Uri url, string method, string body, string headerInfo)
        {
            // Retries 2 gives tries 0, 1 and 2, so three requests in all; a negative value makes
            // no request and returns null.
            for (int attempt = 0; attempt <= Retries; attempt++)
            {
                // Only WebException, IOException and InvalidOperationException are caught, logged
                // and retried; any other exception goes straight to the caller.
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = method;
                    request.ServerCertificateValidationCallback =
                        (sender, certificate, chain, errors) => (errors & SslPolicyErrors.RemoteCertificateNotAvailable) == 0;
                    // The same value limits both the wait for the response and each read or write
                    // on the streams; 0 or less leaves both at their defaults.
                    if (Timeout > 0)
                    {
                        request.Timeout = Timeout;
                        request.ReadWriteTimeout = Timeout;
                    }

                    if (!string.IsNullOrEmpty(AcceptableResponse))
                    {
                        request.Accept = AcceptableResponse;
                    }

                    if (SetNoCacheControl)
                    {
                        // The cache policy stops the local cache from serving the response, and
                        // the header asks servers along the way not to serve a cached copy.
                        request.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
                        request.Headers[HttpRequestHeader.CacheControl] = "no-cache";
                    }

                    if (!string.IsNullOrEmpty(headerInfo))
                    {
                        // Headers.Add(string) splits the text at its colon into name and value.
                        request.Headers.Add(headerInfo);
                    }

                    // A null body means nothing is written; an empty string still sends a request
                    // with ContentLength 0.
                    if (body != null)
                    {
                        byte[] data = Encoding.UTF8.GetBytes(body);
                        request.ContentType = SupportedContentType;
                        // ContentLength is the UTF-8 byte count, not the character count: "é" is 1
                        // character but 2 bytes.
                        request.ContentLength = data.Length;
                        using (Stream stream = request.GetRequestStream())
                        {
                            stream.Write(data, 0, data.Length);
                        }
                    }

                    // HttpWebRequest throws WebException for error status codes, so a 404 or 500
                    // counts as a failed try and is retried.
                    using (var response = request.GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (Exception e) when (e is WebException || e is IOException || e is InvalidOperationException)
                {
                    ServiceLocator.Get<ILoggerService>().Error("APP_INFRASTRUCTURE: " + method + " " + url + " failed (try " + (attempt + 1) + "): " + e.Message);
                }
            }

            return null;
        }
    }
}
