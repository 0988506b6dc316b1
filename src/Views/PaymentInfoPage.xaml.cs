/*
 * Runs a payment-details form whose entries and pickers are paired by name with floating labels: a
 * control named "txt"+X, or with ItemName X, is tied to the label "lbl"+X, which is looked up at
 * run time with FindByName. Focus and selection handlers fade these labels in and out, swap
 * placeholders, and pass focus along each control's NextElement. Submitting validates through the
 * binding context, then either marks the failing field or pushes the confirmation page with the
 * same view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using LanriZo.Domain;
using LanriZo.ViewModels.Contracts;
using LanriZo.Data;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Plumbing;

namespace LanriZo.Views {
	
	public partial class PaymentInfoPage : DetailsContentPageBase {
		
		public PaymentInfoPage(IPaymentInfoViewModel viewModel):base(viewModel) {
			this.Title = "Payment Information";
			InitializeComponent ();
			Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
			setLayout();
		}

		public async void goToPaymentConfirmation(object sender, EventArgs e){
			lblError.IsVisible = false;
			// The binding context is cast to both IDataValidation and IPaymentInfoViewModel;
			// Validate returns an error text, empty when valid, and names the failing control.
			var viewmodel = (IDataValidation)BindingContext;
			string ctrolname = "";
			var error = viewmodel.Validate(out ctrolname);
			
			if(!string.IsNullOrEmpty(error)){
				lblError.Text = error;
				lblError.IsVisible = true;

				// A name starting with "txt" is an entry whose label turns red, e.g. "txtX" pairs
				// with "lblX"; any other name is treated as a picker and only focused.
				if(ctrolname.Substring(0,3)=="txt"){
					var TextEntry = this.FindByName<Views.Controls.ExtendedEntry>(ctrolname);
					var lbl = this.FindByName<Label>("lbl"+ ctrolname.Substring(3,ctrolname.Length-3));
					TextEntry.Focus();
					lbl.TextColor= Color.Red;
				}
				else{
					var Picker = this.FindByName<Views.Controls.ExtendedPicker>(ctrolname);
					Picker.Focus();
				}
			}
			else{
				var paymentInfo = (IPaymentInfoViewModel)BindingContext;
				AnalyticTracker.TrackEvent(AnalyticEvents.NextConfirmation);
				await((NavigationPage)App.Master.Detail).PushAsync(new PaymentConfirmationPage(paymentInfo));
			}
		}

		public async void showLabel(object sender, EventArgs e){
			var textentry = sender as Views.Controls.ExtendedEntry;
			var labelItem = this.FindByName<Label> ("lbl"+textentry.ItemName);
			// IsFocused is read after the 100 ms pause, so the branch follows the focus state at
			// that point, not when the event fired.
			await Task.Delay (100);
			if (textentry.IsFocused) {
				textentry.Placeholder ="";
				labelItem.IsVisible =true;
				Fade(labelItem,1);
				if(Device.OS == TargetPlatform.Android){
					textentry.ShowKeyboard();	
				}
					
			} else {
				// Leaving the field clears any red error colour; the label becomes the placeholder
				// again only if the entry is empty.
				labelItem.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"];
				if (String.IsNullOrEmpty(textentry.Text)) {
					Fade(labelItem,0);
					labelItem.IsVisible =false;
					textentry.Placeholder = labelItem.Text;
				}
			}
		}

		private async void Fade(Label item, int op){
			await item.FadeTo(op,750,Easing.Linear);
		}

		public async void PkshowLabel(object sender, EventArgs e){
			var PickerEntry = sender as Views.Controls.ExtendedPicker;
			var labelItem = this.FindByName<Label> ("lbl"+PickerEntry.ItemName);
			// Index 0 is the blank item added in setLayout and -1 means no selection, and both
			// clear the state; otherwise index 3, for example, maps to StatesList[2].
			if (PickerEntry.SelectedIndex != 0 && PickerEntry.SelectedIndex!=-1) {
				labelItem.IsVisible = true;
				await labelItem.FadeTo(1,750,Easing.Linear);
				((IPaymentInfoViewModel)BindingContext).setState(StateHelper.Instance.StatesList[PickerEntry.SelectedIndex-1].Abbreviation);
			} else {
				labelItem.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"];
				PickerEntry.SelectedIndex =-1;
				await labelItem.FadeTo(0,750,Easing.Linear);
				((IPaymentInfoViewModel)BindingContext).setState("");
				labelItem.IsVisible = false;

			}
			// After either branch, focus moves to NextElement, picked as an entry or a picker by
			// its "txt" prefix.
			if (!String.IsNullOrEmpty(PickerEntry.NextElement)) {
				if (PickerEntry.NextElement.Substring(0,3) == "txt") {
					var TextEntry = this.FindByName<Views.Controls.ExtendedEntry>(PickerEntry.NextElement);
					TextEntry.Focus();
				} else {
					var Picker = this.FindByName<Views.Controls.ExtendedPicker>(PickerEntry.NextElement);
					Picker.Focus();
				}
			}
		}

		public async void PkshowLabelGeneral(object sender, EventArgs e){
			var PickerEntry = sender as Views.Controls.ExtendedPicker;
			var labelItem = this.FindByName<Label> ("lbl" + PickerEntry.ItemName);
			// This picker has no blank item, so every index from 0 is a choice, passed with
			// ItemName to the view model.
			if (PickerEntry.SelectedIndex != -1) {
				labelItem.IsVisible = true;
				await labelItem.FadeTo(1,750,Easing.Linear);
				((IPaymentInfoViewModel)BindingContext).setPikerData(PickerEntry.SelectedIndex,PickerEntry.ItemName);
			} 
			if (!String.IsNullOrEmpty(PickerEntry.NextElement)) {
				if (PickerEntry.NextElement.Substring(0,3) == "txt") {
					var TextEntry = this.FindByName<Views.Controls.ExtendedEntry>(PickerEntry.NextElement);
					TextEntry.Focus();
				} else {
					var Picker = this.FindByName<Views.Controls.ExtendedPicker>(PickerEntry.NextElement);
					Picker.Focus();
				}
			}
		}

		public void OnTextChanged(object sender, EventArgs e){
			var targetControl = sender as Views.Controls.ExtendedEntry;
			var text = targetControl.Text;
			
			// One trailing character is dropped per call, and only when MaxCharacters is positive,
			// so zero means no limit.
			if(!string.IsNullOrEmpty(targetControl.Text) && targetControl.MaxCharacters >0 && text.Length > targetControl.MaxCharacters){
				
				text = text.Remove(text.Length-1);
				targetControl.Text =text;
			}
		}

		private void setLayout(){
			this.pikState.Items.Add (" ");
			foreach (var item in StateHelper.Instance.StatesList) {
				this.pikState.Items.Add(item.Name);
			}
			// Expiry years run from the current year Y through Y+10, eleven items; months get "01"
			// to "12".
			var year = DateTime.Now.Year;
			this.pikExpYear.Items.Add(year.ToString());
			for(var i=1 ; i<=12; i++){
				if(i <= 10){
					year = year +1;					
					string value = year.ToString();
					this.pikExpYear.Items.Add(value);
				}
				this.pikExpMonth.Items.Add(i.ToString("00"));
			}
		}

		public void NextElementAction(object sender, EventArgs e){
			var TextEntry = sender as Views.Controls.ExtendedEntry;
			// Focus moves only on the Next return key, and the current entry is unfocused before
			// the target gets focus.
			if (TextEntry.ReturnButton == ReturnButtonType.Next) {
				if(TextEntry.NextElement.Substring(0,3) == "txt"){
					TextEntry.Unfocus();
					var TextEntry2 = this.FindByName<Views.Controls.ExtendedEntry>(TextEntry.NextElement);
					TextEntry2.Focus();
				}
				else{
					TextEntry.Unfocus();
					var Picker = this.FindByName<Views.Controls.ExtendedPicker>(TextEntry.NextElement);
					Picker.Focus();
				}

			}
		}
		 
		public void MaskField(object sender, TextChangedEventArgs e){
			var targetControl = sender as Views.Controls.ExtendedEntry;
						
			// Trims like OnTextChanged but against MaxLength, with no check that the limit is
			// positive.
			if(!string.IsNullOrEmpty(targetControl.Text) && targetControl.Text.Length > targetControl.MaxLength){

				targetControl.Text = targetControl.Text.Remove(targetControl.Text.Length-1);
			}
		}
	}
}
