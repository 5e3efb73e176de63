/*
 * A role shown inside an approval rule: its id and name.
 */
namespace cyrelor.Application.Responses.Role
{
    public class RoleResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
