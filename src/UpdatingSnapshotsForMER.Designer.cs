using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using cyrelor.Domain.Enums;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250707095608_UpdatingSnapshotsForMER")]
    public partial class UpdatingSnapshotsForMER : Migration
    {
    }
}
