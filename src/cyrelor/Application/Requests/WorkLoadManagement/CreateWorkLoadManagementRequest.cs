/*
 * A workload rule: a named per-day capacity for one role in one app module. The annotation
 * declares a capacity of zero or more.
 */
using System.ComponentModel.DataAnnotations;

namespace cyrelor.Application.Requests.WorkLoadManagement
{
    public class CreateWorkLoadManagementRequest
    {
        [Required]
        public string Name { get; set; } = string.Empty;

        public Guid RoleId { get; set; }

        public Guid AppModuleId { get; set; }

        [Range(0, int.MaxValue)]
        public int PerDayCapacity { get; set; }
    }
}
