using System.Security.Claims;

namespace cyrelor.Application.Extensions
{
    public static class ClaimsPrincipalExtensions
    {
        /// <summary>
        /// The id of the signed-in user: the token's subject, or null when it is no id.
        /// </summary>
        public static Guid? GetUserId(this ClaimsPrincipal user)
            => Guid.TryParse(user.FindFirstValue("sub"), out var id) ? id : null;
    }
}
