using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    /// <summary>
    /// Plain HTTP GET requests with a time-out in milliseconds.
    /// </summary>
    public static class LocalWebRequest
    {
        /// <summary>
        /// Returns the reply's body; throws when no reply comes in time or its status is not a success.
        /// </summary>
        public static string GetRequest(string url, int timeoutMs, IDictionary<string, string> headers = null, bool acceptGzip = false)
        {
            string body = GetRequestWithError(url, out int status, timeoutMs, headers, acceptGzip);
            if (status < 200 || status > 299)
                throw new HttpRequestException("HTTP status " + status + " from " + url);
            return body;
        }

        /// <summary>
        /// Returns the body of any reply and puts its HTTP status code into status; throws only when
        /// no reply comes in time.
        /// </summary>
        /// <param name="headers">Extra request headers, or null for none.</param>
        /// <param name="acceptGzip">Asks for a gzip-compressed reply and unpacks it.</param>
        public static string GetRequestWithError(string url, out int status, int timeoutMs, IDictionary<string, string> headers = null, bool acceptGzip = false)
        {
            var handler = new HttpClientHandler();
            if (acceptGzip)
                handler.AutomaticDecompression = DecompressionMethods.GZip;

            using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromMilliseconds(timeoutMs) })
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                if (headers != null)
                    foreach (KeyValuePair<string, string> header in headers)
                        request.Headers.Add(header.Key, header.Value);

                using (HttpResponseMessage reply = client.Send(request))
                using (var reader = new StreamReader(reply.Content.ReadAsStream()))
                {
                    status = (int)reply.StatusCode;
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
