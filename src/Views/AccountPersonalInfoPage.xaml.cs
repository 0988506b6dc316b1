/*
 * Sets up the third registration page. The constructor sets the header texts and image, sets
 * Requre to 3, and builds a command that logs an analytics event and pushes the image page. It
 * also fills the state picker with a blank row followed by each state name. Picking a state maps
 * the picker index back to an abbreviation and hands it to the SettingViewModel binding context.
 */
using System;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.BaseControls;
using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// Third registration step: the agent's names, phone and company.
	/// </summary>
	public partial class AccountPersonalInfoPage : OutsideControllerBasePage
	{
		public AccountPersonalInfoPage(ISettingViewModel viewModel)
			: base(viewModel)
		{
			InitializeComponent();
			HeaderText = "Tell us about\nyourself!";
			LowerText = "Your name and company appear\non your co-branded landing page.";
			ImageSource = ImageSource.FromFile("group3.png");
			Requre = 3;
			ActionCommand = new Command(current => { this.NextPage(current); });
			NextFormularyPage = new AccountImagePage(viewModel);
			pikState.Items.Add(" ");
			// A null states list leaves only the blank row, so stateChanged never indexes into the
			// list.
			foreach (State state in StateHelper.Instance.StatesList ?? new System.Collections.Generic.List<State>())
			{
				pikState.Items.Add(state.Name);
			}
		}

		private async void NextPage(object sender)
		{
			AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.RegistrationPagePersonal);
			await ((NavigationPage)App.Master.Detail).PushAsync(NextFormularyPage);
		}

		public void stateChanged(object sender, EventArgs e)
		{
			// Index 0 is the blank item, so index N is StatesList[N - 1].
			var state = pikState.SelectedIndex > 0 ? StateHelper.Instance.StatesList[pikState.SelectedIndex - 1].Abbreviation : "";
			((SettingViewModel)BindingContext).setState(state);
		}
	}
}
