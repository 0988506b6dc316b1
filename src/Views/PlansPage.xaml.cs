/*
 * Lists plans and opens the next step for the chosen one. When a plan is selected, its Prices
 * object gets the view model's current contact, an analytics event is logged, and that object is
 * handed to the base page's goToList. A click arms a one-time "details" subscription that shows
 * the sender's benefits in a modal page.
 */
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
        
        public PlansPage(IPlansViewModel viewModel , PaymentTermsPage paymentTermsPage)
                        : base(viewModel, paymentTermsPage)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        public async void selectPlans(object sender, EventArgs e)
        {
            // A deselection also raises ItemSelected, with SelectedItem null, and opens nothing.
            if (PlansList.SelectedItem == null)
                return;
            var current = (PlansList.SelectedItem as IPlanDetailViewModel).Prices;
            // The contact is copied onto the prices object before navigating, so the object given
            // to goToList carries it.
            current.currentContact = (BindingContext as IPlansViewModel).CurrentContact;
            AnalyticTracker.TrackEvent(AnalyticEvents.NextPaymentTerms);
            await goToList(current) ;
            // Cleared, so choosing the same plan again after going back opens it again.
            PlansList.SelectedItem = null;
        }

        public void cliked(object sender, EventArgs e)
        {
            // The handler unsubscribes before doing anything else, so each click opens at most one
            // BenefitsPage. A null sender still uses up the subscription.
            MessagingCenter.Subscribe<IPlanDetailViewModel>(this, "details", (senderObj) => {
                MessagingCenter.Unsubscribe<IPlanDetailViewModel>(this, "details");
                if (senderObj == null) { return; }
                Navigation.PushModalAsync(new BenefitsPage(senderObj)); 
            }, null);

        }
    }
}
