/*
 * Carries a lookup term and its source and target languages as readonly event data, set once by
 * the constructor.
 */
using System;

namespace FENRAVO.Common.APIService
{
	public class LookupRequestEventArgs : EventArgs
	{
		public readonly string Term;

		public readonly string SourceLangue;

		public readonly string TargetLangue;

		public LookupRequestEventArgs(string term, string sourceLangue, string targetLangue)
		{
			Term = term;
			SourceLangue = sourceLangue;
			TargetLangue = targetLangue;
		}
	}
}
