/*
 * Renames the ImportedClaims column of the ClaimImportedHistory table to ImportedClaimsCount when
 * applied, and renames it back when rolled back.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace cyrelor.PublicApi.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250724160213_updatedTableClaimImportedHistory")]
    public partial class updatedTableClaimImportedHistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename keeps the values already stored in the column, unlike dropping it and
            // adding a new one.
            migrationBuilder.RenameColumn(
                name: "ImportedClaims",
                table: "ClaimImportedHistory",
                newName: "ImportedClaimsCount");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This mirrors Up with the names swapped, so rolling back restores the column name
            // that earlier migrations and model snapshots expect.
            migrationBuilder.RenameColumn(
                name: "ImportedClaimsCount",
                table: "ClaimImportedHistory",
                newName: "ImportedClaims");
        }
    }
}
