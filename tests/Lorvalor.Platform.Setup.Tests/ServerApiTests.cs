/*
 * Calls the setup API helpers against a running TestServer. It covers user verification with a
 * good password, a bad one and nothing listening. It also covers the server settings request and
 * device synchronization before and after a device is registered. The last test reads the saved
 * platform settings to see what a successful sync wrote.
 */
using System;
using System.Linq;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Configuration.Settings.Platform.V2;
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Setup.Model.State;
using Xunit;

namespace Lorvalor.Platform.Setup.Tests
{
    public class ServerApiTests
    {
        /// <summary>
        /// Builds server info that carries only the URL.
        /// </summary>
        private static LorvalorServerInfo Server(Uri url) => new LorvalorServerInfo { Url = url };

        [Fact]
        public void VerifyReturnsTheOrganizationTreeOrTheServersError()
        {
            using (var server = new TestServer())
            {
                var ok = ApiUtils.VerifyUser(Server(server.Url), "alice@example.com", "alice-pass");
                Assert.True(ok.Success);
                Assert.Equal(100, ok.Response.Organization.Id);
                Assert.Equal(new[] { 110, 120 }, ok.Response.Organization.Children.Select(o => o.Id));
                Assert.Equal(111, ok.Response.Organization.Children[0].Children.Single().Id);

                var wrong = ApiUtils.VerifyUser(Server(server.Url), "alice@example.com", "nope");
                Assert.False(wrong.Success);
                // The server's error key comes through unchanged as ErrorMessage.
                Assert.Equal("user.invalid", wrong.ErrorMessage);
            }

            // FreePort releases the port it found, so nothing listens there. The call still
            // returns a failed result with a message rather than throwing.
            var closed = ApiUtils.VerifyUser(Server(new Uri($"http://127.0.0.1:{TestServer.FreePort()}/lorvalor-server/")), "a", "b");
            Assert.False(closed.Success);
            Assert.False(string.IsNullOrEmpty(closed.ErrorMessage));
        }

        [Fact]
        public void ServerSettingsGiveTheMessagingUriWithTheVirtualHostAsPath()
        {
            using (var server = new TestServer())
            {
                var settings = ApiUtils.FetchServerSettings(server.Url);
                Assert.True(settings.Success);
                // OriginalString compares the text as given rather than a normalized form of the
                // URI.
                Assert.Equal("amqp://127.0.0.1:5672/%2f", settings.Response.MessagingUri.OriginalString);
            }
        }

        [Fact]
        public void SyncFailsForAnUnknownDeviceAndSavesTheSettingsOfARegisteredOne()
        {
            using (var server = new TestServer())
            {
                // Sync takes the server address from this static, and the SettingsGuard base of
                // TestServer clears it again on Dispose.
                DeviceApiHelper.CustomServerAddress = server.Url.ToString();

                // Before any registration, the sync fails with the server's not-found key.
                var unknown = DeviceApiHelper.TryToSynchronizeDeviceWithServer();
                Assert.False(unknown.Success);
                Assert.Equal("device.notFound", unknown.ErrorMessage);

                var login = new LoginInfo(Server(server.Url), "bob@example.com", "bob-pass", "Reception");
                // After this registration the same sync call succeeds and returns the device under
                // the name given in LoginInfo.
                var registered = ApiUtils.RegisterDevice(login, new Model.Api.Register.Organization { Id = 200 });
                Assert.True(registered.Success);

                var synced = DeviceApiHelper.TryToSynchronizeDeviceWithServer();
                Assert.True(synced.Success);
                Assert.Equal("Reception", synced.Response.Device.Name);

                // Reloading from disk shows that the sync stored the registered device id and both
                // URIs that came from the server.
                Assert.True(SettingsManager.Instance.LoadPlatformSettings(null, null));
                var saved = (PlatformSettingsV2)SettingsManager.Instance.PlatformSettings;
                Assert.Equal(registered.Response.Device.Id, saved.Connection.SoftwareId);
                Assert.Equal(server.Url + "device/generator/{SWID}/{Version}", saved.Connection.DownloadUri.OriginalString);
                Assert.Equal("amqp://127.0.0.1:5672/%2f", saved.Connection.MessagingUri.OriginalString);
            }
        }
    }
}
