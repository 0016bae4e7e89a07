/*
 * Stages and looks up users by id in the same way as the retention repository: Query and Any ask
 * the database and miss unsaved users, FindAdded and QueryAdded see only users added since the
 * last save, and FindAll checks pending users before saved ones. CreateOrUpdate goes through
 * FindOrCreate, so calling it twice for a new id before saving updates one staged user instead of
 * adding two.
 */
using Sellerix.UserRetention.DAL.Repository.IRepositories;
using Sellerix.UserRetention.DAL.Repository.Models;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sellerix.UserRetention.DAL.Repository.Repositories
{
    public class UserRepository : Repository<User>, IUserRepository
    {
        public UserRepository(RepositoryContext context)
            : base(context)
        {
        }

        public bool Any(long id)
        {
            // Goes to the database, so a user created but not yet saved counts as absent.
            return Query(id).Any();
        }

        public Task<bool> AnyAsync(long id)
        {
            return Query(id).AnyAsync();
        }

        public User Create(long id, int createdAt, int createdAtDay, int lastLoginedAt, int lastLoginedAtDay)
        {
            return Add(new User(id, createdAt, createdAtDay, lastLoginedAt, lastLoginedAtDay));
        }

        public User CreateDefault(long id)
        {
            return Add(new User(id));
        }

        public User CreateOrUpdate(
            long id,
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null)
        {
            // A missing id yields a default user from CreateDefault before the optional values are
            // applied.
            var user = FindOrCreate(id);
            user.Update(createdAt, createdAtDay, lastLoginedAt, lastLoginedAtDay);
            return user;
        }

        public User Find(long id)
        {
            // Id is the key by EF Core convention, since the context configures no key for User.
            return Set.Find(id);
        }

        public Task<User> FindAsync(long id)
        {
            return Set.FindAsync(id).AsTask();
        }

        public User FindAdded(long id)
        {
            return QueryAdded(id).FirstOrDefault();
        }

        public User FindAll(long id)
        {
            return FindAdded(id) ?? Find(id);
        }

        public User FindOrCreate(long id)
        {
            return FindAll(id) ?? CreateDefault(id);
        }

        public IQueryable<User> Query(
            long? id = null,
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null)
        {
            return Filter(Set, id, createdAt, createdAtDay, lastLoginedAt, lastLoginedAtDay);
        }

        public IEnumerable<User> QueryAdded(
            long? id = null,
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null)
        {
            return Filter(Added, id, createdAt, createdAtDay, lastLoginedAt, lastLoginedAtDay);
        }

        public void Remove(long id)
        {
            // FindAll lets one call remove a saved user or discard a pending one.
            Remove(FindAll(id));
        }

        private static IQueryable<User> Filter(IQueryable<User> users, long? id, int? createdAt, int? createdAtDay, int? lastLoginedAt, int? lastLoginedAtDay)
        {
            // Each null filter is skipped; e.g. createdAt 10 with lastLoginedAt 20 keeps a user
            // with 10 and 20 but not one with 10 and 21.
            return users.Where(entry => (id == null || entry.Id == id)
                && (createdAt == null || entry.CreatedAt == createdAt)
                && (createdAtDay == null || entry.CreatedAtDay == createdAtDay)
                && (lastLoginedAt == null || entry.LastLoginedAt == lastLoginedAt)
                && (lastLoginedAtDay == null || entry.LastLoginedAtDay == lastLoginedAtDay));
        }
    }
}
