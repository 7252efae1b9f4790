/*
 * Holds the login form and performs the login sequence against the selected server, filling the
 * shared AppState along the way. LoginUser verifies the credentials and fetches the device sync,
 * falling back to a flattened organization list when the sync fails. It fetches server settings
 * when URIs are missing, then stores LoginInfo and saves the state only after a successful sync.
 * IsLoginWrong and IsServerUnreachable report failures and are kept mutually exclusive.
 */
using Lorvalor.Platform.Setup.Model;
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.State;
using Lorvalor.Platform.Setup.View.Components;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Lorvalor.Platform.Setup.ViewModel.Pages
{
    internal class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Handed on by the login page to registration and the organization page, which read
        /// LoginInfo from it.
        /// </summary>
        public AppState AppState = PlatformSettingsHelper.CreateAppState();
        private string _email;
        private string _screenName;
        private string _serverAddress;

        private bool _isLoginWrong;
        private bool _isServerUnreachable;
        private BitmapImage _qrCodeImageSource;

        public LoginViewModel()
        {
            // Sets the field directly rather than through ServerAddress, so
            // DeviceApiHelper.CustomServerAddress is not assigned here and the QR image is
            // generated explicitly.
            _serverAddress = DeviceApiHelper.DEFAULT_SERVER_ADDRESS;
            PreServerAddress = _serverAddress;
            _qrCodeImageSource = QrGenerator.GenerateQrImage(_serverAddress);
        }

        public BitmapImage QrCodeImageSource
        {
            get { return _qrCodeImageSource; }
            set
            {
                if (Equals(value, _qrCodeImageSource)) return;
                _qrCodeImageSource = value;
                OnPropertyChanged(nameof(QrCodeImageSource));
            }
        }

        public bool IsLoginWrong
        {
            get => _isLoginWrong;
            set
            {
                if (value == _isLoginWrong) return;
                _isLoginWrong = value;

                // Setting one error flag clears the other, so at most one error shows; the mutual
                // calls stop because the other setter then sees its flag false.
                if (_isLoginWrong)
                {
                    IsServerUnreachable = false;
                }

                OnPropertyChanged(nameof(IsLoginWrong));
            }
        }

        public bool IsServerUnreachable
        {
            get => _isServerUnreachable;
            set
            {
                if (value == _isServerUnreachable) return;
                _isServerUnreachable = value;

                if (_isServerUnreachable)
                {
                    IsLoginWrong = false;
                }

                OnPropertyChanged(nameof(IsServerUnreachable));
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                if (value == _email) return;
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public string ScreenName
        {
            get => _screenName;
            set
            {
                if (value == _screenName) return;
                _screenName = value;
                OnPropertyChanged(nameof(ScreenName));
            }
        }

        public string ServerAddress
        {
            get => _serverAddress;
            set
            {
                if (value == _serverAddress) return;
                _serverAddress = value;
                // Changing the address regenerates the QR code and publishes the address to
                // DeviceApiHelper.CustomServerAddress.
                QrCodeImageSource = QrGenerator.GenerateQrImage(_serverAddress);
                DeviceApiHelper.CustomServerAddress = ServerAddress;
                OnPropertyChanged(nameof(ServerAddress));
            }
        }

        public string PreServerAddress { get; set; }

        public ApiResult<SyncResponse> LoginUser(string password)
        {
            LorvalorServerInfo serverInfo = GetSelectedServerInfo();

            ApiResult<VerifyResponse> verifyResult = ApiUtils.VerifyUser(serverInfo, Email, password);

            if (!verifyResult.Success)
            {
                // Only the error text user.invalid counts as bad credentials; any other failure is
                // reported as an unreachable server.
                if (verifyResult.ErrorMessage.Equals("user.invalid"))
                {
                    IsLoginWrong = true;
                }
                else
                {
                    IsServerUnreachable = true;
                }
                
                return null;
            }
            
            // Cleared first so a failed sync leaves no device from an earlier attempt.
            AppState.DeviceInfo = null;
            var syncResponse = ApiUtils.FetchDeviceSync(serverInfo.Url);
            if (syncResponse.Success)
            {
                AppState.DeviceInfo = new DeviceInfo(
                    syncResponse.Response?.Device?.Id, syncResponse.Response?.Device?.Name, verifyResult.Response.Organization);
            }
            else
            {
                // Without a sync the user must choose an organization, so the verified
                // organization tree is flattened into the server info.
                serverInfo.Organizations = AllOrganizationsToOneList(verifyResult.Response.Organization);
            }

            // The URIs are fetched only when missing; failing to get them aborts the login as
            // unreachable even though the credentials were accepted.
            if (serverInfo.MessagingUri == null || serverInfo.DownloadUri == null)
            {
                var serverSettingsResp = ApiUtils.FetchServerSettings(serverInfo.Url);
                if (serverSettingsResp.Success)
                {
                    serverInfo.MessagingUri = serverSettingsResp.Response.MessagingUri;
                    serverInfo.DownloadUri = GetDownloadUri();
                }
                else
                {
                    IsServerUnreachable = true;
                    return null;
                }
            }

            AppState.LoginInfo = new LoginInfo(serverInfo, Email, password, ScreenName);
            // Keeps the previous language when no resource culture has been chosen.
            AppState.Language = Properties.Resources.Culture ?? AppState.Language;

            if (syncResponse.Success)
            {
                // State is persisted only when the sync succeeded.
                PlatformSettingsHelper.TrySaveAppState(AppState);
            }

            IsLoginWrong = false;
            IsServerUnreachable = false;

            // Returns the sync result even when it was unsuccessful; the caller tells the cases
            // apart by the organization list.
            return syncResponse;
        }

        /// <summary>
        /// Flattens an organization tree in pre-order: the parent first, then each child followed
        /// by its descendants. Example: root R with child A, whose child G has child X, gives [R,
        /// A, G, X]; G is expanded by recursion, which adds G before X.
        /// </summary>
        private static List<Organization> AllOrganizationsToOneList(Organization mainOrganization)
        {
            var allOrgs = new List<Organization>
            {
                mainOrganization
            };

            if (mainOrganization.Children == null)
            {
                return allOrgs;
            }

            foreach (Organization child in mainOrganization.Children)
            {
                allOrgs.Add(child);
                if (child.Children != null && child.Children.Count > 0)
                {
                    foreach (Organization grandchild in child.Children)
                    {
                        if (grandchild.Children != null && grandchild.Children.Count > 0)
                        {
                            allOrgs.AddRange(AllOrganizationsToOneList(grandchild));
                        }
                        else
                        {
                            allOrgs.Add(grandchild);
                        }
                    }
                }
            }

            return allOrgs;
        }

        private Uri GetDownloadUri()
        {
            // Plain string concatenation, so the default download path is appended directly to the
            // address text.
            return new Uri(ServerAddress + DeviceApiHelper.DEFAULT_DOWNLOAD_URI);
        }

        private LorvalorServerInfo GetSelectedServerInfo()
        {
            // A new object on each call with only Name and Url set, which LoginUser then fills
            // with organizations and URIs; an address that is not an absolute URI makes the Uri
            // constructor throw.
            return new LorvalorServerInfo
            {
                Name = "LorvaLor Server",
                Url = new Uri(ServerAddress),
            };
        }
    }
}
