/*
 * Keeps a history of page view models with a current index and shows the selected one by setting
 * ActualViewModel on the main window view model. Navigate and NavigateForce advance the index and
 * then reuse, overwrite or append an entry; GoBack steps back without discarding later entries, so
 * they can be revisited going forward.
 */
using Lorvalor.Platform.Setup.Properties;
using Lorvalor.Platform.Setup.ViewModel.Interfaces;
using System.Collections.Generic;

namespace Lorvalor.Platform.Setup.ViewModel.Navigation
{
    internal sealed class NavigationService
    {
        private readonly INavigableViewModel _mainWindowViewModel;
        private readonly List<BaseViewModel> _navigationViewModels = new List<BaseViewModel>();
        /// <summary>
        /// Starts at -1 so the first navigation moves to index 0 and appends.
        /// </summary>
        private int _currentViewModelIndex = -1;

        public NavigationService(INavigableViewModel mainWindowViewModel)
        {
            _mainWindowViewModel = mainWindowViewModel;
        }

        public void Navigate(BaseViewModel viewModel)
        {
            // With no main window view model nothing happens, and the index is not advanced.
            if (_mainWindowViewModel == null)
                return;

            var canGoForward = CanGoForward();
            _currentViewModelIndex++;
            // Example: history [A, B, C] at index 0; Navigate with a new B moves to index 1 and
            // shows the existing B, keeping its state, while C stays in the list after it.
            if (canGoForward)
            {
                BaseViewModel currentViewModel = _navigationViewModels[_currentViewModelIndex];
                if (viewModel.GetType() == currentViewModel.GetType())
                {
                    _mainWindowViewModel.ActualViewModel = currentViewModel;
                }
                else
                {
                    _navigationViewModels[_currentViewModelIndex] = viewModel;
                    _mainWindowViewModel.ActualViewModel = viewModel;
                }
            }
            else
            {
                _navigationViewModels.Add(viewModel);
                _mainWindowViewModel.ActualViewModel = viewModel;
            }
        }

        public void NavigateForce(BaseViewModel viewModel)
        {
            if (_mainWindowViewModel == null)
                return;

            var canGoForward = CanGoForward();
            _currentViewModelIndex++;
            if (canGoForward)
            {
                // Always replaces the forward entry with the new instance, dropping whatever state
                // the old one held.
                _navigationViewModels[_currentViewModelIndex] = viewModel;
            }
            else
            {
                _navigationViewModels.Add(viewModel);
            }
            
            _mainWindowViewModel.ActualViewModel = viewModel;
        }

        public void GoBack()
        {
            if (CanGoBack())
            {
                _mainWindowViewModel.ActualViewModel = _navigationViewModels[--_currentViewModelIndex];
            }
        }

        public void SetTitleToCurrentLanguage()
        {
            _mainWindowViewModel.Title = Resources.Title;
        }

        private bool CanGoForward()
        {
            return _currentViewModelIndex < _navigationViewModels.Count - 1;
        }

        private bool CanGoBack()
        {
            // Index 0 is the first page, so there is nothing before it to return to.
            return _currentViewModelIndex > 0;
        }
    }
}
