/*
 * Provides an infinite TimeSpan, built from Timeout.Infinite (-1 ms).
 */
using System;
using System.Threading;

namespace FENRAVO.Common.APIService
{
	// Add missing Timeout.InfiniteTimeSpan
	public static class TimeoutEx
	{
		public static readonly TimeSpan InfiniteTimeSpan = new TimeSpan(0, 0, 0, 0, Timeout.Infinite);
	}
}
