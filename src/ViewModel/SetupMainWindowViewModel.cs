/*
 * Implements INavigableViewModel and hands itself to a new NavigationService, then uses that
 * service to open the welcome page and set the title. Title and ActualViewModel raise change
 * notifications, so the window can rebind when either is replaced.
 */
using Lorvalor.Platform.Setup.ViewModel.Interfaces;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using Lorvalor.Platform.Setup.ViewModel.Pages;

namespace Lorvalor.Platform.Setup.ViewModel
{
    /// <summary>
    /// View model of the main window; it starts on the Welcome page.
    /// </summary>
    internal class SetupMainWindowViewModel : BaseViewModel, INavigableViewModel
    {
        private string _title;
        private BaseViewModel _actualViewModel;

        public SetupMainWindowViewModel()
        {
            // The service must exist before the welcome view model, because that view model
            // receives the same instance to navigate onward.
            var navigation = new NavigationService(this);
            navigation.Navigate(new WelcomePageViewModel(navigation));
            navigation.SetTitleToCurrentLanguage();
        }

        public string Title
        {
            get => _title;
            set
            {
                if (value == _title) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public BaseViewModel ActualViewModel
        {
            get => _actualViewModel;
            set
            {
                // The comparison is by reference, so assigning the current view model again raises
                // no notification.
                if (value == _actualViewModel) return;
                _actualViewModel = value;
                OnPropertyChanged(nameof(ActualViewModel));
            }
        }
    }
}
