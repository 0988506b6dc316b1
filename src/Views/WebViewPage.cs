/*
 * A page that shows a web address in a WebView, with its name in a header template that is also
 * exposed through a static property.
 */
namespace LanriZo.Views
{
    using global::System;
    using global::System.Collections.Generic;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using global::LanriZo.Views.Templates;

    public partial class WebViewPage : ContentPage
    {
      /// <summary>
      /// Holds the header of the most recently constructed WebViewPage, replaced by each new
      /// instance.
      /// </summary>
      public static NavBarSimpleTemplate current { get; private set; }
      public WebViewPage(string url,string name)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            header.Title = name;
            wbField.Source = url;

            current = header;
        }

        /// <summary>
        /// Returning true stops the default pop, so going home takes its place.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.Master.GoHome();
            return true;
        }
    }
}
