/*
 * Drives device registration through the wizard. The root organization tree is fetched for a
 * signed-in user from TestServer and put into the app state. The Organizations page's commands
 * then run until navigation reaches the Final page. The tests check the Final page's message and
 * device for a success and for a device-limit error, and the settings saved on success. They also
 * cover the result of an empty register answer and the wording of other failures.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Settings.Platform.V2;
using Lorvalor.Platform.Setup.Model;
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Setup.Model.Api.Register;
using Lorvalor.Platform.Setup.Model.State;
using Lorvalor.Platform.Setup.Properties;
using Lorvalor.Platform.Setup.ViewModel.Navigation;
using Lorvalor.Platform.Setup.ViewModel.Pages;
using Xunit;

namespace Lorvalor.Platform.Setup.Tests
{
    public class RegistrationTests
    {
        /// <summary>
        /// Chooses the organization at the given place on the Organizations page, as a user who
        /// has signed in as alice, and waits for the Final page.
        /// </summary>
        private static FinalPageViewModel RegisterWith(TestServer server, int organizationIndex)
        {
            var root = ApiUtils.VerifyUser(new LorvalorServerInfo { Url = server.Url }, "alice@example.com", "alice-pass").Response.Organization;
            // Organizations are listed as the root, its first child, that child's first child,
            // then the root's second child, so index 1 and index 3 name two different children of
            // the root.
            var serverInfo = new LorvalorServerInfo
            {
                Url = server.Url,
                MessagingUri = ApiUtils.FetchServerSettings(server.Url).Response.MessagingUri,
                DownloadUri = new Uri(server.Url + "device/generator/{SWID}/{Version}"),
                Organizations = new List<Organization> { root, root.Children[0], root.Children[0].Children[0], root.Children[1] },
            };
            var appState = PlatformSettingsHelper.CreateAppState();
            // The last argument is the device name that the success test later expects on the
            // Final page's device.
            appState.LoginInfo = new LoginInfo(serverInfo, "alice@example.com", "alice-pass", "Lobby");

            var window = new TestWindow();
            var navigation = new NavigationService(window);
            var page = new OrganizationsPageViewModel(navigation, appState);
            navigation.Navigate(page);

            page.SelectedOrganizationCommand.Execute(page.AllOrganizations[organizationIndex]);
            page.FinishCommand.Execute(null);

            // Registration can finish after Execute returns, so the window is polled every 20 ms
            // for up to 30 seconds.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!(window.ActualViewModel is FinalPageViewModel) && DateTime.UtcNow < deadline)
                Thread.Sleep(20);
            // If the deadline passes first, IsType fails the test and reports whichever page is
            // still showing.
            return Assert.IsType<FinalPageViewModel>(window.ActualViewModel);
        }

        [Fact]
        public void ChosenOrganizationRegistersTheDeviceAndSavesItsId()
        {
            using (var server = new TestServer())
            {
                var final = RegisterWith(server, 1);

                Assert.Equal(Resources.DeviceRegisteredSucc, final.Message);
                Assert.Equal("Lobby", final.Device.Name);
                // Reloading the settings from disk proves the new device id was written as the
                // connection's software id.
                Assert.True(SettingsManager.Instance.LoadPlatformSettings(null, null));
                Assert.Equal(final.Device.Id, ((PlatformSettingsV2)SettingsManager.Instance.PlatformSettings).Connection.SoftwareId);
            }
        }

        [Fact]
        public void OrganizationAtItsDeviceLimitEndsWithThatError()
        {
            using (var server = new TestServer())
            {
                // TestServer answers a registration for this organization with the device-limit
                // error instead of a device.
                var final = RegisterWith(server, 3);

                Assert.Equal(Resources.OrganizationDeviceLimitExceeded, final.Message);
                Assert.False(final.HasDevice);
            }
        }

        [Fact]
        public void EmptyRegisterAnswerEndsInSuccessWithTheChosenOrganization()
        {
            using (var server = new EmptyBodyServer())
            {
                // The organization is built locally rather than fetched, and it is passed straight
                // to RegisterDevice.
                var organization = new Organization { Id = 200, Name = "Bob Single Org" };
                var appState = new AppState { LoginInfo = new LoginInfo(new LorvalorServerInfo { Url = server.Url }, "bob@example.com", "bob-pass", "Lobby") };

                // The server's empty 200 answer counts as success but yields no device, so only
                // the organization given here ends up in DeviceInfo.
                var final = new FinalPageViewModel(DeviceApiHelper.RegisterDevice(appState, organization));

                Assert.Equal(Resources.DeviceRegisteredSucc, final.Message);
                Assert.False(final.HasDevice);
                Assert.Same(organization, appState.DeviceInfo.Organization);
            }
        }

        [Fact]
        public void FinalPageNamesEveryOtherFailureInWords()
        {
            // An error message is formatted into DeviceRegisteredErr, and a result with neither a
            // response nor an error falls back to DefaultErrorFinalMessage.
            Assert.Equal(string.Format(Resources.DeviceRegisteredErr, "boom"),
                new FinalPageViewModel(new ApiResult<RegisterResponse> { ErrorMessage = "boom" }).Message);
            Assert.Equal(Resources.DefaultErrorFinalMessage,
                new FinalPageViewModel(new ApiResult<RegisterResponse>()).Message);
        }
    }
}
