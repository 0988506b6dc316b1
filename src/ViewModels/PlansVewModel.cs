/*
 * List view model for plans. Refresh copies PlanHelper.Instance.PlanList into a new Elements
 * collection and then raises the base notifications.
 */
using System.Collections.ObjectModel;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.Plumbing.Translation;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels
{
    public class PlansVewModel :ViewModelListBase<PlanDetailViewModel>, IPlansViewModel, IRefreashable
    {
        PlanRepository Repository;
        public IContactViewModel CurrentContact { get; set; }

        public PlansVewModel(PlanRepository repository)
        {
            Repository = repository;

           


        }

        public async override void Refresh()
        {
            // A fresh collection is built each time, so later changes to PlanList show up only
            // after the next Refresh.
            Elements = new ObservableCollection<PlanDetailViewModel>(PlanHelper.Instance.PlanList);
            base.Refresh();


        }


    }
}
