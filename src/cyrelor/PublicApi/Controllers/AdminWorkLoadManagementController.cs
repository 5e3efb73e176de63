/*
 * Exposes workload rule administration over HTTP. Each action binds its inputs from the query
 * string or JSON body, awaits exactly one call on the injected workload management service, and
 * turns the returned result into the HTTP response through ToActionResult. The controller holds no
 * state besides that service reference, so the actions are independent and need no call order
 * between them. Reads cover the full listing, a filtered and sorted page, a role-scoped page with
 * an optional date window, and lookups by role or by id. Writes create one or many rules, change a
 * rule's status, update a rule and delete one.
 */
using cyrelor.Application.AuthorizationAttribute;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using cyrelor.Application.Interfaces;
using cyrelor.Application.Requests.WorkLoadManagement;
using cyrelor.Application.Responses.WorkLoadManagement;
using cyrelor.PublicApi.Extensions;
using cyrelor.Shared.Enums;
using cyrelor.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static cyrelor.Shared.Enums.OrderByEnums;

namespace cyrelor.PublicApi.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so the
    /// listing is reached at api/AdminWorkLoadManagement/get-workLoad-management. Every action
    /// requires an authenticated user and also carries CustomAuthorize with the argument Admin.
    /// Because of ApiController, a request whose bound input fails model validation gets a 400
    /// response before any action body runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [Authorize]
    [CustomAuthorize("Admin")]
    public class AdminWorkLoadManagementController : ControllerBase
    {
        /// <summary>
        /// Set once in the constructor and shared by every action; all data access and business
        /// rules for this controller go through it.
        /// </summary>
        private readonly IWorkLoadManagementService _service;
        /// <summary>
        /// The dependency injection container supplies the service when it creates the controller
        /// for a request.
        /// </summary>
        public AdminWorkLoadManagementController(IWorkLoadManagementService service)
        {
            _service = service;
        }

        /// <summary>
        /// Get WorkLoadManagement
        /// </summary>
        /// <returns></returns>
        [HttpGet("get-workLoad-management")]
        [Consumes("application/json")]      
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetWorkLoadManagement()
        {
            // Takes no inputs, so the service alone decides what the full listing contains.
            var result = await _service.GetWorkLoadManagement();
            // The ProducesResponseType attributes above only describe responses for API
            // documentation; the status code and body actually sent come from how ToActionResult
            // maps this result.
            return result.ToActionResult();
        }


        /// <summary>
        /// Get WorkLoadManagementBy Filter
        /// </summary>
        /// <param name="request"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderByDesc"></param>
        /// <returns></returns>
        [HttpGet("get-workLoad-management-by-filter")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetWorkLoadManagementByFilter([FromQuery] SearchPageRequest<WorkloadManagementSearchOptions> request, GetWorkLoadManagementOrderBy orderBy, bool orderByDesc = true)
        {
            // orderBy and orderByDesc have no source attribute, so they are also read from the
            // query string. When orderByDesc is omitted it keeps its default of true and
            // descending order is requested, and when orderBy is omitted the enum's zero value is
            // passed. Example: adding ?orderByDesc=false asks for ascending order.
            var result = await _service.GetWorkLoadManagementByFilter(request, orderBy, orderByDesc);
            return result.ToActionResult();
        }

        /// <summary>
        /// Get WorkLoad Management Role Based
        /// </summary>
        /// <returns></returns>
        [HttpGet("get-workLoad-management-roleBased")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetWorkLoadManagementRoleBased([FromQuery] SearchPageRequest<WorkLoadSearchOptions> request, string? startDate = null, string? endDate = null)
        {
            // startDate and endDate are forwarded as raw strings and are not parsed here, so any
            // format check happens in the service; either one stays null when it is absent from
            // the query.
            var result = await _service.GetWorkLoadManagementRoleBased(request, startDate, endDate);
            return result.ToActionResult();
        }


        /// <summary>
        /// Get WorkLoad Management By RoleId
        /// </summary>
        /// <param name="roleId">The unique identifier of the WorkLoadManagement.</param>
        /// <returns></returns>
        [HttpGet("get-workLoad-management-by-roleId")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetWorkLoadManagementByRoleId(Guid roleId)
        {
            // roleId comes from the query string; a value that is not a valid Guid fails binding
            // and produces a 400, while an omitted one arrives as Guid.Empty.
            var result = await _service.GetWorkLoadManagementByRoleId(roleId);
            return result.ToActionResult();
        }


        /// <summary>
        /// Get WorkLoad Management By Id
        /// </summary>
        /// <param name="id">The unique identifier of the WorkLoadManagement.</param>
        /// <returns></returns>
        [HttpGet("get-workLoad-management-by-Id")]
        [Consumes("application/json")]       
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(List<WorkLoadResponse>), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetWorkLoadManagementById(Guid id)
        {
            // Uses the same binding as the role lookup: ?id=... is parsed as a Guid, and a missing
            // id is passed on as Guid.Empty.
            var result = await _service.GetWorkLoadManagementById(id);
            return result.ToActionResult();
        }

        /// <summary>
        /// Create a new workload Rules.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost("create-workload-Rules")]       
        [Produces("application/json")]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> CreateWorkloadRules([FromBody] List<CreateWorkLoadManagementRequest> request)
        {
            // The whole list is handed to the service in a single call, so the service decides
            // whether the items are saved together or one by one, and what happens for an empty
            // list.
            var result = await _service.AddWorkLoadRulesAsync(request);

            return result.ToActionResult();
        }

        /// <summary>
        /// Create a new workload Rule.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost("create-workload-Rule")]        
        [Produces("application/json")]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> CreateWorkloadRule([FromBody] CreateWorkLoadManagementRequest request)
        {
            // Single-rule counterpart of CreateWorkloadRules; the body is one request object
            // rather than an array.
            var result = await _service.AddSingleWorkLoadRuleAsync(request);

            return result.ToActionResult();
        }

        /// <summary>
        /// Update an existing workload status 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        [HttpPut("update-workloadrule-status")]       
        [Produces("application/json")]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> UpdateWorkLoadRuleStatus(Guid id, bool status)
        {
            // Both values come from the query string, not the body; an omitted status binds to
            // false, so a call without it passes false to the service.
            var result = await _service.UpdateWorkloadRuleStatus(id, status);

            return result.ToActionResult();
        }

        /// <summary>
        /// Update an existing workload rule.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPut("update-workloadrule")]        
        [Produces("application/json")]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> UpdateWorkLoadRule([FromBody] UpdateWorkLoadManagementRequest request)
        {
            // The rule to change is identified inside the request body, not by a route or query
            // value.
            var result = await _service.UpdateWorkLoadManagementRule(request);

            return result.ToActionResult();
        }

        /// <summary>
        /// Delete an existing workload rule.
        /// </summary>
        /// <param name="id">The unique identifier of the WorkLoadManagement.</param>
        /// <returns></returns>
        [HttpDelete("delete-workloadrule")]       
        [Produces("application/json")]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(Shared.Result.ApiResult), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> DeleteWorkLoadRule(Guid id)
        {
            // id is taken from the query string, e.g. DELETE
            // api/AdminWorkLoadManagement/delete-workloadrule?id=...; a missing id reaches the
            // service as Guid.Empty.
            var result = await _service.DeleteWorkloadRule(id);

            return result.ToActionResult();
        }
    }
}
