using System.IO;
using LanriZo.Server;
using Xamarin.Forms;
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class AgentPagesTests
    {
        readonly AppFixture app;

        public AgentPagesTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void SendInvitationToAFilteredContactIsStoredForTheAgent()
        {
            app.LogIn();
            // Typing ".com" must list the seeded .com address and leave out the .org one, which
            // shows the autocomplete list is filtered by the typed text before one entry is
            // picked.
            var screen = app.Run("menu SEND INVITATION", "type txtUser .com");
            Assert.True(screen.Contains("aiko.tanaka@example.com") && !screen.Contains("lena.holm@example.org"), screen);

            screen = app.Run("select listAutoComplete aiko", "tap btnSend");

            Assert.True(screen.Contains("== InviteSuccess"), screen);
            var invitation = Assert.Single(Store.Current.Invitations);
            Assert.Equal("aiko.tanaka@example.com", invitation.Email);
            // The invitation is tied to the logged-in agent by Id; AgentByLogin finds that agent
            // by user name or email, trimmed and case-insensitive.
            Assert.Equal(Store.Current.AgentByLogin(AppFixture.User).Id, invitation.AgentId);
            Assert.Contains("== HomePage", app.Run("tap OK"));
        }

        [Fact]
        public void SendWithAnEmptyEmailSendsNothingAndReddensTheLabel()
        {
            app.LogIn();
            // Tapping btnSend with the email field still empty must keep the same page and store
            // no invitation.
            var screen = app.Run("tap btnInvite", "tap btnSend");

            Assert.True(screen.Contains("== SendInvitationPage"), screen);
            Assert.Empty(Store.Current.Invitations);
            var label = (Label)app.Phone.Find("lblUser");
            // The label's colour is a UI property, so it is read on the main thread through
            // OnMain.
            Assert.Equal(Color.Red, app.Phone.OnMain(() => label.TextColor));
        }

        [Fact]
        public void RecommendAnAttorneyStoresItWithTheAgentsDetails()
        {
            app.LogIn();
            var screen = app.Run("menu RECOMMEND AN ATTORNEY", "type txtUser lawyer@example.com", "type txtName Jordan",
                "type txtLastName Blake", "type txtPhone 5551234567");
            // The phone is typed as ten bare digits but shown with dashes; the store still
            // receives the bare digits, as the tuple check below shows.
            Assert.True(screen.Contains("txtPhone \"555-123-4567\""), screen);

            screen = app.Run("tap btnRecommend");

            Assert.True(screen.Contains("Your recommendation was recorded."), screen);
            var attorney = Assert.Single(Store.Current.Attorneys);
            Assert.Equal(("lawyer@example.com", "Jordan", "Blake", "5551234567"),
                (attorney.Email, attorney.FirstName, attorney.LastName, attorney.Phone));
            // The agent's name, email and partner are not typed on the form; they come from the
            // logged-in agent's seeded profile.
            Assert.Equal(("Alex Rivera", AppFixture.User, "World Financial Group"),
                (attorney.AgentName, attorney.AgentEmail, attorney.PartnerName));
            screen = app.Run("tap OK");
            // After OK the page stays on RecommendAttorneyPage with the email field emptied, ready
            // for another recommendation.
            Assert.True(screen.Contains("== RecommendAttorneyPage") && screen.Contains("txtUser \"\""), screen);
        }

        [Fact]
        public void SettingsSaveTheCityAndPhotoAndShowThemAgain()
        {
            // A three-byte temp file lets the stored document be compared byte for byte; it is
            // deleted at the end of the test.
            var photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });
            app.LogIn();
            var screen = app.Run("menu SETTINGS");
            Assert.True(screen.Contains("txtPhone \"555-123-4567\"") && screen.Contains("pikState \"Texas\""), screen);

            // The photo command comes before the imgProfile tap, and btnSave then sends both the
            // new city and the picture.
            screen = app.Run("type txtCompanyCity Dallas", "photo " + photo, "tap imgProfile", "tap btnSave");

            Assert.True(screen.Contains("== UpdateSuccessPage"), screen);
            var agent = Store.Current.AgentByLogin(AppFixture.User);
            Assert.Equal("Dallas", agent.CompanyCity);
            // The vault keeps the picture under the agent's NodeId plus ".png", the name
            // GetDocumentStream looks up, so reopening Settings shows it as a StreamImageSource.
            Assert.Equal(new byte[] { 1, 2, 3 }, Store.Current.Documents[agent.NodeId + ".png"]);
            screen = app.Run("tap OK", "menu SETTINGS");
            Assert.True(screen.Contains("txtCompanyCity \"Dallas\"") && screen.Contains("imgProfile (StreamImageSource)"), screen);
            // A second save that changes only the phone must show the new value "12345" when
            // Settings is opened again.
            Assert.Contains("txtPhone \"12345\"", app.Run("type txtPhone 12345", "tap btnSave", "tap OK", "menu SETTINGS"));
            File.Delete(photo);
        }

        [Fact]
        public void SettingsShowThePasswordRuleOnItsLabelAndSaveNothing()
        {
            app.LogIn();
            // A three-character password breaks the 8-to-50 rule; the message lands on lblPassword
            // and the stored password is still the seeded one, so nothing was saved.
            var screen = app.Run("menu SETTINGS", "type txtPassword abc", "tap btnSave");

            Assert.True(screen.Contains("lblPassword \"Password must be between 8 to 50 characters in length\""), screen);
            Assert.Equal(AppFixture.Password, Store.Current.AgentByLogin(AppFixture.User).Password);
        }
    }
}
