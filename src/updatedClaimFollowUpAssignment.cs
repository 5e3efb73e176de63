/*
 * An Entity Framework Core migration that adds two watch-tracking columns to the
 * ClaimFollowUpAssignments table in Up and drops them again in Down.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250813113549_updatedClaimFollowUpAssignment")]
    public partial class updatedClaimFollowUpAssignment : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because InWatch is non-nullable, the false default fills every existing row when the
            // column is added, so populated tables can take the column.
            migrationBuilder.AddColumn<bool>(
                name: "InWatch",
                table: "ClaimFollowUpAssignments",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // WatchStartedAt is nullable, so existing rows simply get null and no default is
            // needed.
            migrationBuilder.AddColumn<DateTime>(
                name: "WatchStartedAt",
                table: "ClaimFollowUpAssignments",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops both columns, and any values stored in them are lost.
            migrationBuilder.DropColumn(
                name: "InWatch",
                table: "ClaimFollowUpAssignments");

            migrationBuilder.DropColumn(
                name: "WatchStartedAt",
                table: "ClaimFollowUpAssignments");
        }
    }
}
