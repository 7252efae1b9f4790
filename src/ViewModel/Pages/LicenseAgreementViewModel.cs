/*
 * Backs the licence page. IsAgreed gates the Next command, and Next hands the same navigation
 * service on to a new login view model. Back asks that service to go back.
 */
using Lorvalor.Platform.Setup.Model.Commands;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Pages
{
    /// <summary>
    /// Licence page; the wizard goes on to the login page only once the agreement is accepted.
    /// </summary>
    internal class LicenseAgreementViewModel : BaseViewModel
    {
        private readonly NavigationService _navigation;
        private bool _isAgreed;

        public LicenseAgreementViewModel(NavigationService navigation)
        {
            _navigation = navigation;
        }

        public bool IsAgreed
        {
            get => _isAgreed;
            set
            {
                if (value == _isAgreed) return;
                _isAgreed = value;
                // The Next button does not depend on this event. CommandHandler reads IsAgreed
                // again whenever WPF's CommandManager suggests a requery.
                OnPropertyChanged(nameof(IsAgreed));
            }
        }

        #region Commands

        private ICommand _nextPageCommand;
        private ICommand _backCommand;

        /// <summary>
        /// Created once on first access. CanExecute reads IsAgreed on every query, so Next is
        /// enabled exactly while the agreement is accepted.
        /// </summary>
        public ICommand NextPageCommand => _nextPageCommand ??= new CommandHandler(NextPageCommandExecute, () => IsAgreed);

        public ICommand BackCommand => _backCommand ??= new CommandHandler(BackCommandExecute, () => true);

        private void NextPageCommandExecute(object parameter)
        {
            // A new login view model is built on every press.
            _navigation.Navigate(new LoginPageViewModel(_navigation));
        }

        private void BackCommandExecute(object parameter)
        {
            _navigation.GoBack();
        }

        #endregion
    }
}
