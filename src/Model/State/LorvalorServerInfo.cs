using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using Lorvalor.Platform.Setup.Model.Api.Register;

namespace Lorvalor.Platform.Setup.Model.State
{
    /// <summary>
    /// The URL is the XAML content, so a server can be declared with its address as element text.
    /// </summary>
    [ContentProperty(nameof(Url))]
    public class LorvalorServerInfo
    {
        /// <summary>
        /// Name of server (displayed to user)
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Url of Server without login part
        /// </summary>
        public Uri Url { get; set; }
        /// <summary>
        /// Specific Uri for downloads
        /// </summary>
        public Uri DownloadUri { get; set; }
        /// <summary>
        /// Specific Uri for messaging (RabbitMQ)
        /// </summary>
        public Uri MessagingUri { get; set; }

        /// <summary>
        /// List of organisations for user
        /// </summary>
        public List<Organization> Organizations { get; set; }

        /// <summary>
        /// Falls back to the bare URL when no name is set. Throws if Url is also null.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(Name))
                return Url.ToString();

            return string.Format("{0} ({1})", Name, Url);
        }
    }
}
