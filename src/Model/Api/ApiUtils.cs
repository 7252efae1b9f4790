using System;
using System.Collections.Generic;
using System.Windows.Input;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.State;
using Lorvalor.Platform.Setup.Properties;
using Newtonsoft.Json;


namespace Lorvalor.Platform.Setup.Model.Api
{
    internal static class ApiUtils
    {
        private static readonly Uri VERIFY_URL = new Uri("api/register/verify", UriKind.Relative);
        private static readonly Uri REGISTER_URL = new Uri("api/register/device", UriKind.Relative);
        private static readonly Uri REGISTER_SYNC_URL = new Uri("api/register/sync", UriKind.Relative);
        private static readonly Uri SERVER_SETTINGS_URL = new Uri("api/server/settings", UriKind.Relative);

        private static string _deviceAccessCode;
        /// <summary>
        /// Computed lazily once per process and cached. A null result is not cached, so hardware is
        /// queried again on the next access.
        /// </summary>
        public static string DeviceAccessCode => _deviceAccessCode ?? (_deviceAccessCode = GetDeviceAccessCode());

        public static ApiResult<VerifyResponse> VerifyUser(LorvalorServerInfo server, string username, string password)
        {
            return VerifyUser(new LoginInfo(server, username, password, null));
        }

        public static ApiResult<RegisterResponse> RegisterDevice(LoginInfo loginInfo, Organization selectedOrganization)
        {
            if (selectedOrganization == null) throw new ArgumentNullException(nameof(selectedOrganization));

            var rParams = new Dictionary<string, object>
            {
                {
                    "organizationId", selectedOrganization.Id
                },
            };

            var response = RequestPost<RegisterResponse>(REGISTER_URL, loginInfo, rParams);
            // An empty or "null" body deserialises to null. A stub carrying the chosen
            // organisation takes its place, with Device left null.
            if (response.Response == null)
                response.Response = new RegisterResponse
                {
                    Organization = selectedOrganization,
                }; // fix empty response
            return response;
        }

        public static ApiResult<ServerSettingsResponse> FetchServerSettings(Uri serverUri)
        {
            return RequestGet<ServerSettingsResponse>(SERVER_SETTINGS_URL, new LoginInfo { Server = new LorvalorServerInfo { Url = serverUri } });
        }

        public static ApiResult<SyncResponse> FetchDeviceSync(Uri serverUri)
        {
            return RequestPost<SyncResponse>(REGISTER_SYNC_URL, new LoginInfo { Server = new LorvalorServerInfo { Url = serverUri } });
        }

        private static ApiResult<VerifyResponse> VerifyUser(LoginInfo loginInfo)
        {
            return RequestPost<VerifyResponse>(VERIFY_URL, loginInfo);
        }

        private static ApiResult<T> RequestGet<T>(Uri relativeUrl, LoginInfo loginInfo,
            Dictionary<string, object> rParams = null)
        {
            return Request<T>(HttpUtils.Methods.Get, relativeUrl, loginInfo, rParams);
        }

        private static ApiResult<T> RequestPost<T>(Uri relativeUrl, LoginInfo loginInfo,
            Dictionary<string, object> rParams = null)
        {
            return Request<T>(HttpUtils.Methods.Post, relativeUrl, loginInfo, rParams);
        }

        private static ApiResult<T> Request<T>(HttpUtils.Methods method, Uri relativeUrl, LoginInfo loginInfo,
            Dictionary<string, object> rParams = null)
        {
            // The base Url must end with "/", otherwise its last path segment is replaced. For
            // example, ".../lorvalor-server/" plus "api/register/sync" gives
            // ".../lorvalor-server/api/register/sync".
            var url = new Uri(loginInfo.Server.Url, relativeUrl);

            var bodyParams = CreateRequestLoginParams(loginInfo);
            // Every request needs the hardware access code. If none can be computed, the request
            // fails without any network call.
            if (bodyParams == null)
                return new ApiResult<T>
                {
                    Success = false,
                    ErrorMessage = Resources.Api_NoDeviceAccessCode,
                };

            if (rParams != null)
                foreach (var param in rParams)
                {
                    // Login keys take precedence, and extra parameters can never override
                    // accessCode or the credentials.
                    if (!bodyParams.ContainsKey(param.Key))
                        bodyParams.Add(param.Key, param.Value);
                }

            var result = HttpUtils.Json(method, url, bodyParams);
            if (!result.Successful)
                return new ApiResult<T>
                {
                    Success = false,
                    ErrorMessage = result.ErrorMessage,
                };

            try
            {
                // Exceptions become a failed result, so callers only have to check Success.
                var response = JsonConvert.DeserializeObject<T>(result.Body);
                return new ApiResult<T>
                {
                    Success = true,
                    Response = response,
                };
            }
            catch (Exception ex)
            {
                return new ApiResult<T>
                {
                    Success = false,
                    ErrorMessage = ex.Message,
                };
            }
        }

        private static Dictionary<string, object> CreateRequestLoginParams(LoginInfo loginInfo)
        {
            if (string.IsNullOrEmpty(DeviceAccessCode))
                return null;

            var parameters = new Dictionary<string, object>
            {
                {"accessCode", DeviceAccessCode},
            };

            // A blank username is omitted, but an empty password or device name is still sent as
            // long as it is not null.
            if (!(string.IsNullOrWhiteSpace(loginInfo.Username)))
                parameters.Add("username", loginInfo.Username);

            if (loginInfo.Password != null)
                parameters.Add("password", loginInfo.Password);

            if (loginInfo.DeviceName != null)
                parameters.Add("deviceName", loginInfo.DeviceName);

            return parameters;
        }

        private static string GetDeviceAccessCode()
        {
            return HwUtils.GetDeviceSpecificNumber();
        }
    }
}
