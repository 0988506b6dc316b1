/*
 * Lets a user request a password reset for a user name. The constructor can prefill the user
 * field. The focus handler fades a floating label in or out, and the submit handler calls the auth
 * provider and reports the outcome in an alert. The label's own text also serves as the entry's
 * placeholder whenever the field is empty.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LanriZo.Plumbing;
using LanriZo.Data;

using LanriZo.Views.Controls;
using LanriZo.Plumbing.DependendyStructs;

namespace LanriZo.Views
{
	public partial class ForgotPasswordPage : ContentPage
	{
		public ForgotPasswordPage (string user)
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);

			setLayout (user);
		}

		/// <summary>
		/// Shared focus handler for entries: it finds the label named "lbl" plus the entry's
		/// ItemName, so every entry wired to it needs a matching label in the page.
		/// </summary>
		public async void showLabel(object sender, EventArgs e){
			ExtendedEntry textentry = sender as ExtendedEntry;
			Label labelItem = this.FindByName<Label> ("lbl" + textentry.ItemName);

			if (textentry.IsFocused) {
                labelItem.TextColor = Color.White;
                textentry.TextColor = Color.White;
                textentry.PlaceholderColor = Color.White;
				textentry.Placeholder = "";
				labelItem.IsVisible = true;
				await labelItem.FadeTo (1, 750, Easing.Linear);				

				// On Android the keyboard is shown explicitly after the fade.
				if (Device.OS == TargetPlatform.Android) {

					textentry.ShowKeyboard();

				}
			} else {
                
                this.btnLogin.BackgroundColor = Color.White;
                lblLogin.Text = "Reset Password";

				// An empty field fades its label out over 750 ms and puts the label's text back as
				// the placeholder; a filled field keeps its label.
				if (String.IsNullOrEmpty (textentry.Text)) {

					await labelItem.FadeTo (0, 750, Easing.Linear);
					labelItem.IsVisible = false;
					textentry.Placeholder = labelItem.Text;
				}
			}
		}

		public void goBack(object sender, EventArgs e){
			App.Master.GoBack (true);
		}
		public async void RetreivePassword(object sender, EventArgs e){
			Loading.IsVisible = true;
			string response = await App.AuthProvider.ForgotPassword (txtUser.Text);
			// A non-empty response counts as success and is shown as the alert text. The page
			// navigates back before the alert appears.
			if (String.IsNullOrEmpty (response) == false) {
                App.Master.GoBack (true);
                AnalyticTracker.TrackEvent(AnalyticEvents.ForgotPassword);
                await DisplayAlert("Success", response, "Ok");
				Loading.IsVisible = false;
			} else {
				await DisplayAlert("Not existing user", ErrorMessageHelper.Instance.Error, "Ok");
				// The stored error is cleared after display, so a later failure does not show it
				// again.
				ErrorMessageHelper.Instance.clear ();

				Loading.IsVisible = false;
			}
		} 

		public void setLayout(string user)
        {
            // With no user name the field stays in its empty, placeholder state.
            if (String.IsNullOrEmpty(user))
            {
                return;
            }

			
            txtUser.Focus();
            txtUser.Text = user;
			txtUser.Placeholder = "";
			// The label is shown at full opacity directly, skipping the fade used by showLabel.
			lblUser.IsVisible = true;
			lblUser.Opacity = 1;
		}
	}
}
