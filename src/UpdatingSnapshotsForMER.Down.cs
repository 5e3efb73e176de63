/*
 * Rolls back this migration by dropping the ImportedMERClaims table and then the MERClaimSnapshots
 * table.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    public partial class UpdatingSnapshotsForMER : Migration
    {
        /// <summary>
        /// Entity Framework Core runs this when migrating below this migration; dropping the tables
        /// discards every row they hold.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ImportedMERClaims");

            migrationBuilder.DropTable(
                name: "MERClaimSnapshots");
        }
    }
}
