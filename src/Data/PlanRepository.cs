/*
 * Reads partner plans from the Partner section with api "PartnerPlan". lookUp asks for
 * /api/PartnerPlan/{PartnerId} using the current profile's PartnerId.
 */
using LanriZo.Data.Contracts;
using LanriZo.Domain;
using LanriZo.Plumbing;
using System;
using System.Threading.Tasks;

namespace LanriZo.Data
{
   public class PlanRepository : RepositoryBase<PartnerPlan>
    {
		public PlanRepository(INLContext context) : base(context, ConstantType.Partner)
		{
			api = "PartnerPlan";
		}

		public async Task<PartnerPlan> lookUp()
        {
			return await base.Find<PartnerPlan>(App.AuthProvider.Profile.PartnerId);
        }
    }
}
