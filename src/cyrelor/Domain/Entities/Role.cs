namespace cyrelor.Domain.Entities
{
    /// <summary>
    /// A role that users hold; roles are seeded with the model.
    /// </summary>
    public class Role
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
