using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using cyrelor.Application.Interfaces;
using cyrelor.Application.Requests.WorkLoadManagement;
using cyrelor.Application.Responses.WorkLoadManagement;
using cyrelor.Domain.Entities;
using cyrelor.Infrastructure.Data.Context;
using cyrelor.Shared.Extensions;
using cyrelor.Shared.Result;
using static cyrelor.Shared.Enums.OrderByEnums;

namespace cyrelor.Application.Services
{
    /// <summary>
    /// Workload rules: how many items a user of a role takes on per day in an app module.
    /// Deleted rules show in no result.
    /// </summary>
    public class WorkLoadManagementService : IWorkLoadManagementService
    {
        private const string RuleNotFound = "Workload rule not found.";

        /// <summary>
        /// Kept as an expression so EF Core turns it into the SQL select, including inside the
        /// nested lists of the role-based query.
        /// </summary>
        private static readonly Expression<Func<WorkLoadManagementRule, WorkLoadResponse>> ToResponse = x => new WorkLoadResponse
        {
            Id = x.Id,
            Name = x.Name,
            RoleId = x.RoleId,
            RoleName = x.Role!.Name,
            AppModuleId = x.AppModuleId,
            AppModuleName = x.AppModule!.Name,
            PerDayCapacity = x.PerDayCapacity,
            IsActive = x.IsActive,
            CreatedAt = x.CreatedAt
        };

        private readonly DatabaseContext _context;

        public WorkLoadManagementService(DatabaseContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Every lookup goes through this filter, so a deleted rule answers 404.
        /// </summary>
        private IQueryable<WorkLoadManagementRule> Rules => _context.WorkLoadManagementRules.Where(x => !x.IsDeleted);

        public async Task<ApiResult<List<WorkLoadResponse>>> GetWorkLoadManagement()
            => ApiResult<List<WorkLoadResponse>>.Success(await Rules.OrderBy(x => x.Name).Select(ToResponse).ToListAsync());

        public async Task<ApiResult<PagedResponse<WorkLoadResponse>>> GetWorkLoadManagementByFilter(SearchPageRequest<WorkloadManagementSearchOptions> request, GetWorkLoadManagementOrderBy orderBy, bool orderByDesc)
        {
            var options = request.SearchOptions ?? new WorkloadManagementSearchOptions();
            var query = Rules;
            if (!string.IsNullOrWhiteSpace(options.SearchText))
            {
                var text = options.SearchText.Trim().ToLower();
                // Only the rule name is searched, regardless of case.
                query = query.Where(x => x.Name.ToLower().Contains(text));
            }

            if (options.RoleId != null)
            {
                query = query.Where(x => x.RoleId == options.RoleId);
            }

            if (options.AppModuleId != null)
            {
                query = query.Where(x => x.AppModuleId == options.AppModuleId);
            }

            if (options.IsActive != null)
            {
                query = query.Where(x => x.IsActive == options.IsActive);
            }

            query = orderBy switch
            {
                GetWorkLoadManagementOrderBy.Name => query.OrderByDirection(x => x.Name, orderByDesc),
                GetWorkLoadManagementOrderBy.PerDayCapacity => query.OrderByDirection(x => x.PerDayCapacity, orderByDesc),
                _ => query.OrderByDirection(x => x.CreatedAt, orderByDesc)
            };

            return ApiResult<PagedResponse<WorkLoadResponse>>.Success(await query.Select(ToResponse).ToPagedResponseAsync(request));
        }

        /// <summary>
        /// One item per role that has rules, with those rules and their total per-day capacity;
        /// startDate and endDate keep only the rules created on or between those days.
        /// </summary>
        public async Task<ApiResult<PagedResponse<RoleWorkLoadResponse>>> GetWorkLoadManagementRoleBased(SearchPageRequest<WorkLoadSearchOptions> request, string? startDate, string? endDate)
        {
            var rules = Rules;
            // Both bounds go through the same parse and check. isStart decides which side of the
            // range each one closes.
            foreach (var (value, isStart) in new[] { (startDate, true), (endDate, false) })
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    continue;
                }

                // An unparsable value answers 400 and names the value.
                if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                {
                    return ApiResult<PagedResponse<RoleWorkLoadResponse>>.Failure(StatusCodes.Status400BadRequest, $"'{value}' is not a date.");
                }

                // The time part is dropped. The start keeps rules from that midnight on.
                var day = date.Date;
                var nextDay = day.AddDays(1);
                // The end keeps rules before the next midnight, so all of the end day stays in
                // even when a time was given.
                rules = isStart ? rules.Where(x => x.CreatedAt >= day) : rules.Where(x => x.CreatedAt < nextDay);
            }

            var roles = _context.Roles.AsQueryable();
            // The search text filters role names, not rule names.
            var text = request.SearchOptions?.SearchText?.Trim().ToLower();
            if (!string.IsNullOrEmpty(text))
            {
                roles = roles.Where(x => x.Name.ToLower().Contains(text));
            }

            // Roles with no rule in the date range are left out. Paging counts roles, not rules.
            var query = roles
                .Where(role => rules.Any(x => x.RoleId == role.Id))
                .OrderBy(role => role.Name)
                .Select(role => new RoleWorkLoadResponse
                {
                    RoleId = role.Id,
                    RoleName = role.Name,
                    Rules = rules.Where(x => x.RoleId == role.Id).OrderBy(x => x.Name).Select(ToResponse).ToList()
                });

            return ApiResult<PagedResponse<RoleWorkLoadResponse>>.Success(await query.ToPagedResponseAsync(request));
        }

