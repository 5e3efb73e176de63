/*
 * Checks that the admin user listing refuses a caller with no token (401) and a caller whose role
 * is not admin (403).
 */
using System.Net;

namespace cyrelor.Tests
{
    public class AuthorizationTests : ApiTest
    {
        public AuthorizationTests(ApiFactory factory)
            : base(factory)
        {
        }

        [Fact]
        public async Task AdminRouteWithoutTokenAnswers401()
        {
            var response = await Factory.CreateClient().GetAsync("/api/AdminUser/GetAllUsers");

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        }

        [Fact]
        public async Task AdminRouteWithTokenWithoutAdminRoleAnswers403()
        {
            var response = await Factory.ClientFor(Guid.NewGuid(), "Agent").GetAsync("/api/AdminUser/GetAllUsers");

            Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
            // The forbidden response must also carry a JSON body whose statusCode field repeats
            // 403.
            Assert.Contains("\"statusCode\":403", await response.Content.ReadAsStringAsync());
        }
    }
}
