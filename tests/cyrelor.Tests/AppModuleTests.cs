/*
 * Integration tests that drive the module endpoints over HTTP through the shared ApiTest helpers.
 * Each test builds its own modules with fresh ids, so results from other tests in the same
 * database do not break the assertions. The tests cover creating a module with a parent and role
 * links, updating it, switching it off and deleting it. They also check the three read shapes:
 * direct children, the nested subtree, and main (parentless) modules filtered by role or by the
 * calling user's role. Unknown ids must answer 404, and an empty name or a parent loop must answer
 * 400.
 */
using System.Net;
using System.Net.Http.Json;
using cyrelor.Application.Requests.Admin.AppModule;
using cyrelor.Application.Requests.User;
using cyrelor.Application.Responses;
using cyrelor.Application.Responses.AppModule;
using cyrelor.Application.Responses.User;
using cyrelor.Infrastructure.Data.Context;

namespace cyrelor.Tests
{
    public class AppModuleTests : ApiTest
    {
        private const string Route = "/api/AppModule";
        private static readonly Guid AgentRoleId = DatabaseContext.AgentRoleId;
        private static readonly Guid ManagerRoleId = DatabaseContext.ManagerRoleId;

        public AppModuleTests(ApiFactory factory)
            : base(factory)
        {
        }

        /// <summary>
        /// Every module made here gets the same abbreviation. The params role ids become the
        /// request's role list, which is empty when none are passed, so the module then has no role
        /// links.
        /// </summary>
        private Task<AppModuleResponse> Create(string name, Guid? parentId = null, params Guid[] roleIds)
            => Post<AppModuleResponse>($"{Route}/create-module", new CreateAppModuleRequest { Name = name, Abbreviation = "AB", ParentId = parentId, RoleIds = roleIds.ToList() });

        [Fact]
        public async Task CreateStoresModuleWithParentAndRoles()
        {
            var parent = await Create("Claims");
            var created = await Create("Appeals", parent.Id, AgentRoleId, ManagerRoleId);

            var module = await Get<AppModuleResponse>($"{Route}/get-module-by-id?id={created.Id}");

            Assert.Equal("Appeals", module.Name);
            Assert.Equal(parent.Id, module.ParentId);
            Assert.True(module.IsActive);
            // Both sides are sorted before comparing, so the test only checks which roles are
            // linked and not the order the server returns them in.
            Assert.Equal(new[] { AgentRoleId, ManagerRoleId }.Order(), module.RoleIds.Order());
        }

        [Fact]
        public async Task UpdateChangesFieldsAndRoleAssignments()
        {
            var module = await Create("Billing", null, AgentRoleId);

            // The update sends only the manager role, so the test below expects the agent role
            // from creation to be removed rather than kept alongside it.
            var updated = await Put<AppModuleResponse>($"{Route}/update-module", new UpdateAppModuleRequest { Id = module.Id, Name = "Payments", Abbreviation = "PAY", IsClaimRelated = true, RoleIds = new() { ManagerRoleId } });

            Assert.Equal(("Payments", "PAY", true), (updated.Name, updated.Abbreviation, updated.IsClaimRelated));
            Assert.Equal(new[] { ManagerRoleId }, (await Get<AppModuleResponse>($"{Route}/get-module-by-id?id={module.Id}")).RoleIds);
        }

        [Fact]
        public async Task UpdateStatusSetsFlagAndDropDownKeepsOnlyActiveMainModules()
        {
            var active = await Create("Active main");
            var inactive = await Create("Inactive main");
            var child = await Create("Child", active.Id);

            // Only the second main module is switched off. The child stays active and only differs
            // by having a parent, which lets the assertions below tell the two filters apart.
            await Put<object>($"{Route}/update-module-status", new UpdateAppModuleStatusRequest { Id = inactive.Id, IsActive = false });

            Assert.False((await Get<AppModuleResponse>($"{Route}/get-module-by-id?id={inactive.Id}")).IsActive);
            // The full main-module list still holds the inactive module and leaves out the child.
            // The drop-down list must drop both, so it filters on active status as well as on
            // having no parent.
            var main = await Get<List<AppModuleResponse>>($"{Route}/get-main-modules");
            Assert.Contains(main, x => x.Id == inactive.Id);
            Assert.DoesNotContain(main, x => x.Id == child.Id);
            var dropDown = await Get<List<DropDownResponse>>($"{Route}/get-main-modules-ddl");
            Assert.Contains(dropDown, x => x.Id == active.Id && x.Name == "Active main");
            Assert.DoesNotContain(dropDown, x => x.Id == inactive.Id || x.Id == child.Id);
        }

        [Fact]
        public async Task DeletedModuleShowsInNoResult()
        {
            var parent = await Create("Parent");
            var module = await Create("Deleted", parent.Id);

            await Delete<object>($"{Route}/delete-module?id={module.Id}");

            // After the delete, the module can no longer be fetched by id, no longer appears under
            // its parent, and a second delete answers 404 instead of succeeding again.
            await Get<AppModuleResponse>($"{Route}/get-module-by-id?id={module.Id}", HttpStatusCode.NotFound);
            Assert.Empty(await Get<List<AppModuleResponse>>($"{Route}/get-child-modules?id={parent.Id}"));
            await Delete<object>($"{Route}/delete-module?id={module.Id}", HttpStatusCode.NotFound);
        }

