using Microsoft.AspNetCore.Http;

namespace cyrelor.Shared.Result
{
    /// <summary>
    /// What every service returns: the HTTP status the call ends with and a message for the caller.
    /// </summary>
    public class ApiResult
    {
        public int StatusCode { get; }
        public string Message { get; }

        public ApiResult(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        public static ApiResult Success(string message) => new(StatusCodes.Status200OK, message);

        public static ApiResult Failure(int statusCode, string message) => new(statusCode, message);
    }

    /// <summary>
    /// A result that also carries data; failures carry none.
    /// </summary>
    public class ApiResult<T> : ApiResult
    {
        public T? Data { get; }

        public ApiResult(int statusCode, string message, T? data = default)
            : base(statusCode, message)
        {
            Data = data;
        }

        public static ApiResult<T> Success(T data, string message = "Success") => new(StatusCodes.Status200OK, message, data);

        public static new ApiResult<T> Failure(int statusCode, string message) => new(statusCode, message);
    }
}
