/*
 * Reads a TranslationFormatCapability from JSON in any of three shapes, and never writes one.
 * ReadJson loads the object into a property dictionary and takes an optional name. It then tries,
 * in order, a nested mimetypes object with input and output, a single mimetype used for both, and
 * separate inputMimetype and outputMimetype keys. The first shape that matches wins, and if none
 * matches it throws rather than return a partial object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace FENRAVO.Common.APIService
{
	public class TranlsationFormatCapabilityJsonConverter : JsonConverter
	{
		public override bool CanWrite
		{
			get
			{
				return false;
			}
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			// CanWrite is false, so Json.NET does not route writing through this converter.
			throw new NotSupportedException("Should't be used while deserializing.");
		}

		private static bool TryGetAsString(Dictionary<string, JToken> properties, string propName, out string value)
		{
			JToken prop;
			if (properties.TryGetValue(propName, out prop))
			{
				value = prop.Value<string>();
				return true;
			}

			value = null;
			return false;
		}

		private static bool TryGetBothMimeTypes(Dictionary<string, JToken> properties, string propName, out string input, out string output)
		{
			input = output = null;

			JToken prop;
			if (properties.TryGetValue(propName, out prop))
			{
				// A mimetypes value that is not a JSON object gives null here, so the method
				// returns false.
				JObject deserialized = prop as JObject;

				JToken inputMimeType, outputMimeType;
				if (deserialized != default(JObject)
					&& deserialized.TryGetValue("input", out inputMimeType) && deserialized.TryGetValue("output", out outputMimeType))
				{
					input = inputMimeType.Value<string>();
					output = outputMimeType.Value<string>();

					return true;
				}
			}

			return false;
		}


		public override bool CanRead
		{
			get
			{
				return true;
			}
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
			{
				return null;
			}

			TranslationFormatCapability deserialized = null;

			var o = serializer.Deserialize<Dictionary<string, JToken>>(reader);

			string name = string.Empty;
			// The result is ignored, and a missing name ends up null because the out parameter
			// overwrites string.Empty.
			TryGetAsString(o, "name", out name);


			string input, output;
			if (TryGetBothMimeTypes(o, "mimetypes", out input, out output))
			{
				deserialized = new TranslationFormatCapability(name, input, output);
			}
			else if (TryGetAsString(o, "mimetype", out input))
			{
				deserialized = new TranslationFormatCapability(name, input);
			}
			else if (TryGetAsString(o, "inputMimetype", out input) && TryGetAsString(o, "outputMimetype", out output))
			{	
				deserialized = new TranslationFormatCapability(name, input, output);
			}

			// For example, {"name":"pdf","inputMimetype":"application/pdf"} lacks outputMimetype,
			// so no branch matches and this throws.
			if (deserialized == default(TranslationFormatCapability))
			{
				throw new JsonSerializationException("No object created.");
			}
			return deserialized;
		}

		public override bool CanConvert(Type objectType)
		{
			return true;
		}
	}
}
