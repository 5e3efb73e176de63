/*
 * Declares the user operations behind the account endpoints: create, edit, activate, soft-delete
 * and look up users, resend the verification mail, and list users either as a filtered, sorted
 * page or as drop-down entries. Every call returns an ApiResult that carries the payload or a
 * status code with a message.
 */
using cyrelor.Application.Requests.InviteUser;
using cyrelor.Application.Requests.User;
using cyrelor.Application.Responses;
using cyrelor.Application.Responses.User;
using cyrelor.Shared.Extensions;
using cyrelor.Shared.Result;
using static cyrelor.Shared.Enums.OrderByEnums;

namespace cyrelor.Application.AccountManagement.Interfaces
{
    public interface IUserService
    {
        Task<ApiResult<UserResponse>> CreateUser(CreateUserRequest request);
        Task<ApiResult> ResendAccountVerificationEmailAsync(ResendVerificationEmailRequest request);
        Task<ApiResult<UserResponse>> UpdateUser(UpdateUserRequest request);
        Task<ApiResult<UserResponse>> UpdateUserStatus(bool isActive, Guid userId);
        Task<ApiResult<PagedResponse<UserResponse>>> GetAllUsers(SearchPageRequest<UserSearchOptions> request, GetAllUsersOrderBy orderBy, bool orderByDesc);
        Task<ApiResult<List<DropDownResponse>>> GetAllUsersForDDL();
        Task<ApiResult<UserResponse>> GetUserById(Guid id);
        Task<ApiResult<List<UserResponse>>> GetUserByRoleId(Guid roleId);
        Task<ApiResult> DeleteUser(Guid id);
    }
}
