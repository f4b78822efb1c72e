/*
 * Exception for requests that ran past their timeout, keeping the timeout and request location and
 * building its message from a resource format string.
 */
using System;
using FENRAVO.Common.APIService.Properties;

namespace FENRAVO.Common.APIService
{
    public class TimeoutAPIException : APIException
    {
        public readonly TimeSpan Timeout;
        public readonly string Host;
        public readonly string Path;
        public readonly string AbsoluteUri;

        /// <summary>
        /// Constructor
        /// </summary>
        public TimeoutAPIException(TimeSpan timeout, string host, string path, string absoluteUri)
            :
            base(String.Format(Resources.TimeoutAPIException_Message, timeout.FormatRushTime(true), host, path, absoluteUri))
        {
            // The base constructor gets no retry choice and StatusCode is not set here, so
            // IsRetryable stays false unless StatusCode is assigned later.
            Timeout = timeout;
            Host = host;
            Path = path;
            AbsoluteUri = absoluteUri;
        }

    }
}
