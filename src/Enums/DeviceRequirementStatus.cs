/*
 * Lists the states a device requirement check can be in.
 */
namespace Lorvalor.Platform.Setup.Enums
{
    internal enum DeviceRequirementStatus
    {
        Unknown,
        Loading,
        Ok,
        Bad,
        Warning
    }
}
