/*
 * Exposes administrative endpoints for approval-management rules keyed by module. They save a list
 * of rules sent as a JSON body, read the rules for one module, and delete them by module id. Each
 * action awaits one IApprovalManagementService call and converts its result to an HTTP response
 * with ToActionResult, so the controller holds no logic or state beyond the injected service.
 * moduleId is a simple Guid, so under [ApiController] it binds from the query string, e.g. GET
 * api/ApprovalManagement/get-approvalManagemnet?moduleId=...
 */
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization ;


//Servicecs-Applicatiion
using cyrelor.Application.AccountManagement.Interfaces;
using cyrelor.Application.AccountManagement.Services;
using cyrelor.Application.Features.AccountManagement.Requests.Command;
using cyrelor.Shared.Result;
using cyrelor.Shared.Extensions;

using cyrelor.Application.Interfaces;
using cyrelor.Application.Responses.Role;
using cyrelor.Application.Interfaces.Admin;
using cyrelor.PublicApi.Extensions;
using cyrelor.Application.AuthorizationAttribute;
using cyrelor.PublicApi.Models;
using cyrelor.Application.Responses.ApprovalManagement;

namespace cyrelor.PublicApi.Controllers.Admin
{
    /// <summary>
    /// This controller uses the same access gate as AdminUserController: [Authorize] for
    /// authenticated callers plus CustomAuthorize with "Admin". The base class is Controller rather
    /// than ControllerBase, which adds view-related helpers that none of these actions use. Routes
    /// resolve to api/ApprovalManagement followed by each segment spelled exactly as in its verb
    /// attribute.
    /// </summary>
    [Route("api/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [Authorize]
    [CustomAuthorize("Admin")]

    public class ApprovalManagementController(IApprovalManagementService service) : Controller
    {
        /// <summary>
        /// Copies the primary-constructor parameter into a readonly field so the actions use a
        /// reference that cannot be reassigned. The container resolves the service for each
        /// controller instance, and an unregistered service fails activation before any action
        /// runs.
        /// </summary>
        private readonly IApprovalManagementService _service = service;

        /// <summary>
        /// حفظ
        /// </summary>
        [HttpPost("save-approval-management")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.InternalServerError)] 
        public async Task<IActionResult> SaveApprovalManagement([FromBody] CreateApprovalManagementRequestList request)
            => (await _service.SaveApprovalManagement(request)).ToActionResult();


        /// <summary>
        /// الحصول على مصفوفة الموافقة الخاصة بموديول واحد
        /// </summary>
        [HttpGet("get-approvalManagemnet")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> GetApprovalManagementByModule(Guid moduleId)
            => (await _service.GetApprovalManagementByModule(moduleId)).ToActionResult();


        /// <summary>
        /// احذف قاعدة الموافقة
        /// </summary>
        [HttpDelete("delete-approvalManagemnet")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(RoleResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> DeleteApprovalManagement(Guid moduleId)
            => (await _service.DeleteApprovalManagement(moduleId)).ToActionResult();

    }
}