        [Fact]
        public async Task ChildModulesAreTheDirectChildrenAndCompleteTreeHoldsEveryDepth()
        {
            var main = await Create("Main");
            var child = await Create("Child", main.Id);
            var grandChild = await Create("Grandchild", child.Id);
            var greatGrandChild = await Create("Great-grandchild", grandChild.Id);

            var children = await Get<List<AppModuleResponse>>($"{Route}/get-child-modules?id={main.Id}");
            var tree = await Get<List<AppModuleResponse>>($"{Route}/get-complete-Submodules?id={main.Id}");

            // The modules form a four-level chain. The child list holds only the first level,
            // while the subtree starts at that same child and nests each deeper level in
            // SubModules, for example child, then grandchild, then great-grandchild.
            Assert.Equal(child.Id, Assert.Single(children).Id);
            var level1 = Assert.Single(tree);
            var level2 = Assert.Single(level1.SubModules);
            Assert.Equal((child.Id, grandChild.Id, greatGrandChild.Id), (level1.Id, level2.Id, Assert.Single(level2.SubModules).Id));
        }

        [Fact]
        public async Task MainModulesAssignedToRoleAndToCallersRole()
        {
            var assigned = await Create("Assigned", null, ManagerRoleId);
            var other = await Create("Other", null, AgentRoleId);
            await Create("Assigned child", assigned.Id, ManagerRoleId);
            // A user with the manager role is created so that the user-based lookup below has a
            // caller whose role can be resolved to that role's modules.
            var user = await Post<UserResponse>("/api/AdminUser/CreatUser", new CreateUserRequest { FirstName = "Mia", LastName = "Manager", Email = $"{Guid.NewGuid():N}@example.com", RoleId = ManagerRoleId });

            var byRole = await Get<List<AppModuleResponse>>($"{Route}/get-main-modules-assigened-to-role?roleId={ManagerRoleId}");
            // The client for the new user's id is read straight into the API response wrapper, and
            // its Data list is then checked in the same way as the role-based list.
            var response = await Factory.ClientFor(user.Id).GetFromJsonAsync<cyrelor.PublicApi.Models.ApiResponse<List<AppModuleResponse>>>($"{Route}/get-main-modules-assigened-to-user");

            foreach (var modules in new[] { byRole, response!.Data! })
            {
                Assert.Contains(modules, x => x.Id == assigned.Id);
                // Both lists must hold the module linked to the manager role. They must leave out
                // the agent-only module and any module that has a parent, even the child that is
                // itself linked to the manager role.
                Assert.DoesNotContain(modules, x => x.Id == other.Id || x.ParentId != null);
            }
        }

        [Fact]
        public async Task UnknownIdsAnswer404()
        {
            var unknown = Guid.NewGuid();

            // A single random id that matches nothing is used as a parent, a role, a module, and
            // the caller's user id, and each lookup must answer 404.
            await Post<AppModuleResponse>($"{Route}/create-module", new CreateAppModuleRequest { Name = "X", ParentId = unknown }, HttpStatusCode.NotFound);
            await Post<AppModuleResponse>($"{Route}/create-module", new CreateAppModuleRequest { Name = "X", RoleIds = new() { unknown } }, HttpStatusCode.NotFound);
            await Put<AppModuleResponse>($"{Route}/update-module", new UpdateAppModuleRequest { Id = unknown, Name = "X" }, HttpStatusCode.NotFound);
            await Put<object>($"{Route}/update-module-status", new UpdateAppModuleStatusRequest { Id = unknown }, HttpStatusCode.NotFound);
            await Get<object>($"{Route}/get-child-modules?id={unknown}", HttpStatusCode.NotFound);
            await Get<object>($"{Route}/get-complete-Submodules?id={unknown}", HttpStatusCode.NotFound);
            await Get<object>($"{Route}/get-main-modules-assigened-to-role?roleId={unknown}", HttpStatusCode.NotFound);
            var response = await Factory.ClientFor(unknown).GetAsync($"{Route}/get-main-modules-assigened-to-user");
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }

        [Fact]
        public async Task EmptyNameAndModuleBelowItselfAnswer400()
        {
            var main = await Create("Top");
            var child = await Create("Below", main.Id);

            // The empty-name create is sent with the raw admin client so that the test can read
            // the 400 status directly.
            var response = await Admin.PostAsJsonAsync($"{Route}/create-module", new CreateAppModuleRequest { Name = "" });

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // Making the top module's parent its own child would close a loop in the tree, and the
            // update must refuse this with 400.
            await Put<AppModuleResponse>($"{Route}/update-module", new UpdateAppModuleRequest { Id = main.Id, Name = "Top", ParentId = child.Id }, HttpStatusCode.BadRequest);
        }
    }
}
