/*
 * Tests the timeout exception's message text.
 */
using System;
using Xunit;

namespace FENRAVO.Common.APIService
{
    public class TimeoutAPIExceptionTests
    {
        [Fact]
        public void MessageHoldsTimeoutHostPathAndUri()
        {
            // 1 day, 2 hours, 3 minutes and 20 seconds prints as 26 total hours, giving
            // 26:03:20.000 with milliseconds.
            TimeoutAPIException e = new TimeoutAPIException(new TimeSpan(1, 2, 3, 20), "localhost", "/translate", "http://localhost:8080/translate?key=k");

            Assert.Equal("The request timed out after 26:03:20.000. Host: localhost, path: /translate, URI: http://localhost:8080/translate?key=k", e.Message);
        }
    }
}
