/*
 * Exposes administrative user operations over HTTP: creating users, resending verification emails,
 * updating details and active status, listing users (paged or for a dropdown), fetching by user or
 * role id, and deleting. Every action is a one-line pass-through. It awaits the matching
 * IUserService call and turns the returned result into an HTTP response with the ToActionResult
 * extension, so validation, lookups and the choice of status code live outside this class. The
 * injected service is the only state, and no action depends on another having run first.
 */
using System;
using System.Net;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Authorization ;

//Service-Application
using cyrelor.Application.AccountManagement.Interfaces;
using cyrelor.Application.AccountManagement.Services;
using cyrelor.Application.AuthorizationAttribute;
using cyrelor.Application.Extensions;
using cyrelor.Application.Interfaces;
using cyrelor.Shared.Result;
using cyrelor.PublicApi.Extensions;
using cyrelor.Application.Requests.User;
using cyrelor.Application.Requests.InviteUser;
using cyrelor.Application.Responses.User;
using cyrelor.Shared.Enums;
using cyrelor.Shared.Extensions;
using cyrelor.PublicApi.Models;


namespace cyrelor.PublicApi.Controllers.Admin
{
    /// <summary>
    /// The [controller] token resolves to "AdminUser", so CreateUser answers POST
    /// api/AdminUser/CreatUser and UpdateUser answers PUT api/AdminUser with no suffix; renaming
    /// the class changes every URL. [Authorize] turns away unauthenticated callers before any
    /// action runs, and CustomAuthorize is applied with "Admin" on top of it. Under
    /// [ApiController], complex parameters without a source attribute bind from the JSON body and
    /// an invalid model gets an automatic 400. Simple ones such as Guid id or bool isActive bind
    /// from the query string, e.g. DELETE api/AdminUser?id=... GetAllUsers also reads its search
    /// object from the query via [FromQuery].
    /// </summary>
    [Route("api/[controller]")]
    [ApiVersion("1.0")]
    [ApiController]
    [Authorize]
    [CustomAuthorize("Admin")]
    public class AdminUserController : ControllerBase
    {
        /// <summary>
        /// This is the sole dependency. Each action awaits exactly one method on it and hands the
        /// result straight to ToActionResult, so changing a service method's signature or result
        /// type breaks the matching action here. CreateUser additionally casts the converted result
        /// to ActionResult to fit its declared return type, unlike the other actions, which return
        /// IActionResult. In GetAllUsers, orderByDesc defaults to true, so a caller who omits it
        /// gets descending order on the chosen orderBy field.
        /// </summary>
        private readonly IUserService _service;
        /// <summary>
        /// ASP.NET Core creates a controller instance per request and resolves IUserService from
        /// the service container to build it. If the service is not registered, activation fails
        /// before any action body runs.
        /// </summary>
        public AdminUserController(IUserService service)
        {
            _service = service;
        }

        /// <summary>
        ///  انشاء مستخدم جديد
        /// </summary>
        /// <returns>مستخدم جديد</returns>
        [HttpPost("CreatUser")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<ActionResult> CreateUser(CreateUserRequest request)
            => (ActionResult)(await _service.CreateUser(request)).ToActionResult();


        /// <summary>
        /// إعادة إرسال ارسال إيميل تفعيل
        /// </summary>
        [HttpPost("resend-verification-email")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> ResendAccountVerificationEmail([FromBody] ResendVerificationEmailRequest request)
        => (await _service.ResendAccountVerificationEmailAsync(request)).ToActionResult();



        /// <summary>
        ///تعديل المستخدم
        /// </summary>
        [HttpPut()]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse<UserResponse>), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> UpdateUser(UpdateUserRequest request)
            => (await _service.UpdateUser(request)).ToActionResult();


        /// <summary>
        ///تعديل حالة المستخدم
        /// </summary>
        [HttpPut("UpdateUserStatus")]
        [Consumes("application/json")]
        [Produces("application/json")]
        [ProducesResponseType(typeof(ApiResponse<UserResponse>), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> UpdateUserStatus(bool isActive, Guid userId)
            => (await _service.UpdateUserStatus(isActive, userId)).ToActionResult();

        /// <summary>
        /// الحصول على جميع  المستخدمين 
        /// </summary>
        [HttpGet("GetAllUsers")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> GetAllUsers([FromQuery] SearchPageRequest<UserSearchOptions> request, OrderByEnums.GetAllUsersOrderBy orderBy, bool orderByDesc = true)
            => (await _service.GetAllUsers(request, orderBy, orderByDesc)).ToActionResult();
      

         /// <summary> 
         /// الحصول على جميع  المستخدمين  للقائمة المنسدلة
         /// </summary>

        [HttpGet("ddl-GetAllUsers")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> GetAllUsersForDDL()
            => (await _service.GetAllUsersForDDL()).ToActionResult();

        /// <summary>
        /// الحصول على مستخدم حسب ايدي
        /// </summary>
        /// <returns>مستخدم موجود</returns>
        [HttpGet("GetUserById")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> GetUserById(Guid id)
            => (await _service.GetUserById(id)).ToActionResult();

        /// <summary>
        /// الحصول على مستخدم حسب ايدي الدور
        /// </summary>
        /// <returns>مستخدم موجود</returns>
        [HttpGet("GetUserByRoleId")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.BadRequest)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(UserResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> GetUserByRoleId(Guid id)
            => (await _service.GetUserByRoleId(id)).ToActionResult();


        /// <summary>
        /// احذف المستخدم حسب الايدي
        /// </summary>
        [HttpDelete()]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.OK)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.NotFound)]
        [ProducesResponseType(typeof(ApiResponse), (int)HttpStatusCode.InternalServerError)]
        public async Task<IActionResult> DeleteUser(Guid id)
            => (await _service.DeleteUser(id)).ToActionResult();


    }
}
