using System.Globalization;

namespace Lorvalor.Platform.Setup.Model
{
    /// <summary>
    /// Pairs a CultureInfo with the name shown for it.
    /// </summary>
    public class Culture
    {
        public CultureInfo CultureInfo { get; }

        public string Name { get; }

        public Culture(CultureInfo cultureInfo, string name)
        {
            CultureInfo = cultureInfo;
            Name = name;
        }
    }
}
