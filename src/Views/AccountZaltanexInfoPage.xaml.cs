/*
 * Second page of account creation: it validates the ZALTANEX code through the shared settings view
 * model. On success it pushes the personal info page, built in the constructor with the same view
 * model, and logs an analytics event.
 */
using Xamarin.Forms;
using LanriZo.Views.BaseControls;
using LanriZo.ViewModels.Contracts;
using LanriZo.Data;
using LanriZo.Plumbing; 
namespace LanriZo.Views
{
	/// <summary>
	/// This is the second step on the configuration process, here is request the ZALTANEX info
	/// <overrides>
	/// This will extend <see cref="OutsideControllerBasePage" />
	/// </overrides>
	/// </summary>
	public partial class AccountZaltanexInfoPage : OutsideControllerBasePage
    {

        public AccountZaltanexInfoPage(ISettingViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            HeaderText = "No License Required.\nEarn Commissions Now!";
            LowerText = "We need your ZALTANEX Code\nso that we can send you\nreferral commissions!";
            lblMiddle.Text = "Tell us who your SMD is so\nthat we can let them know\nwhen you refer a NorveTix plan!";
            ImageSource = ImageSource.FromFile("group2.png"); 
            Requre = 1;
            ActionCommand = new Command(current => { this.NextPage(current); });
            NextFormularyPage = new AccountPersonalInfoPage(BindingContext as ISettingViewModel);
        }

		private async void NextPage(object sender)
		{
			IsLoading = true;
			string result = await(BindingContext as ISettingViewModel).ZALTANEXCodeValidation();

			// An empty result means the code passed; otherwise the result, appended to the field
			// name that the validator reported, gives the name of the entry to flag.
			if(string.IsNullOrEmpty(result))
			{
				await ((NavigationPage)App.Master.Detail).PushAsync(NextFormularyPage);
				AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.RegistrationPageZALTANEX);
				IsLoading = false;
			}else{
				if(!string.IsNullOrEmpty(ErrorMessageHelper.Instance.ValidatedObject))
				{

					// Focuses the failing entry and shows the validation error in red on the label
					// named "lbl" plus that entry's ItemName; if no field was reported, only the
					// loader is cleared.
					var entry = this.FindByName<Controls.ExtendedEntry>(ErrorMessageHelper.Instance.ValidatedObject + result);
					var lbl = this.FindByName<Label>("lbl" + entry.ItemName);
					entry.Focus();
					lbl.Text = ErrorMessageHelper.Instance.ValidatonError;
					lbl.TextColor = Color.Red;
				}
				IsLoading = false;
			}
		}
	}
}
