/*
 * Opens the requirements popup and checks the order and outcome of its four device checks, then
 * checks that Refresh runs them again. The checks finish in the background and are tracked by
 * Working, so WaitForChecks polls that flag before any assertion.
 */
using System;
using System.Threading;
using Lorvalor.Platform.Setup.Enums;
using Lorvalor.Platform.Setup.ViewModel.DeviceRequirements;
using Lorvalor.Platform.Setup.ViewModel.Popup;
using Xunit;

namespace Lorvalor.Platform.Setup.Tests
{
    public class RequirementsTests
    {
        /// <summary>
        /// Where the outcome depends on the machine running the tests, any of these three statuses
        /// is accepted.
        /// </summary>
        private static readonly DeviceRequirementStatus[] Results =
            { DeviceRequirementStatus.Ok, DeviceRequirementStatus.Warning, DeviceRequirementStatus.Bad };

        private static void WaitForChecks(RequirementsCheckPopupViewModel popup)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            // Polls every 20 ms for up to 30 seconds, and the assert fails the test if the checks
            // never finished.
            while (popup.Working && DateTime.UtcNow < deadline)
                Thread.Sleep(20);
            Assert.False(popup.Working);
        }

        [Fact]
        public void ChecksRunOnOpeningAndOnRefresh()
        {
            var popup = new RequirementsCheckPopupViewModel();
            WaitForChecks(popup);

            var ram = Assert.IsType<DeviceRamRequirement>(popup.Requirements[0]);
            Assert.Contains(ram.Status, Results);
            Assert.NotNull(ram.Comment);
            Assert.IsType<FreeDiskSpaceRequirement>(popup.Requirements[1]);
            var os = Assert.IsType<OsSupportedRequirement>(popup.Requirements[2]);
            Assert.Contains(os.Status, Results);
            Assert.NotNull(os.Comment);
            // The test expects the presentation viewer to be missing, so this check warns with the
            // not-found text.
            var ppt = Assert.IsType<PptViewerRequirement>(popup.Requirements[3]);
            Assert.Equal(DeviceRequirementStatus.Warning, ppt.Status);
            Assert.Equal(Properties.Resources.Requirement_PptViewer_NotFound, ppt.Comment);
            // No C: drive here, so that check cannot pass and neither can the summary.
            Assert.False(popup.RequirementsOk);

            var refreshed = false;
            // A Status change on the RAM check after Refresh shows that the checks ran again.
            ram.PropertyChanged += (sender, args) => refreshed |= args.PropertyName == nameof(ram.Status);
            popup.RefreshCommand.Execute(null);
            WaitForChecks(popup);
            Assert.True(refreshed);
        }
    }
}
