/*
 * Shows the payment plan choices and acts on each one. The first two plans take the current
 * contact from the view model and open their detail page through the base class's goToDetail. The
 * third sends a free-trial invite and then shows a success page or an error alert. Every choice
 * records analytics events before moving on.
 */
using System;
using LanriZo.Domain;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;
using LanriZo.Plumbing;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Data;


namespace LanriZo.Views
{	
	public partial class PaymentTermsPage : ListContentPageBase
	{	
		public PaymentTermsPage (IPaymentTermsViewModel viewModel, PaymentInfoPage PaymentDatail)
							   :base(viewModel,PaymentDatail)
		{					
			// Any exception thrown while setting up the page is swallowed, so construction still
			// completes.
			try {	
				this.Title = "Payment Terms";
				InitializeComponent ();
				NavigationPage.SetHasNavigationBar(this, false);
				
			} catch (Exception) {
			}
		}

		public async void selectPaymentTerm(object sender, System.EventArgs e){
		}

		public async void SelectFirstPlan (object sender, System.EventArgs e)
		{
			var plan = ((IPaymentTermsViewModel)BindingContext).FirstPlan;
			plan.currentContact = ((IPaymentTermsViewModel)BindingContext).currentContact;
			// The selected plan is read before plan.clear() is called, so its price name is kept
			// for the tracking call.
			var planname = plan.getSelectedPlan();
			plan.clear();
			// Two events are sent under one category: one with the local time, one with the chosen
			// price name.
			GASConnect.Track_App_Event(GAEventCategory.PaymentSelect,DateTime.Now.ToString());
			GASConnect.Track_App_Event(GAEventCategory.PaymentSelect,planname.PriceName);

			AnalyticTracker.TrackEvent(AnalyticEvents.NextPaymentInfo);
			await goToDetail(plan);
		}

		public async void SelectSecondPlan (object sender, System.EventArgs e)
		{
			var plan = ((IPaymentTermsViewModel)BindingContext).SecondPlan;
			plan.currentContact = ((IPaymentTermsViewModel)BindingContext).currentContact;
			var planname = plan.getSelectedPlan();
			plan.clear();
			GASConnect.Track_App_Event(GAEventCategory.PaymentSelect,DateTime.Now.ToString());
			GASConnect.Track_App_Event(GAEventCategory.PaymentSelect,planname.PriceName);

			AnalyticTracker.TrackEvent(AnalyticEvents.NextPaymentInfo);
			await goToDetail(plan);
		}

		public async void SelectThirdPlan (object sender, System.EventArgs e)
		{
			Loading.IsVisible = true;
			var plan = ((IPaymentTermsViewModel)BindingContext).ThirdPlan;
			plan.currentContact = ((IPaymentTermsViewModel)BindingContext).currentContact;

			GASConnect.Track_App_Event(GAEventCategory.PaymentSelect,DateTime.Now.ToString());
			GASConnect.Track_App_Event(GAEventCategory.PaymentSelect,plan.getSelectedPlan().PriceName);

			AnalyticTracker.TrackEvent(AnalyticEvents.NextPaymentInfo);
			// The loading indicator stays up while the invite is sent and is hidden on both
			// outcomes.
			if(await NorvetixProvider.Instance.SendFreeTrialInvite(plan.currentContact.TurnIntoInvite()))
			{
				Loading.IsVisible = false;
				await((NavigationPage)App.Master.Detail).PushAsync(new SuccessMessageModalPage(""));
			}
			else
			{
				Loading.IsVisible = false;
				await DisplayAlert ("Alert", ErrorMessageHelper.Instance.Error, "Ok");
				// The shared error helper is cleared once its message has been shown.
				ErrorMessageHelper.Instance.clear();
			}
		}
		
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			GASConnect.Track_App_Page("Payment Page");
		}
	}
}
