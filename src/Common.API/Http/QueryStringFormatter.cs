using System;
using System.Collections.Generic;
using System.Text;

namespace FENRAVO.Common.APIService
{
	/// <summary>
	/// Format a querystring and escape values
	/// </summary>
	public class QueryStringFormatter
	{
		/// <summary>
		/// Kept as a list rather than a dictionary, so a key may repeat and insertion order is the
		/// output order.
		/// </summary>
		readonly List<KeyValuePair> mQueryParameters = new List<KeyValuePair>();

		/// <summary>
		/// Adds the specified key and value.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void Add(string key, string value)
		{
			mQueryParameters.Add(new KeyValuePair(key, value));
		}

		/// <summary>
		/// Adds the specified value multiple times.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="values">Values.</param>
		public void Add(string key, string[] values)
		{
			if(values != null)
			{
				foreach(string t in values)
				{
					// Each element becomes its own pair, so ("id", ["1","2"]) yields "id=1&id=2";
					// a null array adds nothing.
					Add(key, t);
				}
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="FENRAVO.Common.APIService.QueryStringFormatter"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="FENRAVO.Common.APIService.QueryStringFormatter"/>.</returns>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();

			foreach(KeyValuePair t in mQueryParameters)
			{
				// A pair with a null or empty value is dropped, key included, so a key with an
				// empty value never appears.
				if(!String.IsNullOrEmpty(t.Value))
				{
					// The separator goes before every written pair but the first, so skipped pairs
					// leave no stray "&".
					if(s.Length > 0)
					{
						s.Append("&");
					}
					// Keys must not be null, because Uri.EscapeDataString throws on null.
					s.AppendFormat("{0}={1}", Uri.EscapeDataString(t.Key), Uri.EscapeDataString(t.Value));
				}
			}

			return s.ToString();
		}

		/// <summary>
		/// Key/value pair.
		/// </summary>
		public class KeyValuePair
		{
			/// <summary>
			/// Key.
			/// </summary>
			public string Key;

			/// <summary>
			/// Value.
			/// </summary>
			public string Value;

			/// <summary>
			/// Initializes a new instance of the <see cref="FENRAVO.Common.APIService.QueryStringFormatter+KeyValuePair"/> class.
			/// </summary>
			public KeyValuePair()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="FENRAVO.Common.APIService.QueryStringFormatter+KeyValuePair"/>
			/// class.
			/// </summary>
			/// <param name="key">Key.</param>
			/// <param name="value">Value.</param>
			public KeyValuePair(string key, string value)
			{
				Key = key;
				Value = value;
			}
		}
	}
}
