/*
 * Configures the known-application check for the PowerPoint Viewer, supplying its resource texts
 * and accepting only file version 14.0.
 */
using Lorvalor.Platform.Configuration.Enums.Paths;
using Lorvalor.Platform.Setup.Properties;
using System.Diagnostics;

namespace Lorvalor.Platform.Setup.ViewModel.DeviceRequirements
{
    internal class PptViewerRequirement : KnownApplicationRequirementBase
    {
        public PptViewerRequirement() : base(KnownApplication.PowerPointViewer)
        {
        }

        public override string Title { get; } = Resources.Requirement_PptViewer;

        protected override string CommentOk { get; } = Resources.Requirement_PptViewer_OK;

        protected override string CommentNotFound { get; } = Resources.Requirement_PptViewer_NotFound;

        protected override string CommentBadVersion { get; } = Resources.Requirement_PptViewer_BadVersion;

        protected override string SupportedVersionsRange { get; } = "14.0";

        protected override bool CheckVersion(FileVersionInfo version)
        {
            // Only major 14 with minor 0 passes, whatever the build and private parts: 14.0 with
            // any build passes, 15.0 or 12.0 fails, and a null version fails.
            return version != null && version.FileMajorPart == 14 && version.FileMinorPart == 0;
        }
    }
}
