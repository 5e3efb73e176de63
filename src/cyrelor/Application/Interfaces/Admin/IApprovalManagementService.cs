/*
 * Declares how a module's approval rules are replaced, read in level order and removed, each call
 * returning an ApiResult.
 */
using cyrelor.Application.Features.AccountManagement.Requests.Command;
using cyrelor.Application.Responses.ApprovalManagement;
using cyrelor.Shared.Result;

namespace cyrelor.Application.Interfaces.Admin
{
    public interface IApprovalManagementService
    {
        Task<ApiResult> SaveApprovalManagement(CreateApprovalManagementRequestList request);
        Task<ApiResult<List<ApprovalManagementResponse>>> GetApprovalManagementByModule(Guid moduleId);
        Task<ApiResult> DeleteApprovalManagement(Guid moduleId);
    }
}
