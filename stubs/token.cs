// Sign-in stand-in: sign-in is outside this API, so this small program plays the sign-in service.
// It prints a signed JWT for a user id (the "sub" claim) and roles, with the key, issuer and
// audience that the API validates, read from src/cyrelor/appsettings.json.
// Run from the repository root: dotnet run stubs/token.cs -- <user-id> [role ...]
#:package Microsoft.IdentityModel.JsonWebTokens@8.23.0
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: dotnet run stubs/token.cs -- <user-id> [role ...]");
    return 1;
}

var settingsPath = "src/cyrelor/appsettings.json";
var jwt = JsonDocument.Parse(File.ReadAllText(settingsPath)).RootElement.GetProperty("Jwt");
var claims = new List<Claim> { new("sub", args[0]) };
claims.AddRange(args.Skip(1).Select(role => new Claim("role", role)));

Console.WriteLine(new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
{
    Subject = new ClaimsIdentity(claims),
    Issuer = jwt.GetProperty("Issuer").GetString(),
    Audience = jwt.GetProperty("Audience").GetString(),
    Expires = DateTime.UtcNow.AddHours(8),
    SigningCredentials = new SigningCredentials(
        new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt.GetProperty("Key").GetString()!)),
        SecurityAlgorithms.HmacSha256)
}));
return 0;
