/*
 * Runs a Google OAuth sign-in inside a WebView. ExternalLoginHelper builds the start URL, and each
 * finished navigation URL is passed to ProccessAction. The action it returns decides whether the
 * page closes, and a completed login is first announced as "logged" true.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LanriZo.Data;

namespace LanriZo.Views
{
	public partial class GooglePage : ContentPage
	{
		public ExternalLoginHelper auth;
		public GooglePage ()
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);


			auth = new ExternalLoginHelper () {
				clientId = "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com",
				clientSecret = "YOUR_GOOGLE_CLIENT_SECRET",
				loginUrl = "https://accounts.google.com/o/oauth2/v2/auth",
				redirectUrl = "https://agent-service.example/api/Agent/GooglePlusAuthCallback",
				tockenUrl = "https://www.googleapis.com/oauth2/v4/token",
				state = "YOUR_OAUTH_STATE",
				scope = "email profile"
			};

            this.wbField.Source = new UrlWebViewSource {
                Url = auth.genLoginUrl()

			};
		}

		public async void RequestProcess(object sender, WebNavigatedEventArgs e){
			var actionType = await auth.ProccessAction (e.Url);

			// Actions other than CANCELED and LOGGEDIN are ignored, so the web flow keeps going.
			switch (actionType) {
			case Data.Action.CANCELED:
				App.goback ();
				break;
			case Data.Action.LOGGEDIN:
				MessagingCenter.Send<GooglePage, bool>(this, "logged", true);
				App.goback ();
				break;
			}
		}
	}
}
