using System;
using System.Net.Http;

namespace FENRAVO.Common.APIService
{
    public static class HttpClientFactory
    {
        public static Func<TimeSpan, bool, HttpClient> Create { get; set; }


        static HttpClientFactory()
        {
            HttpClientFactory.Create = (timeout, bypassServerCertificateValidation) =>
                {
                    HttpClient httpClient = new HttpClient();

                    httpClient.Timeout = timeout;

                    return httpClient;
                };
        }
    }
}
