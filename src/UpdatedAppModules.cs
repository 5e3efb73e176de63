/*
 * Adds a non-nullable boolean IsClaimRelated column to the AppModules table when applied with
 * Entity Framework Core migrations, and drops it again when the migration is rolled back.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#pragma warning disable CA1861 // Avoid constant arrays as arguments

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250702094209_UpdatedAppModules")]
    public partial class UpdatedAppModules : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills every existing row, so a column that allows no nulls can
            // be added to a table that already has data.
            migrationBuilder.AddColumn<bool>(
                name: "IsClaimRelated",
                table: "AppModules",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every value stored in the column.
            migrationBuilder.DropColumn(
                name: "IsClaimRelated",
                table: "AppModules");
        }
    }
}
