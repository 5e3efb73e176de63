/*
 * A user as UserService returns it. RoleName is read from the linked role. IsEmailVerified comes
 * from the stored user, and UserService never sets it.
 */
namespace cyrelor.Application.Responses.User
{
    public class UserResponse
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string? PhoneNumber { get; set; }
        public Guid RoleId { get; set; }
        public string? RoleName { get; set; }
        public bool IsActive { get; set; }
        public bool IsEmailVerified { get; set; }
    }
}
