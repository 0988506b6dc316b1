/*
 * Code-behind for a profile creation form whose button shows a success modal and, once the modal
 * reports back, returns to the root of the detail navigation stack. The link is MessagingCenter:
 * the constructor subscribes to the "CreateProfile" message from SuccessMessageModalPage before
 * createAction can open the modal. The other handlers fade floating labels in and out for entries
 * and pickers, and setLayout fills the pickers.
 */
using System;
using Xamarin.Forms;
using LanriZo.Plumbing;
using LanriZo.Views.Controls;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.ViewModels.Contracts;
using LanriZo.ViewModels;
using Xamarin.Forms.Xaml;

namespace LanriZo.Views
{
	public partial class CreateProfilePage: ContentPage
	{
		public CreateProfilePage()
		{
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            setLayout();
            //Agregamos el listener para detectar cuando se oprime el boton desde la modal
            MessagingCenter.Subscribe<SuccessMessageModalPage, bool>(this, "CreateProfile", async (senderObj, arg) =>
            {
                if (arg)
                {
                    // Unsubscribing before navigating keeps a later message from popping the stack
                    // again.
                    MessagingCenter.Unsubscribe<SuccessMessageModalPage, bool>(this, "CreateProfile");
                    await ((NavigationPage)App.Master.Detail).PopToRootAsync();
                }
            });
		}

        public async void createAction(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new SuccessMessageModalPage("Your new profile has been created!"));
        }

        public async void showLabel(object sender, EventArgs e)
        {
            var textentry = sender as ExtendedEntry;
            var labelItem = this.FindByName<Label>("lbl" + textentry.ItemName);
            if (textentry.IsFocused)
            {
                textentry.Placeholder = "";
                labelItem.IsVisible = true;
                await labelItem.FadeTo(1, 750);
            }
            else
            {
                // When focus leaves an empty entry, the label fades out, is then hidden, and its
                // text returns as the placeholder.
                if (string.IsNullOrEmpty(textentry.Text))
                {
                    await labelItem.FadeTo(0, 750);
                    labelItem.IsVisible = false;
                    textentry.Placeholder = labelItem.Text;
                }
            }
        }

        public async void PkshowLabel(object sender, EventArgs e)
        {
            var PickerEntry = sender as ExtendedPicker;
            var labelItem = this.FindByName<Label>("lbl" + PickerEntry.ItemName);
            // Index 0 and -1 both count as no choice; for pikCity, index 0 is the blank item added
            // in setLayout. Either case resets the picker to -1 and hides the label.
            if (PickerEntry.SelectedIndex != 0 && PickerEntry.SelectedIndex != -1)
            {
                labelItem.IsVisible = true;
                await labelItem.FadeTo(1, 750);
            }
            else
            {
                PickerEntry.SelectedIndex = -1;
                await labelItem.FadeTo(0, 750);
                labelItem.IsVisible = false;
            }
        }

        private void setLayout()
        {
            // The blank first city lets PkshowLabel treat index 0 as no choice. States are added
            // in the order of StateHelper's list.
            pikCity.Items.Add("");
            foreach (State Item in StateHelper.Instance.StatesList)
            {
                pikState.Items.Add(Item.Name);
            }
        }
	}
}
