/*
 * Adds an import-history table for claims and links each imported claim row to an optional history
 * record. Up adds the nullable link column first and creates the new table with its own foreign
 * keys. It then indexes the link columns and adds the link constraint last, once its target table
 * exists. Down undoes these steps in reverse dependency order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class addedClaimImportedHistoryTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing ImportedClaims rows get null here and the column can be added
            // to a table that already holds data.
            migrationBuilder.AddColumn<Guid>(
                name: "ClaimImportedHistoryId",
                table: "ImportedClaims",
                type: "uniqueidentifier",
                nullable: true);

            // Only the Users link goes through ImportedByID; ImportedBy is a separate non-nullable
            // Guid column with no constraint in this migration.
            migrationBuilder.CreateTable(
                name: "ClaimImportedHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ImportedByID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    FileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    OriginalFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AppModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    TotalClaims = table.Column<int>(type: "int", nullable: false),
                    ImportedBy = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ImportedAt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    PreviousTotalAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    ClaimDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ClaimHierarchy = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ClaimItem = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CostCenter = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Location = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RfqPoNumber = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ExistsInERP = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Id is a plain uniqueidentifier with no default value here, so each insert
                    // has to supply it.
                    table.PrimaryKey("PK_ClaimImportedHistory", x => x.Id);
                    // No delete action is given, so the builder's default of no action applies:
                    // deleting an AppModules row that a history row still references is rejected
                    // by the database.
                    table.ForeignKey(
                        name: "FK_ClaimImportedHistory_AppModules_AppModuleId",
                        column: x => x.AppModuleId,
                        principalTable: "AppModules",
                        principalColumn: "Id");
                    // Optional link to Users, also with the no-action default on delete.
                    table.ForeignKey(
                        name: "FK_ClaimImportedHistory_Users_ImportedByID",
                        column: x => x.ImportedByID,
                        principalTable: "Users",
                        principalColumn: "Id");
                });

            // Indexes each foreign-key column so that joins and lookups from either side can use
            // the index.
            migrationBuilder.CreateIndex(
                name: "IX_ImportedClaims_ClaimImportedHistoryId",
                table: "ImportedClaims",
                column: "ClaimImportedHistoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ClaimImportedHistory_AppModuleId",
                table: "ClaimImportedHistory",
                column: "AppModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_ClaimImportedHistory_ImportedByID",
                table: "ClaimImportedHistory",
                column: "ImportedByID");

            // Added only after CreateTable, because the constraint needs ClaimImportedHistory to
            // exist.
            migrationBuilder.AddForeignKey(
                name: "FK_ImportedClaims_ClaimImportedHistory_ClaimImportedHistoryId",
                table: "ImportedClaims",
                column: "ClaimImportedHistoryId",
                principalTable: "ClaimImportedHistory",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first; the table cannot be dropped while ImportedClaims still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_ImportedClaims_ClaimImportedHistory_ClaimImportedHistoryId",
                table: "ImportedClaims");

            // Dropping the table also removes its own indexes and foreign keys, so they need no
            // separate drop calls.
            migrationBuilder.DropTable(
                name: "ClaimImportedHistory");

            // Must come before DropColumn, because SQL Server refuses to drop a column that an
            // index still uses.
            migrationBuilder.DropIndex(
                name: "IX_ImportedClaims_ClaimImportedHistoryId",
                table: "ImportedClaims");

            migrationBuilder.DropColumn(
                name: "ClaimImportedHistoryId",
                table: "ImportedClaims");
        }
    }
}
