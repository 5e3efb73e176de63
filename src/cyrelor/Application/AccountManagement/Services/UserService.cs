/*
 * Manages users through the database context: it creates, edits, activates, lists and soft-deletes
 * them, and mails email-verification links. Every read and lookup starts from Users, which drops
 * rows marked deleted, and every user response comes from the shared ToResponse projection. Create
 * and update go through Validate and then Copy the request onto the entity. Each write ends by
 * reloading the user through GetUserById, so the caller gets the stored state or a 404. CreateUser
 * depends on SendVerificationEmailAsync to save the new user, so the user is stored with a token
 * before the mail is sent.
 */
using System.Linq.Expressions;
using System.Net;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using cyrelor.Application.AccountManagement.Interfaces;
using cyrelor.Application.Interfaces;
using cyrelor.Application.Requests.InviteUser;
using cyrelor.Application.Requests.User;
using cyrelor.Application.Responses;
using cyrelor.Application.Responses.User;
using cyrelor.Domain.Entities;
using cyrelor.Infrastructure.Data.Context;
using cyrelor.Shared.Extensions;
using cyrelor.Shared.Result;
using static cyrelor.Shared.Enums.OrderByEnums;

namespace cyrelor.Application.AccountManagement.Services
{
    /// <summary>
    /// Users: each holds one role and verifies its email through a link sent by mail.
    /// Deleted users show in no result and no lookup.
    /// </summary>
    public class UserService : IUserService
    {
        private const string UserNotFound = "User not found.";

        /// <summary>
        /// This is an expression and not a delegate, so Entity Framework can turn each
        /// Select(ToResponse) into SQL that reads only these columns. RoleName is read through the
        /// Role navigation inside that query, so the role does not have to be loaded first.
        /// </summary>
        private static readonly Expression<Func<User, UserResponse>> ToResponse = x => new UserResponse
        {
            Id = x.Id,
            FirstName = x.FirstName,
            LastName = x.LastName,
            Email = x.Email,
            PhoneNumber = x.PhoneNumber,
            RoleId = x.RoleId,
            RoleName = x.Role!.Name,
            IsActive = x.IsActive,
            IsEmailVerified = x.IsEmailVerified
        };

        private readonly DatabaseContext _context;
        private readonly IEmailService _emailService;
        private readonly IConfiguration _configuration;

        public UserService(DatabaseContext context, IEmailService emailService, IConfiguration configuration)
        {
            _context = context;
            _emailService = emailService;
            _configuration = configuration;
        }

        /// <summary>
        /// Every method here starts from this query, so a soft-deleted user gives a 404 on lookup
        /// and never appears in any list.
        /// </summary>
        private IQueryable<User> Users => _context.Users.Where(x => !x.IsDeleted);

        public async Task<ApiResult<UserResponse>> CreateUser(CreateUserRequest request)
        {
            var failure = await Validate(request, null);
            if (failure != null)
            {
                return failure;
            }

            // The id is set here and not by the database, so GetUserById can find the row after
            // the save.
            var user = new User { Id = Guid.NewGuid(), IsActive = true, CreatedAt = DateTime.UtcNow };
            Copy(request, user);
            _context.Users.Add(user);
            // No save has happened yet. The SaveChangesAsync call inside
            // SendVerificationEmailAsync stores the new user and its token together, so the user
            // is stored before the mail goes out and stays stored if sending throws.
            await SendVerificationEmailAsync(user);
            return await GetUserById(user.Id);
        }

        public async Task<ApiResult> ResendAccountVerificationEmailAsync(ResendVerificationEmailRequest request)
        {
            var user = await Users.FirstOrDefaultAsync(x => x.Email.ToLower() == request.Email.ToLower());
            if (user == null)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, UserNotFound);
            }

            // The check looks only at the verified flag. An inactive user who is not yet verified
            // still gets a new mail.
            if (user.IsEmailVerified)
            {
                return ApiResult.Failure(StatusCodes.Status400BadRequest, "The email is already verified.");
            }

