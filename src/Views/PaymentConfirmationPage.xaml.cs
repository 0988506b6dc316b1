using System;
using LanriZo.Data;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// Last step of a sale: shows the plan and card, then stores the contact and its client and
	/// asks the payment service.
	/// </summary>
	public partial class PaymentConfirmationPage : ContentPage
	{
		public PaymentConfirmationPage(IPaymentInfoViewModel viewModel)
		{
			BindingContext = viewModel;
			InitializeComponent();
		}

		public async void confirmAction(object sender, EventArgs e)
		{
			var selected = (IPaymentInfoViewModel)BindingContext;
			Loading.IsVisible = true;
			var client = await selected.currentContact.Save(selected);
			bool paid = client != null && await selected.Save(client);
			Loading.IsVisible = false;
			if (paid)
			{
				await Navigation.PushAsync(new SuccessPage());
			}
			else
			{
				await DisplayAlert("Payment", ErrorMessageHelper.Instance.Error, "Ok");
				ErrorMessageHelper.Instance.clear();
			}
		}
	}
}
