using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(cyrelor.Infrastructure.Data.Context.DatabaseContext))]
    [Migration("20250722111440_AddedZipCodeInClaimEntity")]
    public partial class AddedZipCodeInClaimEntity : Migration
    {
    }
}
