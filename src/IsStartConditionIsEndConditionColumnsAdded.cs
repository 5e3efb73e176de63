/*
 * An Entity Framework Core migration that adds two required boolean flag columns to the
 * ClaimConfigurationRuleDetails table in Up and drops the same two columns in Down, so the two
 * methods undo each other.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class IsStartConditionIsEndConditionColumnsAdded : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of false fills it in for every row that
            // already exists when the migration runs.
            migrationBuilder.AddColumn<bool>(
                name: "IsConditionEnd",
                table: "ClaimConfigurationRuleDetails",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsConditionStart",
                table: "ClaimConfigurationRuleDetails",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column loses its stored values, so running Up again afterwards sets every
            // row back to false.
            migrationBuilder.DropColumn(
                name: "IsConditionEnd",
                table: "ClaimConfigurationRuleDetails");

            migrationBuilder.DropColumn(
                name: "IsConditionStart",
                table: "ClaimConfigurationRuleDetails");
        }
    }
}
