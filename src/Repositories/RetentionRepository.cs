/*
 * Stages and looks up retention rows keyed by the pair of date and number. Lookups come in two
 * kinds: Query and Any ask the database and miss unsaved rows, while FindAdded and QueryAdded see
 * only rows added since the last save. FindAll joins them, pending first, and FindOrCreate and
 * Remove build on it so a pair staged but not yet saved is reused rather than duplicated.
 */
using Sellerix.UserRetention.DAL.Repository.IRepositories;
using Sellerix.UserRetention.DAL.Repository.Models;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sellerix.UserRetention.DAL.Repository.Repositories
{
    public class RetentionRepository : Repository<Retention>, IRetentionRepository
    {
        public RetentionRepository(RepositoryContext context)
            : base(context)
        {
        }

        public bool Any(int date, int number)
        {
            return Query(date, number).Any();
        }

        public Task<bool> AnyAsync(int date, int number)
        {
            return Query(date, number).AnyAsync();
        }

        public Retention Create(int date, int number, int count)
        {
            return Add(new Retention(date, number, count));
        }

        public Retention CreateDefault(int date, int number)
        {
            return Add(new Retention(date, number));
        }

        public Retention CreateOrUpdate(
            int date,
            int number,
            int? count = null)
        {
            var retention = FindOrCreate(date, number);
            // Count goes to Retention.Update unchanged, including null.
            retention.Update(count);
            return retention;
        }

        public Retention Find(int date, int number)
        {
            // Key values must follow the order set in RepositoryContext, date then number.
            return Set.Find(date, number);
        }

        public Task<Retention> FindAsync(int date, int number)
        {
            return Set.FindAsync(date, number).AsTask();
        }

        public Retention FindAdded(int date, int number)
        {
            return QueryAdded(date, number).FirstOrDefault();
        }

        public Retention FindAll(int date, int number)
        {
            // Pending rows are checked first, so a pair created earlier in the same unit of work
            // is returned even before it is saved.
            return FindAdded(date, number) ?? Find(date, number);
        }

        public Retention FindOrCreate(int date, int number)
        {
            return FindAll(date, number) ?? CreateDefault(date, number);
        }

        public IQueryable<Retention> Query(
            int? date = null,
            int? number = null,
            int? count = null)
        {
            return Filter(Set, date, number, count);
        }

        public IEnumerable<Retention> QueryAdded(
            int? date = null,
            int? number = null,
            int? count = null)
        {
            return Filter(Added, date, number, count);
        }

        public void Remove(int date, int number)
        {
            Remove(FindAll(date, number));
        }

        private static IQueryable<Retention> Filter(IQueryable<Retention> entries, int? date, int? number, int? count)
        {
            // A null argument drops its condition; e.g. Filter(set, 1, null, null) keeps every row
            // dated 1 whatever its number or count.
            return entries.Where(entry => (date == null || entry.Date == date)
                && (number == null || entry.Number == number)
                && (count == null || entry.Count == count));
        }
    }
}
