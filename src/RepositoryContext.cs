/*
 * EF Core context holding the user and retention tables.
 */
using Sellerix.UserRetention.DAL.Repository.Models;
using Microsoft.EntityFrameworkCore;

namespace Sellerix.UserRetention.DAL.Repository
{
    public class RepositoryContext : DbContext
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Retention> Retentions { get; set; }

        public RepositoryContext(DbContextOptions<RepositoryContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Retention has no single key, so Date and Number form a composite key; Find calls
            // must pass them in this order.
            modelBuilder.Entity<Retention>().HasKey(entry => new { entry.Date, entry.Number });
        }
    }
}
