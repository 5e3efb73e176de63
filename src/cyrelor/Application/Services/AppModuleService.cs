/*
 * Manages the app-module tree: modules nested through ParentId and linked to roles through
 * RoleAppModules. Every query starts from Modules, which drops rows marked deleted, and responses
 * come from the shared ToResponse projection. Add and update both run Validate and then Save,
 * which copies the fields, brings the role links in line with the request and commits. Update
 * first walks up the new parent chain to refuse a cycle; this is what lets GetCompleteSubModules
 * build its tree by recursion. The signed-in user's modules are found through the "sub" claim and
 * that user's role.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using cyrelor.Application.Extensions;
using cyrelor.Application.Interfaces;
using cyrelor.Application.Requests.Admin.AppModule;
using cyrelor.Application.Responses;
using cyrelor.Application.Responses.AppModule;
using cyrelor.Domain.Entities;
using cyrelor.Infrastructure.Data.Context;
using cyrelor.Shared.Result;

namespace cyrelor.Application.Services
{
    /// <summary>
    /// App modules: screens or departments, nested under a parent and assigned to roles.
    /// Deleted modules show in no result.
    /// </summary>
    public class AppModuleService : IAppModule
    {
        private const string ModuleNotFound = "Module not found.";

        /// <summary>
        /// Built as an expression, so the role ids are gathered inside the same SQL query and no
        /// RoleAppModules need to be loaded.
        /// </summary>
        private static readonly Expression<Func<AppModule, AppModuleResponse>> ToResponse = x => new AppModuleResponse
        {
            Id = x.Id,
            Name = x.Name,
            Abbreviation = x.Abbreviation,
            ParentId = x.ParentId,
            IsActive = x.IsActive,
            IsClaimRelated = x.IsClaimRelated,
            RoleIds = x.RoleAppModules.Select(r => r.RoleId).ToList()
        };

        private readonly DatabaseContext _context;
        private readonly IHttpContextAccessor _httpContextAccessor;

        public AppModuleService(DatabaseContext context, IHttpContextAccessor httpContextAccessor)
        {
            _context = context;
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// The base of most lookups here. The cycle walk in UpdateModule reads AppModules directly
        /// and so also passes through deleted rows.
        /// </summary>
        private IQueryable<AppModule> Modules => _context.AppModules.Where(x => !x.IsDeleted);

        public async Task<ApiResult<List<AppModuleResponse>>> GetModules(Guid id)
        {
            if (!await Modules.AnyAsync(x => x.Id == id))
            {
                return ApiResult<List<AppModuleResponse>>.Failure(StatusCodes.Status404NotFound, ModuleNotFound);
            }

            // Only direct children are returned, including inactive ones. A missing or deleted
            // parent gives a 404 instead of an empty list.
            return ApiResult<List<AppModuleResponse>>.Success(await Modules.Where(x => x.ParentId == id).OrderBy(x => x.Name).Select(ToResponse).ToListAsync());
        }

        public async Task<ApiResult<List<AppModuleResponse>>> GetCompleteSubModules(Guid id)
        {
            // All modules that are not deleted are loaded once, sorted by name, so the tree is
            // built in memory with no query per level.
            var modules = await Modules.OrderBy(x => x.Name).Select(ToResponse).ToListAsync();
            if (!modules.Any(x => x.Id == id))
            {
                return ApiResult<List<AppModuleResponse>>.Failure(StatusCodes.Status404NotFound, ModuleNotFound);
            }

            // The lookup keeps the source order within each key, so every level of the tree stays
            // sorted by name. Asking for a key with no children gives an empty sequence.
            var children = modules.ToLookup(x => x.ParentId);
            // Tree returns the descendants of parentId, not the module itself. If A has children B
            // and C and B has child D, Tree(A) gives [B with [D], C with []]. The recursion ends
            // because UpdateModule refuses cycles.
            List<AppModuleResponse> Tree(Guid parentId) => children[parentId].Select(x =>
            {
                x.SubModules = Tree(x.Id);
                return x;
            }).ToList();

            return ApiResult<List<AppModuleResponse>>.Success(Tree(id));
        }

        public async Task<ApiResult<List<AppModuleResponse>>> GetMainModules()
            => ApiResult<List<AppModuleResponse>>.Success(await Modules.Where(x => x.ParentId == null).OrderBy(x => x.Name).Select(ToResponse).ToListAsync());

        public async Task<ApiResult<List<AppModuleResponse>>> GetMainModulesByRoleId(Guid roleId)
        {
            if (!await _context.Roles.AnyAsync(x => x.Id == roleId))
            {
                return ApiResult<List<AppModuleResponse>>.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            return ApiResult<List<AppModuleResponse>>.Success(await Modules
                .Where(x => x.ParentId == null && x.RoleAppModules.Any(r => r.RoleId == roleId))
                .OrderBy(x => x.Name)
                .Select(ToResponse)
                .ToListAsync());
        }

        public async Task<ApiResult<List<AppModuleResponse>>> GetMainModulesAssignedToUser()
        {
            // With no HTTP context, or a "sub" claim that is no Guid, userId is null and the
            // lookup below matches no user, so the caller gets the 404.
            var userId = _httpContextAccessor.HttpContext?.User.GetUserId();
            var user = await _context.Users.FirstOrDefaultAsync(x => x.Id == userId && !x.IsDeleted);
            if (user == null)
            {
                return ApiResult<List<AppModuleResponse>>.Failure(StatusCodes.Status404NotFound, "User not found.");
            }

            // The user's role must still exist, or this returns "Role not found." instead.
            return await GetMainModulesByRoleId(user.RoleId);
        }

        public async Task<ApiResult<List<DropDownResponse>>> GetMainModuleDDls()
            => ApiResult<List<DropDownResponse>>.Success(await Modules
                .Where(x => x.ParentId == null && x.IsActive)
                .OrderBy(x => x.Name)
                .Select(x => new DropDownResponse { Id = x.Id, Name = x.Name })
                .ToListAsync());

        public async Task<ApiResult<AppModuleResponse>> GetModuleById(Guid id)
        {
            var module = await Modules.Where(x => x.Id == id).Select(ToResponse).FirstOrDefaultAsync();
            return module == null
                ? ApiResult<AppModuleResponse>.Failure(StatusCodes.Status404NotFound, ModuleNotFound)
                : ApiResult<AppModuleResponse>.Success(module);
        }

        public async Task<ApiResult<AppModuleResponse>> AddModule(CreateAppModuleRequest request)
        {
            var failure = await Validate(request);
            if (failure != null)
            {
                return failure;
            }

            // The module is added to the context before Save, so Save's single SaveChangesAsync
            // inserts it together with its role links.
            var module = new AppModule { Id = Guid.NewGuid(), IsActive = true, CreatedAt = DateTime.UtcNow };
            _context.AppModules.Add(module);
            await Save(module, request);
            return await GetModuleById(module.Id);
        }

        public async Task<ApiResult<AppModuleResponse>> UpdateModule(UpdateAppModuleRequest request)
        {
            // The role links are loaded here because Save compares the request with this list.
            // Without them, links that already exist would be added a second time.
            var module = await Modules.Include(x => x.RoleAppModules).FirstOrDefaultAsync(x => x.Id == request.Id);
            if (module == null)
            {
                return ApiResult<AppModuleResponse>.Failure(StatusCodes.Status404NotFound, ModuleNotFound);
            }

            // Validate runs after the module lookup, so an unknown module id gives "Module not
            // found." before any other check.
            var failure = await Validate(request);
            if (failure != null)
            {
                return failure;
            }

            // A module may not sit below itself, or the tree below it would never end.
            for (var parentId = request.ParentId; parentId != null; parentId = await _context.AppModules.Where(x => x.Id == parentId).Select(x => x.ParentId).FirstOrDefaultAsync())
            {
                // The loop starts at the requested parent and steps up one ParentId per query
                // until it reaches a root. Setting a module as its own parent fails at the first
                // step. If D sits under B and B under A, moving A below D fails when the walk
                // reaches A.
                if (parentId == module.Id)
                {
                    return ApiResult<AppModuleResponse>.Failure(StatusCodes.Status400BadRequest, "A module cannot be placed below itself.");
                }
            }

            await Save(module, request);
            return await GetModuleById(module.Id);
        }

        public async Task<ApiResult> UpdateAppModuleStatus(UpdateAppModuleStatusRequest request)
        {
            var module = await Modules.FirstOrDefaultAsync(x => x.Id == request.Id);
            if (module == null)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, ModuleNotFound);
            }

            // Only this module's flag changes. Its sub-modules and role links stay as they are.
            module.IsActive = request.IsActive;
            await _context.SaveChangesAsync();
            return ApiResult.Success("Module status updated.");
        }

        public async Task<ApiResult> DeleteModule(Guid id)
        {
            var module = await Modules.FirstOrDefaultAsync(x => x.Id == id);
            if (module == null)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, ModuleNotFound);
            }

            // The row stays stored with the flag set. Its sub-modules are not marked deleted and
            // keep this module as their parent.
            module.IsDeleted = true;
            await _context.SaveChangesAsync();
            return ApiResult.Success("Module deleted.");
        }

        /// <summary>
        /// The parent and every role that the request names must exist.
        /// </summary>
        private async Task<ApiResult<AppModuleResponse>?> Validate(CreateAppModuleRequest request)
        {
            // The parent must be a module that is not deleted. A null parent makes the module a
            // top-level one.
            if (request.ParentId != null && !await Modules.AnyAsync(x => x.Id == request.ParentId))
            {
                return ApiResult<AppModuleResponse>.Failure(StatusCodes.Status404NotFound, "Parent module not found.");
            }

            // Duplicates are removed before counting, so [r1, r1, r2] needs two roles to exist. An
            // empty list passes and leaves the module with no roles.
            var roleIds = request.RoleIds.Distinct().ToList();
            if (await _context.Roles.CountAsync(x => roleIds.Contains(x.Id)) != roleIds.Count)
            {
                return ApiResult<AppModuleResponse>.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            return null;
        }

        private async Task Save(AppModule module, CreateAppModuleRequest request)
        {
            module.Name = request.Name;
            module.Abbreviation = request.Abbreviation;
            module.ParentId = request.ParentId;
            module.IsClaimRelated = request.IsClaimRelated;
            // Links whose role is not in the request are removed first, so the request becomes the
            // module's exact role set.
            module.RoleAppModules.RemoveAll(x => !request.RoleIds.Contains(x.RoleId));
            // Only roles not yet linked get a new link, and Distinct makes a repeated id add one
            // link. With links {r1, r2} and a request [r2, r3, r3], r1 is removed, r2 stays and r3
            // is added. ToList builds the new links before AddRange, because the Where reads the
            // same list that AddRange changes.
            module.RoleAppModules.AddRange(request.RoleIds.Distinct()
                .Where(roleId => !module.RoleAppModules.Any(x => x.RoleId == roleId))
                .Select(roleId => new RoleAppModule { RoleId = roleId, AppModuleId = module.Id })
                .ToList());
            // One save commits the fields, the removed links and the added links together.
            await _context.SaveChangesAsync();
        }
    }
}
