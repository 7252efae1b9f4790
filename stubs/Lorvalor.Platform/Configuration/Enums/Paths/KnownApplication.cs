// Stands in for the Lorvalor platform library Lorvalor.Platform.Configuration.

namespace Lorvalor.Platform.Configuration.Enums.Paths
{
    public enum KnownApplication
    {
        PowerPointViewer,
    }
}
