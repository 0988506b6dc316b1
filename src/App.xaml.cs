using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanriZo.Views;
using LanriZo.Data;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using LanriZo.Plumbing;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace LanriZo
{
	/// <summary>
	/// Master App class that represent the partnet norvetix application
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Token used on password recovery
		/// </summary>
		private static string _Token; 

		/// <summary>
		/// Application Name.
		/// </summary>
		public static string AppName = "Partner Mobile"; 
		
		/// <summary>
		/// Gets the master page object, this a the master detail page that handle the navigation
		/// </summary>
		public static NLMasterDetailPagePage Master
		{
			get
			{ 
				// The cast assumes MainPage was set to an NLMasterDetailPagePage; before the
				// constructor assigns it, or after it is replaced, this throws.
				return (NLMasterDetailPagePage)App.Current.MainPage;
			}
		}

		/// <summary>
		/// Gets the auth provider singleton.
		/// </summary>
		public static AuthenticationProvider AuthProvider { get { return AuthenticationProvider.Instance; } }

		/// <summary>
		/// Set by pages that must not be left by swiping back, and cleared again when they
		/// disappear.
		/// </summary>
		public static bool disableGesture = false;

		public App()
		{
			InitializeComponent(); 
			AnalyticTracker.TrackersOn (true, true);
			// Setup must run before the container is asked to resolve the master page.
			Initializer.Instance.Setup ();
			MainPage = Initializer.Instance.Container.Resolve<NLMasterDetailPagePage>();
		}

		protected override void OnStart ()
		{
		}

		protected override void OnSleep ()
		{
		}

		protected override void OnResume ()
		{
		}
		
		/// <summary>
		/// Gets the current saved token.
		/// </summary>
		/// <value>The token.</value>
		public static string Token { get { return _Token; } }

		/// <summary>
		/// Saves the token.
		/// </summary>
		/// <param name="token">Token.</param>
		public static void SaveToken(string token)
		{
			// The token is kept only in memory for the process lifetime, and saving it also pops
			// the current page.
			_Token = token;
			Master.Detail.Navigation.PopAsync();
		}
		
		/// <summary>
		/// Goes back.
		/// </summary>
		public static void goback()
		{
			Master.Detail.Navigation.PopAsync(); 
		}
		/// <summary>
		/// Handles the swipe left to right
		/// D.R.Y. 
		///this is a gesture to navigate backward
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event.</param>
		private void GestureFrame_SwipeLeft(object sender, EventArgs e)
		{
			// While the flag is set the swipe is ignored so the user cannot leave the page.
			if (disableGesture) {
				return;
			}
			goback();
		}
	}
}
