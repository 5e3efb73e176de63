namespace cyrelor.Domain.Entities
{
    /// <summary>
    /// Assigns an app module to a role.
    /// </summary>
    public class RoleAppModule
    {
        public Guid RoleId { get; set; }
        public Role? Role { get; set; }
        public Guid AppModuleId { get; set; }
        public AppModule? AppModule { get; set; }
    }
}
