using System.Linq; 
using Xamarin.Forms;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Views.BaseControls;
using LanriZo.ViewModels;
using LanriZo.Data;
using LanriZo.Plumbing; 
namespace LanriZo.Views
{
	/// <summary>
	/// Account end invite page.
	/// </summary>
	public partial class AccountEndInvitePage : OutsideControllerBasePage
	{
		/// <summary>
		/// The number of entry that need validation inside this particular page.
		/// </summary>
		private int Filled;

		public AccountEndInvitePage()
			: base()
		{
			BindingContext = new SendInviteViewModel() ;
			InitializeComponent();
			HeaderText = "You're good to go!";
			LowerText = "Add a contact, which will send\nthem an invite email to your\nco-branded landing page.\nCurious how this all works?\nInvite yourself!";
			ButtonText = "Invite";
			ImageSource = ImageSource.FromFile("group5.png");
			Requre = 1;
			ActionCommand = new Command (current => {this.SendInvite (current);});
			// Swipe back is blocked here and released in OnDisappearing.
			App.disableGesture = true; 
		}
		/// <summary>
		/// Sends the invite.
		/// </summary>
		/// <param name="current">Current.</param>
		private async void SendInvite(object current)
		{
			IsLoading = true;
			//display the loader
			if (await NorvetixProvider.Instance.SendInvite(txtUser.Text))
			{
				App.Master.GoHome();
				
				AnalyticTracker.TrackEvent(AnalyticEvents.RegistrationPageInvite);
				
				//close the loader
				IsLoading = false;
			}
			else
			{
				IsLoading = false;
				await DisplayAlert("Email could not be sent", "An error occurred while sending your invite, please try later or review the email format.", "Ok");
			}

		}
		/// <summary>
		/// Autocomplete event helper.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event.</param>
		public async void AutoCompleteEvent(object sender, System.EventArgs e)
		{
			var textentry = sender as  Controls.ExtendedEntry;

			if(!string.IsNullOrEmpty(textentry.Text))
			{
				if (!textentry.Filled)
				{
					// Filled counts entries currently holding text; each entry's own Filled flag
					// keeps one entry from being counted twice.
					Filled++;
				}
				textentry.Filled = true;
			}else{
				if (textentry.Filled)
				{
					Filled--;
				}
				textentry.Filled = false;
			}  
			// The button is only enabled when exactly the required number of entries are filled.
			if(Requre > 0 && Filled==Requre){
				ButtonEnable = true;
			}else{
				ButtonEnable = false;
			}
			// When the entry has lost focus its floating label is shown; while focused the contact
			// suggestions are filtered instead.
			if (!textentry.IsFocused)
			{
				textentry.Placeholder = "";
				var lbl = this.FindByName<Label>("lbl" + textentry.ItemName);
				lbl.IsVisible = true;
				await lbl.FadeTo(1, 750, Easing.Linear);
			}else{
				try{
					listAutoComplete.IsVisible = true; 
					((SendInviteViewModel)BindingContext).filter(textentry.Text);
				}catch(System.Exception){
					
				}

				// Hides the suggestion list when filtering left nothing to show.
				if(((SendInviteViewModel)BindingContext).Elements == null || ((SendInviteViewModel)BindingContext).Elements.ToList<ContactEmail>().Count == 0)
				{
					listAutoComplete.IsVisible = false;
				}
			}


		}
		/// <summary>
		/// Handler to picked a Selected item in the listview.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event.</param>
		public void selectedItemAction(object sender, System.EventArgs e){
			
			if(listAutoComplete.SelectedItem == null){
				return;
			}
			ContactEmail c = listAutoComplete.SelectedItem as ContactEmail;
			if(c!=null){
				txtUser.Text = c.Email;
				listAutoComplete.IsVisible = false;
			}
			// Clearing the selection lets the same contact be picked again later.
			listAutoComplete.SelectedItem = null; 
		}
		/// <summary>
		/// Handles when the list loses focus. 
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event.</param>
		public void listUnFocus(object sender, System.EventArgs e){
			listAutoComplete.IsVisible = false; 
		}
		/// <summary>
		/// Called when the View appearing in the current screen.
		/// </summary>
		protected override void OnAppearing ()
		{			
			AnalyticTracker.TrackEvent(AnalyticEvents.CompleteRegistration);
			AnalyticTracker.ChangeUser(App.AuthProvider.Session.Id);
			// Contacts are reloaded each time the page shows, through the view model's
			// IRefreashable contract.
			if(BindingContext != null){(BindingContext as ViewModels.Contracts.IRefreashable).Refresh();}
		}
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			App.disableGesture = false; 
		}
	}
}
