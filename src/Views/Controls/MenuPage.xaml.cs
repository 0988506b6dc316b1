/*
 * Side menu page showing the view model's items, the app version, a URL and a support number. Its
 * handlers copy the URL to the clipboard and dial the support number through platform services
 * from DependencyService. NLMenuItem is one menu entry with a title, an optional page type or URL,
 * and a background colour that notifies on change.
 */
using System;
using LanriZo.Plumbing;
using LanriZo.Plumbing.Services;
using LanriZo.ViewModels;
using Xamarin.Forms;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.Views.Controls
{
	public partial class MenuPage : ContentPage
	{
		public MenuPage(IMenuPageViewModel viewModel)
		{
			Title = App.AppName;
			Icon = "menuicon.png";

			BindingContext = viewModel;

			InitializeComponent();
			lblVersion.Text = "Version: " + DependencyService.Get<IInfoService>().AppVersionCode;
		}

		public void setUrl()
		{
			// The URL label shows App.AuthProvider.Url only after setUrl has been called.
			lblUrl.Text = App.AuthProvider.Url;
		}

		public ListView MenuItemsListView
		{
			get { return menuItemsListView; }
		}

		public void CopyClip(object sender, EventArgs e)
		{
			lblUrl.TextColor = Color.Blue;
			DependencyService.Get<IClipboardService>().CopyToClipboard(lblUrl.Text);
			lblUrl.TextColor = Color.White;
		}

		public void DialAction(object sender, EventArgs e)
		{
			// Dashes are removed before dialing, so "555-123-4567" is dialed as "5551234567".
			DependencyService.Get<IDialer>().Dial(lblSupportNumber.Text.Replace("-", ""));
		}

	}

	public class NLMenuItem : ViewModelBase
	{
		private Color _bgColor = Color.FromHex("#FFFFFF");
        public string Title { get; set; }
        
		public Type PageType { get; set; }

        public string fontFamily { get; set; }

        public bool iSWebview { get; set; }
                
        public string url { get; set; }

        /// <summary>
        /// The setter raises BgColor's change event, so a bound row updates when the colour
        /// changes.
        /// </summary>
        public Color BgColor
		{
			get
			{
				return _bgColor;
			}
			set
			{
				_bgColor = value;
				OnPropertyChanged("BgColor");
			}
		}

		/// <summary>
		/// Chains to the two-argument constructor with a null PageType.
		/// </summary>
		public NLMenuItem(string title) : this(title, null)
		{
		}

		public NLMenuItem(string title, Type type)
		{
			Title = title;
			PageType = type;
		}

		public override string ToString()
		{
			return Title;
		}
	}
}
