// Stands in for the Lorvalor platform library Lorvalor.Platform.Common.

using System.Globalization;

namespace Lorvalor.Platform.Common.Shared
{
    public static class StringUtils
    {
        private static readonly string[] _units = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Formats a byte count with a 1024-based unit and at most one decimal, e.g. "1.5 GB".
        /// </summary>
        public static string FormatBytes(long bytes)
        {
            double value = bytes;
            var unit = 0;
            while ((value >= 1024 || value <= -1024) && unit < _units.Length - 1)
            {
                value /= 1024;
                unit++;
            }

            return value.ToString("0.#", CultureInfo.InvariantCulture) + " " + _units[unit];
        }
    }
}
