/*
 * The fields a module is saved from. AppModuleService makes RoleIds the module's exact set of
 * roles, with duplicates collapsed.
 */
using System.ComponentModel.DataAnnotations;

namespace cyrelor.Application.Requests.Admin.AppModule
{
    public class CreateAppModuleRequest
    {
        [Required]
        public string Name { get; set; } = string.Empty;

        public string? Abbreviation { get; set; }

        public Guid? ParentId { get; set; }

        public bool IsClaimRelated { get; set; }

        public List<Guid> RoleIds { get; set; } = new();
    }
}
