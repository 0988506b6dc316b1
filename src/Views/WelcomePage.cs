/*
 * A content page whose layout comes entirely from its XAML component.
 */
namespace LanriZo.Views
{
    
    using global::System;
    using global::System.Collections.Generic;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
	public partial class WelcomePage : ContentPage
	{
        public WelcomePage ()
		{
			InitializeComponent ();
		}
	}
}
