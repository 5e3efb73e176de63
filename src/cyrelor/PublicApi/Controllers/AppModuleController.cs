/*
 * Exposes read and maintenance endpoints for application modules. Each action forwards its bound
 * input to one method of the injected IAppModule service and converts the awaited result into an
 * HTTP response through ToActionResult. Reads take a module id, a role id or no input at all.
 * Writes create, update, change the status of and delete a module. The controller keeps no state
 * besides the service reference, so the actions do not depend on each other's order.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using cyrelor.Application.Interfaces;
using cyrelor.Application.Requests.Admin.AppModule;
using cyrelor.PublicApi.Extensions;
using cyrelor.PublicApi.Models;

namespace cyrelor.PublicApi.Controllers
{
    /// <summary>
    /// The class carries only [Authorize], which requires an authenticated user, and has no
    /// CustomAuthorize role argument like the workload controller. Routes resolve under
    /// api/AppModule, for example api/AppModule/get-main-modules.
    /// </summary>
    [Route("api/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [Authorize]
    public class AppModuleController : ControllerBase
    {
        /// <summary>
        /// Injected once through the constructor and used by every action; all module logic sits
        /// behind this interface.
        /// </summary>
        private readonly IAppModule _appModule;
        public AppModuleController(IAppModule appModule)
        {
            _appModule = appModule;
        }

        [HttpGet("get-child-modules")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetModules(Guid id)
        {
            // The route speaks of child modules while the service method is GetModules. id is read
            // from the query string: a malformed Guid yields a 400 from model binding, and a
            // missing one is sent as Guid.Empty.
            var result = await _appModule.GetModules(id);
            // ProducesResponseType entries such as 204 are documentation metadata only; the status
            // actually sent depends on how ToActionResult maps the result.
            return result.ToActionResult();
        }

        [HttpGet("get-complete-Submodules")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetCompleteSubModules(Guid id)
        {
            // Binds id the same way as GetModules and forwards it to the service's
            // complete-submodule query.
            var result = await _appModule.GetCompleteSubModules(id);
            return result.ToActionResult();
        }

        [HttpGet("get-main-modules")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetMainModules()
        {
            // Takes no input, so the service alone decides which modules are returned as main
            // modules.
            var result = await _appModule.GetMainModules();
            return result.ToActionResult();
        }

        [HttpGet("get-main-modules-assigened-to-role")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetMainModulesByRoleId(Guid roleId)
        {
            // roleId is read from the query string and passed unchanged to the service.
            var result = await _appModule.GetMainModulesByRoleId(roleId);
            return result.ToActionResult();
        }

        [HttpGet("get-main-modules-assigened-to-user")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetMainModulesAssignedToUser()
        {
            // No user identifier is taken from the request here, so the service determines whose
            // assignments are returned.
            var result = await _appModule.GetMainModulesAssignedToUser();
            return result.ToActionResult();
        }

        [HttpGet("get-main-modules-ddl")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetMainModulesDDL()
        {
            // Parameterless call; the route says ddl and the service method is GetMainModuleDDls,
            // but both refer to this one lookup.
            var result = await _appModule.GetMainModuleDDls();
            return result.ToActionResult();
        }

        [HttpGet("get-module-by-id")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetModuleById(Guid id)
        {
            // id binds from the query string as in the other lookups, with Guid.Empty when it is
            // omitted.
            var result = await _appModule.GetModuleById(id);
            return result.ToActionResult();
        }

        /// <summary>
        /// Create a new Module 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost("create-module")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> CreateAppModule(CreateAppModuleRequest request)
        {
            // The parameter has no [FromBody], but ApiController infers body binding for a
            // complex-type parameter, so the module data is read from the JSON body just like the
            // explicitly marked status update below.
            var result = await _appModule.AddModule(request);
            return result.ToActionResult();
        }

        /// <summary>
        /// Update an existing Module 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPut("update-module")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> UpdateAppModule(UpdateAppModuleRequest request)
        {
            // Uses the same implicit body binding as CreateAppModule; the module to change is
            // identified within the request object.
            var result = await _appModule.UpdateModule(request);

            return result.ToActionResult();
        }

        /// <summary>
        /// Update an existing Module status 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPut("update-module-status")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> UpdateAppModuleStatus([FromBody] UpdateAppModuleStatusRequest request)
        {
            // [FromBody] is stated explicitly here, and the status change request is read from the
            // JSON body.
            var result = await _appModule.UpdateAppModuleStatus(request);

            return result.ToActionResult();
        }

        /// <summary>
        /// Delete an existing Module 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete("delete-module")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ApiResponse), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> DeleteAppModule(Guid id)
        {
            // id comes from the query string rather than the body; a missing id is passed on as
            // Guid.Empty.
            var result = await _appModule.DeleteModule(id);

            return result.ToActionResult();
        }
    }
}
