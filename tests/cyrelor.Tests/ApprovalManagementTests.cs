/*
 * Integration tests for approval rules, each of which links a module to a role at a numbered
 * level. Each test creates fresh modules and saves rules in batches through one endpoint. It then
 * reads the rules back per module. The tests check how a save orders its rules, how it replaces
 * existing rules, that a refused batch stores nothing, and that deletes and bad ids answer the
 * right status.
 */
using System.Net;
using cyrelor.Application.Features.AccountManagement.Requests.Command;
using cyrelor.Application.Requests.Admin.AppModule;
using cyrelor.Application.Responses.AppModule;
using cyrelor.Application.Responses.ApprovalManagement;
using cyrelor.Infrastructure.Data.Context;

namespace cyrelor.Tests
{
    public class ApprovalManagementTests : ApiTest
    {
        private const string Route = "/api/ApprovalManagement";

        public ApprovalManagementTests(ApiFactory factory)
            : base(factory)
        {
        }

        private async Task<Guid> Module() => (await Post<AppModuleResponse>("/api/AppModule/create-module", new CreateAppModuleRequest { Name = "Approvals" })).Id;

        /// <summary>
        /// Builds one save request from tuples. Rules for several modules can share a single batch.
        /// </summary>
        private static CreateApprovalManagementRequestList Rules(params (Guid Module, Guid Role, int Level)[] rules)
            => new() { ApprovalManagements = rules.Select(x => new CreateApprovalManagementRequest { AppModuleId = x.Module, RoleId = x.Role, Level = x.Level }).ToList() };

        private Task<List<ApprovalManagementResponse>> RulesOf(Guid moduleId, HttpStatusCode expected = HttpStatusCode.OK)
            => Get<List<ApprovalManagementResponse>>($"{Route}/get-approvalManagemnet?moduleId={moduleId}", expected);

        [Fact]
        public async Task SaveStoresRulesAndGetAnswersThemByLevelWithRoles()
        {
            var module = await Module();

            await Post<object>($"{Route}/save-approval-management", Rules((module, DatabaseContext.AdminRoleId, 2), (module, DatabaseContext.AgentRoleId, 1)));

            var rules = await RulesOf(module);
            // The rules were saved with level 2 first, yet they come back ordered by level, each
            // carrying its role's id and name.
            Assert.Equal(new[] { (1, "Agent"), (2, "Admin") }, rules.Select(x => (x.Level, x.Role.Name)));
            Assert.Equal(DatabaseContext.AgentRoleId, rules[0].Role.Id);
        }

        [Fact]
        public async Task SaveReplacesTheNamedModulesRulesAndLeavesOthers()
        {
            var first = await Module();
            var second = await Module();
            await Post<object>($"{Route}/save-approval-management", Rules((first, DatabaseContext.AgentRoleId, 1), (first, DatabaseContext.ManagerRoleId, 2), (second, DatabaseContext.AgentRoleId, 1), (second, DatabaseContext.ManagerRoleId, 2), (second, DatabaseContext.AdminRoleId, 3)));

            // This batch names only the first module, so the first module's two rules are replaced
            // by the single admin rule. The second module's three rules stay as they were.
            await Post<object>($"{Route}/save-approval-management", Rules((first, DatabaseContext.AdminRoleId, 1)));

            Assert.Equal("Admin", Assert.Single(await RulesOf(first)).Role.Name);
            Assert.Equal(new[] { "Agent", "Manager", "Admin" }, (await RulesOf(second)).Select(x => x.Role.Name));
        }

        [Fact]
        public async Task DeleteRemovesTheModulesRules()
        {
            var module = await Module();
            await Post<object>($"{Route}/save-approval-management", Rules((module, DatabaseContext.AgentRoleId, 1)));

            await Delete<object>($"{Route}/delete-approvalManagemnet?moduleId={module}");

            Assert.Empty(await RulesOf(module));
            await Delete<object>($"{Route}/delete-approvalManagemnet?moduleId={module}", HttpStatusCode.NotFound);
        }

        [Fact]
        public async Task RefusedSavesStoreNothing()
        {
            var module = await Module();
            await Post<object>($"{Route}/save-approval-management", Rules((module, DatabaseContext.AgentRoleId, 1)));

            // Each refused batch starts with a rule that would be valid on its own. The single
            // stored agent rule checked below shows that a batch with an unknown module or an
            // unknown role is rejected as a whole.
            await Post<object>($"{Route}/save-approval-management", Rules(), HttpStatusCode.BadRequest);
            await Post<object>($"{Route}/save-approval-management", Rules((module, DatabaseContext.AdminRoleId, 1), (Guid.NewGuid(), DatabaseContext.AdminRoleId, 1)), HttpStatusCode.NotFound);
            await Post<object>($"{Route}/save-approval-management", Rules((module, DatabaseContext.AdminRoleId, 1), (module, Guid.NewGuid(), 2)), HttpStatusCode.NotFound);

            Assert.Equal("Agent", Assert.Single(await RulesOf(module)).Role.Name);
        }

        [Fact]
        public async Task GetAnswers400ForEmptyModuleIdAnd404ForUnknownModule()
        {
            // An all-zero module id is refused as bad input before any lookup, while a random
            // unknown id gets 404.
            await RulesOf(Guid.Empty, HttpStatusCode.BadRequest);
            await RulesOf(Guid.NewGuid(), HttpStatusCode.NotFound);
        }
    }
}
