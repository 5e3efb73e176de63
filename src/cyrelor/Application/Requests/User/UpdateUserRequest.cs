/*
 * The create fields plus the Id of the user to change.
 */
namespace cyrelor.Application.Requests.User
{
    public class UpdateUserRequest : CreateUserRequest
    {
        public Guid Id { get; set; }
    }
}
