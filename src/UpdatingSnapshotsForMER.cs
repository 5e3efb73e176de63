/*
 * Extends the database schema with two new tables and one index when this migration is applied.
 * ImportedMERClaims has columns for an imported file's URL and name, an optional link to a row in
 * Users, and a block of audit columns. MERClaimSnapshots is a wide, flat table of claim fields,
 * most of them nullable text, and it carries the same audit block. The steps run in order. First
 * the ImportedMERClaims table is built with its primary and foreign keys, then the snapshot table,
 * then an index on ImportedMERClaims.ImportedByID, which can only be built once that table exists.
 * The Users table, with an Id column, must already be in the database, or creating the foreign key
 * fails.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using cyrelor.Infrastructure.Data.Context;

#nullable disable

namespace cyrelor.PublicApi.Migrations
{
    /// <inheritdoc />
    public partial class UpdatingSnapshotsForMER : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No column here declares a default value, so every insert must supply Id, IsDeleted,
            // CreatedBy, CreatedAt and every non-null string itself. The non-null strings are the
            // file URL and name and the six audit name, IP and device columns. An empty string
            // satisfies them, but a null is rejected. UpdatedAt is nullable while UpdatedByName,
            // UpdatedFromIp and UpdatedFromDevice are not. A row that has never been updated
            // therefore still needs values in those three columns. ImportedByID is nullable, so a
            // row may exist with no importer at all.
            migrationBuilder.CreateTable(
                name: "ImportedMERClaims",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ThawaniCurrencyAmount = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ImportedByID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ImportedMERFileUrl = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ImportedMERFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedBy = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CreatedByName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedByName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedFromIp = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedFromIp = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedFromDevice = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedFromDevice = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key makes Id unique and non-null. Since the table gives Id no database
                    // default, the Guid comes from whoever inserts the row, and a repeated Guid
                    // makes that insert fail.
                    table.PrimaryKey("PK_ImportedMERClaims", x => x.Id);
                    // ImportedByID must either be null or match an existing Users.Id. No
                    // referential action is passed, so the builder's default of no action applies.
                    // SQL Server then refuses to delete a user that rows here still point to, and
                    // nothing is cascaded or set to null.
                    table.ForeignKey(
                        name: "FK_ImportedMERClaims_Users_ImportedByID",
                        column: x => x.ImportedByID,
                        principalTable: "Users",
                        principalColumn: "Id");
                });

            // The columns fall into three groups. Text columns (nvarchar(max)) hold many count-
            // and amount-like values, for example NumberOfFamily, TotalNumberOfIndividuals,
            // BudgetSAR and TotalAmountBudget. These are stored as text, so SQL must convert them
            // before it can sort, compare or sum them numerically. Integer columns include
            // BudgetUSD, BudgetEuros, ClaimNumber and ReferenceNumber as bigint, and
            // ClaimEntitlement, ClaimStatus and PaymentStatus as nullable int. The decimal(18,2)
            // columns keep two places after the point and at most sixteen before it. MERClaimID is
            // an int, while Id, BeneficiaryID and ImportedMERClaimID are Guids. Besides the audit
            // block, the non-null columns every insert must fill are Id, MERClaimID,
            // BeneficiaryID, ImportedMERClaimID, ValueOfDamageToCrops, ScorePerKg_LentilSPreqli
            // and NutritionalBasisWorkFamilyZInFamilies_10kg1ton.
            migrationBuilder.CreateTable(
                name: "MERClaimSnapshots",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    MERClaimID = table.Column<int>(type: "int", nullable: false),
                    GovernorateName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DistrictName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SubDistrictName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CommunityName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NameInArabic = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NameInEnglish = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NationalNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    KinshipsID = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PhoneNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeneficiaryGovernorateName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeneficiaryDistrictName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeneficiarySubDistrictName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeneficiaryCommunityName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeneficiaryDisplacementSetinig = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NumberOfFamily = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalNumberOfIndividuals = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalDateProduction = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TotalDeathCommunity = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeathScaleFiftyOfChild = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeathScaleHundredOfChild = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OrphanScaleFifty = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OrphanScaleHundred = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InjuryScaleThirty = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InjuryScaleSixty = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StudentLossesScaleFifty_3gradesFGI = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StudentLossesScaleHundred_3gradesFGI = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TeacherLossesScaleFifty_3gradesFGI = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TeacherLossesScaleHundred_3gradesFGI = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TeacherForAnyGrade1FGIScaleFifty = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TeacherforAnyGrade1FGlScaleHundred = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NewSchoolsScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NANonEncruchOn_1schoolScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NAEncruchOn_1schoolScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Score_3OrdersBasisOfTent = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Score_IfBasisDfTentFamilyWith_7EmperForMere10 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Score_IfBasisDfTentFamilyWith_8EmperForMere10 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ScoreTentBasisFamilyWith_6EmperForMore10 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GrantContributionBaisToBeEqualTo_15daysUpToAhadAlasnin = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetUSD = table.Column<long>(type: "bigint", nullable: true),
                    RoomScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetEuros = table.Column<long>(type: "bigint", nullable: true),
                    ApplyDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TreesInSchoolScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    YearProductionScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    QuarterProductionScale = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalYearsProduction = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NomonatRemainingCaloriesLentil = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimEntitlement = table.Column<int>(type: "int", nullable: true),
                    NomonatRemainingCaloriesPreqli = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NomonatRemainingCaloriesEffort_Pea = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalByVillage_EachDecimalRationFinal = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalTotalByVillage_EachDecimalRationFinal = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ValueOfDamageToCrops = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    DamageToHouses_2xReConstruction = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DamageToAnealsAndPets_2xReconstruction = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    NutritionalBasisFoodTotal2days = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalPrice_10Usd_1ton = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    ScorePerKg_LentilS_Awess_Pea = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    ScorePerKg_LentilSPreqli = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ScorePerKg_LentilSEffort_Pea = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    NutritionalBasisWorkFamilyZInFamilies_10kg1ton = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalComPensationFormulConTractTentsBuilding1bunta = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    TotalComPensationFormulConTractTentsBuilding1bun14init = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    NutritionalBasisFamilyOfDirectBenefitT = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NutritionalBasisWorkFamilyZInFamilies = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ConpensationInsuranceIfFamilyHasPeople = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EmergencyNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimNumber = table.Column<long>(type: "bigint", nullable: true),
                    CompensationRestoringOfInterviewedHouse = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalAmountBudget = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ReferenceNumber = table.Column<long>(type: "bigint", nullable: true),
                    TotalNumberOfPeopleOfPeople = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetSAR = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PaymentDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TotalComPensationFormulConTractTentsBuilding1bun14BarrelWood = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    TotalComPensationFormulConTractTentsBuilding1bun14BarrelSal = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    BudgetBalance = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetBranch = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetBank = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeneficiaryID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ImportedMERClaimID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BudgetAddress = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ThawaniCurrencyAmount = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CurrencyID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ProjectID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    BudgetFirstSignature = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BudgetSecondSignature = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimsTotalScore = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OtherClaimsFormulas = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Note = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RejectionReason = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PaymentMethod = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BankAccountNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ReceiptNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Attachments = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimStatus = table.Column<int>(type: "int", nullable: true),
                    PaymentStatus = table.Column<int>(type: "int", nullable: true),
                    SourceFileName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedBy = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CreatedByName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedByName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedFromIp = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedFromIp = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedFromDevice = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UpdatedFromDevice = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The constraints block declares only this primary key. ImportedMERClaimID,
                    // BeneficiaryID, CurrencyID and ProjectID are therefore plain columns: the
                    // database checks none of them against another table, so a snapshot can hold
                    // an ImportedMERClaimID with no matching ImportedMERClaims row. This migration
                    // also creates no index on any of them.
                    table.PrimaryKey("PK_MERClaimSnapshots", x => x.Id);
                });

            // This adds a non-unique index, since CreateIndex is called without the unique flag.
            // Many imported rows can share one importer, and any number can have a null
            // ImportedByID. The index serves queries that filter or join ImportedMERClaims by
            // importer. It also serves the check SQL Server makes on this column when a Users row
            // is deleted. It must come after the CreateTable call above, because the table has to
            // exist before it can be indexed.
            migrationBuilder.CreateIndex(
                name: "IX_ImportedMERClaims_ImportedByID",
                table: "ImportedMERClaims",
                column: "ImportedByID");
        }
    }
}
