/*
 * Declares the app-module operations: reading children, full sub-trees, top-level modules (all,
 * per role, for the signed-in user, or as drop-down entries), reading one module, and adding,
 * editing, activating and deleting modules. Every call returns an ApiResult.
 */
using cyrelor.Application.Requests.Admin.AppModule;
using cyrelor.Application.Responses;
using cyrelor.Application.Responses.AppModule;
using cyrelor.Shared.Result;

namespace cyrelor.Application.Interfaces
{
    public interface IAppModule
    {
        Task<ApiResult<List<AppModuleResponse>>> GetModules(Guid id);
        Task<ApiResult<List<AppModuleResponse>>> GetCompleteSubModules(Guid id);
        Task<ApiResult<List<AppModuleResponse>>> GetMainModules();
        Task<ApiResult<List<AppModuleResponse>>> GetMainModulesByRoleId(Guid roleId);
        Task<ApiResult<List<AppModuleResponse>>> GetMainModulesAssignedToUser();
        Task<ApiResult<List<DropDownResponse>>> GetMainModuleDDls();
        Task<ApiResult<AppModuleResponse>> GetModuleById(Guid id);
        Task<ApiResult<AppModuleResponse>> AddModule(CreateAppModuleRequest request);
        Task<ApiResult<AppModuleResponse>> UpdateModule(UpdateAppModuleRequest request);
        Task<ApiResult> UpdateAppModuleStatus(UpdateAppModuleStatusRequest request);
        Task<ApiResult> DeleteModule(Guid id);
    }
}
