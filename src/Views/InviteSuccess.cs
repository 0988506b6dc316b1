using System;

namespace LanriZo.Views
{
	/// <summary>
	/// Confirmation shown after an invitation; its button goes home.
	/// </summary>
	public class InviteSuccess : SuccessMessagePage
	{
		public InviteSuccess() : base("Your invitation was sent!")
		{
		}

		public override void okAction(object sender, EventArgs e)
		{
			App.Master.GoHome();
		}
	}
}
