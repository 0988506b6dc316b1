using System.Reflection;
using LanriZo.Data;
using LanriZo.Plumbing;
using LanriZo.Server;
using LanriZo.Views;
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        readonly AppFixture app;

        public LoginTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void LogInShowsHomeAndSavesTheSession()
        {
            // The state and partner lists must already be filled on the start screen, before
            // anyone logs in.
            Assert.Contains("btnForgot \"Forgot password\"", app.StartScreen());
            Assert.NotEmpty(StateHelper.Instance.StatesList);
            Assert.NotEmpty(PartnerHelper.Instance.PartnerList);
            // A wrong password raises a "Log in" alert and saves no local user.
            var refused = app.Run("tap Log in", "type txtUser " + AppFixture.User, "type txtPassword wrong", "tap btnLogin");
            Assert.Contains("[alert] \"Log in\"", refused);
            Assert.Null(LocalSessionProvider.Instance.getLocalUser());

            // "answer Ok" closes that alert before the right password is typed and the login
            // retried.
            var screen = app.Run("answer Ok", "type txtPassword " + AppFixture.Password, "tap btnLogin");

            Assert.True(screen.Contains("TrackEvent Logged In") && screen.Contains("== HomePage"), screen);
            Assert.NotNull(LocalSessionProvider.Instance.getLocalUser());
            Assert.NotEmpty(Store.Current.VaultSessions);
            Assert.False(AuthenticationProvider.Instance.CurrentClient.DefaultRequestHeaders.Contains("UserToken"));  // the vault's stay on its own client
            Assert.Equal(2, PlanHelper.Instance.PlanList.Count);
            // After login the InitPage navigation stack holds only its root page.
            Assert.Single(Initializer.Instance.Container.Resolve<InitPage>().Navigation.NavigationStack);
            Assert.Contains("lblUrl \"http://localhost:5080/a/ZX1001\"", app.Run("tap imgMenu"));
        }

        /// <summary>What a new start does after the constructor: the master page's saved-session login.</summary>
        void Restart()
        {
            // ShowLoginDialog is non-public, so it is found by reflection and invoked on
            // App.Master on the main thread; WaitIdle lets its asynchronous login finish before
            // the test reads the screen.
            var start = typeof(NLMasterDetailPagePage).GetMethod("ShowLoginDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            app.Phone.OnMain(() => start.Invoke(App.Master, null));
            app.Phone.WaitIdle();
        }

        [Fact]
        public void RestartLogsInWithTheSavedSessionUnlessTheServerRefusesIt()
        {
            app.LogIn();
            // Store.Reset empties VaultSessions, so a non-empty set after Restart shows the
            // restart logged in again with the saved session.
            Store.Reset();
            Restart();
            Assert.NotEmpty(Store.Current.VaultSessions);
            Assert.Contains("== HomePage", app.Phone.Screenshot());

            // Changing the stored password makes the saved session's login fail, so the next
            // restart must drop the local user and return to InitPage.
            Store.Current.AgentByLogin(AppFixture.User).Password = "Changed1";
            Restart();

            Assert.Contains("== InitPage", app.Phone.Screenshot());
            Assert.Null(LocalSessionProvider.Instance.getLocalUser());
        }

        [Fact]
        public void ForgotPasswordSendsTheResetOrSaysTheUserIsUnknown()
        {
            app.StartScreen();
            // Tapping lblForgot carries the typed user name over to the reset page.
            Assert.Contains("txtUser \"agent@example.com\"", app.Run("tap Log in", "type txtUser " + AppFixture.User, "tap lblForgot"));
            Assert.Contains("[alert] \"Success\": \"Instructions", app.Run("tap Reset Password"));
            Assert.Contains("== LoginPage", app.Run("answer Ok"));
            Assert.Single(Store.Current.PasswordResets);

            app.StartScreen();
            // An address the store doesn't know gets a "Not existing user" alert; the alert is
            // closed before the assertion runs.
            var unknown = app.Run("tap Forgot password", "type txtUser nobody@example.com", "tap Reset Password");
            app.Run("answer Ok");

            Assert.Contains("[alert] \"Not existing user\": \"No user", unknown);
        }

        [Fact]
        public void LogOutShowsTheStartScreenWithEveryMenuPageAtItsRoot()
        {
            app.LogIn();
            // Saving from Settings pushes UpdateSuccessPage on the settings stack; logging out
            // must pop it so SettingPage's stack has only its root.
            Assert.Contains("== UpdateSuccessPage", app.Run("menu SETTINGS", "tap btnSave"));

            Assert.Contains("== InitPage", app.Run("menu LOG OUT"));
            Assert.Null(LocalSessionProvider.Instance.getLocalUser());
            Assert.Single(App.Master.GetPage<SettingPage>().Navigation.NavigationStack);
        }
    }
}
