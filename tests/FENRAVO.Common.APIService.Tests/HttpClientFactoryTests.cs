/*
 * Tests that HttpClientFactory sets the requested timeout and that only its bypass flag lets a
 * client accept a self-signed certificate from a local TLS server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace FENRAVO.Common.APIService
{
    public class HttpClientFactoryTests
    {
        [Fact]
        public void ClientHasTheTimeoutAskedFor()
        {
            Assert.Equal(TimeSpan.FromSeconds(7), HttpClientFactory.Create(TimeSpan.FromSeconds(7), false).Timeout);
        }

        [Fact]
        public async Task BypassAcceptsSelfSignedCertificateOnlyWhenAsked()
        {
            using RSA key = RSA.Create(2048);
            using X509Certificate2 certificate = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // Port 0 lets the system pick a free port, read back from LocalEndpoint for the URL.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task server = Task.Run(async () =>
            {
                // Exactly two connections are served in order: the validating client first, then
                // the bypassing one.
                for (int i = 0; i < 2; i++)
                {
                    using TcpClient tcp = await listener.AcceptTcpClientAsync();
                    using SslStream ssl = new SslStream(tcp.GetStream());
                    try
                    {
                        // On the first connection the client rejects the certificate, so this
                        // handshake fails, and the filter swallows that failure only when i is 0.
                        await ssl.AuthenticateAsServerAsync(certificate);
                        StreamReader reader = new StreamReader(ssl);
                        // Reads request lines up to the blank line that ends the headers before
                        // answering.
                        while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                        await ssl.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
                    }
                    catch (Exception) when (i == 0)
                    {
                        // The client that validates the certificate refuses it.
                    }
                }
            });
            string url = "https://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";

            // Must run before the bypass request, since the server tolerates a failed handshake
            // only on its first connection.
            await Assert.ThrowsAsync<HttpRequestException>(() => HttpClientFactory.Create(TimeSpan.FromSeconds(10), false).GetStringAsync(url));
            Assert.Equal("ok", await HttpClientFactory.Create(TimeSpan.FromSeconds(10), true).GetStringAsync(url));
            // Awaiting the server surfaces any failure from the second connection.
            await server;
            listener.Stop();
        }
    }
}
