/*
 * Repository for ClientInfo records. It sets the base api field to Constants.specialHeader and
 * adds clients through the inherited Create method.
 */
using System;
using LanriZo.Data.Contracts;
using LanriZo.Domain;
using System.Threading.Tasks;
using LanriZo.Plumbing;

namespace LanriZo.Data
{

	public class ClientRepository : RepositoryBase<ClientInfo>
	{
		public ClientRepository (INLContext context) :base(context,ConstantType.Client)
		{
			api = Constants.specialHeader;
		}

		public async Task<ClientInfo> AddClient(ClientInfo item)
		{

            // Passes an empty string as Create's second argument, as AttorneyRepository does.
            return await Create (item, "");
		}
	}
}
