// Stand-in for the Lorvalor server: answers the setup wizard's register and settings calls.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorvalorServer
{
    public sealed class StubServer : IDisposable
    {
        public const string DefaultPrefix = "http://127.0.0.1:5080/lorvalor-server/";

        private readonly ServerData _data;
        private readonly string _basePath;
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;
        // Registered devices by access code; touched only by the listener thread.
        private readonly Dictionary<string, DeviceRecord> _devices = new Dictionary<string, DeviceRecord>();

        /// <summary>
        /// Starts listening on the prefix (ending in "/"). The data file defaults to data.json
        /// beside this program.
        /// </summary>
        public StubServer(string prefix, string dataPath = null)
        {
            dataPath = dataPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            _data = JsonConvert.DeserializeObject<ServerData>(File.ReadAllText(dataPath));
            _basePath = new Uri(prefix).AbsolutePath;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
            _thread.Join();
        }

        private void Run()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // listener closed
                }

                try
                {
                    Handle(context);
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            path = path.StartsWith(_basePath, StringComparison.Ordinal) ? path.Substring(_basePath.Length) : path;
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            var json = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            var (status, body) = Dispatch(request.HttpMethod.ToUpperInvariant() + " " + path, json);

            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = body is string ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
            var bytes = new UTF8Encoding(false).GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private (int, object) Dispatch(string route, JObject json)
        {
            switch (route)
            {
                case "POST api/register/verify":
                    return Verify(json);
                case "POST api/register/sync":
                    return Sync(json);
                case "POST api/register/device":
                    return Register(json);
                case "GET api/server/settings":
                    return (200, new { Server = new { _data.Mq } });
                default:
                    return (404, "notFound");
            }
        }

        private (int, object) Verify(JObject json)
        {
            var user = FindUser(json);
            if (user == null)
                return (401, "user.invalid");
            return (200, new { Organization = user.Organization.ToTree() });
        }

        private (int, object) Sync(JObject json)
        {
            if (!_devices.TryGetValue((string) json["accessCode"] ?? "", out var device))
                return (404, "device.notFound");
            return (200, new { Device = new { device.DeviceId, device.Name } });
        }

        private (int, object) Register(JObject json)
        {
            var user = FindUser(json);
            if (user == null)
                return (401, "user.invalid");

            var accessCode = (string) json["accessCode"] ?? "";
            if (_devices.ContainsKey(accessCode))
                return (409, "device.alreadyRegistered");

            var organizationId = (int?) json["organizationId"];
            if (organizationId == null)
                return (400, "organization.missingOrganization");

            var org = user.Organization.SelfAndDescendants().FirstOrDefault(o => o.Id == organizationId);
            if (org == null)
                return (400, "organization.invalid");

            if (_devices.Values.Count(d => d.OrganizationId == org.Id) >= org.DeviceLimit)
                return (409, "organization.deviceLimitExceeded");

            var device = new DeviceRecord
            {
                DeviceId = Guid.NewGuid().ToString(),
                Name = (string) json["deviceName"],
                OrganizationId = org.Id,
            };
            _devices[accessCode] = device;
            return (200, new
            {
                Device = new { device.DeviceId, device.Name },
                Organization = new { org.Id, org.Name },
            });
        }

        private UserData FindUser(JObject json)
        {
            var username = (string) json["username"];
            var password = (string) json["password"];
            return _data.Users.FirstOrDefault(u => u.Username == username && u.Password == password);
        }

        private sealed class DeviceRecord
        {
            public string DeviceId { get; set; }
            public string Name { get; set; }
            public int OrganizationId { get; set; }
        }
    }
}
