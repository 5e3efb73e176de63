using cyrelor.Application.Responses.Role;

namespace cyrelor.Application.Responses.ApprovalManagement
{
    /// <summary>
    /// One rule of a module's approval matrix: the role that approves at that level.
    /// </summary>
    public class ApprovalManagementResponse
    {
        public Guid Id { get; set; }
        public Guid AppModuleId { get; set; }
        public int Level { get; set; }
        public RoleResponse Role { get; set; } = new();
    }
}
