using Xamarin.Forms;

namespace LanriZo.Views
{
	/// <summary>
	/// The iOS news feed; on the phone the marketing SDK fills it.
	/// </summary>
	public partial class NewsFeedPage : ContentPage
	{
		public NewsFeedPage()
		{
			InitializeComponent();
		}
	}
}
