/*
 * The address of the unverified, non-deleted user who gets a new verification link.
 */
using System.ComponentModel.DataAnnotations;

namespace cyrelor.Application.Requests.InviteUser
{
    public class ResendVerificationEmailRequest
    {
        [Required]
        [EmailAddress]
        public string Email { get; set; } = string.Empty;
    }
}
