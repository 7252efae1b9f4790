/*
 * Checks that saving the app state fails while the messaging URI is missing and succeeds once it
 * is set. It then checks that a newly created state reads back the saved language, device id and
 * both URIs.
 */
using System;
using System.Globalization;
using Lorvalor.Platform.Setup.Model;
using Lorvalor.Platform.Setup.Model.State;
using Xunit;

namespace Lorvalor.Platform.Setup.Tests
{
    public class PlatformSettingsTests
    {
        [Fact]
        public void SavingNeedsAllThreeValuesAndWhatIsSavedIsReadBack()
        {
            // The guard puts back whatever settings file existed before, because this test writes
            // the real one.
            using (new SettingsGuard())
            {
                var state = PlatformSettingsHelper.CreateAppState();
                state.Language = new CultureInfo("cs-CZ");
                state.DeviceInfo = new DeviceInfo { Id = "device-1" };
                state.LoginInfo = new LoginInfo { Server = new LorvalorServerInfo { DownloadUri = new Uri("http://127.0.0.1/download") } };
                // A download URI on its own is not enough, so without a messaging URI the save is
                // refused.
                Assert.False(PlatformSettingsHelper.TrySaveAppState(state));

                state.LoginInfo.Server.MessagingUri = new Uri("amqp://127.0.0.1:5672/%2f");
                Assert.True(PlatformSettingsHelper.TrySaveAppState(state));

                // A second CreateAppState reads from the saved settings, so the asserts below
                // prove the values made the round trip through the file.
                var read = PlatformSettingsHelper.CreateAppState();
                Assert.Equal("cs-CZ", read.Language.Name);
                Assert.Equal("device-1", read.DeviceInfo.Id);
                Assert.Equal(new Uri("http://127.0.0.1/download"), read.LoginInfo.Server.DownloadUri);
                Assert.Equal(new Uri("amqp://127.0.0.1:5672/%2f"), read.LoginInfo.Server.MessagingUri);
            }
        }
    }
}
