namespace cyrelor.PublicApi.Models
{
    /// <summary>
    /// The body of every answer: its status code and message.
    /// </summary>
    public class ApiResponse
    {
        public int StatusCode { get; set; }
        public string Message { get; set; } = string.Empty;
    }

    /// <summary>
    /// The body of an answer that carries data.
    /// </summary>
    public class ApiResponse<T> : ApiResponse
    {
        public T? Data { get; set; }
    }
}
