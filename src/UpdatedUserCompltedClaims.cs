/*
 * Replaces the unique, filtered index on ClaimId in UserCompletedClaims with a plain non-unique
 * one, so many rows may share a ClaimId; Down restores the unique filtered version.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class UpdatedUserCompltedClaims : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old index is dropped first because the new one reuses the same name, and
            // creating it first would clash.
            migrationBuilder.DropIndex(
                name: "IX_UserCompletedClaims_ClaimId",
                table: "UserCompletedClaims");

            migrationBuilder.CreateIndex(
                name: "IX_UserCompletedClaims_ClaimId",
                table: "UserCompletedClaims",
                column: "ClaimId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_UserCompletedClaims_ClaimId",
                table: "UserCompletedClaims");

            // Only non-null ClaimIds must be unique, so rows with null ClaimId never conflict.
            // This fails if duplicate ClaimIds were stored after Up.
            migrationBuilder.CreateIndex(
                name: "IX_UserCompletedClaims_ClaimId",
                table: "UserCompletedClaims",
                column: "ClaimId",
                unique: true,
                filter: "[ClaimId] IS NOT NULL");
        }
    }
}
