using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;

namespace Sellerix.UserRetention.DAL.Repository.Tests
{
    /// <summary>
    /// Each test gets its own SQLite database in memory, kept while the connection is open.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
        protected readonly DbContextOptions<RepositoryContext> Options;

        protected DatabaseTest()
        {
            connection.Open();
            Options = new DbContextOptionsBuilder<RepositoryContext>().UseSqlite(connection).Options;
            using (var context = new RepositoryContext(Options))
            {
                context.Database.EnsureCreated();
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
