/*
 * Generic base binding a repository to one entity set of a shared context; adds and removals are
 * only staged in its change tracker until the context saves.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace Sellerix.UserRetention.DAL.Repository.Repositories
{
    public abstract class Repository<T> where T : class
    {
        protected readonly DbSet<T> Set;

        protected Repository(RepositoryContext context)
        {
            Set = context.Set<T>();
        }

        protected IQueryable<T> Added
        {
            get
            {
                // Keeps only unsaved inserts from the tracked entities; ToList snapshots them, so
                // filters over this run in memory.
                return Set.Local.Where(entry => Set.Entry(entry).State == EntityState.Added).ToList().AsQueryable();
            }
        }

        protected T Add(T entry)
        {
            Set.Add(entry);
            return entry;
        }

        public void Remove(T entry)
        {
            Set.Remove(entry);
        }

        public void Remove(IEnumerable<T> entries)
        {
            Set.RemoveRange(entries);
        }
    }
}
