using Microsoft.EntityFrameworkCore;
using cyrelor.Domain.Entities;

namespace cyrelor.Infrastructure.Data.Context
{
    public class DatabaseContext : DbContext
    {
        public static readonly Guid AdminRoleId = new("6f1c2b7e-3d4a-4c1e-9a58-0b6d2f1e7a01");
        public static readonly Guid ManagerRoleId = new("6f1c2b7e-3d4a-4c1e-9a58-0b6d2f1e7a02");
        public static readonly Guid AgentRoleId = new("6f1c2b7e-3d4a-4c1e-9a58-0b6d2f1e7a03");

        public DatabaseContext(DbContextOptions<DatabaseContext> options)
            : base(options)
        {
        }

        public DbSet<Role> Roles => Set<Role>();
        public DbSet<User> Users => Set<User>();
        public DbSet<AppModule> AppModules => Set<AppModule>();
        public DbSet<RoleAppModule> RoleAppModules => Set<RoleAppModule>();
        public DbSet<ApprovalManagement> ApprovalManagements => Set<ApprovalManagement>();
        public DbSet<WorkLoadManagementRule> WorkLoadManagementRules => Set<WorkLoadManagementRule>();

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Role>().HasData(
                new Role { Id = AdminRoleId, Name = "Admin" },
                new Role { Id = ManagerRoleId, Name = "Manager" },
                new Role { Id = AgentRoleId, Name = "Agent" });

            modelBuilder.Entity<RoleAppModule>().HasKey(x => new { x.RoleId, x.AppModuleId });
        }
    }
}
