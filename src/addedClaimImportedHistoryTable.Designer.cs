using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250724112120_addedClaimImportedHistoryTable")]
    public partial class addedClaimImportedHistoryTable : Migration
    {
    }
}
