/*
 * The update request adds the target module's Id to the create fields. The status request changes
 * only IsActive.
 */
namespace cyrelor.Application.Requests.Admin.AppModule
{
    public class UpdateAppModuleRequest : CreateAppModuleRequest
    {
        public Guid Id { get; set; }
    }

    public class UpdateAppModuleStatusRequest
    {
        public Guid Id { get; set; }
        public bool IsActive { get; set; }
    }
}
