// Stands in for the Lorvalor platform library Lorvalor.Platform.Configuration.

namespace Lorvalor.Platform.Configuration.Settings
{
    /// <summary>
    /// Base type of the platform settings; the concrete layout lives in a versioned subclass.
    /// </summary>
    public abstract class PlatformSettings
    {
    }
}
