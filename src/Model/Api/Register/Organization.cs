using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lorvalor.Platform.Setup.Model.Api.Register
{
    public class Organization
    {
        public string Name { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// The JSON key is "Child", so renaming the attribute breaks deserialisation of the
        /// organisation tree.
        /// </summary>
        [JsonProperty("Child")] //JSON uses "Child" instead of "Children"
        public List<Organization> Children { get; set; }
    }
}
