namespace cyrelor.Application.Requests.WorkLoadManagement
{
    /// <summary>
    /// Filters of the paged rule list, each optional.
    /// </summary>
    public class WorkloadManagementSearchOptions
    {
        public string? SearchText { get; set; }
        public Guid? RoleId { get; set; }
        public Guid? AppModuleId { get; set; }
        public bool? IsActive { get; set; }
    }

    /// <summary>
    /// Filter of the role-based list: a text matched against the role's name.
    /// </summary>
    public class WorkLoadSearchOptions
    {
        public string? SearchText { get; set; }
    }
}
