/*
 * Creates the UserPayerTypes table when EF Core applies this migration, linking users to payer
 * type values separately for each tenant. Its two foreign keys need the Users and
 * ClaimConfigurationRuleFieldValues tables, with their Id columns, to exist first.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace cyrelor.PublicApi.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using cyrelor.Infrastructure.Data.Context;

    public partial class InitialMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "UserPayerTypes",
                columns: table => new
                {
                    UserId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PayerTypeId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TenantId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                },
                constraints: table =>
            {
                // The composite key spans all three columns, so the same user and payer type pair
                // can appear once per tenant.
                table.PrimaryKey("PK_UserPayerTypes", x => new
                {
                    x.UserId,
                    x.PayerTypeId,
                    x.TenantId,
                });
                // PayerTypeId refers to a rule field value row, not to a separate payer types
                // table.
                table.ForeignKey(
                    name: "FK_UserPayerTypes_ClaimConfigurationRuleFieldValues_PayerTypeId",
                    column: x => x.PayerTypeId,
                    principalTable: "ClaimConfigurationRuleFieldValues",
                    principalColumn: "Id");
                // Only UserId and PayerTypeId get foreign keys; TenantId is not constrained.
                table.ForeignKey(
                    name: "FK_UserPayerTypes_Users_UserId",
                    column: x => x.UserId,
                    principalTable: "Users",
                    principalColumn: "Id");
            });
        }
    }
}
