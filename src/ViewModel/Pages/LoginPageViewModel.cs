/*
 * Drives the login page: it owns the login form state, the settings popup and the requirements
 * popup, and exposes commands bound by the view. Logging in runs on a background task, calls
 * LoginViewModel.LoginUser and then routes through NavigationService to the final page or to the
 * organization choice page, depending on the organizations the server returned. The settings
 * commands validate and apply a server address, which LoginViewModel passes on to DeviceApiHelper
 * and the QR code.
 */
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.Commands;
using Lorvalor.Platform.Setup.View.Popups;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using Lorvalor.Platform.Setup.ViewModel.Popup;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Pages
{
    internal class LoginPageViewModel : BaseViewModel
    {
        private readonly NavigationService _navigation;

        public LoginPageViewModel(NavigationService navigation)
        {
            _navigation = navigation;
        }

        /// <summary>
        /// Disables the page's main commands while either popup is open, so nothing behind a popup
        /// can be triggered.
        /// </summary>
        public bool CanExecute => !SettingsViewModel.SettingsShown && !RequirementsViewModel.RequirementsShown;

        public LoginViewModel LoginViewModel { get; } = new LoginViewModel();

        public RequirementsCheckPopupViewModel RequirementsViewModel { get; } = new RequirementsCheckPopupViewModel();

        public SettingsPopupViewModel SettingsViewModel { get; } = new SettingsPopupViewModel();

        #region Commands

        private ICommand _loginCommand;
        private ICommand _backCommand;
        private ICommand _settingsCommand;
        private ICommand _requirementsCommand;
        private ICommand _saveSettingsCommand;
        private ICommand _setDefaultSettingsCommand;
        /// <summary>
        /// Each command is created on first access and cached in its backing field.
        /// </summary>
        public ICommand LoginCommand => _loginCommand ??= new CommandHandler(LoginCommandExecute, () => CanExecute);

        public ICommand SaveSettingsCommand => _saveSettingsCommand ??= new CommandHandler(SaveSettingsCommandExecute, () => true);

        public ICommand SetDefaultSettingsCommand => _setDefaultSettingsCommand ??= new CommandHandler(SetDefaultSettingsCommandExecute, () => true);

        public ICommand BackCommand => _backCommand ??= new CommandHandler(BackCommandExecute, () => CanExecute);

        public ICommand SettingsCommand => _settingsCommand ??= new CommandHandler(ShowSettingsCommandExecute, () => CanExecute);

        public ICommand RequirementsCommand => _requirementsCommand ??= new CommandHandler(ShowRequirementsCommandExecute, () => CanExecute);

        public void LoginCommandExecute(object parameter)
        {
            // Working is cleared when login fails and again after navigation.
            Working = true;

            Task.Factory.StartNew(() =>
            {
                // The password is read from the PasswordBox passed as the command parameter; any
                // other parameter passes a null password.
                var passwordBox = parameter as PasswordBox;
                var response = LoginViewModel.LoginUser(passwordBox?.Password);

                if (response == null)
                {
                    Working = false;
                    return;
                }

                // No organizations - Server just synced.
                if (LoginViewModel.AppState.LoginInfo.Server.Organizations == null)
                {
                    // LoginUser fills Organizations only when the device sync fails, so null here
                    // means the sync succeeded and its response goes straight to the final page.
                    _navigation.NavigateForce(new FinalPageViewModel(_navigation, response));
                }
                else if (LoginViewModel.AppState.LoginInfo.Server.Organizations?.Count <= 1)
                {
                    // A single organization is registered directly without showing the choice
                    // page.
                    var registerResponse = DeviceApiHelper.RegisterDevice(LoginViewModel.AppState, LoginViewModel.AppState.LoginInfo.Server.Organizations.First());
                    _navigation.NavigateForce(new FinalPageViewModel(registerResponse));
                }
                else
                {
                    // Several organizations: the user picks one on the next page, which performs
                    // the registration.
                    _navigation.NavigateForce(new OrganizationsPageViewModel(_navigation, LoginViewModel.AppState));
                }

                Working = false;
            });
        }

        /// <summary>
        /// Accepts only an absolute http or https address ending in "/lorvalor-server/"; anything
        /// else keeps the popup open and flags the address as invalid.
        /// </summary>
        public void SaveSettingsCommandExecute(object parameter)
        {
            // The address comes from the settings text box passed as parameter; without one,
            // nothing changes and the invalid flag keeps its value.
            var address = (parameter as View.Components.ClickSelectTextBox)?.Text;

            if (address == null)
            {
                return;
            }

            // The trailing slash is required, so an otherwise valid address ending in
            // lorvalor-server without the slash is rejected.
            if (Uri.TryCreate(address, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && address.EndsWith("/lorvalor-server/"))
            {
                SettingsViewModel.IsUrlInvalid = false;
                LoginViewModel.ServerAddress = address;
                SettingsViewModel.SettingsShown = false;
            }
            else
            {
                SettingsViewModel.IsUrlInvalid = true;
            }
        }

        public void SetDefaultSettingsCommandExecute(object parameter)
        {
            // The default is applied even when no text box is passed; the box only mirrors it.
            LoginViewModel.ServerAddress = DeviceApiHelper.DEFAULT_SERVER_ADDRESS;

            var textBox = parameter as View.Components.ClickSelectTextBox;

            if (textBox == null)
            {
                return;
            }

            textBox.Text = LoginViewModel.ServerAddress;
        }

        public void ShowSettingsCommandExecute(object parameter)
        {
            var settingsPopup = parameter as SettingsPopup;
            if (settingsPopup == null)
                return;

            // Seeds the popup's text box with the current address, so editing starts from it and
            // unsaved edits from an earlier opening are discarded.
            settingsPopup.ServerAddress.Text = LoginViewModel.ServerAddress;
            SettingsViewModel.SettingsShown = true;
        }

        public void ShowRequirementsCommandExecute(object parameter)
        {
            RequirementsViewModel.RequirementsShown = true;
        }

        public void BackCommandExecute(object parameter)
        {
            _navigation.GoBack();
        }

        #endregion
    }
}
