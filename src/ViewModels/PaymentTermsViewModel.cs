/*
 * Builds the plan choices for the payment terms screen from the list of Plan objects given to the
 * constructor, which is kept in SubPlan and handed to SetPlansInviewModel.
 */
using System.Collections.Generic;
using LanriZo.Domain;
using LanriZo.Plumbing.Translation;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels
{
    public class PaymentTermsViewModel :ViewModelListBase<PaymentInfoViewModel> , IPaymentTermsViewModel, IRefreashable
    {
        public PaymentInfoViewModel FirstPlan { get; set; }
        public PaymentInfoViewModel SecondPlan { get; set; }
        public PaymentInfoViewModel ThirdPlan { get; set; }

        
        private List<Plan> SubPlan;

        public PaymentTermsViewModel( List<Plan> prices)
        {
            SubPlan = prices;
            this.SetPlansInviewModel(SubPlan);
        }

        public IContactViewModel currentContact
        {
            get;
            set;
        }
        
        /// <summary>
        /// Left empty, so a refresh through IRefreashable raises no property-change notifications
        /// here.
        /// </summary>
        public override void Refresh()
        {
         
        }


    }
}
