/*
 * Read models for workload rules: one rule with the names of its role and module, and a role's
 * rules grouped with their combined daily capacity.
 */
namespace cyrelor.Application.Responses.WorkLoadManagement
{
    public class WorkLoadResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public Guid RoleId { get; set; }
        public string RoleName { get; set; } = string.Empty;
        public Guid AppModuleId { get; set; }
        public string AppModuleName { get; set; } = string.Empty;
        public int PerDayCapacity { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    /// <summary>
    /// A role's workload: its rules and their total per-day capacity.
    /// </summary>
    public class RoleWorkLoadResponse
    {
        public Guid RoleId { get; set; }
        public string RoleName { get; set; } = string.Empty;
        public List<WorkLoadResponse> Rules { get; set; } = new();
        /// <summary>
        /// The sum is worked out from Rules on each read and is never stored. Rules with capacities
        /// 5, 3 and 0 give 8, and an empty list gives 0.
        /// </summary>
        public int TotalPerDayCapacity => Rules.Sum(x => x.PerDayCapacity);
    }
}
