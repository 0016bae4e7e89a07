using Sellerix.UserRetention.DAL.Repository.Models;
using System.Collections.Generic;
using Xunit;

namespace Sellerix.UserRetention.DAL.Repository.Tests
{
    public class RepositoryLibraryTests : DatabaseTest
    {
        [Fact]
        public void ExecuteSqlWithParametersChangesTheRowsItNames()
        {
            using (var library = new RepositoryLibrary(Options))
            {
                var insert = $"INSERT INTO {library.GetTableName<User>()} VALUES (@id, @at, 0, 0, 0)";
                foreach (var id in new[] { 1L, 2L })
                {
                    var parameters = new Dictionary<string, object> { { "@id", id }, { "@at", 5 } };
                    Assert.Equal(1, library.ExecuteSql(insert, parameters));
                }
            }
            using (var library = new RepositoryLibrary(Options))
            {
                var delete = $"DELETE FROM {library.GetTableName<User>()} WHERE Id = @id";
                Assert.Equal(1, library.ExecuteSql(delete, new Dictionary<string, object> { { "@id", 2L } }));
                Assert.Equal(1, library.ExecuteSql($"UPDATE {library.GetTableName<User>()} SET CreatedAt = length('{{x}}')"));
            }
        }
    }
}
