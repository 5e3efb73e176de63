/*
 * The create fields plus the Id of the rule to change.
 */
namespace cyrelor.Application.Requests.WorkLoadManagement
{
    public class UpdateWorkLoadManagementRequest : CreateWorkLoadManagementRequest
    {
        public Guid Id { get; set; }
    }
}
