/*
 * Shared code-behind for form pages. It exposes bindable header text, lower text, image and button
 * settings, and counts how many entries hold text. The action button is enabled only when that
 * count equals Requre. Entry event handlers drive floating labels, a dashed phone mask, a
 * five-character limit and moving focus on Next. ButtonActionCommand forwards to the protected
 * ActionCommand, which a derived page sets, and does so only while ButtonEnable is true.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.ViewModels;
using LanriZo.Views.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanriZo.Views.BaseControls
{
    public partial class OutsideControllerBasePage : ContentPage
    {
        public static readonly BindableProperty HeaderTextProperty =
            BindableProperty.Create("HeaderText", typeof(string),
                typeof(OutsideControllerBasePage), string.Empty);

        public static readonly BindableProperty LowerTextProperty =
            BindableProperty.Create("LowerText", typeof(string), typeof(OutsideControllerBasePage), string.Empty);

        public static readonly BindableProperty ButtonTextProperty =
            BindableProperty.Create("ButtonText", typeof(string), typeof(OutsideControllerBasePage), "Next >");

        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("ImageSource",
            typeof(ImageSource), typeof(OutsideControllerBasePage), ImageSource.FromFile("group1.png"));

        public static readonly BindableProperty ButtonActionCommandProperty = BindableProperty.Create(
            "ButtonActionCommand", typeof(ICommand), typeof(OutsideControllerBasePage), null);

        public static readonly BindableProperty ButtonEnableProperty =
            BindableProperty.Create("ButtonEnable",
                typeof(bool), typeof(OutsideControllerBasePage), false);

        public static readonly BindableProperty IsLoadingProperty =
            BindableProperty.Create("IsLoading",
                typeof(bool), typeof(OutsideControllerBasePage), false);

        /// <summary>
        /// The default 0.2 matches the value the ButtonEnable setter picks for false.
        /// </summary>
        public static readonly BindableProperty DisableValueProperty =
            BindableProperty.Create("DisableValue",
                typeof(double), typeof(OutsideControllerBasePage), 0.2);

        /// <summary>
        /// Number of entries that must hold text before the button enables. It stays 0 unless a
        /// derived page sets it, and at 0 the button never enables.
        /// </summary>
        protected int Requre;
        /// <summary>
        /// Count of entries currently holding text. Each entry's own Filled flag keeps any one
        /// entry from being counted twice.
        /// </summary>
        private int Filled;

        /// <summary>
        /// Last text or digit string seen by MaskField. A single value is shared by every entry
        /// that uses that handler.
        /// </summary>
        private string currentPhone = "";

        public Page NextFormularyPage;

        public double DisableValue
        {
            get { return (double)GetValue(DisableValueProperty); }
            set { SetValue(DisableValueProperty, value); }
        }

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        public string LowerText
        {
            get { return (string)GetValue(LowerTextProperty); }
            set { SetValue(LowerTextProperty, value); }
        }

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        public bool ButtonEnable
        {
            get
            {
                return (bool)GetValue(ButtonEnableProperty);
            }
            set
            {
                // Only assignments through this property update DisableValue. A binding that
                // writes ButtonEnableProperty directly skips this setter.
                if (value)
                    DisableValue = 0.4;
                else
                    DisableValue = 0.2;
                SetValue(ButtonEnableProperty, value);
            }
        }

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public ICommand ButtonActionCommand
        {
            get { return (ICommand)GetValue(ButtonActionCommandProperty); }
            set { SetValue(ButtonActionCommandProperty, value); }
        }

        public OutsideControllerBasePage()
        {
            InitializeComponent();


            // The command always calls NextAction, and NextAction decides whether anything runs.
            ButtonActionCommand = new Command(current => NextAction(current));
        }


        public OutsideControllerBasePage(object bindingContext)
        {
            // BindingContext is set before InitializeComponent, so XAML bindings resolve against
            // it as soon as the elements are built.
            BindingContext = bindingContext;
            InitializeComponent();
            ButtonActionCommand = new Command(current => NextAction(current));
        }

        public void NextElementAction(object sender, EventArgs e)
        {
            var item = sender as ExtendedEntry;
            // When the entry's return key is Next, focus moves to the ExtendedEntry on this page
            // named by NextElement.
            if (item.ReturnButton == ReturnButtonType.Next)
            {
                this.FindByName<ExtendedEntry>(item.NextElement).Focus();
            }
        }

        public async void showLabel(object sender, EventArgs e)
        {
            ExtendedEntry textentry = sender as ExtendedEntry;
            // The floating label is found by the name "lbl" plus ItemName. For example, ItemName
            // "Email" gives "lblEmail".
            Label labelItem = this.FindByName<Label>("lbl" + textentry.ItemName);
            // IsFocused is read 100 ms after the event, not at the moment it fires.
            await Task.Delay(100);
            if (textentry.IsFocused)
            {

                labelItem.TextColor = Color.White;
                textentry.TextColor = Color.White;
                textentry.PlaceholderColor = Color.White;
                // While focused, the placeholder is cleared and the label fades in over 750 ms. On
                // Android the keyboard is shown explicitly.
                textentry.Placeholder = "";
                labelItem.IsVisible = true;
                Fade(labelItem, 1);
                if (Device.OS == TargetPlatform.Android)
                    textentry.ShowKeyboard();
            }
            else
            {
                labelItem.TextColor = Color.White;
                // When focus leaves, the label text is reset to HolderTextConstant. If the entry
                // is empty, the label fades out and its text becomes the placeholder again.
                labelItem.Text = textentry.HolderTextConstant;
                if (string.IsNullOrEmpty(textentry.Text))
                {
                    Fade(labelItem, 0);

                    textentry.Placeholder = labelItem.Text;
                }
            }
        }

        /// <summary>
        /// Fade to opacity op over 750 ms. Callers do not wait for it to finish.
        /// </summary>
        private async void Fade(Label item, int op)
        {
            await item.FadeTo(op, 750, Easing.Linear);
        }

        public async void MaskField(object sender, TextChangedEventArgs e)
        {
            var entry = sender as ExtendedEntry;
            // An entry is counted once when it gains text and uncounted once when it empties. This
            // runs before the length cap and mask below, so it sees the text as typed.
            if (!string.IsNullOrEmpty(entry.Text))
            {
                if (!entry.Filled)
                {
                    Filled++;
                }
                entry.Filled = true;
            }
            else
            {
                if (entry.Filled)
                {
                    Filled--;
                }
                entry.Filled = false;
            }

            // Requre 3 with Filled 2 keeps the button off, and Filled reaching 3 turns it on.
            if (Requre > 0 && Filled == Requre)
            {
                ButtonEnable = true;
            }
            else
            {
                ButtonEnable = false;
            }

            Label lbl = this.FindByName<Label>("lbl" + entry.ItemName);
            // An entry that gains text while unfocused hides its placeholder and shows its label.
            if (!entry.IsFocused && !string.IsNullOrEmpty(entry.Placeholder) && !string.IsNullOrEmpty(entry.Text))
            {
                entry.Placeholder = "";
                lbl.IsVisible = true;
                await lbl.FadeTo(1, 750, Easing.Linear);
            }

            // Text longer than 12 characters, the length of "555-123-4567", loses its last
            // character. Setting Text raises TextChanged again and re-enters this handler.
            if (!string.IsNullOrEmpty(entry.Text) && entry.Text.Length > 12)
            {
                currentPhone = entry.Text;
                currentPhone = currentPhone.Remove(currentPhone.Length - 1);
                entry.Text = currentPhone;
            }

            // Reformats only when the digit count grew. On deletion it just records the shorter
            // digit string and leaves the text as it is.
            if (!string.IsNullOrEmpty(entry.Text) && currentPhone != entry.Text)
            {
                var regex = new Regex(@"[^\d]");
                var digits = regex.Replace(entry.Text, "");

                if (digits.Length > currentPhone.Length)
                {
                    currentPhone = digits;
                    if (currentPhone.Length >= 6)
                    {
                        // Digits "5551234567" become "555-123-4567". With exactly six digits,
                        // Substring(6) is empty, so "555123" becomes "555-123-".
                        currentPhone = string.Format("{0}-{1}-{2}", currentPhone.Substring(0, 3),
                            currentPhone.Substring(3, 3),
                            currentPhone.Substring(6));
                        entry.Text = currentPhone;
                    }
                }
                else
                    currentPhone = digits;
            }
        }

        /// <summary>
        /// Same required-entry counting as MaskField, without any formatting.
        /// </summary>
        public void txtTracking_TextChanged(object sender, TextChangedEventArgs e)
        {
            var item = sender as ExtendedEntry;
            if (!string.IsNullOrEmpty(item.Text))
            {
                if (!item.Filled)
                    Filled++;
                item.Filled = true;
            }
            else
            {
                if (item.Filled)
                    Filled--;
                item.Filled = false;
            }
            if (Requre > 0 && Filled == Requre)
                ButtonEnable = true;
            else
                ButtonEnable = false;
        }

        /// <summary>
        /// Counts like MaskField, then drops the last character of text over five characters, so
        /// "123456" becomes "12345". The count runs before the cut.
        /// </summary>
        public void txtLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            var item = sender as ExtendedEntry;
            if (!string.IsNullOrEmpty(item.Text))
            {
                if (!item.Filled)
                    Filled++;
                item.Filled = true;
            }
            else
            {
                if (item.Filled)
                    Filled--;
                item.Filled = false;
            }
            if (Requre > 0 && Filled == Requre)
                ButtonEnable = true;
            else
                ButtonEnable = false;

            if (!string.IsNullOrEmpty(item.Text) && item.Text.Length > 5)
            {
                item.Text = item.Text.Remove(item.Text.Length - 1);
            }
        }

        /// <summary>
        /// Passes the command parameter to ActionCommand only while the button is enabled. If
        /// ActionCommand was never set, nothing runs.
        /// </summary>
        private async void NextAction(object sender)
        {
            if (ButtonEnable && ActionCommand != null)
            {
                ActionCommand.Execute(sender);
            }
        }

        /// <summary>
        /// Work that the action button performs, set by a derived page.
        /// </summary>
        protected ICommand ActionCommand;

        public void GestureFrema_SwipeRight(object sender, EventArgs e)
        {
            // A page that sets App.disableGesture (the last registration step) blocks the swipe back.
            if (!App.disableGesture)
                App.Master.GoBack(true);
        }

        protected override void OnAppearing()
        {
            // Turns off App.Master's gesture while this page shows, and nothing in this class
            // turns it back on.
            App.Master.IsGestureEnabled = false;
        }

        protected override void OnDisappearing()
        {
        }

    }
}
