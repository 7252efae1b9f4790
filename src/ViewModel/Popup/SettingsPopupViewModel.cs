/*
 * Holds two view flags for the popup: whether it is shown, and whether the entered address is
 * invalid. Each flag raises a change notification when it really changes. IsUrlInvalid is only
 * stored and reported in this class. Cancel hides the popup and leaves IsUrlInvalid as it was.
 */
using Lorvalor.Platform.Setup.Model.Commands;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Popup
{
    /// <summary>
    /// State of the server-address popup on the login page.
    /// </summary>
    internal class SettingsPopupViewModel : BaseViewModel
    {
        private bool _settingsShown;
        private bool _isUrlInvalid;

        public bool SettingsShown
        {
            get => _settingsShown;
            set
            {
                if (value == _settingsShown) return;
                _settingsShown = value;
                OnPropertyChanged(nameof(SettingsShown));
            }
        }

        public bool IsUrlInvalid
        {
            get => _isUrlInvalid;
            set
            {
                if (value == _isUrlInvalid) return;
                _isUrlInvalid = value;
                OnPropertyChanged(nameof(IsUrlInvalid));
            }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand => _cancelCommand ??= new CommandHandler(_ => SettingsShown = false, () => true);
    }
}
