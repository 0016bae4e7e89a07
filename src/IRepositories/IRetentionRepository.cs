/*
 * Declares data access for Retention rows, each addressed by the date and number pair that forms
 * the entity's key: existence checks, lookups, creation, filtered queries and removal.
 */
using Sellerix.UserRetention.DAL.Repository.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sellerix.UserRetention.DAL.Repository.IRepositories
{
    public interface IRetentionRepository : IRepository
    {
        bool Any(int date, int number);

        Task<bool> AnyAsync(int date, int number);

        Retention Create(int date, int number, int count);

        Retention CreateDefault(int date, int number);

        /// <summary>
        /// Count may be omitted, which mirrors Retention.Update's null convention.
        /// </summary>
        Retention CreateOrUpdate(
            int date,
            int number,
            int? count = null);

        Retention Find(int date, int number);

        Task<Retention> FindAsync(int date, int number);

        Retention FindAdded(int date, int number);

        Retention FindAll(int date, int number);

        Retention FindOrCreate(int date, int number);

        /// <summary>
        /// Every filter is nullable and optional; the IQueryable result lets callers compose
        /// further operators, unlike the plain sequence from QueryAdded.
        /// </summary>
        IQueryable<Retention> Query(
            int? date = null,
            int? number = null,
            int? count = null);

        IEnumerable<Retention> QueryAdded(
            int? date = null,
            int? number = null,
            int? count = null);

        void Remove(int date, int number);

        void Remove(Retention entry);

        void Remove(IEnumerable<Retention> entries);
    }
}
