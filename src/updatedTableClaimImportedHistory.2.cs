#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace cyrelor.PublicApi.Migrations;

[DbContext(typeof(DatabaseContext))]
[Migration("20250724160213_updatedTableClaimImportedHistory")]
public partial class updatedTableClaimImportedHistory : Migration {
}