            // Each call stores a new token over the old one, so only the link from the latest mail
            // carries the stored token.
            await SendVerificationEmailAsync(user);
            return ApiResult.Success("Verification email sent.");
        }

        public async Task<ApiResult<UserResponse>> UpdateUser(UpdateUserRequest request)
        {
            var user = await Users.FirstOrDefaultAsync(x => x.Id == request.Id);
            if (user == null)
            {
                return ApiResult<UserResponse>.Failure(StatusCodes.Status404NotFound, UserNotFound);
            }

            // Passing the user's own id lets the user keep its current email without counting as a
            // clash with itself.
            var failure = await Validate(request, user.Id);
            if (failure != null)
            {
                return failure;
            }

            // Copy leaves IsEmailVerified and the token as they were, so a changed email keeps the
            // earlier verified state.
            Copy(request, user);
            await _context.SaveChangesAsync();
            return await GetUserById(user.Id);
        }

        public async Task<ApiResult<UserResponse>> UpdateUserStatus(bool isActive, Guid userId)
        {
            var user = await Users.FirstOrDefaultAsync(x => x.Id == userId);
            if (user == null)
            {
                return ApiResult<UserResponse>.Failure(StatusCodes.Status404NotFound, UserNotFound);
            }

            // Setting the value it already has still succeeds and returns the user.
            user.IsActive = isActive;
            await _context.SaveChangesAsync();
            return await GetUserById(user.Id);
        }

        public async Task<ApiResult<PagedResponse<UserResponse>>> GetAllUsers(SearchPageRequest<UserSearchOptions> request, GetAllUsersOrderBy orderBy, bool orderByDesc)
        {
            // A request without options lists every user that is not deleted.
            var options = request.SearchOptions ?? new UserSearchOptions();
            var query = Users;
            if (!string.IsNullOrWhiteSpace(options.SearchText))
            {
                // The text is trimmed and lowercased once. Each side is lowercased in the query,
                // so the match ignores case. A search for "ann sm" finds "Ann Smith" through the
                // joined full name, and "x.com" matches on the email.
                var text = options.SearchText.Trim().ToLower();
                query = query.Where(x => (x.FirstName + " " + x.LastName).ToLower().Contains(text) || x.Email.ToLower().Contains(text));
            }

            if (options.RoleId != null)
            {
                query = query.Where(x => x.RoleId == options.RoleId);
            }

            if (options.IsActive != null)
            {
                query = query.Where(x => x.IsActive == options.IsActive);
            }

            // Any orderBy value not listed here sorts by creation time. orderByDesc sets the
            // direction for every choice.
            query = orderBy switch
            {
                GetAllUsersOrderBy.FirstName => query.OrderByDirection(x => x.FirstName, orderByDesc),
                GetAllUsersOrderBy.LastName => query.OrderByDirection(x => x.LastName, orderByDesc),
                GetAllUsersOrderBy.Email => query.OrderByDirection(x => x.Email, orderByDesc),
                _ => query.OrderByDirection(x => x.CreatedAt, orderByDesc)
            };

            // The projection runs before paging, so the page is fetched already shaped as
            // UserResponse.
            return ApiResult<PagedResponse<UserResponse>>.Success(await query.Select(ToResponse).ToPagedResponseAsync(request));
        }

        public async Task<ApiResult<List<DropDownResponse>>> GetAllUsersForDDL()
            => ApiResult<List<DropDownResponse>>.Success(await Users
                .Where(x => x.IsActive)
                .OrderBy(x => x.FirstName).ThenBy(x => x.LastName)
                .Select(x => new DropDownResponse { Id = x.Id, Name = x.FirstName + " " + x.LastName })
                .ToListAsync());

        public async Task<ApiResult<UserResponse>> GetUserById(Guid id)
        {
            // A deleted user falls under the same 404 as an unknown id.
            var user = await Users.Where(x => x.Id == id).Select(ToResponse).FirstOrDefaultAsync();
            return user == null
                ? ApiResult<UserResponse>.Failure(StatusCodes.Status404NotFound, UserNotFound)
                : ApiResult<UserResponse>.Success(user);
        }

        public async Task<ApiResult<List<UserResponse>>> GetUserByRoleId(Guid roleId)
        {
            // The role must exist. A role with no users gives a successful empty list, not a 404.
            if (!await _context.Roles.AnyAsync(x => x.Id == roleId))
            {
                return ApiResult<List<UserResponse>>.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            return ApiResult<List<UserResponse>>.Success(await Users.Where(x => x.RoleId == roleId).OrderBy(x => x.FirstName).Select(ToResponse).ToListAsync());
        }

        public async Task<ApiResult> DeleteUser(Guid id)
        {
            var user = await Users.FirstOrDefaultAsync(x => x.Id == id);
            if (user == null)
            {
                return ApiResult.Failure(StatusCodes.Status404NotFound, UserNotFound);
            }

            // The row stays stored with its flag set. Validate checks only users that are not
            // deleted, so the email becomes free for a new user.
            user.IsDeleted = true;
            await _context.SaveChangesAsync();
            return ApiResult.Success("User deleted.");
        }

        /// <summary>
        /// The email must be free among the other users that are not deleted, and the role must exist.
        /// </summary>
        private async Task<ApiResult<UserResponse>?> Validate(CreateUserRequest request, Guid? userId)
        {
            // When userId is null (on create), x.Id != userId holds for every row, so any user
            // that is not deleted and has the same email in any case fails the check.
            if (await Users.AnyAsync(x => x.Id != userId && x.Email.ToLower() == request.Email.ToLower()))
            {
                return ApiResult<UserResponse>.Failure(StatusCodes.Status400BadRequest, "The email is already in use.");
            }

            // This check runs only when the email is free, so a request that fails both checks
            // reports the email.
            if (!await _context.Roles.AnyAsync(x => x.Id == request.RoleId))
            {
                return ApiResult<UserResponse>.Failure(StatusCodes.Status404NotFound, "Role not found.");
            }

            return null;
        }

        /// <summary>
        /// Only these five fields change. IsActive, IsDeleted, CreatedAt, IsEmailVerified and the
        /// token keep their values on update.
        /// </summary>
        private static void Copy(CreateUserRequest request, User user)
        {
            user.FirstName = request.FirstName;
            user.LastName = request.LastName;
            user.Email = request.Email;
            user.PhoneNumber = request.PhoneNumber;
            user.RoleId = request.RoleId;
        }

        /// <summary>
        /// Gives the user a fresh verification token, stores it and mails the user a link to the
        /// front end that carries the token and the email.
        /// </summary>
        private async Task SendVerificationEmailAsync(User user)
        {
            // 32 random bytes from the cryptographic generator become a 64-character uppercase hex
            // string.
            user.VerificationToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            // The token is saved before the mail is sent, so the link in the mail always carries
            // the token that is stored.
            await _context.SaveChangesAsync();

            // Both values are escaped as URL data, so an "@" in the email becomes "%40" and cannot
            // break the query string. The base address comes from the FrontEnd:VerifyEmailUrl
            // setting.
            var link = $"{_configuration["FrontEnd:VerifyEmailUrl"]}?token={Uri.EscapeDataString(user.VerificationToken)}&email={Uri.EscapeDataString(user.Email)}";
            // The name and the link are HTML-encoded so that neither can add markup to the mail
            // body. The "&" in the link becomes "&amp;", which the mail client decodes back.
            await _emailService.SendEmailAsync(
                user.Email,
                "Verify your email",
                $"<p>Hello {WebUtility.HtmlEncode(user.FirstName)},</p><p>Please verify your email: <a href=\"{WebUtility.HtmlEncode(link)}\">{WebUtility.HtmlEncode(link)}</a></p>");
        }
    }
}
