/*
 * Caches the current partner's plans as view models in a shared instance. getPlanList loads them
 * only while the cache is null and always returns true. clear empties the cache, so the next
 * getPlanList fetches again.
 */
using LanriZo.Data.Contracts;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.Plumbing.Translation;
using LanriZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LanriZo.Data
{
    public class PlanHelper
    {

		List<PlanDetailViewModel> planList;
		public List<PlanDetailViewModel> PlanList { get { return planList; } }

		private static readonly Lazy<PlanHelper> instance = new Lazy<PlanHelper>(() => new PlanHelper());
		public static PlanHelper Instance { get { return instance.Value; } }

		public PlanHelper()
        {
            
        }

		public async Task Init()
        {
            var container = Initializer.Instance.Container;
            var repo = container.Resolve<PlanRepository>();
            // lookUp fetches the PartnerPlan for the signed-in profile's PartnerId, and
            // ToViewModel turns that result into the sequence stored here.
            var plans = await repo.lookUp();
            planList =  ViewModelExtensions.ToViewModel(plans).ToList(); 
        }

        public async Task<bool> getPlanList()
        {
            if(planList == null)
            {
                await Init();
            }

            return true;
        }

        public void clear()
        {
            this.planList = null;
        }

    }
}
