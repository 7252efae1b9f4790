// Stand-in for the Lorvalor server: the users, organizations and settings read from data.json.

using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LorvalorServer
{
    internal sealed class ServerData
    {
        public List<UserData> Users { get; set; } = new List<UserData>();

        /// <summary>
        /// Sent unchanged as Server.Mq by api/server/settings.
        /// </summary>
        public JObject Mq { get; set; }
    }

    internal sealed class UserData
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public OrganizationData Organization { get; set; }
    }

    internal sealed class OrganizationData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DeviceLimit { get; set; }
        public List<OrganizationData> Child { get; set; } = new List<OrganizationData>();

        public IEnumerable<OrganizationData> SelfAndDescendants()
        {
            return new[] { this }.Concat(Child.SelectMany(c => c.SelfAndDescendants()));
        }

        /// <summary>
        /// The organization as the client reads it: Id, Name and the Child tree, without limits.
        /// </summary>
        public object ToTree()
        {
            return new { Id, Name, Child = Child.Select(c => c.ToTree()).ToList() };
        }
    }
}
