/*
 * Shows a page with no navigation bar, publishes its header template statically, and sends the
 * back button to the home screen.
 */
using Xamarin.Forms;
using LanriZo.ViewModels;
using LanriZo.Views.Templates;

namespace LanriZo.Views
{
	public partial class AppBoyNewsfeedPage : ContentPage
	{
		/// <summary>
		/// Each new instance overwrites this, so it refers to the header of the latest page built.
		/// </summary>
		public static NavBarSimpleTemplate current { get; private set; }

		public AppBoyNewsfeedPage()
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			current = header;
		}

		protected override bool OnBackButtonPressed()
		{
			App.Master.GoHome();
			return true;
		}
	}
}
