/*
 * Checks that an explicit retryable flag decides IsRetryable whatever the status, and that without
 * one only a server error status such as 500 makes it true.
 */
using System.Net;
using Xunit;

namespace FENRAVO.Common.APIService
{
    public class APIExceptionTests
    {
        [Fact]
        public void ExplicitFlagWinsOverServerErrorStatus()
        {
            Assert.False(new APIException("m", false) { StatusCode = HttpStatusCode.ServiceUnavailable }.IsRetryable);
            Assert.True(new APIException("m", true) { StatusCode = HttpStatusCode.NotFound }.IsRetryable);
            Assert.True(new APIException("m") { StatusCode = HttpStatusCode.InternalServerError }.IsRetryable);
            Assert.False(new APIException("m") { StatusCode = HttpStatusCode.NotFound }.IsRetryable);
            Assert.False(new APIException("m").IsRetryable);
        }
    }
}
