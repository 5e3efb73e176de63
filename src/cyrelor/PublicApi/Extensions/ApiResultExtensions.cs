using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using cyrelor.PublicApi.Models;
using cyrelor.Shared.Result;

namespace cyrelor.PublicApi.Extensions
{
    /// <summary>
    /// Turns a service result into the HTTP answer: its status code, with an ApiResponse body
    /// unless the status carries none.
    /// </summary>
    public static class ApiResultExtensions
    {
        public static IActionResult ToActionResult(this ApiResult result)
            => ToObjectResult(result.StatusCode, new ApiResponse { StatusCode = result.StatusCode, Message = result.Message });

        public static IActionResult ToActionResult<T>(this ApiResult<T> result)
            => ToObjectResult(result.StatusCode, new ApiResponse<T> { StatusCode = result.StatusCode, Message = result.Message, Data = result.Data });

        private static ObjectResult ToObjectResult(int statusCode, ApiResponse body)
            => new(statusCode == StatusCodes.Status204NoContent ? null : body) { StatusCode = statusCode };
    }
}
