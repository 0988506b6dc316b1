using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanriZo.Plumbing;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.Views
{
    public partial class PlansPage : ListContentPageBase
    {
        
        /// <summary>
        /// Forwards the view model and the payment-terms page to the base, which goToList uses as
        /// the next page for the chosen plan's prices.
        /// </summary>
        public PlansPage(IPlansViewModel viewModel , PaymentTermsPage benefits)
                        : base(viewModel, benefits)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        public async void selectPlans(object sender, EventArgs e)
        {
            // Assumes a plan is selected; with no selection the cast yields null and the Prices
            // access throws.
            var current = (PlansList.SelectedItem as IPlanDetailViewModel).Prices;
            current.currentContact = (BindingContext as IPlansViewModel).CurrentContact;
            AnalyticTracker.TrackEvent(AnalyticEvents.NextPaymentTerms);
            await goToList(current) ;
        }

        public void cliked(object sender, EventArgs e)
        {
            // The subscription removes itself on first delivery, so each tap handles at most one
            // "details" message and taps don't stack handlers.
            MessagingCenter.Subscribe<IPlanDetailViewModel>(this, "details", (senderObj) => {
                MessagingCenter.Unsubscribe<IPlanDetailViewModel>(this, "details");
                if (senderObj == null) { return; }
                Navigation.PushModalAsync(new BenefitsPage(senderObj)); 
            }, null);

        }
    }
}
