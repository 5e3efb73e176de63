namespace cyrelor.Domain.Entities
{
    /// <summary>
    /// How many items a user of a role takes on per day in an app module.
    /// </summary>
    public class WorkLoadManagementRule
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public Guid RoleId { get; set; }
        public Role? Role { get; set; }
        public Guid AppModuleId { get; set; }
        public AppModule? AppModule { get; set; }
        public int PerDayCapacity { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
