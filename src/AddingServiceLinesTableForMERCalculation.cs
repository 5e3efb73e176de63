/*
 * Entity Framework Core migration whose rollback step removes the MERServiceLines table from the
 * database schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations;

/// <inheritdoc />
public partial class AddingServiceLinesTableForMERCalculation : Migration
{
    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the table also deletes every row stored in it.
        migrationBuilder.DropTable(
            name: "MERServiceLines");
    }
}