        public async Task<ApiResult<List<WorkLoadResponse>>> GetWorkLoadManagementByRoleId(Guid roleId)
        {
            if (!await _context.Roles.AnyAsync(x => x.Id == roleId))
            {
                return ApiResult<List<WorkLoadResponse>>.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            return ApiResult<List<WorkLoadResponse>>.Success(await Rules.Where(x => x.RoleId == roleId).OrderBy(x => x.Name).Select(ToResponse).ToListAsync());
        }

        public async Task<ApiResult<WorkLoadResponse>> GetWorkLoadManagementById(Guid id)
        {
            var rule = await Rules.Where(x => x.Id == id).Select(ToResponse).FirstOrDefaultAsync();
            return rule == null
                ? ApiResult<WorkLoadResponse>.Failure(StatusCodes.Status404NotFound, RuleNotFound)
                : ApiResult<WorkLoadResponse>.Success(rule);
        }

        /// <summary>
        /// Stores every rule of the list, or none when any of them is refused.
        /// </summary>
        public async Task<ApiResult<List<WorkLoadResponse>>> AddWorkLoadRulesAsync(List<CreateWorkLoadManagementRequest> request)
        {
            if (request.Count == 0)
            {
                return ApiResult<List<WorkLoadResponse>>.Failure(StatusCodes.Status400BadRequest, "At least one workload rule is required.");
            }

            // Every item is checked before any is tracked, so a refusal leaves nothing to save.
            foreach (var item in request)
            {
                var failure = await Validate(item);
                if (failure != null)
                {
                    // Keeps the status code and message of the first refused item.
                    return ApiResult<List<WorkLoadResponse>>.Failure(failure.StatusCode, failure.Message);
                }
            }

            var rules = request.Select(Add).ToList();
            // One save stores the whole list.
            await _context.SaveChangesAsync();
            var ids = rules.Select(x => x.Id).ToList();
            // Read back so the role and module names are filled in.
            return ApiResult<List<WorkLoadResponse>>.Success(await Rules.Where(x => ids.Contains(x.Id)).OrderBy(x => x.Name).Select(ToResponse).ToListAsync());
        }

        public async Task<ApiResult<WorkLoadResponse>> AddSingleWorkLoadRuleAsync(CreateWorkLoadManagementRequest request)
        {
            var failure = await Validate(request);
            if (failure != null)
            {
                return failure;
            }

            var rule = Add(request);
            await _context.SaveChangesAsync();
            return await GetWorkLoadManagementById(rule.Id);
        }

        public async Task<ApiResult> UpdateWorkloadRuleStatus(Guid id, bool status)
        {
            var rule = await Rules.FirstOrDefaultAsync(x => x.Id == id);
            if (rule == null)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, RuleNotFound);
            }

            rule.IsActive = status;
            await _context.SaveChangesAsync();
            return ApiResult.Success("Workload rule status updated.");
        }

        public async Task<ApiResult<WorkLoadResponse>> UpdateWorkLoadManagementRule(UpdateWorkLoadManagementRequest request)
        {
            var rule = await Rules.FirstOrDefaultAsync(x => x.Id == request.Id);
            if (rule == null)
            {
                return ApiResult<WorkLoadResponse>.Failure(StatusCodes.Status404NotFound, RuleNotFound);
            }

            // The missing-rule check runs first, so an unknown id answers 404 even when its role
            // or module is also unknown.
            var failure = await Validate(request);
            if (failure != null)
            {
                return failure;
            }

            Copy(request, rule);
            await _context.SaveChangesAsync();
            return await GetWorkLoadManagementById(rule.Id);
        }

        public async Task<ApiResult> DeleteWorkloadRule(Guid id)
        {
            var rule = await Rules.FirstOrDefaultAsync(x => x.Id == id);
            if (rule == null)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, RuleNotFound);
            }

            // Only flagged, not removed. A second delete answers 404.
            rule.IsDeleted = true;
            await _context.SaveChangesAsync();
            return ApiResult.Success("Workload rule deleted.");
        }

        /// <summary>
        /// The role and the module of the rule must exist.
        /// </summary>
        private async Task<ApiResult<WorkLoadResponse>?> Validate(CreateWorkLoadManagementRequest request)
        {
            if (!await _context.Roles.AnyAsync(x => x.Id == request.RoleId))
            {
                return ApiResult<WorkLoadResponse>.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            // A deleted module counts as unknown.
            if (!await _context.AppModules.AnyAsync(x => x.Id == request.AppModuleId && !x.IsDeleted))
            {
                return ApiResult<WorkLoadResponse>.Failure(StatusCodes.Status404NotFound, "Module not found.");
            }

            return null;
        }

        private WorkLoadManagementRule Add(CreateWorkLoadManagementRequest request)
        {
            // CreatedAt is set only here, and Copy leaves it alone. Updates therefore keep the
            // creation time that the date filter and the default sort use.
            var rule = new WorkLoadManagementRule { Id = Guid.NewGuid(), IsActive = true, CreatedAt = DateTime.UtcNow };
            Copy(request, rule);
            _context.WorkLoadManagementRules.Add(rule);
            return rule;
        }

        private static void Copy(CreateWorkLoadManagementRequest request, WorkLoadManagementRule rule)
        {
            rule.Name = request.Name;
            rule.RoleId = request.RoleId;
            rule.AppModuleId = request.AppModuleId;
            rule.PerDayCapacity = request.PerDayCapacity;
        }
    }
}
