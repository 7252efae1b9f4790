using System.Windows;
using System.Windows.Markup;

namespace Lorvalor.Platform.Setup.Model.State
{
    /// <summary>
    /// Username, password and device name are read-only and set only through the full constructor.
    /// The parameterless form leaves them null.
    /// </summary>
    public class LoginInfo
    {
        /// <summary>
        /// Lorvalor server Server address in format https://server:8080/api
        /// </summary>
        public LorvalorServerInfo Server { get; set; }
        /// <summary>
        /// Login username
        /// </summary>
        public string Username { get; }
        /// <summary>
        /// Device generator created or pair existing device in Lorvalor-Server
        /// </summary>
        public string DeviceName { get; }

        public string Password { get; }

        public LoginInfo(LorvalorServerInfo server, string username, string password, string deviceName)
        {
            Server = server;
            Username = username;
            Password = password;
            DeviceName = deviceName;
        }

        public LoginInfo()
        { }
    }
}
