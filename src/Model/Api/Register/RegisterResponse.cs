using Lorvalor.Platform.Setup.Model.State;
using Newtonsoft.Json;

namespace Lorvalor.Platform.Setup.Model.Api.Register
{
    /// <summary>
    /// AppState is filled in on the client and never comes from the JSON.
    /// </summary>
    public class RegisterResponse
    {
        public Device Device { get; set; }

        public Organization Organization { get; set; }

        public AppState AppState { get; set; }
    }
}
