/*
 * Empty marker interface that lets repositories share one array and typed lookup.
 */
namespace Sellerix.UserRetention.DAL.Repository.IRepositories
{
    public interface IRepository
    {
    }
}
