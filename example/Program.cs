/*
 * Loads ServerSettings from the JSON file named first, prints its URL, timeouts, format mode and
 * capabilities, then sends one GET with the key and the remaining arguments as term parameters. A
 * timeout is rethrown as TimeoutAPIException and a non-success status as APIException. An
 * APIException reaching the outer catch prints its type, message and retry flag and gives exit
 * code 1, while a success status gives 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FENRAVO.Common.APIService
{
    /// <summary>
    /// Reads server settings, prints them and sends one lookup to the server.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Usage: Example SETTINGS.json [TERM...]
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            ServerSettings settings = JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(args[0]));
            Console.WriteLine("Url: {0}", settings.Url);
            Console.WriteLine("Properties timeout: {0}, HTTP timeout: {1}", settings.GetPropertiesTimeout(), settings.GetHttpTimeout());
            Console.WriteLine("Asks the server for supported formats: {0}", settings.ShouldAskForSupportedFormats);
            foreach (TranslationFormatCapability capability in settings.TranslationFormatCapabilities)
            {
                Console.WriteLine(capability);
            }

            QueryStringFormatter query = new QueryStringFormatter();
            query.Add("key", settings.Key);
            // Each remaining argument adds its own term pair; per the formatter tests, null or
            // empty ones are dropped and values are percent-escaped.
            query.Add("term", args.Skip(1).ToArray());
            Uri uri = new Uri(settings.Url + "?" + query);

            try
            {
                using (HttpClient client = HttpClientFactory.Create(settings.GetHttpTimeout(), settings.BypassServerCertificateValidation))
                {
                    HttpResponseMessage response;
                    try
                    {
                        response = await client.GetAsync(uri);
                    }
                    catch (TaskCanceledException)
                    {
                        // HttpClient reports its own timeout as TaskCanceledException, so it is
                        // rethrown with the same timeout and the parts of the URI.
                        throw new TimeoutAPIException(settings.GetHttpTimeout(), uri.Host, uri.AbsolutePath, uri.AbsoluteUri);
                    }

                    Console.WriteLine("Status: {0} {1}", (int)response.StatusCode, response.StatusCode);
                    if (!response.IsSuccessStatusCode)
                    {
                        // Per the APIException tests, a status such as 500 makes IsRetryable true
                        // and a 404 leaves it false.
                        throw new APIException(response.ReasonPhrase) { StatusCode = response.StatusCode };
                    }
                }
                return 0;
            }
            catch (APIException e)
            {
                Console.WriteLine("{0}: {1} (retryable: {2})", e.GetType().Name, e.Message, e.IsRetryable);
                return 1;
            }
        }
    }
}
