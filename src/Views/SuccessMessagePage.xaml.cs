using System;
using System.Linq;
using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// Shows a message; its button closes the page, modal or pushed.
	/// </summary>
	public partial class SuccessMessagePage : ContentPage
	{
		public SuccessMessagePage(string message)
		{
			InitializeComponent();
			lblMessage.Text = message;
		}

		public virtual async void okAction(object sender, EventArgs e)
		{
			if (Navigation.ModalStack.Contains(this))
			{
				await Navigation.PopModalAsync();
			}
			else
			{
				await Navigation.PopAsync();
			}
		}
	}
}
