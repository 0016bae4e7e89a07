/*
 * Declares data access for User rows keyed by a caller-supplied long id, in the same shape as the
 * retention repository: existence checks, lookups, creation, filtered queries and removal, with
 * async variants for checks and lookups.
 */
using Sellerix.UserRetention.DAL.Repository.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sellerix.UserRetention.DAL.Repository.IRepositories
{
    public interface IUserRepository : IRepository
    {
        bool Any(long id);

        Task<bool> AnyAsync(long id);

        User Create(long id, int createdAt, int createdAtDay, int lastLoginedAt, int lastLoginedAtDay);

        User CreateDefault(long id);

        /// <summary>
        /// Every value argument is optional, matching the signature of User.Update, where a null
        /// argument leaves that field unchanged.
        /// </summary>
        User CreateOrUpdate(
            long id,
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null);

        User Find(long id);

        Task<User> FindAsync(long id);

        User FindAdded(long id);

        User FindAll(long id);

        User FindOrCreate(long id);

        /// <summary>
        /// Nullable filters default to null; the result is IQueryable, whereas QueryAdded returns
        /// IEnumerable.
        /// </summary>
        IQueryable<User> Query(
            long? id = null,
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null);

        IEnumerable<User> QueryAdded(
            long? id = null,
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null);

        void Remove(long id);

        void Remove(User entry);

        void Remove(IEnumerable<User> entries);
    }
}
