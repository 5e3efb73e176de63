/*
 * Integration tests for workload rules, each of which gives a role a per-day capacity on a module.
 * The helpers build each rule request against a newly created module. Every rule therefore has its
 * own module, and a module filter finds exactly one rule. Random tags in rule names keep searches
 * limited to the current test. The tests cover single and batch creation, updates, status changes,
 * deletes, lookups by role, the filtered paged list, the role-grouped view within a date range,
 * and 404 and 400 answers.
 */
using System.Net;
using cyrelor.Application.Requests.Admin.AppModule;
using cyrelor.Application.Requests.WorkLoadManagement;
using cyrelor.Application.Responses.AppModule;
using cyrelor.Application.Responses.WorkLoadManagement;
using cyrelor.Infrastructure.Data.Context;
using cyrelor.Shared.Extensions;

namespace cyrelor.Tests
{
    public class WorkLoadManagementTests : ApiTest
    {
        private const string Route = "/api/AdminWorkLoadManagement";
        private static readonly Guid AgentRoleId = DatabaseContext.AgentRoleId;

        public WorkLoadManagementTests(ApiFactory factory)
            : base(factory)
        {
        }

        /// <summary>
        /// Creates a fresh module named Work through the module endpoint. It returns an unsent rule
        /// request for it, using the agent role when no role is given.
        /// </summary>
        private async Task<CreateWorkLoadManagementRequest> NewRule(string name = "Denials", int capacity = 10, Guid? roleId = null)
            => new()
            {
                Name = name,
                RoleId = roleId ?? AgentRoleId,
                AppModuleId = (await Post<AppModuleResponse>("/api/AppModule/create-module", new CreateAppModuleRequest { Name = "Work" })).Id,
                PerDayCapacity = capacity
            };

        /// <summary>
        /// Sends the request built by NewRule and returns the stored rule.
        /// </summary>
        private async Task<WorkLoadResponse> Create(string name = "Denials", int capacity = 10, Guid? roleId = null)
            => await Post<WorkLoadResponse>($"{Route}/create-workload-Rule", await NewRule(name, capacity, roleId));

        private Task<WorkLoadResponse> ById(Guid id, HttpStatusCode expected = HttpStatusCode.OK)
            => Get<WorkLoadResponse>($"{Route}/get-workLoad-management-by-Id?id={id}", expected);

        [Fact]
        public async Task CreateStoresActiveRuleWithRoleAndModuleNames()
        {
            var rule = await Create("Agent denials", 20);

            var stored = await ById(rule.Id);

            Assert.Equal(("Agent denials", "Agent", "Work", 20, true), (stored.Name, stored.RoleName, stored.AppModuleName, stored.PerDayCapacity, stored.IsActive));
            Assert.Contains(await Get<List<WorkLoadResponse>>($"{Route}/get-workLoad-management"), x => x.Id == rule.Id);
        }

        [Fact]
        public async Task CreateListStoresAllOrNone()
        {
            var tag = Guid.NewGuid().ToString("N");
            var good = await NewRule($"{tag} good");
            var bad = await NewRule($"{tag} bad");
            // Only the second request points at an unknown module, so a 404 for the whole batch,
            // together with the zero count below, shows that the valid first rule was not stored
            // either.
            bad.AppModuleId = Guid.NewGuid();

            await Post<object>($"{Route}/create-workload-Rules", new[] { good, bad }, HttpStatusCode.NotFound);
            await Post<object>($"{Route}/create-workload-Rules", Array.Empty<object>(), HttpStatusCode.BadRequest);
            // Neither the refused batch nor the empty batch may leave any rule carrying the tag.
            Assert.Equal(0, (await Get<PagedResponse<WorkLoadResponse>>($"{Route}/get-workLoad-management-by-filter?searchOptions.searchText={tag}")).TotalCount);

            // The same good request is reused after the refused batch, and both rules in the new
            // batch are stored.
            var stored = await Post<List<WorkLoadResponse>>($"{Route}/create-workload-Rules", new[] { good, await NewRule($"{tag} second") });

            Assert.Equal(2, stored.Count);
            Assert.Equal(2, (await Get<PagedResponse<WorkLoadResponse>>($"{Route}/get-workLoad-management-by-filter?searchOptions.searchText={tag}")).TotalCount);
        }

        [Fact]
        public async Task UpdateStatusAndDeleteChangeTheRule()
        {
            var rule = await Create();
            var change = await NewRule("Renamed", 7, DatabaseContext.ManagerRoleId);

            var updated = await Put<WorkLoadResponse>($"{Route}/update-workloadrule", new UpdateWorkLoadManagementRequest { Id = rule.Id, Name = change.Name, RoleId = change.RoleId, AppModuleId = change.AppModuleId, PerDayCapacity = 7 });
            // The status change is sent in the query string with no body, after the update, so the
            // fetch below sees the rule as inactive.
            await Put<object>($"{Route}/update-workloadrule-status?id={rule.Id}&status=false", null);

            Assert.Equal(("Renamed", "Manager", 7), (updated.Name, updated.RoleName, updated.PerDayCapacity));
            Assert.False((await ById(rule.Id)).IsActive);
            await Delete<object>($"{Route}/delete-workloadrule?id={rule.Id}");
            await ById(rule.Id, HttpStatusCode.NotFound);
            Assert.DoesNotContain(await Get<List<WorkLoadResponse>>($"{Route}/get-workLoad-management"), x => x.Id == rule.Id);
        }

