/*
 * Owns one context and one repository of each kind built on it, so changes staged through any
 * repository are committed together by a single SaveChanges call and released by Dispose.
 */
using Sellerix.UserRetention.DAL.Repository.IRepositories;
using Sellerix.UserRetention.DAL.Repository.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sellerix.UserRetention.DAL.Repository
{
    public class RepositoryLibrary : IRepositoryLibrary
    {
        private readonly RepositoryContext context;
        private readonly IRepository[] repositories;

        public RepositoryLibrary(DbContextOptions<RepositoryContext> options)
        {
            context = new RepositoryContext(options);
            repositories = new IRepository[] { new UserRepository(context), new RetentionRepository(context) };
        }

        public T Get<T>() where T : IRepository
        {
            // Single throws unless exactly one repository implements T, so asking for IRepository
            // itself fails.
            return repositories.OfType<T>().Single();
        }

        public void SaveChanges()
        {
            context.SaveChanges();
        }

        public Task<int> SaveChangesAsync()
        {
            return context.SaveChangesAsync();
        }

        public int ExecuteSql(string sql)
        {
            return ExecuteSql(sql, new Dictionary<string, object>());
        }

        public int ExecuteSql(string sql, Dictionary<string, object> parameters)
        {
            // The command is never run; it only creates parameter objects of the connection's
            // provider type.
            var command = context.Database.GetDbConnection().CreateCommand();
            var values = parameters.Select(entry =>
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = entry.Key;
                parameter.Value = entry.Value;
                return parameter;
            });
            // ExecuteSqlRaw formats its text, so braces are doubled to stay literal; named
            // parameters then bind by key, e.g. @id, and the result is the affected row count.
            return context.Database.ExecuteSqlRaw(sql.Replace("{", "{{").Replace("}", "}}"), values);
        }

        public string GetTableName<T>() where T : class
        {
            return context.Model.FindEntityType(typeof(T)).GetTableName();
        }

        public void Dispose()
        {
            context.Dispose();
        }
    }
}
