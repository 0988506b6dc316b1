/*
 * Provides a navigation bar whose first button goes back, opens the menu, or closes a modal page,
 * depending on its bindable state. Every state value is a two-way bindable property behind a CLR
 * wrapper. Both commands run ExecuteGoBackActionCommand, which branches on isModal and on the
 * exact MenuImage name. Opening the menu switches MenuImage to a rotated icon, and returnMenu
 * later sets the plain menu icon.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;
using System.Threading.Tasks;

namespace LanriZo.Views.Templates
{
    public partial class NavBarSimpleTemplate : RelativeLayout
    {
		public static readonly BindableProperty TitleStringProperty = BindableProperty.Create ("Title", typeof(string), typeof(NavBarTemplate), String.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty MenuImageStringProperty = BindableProperty.Create ("MenuImage", typeof(string), typeof(NavBarTemplate), "backarrowIcon.png", BindingMode.TwoWay);
        public static readonly BindableProperty MenuButtonImageStringProperty = BindableProperty.Create ("MenuButtonImage", typeof(string), typeof(NavBarTemplate), "closeicon.png", BindingMode.TwoWay);
        public static readonly BindableProperty isModalBoolProperty = BindableProperty.Create ("isModal", typeof(bool), typeof(NavBarTemplate), false, BindingMode.TwoWay);
        public static readonly BindableProperty IsVisibleFirstButtonBoolProperty = BindableProperty.Create ("IsVisibleFirstButton", typeof(bool), typeof(NavBarTemplate), true, BindingMode.TwoWay);
        public static readonly BindableProperty IsVisibleSecondButtonBoolProperty = BindableProperty.Create ("IsVisibleSecondButton", typeof(bool), typeof(NavBarTemplate), false, BindingMode.TwoWay);
		public static readonly BindableProperty IsListBoolProperty = BindableProperty.Create ("IsList", typeof(bool), typeof(NavBarTemplate), false, BindingMode.TwoWay);
		/// <summary>
		/// Same BindableProperty object as TitleStringProperty, so a binding through either field
		/// reads and writes one value.
		/// </summary>
		public static readonly BindableProperty TitleProperty = TitleStringProperty;

		/// <summary>
		/// Raised when the first button is pressed, beside its command.
		/// </summary>
		public event EventHandler Action;

		/// <summary>
		/// Alias for MenuImage, so setting Image also changes which branch
		/// ExecuteGoBackActionCommand takes.
		/// </summary>
		public string Image{
			get { return MenuImage; }
			set { MenuImage = value; }
		}

		public bool ShowBack{
			get { return IsVisibleFirstButton; }
			set { IsVisibleFirstButton = value; }
		}

        public bool IsList{
			get { return (bool)GetValue (IsListBoolProperty); }
			set {
				SetValue (IsListBoolProperty, value);
				OnPropertyChanged("IsList");
			}
		}

        /// <summary>
        /// The explicit OnPropertyChanged raises a notification even when SetValue stores an
        /// unchanged value; the setters below follow the same pattern.
        /// </summary>
        public string Title{
			get { return (string)GetValue (TitleStringProperty); }
			set {
				SetValue (TitleStringProperty, value);
				OnPropertyChanged("Title");
			}
		}

        public string MenuImage{
			get { return (string)GetValue (MenuImageStringProperty); }
			set {
				SetValue (MenuImageStringProperty, value);
				OnPropertyChanged("MenuImage");
			}
		}

		public string MenuButtonImage{
			get { return (string)GetValue (MenuButtonImageStringProperty); }
			set {
				SetValue (MenuButtonImageStringProperty, value);
				OnPropertyChanged("MenuButtonImage");
			}
		}

		public bool isModal{
			get { return (bool)GetValue (isModalBoolProperty); }
			set {
				SetValue (isModalBoolProperty, value);
				OnPropertyChanged("isModal");
			}
		}

        public bool IsVisibleFirstButton{
			get { return (bool)GetValue (IsVisibleFirstButtonBoolProperty); }
			set {
				SetValue (IsVisibleFirstButtonBoolProperty, value);
				OnPropertyChanged("IsVisibleFirstButton");
			}
		}

		public bool IsVisibleSecondButton{
			get { return (bool)GetValue (IsVisibleSecondButtonBoolProperty); }
			set {
				SetValue (IsVisibleSecondButtonBoolProperty, value);
				OnPropertyChanged("IsVisibleSecondButton");
			}
		}

        ICommand goBackAction;

        public ICommand goBackActionCommand
        {
            get
            {
                // While the backing field is null, each read builds a new Command that runs
                // ExecuteGoBackActionCommand; the second button's command runs the same handler.
                return goBackAction ?? new Command(async () => { await ExecuteGoBackActionCommand(); });
            }
        }

        ICommand goBackSecondButton;

        public ICommand goBackSecondButtonCommand
        {
            get
            {
                return goBackSecondButton ?? new Command(async () => { await ExecuteGoBackActionCommand(); });
            }
        }

        public NavBarSimpleTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the click on to Action subscribers with this control as sender; with none
        /// attached it does nothing.
        /// </summary>
        void firstButtonClicked(object sender, EventArgs e)
        {
            Action?.Invoke(this, e);
        }

        /// <summary>
        /// Example: with isModal false and MenuImage "backarrowIcon.png", a press calls
        /// App.Master.GoBack(true); with "menuicon.png" it sets IsPresented instead. Any image name
        /// other than the exact back-arrow name counts as menu mode.
        /// </summary>
        async Task ExecuteGoBackActionCommand()
        {
            if(!isModal) {
                if(MenuImage=="backarrowIcon.png"){
                    App.Master.GoBack(true);
                } else { 
                    App.Master.IsPresented = true;

                    // From here on, MenuImage no longer equals the back-arrow name, so further
                    // presses keep taking this branch.
                    MenuImage = "rotatemenu.png";
                    // Only on Android is the first button hidden and the second shown with the
                    // same rotated icon.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        IsVisibleSecondButton = true;
                        IsVisibleFirstButton = false;
                        MenuButtonImage = "rotatemenu.png";
                    }
                }
            }else {
                await Navigation.PopModalAsync();
            }

        }

		/// <summary>
		/// Sets the plain menu icon again and, on Android, shows the first button and hides the
		/// second, undoing the swap above. It does not restore the back arrow.
		/// </summary>
		public void returnMenu(){
			MenuImage = "menuicon.png";
			if (Device.OS == TargetPlatform.Android) {
				IsVisibleSecondButton = false;
				IsVisibleFirstButton = true;
			}
		}
    }
}
