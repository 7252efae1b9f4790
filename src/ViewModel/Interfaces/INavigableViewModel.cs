/*
 * Declares a view model with a title and a settable current child view model.
 */
namespace Lorvalor.Platform.Setup.ViewModel.Interfaces
{
  internal interface INavigableViewModel
  {
    string Title { get; set; }
    BaseViewModel ActualViewModel { get; set; }
  }
}
