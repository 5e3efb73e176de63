/*
 * Reverses the schema by dropping every table in a fixed order. It first removes the
 * Roles-to-Users foreign key and then the tables. Tables that depend on others are dropped before
 * the tables they depend on, ending with Users and Roles. The whole sequence runs against a single
 * MigrationBuilder, so the order of the calls below is the order the database carries them out.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    public partial class InitialMigration : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Roles holds a CreatedById foreign key into Users. Removing that constraint first
            // lets Users be dropped before Roles further down. Without this step, dropping Users
            // would be rejected while Roles still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_Roles_Users_CreatedById",
                table: "Roles");

            // This first group drops detail, link and log tables such as assignments, documents
            // and rule details. They go before the parent tables further down. A table cannot be
            // dropped while another table still holds a foreign key to it, so a new table's drop
            // belongs above every table it references.
            migrationBuilder.DropTable(
                name: "AdditionalAppealInformation");

            migrationBuilder.DropTable(
                name: "AppealDetails");

            migrationBuilder.DropTable(
                name: "AppealDocuments");

            migrationBuilder.DropTable(
                name: "ApprovalManagements");

            migrationBuilder.DropTable(
                name: "ArbitrationLitigationTemplateUploadFields");

            migrationBuilder.DropTable(
                name: "ARModels");

            migrationBuilder.DropTable(
                name: "AuditLogs");

            migrationBuilder.DropTable(
                name: "ClaimAssignments");

            migrationBuilder.DropTable(
                name: "ClaimConfigurationRuleDetails");

            migrationBuilder.DropTable(
                name: "ClaimFollowUpAssignments");

            migrationBuilder.DropTable(
                name: "ClaimFollowUpDocuments");

            migrationBuilder.DropTable(
                name: "ClaimsStatus");

            migrationBuilder.DropTable(
                name: "ClaimTypes");

            migrationBuilder.DropTable(
                name: "FeeScheduleDocuments");

            migrationBuilder.DropTable(
                name: "FeeScheduleRVUBundlingLogics");

            migrationBuilder.DropTable(
                name: "ImportedClaims");

            migrationBuilder.DropTable(
                name: "ModifierConditions");

            migrationBuilder.DropTable(
                name: "Newsletters");

            migrationBuilder.DropTable(
                name: "Notes");

            migrationBuilder.DropTable(
                name: "OTP");

            migrationBuilder.DropTable(
                name: "PatientVerifications");

            migrationBuilder.DropTable(
                name: "Payers");

            migrationBuilder.DropTable(
                name: "Permissions");

            migrationBuilder.DropTable(
                name: "PracticeDivisions");

            migrationBuilder.DropTable(
                name: "Remarks");

            migrationBuilder.DropTable(
                name: "RoleAppModules");

            migrationBuilder.DropTable(
                name: "ServiceLines");

            migrationBuilder.DropTable(
                name: "ServiceLocations");

            migrationBuilder.DropTable(
                name: "ServiceProviders");

            migrationBuilder.DropTable(
                name: "Settings");

            migrationBuilder.DropTable(
                name: "States");

            migrationBuilder.DropTable(
                name: "TeamModules");

            migrationBuilder.DropTable(
                name: "TemplatePlaceholders");

            migrationBuilder.DropTable(
                name: "Tenants");

            migrationBuilder.DropTable(
                name: "Tokens");

            migrationBuilder.DropTable(
                name: "UserAppModules");

            migrationBuilder.DropTable(
                name: "UserCompletedClaims");

            migrationBuilder.DropTable(
                name: "UserLeaves");

            migrationBuilder.DropTable(
                name: "UserPayerTypes");

            migrationBuilder.DropTable(
                name: "UserTeams");

            migrationBuilder.DropTable(
                name: "WorkLoadManagementRuleDetails");

            // From here the parents of the earlier tables are dropped. For example, Appeals
            // follows AppealDetails and AppealDocuments, and ClaimFollowUps follows
            // ClaimFollowUpAssignments and ClaimFollowUpDocuments. Moving one of these above its
            // children would break the rollback.
            migrationBuilder.DropTable(
                name: "AppealScripts");

            migrationBuilder.DropTable(
                name: "Appeals");

            migrationBuilder.DropTable(
                name: "ClaimConfigurationRules");

            migrationBuilder.DropTable(
                name: "ClaimFollowUps");

            migrationBuilder.DropTable(
                name: "FeeScheduleRules");

            migrationBuilder.DropTable(
                name: "RVUBundlingLogics");

            migrationBuilder.DropTable(
                name: "Carriers");

            migrationBuilder.DropTable(
                name: "TransferredDepartments");

            migrationBuilder.DropTable(
                name: "Placeholders");

            migrationBuilder.DropTable(
                name: "Teams");

            migrationBuilder.DropTable(
                name: "WorkLoadManagementRules");

            // This tier contains the tables that the preceding groups sat under. ActionableSteps,
            // the template tables, Claims, FeeSchedules, Modifiers and Patients are dropped only
            // after the assignment, follow-up, fee-schedule and modifier tables above are gone.
            migrationBuilder.DropTable(
                name: "ActionableSteps");

            migrationBuilder.DropTable(
                name: "AppealTemplates");

            migrationBuilder.DropTable(
                name: "ArbitrationLitigationTemplates");

            // Claims comes after ClaimAssignments, ClaimFollowUps, ImportedClaims and
            // UserCompletedClaims, which are all dropped earlier.
            migrationBuilder.DropTable(
                name: "Claims");

            migrationBuilder.DropTable(
                name: "FeeSchedules");

            migrationBuilder.DropTable(
                name: "Modifiers");

            migrationBuilder.DropTable(
                name: "Patients");

            migrationBuilder.DropTable(
                name: "ClaimConfigurationRuleFieldValues");

            migrationBuilder.DropTable(
                name: "ClaimConfigurationReasons");

            migrationBuilder.DropTable(
                name: "ClaimsConfigurationStatus");

            migrationBuilder.DropTable(
                name: "ResolutiveSteps");

            // Clients and PayerTypes come near the end, after Payers, UserPayerTypes and the other
            // tables dropped above.
            migrationBuilder.DropTable(
                name: "Clients");

            migrationBuilder.DropTable(
                name: "PayerTypes");

            migrationBuilder.DropTable(
                name: "ClaimConfigurationRuleFields");

            migrationBuilder.DropTable(
                name: "Images");

            // AppModules is dropped after RoleAppModules, UserAppModules and TeamModules.
            migrationBuilder.DropTable(
                name: "AppModules");

            // Users can be dropped here only because the Roles-to-Users constraint was removed at
            // the start and the user link tables are already gone.
            migrationBuilder.DropTable(
                name: "Users");

            // Roles is dropped last, after RoleAppModules and Users. With Roles gone, the schema
            // created by this migration is fully removed.
            migrationBuilder.DropTable(
                name: "Roles");
        }
    }
}
