/*
 * Reports the operating system as supported when its major version is 6 or higher and unsupported
 * otherwise, putting a readable OS name into the comment.
 */
using Lorvalor.Platform.Setup.Enums;
using Lorvalor.Platform.Setup.Properties;
using System;
using System.Linq;
using System.Management;
using System.Threading.Tasks;

namespace Lorvalor.Platform.Setup.ViewModel.DeviceRequirements
{
    internal class OsSupportedRequirement : DeviceRequirementBase
    {
        public override string Title { get; } = Resources.Requirement_SupportedOs;

        public override Task CheckAsync()
        {
            // Unlike the other checks, Loading is set on the calling thread before the task
            // starts, so it is already visible when CheckAsync returns.
            Status = DeviceRequirementStatus.Loading;

            return Task.Factory.StartNew(() =>
            {
                // Example: a major version of 5 gives Bad, while 6 or 10 gives Ok.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    Status = DeviceRequirementStatus.Ok;
                    Comment = string.Format(Properties.Resources.Requirement_SupportedOs_Ok, FriendlyOsName());
                }
                else
                {
                    Status = DeviceRequirementStatus.Bad;
                    Comment = string.Format(Properties.Resources.Requirement_SupportedOs_Bad, FriendlyOsName());
                }
            });
        }

        /// <summary>
        /// Asks WMI for the Caption of Win32_OperatingSystem; if the query fails or yields no
        /// caption, falls back to Environment.OSVersion.VersionString.
        /// </summary>
        private string FriendlyOsName()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                using (var results = searcher.Get())
                {
                    var nameInfo = results.Cast<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();

                    return nameInfo?.ToString().Trim() ?? Environment.OSVersion.VersionString;
                }
            }
            catch (Exception)
            {
                return Environment.OSVersion.VersionString;
            }
        }
    }
}
