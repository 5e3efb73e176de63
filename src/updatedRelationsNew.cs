/*
 * EF Core migration that moves the foreign key on Remarks.TransferredDepartmentId from
 * TransferredDepartments to AppModules. Up drops the old constraint and adds the new one, and Down
 * undoes this in mirror order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250628155219_updatedRelationsNew")]
    public partial class updatedRelationsNew : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the old constraint first leaves the column referencing only AppModules once
            // Up finishes.
            migrationBuilder.DropForeignKey(
                name: "FK_Remarks_TransferredDepartments_TransferredDepartmentId",
                table: "Remarks");

            // Existing TransferredDepartmentId values without a matching AppModules Id can make
            // this step fail. NoAction blocks deleting a referenced AppModules row instead of
            // cascading.
            migrationBuilder.AddForeignKey(
                name: "FK_Remarks_AppModules_TransferredDepartmentId",
                table: "Remarks",
                column: "TransferredDepartmentId",
                principalTable: "AppModules",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes the AppModules constraint before restoring the earlier one, reversing
            // Up's order.
            migrationBuilder.DropForeignKey(
                name: "FK_Remarks_AppModules_TransferredDepartmentId",
                table: "Remarks");

            // Restores the original TransferredDepartments reference with the same NoAction delete
            // rule.
            migrationBuilder.AddForeignKey(
                name: "FK_Remarks_TransferredDepartments_TransferredDepartmentId",
                table: "Remarks",
                column: "TransferredDepartmentId",
                principalTable: "TransferredDepartments",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
