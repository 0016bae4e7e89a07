/*
 * Declares a disposable hub that hands out IRepository instances by type, commits changes, runs
 * raw SQL with optional parameters and reports entity table names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sellerix.UserRetention.DAL.Repository.IRepositories
{
    public interface IRepositoryLibrary : IDisposable
    {
        T Get<T>() where T : IRepository;

        void SaveChanges();
        Task<int> SaveChangesAsync();

        int ExecuteSql(string sql);
        int ExecuteSql(string sql, Dictionary<string, object> parameters);

        string GetTableName<T>() where T : class;
    }
}
