// Stands in for the Lorvalor platform library Lorvalor.Platform.Configuration.

using System;
using System.IO;
using Lorvalor.Platform.Common.Types.Modern;
using Lorvalor.Platform.Configuration.Enums.Paths;

namespace Lorvalor.Platform.Configuration
{
    public static class Confman
    {
        public static class ExternalApplicationDirectory
        {
            /// <summary>
            /// Returns the installed executable of the application, or null when it is not installed.
            /// </summary>
            public static FilePath GetFilePath(KnownApplication application)
            {
                switch (application)
                {
                    case KnownApplication.PowerPointViewer:
                        return FindInProgramFiles(Path.Combine("Microsoft Office", "Office14", "PPTVIEW.EXE"));
                    default:
                        throw new ArgumentOutOfRangeException(nameof(application));
                }
            }

            private static FilePath FindInProgramFiles(string relativePath)
            {
                var roots = new[]
                {
                    Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                    Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
                };

                foreach (var root in roots)
                {
                    if (string.IsNullOrEmpty(root))
                        continue;

                    var path = Path.Combine(root, relativePath);
                    if (File.Exists(path))
                        return new FilePath(path);
                }

                return null;
            }
        }
    }
}
