/*
 * Checks installed physical memory on a background task and grades it against two thresholds,
 * publishing the result through the inherited Status and Comment properties. Below 2048 MB is Bad,
 * from 2048 MB up to just under 4096 MB is Warning, and 4096 MB or more is Ok.
 */
using Lorvalor.Platform.Common.Shared;
using Lorvalor.Platform.Setup.Enums;
using Lorvalor.Platform.Setup.Properties;
using System.Threading.Tasks;

namespace Lorvalor.Platform.Setup.ViewModel.DeviceRequirements
{
    internal class DeviceRamRequirement : DeviceRequirementBase
    {
        /// <summary>
        /// Bytes per mebibyte; both thresholds below are multiples of it.
        /// </summary>
        private const long MB = 1048576; // 1024 * 1024
        private const long MIN_RAM = 2048 * MB;
        private const long WARN_RAM = 4096 * MB;

        public override string Title { get; } = Resources.Requirement_DeviceRam;

        public override Task CheckAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Status and Comment change on the task's thread, so their PropertyChanged events
                // are raised there rather than on the caller's thread.
                Status = DeviceRequirementStatus.Loading;

                var mem = SystemInfo.General.Instance.Memory;

                if (mem.TotalPhys >= MIN_RAM)
                {
                    // Example: 3072 MB passes the 2048 MB minimum but fails this test, so the
                    // result is Warning and the comment names 4096 MB as the recommended size.
                    if (mem.TotalPhys >= WARN_RAM)
                    {
                        Status = DeviceRequirementStatus.Ok;
                        Comment = string.Format(Properties.Resources.Requirement_DeviceRam_Ok,
                            StringUtils.FormatBytes((long)mem.TotalPhys));
                    }
                    else
                    {
                        Status = DeviceRequirementStatus.Warning;
                        Comment = string.Format(Properties.Resources.Requirement_DeviceRam_Warning,
                            StringUtils.FormatBytes((long)mem.TotalPhys),
                            StringUtils.FormatBytes(WARN_RAM));
                    }
                }
                else
                {
                    Status = DeviceRequirementStatus.Bad;
                    Comment = string.Format(Properties.Resources.Requirement_DeviceRam_Bad,
                        StringUtils.FormatBytes((long)mem.TotalPhys),
                        StringUtils.FormatBytes(MIN_RAM));
                }
            });
        }
    }
}