        [Fact]
        public async Task GetByRoleIdAnswersThatRolesRules()
        {
            var rule = await Create(roleId: DatabaseContext.ManagerRoleId);

            var rules = await Get<List<WorkLoadResponse>>($"{Route}/get-workLoad-management-by-roleId?roleId={DatabaseContext.ManagerRoleId}");

            Assert.Contains(rules, x => x.Id == rule.Id);
            Assert.All(rules, x => Assert.Equal("Manager", x.RoleName));
        }

        [Fact]
        public async Task FilterMatchesAndOrdersWithTotalCount()
        {
            var tag = Guid.NewGuid().ToString("N");
            var small = await Create($"{tag} b", 5);
            var large = await Create($"{tag} a", 30);
            var inactive = await Create($"{tag} c", 15);
            await Put<object>($"{Route}/update-workloadrule-status?id={inactive.Id}&status=false", null);

            // The three tagged rules have capacities 5, 30 and 15, one of them inactive. With no
            // active filter the total is 3. Ascending capacity order is 5, 15, 30, so a page size
            // of 2 gives small, then inactive.
            var byCapacity = await Get<PagedResponse<WorkLoadResponse>>($"{Route}/get-workLoad-management-by-filter?searchOptions.searchText={tag}&orderBy=PerDayCapacity&orderByDesc=false&pageSize=2");
            // Only active agent rules remain, namely the names ending in b and a. Sorted by name
            // descending, the one ending in b comes first, then the one ending in a.
            var activeByName = await Get<PagedResponse<WorkLoadResponse>>($"{Route}/get-workLoad-management-by-filter?searchOptions.searchText={tag}&searchOptions.isActive=true&searchOptions.roleId={AgentRoleId}&orderBy=Name&orderByDesc=true");
            // Filtering by the first rule's module finds only that rule, because each rule was
            // created with its own module.
            var byModule = await Get<PagedResponse<WorkLoadResponse>>($"{Route}/get-workLoad-management-by-filter?searchOptions.appModuleId={small.AppModuleId}");

            Assert.Equal(3, byCapacity.TotalCount);
            Assert.Equal(new[] { small.Id, inactive.Id }, byCapacity.Items.Select(x => x.Id));
            Assert.Equal(new[] { small.Id, large.Id }, activeByName.Items.Select(x => x.Id));
            Assert.Equal(small.Id, Assert.Single(byModule.Items).Id);
        }

        [Fact]
        public async Task RoleBasedGroupsRulesByRoleWithinTheDates()
        {
            var rule = await Create(capacity: 12, roleId: DatabaseContext.ManagerRoleId);
            var today = DateTime.UtcNow.ToString("yyyy-MM-dd");
            var tomorrow = DateTime.UtcNow.AddDays(1).ToString("yyyy-MM-dd");
            var url = $"{Route}/get-workLoad-management-roleBased?searchOptions.searchText=manag";

            // The search text matches only the manager role, whose group lists the new rule. Its
            // total capacity equals the sum of its rules' capacities.
            var page = await Get<PagedResponse<RoleWorkLoadResponse>>($"{url}&startDate={today}&endDate={today}");
            // A range starting tomorrow leaves out the rule created today, so no role group is
            // returned.
            var later = await Get<PagedResponse<RoleWorkLoadResponse>>($"{url}&startDate={tomorrow}");

            var manager = Assert.Single(page.Items);
            Assert.Equal("Manager", manager.RoleName);
            Assert.Contains(manager.Rules, x => x.Id == rule.Id);
            Assert.Equal(manager.Rules.Sum(x => x.PerDayCapacity), manager.TotalPerDayCapacity);
            Assert.Equal(0, later.TotalCount);
            // An end date that cannot be parsed answers 400.
            await Get<object>($"{url}&endDate=not-a-date", HttpStatusCode.BadRequest);
        }

        [Fact]
        public async Task UnknownIdsAnswer404AndEmptyName400()
        {
            var unknown = Guid.NewGuid();
            var request = await NewRule();

            await Post<object>($"{Route}/create-workload-Rule", new CreateWorkLoadManagementRequest { Name = "X", RoleId = unknown, AppModuleId = request.AppModuleId }, HttpStatusCode.NotFound);
            await Post<object>($"{Route}/create-workload-Rule", new CreateWorkLoadManagementRequest { Name = "X", RoleId = AgentRoleId, AppModuleId = unknown }, HttpStatusCode.NotFound);
            await Put<object>($"{Route}/update-workloadrule", new UpdateWorkLoadManagementRequest { Id = unknown, Name = "X", RoleId = AgentRoleId, AppModuleId = request.AppModuleId }, HttpStatusCode.NotFound);
            await Put<object>($"{Route}/update-workloadrule-status?id={unknown}&status=true", null, HttpStatusCode.NotFound);
            await Delete<object>($"{Route}/delete-workloadrule?id={unknown}", HttpStatusCode.NotFound);
            await Get<object>($"{Route}/get-workLoad-management-by-roleId?roleId={unknown}", HttpStatusCode.NotFound);
            // A blank name is set on an otherwise valid request, and the raw admin client is used
            // so that the test can read the 400 status.
            request.Name = "";
            Assert.Equal(HttpStatusCode.BadRequest, (await Admin.PostAsync($"{Route}/create-workload-Rule", System.Net.Http.Json.JsonContent.Create(request))).StatusCode);
        }
    }
}
