/*
 * Declares the workload-rule operations: listing rules whole, as a filtered and sorted page, per
 * role or as a role-grouped page bounded by optional start and end dates given as strings. It also
 * adds rules singly or in bulk, edits them, switches them on or off and deletes them. Every call
 * returns an ApiResult.
 */
using cyrelor.Application.Requests.WorkLoadManagement;
using cyrelor.Application.Responses.WorkLoadManagement;
using cyrelor.Shared.Extensions;
using cyrelor.Shared.Result;
using static cyrelor.Shared.Enums.OrderByEnums;

namespace cyrelor.Application.Interfaces
{
    public interface IWorkLoadManagementService
    {
        Task<ApiResult<List<WorkLoadResponse>>> GetWorkLoadManagement();
        Task<ApiResult<PagedResponse<WorkLoadResponse>>> GetWorkLoadManagementByFilter(SearchPageRequest<WorkloadManagementSearchOptions> request, GetWorkLoadManagementOrderBy orderBy, bool orderByDesc);
        Task<ApiResult<PagedResponse<RoleWorkLoadResponse>>> GetWorkLoadManagementRoleBased(SearchPageRequest<WorkLoadSearchOptions> request, string? startDate, string? endDate);
        Task<ApiResult<List<WorkLoadResponse>>> GetWorkLoadManagementByRoleId(Guid roleId);
        Task<ApiResult<WorkLoadResponse>> GetWorkLoadManagementById(Guid id);
        Task<ApiResult<List<WorkLoadResponse>>> AddWorkLoadRulesAsync(List<CreateWorkLoadManagementRequest> request);
        Task<ApiResult<WorkLoadResponse>> AddSingleWorkLoadRuleAsync(CreateWorkLoadManagementRequest request);
        Task<ApiResult> UpdateWorkloadRuleStatus(Guid id, bool status);
        Task<ApiResult<WorkLoadResponse>> UpdateWorkLoadManagementRule(UpdateWorkLoadManagementRequest request);
        Task<ApiResult> DeleteWorkloadRule(Guid id);
    }
}
