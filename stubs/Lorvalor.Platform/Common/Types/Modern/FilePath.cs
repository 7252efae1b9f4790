// Stands in for the Lorvalor platform library Lorvalor.Platform.Common.

namespace Lorvalor.Platform.Common.Types.Modern
{
    /// <summary>
    /// A file system path that can be used wherever a string path is expected.
    /// </summary>
    public class FilePath
    {
        private readonly string _path;

        public FilePath(string path)
        {
            _path = path;
        }

        public static implicit operator string(FilePath filePath)
        {
            return filePath?._path;
        }

        public override string ToString()
        {
            return _path;
        }
    }
}
