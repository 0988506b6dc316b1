/*
 * Lists a plan's benefits as accordion rows, rebuilt from the bound plan view model each time the
 * page appears, and titles the header from that view model.
 */
using System;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.Templates;
using Xamarin.Forms;

namespace LanriZo.Views
{
	public partial class BenefitsPage : DetailsContentPageBase
	{
		public BenefitsPage(IPlanDetailViewModel viewModel) : base(viewModel)
		{ 
			
			Title = "The Essential Estate Plan";
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
		}
			
		protected override void OnAppearing ()
		{
			header.Title = ((IPlanDetailViewModel)this.BindingContext).ToString();
			setLayout();
		}

		public void setLayout(){
			// Clearing first keeps repeated appearances from adding a second copy of every row.
			accordionStack.Children.Clear();
			foreach (var item in ((IPlanDetailViewModel)this.BindingContext).PlanBenefits.Elements)
			{
				accordionStack.Children.Add (new AccordionTemplate (item));
			}
			rlyStaticHeader.IsVisible = true;
			bvSeparatorStatic.IsVisible = true;
			rlyStaticValues.IsVisible = true;
		}

		/// <summary>
		/// This is async void because it is wired as an event handler, which must return void.
		/// </summary>
		public async void goToBilling(Object sender, EventArgs e){
			await Navigation.PopModalAsync();
		}
	}
}
