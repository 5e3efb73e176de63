using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text;
using cyrelor.PublicApi.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using netDumbster.smtp;

namespace cyrelor.Tests
{
    /// <summary>
    /// The API on the in-memory database, its mail caught by an in-process SMTP server.
    /// </summary>
    public class ApiFactory : WebApplicationFactory<Program>
    {
        public SimpleSmtpServer Smtp { get; } = SimpleSmtpServer.Start();

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["UseInMemoryDatabase"] = "true",
                ["Smtp:Port"] = Smtp.Configuration.Port.ToString()
            }));
        }

        /// <summary>
        /// A client whose token, signed with the configured key, names this user and these roles.
        /// </summary>
        public HttpClient ClientFor(Guid userId, params string[] roles)
        {
            var jwt = Services.GetRequiredService<IConfiguration>().GetSection("Jwt");
            var claims = new List<Claim> { new("sub", userId.ToString()) };
            claims.AddRange(roles.Select(role => new Claim("role", role)));
            var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(claims),
                Issuer = jwt["Issuer"],
                Audience = jwt["Audience"],
                Expires = DateTime.UtcNow.AddHours(1),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt["Key"]!)), SecurityAlgorithms.HmacSha256)
            });
            var client = CreateClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return client;
        }

        protected override void Dispose(bool disposing)
        {
            Smtp.Dispose();
            base.Dispose(disposing);
        }
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFactory>
    {
    }

    /// <summary>
    /// Tests call the routes as an admin and read each answer's ApiResponse body.
    /// </summary>
    [Collection("api")]
    public abstract class ApiTest
    {
        protected readonly ApiFactory Factory;
        protected readonly HttpClient Admin;

        protected ApiTest(ApiFactory factory)
        {
            Factory = factory;
            Admin = factory.ClientFor(Guid.NewGuid(), "Admin");
        }

        protected Task<T> Get<T>(string url, HttpStatusCode expected = HttpStatusCode.OK)
            => Read<T>(Admin.GetAsync(url), expected);

        protected Task<T> Post<T>(string url, object body, HttpStatusCode expected = HttpStatusCode.OK)
            => Read<T>(Admin.PostAsJsonAsync(url, body), expected);

        protected Task<T> Put<T>(string url, object? body, HttpStatusCode expected = HttpStatusCode.OK)
            => Read<T>(Admin.PutAsJsonAsync(url, body), expected);

        protected Task<T> Delete<T>(string url, HttpStatusCode expected = HttpStatusCode.OK)
            => Read<T>(Admin.DeleteAsync(url), expected);

        /// <summary>
        /// Checks the status and answers the body's data; a failure's body must carry its status.
        /// </summary>
        private static async Task<T> Read<T>(Task<HttpResponseMessage> call, HttpStatusCode expected)
        {
            var response = await call;
            var body = await response.Content.ReadAsStringAsync();
            Assert.True(expected == response.StatusCode, $"{(int)response.StatusCode}: {body}");
            var result = System.Text.Json.JsonSerializer.Deserialize<ApiResponse<T>>(body, System.Text.Json.JsonSerializerOptions.Web)!;
            Assert.Equal((int)expected, result.StatusCode);
            return result.Data!;
        }
    }
}
