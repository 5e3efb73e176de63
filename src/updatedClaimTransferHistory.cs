/*
 * Entity Framework Core migration that adds a non-nullable IsSentBack flag to
 * ClaimTransferHistory, indexes its ClaimId column and ties ClaimId to Claims.Id with a foreign
 * key, while Down undoes the three steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250815130108_updatedClaimTransferHistory")]
    public partial class updatedClaimTransferHistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get false, because a non-nullable column needs a value for
            // every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "IsSentBack",
                table: "ClaimTransferHistory",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateIndex(
                name: "IX_ClaimTransferHistory_ClaimId",
                table: "ClaimTransferHistory",
                column: "ClaimId");

            // Restrict makes deleting a Claim that still has history rows fail instead of
            // cascading, and any existing ClaimId without a matching Claims Id makes this step
            // fail.
            migrationBuilder.AddForeignKey(
                name: "FK_ClaimTransferHistory_Claims_ClaimId",
                table: "ClaimTransferHistory",
                column: "ClaimId",
                principalTable: "Claims",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key goes first, mirroring Up in reverse.
            migrationBuilder.DropForeignKey(
                name: "FK_ClaimTransferHistory_Claims_ClaimId",
                table: "ClaimTransferHistory");

            migrationBuilder.DropIndex(
                name: "IX_ClaimTransferHistory_ClaimId",
                table: "ClaimTransferHistory");

            // Dropping the column discards every stored IsSentBack value.
            migrationBuilder.DropColumn(
                name: "IsSentBack",
                table: "ClaimTransferHistory");
        }
    }
}
