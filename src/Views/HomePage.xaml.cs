/*
 * Home screen with an intro video and buttons that lead to registering a client, product info and
 * inviting a client. Static Home and current are set by the constructor, so the static
 * goToRegisterClient and playVideo need a constructed page. The video view and its placeholder
 * image are always switched together, one visible at a time. A currentVideoState of PLAY makes the
 * next appearance resume playback once.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LanriZo.Views.Controls;
using LanriZo.Views.Templates;

using LanriZo.Plumbing;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using LanriZo.Data;

using LanriZo.Plumbing.DependendyStructs;

namespace LanriZo.Views
{
    public partial class HomePage : ContentPage
    {
        public static HomePage Home { get; set; }
        public static VideoState currentVideoState {get;set;}

        public static NavBarTemplate current { get; private set; }

        public HomePage()
        {
            // Any exception during construction is swallowed; if InitializeComponent throws, Home
            // and current are never assigned.
            try
            {
                InitializeComponent();
                Home = this;

                this.header.Title = " ";

                NavigationPage.SetHasNavigationBar(this, false);
                HomePage.current = header;
            }
            catch (Exception)
            {
            }
        }

        #region Commands 

        public void goToRegisterClient(object sender, EventArgs e)
        {
            goToRegisterClient();
        }

        public static async void goToRegisterClient()
        {
            try
            {
                // The master menu gesture stays off while the contact page is open; OnAppearing
                // turns it back on.
                App.Master.IsGestureEnabled = false;

                var viewModel = Initializer.Instance.Container.Resolve<IContactViewModel>();
                viewModel.Clear();

                ContactAddPage contactAdd;

                // Plans are fetched only once. Loading stays visible if getPlanList returns false.
                if (PlanHelper.Instance.PlanList == null)
                {
                    Home.Loading.IsVisible = true;
                    Home.Loading.IsVisible = !await PlanHelper.Instance.getPlanList();
                }


                contactAdd = new ContactAddPage(viewModel);


                AnalyticTracker.TrackEvent(AnalyticEvents.RegisterClient);

                // The contact page's static header is switched to a back arrow before the push.
                ContactAddPage.CurrentHeader.MenuImage = "backarrowIcon.png";
                await App.Master.Detail.Navigation.PushAsync(contactAdd, true);
            }
            catch (Exception)
            {
                // The home page is usable again, and the user is told.
                Home.Loading.IsVisible = false;
                App.Master.IsGestureEnabled = true;
                await Home.DisplayAlert("Alert", "An error occurred, please try later.", "Ok");
            }

        }

        /// <summary>
        /// Toggles inline playback. Pausing brings the placeholder back, and playing always
        /// restarts from position 0.
        /// </summary>
        public void playVideo(object sender, EventArgs e)
        {
            if (this.viewVideo.PlayerAction == VideoState.PLAY)
            {
                placeHolder.IsVisible = true;
                viewVideo.IsVisible = false;
                this.viewVideo.PlayerAction = VideoState.PAUSE;
            }
            else
            {
                placeHolder.IsVisible = false;
                viewVideo.IsVisible = true;

                viewVideo.Seek = 0;
                this.viewVideo.PlayerAction = VideoState.PLAY;
            }
        }

		public async void goToProductInfo(object sender, EventArgs e){
            try
            {
                if (PlanHelper.Instance.PlanList == null)
                {
                    Loading.IsVisible = true;
                    Loading.IsVisible = !await PlanHelper.Instance.getPlanList();
                }

                // With exactly one plan its benefits open modally. Otherwise the overview page is
                // pushed. If the list is still null after loading, reading Count throws and the
                // catch shows the alert.
                if (PlanHelper.Instance.PlanList.Count == 1)
                {
                    await this.Navigation.PushModalAsync(new BenefitsPage(PlanHelper.Instance.PlanList.FirstOrDefault()));
                }
                else
                {
                    PlanOverviewPage overview = new PlanOverviewPage(Initializer.Instance.Container.Resolve<IPlansViewModel>()) ;
                    await App.Master.Detail.Navigation.PushAsync(overview, true);
                }
            }
            catch (Exception)
            {

                Loading.IsVisible = false;
                await DisplayAlert("Alert", "An error occurred, please try later.", "Ok");
            }
		}

        public async void goToInviteClient(object sender, EventArgs e)
        {
            try
            {
                SendInvitationPage send = new SendInvitationPage();
                await App.Master.Detail.Navigation.PushAsync(send, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts playback from wherever the player is, without resetting the seek.
        /// </summary>
        public static  void playVideo()
        {
            Home.placeHolder.IsVisible = false;
            Home.viewVideo.IsVisible = true;
            Home.viewVideo.PlayerAction = VideoState.PLAY;
        }

        #endregion

        #region Override 

        protected override void OnAppearing()
        {
            App.Master.IsGestureEnabled = true;
            //Manage when coming from FullScreen
            if (Device.OS == TargetPlatform.iOS)
            {
                // Coming back from iOS full screen only clears the flag and leaves the player as
                // it was.
                if (this.viewVideo.FullScreen == true)
                {
                    this.viewVideo.FullScreen = false;                    
                    return;
                }
            }
            // A requested PLAY is honoured once and then reset to STOP, so later appearances show
            // the paused placeholder.
            if (HomePage.currentVideoState == VideoState.PLAY)
            {
                placeHolder.IsVisible = false;
                Home.viewVideo.IsVisible = true;
                this.viewVideo.PlayerAction = VideoState.PLAY;

                HomePage.currentVideoState = VideoState.STOP;
            }
            else
            {
                placeHolder.IsVisible = true;
                viewVideo.IsVisible = false;
                this.viewVideo.PlayerAction = VideoState.PAUSE;
            }
        }
        protected override void OnDisappearing()
        {
            if (this.viewVideo.PlayerAction == VideoState.PLAY)
            {
                // While the iOS full screen flag is set, playback is not paused.
                if (Device.OS == TargetPlatform.iOS)
                {
                    if (this.viewVideo.FullScreen == true)
                    {
                        return;
                    }
                }
                placeHolder.IsVisible = true;
                viewVideo.IsVisible = false;
                this.viewVideo.PlayerAction = VideoState.PAUSE;
            }

        }

        #endregion

        #region Mediabutton 

        public void playButton(object sender, EventArgs e)
        {
            if(this.viewVideo.PlayerAction == VideoState.PLAY)
            {
                imgPlay.Source = ImageSource.FromFile("play.png");
                this.viewVideo.PlayerAction = VideoState.PAUSE;                
            }else
            {
                imgPlay.Source = ImageSource.FromFile("pause.png");
                this.viewVideo.PlayerAction = VideoState.PLAY;
            }
        }
        public async void FullScreenButton(object sender, EventArgs e)
        {

			// On Android, full screen is a separate page. The inline video pauses, and the new
			// page starts at the same Seek value. Nothing happens if the video is not playing.
			if (Device.OS == TargetPlatform.Android)
			{
				if (this.viewVideo.PlayerAction == VideoState.PLAY)
				{
					imgPlay.Source = ImageSource.FromFile("play.png");
					this.viewVideo.PlayerAction = VideoState.PAUSE;

					await App.Master.Detail.Navigation.PushAsync(new FullScreenVideoPage(this.viewVideo.Seek));
				}
			} else {
				if (this.viewVideo.PlayerAction == VideoState.PLAY) 
				{                    
					// On iOS the player itself goes full screen through its flag, and only while
					// playing.
					this.viewVideo.FullScreen = true;
				}
			}


        }
		public void ShowControls(object sender, EventArgs e){
            // Toggles the visibility of the media controls overlay.
            if(this.rlyControls.IsVisible)
            {
                this.rlyControls.IsVisible = false;
            }else
            {
                rlyControls.IsVisible = true;
            }			
		}

        #endregion

    }
}
