using System;

namespace LanriZo.Views
{
	/// <summary>
	/// Confirmation shown after the profile is saved; its button goes home.
	/// </summary>
	public class UpdateSuccessPage : SuccessMessagePage
	{
		public UpdateSuccessPage() : base("Your profile was updated!")
		{
		}

		public override void okAction(object sender, EventArgs e)
		{
			App.Master.GoHome();
		}
	}
}
