namespace Lorvalor.Platform.Setup.Model.Api.Register
{
    /// <summary>
    /// Only the organisation from a verify call is kept.
    /// </summary>
    public class VerifyResponse
    {
        public Organization Organization { get; set; }
    }
}
