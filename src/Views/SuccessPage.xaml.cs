using System;
using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// The sale's success page: its button sends "successResult" and goes home.
	/// </summary>
	public partial class SuccessPage : ContentPage
	{
		public SuccessPage()
		{
			InitializeComponent();
		}

		public void goHome(object sender, EventArgs e)
		{
			MessagingCenter.Send<SuccessPage, bool>(this, "successResult", true);
			App.Master.GoHome();
		}
	}
}
