/*
 * Implements INLContext by forwarding each request to the shared NorvetixProvider.
 * Constants.getUrl turns the section into a base URL, and the api name and item become the rest of
 * the path. Dispose releases nothing.
 */
using LanriZo.Data.Contracts;
using LanriZo.Plumbing;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace LanriZo.Data
{
    public class NLContext : INLContext, IDisposable
    {
        public async Task<T> Create<T>(ConstantType section, T item, string api, string getParam = "") where T : class, new()
        {
            // Whatever PostItem gives back is returned unchanged, including null when the request
            // fails or the body is empty.
            return await NorvetixProvider.Instance.PostItem<T>(item, Constants.getUrl(section), api, getParam);
        }

        public Task<bool> Delete<T>(T item, string id) where T : class, new()
        {
            return Task.FromResult(false);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// List the data
        /// </summary>
        public async Task<IList<T>> ListAsync<T>(ConstantType section, string api, string item = "") where T: class, new()
        {
            return await NorvetixProvider.Instance.GetItems<T>(Constants.getUrl(section), api, item);
        }

        public async Task<T> LookUp<T>(ConstantType section,string api, string item = "") where T : class, new()
        {
            return await NorvetixProvider.Instance.GetItem<T>(Constants.getUrl(section), api, item);
        }
    }
}
