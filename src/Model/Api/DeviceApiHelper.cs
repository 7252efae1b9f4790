using System;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.State;
using Lorvalor.Platform.Configuration.Settings;

namespace Lorvalor.Platform.Setup.Model.Api
{
    public static class DeviceApiHelper
    {
        public const string DEFAULT_SERVER_ADDRESS = "https://server.example/lorvalor-server/";
        public const string DEFAULT_DOWNLOAD_URI = "device/generator/{SWID}/{Version}";

        public static string CustomServerAddress { get; set; }

        /// <summary>
        /// Syncs with the custom or default server, then fills in any missing server URIs and saves
        /// the result. A failed save is ignored and the sync response is still returned.
        /// </summary>
        public static ApiResult<SyncResponse> TryToSynchronizeDeviceWithServer()
        {
            var state = PlatformSettingsHelper.CreateAppState();

            var bestServerOrCreateLorvalorDefault = GetServerInfo();

            var response = ApiUtils.FetchDeviceSync(bestServerOrCreateLorvalorDefault.Url);
            if (response.Success)
            {
                state.DeviceInfo = new DeviceInfo
                {
                    Id = response.Response?.Device?.Id,
                    Name = response.Response?.Device?.Name,
                };
            }
            else
            {
                // Nothing is saved when the sync fails.
                return response;
            }

            // lorvalor server doesn't support new keys like "rabbitmqUri", "downloadUri", let's request it
            if (bestServerOrCreateLorvalorDefault.MessagingUri == null || bestServerOrCreateLorvalorDefault.DownloadUri == null)
            {
                var serverSettings = ApiUtils.FetchServerSettings(bestServerOrCreateLorvalorDefault.Url);
                // The sync already succeeded but nothing is saved here, and the caller still sees
                // success.
                if (!serverSettings.Success)
                    return response;

                bestServerOrCreateLorvalorDefault.MessagingUri = serverSettings.Response.MessagingUri;
                // Built locally from the server address, not taken from the settings response.
                bestServerOrCreateLorvalorDefault.DownloadUri = GetDownloadUri();
            }

            state.LoginInfo = new LoginInfo
            {
                Server = bestServerOrCreateLorvalorDefault,
            };

            PlatformSettingsHelper.TrySaveAppState(state);
            return response;
        }

        internal static ApiResult<RegisterResponse> RegisterDevice(AppState appState, Organization organization)
        {
            var response = ApiUtils.RegisterDevice(appState.LoginInfo, organization);
            // Assigned before the success check. Response is never null after a failed call
            // because ApiUtils fills it in.
            response.Response.AppState = appState;
            if (!response.Success)
                return response;

            appState.DeviceInfo = new DeviceInfo
            {
                Id = response.Response.Device?.Id,
                Name = response.Response.Device?.Name,
                Organization = response.Response.Organization
            };
            // Organization comes from the response, which ApiUtils defaults to the selected one
            // when the body is empty; Device is then null and the save fails without an id.
            PlatformSettingsHelper.TrySaveAppState(appState);

            return response;
        }

        private static LorvalorServerInfo GetServerInfo()
        {
            // The address needs a trailing slash, otherwise relative API paths replace its last
            // segment.
            var defAddress = CustomServerAddress ?? DEFAULT_SERVER_ADDRESS;

            // default configuration
            return new LorvalorServerInfo
            {
                Name = "Lorvalor Server",
                Url = new Uri(defAddress),
            };
        }

        private static Uri GetDownloadUri()
        {
            // Plain string concatenation, so CustomServerAddress must end with a slash. The {SWID}
            // and {Version} placeholders are left unexpanded.
            return new Uri((CustomServerAddress ?? DEFAULT_SERVER_ADDRESS) + DEFAULT_DOWNLOAD_URI);
        }
    }
}
