using Lorvalor.Platform.Setup.Model.Api.Register;

namespace Lorvalor.Platform.Setup.Model.State
{
    /// <summary>
    /// Device identity as returned by the server; Organization is only set after registration.
    /// </summary>
    public class DeviceInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public Organization Organization { get; set; }

        public DeviceInfo() { }

        public DeviceInfo(string id, string name, Organization organization)
        {
            this.Id = id;
            this.Name = name;
            this.Organization = organization;
        }
    }
}
