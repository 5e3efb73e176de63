/*
 * Stores each app module's approval matrix: the levels and the role that approves at each one.
 * Saving replaces the whole rule set of every module named in the request, after checking that
 * those modules are not deleted and those roles exist. Reading returns one module's rules in level
 * order, and deleting removes all of them. Rules are removed from the table outright; no deleted
 * flag is used.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using cyrelor.Application.Features.AccountManagement.Requests.Command;
using cyrelor.Application.Interfaces.Admin;
using cyrelor.Application.Responses.ApprovalManagement;
using cyrelor.Application.Responses.Role;
using cyrelor.Domain.Entities;
using cyrelor.Infrastructure.Data.Context;
using cyrelor.Shared.Result;

namespace cyrelor.Application.Services
{
    /// <summary>
    /// A module's approval matrix: the roles that approve its items, level 1 first.
    /// </summary>
    public class ApprovalManagementService : IApprovalManagementService
    {
        private readonly DatabaseContext _context;

        public ApprovalManagementService(DatabaseContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Replaces the stored rules of each module that the list names with the listed ones;
        /// other modules keep theirs. Nothing is stored when a module or role is unknown.
        /// </summary>
        public async Task<ApiResult> SaveApprovalManagement(CreateApprovalManagementRequestList request)
        {
            var rules = request.ApprovalManagements;
            // An empty list is refused, because with no module named there would be nothing to
            // replace.
            if (rules.Count == 0)
            {
                return ApiResult.Failure(StatusCodes.Status400BadRequest, "At least one approval rule is required.");
            }

            // Repeated module ids are collapsed before counting, so three rules for one module
            // need one module to exist. A deleted module counts as missing.
            var moduleIds = rules.Select(x => x.AppModuleId).Distinct().ToList();
            if (await _context.AppModules.CountAsync(x => moduleIds.Contains(x.Id) && !x.IsDeleted) != moduleIds.Count)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, "Module not found.");
            }

            // All role ids are checked in one query, with duplicates collapsed.
            var roleIds = rules.Select(x => x.RoleId).Distinct().ToList();
            if (await _context.Roles.CountAsync(x => roleIds.Contains(x.Id)) != roleIds.Count)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            // Every stored rule of the named modules is removed, so a module's old rules never mix
            // with the new ones. If module M has rules at levels 1 and 2 and the request gives M
            // one rule at level 1, M ends with only that rule.
            _context.ApprovalManagements.RemoveRange(_context.ApprovalManagements.Where(x => moduleIds.Contains(x.AppModuleId)));
            // Levels and roles are stored as given. A repeated level or role within a module is
            // not rejected here.
            _context.ApprovalManagements.AddRange(rules.Select(x => new ApprovalManagement
            {
                Id = Guid.NewGuid(),
                AppModuleId = x.AppModuleId,
                RoleId = x.RoleId,
                Level = x.Level
            }));
            // The removals and the inserts are applied by this single save.
            await _context.SaveChangesAsync();
            return ApiResult.Success("Approval management saved.");
        }

        public async Task<ApiResult<List<ApprovalManagementResponse>>> GetApprovalManagementByModule(Guid moduleId)
        {
            // An empty id is refused with a 400 before the database is queried.
            if (moduleId == Guid.Empty)
            {
                return ApiResult<List<ApprovalManagementResponse>>.Failure(StatusCodes.Status400BadRequest, "A module id is required.");
            }

            if (!await _context.AppModules.AnyAsync(x => x.Id == moduleId && !x.IsDeleted))
            {
                return ApiResult<List<ApprovalManagementResponse>>.Failure(StatusCodes.Status404NotFound, "Module not found.");
            }

            // A module that exists but has no rules gives a successful empty list. The role name
            // is read through the navigation inside the query.
            return ApiResult<List<ApprovalManagementResponse>>.Success(await _context.ApprovalManagements
                .Where(x => x.AppModuleId == moduleId)
                .OrderBy(x => x.Level)
                .Select(x => new ApprovalManagementResponse
                {
                    Id = x.Id,
                    AppModuleId = x.AppModuleId,
                    Level = x.Level,
                    Role = new RoleResponse { Id = x.RoleId, Name = x.Role!.Name }
                })
                .ToListAsync());
        }

        public async Task<ApiResult> DeleteApprovalManagement(Guid moduleId)
        {
            // The module itself is not checked, so the rules of a deleted module can still be
            // removed here. A module with no rules gives a 404.
            var rules = await _context.ApprovalManagements.Where(x => x.AppModuleId == moduleId).ToListAsync();
            if (rules.Count == 0)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, "The module has no approval rules.");
            }

            _context.ApprovalManagements.RemoveRange(rules);
            await _context.SaveChangesAsync();
            return ApiResult.Success("Approval management deleted.");
        }
    }
}
