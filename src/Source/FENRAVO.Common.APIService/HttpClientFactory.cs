/*
 * Holds a replaceable delegate that builds HttpClient instances from a timeout and a
 * certificate-validation flag; the static constructor installs a default, which callers may
 * overwrite through the public setter.
 */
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
                    HttpClientHandler handler = new HttpClientHandler();

                    if (bypassServerCertificateValidation)
                    {
                        // The callback returns true whatever the errors are, so every server
                        // certificate is accepted.
                        handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true;
                    }

                    HttpClient httpClient = new HttpClient(handler);

                    httpClient.Timeout = timeout;

                    return httpClient;
                };
        }
    }
}
