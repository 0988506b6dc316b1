using Xamarin.Forms;
using LanriZo.ViewModels.Contracts;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Views.BaseControls;
using LanriZo.Plumbing;

namespace LanriZo.Views
{
	/// <summary>
	/// This is the third step on the configuration process, here the user should upload a profile photo
	/// <overrides>
	/// This will extend <see cref="OutsideControllerBasePage" />
	/// </overrides>
	/// </summary>
	public partial class AccountImagePage : OutsideControllerBasePage
	{
		public AccountImagePage(ISettingViewModel viewModel)
			: base(viewModel)
		{
			InitializeComponent();
			HeaderText = "First impressions are\nimportant. Make a\ngood one!";
			LowerText = "Add your photo! Your picture\nwill appear front and center\non your co-branded landing\npage. This is important! ";
			ImageSource = ImageSource.FromFile("group4.png"); 
			ActionCommand = new Command (current => {this.NextPage (current);});
			ButtonEnable = true; 
		}
		/// <summary>
		/// Go to the next page if the account has been created.
		/// </summary>
		/// <param name="sender">Sender.</param>
		private async void NextPage(object sender)
		{
			IsLoading = true;
			// An empty result means the agent was created; otherwise it carries the error text.
			string result = await((ISettingViewModel)BindingContext).CreateAgent();

			if(string.IsNullOrEmpty(result))
			{
				// A new invite page is pushed for every successful creation.
				var vm = new AccountEndInvitePage ();

				await ((NavigationPage)App.Master.Detail).PushAsync(vm);

				IsLoading = false;
			}else{
				// On a validation error the user is sent back three pages to the earlier steps
				// where the data is entered.
				if(!string.IsNullOrEmpty(Data.ErrorMessageHelper.Instance.ValidatedObject))
				{
					await DisplayAlert("Validation", result, "Ok");
					App.goback ();
					App.goback ();
					App.goback ();
				}
				IsLoading = false;
			}
		}
	}
}
