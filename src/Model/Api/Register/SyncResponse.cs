namespace Lorvalor.Platform.Setup.Model.Api.Register
{
    /// <summary>
    /// Sync only returns the device, without an organisation.
    /// </summary>
    public class SyncResponse
    {
        public Device Device { get; set; }
    }
}
