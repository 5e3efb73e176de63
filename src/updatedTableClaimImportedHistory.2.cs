#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace cyrelor.PublicApi.Migrations;

public partial class updatedTableClaimImportedHistory : Migration {
}
