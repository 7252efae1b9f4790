// Stands in for the Lorvalor platform library Lorvalor.Platform.Configuration.

using System;
using System.Globalization;

namespace Lorvalor.Platform.Configuration.Settings.Platform.V2
{
    public class PlatformSettingsV2 : PlatformSettings
    {
        // Get-only so both parts are never null; the serializer fills the existing instances.
        public LocalizationSettings Localization { get; } = new LocalizationSettings();

        public ConnectionSettings Connection { get; } = new ConnectionSettings();
    }

    public class LocalizationSettings
    {
        public CultureInfo Language { get; set; }
    }

    public class ConnectionSettings
    {
        public string SoftwareId { get; set; }

        public Uri DownloadUri { get; set; }

        public Uri MessagingUri { get; set; }
    }
}
