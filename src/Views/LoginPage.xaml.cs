using System;
using LanriZo.Data;
using LanriZo.Plumbing;
using LanriZo.Views.Controls;
using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// Logs the agent in; on success it shows home and tells the start screen and the master page
	/// ("LoginSuccess").
	/// </summary>
	public partial class LoginPage : ContentPage
	{
		public LoginPage()
		{
			InitializeComponent();
		}

		public async void loginAction(object sender, EventArgs e)
		{
			Loading.IsVisible = true;
			bool success = await App.AuthProvider.Login(txtUser.Text, txtPassword.Text);
			Loading.IsVisible = false;
			if (success)
			{
				// Home first, so a link the master page replays on LoginSuccess opens over it.
				App.Master.GoHome();
				MessagingCenter.Send<LoginPage, bool>(this, "LoginSuccess", true);
			}
			else
			{
				App.AuthProvider.logout();
				await DisplayAlert("Log in", "The user name or password is not valid.", "Ok");
			}
		}

		public async void forgotAction(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new ForgotPasswordPage(txtUser.Text));
		}

		public void NextElementAction(object sender, EventArgs e)
		{
			var item = sender as ExtendedEntry;
			if (item.ReturnButton == ReturnButtonType.Next)
			{
				this.FindByName<ExtendedEntry>(item.NextElement).Focus();
			}
		}

		public async void showLabel(object sender, EventArgs e)
		{
			var textentry = sender as ExtendedEntry;
			var labelItem = this.FindByName<Label>("lbl" + textentry.ItemName);
			if (textentry.IsFocused)
			{
				textentry.Placeholder = "";
				labelItem.IsVisible = true;
				await labelItem.FadeTo(1, 750, Easing.Linear);
			}
			else if (string.IsNullOrEmpty(textentry.Text))
			{
				await labelItem.FadeTo(0, 750, Easing.Linear);
				labelItem.IsVisible = false;
				textentry.Placeholder = textentry.HolderTextConstant;
			}
		}
	}
}
