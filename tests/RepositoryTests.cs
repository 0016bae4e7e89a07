/*
 * Exercises the library and repositories against an in-memory SQLite database. DatabaseTest opens
 * one connection per test instance and keeps it open, because the database lives only as long as
 * that connection; every context built from its options shares the same data. Tests stage changes
 * through Library, save, then read through a fresh library from Open so results come from the
 * database rather than the first library's tracker.
 */
using Sellerix.UserRetention.DAL.Repository.IRepositories;
using Sellerix.UserRetention.DAL.Repository.Models;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Sellerix.UserRetention.DAL.Repository.Tests
{
    public abstract class DatabaseTest : IDisposable
    {
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
        private readonly DbContextOptions<RepositoryContext> options;
        protected readonly RepositoryLibrary Library;
        protected readonly IUserRepository Users;

        protected DatabaseTest()
        {
            connection.Open();
            options = new DbContextOptionsBuilder<RepositoryContext>().UseSqlite(connection).Options;
            // The schema is created through a separate context before any repository touches the
            // tables.
            new RepositoryContext(options).Database.EnsureCreated();
            Library = Open();
            Users = Library.Get<IUserRepository>();
        }

        protected RepositoryLibrary Open()
        {
            return new RepositoryLibrary(options);
        }

        public void Dispose()
        {
            Library.Dispose();
            // Closing the connection drops the in-memory database, so it goes after the library.
            connection.Dispose();
        }
    }

    public class RepositoryLibraryTests : DatabaseTest
    {
        [Fact]
        public void ExecuteSqlWithParametersChangesTheRowsItNames()
        {
            Users.CreateDefault(1);
            Library.SaveChanges();
            // The interpolated string turns {{x}} into the SQL literal '{x}', which ExecuteSql
            // must keep intact, so length gives 3.
            var sql = $"UPDATE {Library.GetTableName<User>()} SET CreatedAt = length('{{x}}') WHERE Id = @id";
            Assert.Equal(1, Library.ExecuteSql(sql, new Dictionary<string, object> { { "@id", 1L } }));
            using var library = Open();
            Assert.Equal(3, library.Get<IUserRepository>().Find(1).CreatedAt);
        }
    }

    public class UserRepositoryTests : DatabaseTest
    {
        [Fact]
        public async Task SavedUsersAreFoundAndUpdatedFromANewLibrary()
        {
            Users.Create(1, 10, 1, 20, 2);
            Assert.Equal(1, await Library.SaveChangesAsync());
            using var library = Open();
            var users = library.Get<IUserRepository>();
            Assert.Equal(20, users.Find(1).LastLoginedAt);
            Assert.Equal(10, (await users.FindAsync(1)).CreatedAt);
            Assert.True(users.Any(1) && !await users.AnyAsync(2));
            // User 1 is loaded from the database, so CreatedAt stays 10 while LastLoginedAt
            // becomes 30; user 2 is new and starts from default values.
            var saved = users.CreateOrUpdate(1, lastLoginedAt: 30);
            var added = users.CreateOrUpdate(2, createdAtDay: 4);
            Assert.Equal((10, 30), (saved.CreatedAt, saved.LastLoginedAt));
            Assert.Equal((0, 4), (added.CreatedAt, added.CreatedAtDay));
        }

        [Fact]
        public void PendingLookupsSeeOnlyUnsavedUsersAndRemoveTakesBoth()
        {
            Users.Create(1, 10, 1, 20, 2);
            Users.CreateDefault(2);
            Library.SaveChanges();
            Users.Create(3, 10, 1, 20, 2);
            Users.Create(4, 10, 1, 21, 2);
            Assert.Null(Users.FindAdded(1));
            // Users 3 and 4 are pending and only 3 has LastLoginedAt 20, while Query sees saved
            // user 1 but not pending user 3.
            Assert.Equal(3, Users.QueryAdded(createdAt: 10, lastLoginedAt: 20).Single().Id);
            Assert.Equal(1, Users.Query(createdAt: 10, lastLoginedAt: 20).Single().Id);
            Users.Remove(1);
            Users.Remove(Users.Find(2));
            // Removes the pending users 3 and 4 before saving.
            Users.Remove(Users.QueryAdded());
            Library.SaveChanges();
            Assert.Empty(Users.Query());
        }
    }

    public class RetentionRepositoryTests : DatabaseTest
    {
        [Fact]
        public void RowsAreFoundUpdatedAndRemovedByDateAndNumber()
        {
            var retentions = Library.Get<IRetentionRepository>();
            retentions.Create(1, 2, 5);
            retentions.Create(1, 3, 7);
            Library.SaveChanges();
            // Without a count the saved value 5 is kept; with 9 the row is updated.
            Assert.Equal(5, retentions.CreateOrUpdate(1, 2).Count);
            retentions.CreateOrUpdate(1, 3, 9);
            retentions.Remove(1, 2);
            Library.SaveChanges();
            Assert.Equal(9, retentions.Query().Single().Count);
        }
    }
}
