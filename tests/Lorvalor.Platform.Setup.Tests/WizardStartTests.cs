/*
 * Exercises the start of the wizard and the navigation history. SetupMainWindowViewModel opens on
 * the Welcome page, and choosing a culture then going next shows the licence page with a localized
 * title. On the licence page, Next is enabled only after agreement, and Back returns the same
 * Welcome instance. Tests that change the static Resources.Culture reset it to null in finally
 * blocks. The assembly attribute turns off parallel runs because culture, the settings file and
 * the custom server address are shared process-wide.
 */
using System.Globalization;
using System.Linq;
using Lorvalor.Platform.Setup.Properties;
using Lorvalor.Platform.Setup.ViewModel;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using Lorvalor.Platform.Setup.ViewModel.Pages;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvalor.Platform.Setup.Tests
{
    public class WizardStartTests
    {
        [Fact]
        public void StartShowsWelcomeAndCzechChoiceReachesLicenceInCzech()
        {
            try
            {
                var window = new SetupMainWindowViewModel();
                var welcome = Assert.IsType<WelcomePageViewModel>(window.ActualViewModel);

                // Choosing the Czech culture is what makes the window title below appear in Czech,
                // and it is why the finally block resets the culture.
                welcome.SelectCultureCommand.Execute(welcome.AllAvailableCultures.Single(c => c.CultureInfo.Name == "cs-CZ"));
                welcome.NextPageCommand.Execute(null);

                Assert.IsType<LicenseAgreementViewModel>(window.ActualViewModel);
                Assert.Equal("Platforma Lorvalor", window.Title);
            }
            finally
            {
                // Resources.Culture is static, so leaving it set would change the text that later
                // tests see.
                Resources.Culture = null;
            }
        }

        [Fact]
        public void ResourcesFollowTheChosenCulture()
        {
            try
            {
                Resources.Culture = new CultureInfo("cs-CZ");
                Assert.Equal("Zpět", Resources.ButtonBack);
                Resources.Culture = new CultureInfo("en-US");
                Assert.Equal("Back", Resources.ButtonBack);
            }
            finally
            {
                Resources.Culture = null;
            }
        }

        [Fact]
        public void LicenceNextWaitsForAgreementAndBackReturnsToTheSameWelcome()
        {
            var window = new SetupMainWindowViewModel();
            // The page is kept so the test can check that Back returns this exact instance rather
            // than a new page.
            var welcome = window.ActualViewModel;
            ((WelcomePageViewModel)welcome).NextPageCommand.Execute(null);
            var licence = (LicenseAgreementViewModel)window.ActualViewModel;

            Assert.False(licence.NextPageCommand.CanExecute(null));
            licence.IsAgreed = true;
            Assert.True(licence.NextPageCommand.CanExecute(null));

            licence.BackCommand.Execute(null);
            Assert.Same(welcome, window.ActualViewModel);
        }

        private class PageA : BaseViewModel { }

        private class PageB : BaseViewModel { }

        [Fact]
        public void NavigationReusesOrReplacesTheNextSlotAfterBack()
        {
            var window = new TestWindow();
            var navigation = new NavigationService(window);
            var a = new PageA();
            var b = new PageB();
            navigation.Navigate(a);
            navigation.Navigate(b);
            // History now holds a then b, with the current position back on a.
            navigation.GoBack();

            // Navigating to a page of the same type as the next slot reuses the existing b, and
            // the new instance is dropped.
            navigation.Navigate(new PageB());
            Assert.Same(b, window.ActualViewModel);

            navigation.GoBack();
            var forced = new PageB();
            // NavigateForce replaces the next slot even when the type matches.
            navigation.NavigateForce(forced);
            Assert.Same(forced, window.ActualViewModel);

            navigation.GoBack();
            Assert.Same(a, window.ActualViewModel);
            // The forced page now fills the slot and is reused just as b was before.
            navigation.Navigate(new PageB());
            Assert.Same(forced, window.ActualViewModel);
        }
    }
}
