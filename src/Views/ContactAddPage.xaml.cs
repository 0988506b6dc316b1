/*
 * Code-behind for the contact entry form that starts the sale flow. The page's view model is both
 * the binding context and, through IDataValidation, its validator. goToBenefits validates it, then
 * checks how many plans PlanHelper holds and pushes either a plans page or a payment terms page
 * onto the detail NavigationPage of App.Master, each chained to a payment info page. The other
 * handlers drive floating labels, mask the phone number and move focus to the next entry. The page
 * also reports its appearance and the registration step to tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanriZo.Plumbing;
using LanriZo.Data;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;
using LanriZo.Views.Controls;
using System.Threading.Tasks;

namespace LanriZo.Views
{
	public partial class ContactAddPage: ContentPage
    {
        /// <summary>
        /// Static, so it holds the header of the most recently built ContactAddPage.
        /// </summary>
        public static Templates.NavBarStepsTemplate CurrentHeader;
		public ContactAddPage(IContactViewModel viewModel)
		{
            try
            {
                Title = "Add Contact";
                BindingContext = viewModel;
                InitializeComponent();
                // header exists only after InitializeComponent has run, so this assignment must
                // come after it.
                CurrentHeader = header;
                NavigationPage.SetHasNavigationBar(this, false);
            }
            catch (Exception)
            { 
            }
		}

        public async void goToBenefits(object sender, EventArgs e)
        {
            string invalid = "";
            // Validate returns a non-empty string when a field fails and reports that field's name
            // suffix through invalid. The suffix picks the matching controls: for example, "Name"
            // focuses txtName and turns lblName red.
            if (!string.IsNullOrEmpty(((IDataValidation)BindingContext).Validate(out invalid)))
            {
                var entry = this.FindByName<ExtendedEntry>("txt" + invalid);
                var label = this.FindByName<Label>("lbl" + invalid);
                entry.Focus();
                label.TextColor = Color.Red;
            }
            else
            {
                GASConnect.Track_App_Event(Plumbing.DependendyStructs.GAEventCategory.ClientRegistration, DateTime.Now.ToString());      
                // With more than one plan, the user chooses on PlansPage first. The payment terms
                // and payment info pages are built now and handed to it as the next step.
                if (PlanHelper.Instance.PlanList.Count > 1)
                {
                    var plansModel = Initializer.Instance.Container.Resolve<IPlansViewModel>();
                    var paymentTermsModel = Initializer.Instance.Container.Resolve<IPaymentTermsViewModel>();
                    var paymentInfoModel = Initializer.Instance.Container.Resolve<IPaymentInfoViewModel>();
                    var paymentInfoView = new PaymentTermsPage(paymentTermsModel, new PaymentInfoPage(paymentInfoModel));
                    plansModel.CurrentContact = (IContactViewModel)BindingContext;
                    AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.NextPlans);
                    var plansView = new PlansPage(plansModel, paymentInfoView);
                    await ((NavigationPage)App.Master.Detail).PushAsync(plansView);
                }
                else if (PlanHelper.Instance.PlanList.Count == 0)
                {
                    // No plan to sell: the contact stays on this page.
                    await DisplayAlert("Alert", "No plans are available, please try later.", "Ok");
                }
                else
                {
                    // With exactly one plan, the plans page is skipped. That plan's Prices object
                    // serves as the payment terms model and receives the contact itself.
                    var paymentTermsModel = PlanHelper.Instance.PlanList.FirstOrDefault().Prices;
                    var paymentInfoModel = Initializer.Instance.Container.Resolve<IPaymentInfoViewModel>();
                    paymentTermsModel.currentContact = (IContactViewModel)BindingContext;
                    var paymentView = new PaymentTermsPage(paymentTermsModel, new PaymentInfoPage(paymentInfoModel));
                    AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.NextPaymentTerms);
                    await ((NavigationPage)App.Master.Detail).PushAsync(paymentView);
                }
            }
        }

        public async void showLabel(object sender, EventArgs e)
        {
            var textentry = sender as ExtendedEntry;
            var labelItem = this.FindByName<Label>("lbl" + textentry.ItemName);
            // IsFocused is read 100 ms after the event fires, not at the moment it fires.
            await Task.Delay(100);
            if (textentry.IsFocused)
            {
                textentry.Placeholder = "";
                textentry.Focus();
                labelItem.IsVisible = true;
                Fade(labelItem, 1);
                if (Device.OS == TargetPlatform.Android)
                {
                    textentry.ShowKeyboard();
                }
            }
            else
            {
                // Losing focus resets the colour, which undoes the red set by goToBenefits.
                labelItem.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
                if (string.IsNullOrEmpty(textentry.Text))
                {
                    // An empty entry fades its label out and shows the label text as the
                    // placeholder. The label keeps IsVisible true at opacity 0.
                    Fade(labelItem, 0);
                    textentry.Placeholder = labelItem.Text;
                }
            }
        }

        /// <summary>
        /// Starts a 750 ms fade and returns without waiting, so callers carry on while it runs.
        /// </summary>
        async void Fade(Label item, int op)
        {
            await item.FadeTo(op, 750);
        }

        /// <summary>
        /// Last value seen by MaskField, either bare digits or the formatted number.
        /// </summary>
        string currentPhone = "";
        public void MaskField(object sender, TextChangedEventArgs e)
        {
            var phoneField = sender as ExtendedEntry;
            // Twelve characters fit a full masked number such as 123-456-7890, so any longer text
            // loses its last character.
            if (!string.IsNullOrEmpty(phoneField.Text) && phoneField.Text.Length > 12)
            {
                currentPhone = phoneField.Text;
                currentPhone = currentPhone.Remove(currentPhone.Length - 1);
                phoneField.Text = currentPhone;
            }
            var number = phoneField.Text;
            // Setting the text below raises TextChanged again. Skipping text equal to currentPhone
            // keeps that second event from being handled twice.
            if (!string.IsNullOrEmpty(phoneField.Text) && currentPhone != phoneField.Text)
            {
                string phone = System.Text.RegularExpressions.Regex.Replace(number, @"[^\d]", "");
                // Only a growing digit count is formatted, so deleting characters leaves the text
                // as typed. Example: currentPhone "12345" and text "123456" give six digits, which
                // are formatted to "123-456-".
                if (phone.Length > currentPhone.Length)
                {
                    currentPhone = phone;
                    if (currentPhone.Length >= 6)
                    {
                        currentPhone = string.Format("{0}-{1}-{2}", currentPhone.Substring(0, 3)
                            , currentPhone.Substring(3, 3), currentPhone.Substring(6));
                        phoneField.Text = currentPhone;
                    }
                }
                else
                {
                    currentPhone = phone;
                }
            }
        }
    
        protected override void OnAppearing()
        {
            GASConnect.Track_App_Page("Client Information");
        }



        /// <summary>
        /// NextElement names the entry to focus when the return key is Next.
        /// </summary>
        public void NextElementAction(object sender, EventArgs e)
        {
            var element = sender as ExtendedEntry;
            if (element.ReturnButton == ReturnButtonType.Next)
            {
                (this.FindByName<ExtendedEntry>(element.NextElement)).Focus();
            }
        }

        public void NavigateTo(object sender, EventArgs e)
        {
            // Opens the terms and conditions page outside the app.
            Device.OpenUri(new Uri("http://www.partner-terms.example/terms-conditions/"));
        }

        /// <summary>
        /// Empties the four entries of the form.
        /// </summary>
        public void clear()
        {
            txtUser.Text = "";
            txtName.Text = "";
            txtPhone.Text = "";
            txtLastName.Text = "";
        }
	}
}
