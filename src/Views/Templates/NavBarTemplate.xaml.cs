/*
 * Provides a plain navigation bar with a title and a menu button. The button sets
 * App.Master.IsPresented and rotates its icon, and returnMenu restores the plain icon and, on
 * Android, the original image view.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using LanriZo.Data;

namespace LanriZo.Views.Templates
{
    public partial class NavBarTemplate : RelativeLayout
    {
		public static readonly BindableProperty TitleStringProperty = BindableProperty.Create ("Title", typeof(string), typeof(NavBarTemplate), String.Empty, BindingMode.TwoWay);

        public string Title{
			get { return (string)GetValue (TitleStringProperty); }
			set {
				SetValue (TitleStringProperty, value);
				OnPropertyChanged("Title");
			}
		}

        ICommand openMenuCommand;

        public ICommand OpenMenuCommand
        {
            get
            {
                return openMenuCommand ?? new Command(async () => { await ExecuteOpenMenuCommand(); });
            }
        }

        public NavBarTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Contains no await, so it completes synchronously; unlike OpenMenu, it leaves imgMenu
        /// unchanged.
        /// </summary>
        async Task ExecuteOpenMenuCommand() 
        {
            App.Master.IsPresented = true;
        }

		public void OpenMenu(object sender, EventArgs e) 
		{
			App.Master.IsPresented = true;
			imgMenu.Source = "rotatemenu.png";
			// On Android the rotated state is shown through imgMenuLeft instead; returnMenu
			// reverses this.
			if(Device.OS == TargetPlatform.Android){
				imgMenu.IsVisible = false;
				imgMenuLeft.IsVisible = true;
			}
		}

		public void returnMenu(){
			imgMenu.Source = "menuicon.png";
			if(Device.OS == TargetPlatform.Android){
				imgMenu.IsVisible = true;
				imgMenuLeft.IsVisible = false;
			}
		}
    }
}
