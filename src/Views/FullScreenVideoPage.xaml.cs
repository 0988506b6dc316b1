/*
 * Plays the overview video full screen, starting from the seek position passed in, with an exit
 * image in the top-right corner that calls App.goback. Subscribers receive "graphic" when the page
 * is built and "return" when it disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanriZo.Views.Controls;

namespace LanriZo.Views
{
	public partial class FullScreenVideoPage : ContentPage
	{
		ExtendedVideoPlayer videoView;
		/// <summary>
		/// Start position given by the caller; it is applied to the player when the page first
		/// appears.
		/// </summary>
		double seek;

		public FullScreenVideoPage (double seek)
		{
			this.seek = seek;
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);
			MessagingCenter.Send<FullScreenVideoPage> (this, "graphic");
		}

		protected override void OnAppearing(){
			// The player and its exit button are added once; appearing again keeps them.
			if (videoView != null)
				return;
			videoView = new ExtendedVideoPlayer ();
			videoView.setOntop = true;
			videoView.AutoPlay = true;
			videoView.FileSource = "netlawoverview";
			videoView.Seek = seek;
			videoView.AddVideoController = true;

			// The player fills the whole relative layout, from (0,0) to the parent's width and
			// height.
			rlyVideo.Children.Add(
				videoView,
				Constraint.Constant (0),
				Constraint.Constant (0),
				Constraint.RelativeToParent ((parent) => {
					return parent.Width;
				}),
				Constraint.RelativeToParent ((parent) => {
					return parent.Height;
				})
			);

			Image exitBut = new Image ();
			exitBut.Source = ImageSource.FromFile ("fullscreenexit.png");
			exitBut.Aspect = Aspect.AspectFit;
			exitBut.GestureRecognizers.Add (new TapGestureRecognizer { Command = new Command (App.goback) });
			rlyVideo.Children.Add (
				exitBut,
				Constraint.RelativeToParent ((parent) => {
					// A 40-unit button placed at width minus 50 leaves a 10-unit gap from the
					// right edge, and it sits 10 units from the top.
					return parent.Width - 50;
				}),
				Constraint.Constant (10),
				Constraint.Constant (40),
				Constraint.Constant (40)
			);
		}

		protected override void OnDisappearing(){
			MessagingCenter.Send<FullScreenVideoPage> (this, "return");
		}
	}
}
