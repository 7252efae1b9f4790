/*
 * Base for checks that look up an external application's executable, read its file version and let
 * the subclass decide whether that version is supported. The lookup goes through
 * Confman.ExternalApplicationDirectory; a missing executable or an unsupported or unreadable
 * version yields Warning rather than Bad, so IsDeviceRequirementStatusPositive still counts the
 * requirement as passing.
 */
using Lorvalor.Platform.Common.Types.Modern;
using Lorvalor.Platform.Configuration;
using Lorvalor.Platform.Configuration.Enums.Paths;
using Lorvalor.Platform.Setup.Enums;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Lorvalor.Platform.Setup.ViewModel.DeviceRequirements
{
    internal abstract class KnownApplicationRequirementBase : DeviceRequirementBase
    {
        private readonly KnownApplication _application;

        protected KnownApplicationRequirementBase(KnownApplication application)
        {
            _application = application;
        }

        protected abstract string CommentOk { get; }

        protected abstract string CommentNotFound { get; }

        protected abstract string CommentBadVersion { get; }

        protected abstract string SupportedVersionsRange { get; }

        /// <summary>
        /// Receives null when the version could not be read, so overrides must handle null.
        /// </summary>
        protected abstract bool CheckVersion(FileVersionInfo version);

        public override Task CheckAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                Status = DeviceRequirementStatus.Loading;

                FilePath path = Confman.ExternalApplicationDirectory.GetFilePath(_application);

                if (path == null)
                {
                    Status = DeviceRequirementStatus.Warning;
                    Comment = CommentNotFound;
                    return;
                }

                var version = GetVersion(path);

                if (!CheckVersion(version))
                {
                    Status = DeviceRequirementStatus.Warning;
                    // Format arguments are the path, the supported range and the found version,
                    // which is null when the file's version info could not be read.
                    Comment = string.Format(CommentBadVersion, path, SupportedVersionsRange, version?.FileVersion);
                    return;
                }

                Status = DeviceRequirementStatus.Ok;
                // Format arguments here are the path and the found version.
                Comment = string.Format(CommentOk, path, version.FileVersion);
            });
        }

        /// <summary>
        /// Any failure reading version info becomes null instead of faulting the check task.
        /// </summary>
        private FileVersionInfo GetVersion(FilePath path)
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(path);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
