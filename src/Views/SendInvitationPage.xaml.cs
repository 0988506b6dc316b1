/*
 * Lets the user send an invitation to an email address, with floating labels over entries and a
 * contact autocomplete list. Focus handlers fade in the label named "lbl" plus the entry's
 * ItemName and clear the placeholder, then restore it if the entry is left empty. Typing filters
 * the view model's Elements and shows the list, and picking a contact copies its Email into
 * txtUser. SendInvitation passes that text to the provider and pushes a success page or shows an
 * alert.
 */
using System;
using System.Linq;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanriZo.Views
{
	public partial class SendInvitationPage : ContentPage
	{
		public SendInvitationPage()
		{
			BindingContext = new SendInviteViewModel();
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
		}

		public async void showLabel(object sender, EventArgs e)
		{
			var textentry = sender as ExtendedEntry;
			// Labels are paired by name, so an entry with ItemName "User" uses lblUser.
			var labelItem = this.FindByName<Label>("lbl" + textentry.ItemName);
			if (textentry.IsFocused)
			{
				textentry.Placeholder = "";
				labelItem.IsVisible = true;
				await labelItem.FadeTo(1, 750, Easing.Linear);
				if (Device.OS == TargetPlatform.Android)
				{
					textentry.ShowKeyboard();
				}
			}
			else
			{
				// Undoes the red color that SendInvitation sets on lblUser for an empty address.
				labelItem.TextColor = Color.FromHex("#4a4a4a");
				// A filled entry keeps its label, so only an empty one gets the placeholder back.
				if (string.IsNullOrEmpty(textentry.Text))
				{
					await labelItem.FadeTo(0, 750, Easing.Linear);
					labelItem.IsVisible = false;
					textentry.Placeholder = labelItem.Text;
				}
                listAutoComplete.Focus(); // to hide the keyboard
			}
		}

		public async void SendInvitation(object sender, EventArgs e)
		{
			Loading.IsVisible = true;
			if (!string.IsNullOrEmpty(txtUser.Text))
			{
				var result = await LanriZo.Data.NorvetixProvider.Instance.SendInvite(txtUser.Text);
				if(result)
				{
					await ((NavigationPage)App.Master.Detail).PushAsync(new InviteSuccess());
				}
				else
				{
					await DisplayAlert("Email could not be sent", "An error occurred while sending your invite, please try later or review the email format.", "Ok");
				}
                // The loading overlay is hidden whether or not the send succeeded.
                Loading.IsVisible = false;
			}
			else
			{
                // With no address, no request is made and the label turns red.
                Loading.IsVisible = false;
				txtUser.Focus();
				lblUser.TextColor = Color.Red;
			}
		}

		public async void AutoCompleteEvent(object sender, EventArgs e)
		{
			var textentry = sender as ExtendedEntry;
			if (!textentry.IsFocused)
			{
				textentry.Placeholder = "";
				var labelItem = this.FindByName<Label>("lbl" + textentry.ItemName);
				labelItem.IsVisible = true;
				await labelItem.FadeTo(1, 750, Easing.Linear);
			}
			else
			{
				try
				{
					listAutoComplete.IsVisible = true;
					(BindingContext as SendInviteViewModel).filter(textentry.Text);
				}
				catch (Exception)
				{
				}
				// Runs even when filter threw, whose exception is swallowed above.
				if ((BindingContext as SendInviteViewModel).Elements == null ||
					(BindingContext as SendInviteViewModel).Elements.ToList().Count == 0)
				{
					listAutoComplete.IsVisible = false;
				}
			}
		}

		public void selectedItemAction(object sender, EventArgs e)
		{
            if(listAutoComplete.SelectedItem == null)
            {
                return;
            }
			// Only a ContactEmail selection fills the entry.
			var item = (listAutoComplete.SelectedItem as ContactEmail);
			if (item != null)
			{
				txtUser.Text = item.Email;
				listAutoComplete.IsVisible = false;
			}
            // Clearing the selection lets the same contact be picked again, and the null check
            // above ignores the event this reset raises.
            listAutoComplete.SelectedItem = null;
            
        }

        public void listUnFocus(object sender, EventArgs e)
        {
            listAutoComplete.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            if (BindingContext != null)
            {
                (BindingContext as IRefreashable).Refresh();
            }
        }
	}
}
