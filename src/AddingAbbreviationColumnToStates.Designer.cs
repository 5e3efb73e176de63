using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20250704103033_AddingAbbreviationColumnToStates")]
    partial class AddingAbbreviationColumnToStates
    {
    }
}
