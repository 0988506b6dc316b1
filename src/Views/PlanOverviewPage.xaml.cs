using System;
using LanriZo.Domain;
using LanriZo.ViewModels;
using Xamarin.Forms;
using LanriZo.ViewModels.Contracts;
using LanriZo.Data;

namespace LanriZo.Views
{	
	public partial class PlanOverviewPage : ContentPage
	{	
		public PlanOverviewPage (IPlansViewModel viewModel)
		{
			this.BindingContext = viewModel;
			InitializeComponent ();
			Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
		}

		public async void selectPlans(object sender, System.EventArgs e){
			var item = PlansList.SelectedItem as IPlanDetailViewModel;
			// A deselection also raises ItemSelected, with SelectedItem null, and opens nothing.
			if (item == null)
				return;
			await Navigation.PushModalAsync(new BenefitsPage(item));
			// Cleared, so tapping the same plan again opens it again.
			PlansList.SelectedItem = null;
		}
		protected override void OnAppearing ()
		{
			// The view model must implement IRefreashable; the "as" cast yields null otherwise and
			// Refresh throws.
			if (this.BindingContext != null) {
				(this.BindingContext as IRefreashable).Refresh();
			}
		}

	}
		
}
