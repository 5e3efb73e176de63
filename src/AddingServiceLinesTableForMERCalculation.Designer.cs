using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250707135532_AddingServiceLinesTableForMERCalculation")]
    public partial class AddingServiceLinesTableForMERCalculation : Migration
    {
    }
}
