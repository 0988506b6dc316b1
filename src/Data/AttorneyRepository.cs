/*
 * Repository for Attorney records: it sets the base class's api field to "Attorney" and sends
 * invitations through the inherited Create method.
 */
using System;
using LanriZo.Data.Contracts;
using LanriZo.Domain;
using System.Threading.Tasks;
using LanriZo.Plumbing;

namespace LanriZo.Data
{

	public class AttorneyRepository : RepositoryBase<Attorney>
	{
		public AttorneyRepository (INLContext context) :base(context,ConstantType.Agent)
		{
			api = "Attorney";
		}

		public async Task<Attorney> SendInvite(Attorney item)
		{

			// The second argument passed to Create is an empty string. ContactRepository passes
			// "False" here instead.
			return await Create (item, "");
		}

	}
}
