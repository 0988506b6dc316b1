/*
 * Repository for Contact records built with ConstantType.Agent. It keeps the base class's api
 * value and adds contacts through Create.
 */
using System;
using LanriZo.Data.Contracts;
using LanriZo.Domain;
using System.Threading.Tasks;
using LanriZo.Plumbing;

namespace LanriZo.Data
{

	public class ContactRepository : RepositoryBase<Contact>
	{
		public ContactRepository (INLContext context) :base(context,ConstantType.Agent)
		{
		}

		public async Task<Contact> AddContact(Contact item)
		{

			// Passes "False" as Create's second argument, unlike the other repositories.
			return await Create (item, "False");
		}
	}
}
