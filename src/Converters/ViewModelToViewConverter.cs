/*
 * Turns a view model into the WPF page that displays it. Each Convert call builds a new page
 * instance and sets the view model as its DataContext, so a binding that re-evaluates gets a fresh
 * page.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Lorvalor.Platform.Setup.View.Pages;
using Lorvalor.Platform.Setup.ViewModel;
using Lorvalor.Platform.Setup.ViewModel.Pages;

namespace Lorvalor.Platform.Setup.Converters
{
    internal class ViewModelToViewConverter : IValueConverter
    {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
        // Null fails this type test too, so a null value throws here.
        if (!(value is BaseViewModel))
          throw new ArgumentException("Cannot convert object which does not inherit BaseViewModel.");

        if (value is WelcomePageViewModel)
          return new WelcomePage {DataContext = value};

        if (value is LicenseAgreementViewModel)
          return new LicenseAgreementPage() {DataContext = value};

        if (value is LoginPageViewModel)
          return new LoginPage {DataContext = value};

        if (value is OrganizationsPageViewModel)
          return new OrganizationsPage {DataContext = value};

        if (value is FinalPageViewModel)
          return new FinalPage {DataContext = value};

        // A BaseViewModel subtype with no branch above ends here.
        throw new ArgumentException("Unknown ViewModel.");
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
        throw new NotImplementedException();
      }
    }
}
