// Stands in for the Lorvalor platform library Lorvalor.Platform.Configuration.

using System;
using System.Globalization;
using System.IO;
using Lorvalor.Platform.Configuration.Settings.Platform.V2;
using Newtonsoft.Json;

namespace Lorvalor.Platform.Configuration.Settings.Serialization
{
    /// <summary>
    /// Reads and writes platform settings as JSON files.
    /// </summary>
    public static class PlatformSettingsSerializer
    {
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new CultureInfoConverter() },
        };

        public static PlatformSettings Read(string filePath)
        {
            return JsonConvert.DeserializeObject<PlatformSettingsV2>(File.ReadAllText(filePath), _jsonSettings);
        }

        public static void Write(PlatformSettings settings, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            File.WriteAllText(filePath, JsonConvert.SerializeObject(settings, _jsonSettings));
        }

        /// <summary>
        /// Stores a culture by its name, e.g. "de-DE"; the invariant culture is "".
        /// </summary>
        private class CultureInfoConverter : JsonConverter<CultureInfo>
        {
            public override CultureInfo ReadJson(JsonReader reader, Type objectType, CultureInfo existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                var name = (string)reader.Value;
                return name == null ? null : CultureInfo.GetCultureInfo(name);
            }

            public override void WriteJson(JsonWriter writer, CultureInfo value, JsonSerializer serializer)
            {
                writer.WriteValue(value?.Name);
            }
        }
    }
}
