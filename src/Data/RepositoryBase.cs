/*
 * Base repository that holds an INLContext, a section and an api name, and forwards each call to
 * the context with them. Subclasses choose the section through the base constructor and set api in
 * their own constructor; otherwise both stay Agent.
 */
using LanriZo.Data.Contracts;
using LanriZo.Plumbing;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanriZo.Data
{
    public class RepositoryBase<T> : IRepositoryBase<T>
    {
        protected readonly INLContext context;
        protected readonly ConstantType constant;
        protected string api { get; set; } = "Agent";
        public RepositoryBase(INLContext context, ConstantType constant = ConstantType.Agent)
        {
            this.context = context;
            this.constant = constant;
        }

        public async Task<A> Create<A>(A item, string getParam = "") where A : class, new()
        {
            return await context.Create(constant, item, api, getParam);
        }

        public Task<bool> Delete<A>(string id) where A : class, new()
        {
            // A new A is made only so the context receives an object of the requested type, while
            // id carries which record.
            var item = new A();
            return context.Delete(item, id);
        }

        public async Task<IEnumerable<A>> ListAll<A>(string item = "") where A : class, new()
        {
			return await context.ListAsync<A>(constant, api ,item);
        }

        public async Task<A> Find<A>(string item) where A : class, new()
        {
            return await context.LookUp<A>(constant, api, item);
        }
    }
}
