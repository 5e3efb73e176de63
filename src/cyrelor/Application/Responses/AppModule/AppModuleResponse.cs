namespace cyrelor.Application.Responses.AppModule
{
    /// <summary>
    /// An app module; SubModules is filled only by the complete sub-module tree.
    /// </summary>
    public class AppModuleResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string? Abbreviation { get; set; }
        public Guid? ParentId { get; set; }
        public bool IsActive { get; set; }
        public bool IsClaimRelated { get; set; }
        public List<Guid> RoleIds { get; set; } = new();
        public List<AppModuleResponse> SubModules { get; set; } = new();
    }
}
