/*
 * Contract for the data context that repositories call. Each method takes a ConstantType section
 * that chooses the service, an api name, and an optional path item or parameter.
 */
using LanriZo.Plumbing;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanriZo.Data.Contracts
{
    public interface INLContext
    {
        Task<IList<T>> ListAsync<T>(ConstantType section, string api, string item = "") where T: class, new();
        Task<T> LookUp<T>(ConstantType section, string api, string item = "") where T : class, new();
        Task<T> Create<T>(ConstantType section, T item, string api, string getParam = "") where T : class, new();
        Task<bool> Delete<T>(T item, string id) where T : class, new();
    }
}
