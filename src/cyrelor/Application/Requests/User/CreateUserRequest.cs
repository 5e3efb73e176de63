/*
 * The fields a user is created or updated from. UserService requires Email to be unused without
 * regard to case, and RoleId must name an existing role.
 */
using System.ComponentModel.DataAnnotations;

namespace cyrelor.Application.Requests.User
{
    public class CreateUserRequest
    {
        [Required]
        public string FirstName { get; set; } = string.Empty;

        [Required]
        public string LastName { get; set; } = string.Empty;

        [Required]
        [EmailAddress]
        public string Email { get; set; } = string.Empty;

        public string? PhoneNumber { get; set; }

        public Guid RoleId { get; set; }
    }
}
