/*
 * Checks the home page's video player, the menu pages, the menu's copy, dial and version items,
 * and deep links, all through the shared phone. Player reads the PlayerAction of whichever
 * viewVideo control the phone finds at that moment. The deep-link test shows a link opened before
 * login is held until the login finishes.
 */
using System.Linq;
using LanriZo.DeviceStandIn;
using LanriZo.Plumbing;
using LanriZo.Views.Controls;
using Xamarin.Forms;
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class MenuTests
    {
        readonly AppFixture app;

        public MenuTests(AppFixture app)
        {
            this.app = app;
        }

        VideoState Player() => ((ExtendedVideoPlayer)app.Phone.Find("viewVideo")).PlayerAction;

        [Fact]
        public void HomeVideoPlaysPausesGoesFullScreenAndPlaysFromTheMenu()
        {
            app.LogIn();
            // Tapping the placeholder starts play; tapping the video and then imgPlay pauses it,
            // and imgPlay again resumes it.
            app.Run("tap placeHolder");
            Assert.Equal(VideoState.PLAY, Player());
            app.Run("tap viewVideo", "tap imgPlay");
            Assert.Equal(VideoState.PAUSE, Player());
            app.Run("tap imgPlay");
            Assert.Equal(VideoState.PLAY, Player());
            // Seek is set on the main thread to 12; full screen must open its own player, inside
            // rlyVideo, at that same position.
            app.Phone.OnMain(() => ((ExtendedVideoPlayer)app.Phone.Find("viewVideo")).Seek = 12);

            app.Run("tap imgFullScreen");
            var full = (ContentPage)app.Phone.CurrentPage;
            Assert.Equal(12, app.Phone.OnMain(() => full.FindByName<RelativeLayout>("rlyVideo").Children.OfType<ExtendedVideoPlayer>().Single().Seek));

            // Back from full screen and then WATCH VIDEO from the menu must leave the home player
            // playing.
            app.Run("back", "menu WATCH VIDEO");
            Assert.Equal(VideoState.PLAY, Player());
        }

        [Fact]
        public void MenuPagesShowAndTheIconReturnsWhenTheMenuCloses()
        {
            app.LogIn();
            Assert.Contains("== HomePage", app.Run("menu NEWS FEED", "back"));
            var terms = app.Run("menu TERMS AND CONDITIONS");
            Assert.True(terms.Contains("lblTitle \"TERMS AND CONDITIONS\"") && terms.Contains("wbField http://www.legalplans.example/terms-conditions/"), terms);
            Assert.Contains("== RecommendAttorneyPage", app.Run("menu RECOMMEND AN ATTORNEY"));

            // After a save and a tap on btnFirst from Settings, reopening Settings must show
            // btnFirst with the menu icon again.
            var settings = app.Run("menu SETTINGS", "tap btnSave", "menu SETTINGS", "tap btnFirst", "menu SETTINGS");

            Assert.True(settings.Contains("== SettingPage") && settings.Contains("btnFirst menuicon.png"), settings);
        }

        [Fact]
        public void MenuCopiesTheUrlDialsSupportAndShowsTheVersion()
        {
            app.LogIn();
            var menu = app.Run("tap imgMenu", "tap lblUrl", "tap lblSupportNumber");

            Assert.Equal("http://localhost:5080/a/ZX1001", ClipboardStandIn.Text);
            Assert.Equal("8005550100", DialerStandIn.Dialed.Last());
            Assert.Contains("lblVersion \"Version: " + new AppInfoStandIn().AppVersionCode + "\"", menu);
        }

        [Fact]
        public void DeepLinksOpenTheirPagesAndOneBeforeTheLoginWaitsForIt()
        {
            // Before login a link leaves InitPage showing; once the login finishes, the held link
            // opens SendInvitationPage instead of HomePage.
            app.StartScreen();
            Assert.Contains("== InitPage", app.Run("link send-invite"));
            var login = app.Run("tap Log in", "type txtUser " + AppFixture.User, "type txtPassword " + AppFixture.Password, "tap btnLogin");
            Assert.Contains("== SendInvitationPage", login);

            foreach (var (path, page) in new[] { ("register-client", "ContactAddPage"), ("product-info", "PlanOverviewPage"),
                ("Newsfeed", "AppBoyNewsfeedPage"), ("settings", "SettingPage") })
                Assert.Contains("== " + page, app.Run("link " + path));
            // A fresh login afterwards lands on HomePage, so no link is left waiting.
            Assert.Contains("== HomePage", app.LogIn());
        }
    }
}
