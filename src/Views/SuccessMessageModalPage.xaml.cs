using System;
using System.Linq;
using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// Shows a message; its button tells CreateProfilePage ("CreateProfile") and closes, or goes
	/// home when the page was pushed onto the navigation stack.
	/// </summary>
	public partial class SuccessMessageModalPage : ContentPage
	{
		public SuccessMessageModalPage(string message)
		{
			InitializeComponent();
			if (!string.IsNullOrEmpty(message))
			{
				lblMessage.Text = message;
			}
		}

		public async void okAction(object sender, EventArgs e)
		{
			MessagingCenter.Send<SuccessMessageModalPage, bool>(this, "CreateProfile", true);
			if (Navigation.ModalStack.Contains(this))
			{
				await Navigation.PopModalAsync();
			}
			else
			{
				App.Master.GoHome();
			}
		}
	}
}
