/*
 * Provides a navigation bar with a row of progress dots that marks the current step. The
 * constructor picks one of two dot rows from the number of entries in
 * PlanHelper.Instance.PlanList. changeImage later darkens one dot in the row chosen by the same
 * count test, and Step triggers that repaint through its change callback and its setter. The back
 * button goes back, sets App.Master.IsPresented, or pops a modal page, and it never changes its
 * own icon.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;
using LanriZo.Data;
using System.Threading.Tasks;

namespace LanriZo.Views.Templates
{
    public partial class NavBarStepsTemplate : RelativeLayout
    {
		public static readonly BindableProperty TitleStringProperty = BindableProperty.Create ("Title", typeof(string), typeof(NavBarTemplate), String.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty MenuImageStringProperty = BindableProperty.Create ("MenuImage", typeof(string), typeof(NavBarTemplate), "backarrowIcon.png", BindingMode.TwoWay);
        public static readonly BindableProperty MenuButtonImageStringProperty = BindableProperty.Create ("MenuButtonImage", typeof(string), typeof(NavBarTemplate), "closeicon.png", BindingMode.TwoWay);
        public static readonly BindableProperty isModalBoolProperty = BindableProperty.Create ("isModal", typeof(bool), typeof(NavBarTemplate), false, BindingMode.TwoWay);
        public static readonly BindableProperty IsVisibleFirstButtonBoolProperty = BindableProperty.Create ("IsVisibleFirstButton", typeof(bool), typeof(NavBarTemplate), true, BindingMode.TwoWay);
        public static readonly BindableProperty IsVisibleSecondButtonBoolProperty = BindableProperty.Create ("IsVisibleSecondButton", typeof(bool), typeof(NavBarTemplate), false, BindingMode.TwoWay);
		public static readonly BindableProperty IsListBoolProperty = BindableProperty.Create ("IsList", typeof(bool), typeof(NavBarTemplate), false, BindingMode.TwoWay);
		public static readonly BindableProperty StepIntProperty = BindableProperty.Create ("Step", typeof(int), typeof(NavBarTemplate), 1, BindingMode.TwoWay,
			propertyChanged: (bindable, oldValue, newValue) => ((NavBarStepsTemplate)bindable).changeImage((int)newValue));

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

		public bool IsList{
			get { return (bool)GetValue (IsListBoolProperty); }
			set {
				SetValue (IsListBoolProperty, value);
				OnPropertyChanged("IsList");
			}
		}

		/// <summary>
		/// Any change of Step, through this property, a binding or a style, repaints the dots; this
		/// setter repaints them for an unchanged value too.
		/// </summary>
		public int Step{
			get { return (int)GetValue (StepIntProperty); }
			set {
				SetValue (StepIntProperty, value);

				changeImage(value);
			}
		}

        ICommand goBackAction;

        public ICommand goBackActionCommand
        {
            get
            {
                // While the field is null, each read builds a new Command; both commands run the
                // same handler.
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

        /// <summary>
        /// setNavBreadcrumb must follow InitializeComponent, which creates the rlySixFour and
        /// rlySixSteps elements it toggles. The constructor does not call changeImage, so code
        /// paints the dots only once Step is set.
        /// </summary>
        public NavBarStepsTemplate()
        {
            InitializeComponent();

			setNavBreadcrumb ();
        }

         /// <summary>
         /// Non-modal presses go back when MenuImage is exactly "backarrowIcon.png" and otherwise
         /// set App.Master.IsPresented. Modal presses pop from this control's Navigation. Nothing
         /// here changes MenuImage, so repeated presses take the same branch.
         /// </summary>
         async Task ExecuteGoBackActionCommand() 
        {
            if (!isModal) {
                if (MenuImage == "backarrowIcon.png")
                {
                    App.Master.GoBack(true);
                }
                else {
                    App.Master.IsPresented = true;
                }
            } else {
                await Navigation.PopModalAsync();
            }
        }

		/// <summary>
		/// Resets all nine dots to gray first, so at most one dot is dark after each call. With one
		/// plan, step 1 darkens imgFourSecond, steps 4 to 6 darken imgFourThird to imgFourFifth,
		/// and steps 2 or 3 leave every dot gray. Otherwise steps 1, 2, 4, 5 and 6 darken imgFirst,
		/// imgSecond, imgFourth, imgFifth and imgSixth, and step 3 leaves all gray. For example,
		/// two plans and step 5 darken only imgFifth. Steps outside 1 to 6 match no case.
		/// </summary>
		void changeImage(int step){
			string darkergraydot = "darkergraydot.png";
			string graydot = "graydot.png";

			imgFirst.Source = ImageSource.FromFile (graydot);
            imgSecond.Source = ImageSource.FromFile (graydot);
            imgFourth.Source = ImageSource.FromFile (graydot);
            imgFifth.Source = ImageSource.FromFile (graydot);
            imgSixth.Source = ImageSource.FromFile (graydot);

			imgFourSecond.Source = ImageSource.FromFile (graydot);
			imgFourThird.Source = ImageSource.FromFile (graydot);
            imgFourFourth.Source = ImageSource.FromFile (graydot);
            imgFourFifth.Source = ImageSource.FromFile(graydot);

			// The count is read on every call, and it must agree with the test in setNavBreadcrumb
			// for the darkened dot to sit in the visible row.
			if (LanriZo.Data.PlanHelper.Instance.PlanList.Count == 1) {
				switch (step) {
					case 1:
						imgFourSecond.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 2:
						break;
					case 3:
						break;
					case 4:
						imgFourThird.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 5:
						imgFourFourth.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 6:
						imgFourFifth.Source = ImageSource.FromFile (darkergraydot);
						break;
				}
			} else {
				switch (step) {
					case 1:
						imgFirst.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 2:
						imgSecond.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 3:
						break;
					case 4:
						imgFourth.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 5:
						imgFifth.Source = ImageSource.FromFile (darkergraydot);
						break;
					case 6:
						imgSixth.Source = ImageSource.FromFile (darkergraydot);
						break;
				}
			}
		}

		/// <summary>
		/// Shows exactly one row: the four-dot row when PlanList has one entry, and the six-step
		/// row for any other count, including zero.
		/// </summary>
		void setNavBreadcrumb(){
			if (LanriZo.Data.PlanHelper.Instance.PlanList.Count == 1) {
				rlySixFour.IsVisible = true;
				rlySixSteps.IsVisible = false;
			} else {
				rlySixFour.IsVisible = false;
				rlySixSteps.IsVisible = true;
			}
		}

        /// <summary>
        /// Goes back regardless of isModal or MenuImage, unlike the command handler.
        /// </summary>
        public void goBackViewAction (object sender, EventArgs e)
        {
            App.Master.GoBack(true);
        }
    }
}
