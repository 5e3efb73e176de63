namespace cyrelor.Domain.Entities
{
    /// <summary>
    /// One step of a module's approval matrix: the role that approves at that level.
    /// </summary>
    public class ApprovalManagement
    {
        public Guid Id { get; set; }
        public Guid AppModuleId { get; set; }
        public AppModule? AppModule { get; set; }
        public Guid RoleId { get; set; }
        public Role? Role { get; set; }
        public int Level { get; set; }
    }
}
