/*
 * Lets the user choose one of the organizations collected during login and registers the device
 * with it. The list comes from the AppState's server info with the first entry preselected, and
 * Finish registers on a background task before forcing navigation to the final page with the
 * registration result.
 */
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.Commands;
using Lorvalor.Platform.Setup.Model.State;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Pages
{
    internal class OrganizationsPageViewModel : BaseViewModel
    {
        private readonly NavigationService _navigation;
        private readonly AppState _appState;

        public Organization SelectedOrganization { get; set; }

        public List<Organization> AllOrganizations { get; }

        public OrganizationsPageViewModel(
            NavigationService navigation,
            AppState appState)
        {
            _appState = appState;
            _navigation = navigation;

            AllOrganizations = _appState.LoginInfo.Server.Organizations;
            // Preselects the first organization so Finish works without an explicit choice; the
            // list must not be empty here.
            SelectedOrganization = AllOrganizations.First();
        }

        public bool CanExecute => true;

        #region Commands

        private ICommand _selectedOrganizationCommand;
        private ICommand _finishCommand;
        private ICommand _backCommand;

        public ICommand SelectedOrganizationCommand => _selectedOrganizationCommand ??= new CommandHandler(OrganizationCommandExecute, () => CanExecute);

        public ICommand FinishCommand => _finishCommand ??= new CommandHandler(FinishCommandExecute, () => CanExecute);

        public ICommand BackCommand => _backCommand ??= new CommandHandler(BackCommandExecute, () => CanExecute);

        public void OrganizationCommandExecute(object parameter)
        {
            // The parameter must be an Organization; any other type makes the cast throw.
            SelectedOrganization = (Organization)parameter;
        }

        public void FinishCommandExecute(object parameter)
        {
            Working = true;

            Task.Factory.StartNew(() =>
            {
                // Working stays true until registration and navigation have finished.
                var registerResponse = DeviceApiHelper.RegisterDevice(_appState, SelectedOrganization);
                // NavigateForce replaces any final page left from an earlier attempt instead of
                // reusing it, as Navigate would for the same type.
                _navigation.NavigateForce(new FinalPageViewModel(registerResponse));
                Working = false;
            });
        }

        public void BackCommandExecute(object parameter)
        {
            _navigation.GoBack();
        }

        #endregion
    }
}
