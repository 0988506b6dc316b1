/*
 * Describes one plan for the plan list, pairing its title, benefits and price terms. ToString
 * returns the title, so list controls that fall back to ToString show it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;

namespace LanriZo.ViewModels
{
    public class PlanDetailViewModel :DetailsViewModelBase, IPlanDetailViewModel
    {

     
        public IContactViewModel currentContact
        {
            get;
            set;
        }


        public BenefitsViewModel PlanBenefits
        {
            get;
            set;
        }

        public IPaymentTermsViewModel Prices
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Title;
        }

        private ICommand showInfo;


        public ICommand ShowInfo
        {
            get
            {
                return showInfo ??
                       new Command(async () => await showInfoCommand());
            }
        }

        /// <summary>
        /// Broadcasts the message details with this view model as the sender, typed as
        /// IPlanDetailViewModel. Subscribers must register with that sender type and message name
        /// to receive it.
        /// </summary>
        private async Task showInfoCommand()
        {
            MessagingCenter.Send<IPlanDetailViewModel>(this, "details");
            
        }




    }
}
