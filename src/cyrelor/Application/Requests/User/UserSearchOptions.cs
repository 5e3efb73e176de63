namespace cyrelor.Application.Requests.User
{
    /// <summary>
    /// Filters of GetAllUsers, each optional: a text matched against name and email, a role, an active flag.
    /// </summary>
    public class UserSearchOptions
    {
        public string? SearchText { get; set; }
        public Guid? RoleId { get; set; }
        public bool? IsActive { get; set; }
    }
}
