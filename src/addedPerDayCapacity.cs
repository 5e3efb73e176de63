/*
 * Entity Framework Core migration that, when rolled back, drops the PerDayCapacities table.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class addedPerDayCapacity : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row stored in it.
            migrationBuilder.DropTable(
                name: "PerDayCapacities");
        }
    }
}
