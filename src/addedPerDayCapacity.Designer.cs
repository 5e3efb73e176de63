using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;


namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250804132108_addedPerDayCapacity")]
    public partial class addedPerDayCapacity : Migration
    {
    }
}
