using System;
using System.Globalization;
using System.Windows;
using Lorvalor.Platform.Configuration.Settings.Platform.V2;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Settings.Serialization;

namespace Lorvalor.Platform.Setup.Model.State
{
    public class AppState
    {
        public LoginInfo LoginInfo { get; set; }

        public DeviceInfo DeviceInfo { get; set; }
        /// <summary>
        /// Currently selected Language.
        /// </summary>
        public CultureInfo Language { get; set; }
        /// <summary>
        /// Assumes the settings are PlatformSettingsV2; any other type throws InvalidCastException.
        /// Only the language, device id and the two server URIs are carried over.
        /// </summary>
        public static AppState FromPlatformSettings(PlatformSettings settings)
        {
            return new AppState
            {
                Language = ((PlatformSettingsV2)settings).Localization.Language,
                DeviceInfo = new DeviceInfo
                {
                    Id = ((PlatformSettingsV2)settings).Connection.SoftwareId,
                },
                LoginInfo = new LoginInfo
                {
                    Server = new LorvalorServerInfo
                    {
                        DownloadUri = ((PlatformSettingsV2)settings).Connection.DownloadUri,
                        MessagingUri = ((PlatformSettingsV2)settings).Connection.MessagingUri,
                    },
                },
            };
        }

        /// <summary>
        /// The checks run before any field is written, so a throw here leaves the settings as
        /// they were.
        /// </summary>
        public static void UpdatePlatformSettings(AppState state, PlatformSettings settings)
        {
            // SoftwareId, DownloadUri and MessagingUri are required; a missing DeviceInfo or
            // LoginInfo ends up here as a null.
            if (state.DeviceInfo?.Id == null)
                throw new ArgumentNullException("SoftwareId");

            if(state.LoginInfo?.Server?.DownloadUri == null)
                throw new ArgumentNullException("DownloadUri");

            if (state.LoginInfo?.Server?.MessagingUri == null)
                throw new ArgumentNullException("MessagingUri");

            ((PlatformSettingsV2)settings).Localization.Language = state.Language;
            ((PlatformSettingsV2)settings).Connection.SoftwareId = state.DeviceInfo?.Id;
            ((PlatformSettingsV2)settings).Connection.DownloadUri = state.LoginInfo?.Server?.DownloadUri;
            ((PlatformSettingsV2)settings).Connection.MessagingUri = state.LoginInfo?.Server?.MessagingUri;
        }
    }
}
