#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

namespace cyrelor.PublicApi.Migrations;

[DbContext(typeof(DatabaseContext))]
[Migration("20250722141937_ChargeIdTypeChanged")]
public partial class ChargeIdTypeChanged : Migration { }
