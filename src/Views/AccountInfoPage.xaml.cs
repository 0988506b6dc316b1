/*
 * First page of account creation: it collects the basic account details and asks the shared
 * settings view model to validate them when the action runs. If validation passes, it records
 * analytics and pushes the next form page, which the constructor builds with the same view model.
 * If it fails, it shows the error in red under the entry that failed.
 */
using Xamarin.Forms;
using LanriZo.Views.BaseControls;
using LanriZo.ViewModels.Contracts;
using LanriZo.Data;
using LanriZo.Plumbing; 

namespace LanriZo.Views
{
	/// <summary>
	/// This is the first step on the configuration process is the AccouninfoPage class here the basic info is requested.
	/// <overrides>
	/// This will extend <see cref="OutsideControllerBasePage" />
	/// </overrides>
	/// </summary>
	public partial class AccountInfoPage : OutsideControllerBasePage
	{ 
		/// <summary>
		/// Cleared after the first successful validation, so the analytics user change and the
		/// registration-start event are sent once per page instance, even when the user comes back
		/// and submits again.
		/// </summary>
		public bool First = true; 
		public AccountInfoPage(ISettingViewModel viewModel)
			: base(viewModel)
		{
			InitializeComponent();
			HeaderText = "Let’s Create\nYour Account!";
			LowerText = "Step 6 is how you provide\naward–winning online estate\nplanning to your clients.";
			lblLow.Text = "Password must be at least 8\ncharacters and contain at least one\nnumber and one uppercase letter." ;
			ActionCommand = new Command (current => {this.NextPage (current);});
			Requre = 2;
			NextFormularyPage = new AccountZaltanexInfoPage(BindingContext as ISettingViewModel);
		}
		/// <summary>
		/// Go to the next page form validation
		/// </summary>
		/// <param name="sender">Sender.</param>
		private async void NextPage(object sender)
		{ 
			IsLoading = true;
			string result = await (BindingContext as ISettingViewModel).AccountInfoValidation(); 
			// An empty result means every field passed; otherwise the result is joined to the
			// field name that the validator reported, which gives the name of the entry to flag.
			if(string.IsNullOrEmpty(result))
			{
				if (First)
				{
					AnalyticTracker.ChangeUser(txtUser.Text);
					AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.BeganRegistration);
					First = false;
				}
				await ((NavigationPage)App.Master.Detail).PushAsync(this.NextFormularyPage);
				AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.RegistrationPageInfo);

				IsLoading = false;
			}else{
				if(!string.IsNullOrEmpty( ErrorMessageHelper.Instance.ValidatedObject))
				{
					// A failure reported on "UserName" is shown on the Email entry, so the lookup
					// below finds a field that exists on this page.
					if (ErrorMessageHelper.Instance.ValidatedObject == "UserName")
					{
						ErrorMessageHelper.Instance.ValidatedObject = "Email";
					}
					// The label to mark is named "lbl" plus the entry's ItemName; if the validator
					// reported no field, only the loader is cleared.
					var entry = this.FindByName<Controls.ExtendedEntry>(ErrorMessageHelper.Instance.ValidatedObject + result);
					var lbl = this.FindByName<Label>("lbl" + entry.ItemName);
					entry.Focus();
					lbl.Text = ErrorMessageHelper.Instance.ValidatonError; 
					lbl.TextColor = Color.Red;
				}
				IsLoading = false;
			}
		}

        /// <summary>
        /// Shows the password. 
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        public void showPassword(object sender, System.EventArgs e)
        {
           var btn = sender as Controls.ExtendedButton;
			// The button shows the action the next tap will perform: SHOW while the password is
			// masked, HIDE while it is visible.
			txtPassword.IsPassword = !txtPassword.IsPassword ;
            if (txtPassword.IsPassword)
            {
                btn.Text = "SHOW";
            }
            else
            {
                btn.Text = "HIDE";
            }
        }
	}
}
