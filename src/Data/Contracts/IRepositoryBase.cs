/*
 * Repository contract whose methods are generic in their own type A, so one repository can list,
 * find, create or delete any class type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanriZo.Data.Contracts
{
    public interface IRepositoryBase<T>
    {
        Task<IEnumerable<A>> ListAll<A>(string item = "") where A : class, new();
        Task<A> Find<A>(string item) where A : class, new();
        Task<A> Create<A>(A item, string getParam = "") where A : class, new();

        Task<bool> Delete<A>(string id) where A : class, new();
    }
}
