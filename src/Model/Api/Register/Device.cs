using Newtonsoft.Json;

namespace Lorvalor.Platform.Setup.Model.Api.Register
{
    public class Device
    {
        [JsonProperty("DeviceId")]
        public string Id { get; set; }

        /// <summary>
        /// Stays "(unknown)" when the JSON has no Name field.
        /// </summary>
        [JsonProperty("Name")] 
        public string Name { get; set; } = "(unknown)";
    }
}
