/*
 * Code-behind for a settings form bound to a SettingViewModel. Each time the page appears it
 * reloads the view model's values, then fills the state picker and sets the switches from them.
 * Focus and text handlers on the entries float a "lbl"-prefixed caption over each field, and one
 * handler formats phone input with dashes. Picker changes write a state abbreviation into the view
 * model. The submit handler validates first, then runs the update and pushes a success page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using LanriZo.Views.Controls;
using LanriZo.Domain;
using LanriZo.Data;
using Xamarin.Forms;

namespace LanriZo.Views
{
	public partial class SettingPage : ContentPage
	{
		/// <summary>
		/// Set to this page's header in the constructor, so each new SettingPage replaces the
		/// header exposed here.
		/// </summary>
		public static LanriZo.Views.Templates.NavBarSimpleTemplate current {
			get ; private set; }

		/// <summary>
		/// Holds the last phone text seen by MaskField, either digits or a dashed form, so it can
		/// tell new input from its own edits.
		/// </summary>
		string currentPhone = "";
		public SettingPage ()
		{
			BindingContext = new ViewModels.SettingViewModel ();
			try {
				InitializeComponent(); 
			} catch (Exception) {
			}
			NavigationPage.SetHasNavigationBar(this,false);
			current = header;


		}



		public async void GoToSuccess(object sender, EventArgs e) { lblError.Text = ""; lblError.IsVisible = false; Loading.IsVisible = true;
			string itemName = "";
			string error = "";
			// Returns the name of a failing field, while itemName gets the control prefix; the
			// matching controls are then found as itemName + field and "lbl" + field.
			string nameField = ((ViewModels.SettingViewModel)BindingContext).validateField (out itemName, out error);
			// A "ZALTANEXCode" result is not flagged and goes on to the update like a valid form.
			if ( !string.IsNullOrEmpty (nameField) && nameField != "ZALTANEXCode" ) {
				if (itemName == "txt") 
				{
					ExtendedEntry txt = (ExtendedEntry)this.FindByName ( itemName + nameField);
					Label lbl = (Label)this.FindByName ( "lbl" + nameField);
					txt.Focus ();
					lbl.TextColor = Color.Red;
					Loading.IsVisible = false;
					if (!string.IsNullOrEmpty (error)) {
						lbl.Text = error;
						await scrScreen.ScrollToAsync (txt, ScrollToPosition.MakeVisible, true);
					}
				}
			} else {
				// The spinner is hidden once the update has finished and, on success, after the
				// success page is pushed.
				if (await ((ViewModels.SettingViewModel)BindingContext).ExecuteUpdateAgentCommand ()) {
					await  ((NavigationPage)App.Master.Detail).PushAsync(new UpdateSuccessPage());
					Loading.IsVisible = false;
				} else {
					Loading.IsVisible = false;
				}

			}



		}


		public async void showLabel(object sender, EventArgs e){
			var textentry = sender as ExtendedEntry;
			Label labelItem = (Label)this.FindByName ( "lbl" + textentry.ItemName);
			// IsFocused is read only after a 100 ms wait.
			await Task.Delay (100);
			if(textentry.IsFocused){
				textentry.Placeholder = "";
				labelItem.IsVisible = true;
				Fade (labelItem, 1);
				if ( Device.OS == TargetPlatform.Android)
				{
					textentry.ShowKeyboard ();
				}
			}else{
				// Resetting the colour and text from HolderTextConstant clears the red error text
				// that GoToSuccess may have set.
				labelItem.TextColor = (Color)Application.Current.Resources ["PrimaryTextColor"];
				labelItem.Text = textentry.HolderTextConstant;
				if (string.IsNullOrEmpty (textentry.Text)) {
					Fade (labelItem, 0);
					textentry.Placeholder = labelItem.Text;
				}

			}

		}

		/// <summary>
		/// Callers don't await this, so the 750 ms fade runs while the handler carries on.
		/// </summary>
		async void Fade(Label item, int op){
			await item.FadeTo (op, 750, Easing.Linear);
		}

		public async void changeAction(object sender, EventArgs e)
		{
			var textentry = sender as ExtendedEntry;
			Label labelItem = (Label)this.FindByName ( "lbl" + textentry.ItemName);
			// Handles text that arrives while the entry is not focused: the placeholder is swapped
			// for the visible caption.
			if(!textentry.IsFocused && !string.IsNullOrEmpty(textentry.Placeholder) && !string.IsNullOrEmpty(textentry.Text)){
				textentry.Placeholder = "";
				labelItem.IsVisible = true;
				await labelItem.FadeTo (1, 750, Easing.Linear);
			}
		}

		public async void MaskField(object sender, TextChangedEventArgs e){
			var textentry = sender as ExtendedEntry;
			Label labelItem = (Label)this.FindByName ( "lbl" + textentry.ItemName);
			if(!textentry.IsFocused && !string.IsNullOrEmpty(textentry.Placeholder) && !string.IsNullOrEmpty(textentry.Text)){
				textentry.Placeholder = "";
				labelItem.IsVisible = true;
				await labelItem.FadeTo (1, 750, Easing.Linear);
			}
			// Twelve characters is the length of the dashed form, for example "555-123-4567", so
			// any extra character is dropped.
			if (!string.IsNullOrEmpty (textentry.Text) && textentry.Text.Length > 12) {
				currentPhone = textentry.Text;
				currentPhone = currentPhone.Remove (currentPhone.Length - 1);
				textentry.Text = currentPhone;
			}
			if (!string.IsNullOrEmpty(textentry.Text) && currentPhone != textentry.Text)
			{
				string digits = System.Text.RegularExpressions.Regex.Replace(textentry.Text, "[^\\d]","");
				// For example, with currentPhone "555123" and text "5551234", digits has length 7,
				// which is more than 6, so the text becomes "555-123-4". Setting the text fires
				// this handler again, but it then equals currentPhone, so no further change is
				// made.
				if (digits.Length > currentPhone.Length)
				{
					currentPhone = digits;
					if (currentPhone.Length >= 6)
					{
						currentPhone = string.Format("{0}-{1}-{2}",
							currentPhone.Substring(0, 3),
							currentPhone.Substring(3, 3),
							currentPhone.Substring(6));
						textentry.Text = currentPhone;
					}
				} else {
					currentPhone = digits;
				}
			}
		}

		public async void PkshowLabel (object sender, EventArgs e)
		{
			var PickerEntry = sender as ExtendedPicker;
			Label labelItem = (Label)this.FindByName ("lbl" + PickerEntry.ItemName);
			// Index 0 is the blank item that setLayout adds first, so SelectedIndex - 1 is the
			// position in StatesList. Picking the blank item, or having no selection, clears the
			// state.
			if (PickerEntry.SelectedIndex != 0 && PickerEntry.SelectedIndex != -1) {
				labelItem.IsVisible = true;
				((ViewModels.SettingViewModel)BindingContext).setState( StateHelper.Instance.StatesList[PickerEntry.SelectedIndex - 1].Abbreviation);
				await labelItem.FadeTo (1, 750, Easing.Linear);
			} else {
				PickerEntry.SelectedIndex = -1;
				((ViewModels.SettingViewModel)BindingContext).setState("");
				await labelItem.FadeTo (0, 750, Easing.Linear);
				labelItem.IsVisible = false;
			}
		}

		private void setLayout()
		{
			// The dev-mode switch is shown only for a super user, and its position comes from
			// isDev.
			if (LanriZo.Data.AuthenticationProvider.Instance.superUser) 
			{
				swDevSate.IsVisible = true;
				lblDevMode.IsVisible = true;
				swDevSate.Active = LanriZo.Data.AuthenticationProvider.Instance.isDev;
			}
			// The picker is filled only once, with a blank item and then each state name. Index
			// starts at 1 to skip the blank item. If no abbreviation matches, the selection is
			// left unchanged.
			if (pikState.Items.ToList ().Count == 0) {
				pikState.Items.Clear ();
				pikState.Items.Add (" ");
				int index = 1;
				var myState = ((ViewModels.SettingViewModel)BindingContext).companyState;
				foreach( State states in StateHelper.Instance.StatesList){
					pikState.Items.Add (states.Name);
					if (states.Abbreviation == myState) {
						pikState.SelectedIndex = index;
					}
					index++;
				}
			} else {
				int index = 1;
				var myState = ((ViewModels.SettingViewModel)BindingContext).companyState;
				foreach( State states in StateHelper.Instance.StatesList){
					if (states.Abbreviation == myState) {
						pikState.SelectedIndex = index;
					}
					index++;
				}
			}

			swNotification.Active = ((ViewModels.SettingViewModel)BindingContext).Notification;

		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true stops the default back navigation after going home.
			App.Master.GoHome ();
			return true;
		}

		protected override void OnAppearing ()
		{
			((ViewModels.SettingViewModel)BindingContext).getValues ();
			// getValues must run first, because setLayout reads companyState and Notification.
			setLayout ();

		}
	}
}
