using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250704140842_AddingPlaceofServiceToClaim")]
    public partial class AddingPlaceofServiceToClaim : Migration
    {
    }
}
