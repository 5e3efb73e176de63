using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using cyrelor.PublicApi.Models;

namespace cyrelor.Application.AuthorizationAttribute
{
    /// <summary>
    /// Lets a request through only when the signed-in caller holds the given role claim; any other
    /// caller is answered 403 before the action runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class CustomAuthorizeAttribute : Attribute, IAuthorizationFilter
    {
        private readonly string _role;

        public CustomAuthorizeAttribute(string role)
        {
            _role = role;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!context.HttpContext.User.IsInRole(_role))
            {
                context.Result = new ObjectResult(new ApiResponse { StatusCode = StatusCodes.Status403Forbidden, Message = $"The {_role} role is required." })
                {
                    StatusCode = StatusCodes.Status403Forbidden
                };
            }
        }
    }
}
