/*
 * A three-step walkthrough in which each page instance shows one step, chosen by the number passed
 * to its constructor. The constructor calls layout, which picks that step's title, text and icon
 * and hands them to generateGestureFrames. generateGestureFrames builds a full-size frame in
 * lyoSlider and calls changeSelected to darken the matching dot of the three-dot indicator. The
 * next-step handler pushes a new page for the following step onto the master detail navigation
 * stack, or goes home after the last step. Back always returns home instead of popping.
 */
namespace LanriZo.Views
{
    using global::LanriZo.ViewModels;
    using global::LanriZo.Views;
    using global::LanriZo.Views.Controls;
    using global::LanriZo.Views.Templates;

    using global::System;
    using global::System.Collections.Generic;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using global::System.Threading.Tasks;
    using global::System.Threading;

    public partial class WalkthroughPage : ContentPage
    {
        /// <summary>
        /// The step number, 1 to 3, shown by this page. It is read by goToNextStep.
        /// </summary>
        private int current = 1;
        private List<FrameElement> WalkList;
        private Task currentData;
        private CancellationTokenSource tokenSource;
        private CancellationToken cancelToken;

        public WalkthroughPage(int i)
        {
            InitializeComponent();
            
            // The navigation bar is hidden, so back handling relies on OnBackButtonPressed.
            NavigationPage.SetHasNavigationBar(this, false);
            current = i;
            layout(i);
        }

        public void layout(int i)
        {
            WalkList = new List<FrameElement>();
                
            // Only 1, 2 and 3 have content; any other value adds no frame and leaves the dots
            // unchanged.
            switch (i)
            {
                case 1:
                    generateGestureFrames("Build your business","Refer NorveTix to your clients.\nNo license required.","cellphoneicon.png",i,true);
                    break;
                case 2:
                    generateGestureFrames("Integrated Marketing","Marketing tools built in.\nWatch the video, take a quiz!","movieicon.png",i,true);
                    break;
                case 3:
                    generateGestureFrames("Legacy Planning","Take care of tomorrow today.\nHelp your clients and their\nfamilies protect their legacy.","groupicon.png",i,true);
                    break;
            }
        }

        /// <summary>
        /// i is only used to mark the indicator dot. Title, text and logo fill the labels and icon,
        /// and isVisible sets the frame's starting visibility.
        /// </summary>
        private void generateGestureFrames(string Title, string text, string logo,int i,bool isVisible = false)
        {
            var frame = new GestureFrame();
            var subLay = new RelativeLayout();
            var lblTitle = new Label { Text=Title,
                FontFamily = "Karla-Bold",
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                FontSize = 18,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            var lblText = new Label
            {
                Text = text,
                FontFamily = "Karla-Regular",
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center
            };

            var imgOuter = new Image() { Source = ImageSource.FromFile("outerborder.png"), Aspect = Aspect.AspectFit };
            var imgLogo = new Image
            {
                Source = ImageSource.FromFile(logo)
            };
            var imgInner = new Image
            {
                BackgroundColor = Color.Gray,
                Opacity = 0.2
            };

            // Passing true darkens the dot for this step, e.g. step 2 darkens imgSecond.
            changeSelected(i, true);

            subLay.Children.Add(lblTitle, Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent((Parent) => { return Parent.Width; }));
            subLay.Children.Add(lblText, Constraint.Constant(0), Constraint.Constant(50), Constraint.RelativeToParent((Parent) => { return Parent.Width; }));
            // An x of 15% and a width of 70% centre the border horizontally.
            subLay.Children.Add(imgOuter, Constraint.RelativeToParent((Parent) => { return Parent.Width * 0.15; }), Constraint.RelativeToParent((Parent) => { return Parent.Height * 0.3; }), Constraint.RelativeToParent((Parent) => { return Parent.Width * 0.7; }), Constraint.RelativeToParent((Parent) => { return Parent.Height * 0.9; }));
            subLay.Children.Add(imgLogo, Constraint.Constant(0), Constraint.RelativeToParent((Parent) => { return Parent.Height * 0.5; }), Constraint.RelativeToParent((Parent) => { return Parent.Width; }));
            // The inner box is also centred: for a width of 400, x = 110 and width = 180, which
            // spans 110 to 290 around 200.
            subLay.Children.Add(imgInner, Constraint.RelativeToParent((Parent) => { return (Parent.Width * 0.3) - 10; }), Constraint.RelativeToParent((Parent) => { return Parent.Height * 0.4; }), Constraint.RelativeToParent((Parent) => { return (Parent.Width * 0.4) + 20; }), Constraint.RelativeToParent((Parent) => { return Parent.Height * 0.9; }));

            frame.Content = subLay;
            frame.IsVisible = isVisible;
            // Each frame fills the whole of lyoSlider, from (0,0) to its full width and height.
            lyoSlider.Children.Add(frame, Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent((Parent) => { return Parent.Width; }), Constraint.RelativeToParent((Parent) => { return Parent.Height; }));
        }

        /// <summary>
        /// Resets all three dots to gray first, so only the dot chosen below stays dark.
        /// </summary>
        public void changeSelected(int pos,bool left = true)
        {
            imgFirst.Source = ImageSource.FromFile("graydot.png");
            imgSecond.Source = ImageSource.FromFile("graydot.png");
            imgThird.Source = ImageSource.FromFile("graydot.png");

            // With left, the dot at pos is darkened. Otherwise the dot before pos is darkened,
            // wrapping from 1 to 3: for example, pos 1 darkens imgThird and pos 2 darkens
            // imgFirst.
            if (left)
            {
                switch (pos)
                {
                    case 1:
                        imgFirst.Source = ImageSource.FromFile("darkergraydot.png");
                        break;
                    case 2:
                        imgSecond.Source = ImageSource.FromFile("darkergraydot.png");
                        break;
                    case 3:
                        imgThird.Source = ImageSource.FromFile("darkergraydot.png");
                        break;
                }
            } else
            {
                switch (pos)
                {
                    case 1:
                        imgFirst.Source = ImageSource.FromFile("graydot.png");
                        imgThird.Source = ImageSource.FromFile("darkergraydot.png");
                        break;
                    case 2:
                        imgSecond.Source = ImageSource.FromFile("graydot.png");
                        imgFirst.Source = ImageSource.FromFile("darkergraydot.png");
                        break;
                    case 3:
                        imgThird.Source = ImageSource.FromFile("graydot.png");
                        imgSecond.Source = ImageSource.FromFile("darkergraydot.png");
                        break;
                }
            }
        }
        public async void goToNextStep(object sender, EventArgs e)
        {
            WalkthroughPage page;

            // On step 1 this builds page 2, and on step 2 it builds page 3; current is not changed
            // in these cases.
            switch (current)
            {
                case 1:
                    page = new WalkthroughPage(2);
                    break;
                case 2:
                    page = new WalkthroughPage(3);
                    break;
                default:
                    page = new WalkthroughPage(current++);
                    break;
            }
            // Steps 1 and 2 push the next page onto the detail NavigationPage. On step 3 the
            // default branch raises current to 4, so this test fails and the user is sent home.
            if (current < 3)
            {
                // This cast assumes App.Master.Detail is a NavigationPage.
                await ((NavigationPage)App.Master.Detail).PushAsync(page);
            }
            else
            {
                App.Master.GoHome();
            }
        }

        protected override async void OnAppearing()
        {
        }

        protected override void OnDisappearing()
        {
        }

        /// <summary>
        /// Returning true consumes the back press, so the page is not popped; going home replaces
        /// it.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            App.Master.GoHome();
            return true;
        }

    }
}
