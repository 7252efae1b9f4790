using Newtonsoft.Json;
using System;

namespace Lorvalor.Platform.Setup.Model.Api.Register
{
    public class ServerSettingsResponse
    {
        //Different response JSON when GETing server setting 
        //{"server":{"rabbitmq.connection.host":"127.0.0.1","rabbitmq.connection.port":5672,
        //"rabbitmq.connection.virtualhost":"%2f", "rabbitmq.connection.ssl":false}}

        public ServerSettings Server { get; set; }

        /// <summary>
        /// Returns null unless host, a non-zero port and virtual host are all present. The virtual
        /// host is the URI's path, after the port.
        /// </summary>
        public Uri MessagingUri
        {
            get
            {
                var mq = Server?.Mq;

                if (mq == null || mq.Port == 0 || mq.Host == null || mq.VirtualHost == null)
                    return null;

                var scheme = mq.Ssl
                    ? "amqps"
                    : "amqp";

                return new Uri($"{scheme}://{mq.Host}:{mq.Port}/{mq.VirtualHost}");
            }
        }

        public class ServerSettings
        {
            /// <summary>
            /// No JsonProperty is set, so this binds only to a JSON key matching "Mq", not to the
            /// "server" keys in the sample.
            /// </summary>
            public RabbitMqSettings Mq { get; set; }
            
            public class RabbitMqSettings
            {
                [JsonProperty("rabbitmq.connection.ssl")]
                public bool Ssl { get; set; }

                [JsonProperty("rabbitmq.connection.port")]
                public int Port { get; set; }

                [JsonProperty("rabbitmq.connection.host")]
                public string Host { get; set; }

                [JsonProperty("rabbitmq.connection.virtualhost")]
                public string VirtualHost { get; set; }
            }
        }
    }
}
