namespace Lorvalor.Platform.Setup.Model.Api
{
    /// <summary>
    /// Outcome of one server call: the parsed response on success, the error message otherwise.
    /// </summary>
    public class ApiResult<T>
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public T Response { get; set; }
    }
}
