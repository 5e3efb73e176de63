/*
 * Declares an Entity Framework Core migration class with an empty public constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    public partial class ClaimTransferHistory : Migration
    {
        /// <summary>
        /// The constructor takes no arguments and does no work.
        /// </summary>
        public ClaimTransferHistory() { }
    }
}
