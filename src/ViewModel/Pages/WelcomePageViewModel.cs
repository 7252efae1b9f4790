/*
 * Handles the first page: choosing the interface language and moving on to the license agreement.
 * Choosing a culture sets Properties.Resources.Culture for the whole application, and moving on
 * navigates first and then refreshes the window title so it appears in the chosen language.
 */
using Lorvalor.Platform.Setup.Model;
using Lorvalor.Platform.Setup.Model.Commands;
using Lorvalor.Platform.Setup.ViewModel.Interfaces;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;

namespace Lorvalor.Platform.Setup.ViewModel.Pages
{
    internal class WelcomePageViewModel : BaseViewModel
    {
        private readonly NavigationService _navigation;
        /// <summary>
        /// Starts from the resource culture already in effect, which is null when none has been
        /// set.
        /// </summary>
        private CultureInfo _selectedCulture = Properties.Resources.Culture;

        /// <summary>
        /// Static and shared by every instance; AllAvailableCultures exposes this same list object.
        /// </summary>
        public static List<Culture> _allAvailableCultures = new List<Culture>
        {
            new Culture(new CultureInfo("en-US"), "English"),
            new Culture(new CultureInfo("cs-CZ"), "Czech"),
        };

        public WelcomePageViewModel(NavigationService navigation)
        {
            _navigation = navigation;
        }

        public List<Culture> AllAvailableCultures { get; } = _allAvailableCultures;

        public CultureInfo SelectedCulture
        {
            get => _selectedCulture;
            set
            {
                // No equality check: every assignment updates the resource culture and raises
                // PropertyChanged.
                _selectedCulture = value;
                Properties.Resources.Culture = _selectedCulture;
                OnPropertyChanged(nameof(SelectedCulture));
            }
        }

        public bool CanExecute => true;

        #region Commands

        private ICommand _nextPageCommand;
        private ICommand _selectCultureCommand;

        public ICommand NextPageCommand => _nextPageCommand ??= new CommandHandler(NextPageCommandExecute, () => CanExecute);

        private void NextPageCommandExecute(object parameter)
        {
            _navigation.Navigate(new LicenseAgreementViewModel(_navigation));
            // Runs after navigation so the title is read with the culture chosen on this page.
            _navigation.SetTitleToCurrentLanguage();
        }

        public ICommand SelectCultureCommand => _selectCultureCommand ??= new CommandHandler(SelectCultureCommandExecute, () => CanExecute);

        private void SelectCultureCommandExecute(object parameter)
        {
            // The parameter must be a Culture entry from the list; any other type makes the cast
            // throw.
            Culture culture = (Culture)parameter;
            SelectedCulture = culture.CultureInfo;
        }

        #endregion
    }
}
