/*
 * Add-contact page bound to an injected contact view model, with a floating-label focus handler,
 * back navigation and a link to the payment terms page. It listens for the successResult message
 * from SuccessPage, and navigates home when the contact page header shows the menu icon.
 */
using System;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.Controls;
using Xamarin.Forms;

namespace LanriZo.Views
{
    public partial class ContactAddNavPage : ContentPage
    {
        /// <summary>
        /// Static, so the payment terms page is resolved from the container on first use and then
        /// reused by every instance.
        /// </summary>
        public static Page paymentTermsPage;
        public ContactAddNavPage(IContactViewModel viewModel)
        {
            Title = "Add Contact";
            BindingContext = viewModel;
            InitializeComponent ();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar (this, false);
            MessagingCenter.Subscribe<SuccessPage, bool>(this, "successResult", (senderObj, arg) => {
                if(ContactAddPage.CurrentHeader.MenuImage == "menuicon.png")
                {
                    App.Master.NavigateHome();
                }
            });
        }

        public void goBack(object sender, EventArgs e)
        {
            App.Master.GoBack(true);
        }

        public async void goToBenefits(object sender, EventArgs e){ 
            paymentTermsPage = paymentTermsPage != null ? paymentTermsPage : Initializer.Instance.Container.Resolve<PaymentTermsPage> ();
            await ((NavigationPage)App.Master.Detail).PushAsync (paymentTermsPage);
            
        }
        /// <summary>
        /// When a field loses focus while empty, its label fades out and the label's own text
        /// becomes the placeholder again.
        /// </summary>
        public async void showLabel(object sender, EventArgs e)
        {

            ExtendedEntry textentry = sender as ExtendedEntry;

            var labelItem = this.FindByName<Label> ("lbl" + textentry.ItemName);


            if (textentry.IsFocused) {
                textentry.Placeholder = "";
                labelItem.IsVisible=true;
                await labelItem.FadeTo (1, 750, Easing.Linear);
            } else if (String.IsNullOrEmpty (textentry.Text)) {
                await labelItem.FadeTo (0, 750, Easing.Linear);
                labelItem.IsVisible=false;
                textentry.Placeholder = labelItem.Text;
            }

        }
    }
}
