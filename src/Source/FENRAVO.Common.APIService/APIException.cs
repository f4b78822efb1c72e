/*
 * Exception for failed API calls that carries an optional HTTP status code and a minimal retry
 * delay. Whether the failure is retryable is either fixed when the exception is constructed or, if
 * left unset, worked out from the status code.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace FENRAVO.Common.APIService
{
    public class APIException : Exception
    {
        /// <summary>
        /// Null means the constructor was given no explicit choice; the parameterless constructor
        /// always leaves it null.
        /// </summary>
        private bool? mIsRetryable;
        public HttpStatusCode? StatusCode { get; set; }
        public int MinimalRetryDelay { get; set; }

        public bool IsRetryable 
        {
            get
            {
                if (mIsRetryable.HasValue)
                {
                    return mIsRetryable.Value;
                }
                else
                {
                    // An explicit value wins over the status; without one, only a status in the
                    // 5xx range counts as retryable, e.g. 503 gives true, 404 gives false and no
                    // status gives false.
                    if (StatusCode.HasValue)
                    {
                        if ((500 <= (int)StatusCode) && ((int)StatusCode <= 599))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public APIException()
            :
            base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public APIException(string message, bool? isRetryable = null)
            :
            base(message)
        {
            mIsRetryable = isRetryable;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public APIException(string message, Exception innerException, bool? isRetryable = null)
            :
            base(message, innerException)
        {
            mIsRetryable = isRetryable;
        }

    }

}
