using System.ComponentModel.DataAnnotations;

namespace cyrelor.Application.Features.AccountManagement.Requests.Command
{
    /// <summary>
    /// The approval rules to save; each module named here gets exactly the listed rules.
    /// </summary>
    public class CreateApprovalManagementRequestList
    {
        public List<CreateApprovalManagementRequest> ApprovalManagements { get; set; } = new();
    }

    public class CreateApprovalManagementRequest
    {
        public Guid AppModuleId { get; set; }
        public Guid RoleId { get; set; }

        [Range(1, int.MaxValue)]
        public int Level { get; set; }
    }
}
