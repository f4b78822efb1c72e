/*
 * Tests reading ServerSettings from JSON, including the three accepted shapes of a format
 * capability, writing capabilities back, default timeouts and the emptiness and ask-for-formats
 * flags.
 */
using System;
using Newtonsoft.Json;
using Xunit;

namespace FENRAVO.Common.APIService
{
    public class ServerSettingsTests
    {
        [Fact]
        public void ReadsSettingsAndEachShapeOfCapability()
        {
            // Capabilities may give one mimetype for both directions, a mimetypes object with
            // input and output, or separate inputMimetype and outputMimetype fields.
            ServerSettings settings = JsonConvert.DeserializeObject<ServerSettings>(@"{
                ""Url"": ""http://localhost:8080/"", ""Key"": ""k"", ""TranslationFormatCapabilityMode"": ""Static"", ""HttpTimeoutInSeconds"": 30,
                ""TranslationFormatCapabilities"": [
                    { ""name"": ""text"", ""mimetype"": ""text/plain"" },
                    { ""name"": ""pdf"", ""mimetypes"": { ""input"": ""application/pdf"", ""output"": ""text/html"" } },
                    { ""name"": ""mp3"", ""inputMimetype"": ""audio/mpeg"", ""outputMimetype"": ""text/bitext"" } ] }");

            Assert.Equal("http://localhost:8080/", settings.Url);
            Assert.Equal("k", settings.Key);
            Assert.Equal(TranslationFormatCapabilityMode.Static, settings.TranslationFormatCapabilityMode);
            Assert.Equal(TimeSpan.FromSeconds(30), settings.GetHttpTimeout());
            // Only the single-mimetype shape sets PreserveMimeType, and text gets text/plain as
            // both input and output.
            Assert.Collection(settings.TranslationFormatCapabilities,
                c => Assert.Equal(("text", "text/plain", "text/plain", true), (c.Name, c.InputMimetype, c.OutputMimetype, c.PreserveMimeType)),
                c => Assert.Equal(("pdf", "application/pdf", "text/html", false), (c.Name, c.InputMimetype, c.OutputMimetype, c.PreserveMimeType)),
                c => Assert.Equal(("mp3", "audio/mpeg", "text/bitext", false), (c.Name, c.InputMimetype, c.OutputMimetype, c.PreserveMimeType)));
        }

        [Fact]
        public void CapabilityWithoutMimetypeFails()
        {
            // A capability with neither mimetype shape makes the whole read fail.
            Assert.Throws<JsonSerializationException>(() =>
                JsonConvert.DeserializeObject<ServerSettings>(@"{ ""TranslationFormatCapabilities"": [ { ""name"": ""text"" } ] }"));
        }

        [Fact]
        public void WritesOwnCapabilitiesOnly()
        {
            // Default settings write no TranslationFormatCapabilities property at all.
            Assert.DoesNotContain("TranslationFormatCapabilities", JsonConvert.SerializeObject(new ServerSettings()));

            ServerSettings settings = new ServerSettings
            {
                TranslationFormatCapabilities = new[]
                {
                    new TranslationFormatCapability("text", "text/plain"),
                    new TranslationFormatCapability("pdf", "application/pdf", "text/html"),
                },
            };
            // The round trip through JSON must keep each capability's shape.
            ServerSettings read = JsonConvert.DeserializeObject<ServerSettings>(JsonConvert.SerializeObject(settings));

            // ToString shows one Mimetype when input and output match and both otherwise, so this
            // proves text stayed single and pdf stayed split.
            Assert.Equal(new[] { "[text] Mimetype: text/plain", "[pdf] InputMimetype: application/pdf OutputMimetype: text/html" },
                Array.ConvertAll(read.TranslationFormatCapabilities, c => c.ToString()));
        }

        [Fact]
        public void TimeoutsFallBackToDefaults()
        {
            // An unset or null properties timeout falls back to 20 seconds, while a set value such
            // as 5 is used as seconds.
            Assert.Equal(TimeSpan.FromSeconds(20), new ServerSettings().GetPropertiesTimeout());
            Assert.Equal(TimeSpan.FromSeconds(20), new ServerSettings { PropertiesTimeoutInSeconds = null }.GetPropertiesTimeout());
            Assert.Equal(TimeSpan.FromSeconds(5), new ServerSettings { PropertiesTimeoutInSeconds = 5 }.GetPropertiesTimeout());
            // Without HttpTimeoutInSeconds the HTTP timeout is infinite, not a fixed default.
            Assert.Equal(System.Threading.Timeout.InfiniteTimeSpan, new ServerSettings().GetHttpTimeout());
            Assert.Equal(TimeSpan.FromSeconds(7), new ServerSettings { HttpTimeoutInSeconds = 7 }.GetHttpTimeout());
        }

        [Fact]
        public void EmptinessAndModeDecideWhatToAsk()
        {
            // Settings with nothing set count as empty, and a Key alone is enough to make them
            // non-empty.
            Assert.True(new ServerSettings().IsCompletlyEmpty);
            Assert.False(new ServerSettings { Key = "k" }.IsCompletlyEmpty);
            // The default mode asks the server for supported formats, while Static mode does not.
            Assert.True(new ServerSettings().ShouldAskForSupportedFormats);
            Assert.False(new ServerSettings { TranslationFormatCapabilityMode = TranslationFormatCapabilityMode.Static }.ShouldAskForSupportedFormats);
        }
    }
}
