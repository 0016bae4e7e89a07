/*
 * Holds a user keyed by a caller-assigned long Id plus four int fields; the full constructor and
 * later changes both go through Update, so the assignment rules live in one place.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sellerix.UserRetention.DAL.Repository.Models
{
    public class User
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long Id { get; set; }
        public int CreatedAt { get; set; }
        public int CreatedAtDay { get; set; }
        public int LastLoginedAt { get; set; }
        public int LastLoginedAtDay { get; set; }

        public User()
        {
        }

        /// <summary>
        /// The other fields stay 0.
        /// </summary>
        public User(long id)
        {
            Id = id;
        }

        public User(long id, int createdAt, int createdAtDay, int lastLoginedAt, int lastLoginedAtDay)
            : this(id)
        {
            Update(createdAt, createdAtDay, lastLoginedAt, lastLoginedAtDay);
        }

        /// <summary>
        /// Applies only the arguments that have values: Update(lastLoginedAt: 50) changes
        /// LastLoginedAt alone and keeps the other three fields; calling it with no arguments
        /// changes nothing.
        /// </summary>
        public void Update(
            int? createdAt = null,
            int? createdAtDay = null,
            int? lastLoginedAt = null,
            int? lastLoginedAtDay = null)
        {
            if (createdAt.HasValue)
                CreatedAt = createdAt.Value;
            if (createdAtDay.HasValue)
                CreatedAtDay = createdAtDay.Value;
            if (lastLoginedAt.HasValue)
                LastLoginedAt = lastLoginedAt.Value;
            if (lastLoginedAtDay.HasValue)
                LastLoginedAtDay = lastLoginedAtDay.Value;
        }
    }
}
