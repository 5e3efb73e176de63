using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    public partial class AddingPercentileColumnToFeeScheduleRule : Migration
    {
    }
}
