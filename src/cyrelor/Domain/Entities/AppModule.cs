namespace cyrelor.Domain.Entities
{
    /// <summary>
    /// A screen or department of the application; a module without a parent is a main module.
    /// </summary>
    public class AppModule
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string? Abbreviation { get; set; }
        public Guid? ParentId { get; set; }
        public AppModule? Parent { get; set; }
        public bool IsActive { get; set; }
        public bool IsClaimRelated { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime CreatedAt { get; set; }
        public List<RoleAppModule> RoleAppModules { get; set; } = new();
    }
}
