/*
 * Registration form page that binds to a SettingViewModel and handles floating labels, a phone
 * input mask, a state picker and focus chaining between fields. Each handler finds a field's
 * companion label by prefixing "lbl" to the control's ItemName. It finds focus targets by name:
 * names starting with "txt" are entries and any other name is a picker. Submission asks the view
 * model to validate and then to create the account, and turns the failing field's label red with
 * its message; showLabel restores that label once the field loses focus. The phone mask keeps its
 * last value in currentPhone between TextChanged calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.ViewModels;
using LanriZo.Views.Controls;
using Xamarin.Forms;

namespace LanriZo.Views
{
    public partial class ClientRegistation : ContentPage
    {
        /// <summary>
        /// Last value the phone mask produced or saw. MaskField compares it with the new text to
        /// tell typing from deleting, and to skip the TextChanged raised by its own writes.
        /// </summary>
        private string currentPhone ="";
        public ClientRegistation()
        {
            try {
                BindingContext = new SettingViewModel ();
                InitializeComponent ();
                // setLayout fills pikState, which exists only after InitializeComponent has built
                // the markup.
                setLayout ();
            }
            catch(Exception e){
            }
            Xamarin.Forms.NavigationPage.SetHasNavigationBar (this, false);
        }

            public void GoToSuccess(object sender, EventArgs e)
            {
                Navigation.PushModalAsync (new SuccessMessagePage("Your profile was updated!!"));
            }

            public void goBack(object sender, EventArgs e)
            {
                App.Master.GoBack(true);
            }

            /// <summary>
            /// Focus handler for entries. On focus it swaps the placeholder for the visible label.
            /// On blur it resets the label's color and text, which undoes any red error set by
            /// AgentRegistrationClient, and for an empty field it fades the label out and puts the
            /// placeholder back.
            /// </summary>
            public async void showLabel(object sender, EventArgs e)
            {

                ExtendedEntry textentry = sender as ExtendedEntry;
                var labelItem = this.FindByName<Label> ("lbl" + textentry.ItemName);


                if (textentry.IsFocused) {
                    textentry.Placeholder = "";
                    labelItem.IsVisible=true;
                    if (labelItem.Opacity < 1.0) {
                        await labelItem.FadeTo (1, 750, Easing.Linear);

                    }

                    if (Device.OS == TargetPlatform.Android) {
                        textentry.ShowKeyboard ();
                    }
                } else {
                    labelItem.TextColor = (Color)Application.Current.Resources ["PrimaryTextColor"];
                    labelItem.Text = textentry.HolderTextConstant;
                    if (String.IsNullOrEmpty (textentry.Text)) {
                        await labelItem.FadeTo (0, 750, Easing.Linear);
                        labelItem.IsVisible=false;
                        textentry.Placeholder = textentry.HolderTextConstant;
                    }
                }


            }

        /// <summary>
        /// Shows the label when text arrives while the field is unfocused and still shows its
        /// placeholder, such as a value filled in through the binding rather than typed.
        /// </summary>
        public async void changeAction(object sender, EventArgs e)
        {
            
            ExtendedEntry textentry = sender as ExtendedEntry;
            var labelItem = this.FindByName<Label> ("lbl" + textentry.ItemName);


            if (!textentry.IsFocused && !String.IsNullOrEmpty(textentry.Placeholder) && !String.IsNullOrEmpty(textentry.Text)) {
                textentry.Placeholder = "";
                labelItem.IsVisible=true;
                await labelItem.FadeTo (1, 750, Easing.Linear);
            }
        }

        /// <summary>
        /// Formats the phone field as three digits, three digits, then the rest while typing, and
        /// leaves the text as it is while deleting.
        /// </summary>
        public async void MaskField(object sender, TextChangedEventArgs e)
        {

            ExtendedEntry textentry = sender as ExtendedEntry;
            var labelItem = this.FindByName<Label> ("lbl" + textentry.ItemName);


            if (!textentry.IsFocused && !String.IsNullOrEmpty(textentry.Placeholder) && !String.IsNullOrEmpty(textentry.Text)) {
                textentry.Placeholder = "";
                labelItem.IsVisible=true;
                await labelItem.FadeTo (1, 750, Easing.Linear);
            }

            // HARDLIMIT
            if (textentry.Text.Length > 12) {
                // Twelve characters fit a full 123-456-7890. A thirteenth is cut off, and storing
                // the trimmed text in currentPhone first makes both the TextChanged raised by the
                // write and the check below skip it.
                currentPhone = textentry.Text;
                currentPhone = currentPhone.Remove(currentPhone.Length - 1);
                textentry.Text = currentPhone;
            }
            // do not replace unless other has changed 
            if (!String.IsNullOrEmpty (textentry.Text) && currentPhone != textentry.Text) {
                // Keeps digits only, so "123-456" becomes "123456".
                string phone = new Regex(@"[^\d]").Replace(textentry.Text, "");
                // A digit count above currentPhone's length counts as typing. currentPhone may
                // hold the dashed text, so after "123-456-" (8 characters) the seventh digit takes
                // the delete branch and the eighth triggers formatting.
                if (phone.Length > currentPhone.Length) { 

                    // keep only the digits
                    currentPhone = phone;
                    // do  mask
                    if (currentPhone.Length >= 6) {
                        // Six digits "123456" give "123-456-", because Substring(6) is empty; ten
                        // digits give "123-456-7890". The write raises TextChanged again, which
                        // then finds currentPhone equal to the text and stops.
                        currentPhone = String.Format ("{0}-{1}-{2}", currentPhone.Substring(0, 3), currentPhone.Substring(3, 3),
                            currentPhone.Substring(6));
                        textentry.Text = currentPhone;

                    }
                } else { // update number
                    // we are deleting
                    currentPhone = phone;

                }
            }
               
        }

        /// <summary>
        /// State picker handler. Index 0 is the blank item setLayout inserts, so a choice at index
        /// i maps to StatesList[i-1] and its abbreviation goes to the view model. Picking the blank
        /// item, or having no selection, clears the state and resets the index to -1. Focus then
        /// moves on to NextElement.
        /// </summary>
        public async void PkshowLabel(object sender, EventArgs e)
        {
            
            ExtendedPicker PickerEntry = sender as ExtendedPicker;
            var labelItem = this.FindByName<Label> ("lbl" + PickerEntry.ItemName);

            if (PickerEntry.SelectedIndex != 0 && PickerEntry.SelectedIndex != -1) {
                labelItem.IsVisible = true;
                ((SettingViewModel)this.BindingContext).setState(StateHelper.Instance.StatesList[PickerEntry.SelectedIndex-1].Abbreviation);
                await labelItem.FadeTo (1, 750, Easing.Linear);
            } else {
                PickerEntry.SelectedIndex = -1;
                ((SettingViewModel)this.BindingContext).setState("");
                await labelItem.FadeTo (0, 750, Easing.Linear);
                labelItem.IsVisible=false;
            }

            if (!String.IsNullOrEmpty (PickerEntry.NextElement)) {
                // A name starting with "txt" is looked up as an entry; any other name is looked up
                // as a picker.
                if (PickerEntry.NextElement.Substring (0, 3) == "txt") {
                    var element = this.FindByName<ExtendedEntry> (PickerEntry.NextElement);
                    element.Focus ();
                } else {
                    var element = this.FindByName<ExtendedPicker> (PickerEntry.NextElement);
                    element.Focus ();
                }
            }
        }

        void setLayout ()
        {
            // The blank first item lets the picker show no state, and PkshowLabel's index offset
            // of one relies on it.
            pikState.Items.Add(" ");
            foreach (State state in (StateHelper.Instance.StatesList)) {
                pikState.Items.Add (state.Name);
            }
        }

        /// <summary>
        /// Submit handler: shows Loading, validates locally, then creates the account through the
        /// view model.
        /// </summary>
        public async void AgentRegistrationClient(object sender, EventArgs e){
            lblError.Text = "";
            lblError.IsVisible=false;
            Loading.IsVisible = true;

            //Validate the labels
            string authElement = "";
            string authErrorEle = "";
            // validateField returns the failing field's name, gives its control prefix in
            // authElement and its message in authErrorEle. An empty result means every field
            // passed; of the failures, only the "txt" prefix is handled below.
            string Validation = ((SettingViewModel)this.BindingContext).validateField (out authElement, out authErrorEle);
            if (!String.IsNullOrEmpty (Validation)) {
                if (authElement == "txt") {


                    // The entry is found as prefix plus field name, and its label is found through
                    // the entry's ItemName.
                    var element = this.FindByName<ExtendedEntry> (authElement + Validation);
                    var errorElement = this.FindByName<Label> ("lbl" + element.ItemName);
                    if (!element.IsFocused) {
                        element.Focus ();
                    }
                    errorElement.TextColor = Color.Red;
                    Loading.IsVisible = false;
                    if (!String.IsNullOrEmpty (authErrorEle)) {
                        errorElement.Text = authErrorEle;
                        await scrScreen.ScrollToAsync (element, ScrollToPosition.MakeVisible, true); 
                    }
                }

            } else {
				// An empty string from CreateAgent means success. Anything else is an error, and
				// ErrorMessageHelper gives the details when the server flagged a field.
				if (String.IsNullOrEmpty (await ((SettingViewModel)this.BindingContext).CreateAgent ())) {
                    WalkthroughPage walkthroughPage = new WalkthroughPage(1);
                    AnalyticTracker.TrackEvent(LanriZo.Plumbing.DependendyStructs.AnalyticEvents.CompleteRegistration);
                    await ((NavigationPage)App.Master.Detail).PushAsync(walkthroughPage);
                    this.IsVisible = false;
                } else if (!string.IsNullOrEmpty(ErrorMessageHelper.Instance.ValidatedObject)){
                    // A server error on UserName is shown on the txtEmail entry.
                    if (ErrorMessageHelper.Instance.ValidatedObject=="UserName")
                    {
                        ErrorMessageHelper.Instance.ValidatedObject = "Email";
                    }
                    var element = this.FindByName<ExtendedEntry>("txt" + ErrorMessageHelper.Instance.ValidatedObject);
                    var errorElement = this.FindByName<Label>("lbl" + element.ItemName);
                    element.Focus();
                    await scrScreen.ScrollToAsync(element, ScrollToPosition.Center, true);
                    errorElement.Text = ErrorMessageHelper.Instance.ValidatonError;
                    errorElement.TextColor = Color.Red;
                    Loading.IsVisible = false; 
                } else { 
                    // No field was flagged, so a general message is shown and the form scrolls
                    // back to the top.
                    lblError.Text = "Server Error please try again later";
                    lblError.IsVisible=true;
                    Loading.IsVisible = false;
                    await scrScreen.ScrollToAsync (0, 0, true);
                }
            }
        }
        /// <summary>
        /// Return-key handler: focus moves to the control named in NextElement only when the return
        /// button is Next.
        /// </summary>
        public void NextElementAction(object sender, EventArgs e)
        {
            ExtendedEntry textentry = sender as ExtendedEntry;
            if (textentry.ReturnButton == ReturnButtonType.Next) {
                //Move the focused
                if (textentry.NextElement.Substring (0, 3) == "txt") {
                    var element = this.FindByName<ExtendedEntry> (textentry.NextElement);
                    element.Focus ();
                } else {
                    var element = this.FindByName<ExtendedPicker> (textentry.NextElement);
                    element.Focus ();
                }
            }
        }
    }
}
