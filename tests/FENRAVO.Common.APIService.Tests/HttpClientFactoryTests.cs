using System;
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
    }
}
