using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250708102606_MakingChangesForFeeScheduleDocuments")]
    public partial class MakingChangesForFeeScheduleDocuments : Migration
    {
    }
}
