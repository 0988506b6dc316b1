/*
 * Runs a form for recommending an attorney. Each entry has a label, found by the "lbl" + ItemName
 * naming rule, that fades in as a caption while the entry has focus. The phone entry is
 * reformatted with dashes as digits are typed. RecomendAction asks the view model's
 * IDataValidation to validate, and highlights the field it names. If validation passes, it sends
 * the invite and then either pushes a success page or shows the error. OnAppearing clears the form
 * every time the page is shown.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanriZo.Data;
using LanriZo.Plumbing;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.Controls;
using LanriZo.Views.Templates;


namespace LanriZo.Views
{
    public partial class RecommendAttorneyPage : ContentPage
    {
        /// <summary>
        /// Static, so it holds the header of the most recently constructed instance.
        /// </summary>
        public static NavBarSimpleTemplate current { get; private set; }
        /// <summary>
        /// Holds the last phone text the mask handled, either digits only or the formatted text.
        /// Comparing it with the entry lets the handler skip text it wrote itself.
        /// </summary>
        private string currentPhone = "";
        public RecommendAttorneyPage(IAttorneyViewModel viewModel)
        {
            BindingContext = viewModel;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            current = header;
        }


        public async void RecomendAction(object sender, EventArgs e)
        {
            Loading.IsVisible = true;
            string element;
            // Validate returns a non-empty message on failure, and element names the failing
            // field. The code then finds "txt" + element and "lbl" + element, so it relies on the
            // XAML names following that pattern.
            if(!string.IsNullOrEmpty((BindingContext as IDataValidation).Validate(out element)))
            {
                var item = this.FindByName<ExtendedEntry>("txt" + element);
                var label = this.FindByName<Label>("lbl" + element);
                item.Focus();

                label.TextColor = Color.Red;
                Loading.IsVisible = false;
                return;
            }

            var asyncResult = await (BindingContext as IAttorneyViewModel).SendInvite();

            if (asyncResult == true)
            {
                // Pushes onto the master's Detail navigation page, not onto this page's own
                // Navigation.
                await ((App.Master.Detail as NavigationPage).PushAsync(new SuccessMessagePage("Your recommendation was recorded.\nThank you!")));
                Loading.IsVisible = false;
            }
            else
            {
                // The error text comes from a shared helper. It is cleared after it is shown so a
                // later failure does not show a stale message.
                await DisplayAlert("Alert", ErrorMessageHelper.Instance.Error, "Ok");
                ErrorMessageHelper.Instance.clear();
                Loading.IsVisible = false;
            }

        }

        public async void showLabel(object sender, EventArgs e)
        {
            var textentry = sender as ExtendedEntry;
            var labelItem = this.FindByName<Label>("lbl"+ textentry.ItemName);
            // Waits 100 ms, then reads IsFocused. This lets one handler serve both focus and
            // unfocus events and act on the state after the wait.
            await Task.Delay(100);

            if (textentry.IsFocused)
            {
                textentry.Placeholder = "";
                labelItem.IsVisible = true;
                Fade(labelItem, 1);
                if (Device.OS == TargetPlatform.Android) { textentry.ShowKeyboard(); }
            }
            else
            {
                labelItem.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
                // The caption is hidden and the placeholder restored only when the entry is empty.
                // Typed text keeps its caption.
                if (string.IsNullOrEmpty(textentry.Text))
                {
                    Fade(labelItem, 0);
                    textentry.Placeholder = labelItem.Text;
                }
            }
        }

        /// <summary>
        /// This is async void, so callers don't wait for it. The label fades over 750 ms, and
        /// fading to 0 leaves IsVisible true.
        /// </summary>
        async void Fade(Label item,int op)
        {
            await item.FadeTo(op, 750, Easing.Linear);
        }

        /// <summary>
        /// Returning true consumes the back press, so the app goes home instead of popping this
        /// page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.Master.GoHome();
            return true;
        }

        public void MaskTelephoneField(object sender, EventArgs e)
        {
            var entry = sender as ExtendedEntry;

            // Twelve characters fit "555-123-4567", so a longer entry loses its last character.
            // currentPhone then equals the text, so the next check skips the rest.
            if (entry.Text.Length > 12)
            {
                currentPhone = entry.Text;
                currentPhone = currentPhone.Remove(currentPhone.Length - 1);
                entry.Text = currentPhone;
            }
            if (!string.IsNullOrEmpty(entry.Text) && this.currentPhone != entry.Text)
            {
                string newText = new Regex(@"[^\d]").Replace(entry.Text, "");
                // Formatting happens only when the digit count exceeds the length of currentPhone.
                // Deleting just records the digits, so dashes are not reinserted while erasing.
                if (newText.Length > currentPhone.Length)
                {
                    currentPhone = newText;
                    if (currentPhone.Length >= 6)
                    {
                        // For example, the digits "555123" become "555-123-", with an empty last
                        // part.
                        currentPhone = string.Format("{0}-{1}-{2}",
                            currentPhone.Substring(0, 3), currentPhone.Substring(3, 3), currentPhone.Substring(6));
                        entry.Text = currentPhone;
                        return;
                    }
                }
                else
                {
                    currentPhone = newText;
                }
            }
        }

        public void NextElementAction(object sender, EventArgs e)
        {
            var entry = sender as ExtendedEntry;
            if (entry.ReturnButton == ReturnButtonType.Next)
            {
                // Only entries whose return button is Next move focus, to the entry named by their
                // NextElement.
                this.FindByName<ExtendedEntry>(entry.NextElement).Focus();
            }

        }

        protected override void OnAppearing()
        {
            txtUser.Text = string.Empty;
            txtName.Text = string.Empty;
            txtLastName.Text = string.Empty;
            txtPhone.Text = string.Empty;

            // Each label is reset to the state showLabel leaves for an empty, unfocused entry:
            // hidden, transparent, default color, with its text used as the placeholder.
            var label = this.FindByName<Label>("lbl" + txtUser.ItemName);
            label.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
            label.Opacity = 0;
            label.IsVisible = false;
            txtUser.Placeholder = label.Text;


            label = this.FindByName<Label>("lbl" + txtName.ItemName);
            label.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
            label.Opacity = 0;
            label.IsVisible = false;
            txtName.Placeholder = label.Text;

            label = this.FindByName<Label>("lbl" + txtLastName.ItemName);
            label.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
            label.Opacity = 0;
            label.IsVisible = false;
            txtLastName.Placeholder = label.Text;

            label = this.FindByName<Label>("lbl" + txtPhone.ItemName);
            label.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
            label.Opacity = 0;
            label.IsVisible = false;
            txtPhone.Placeholder = label.Text;

        }
        
    }
}
