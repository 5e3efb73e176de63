using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class updatedClaimTransferHistory : Migration
    {
    }
}
