/*
 * Builds what the final page of the registration wizard shows, from one of two outcomes: a sync
 * result, meaning the server already knows the device, or a register result. The message, device
 * and flags are fixed in the constructor and never change later, so this class raises no change
 * notifications of its own. Only the sync constructor keeps a navigation service, and that is what
 * enables Back. Finish ends the process from here.
 */
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.Commands;
using Lorvalor.Platform.Setup.Properties;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using System;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Pages
{
    /// <summary>
    /// Last page: tells in words how the registration ended and shows the device.
    /// </summary>
    internal class FinalPageViewModel : BaseViewModel
    {
        private readonly NavigationService _navigation;

        /// <summary>
        /// The server already knows this device; Back returns through the given navigation.
        /// </summary>
        public FinalPageViewModel(NavigationService navigation, ApiResult<SyncResponse> syncResult)
        {
            _navigation = navigation;
            Message = Resources.DeviceAlreadyRegistered;
            // Response may be null even on this path, so Device can be null and HasDevice false.
            Device = syncResult.Response?.Device;
        }

        /// <summary>
        /// No navigation service is kept here, so CanGoBack is false and Back stays disabled.
        /// </summary>
        public FinalPageViewModel(ApiResult<RegisterResponse> registerResult)
        {
            IsRegistered = registerResult.Success;
            Message = IsRegistered ? Resources.DeviceRegisteredSucc : ErrorToMessage(registerResult.ErrorMessage);
            // Response is read only on success, so a failed result with a null Response is
            // accepted and leaves Device null.
            Device = IsRegistered ? registerResult.Response.Device : null;
        }

        public string Message { get; }

        public Device Device { get; }

        public bool HasDevice => Device != null;

        public bool IsRegistered { get; }

        public bool CanGoBack => _navigation != null;

        /// <summary>
        /// Turns a server error code into a localized message. Known codes get their own text, and
        /// null or empty gives the default text. Any other code is passed to string.Format with
        /// DeviceRegisteredErr as the format, so a code such as "device.notFound" still appears in
        /// the message.
        /// </summary>
        private static string ErrorToMessage(string error)
        {
            switch (error)
            {
                case "organization.deviceLimitExceeded":
                    return Resources.OrganizationDeviceLimitExceeded;
                case "organization.invalid":
                    return Resources.OrganizationInvalid;
                case "organization.missingOrganization":
                    return Resources.OrganizationMissingOrganization;
                case "device.alreadyRegistered":
                    return Resources.DeviceAlreadyRegistered;
                case null:
                case "":
                    return Resources.DefaultErrorFinalMessage;
                default:
                    return string.Format(Resources.DeviceRegisteredErr, error);
            }
        }

        #region Commands

        private ICommand _finishCommand;
        private ICommand _backCommand;

        /// <summary>
        /// Always enabled, and it exits the whole process with code 0 at once.
        /// </summary>
        public ICommand FinishCommand => _finishCommand ??= new CommandHandler(_ => Environment.Exit(0), () => true);

        /// <summary>
        /// CanExecute is false when no navigation service was given, so GoBack is never reached
        /// with a null _navigation through a disabled button.
        /// </summary>
        public ICommand BackCommand => _backCommand ??= new CommandHandler(_ => _navigation.GoBack(), () => CanGoBack);

        #endregion
    }
}
