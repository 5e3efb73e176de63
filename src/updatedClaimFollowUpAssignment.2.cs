#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class updatedClaimFollowUpAssignment : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
