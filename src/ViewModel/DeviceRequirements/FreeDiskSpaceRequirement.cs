/*
 * Measures the free space on drive C: that is available to the current user, on a background task,
 * and grades it: under 500 MB is Bad, 500 MB up to just under 5000 MB is Warning, and 5000 MB or
 * more is Ok. The result and a comment with the formatted sizes are published through the
 * inherited Status and Comment properties.
 */
using Lorvalor.Platform.Common.Shared;
using Lorvalor.Platform.Setup.Enums;
using Lorvalor.Platform.Setup.Properties;
using System.IO;
using System.Threading.Tasks;

namespace Lorvalor.Platform.Setup.ViewModel.DeviceRequirements
{
    internal class FreeDiskSpaceRequirement : DeviceRequirementBase
    {
        private const long MB = 1048576; // 1024 * 1024
        private const long MIN_AVAILABLE_SPACE = 500 * MB;
        private const long WARN_AVAILABLE_SPACE = 5000 * MB;

        public override string Title { get; } = Resources.Requirement_FreeDiskSpace;

        public override Task CheckAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                Status = DeviceRequirementStatus.Loading;

                // Only drive C: is examined; AvailableFreeSpace honours per-user disk quotas, so
                // it can be less than the drive's total free space.
                DriveInfo drive = new DriveInfo(@"C:");

                if (drive.AvailableFreeSpace >= MIN_AVAILABLE_SPACE)
                {
                    // Example: 1000 MB free passes the 500 MB minimum but not this test, giving
                    // Warning with 5000 MB shown as the recommended amount.
                    if (drive.AvailableFreeSpace >= WARN_AVAILABLE_SPACE)
                    {
                        Status = DeviceRequirementStatus.Ok;
                        Comment = string.Format(Properties.Resources.Requirement_FreeDiskSpace_Ok,
                            StringUtils.FormatBytes(drive.AvailableFreeSpace));
                    }
                    else
                    {
                        Status = DeviceRequirementStatus.Warning;
                        Comment = string.Format(Properties.Resources.Requirement_FreeDiskSpace_Warning,
                            StringUtils.FormatBytes(drive.AvailableFreeSpace),
                            StringUtils.FormatBytes(WARN_AVAILABLE_SPACE));
                    }
                }
                else
                {
                    Status = DeviceRequirementStatus.Bad;
                    Comment = string.Format(Properties.Resources.Requirement_FreeDiskSpace_Bad,
                        StringUtils.FormatBytes(drive.AvailableFreeSpace),
                        StringUtils.FormatBytes(MIN_AVAILABLE_SPACE));
                }
            });
        }
    }
}
