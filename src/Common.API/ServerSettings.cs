using System;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FENRAVO.Common.APIService
{
	/// <summary>
	/// Property initializers set the runtime defaults, and the DefaultValue attributes repeat them,
	/// so the two must change together.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("{Url} [{Key}]")]
	public class ServerSettings
	{
		/// <summary>
		/// Is served as read from configuration, readonly property, boolean, optional
		/// </summary>
		[DataMember]
		[DefaultValue(false)]
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// Service URL address, required
		/// </summary>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// Key parameter, required
		/// </summary>
		[DataMember]
		public string Key { get; set; }

		/// <summary>
		/// Property to indicate whether the service can translate the file asynchronously or not.
		/// </summary>
		[DataMember]
		[DefaultValue(null)]
		public bool? CanTranslateFileAsync { get; set; }

		/// <summary>
		/// Property to indicate whether the service can send feedback or not.
		/// </summary>
		[DataMember]
		[DefaultValue(null)]
		public bool? CanSendFeedback { get; set; }

		/// <summary>
		/// Property to indicate whether the server's SSL certificate validation is necessary.
		/// </summary>
		[DataMember]
		[DefaultValue(false)]
		public bool BypassServerCertificateValidation { get; set; }

		/// <summary>
		/// Property to indicate the maximum request body raw file length in KB. If null then server default.
		/// </summary>
		[DataMember]
		[DefaultValue(null)]
		public int? RequestMaxRawBodyLengthInKB { get; set; }

		/// <summary>
		/// Gets the properties timeout, or a default value based on PropertiesTimeoutDefaultInSeconds constant
		/// </summary>
		public TimeSpan GetPropertiesTimeout()
		{
			// Only null falls back to the 20-second default; any set value, including 0 or a
			// negative, is used as given.
			if (PropertiesTimeoutInSeconds.HasValue)
			{
				return TimeSpan.FromSeconds(PropertiesTimeoutInSeconds.Value);
			}

			return TimeSpan.FromSeconds(PropertiesTimeoutDefaultInSeconds);
		}

		/// <summary>
		/// Gets the duration (raw http?) timeout. Useful to limit WebException with status "timeout" when a stream download is taking more time than a regular web request.
		/// Default value is infinite (-1 seconds.) 
		/// </summary>
		public TimeSpan GetHttpTimeout()
		{
			// -1 is checked explicitly because TimeSpan.FromSeconds(-1) gives minus one second,
			// not the -1 ms infinite span. Null also maps to infinite; 90 gives 90 seconds.
			if (HttpTimeoutInSeconds.HasValue && HttpTimeoutInSeconds.Value != InfiniteHttpTimeout)
			{
				return TimeSpan.FromSeconds(HttpTimeoutInSeconds.Value);
			}

			return TimeoutEx.InfiniteTimeSpan;
		}

		/// <summary>
		/// Verify if the server settings, used as an argument in constructor, does not contains any value.
		/// </summary>
		public bool IsCompletlyEmpty
		{
			// True only when both Url and Key are null, empty or whitespace; the other properties
			// are ignored.
			get { return string.IsNullOrWhiteSpace(Url) && string.IsNullOrWhiteSpace(Key); }
		}

		/// <summary>
		/// Gets or sets how the translation format capabilities are obtained, which is server dependent.
		/// </summary>
		[DataMember]
		[Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
		[DefaultValue(TranslationFormatCapabilityMode.Compensate)]
		public TranslationFormatCapabilityMode TranslationFormatCapabilityMode { get; set; }

		/// <summary>
		/// Gets a value indicating whether this this should ask dynamically the server for supported formats.
		/// </summary>
		public bool ShouldAskForSupportedFormats
		{
			// Only Compensate asks the server; Static uses TranslationFormatCapabilities as set.
			get { return this.TranslationFormatCapabilityMode == TranslationFormatCapabilityMode.Compensate; }
		}

		/// <summary>
		/// Gets or sets the translation format capabilities.
		/// </summary>
		/// <value>The translation format capabilities.</value>
		[DataMember]
		public TranslationFormatCapability[] TranslationFormatCapabilities { get; set; } = DefaultTranslationFormatCapabilities;

		/// <summary>
		/// Determines if TranslationFormatCapabilities should be serialized.
		/// </summary>
		/// <returns>True if TranslationFormatCapabilities is not the same as DefaultTranslationFormatCapabilities; otherwise false.</returns>
		public bool ShouldSerializeTranslationFormatCapabilities()
		{
			// A reference comparison: only the shared default array is skipped, and a copy with
			// equal contents is still serialized.
			return !(TranslationFormatCapabilities == DefaultTranslationFormatCapabilities);
		}

		#region Constants

		/// <summary>
		/// Value of InfiniteHttpTimeout
		/// </summary>
		const int InfiniteHttpTimeout = System.Threading.Timeout.Infinite;
		
		/// <summary>
		/// Default value of PropertiesTimeoutDefaultInSeconds
		/// </summary>
		const int PropertiesTimeoutDefaultInSeconds = 20;

		/// <summary>
		/// Property to set the properties timeout in seconds, optional
		/// </summary>
		[DataMember]
		[DefaultValue(PropertiesTimeoutDefaultInSeconds)]
		public int? PropertiesTimeoutInSeconds { get; set; } = PropertiesTimeoutDefaultInSeconds;

		/// <summary>
		/// Gets or sets the http timeout in seconds. By default it's '''infinite.'''
		/// </summary>
		[DataMember]
		[DefaultValue(InfiniteHttpTimeout)]
		public int? HttpTimeoutInSeconds { get; set; } = InfiniteHttpTimeout;

		const int DefaultMaxDegreeOfParallelism = 48;

		/// <summary>
		/// <see cref="System.Threading.Tasks.ParallelOptions.MaxDegreeOfParallelism"/>
		/// </summary>
		/// <remarks>By default it's 48. The higher it is, the less the client have to wait.</remarks>
		[DataMember]
		[DefaultValue(DefaultMaxDegreeOfParallelism)]
		public int? MaxDegreeOfParallelism { get; set; } = DefaultMaxDegreeOfParallelism;

		/// <summary>
		/// Default list of TranslationFormatCapability
		/// </summary>
		public static readonly TranslationFormatCapability[] DefaultTranslationFormatCapabilities = new TranslationFormatCapability[] {
			new TranslationFormatCapability("text","text/plain"),
			new TranslationFormatCapability("html","text/html"),
			new TranslationFormatCapability("xml","text/xml"),
			new TranslationFormatCapability("tmx","application/x-tmx+xml"),
			new TranslationFormatCapability("xliff","xml/xliff2"), 
			new TranslationFormatCapability("doc","application/msword"),
			new TranslationFormatCapability("docx","application/vnd.openxmlformats"),
			new TranslationFormatCapability("pptx","application/vnd.openxmlformats"),
			new TranslationFormatCapability("xlsx","application/vnd.openxmlformats"),
			new TranslationFormatCapability("pdf", "application/pdf", "application/vnd.openxmlformats"),
			new TranslationFormatCapability("rtf","text/rtf"), 
			new TranslationFormatCapability("odp","application/vnd.oasis.opendocument"),
			new TranslationFormatCapability("ods","application/vnd.oasis.opendocument"),
			new TranslationFormatCapability("odt","application/vnd.oasis.opendocument"), 
			new TranslationFormatCapability("json","application/vnd.fenravo.i18n+json"),
			new TranslationFormatCapability("po","application/x-gettext"), 
			new TranslationFormatCapability("ts", "application/vnd.qt.ts+xml"), 
			new TranslationFormatCapability("properties","text/x-java-properties"), 
			new TranslationFormatCapability("resx","application/vnd.microsoft.net.resx+xml"), 
			new TranslationFormatCapability("aspx","application/vnd.microsoft.net.resx+xml"), 
			new TranslationFormatCapability("mp3","audio/mpeg","text/bitext"),
			new TranslationFormatCapability("wav","audio/x-wav","text/bitext"),
		};

		#endregion
	}

	/// <summary>
	/// Read through the custom converter but written by default serialization. Output is "mimetype"
	/// when both sides match, else "inputMimetype" and "outputMimetype", and the converter reads
	/// both shapes back.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("{ToString()}")]
	[JsonConverter(typeof(TranlsationFormatCapabilityJsonConverter))]
	public class TranslationFormatCapability
	{
		/// <summary>
		/// Human Readable name.
		/// </summary>
		[DataMember(Name = "name")]
		public string Name { get; private set; }

		[DataMember(Name = "inputMimetype")]
		public string InputMimetype { get; private set; }

		[DataMember(Name = "outputMimetype")]
		public string OutputMimetype { get; private set; }
		
		/// <summary>
		/// Mirrors InputMimetype and has no setter, so it only affects output.
		/// </summary>
		[DataMember(Name = "mimetype")]
		[DefaultValue(false)]
		public string Mimetype
		{
			get { return InputMimetype; }
		}

		/// <summary>
		/// This comparison is exact, while PreserveMimeType and ToString ignore case. "text/HTML"
		/// against "text/html" writes the two-field form yet counts as preserved.
		/// </summary>
		public bool ShouldSerializeMimetype()
		{
			return InputMimetype == OutputMimetype;
		}

		public bool ShouldSerializeInputMimetype()
		{
			return !ShouldSerializeMimetype();
		}

		public bool ShouldSerializeOutputMimetype()
		{
			return !ShouldSerializeMimetype();
		}

		/// <summary>
		/// Creates a capability with distinct input and output mimetypes.
		/// </summary>
		/// <param name="name">Human readable name.</param>
		/// <param name="inputMimetype">Mimetype of the input.</param>
		/// <param name="outputMimetype">Mimetype of the output.</param>
		public TranslationFormatCapability(string name, string inputMimetype, string outputMimetype)
		{
			this.Name = name;
			this.InputMimetype = inputMimetype;
			this.OutputMimetype = outputMimetype;
		}

		/// <summary>
		/// Uses the same type for input and output, so PreserveMimeType is true and Mimetype alone
		/// is written.
		/// </summary>
		public TranslationFormatCapability(string name, string mimetype) : this(name, mimetype, mimetype) { }

		public bool PreserveMimeType
		{
			get { return string.Equals(InputMimetype, OutputMimetype, StringComparison.OrdinalIgnoreCase);  }
		}
		
		public override string ToString()
		{
			if (string.Equals(InputMimetype, OutputMimetype, StringComparison.OrdinalIgnoreCase))
			{
				return string.Format("[{0}] Mimetype: {1}", Name, InputMimetype);
			}

			return string.Format("[{0}] InputMimetype: {1} OutputMimetype: {2}", Name, InputMimetype, OutputMimetype);
		}
	}

	/// <summary>
	/// How the translation format capabilities are obtained.
	/// </summary>
	public enum TranslationFormatCapabilityMode
	{
		/// <summary>
		/// Ask the server for its supported formats.
		/// </summary>
		Compensate,

		/// <summary>
		/// Use TranslationFormatCapabilities as configured and never ask the server.
		/// </summary>
		Static
	}
}
