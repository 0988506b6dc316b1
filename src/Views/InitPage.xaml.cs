/*
 * Start screen that offers login, registration and password recovery by pushing pages onto the
 * master's detail navigation. It listens for "LoginSuccess" from LoginPage and pops back to the
 * root when the value is true.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanriZo.ViewModels;

namespace LanriZo.Views
{
    public partial class InitPage : ContentPage
    {
        public InitPage()
        {
            InitializeComponent();
            MessagingCenter.Subscribe<LoginPage, bool>(this, "LoginSuccess", async (senderObj, arg) =>
            {
                if (arg == true)
                {
                    await Navigation.PopToRootAsync();
                }
            });
        }
        public async void goToLogin(object sender, EventArgs e)
        {
            LoginPage login = new LoginPage();
            await App.Master.Detail.Navigation.PushAsync(login, true);
        }

        public async void goToRegister(object sender, EventArgs e)
        {
            AccountInfoPage register = new AccountInfoPage(new SettingViewModel());
            await App.Master.Detail.Navigation.PushAsync(register);
        }

        /// <summary>
        /// LoginPage is pushed without animation just beneath ForgotPasswordPage, so going back
        /// from the reset page lands on login.
        /// </summary>
        async void btnForgot_Clicked(object sender, EventArgs e)
        {
            LoginPage login = new LoginPage();
            await App.Master.Detail.Navigation.PushAsync(login, false);
            // An empty user name leaves the reset form unfilled.
            ForgotPasswordPage forgot = new ForgotPasswordPage("");
            await App.Master.Detail.Navigation.PushAsync(forgot);
        }
    }
}
