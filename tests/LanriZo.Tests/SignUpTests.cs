/*
 * Walks both sign-up flows end to end with scripted UI commands and checks the agent that
 * Store.Current ends up holding. The Register flow starts on the start screen and goes through
 * user and password, ZALTANEX code and senior director email, personal and company details, a
 * profile photo and an invite step. The Register link starts from a logged-in home and goes
 * through one form, then a three-page walkthrough. Each refusal shows on its field's label and
 * clears once corrected. The last test restores the partner data in finally, so later tests in the
 * shared collection see the usual partners.
 */
using System.IO;
using LanriZo.Data;
using LanriZo.Server;
using Xamarin.Forms;
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class SignUpTests
    {
        readonly AppFixture app;

        public SignUpTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void SignUpStepsCreateTheAgentAndEndHomeLoggedIn()
        {
            app.StartScreen();
            // The temp file is what the "photo" command supplies when imgProfile is tapped.
            var photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[] { 137, 80, 78, 71 });

            var screen = app.Run("tap Register", "type txtUser " + AppFixture.User, "type txtPassword Abcdefg1", "tap btnNext");
            // The already-registered user is refused on the first step.
            Assert.Contains("lblUser \"Username is invalid or already exists\"", screen);
            screen = app.Run("type txtUser nina@example.com", "type txtPassword abcdefg1", "tap btnNext");
            // The sign-up steps word this rule without the "Password" prefix that the Register
            // form uses.
            Assert.Contains("lblPassword \"Must contain at least one upper case character\"", screen);
            screen = app.Run("type txtPassword Abcdefg1", "tap btnNext", "type txtZALTANEX ZX1001", "type txtSmdEmail smd@example.com", "tap btnNext");
            // ZX1001 is already taken, so the ZALTANEX step is refused until another code is
            // typed.
            Assert.Contains("lblZALTANEX \"ZALTANEX Code exists\"", screen);
            app.Run("type txtZALTANEX NX5005", "tap btnNext", "type txtName Nina", "type txtLastName Novak",
                "type txtPhone 5551234567", "type txtCompanyName Novak Advisors", "type txtCompanyCity Austin",
                "pick pikState Texas", "type txtWebsite novak.example.com", "tap btnNext",
                "photo " + photo, "tap imgProfile", "tap btnNext");
            // Swiping right from the photo step reaches the invite page.
            Assert.Contains("== AccountEndInvitePage", app.Run("swipe right"));
            screen = app.Run("type txtUser ma", "select listAutoComplete 0", "tap btnNext");

            Assert.Contains("== HomePage", screen);
            var agent = Store.Current.AgentByLogin("nina@example.com");
            // The state picked as "Texas" is stored as "TX".
            Assert.Equal(new[] { "Nina", "Novak", "5551234567", "NX5005", "smd@example.com", "Novak Advisors", "Austin", "TX", "novak.example.com", "Abcdefg1", "WFG" },
                new[] { agent.FirstName, agent.LastName, agent.Phone, agent.ZALTANEXCode, agent.SeniorMarketingDirectorEmail, agent.CompanyName, agent.CompanyCity, agent.CompanyState, agent.Website, agent.Password, agent.PartnerCode });
            // The uploaded photo is stored under the agent's NodeId with ".png".
            Assert.True(Store.Current.Documents.ContainsKey(agent.NodeId + ".png"));
            Assert.Contains(Store.Current.Invitations, i => i.AgentId == agent.Id && i.Email == "maria.quintero@example.com");
            // The new agent becomes the local session user, which is why the flow ends on a
            // logged-in home.
            Assert.Equal("nina@example.com", LocalSessionProvider.Instance.getLocalUser().UserName);
        }

        [Fact]
        public void RegisterLinkFormCreatesTheAgentThenWalkthroughGoesHome()
        {
            app.LogIn();
            var screen = app.Run("link Register", "tap background check");
            Assert.Contains("== ClientRegistation", screen);
            // The state picker starts with nothing chosen and a blank first entry before the
            // states.
            Assert.Contains("pikState (none) of [ , Arizona,", screen);
            screen = app.Run("type txtName Carla", "type txtLastName Diaz", "type txtPhone 5559871234",
                "type txtEmail carla@example.com", "type txtPassword abcdefgh", "tap btnNext");
            // This form prefixes its password messages with "Password", unlike the sign-up steps.
            Assert.Contains("lblPassword \"Password must contain at least one numeric (0-9) character\"", screen);
            screen = app.Run("type txtPassword Abcdefg1", "type txtZALTANEXCode ZX1001", "type txtCompanyName Diaz Group",
                "type txtCompanyCity Tampa", "pick pikState Florida", "type txtWebsite diaz.example.com",
                "type txtSeniorMarketing smd@example.com", "tap btnNext");
            Assert.Contains("lblZaltanex \"ZALTANEX Code exists\"", screen);
            // A refused field also turns its label red.
            Assert.Equal(Color.Red, app.Phone.OnMain(() => ((Label)app.Phone.Find("lblZaltanex")).TextColor));

            screen = app.Run("type txtZALTANEXCode ZX7777", "tap btnNext");
            Assert.Contains("== WalkthroughPage", screen);
            Assert.Contains("Integrated Marketing", app.Run("tap NEXT"));
            Assert.Contains("Legacy Planning", app.Run("tap NEXT"));
            Assert.Contains("== HomePage", app.Run("tap NEXT"));
            var agent = Store.Current.AgentByLogin("carla@example.com");
            // Florida is stored as "FL".
            Assert.Equal(new[] { "Carla", "Diaz", "5559871234", "ZX7777", "Diaz Group", "Tampa", "FL", "diaz.example.com", "smd@example.com" },
                new[] { agent.FirstName, agent.LastName, agent.Phone, agent.ZALTANEXCode, agent.CompanyName, agent.CompanyCity, agent.CompanyState, agent.Website, agent.SeniorMarketingDirectorEmail });
        }

        [Fact]
        public void RegisterFormShowsServerErrorAfterAnEarlierRefusal()
        {
            app.LogIn();
            app.Run("link Register", "type txtName Carla", "type txtLastName Diaz", "type txtPhone 5559871234",
                "type txtEmail " + AppFixture.User, "type txtPassword Abcdefg1", "type txtZALTANEXCode ZX7777");
            // The first submit is refused on the email because that user already exists.
            Assert.Contains("lblEmail \"Username is invalid or already exists\"", app.Run("tap btnNext"));
            // With partners empty both on the server and in the app, the next submit fails with a
            // general server error instead of a field message.
            Store.Current.Partners.Clear();
            LoadPartners();  // the app's partner list is now empty too
            try
            {
                var screen = app.Run("type txtEmail carla@example.com", "tap btnNext");
                Assert.Contains("lblError \"Server Error please try again later\"", screen);
                // The email label is back to its plain caption, so the earlier refusal does not
                // linger.
                Assert.Contains("lblEmail \"Email\"", screen);
            }
            finally
            {
                // The store is reset and the app's partner list reloaded, so later tests in the
                // collection start from the usual data.
                Store.Reset();
                LoadPartners();
            }
        }

        void LoadPartners()
        {
            // Init runs on the main thread, and WaitIdle lets its loading finish before the test
            // continues.
            app.Phone.OnMain(() => PartnerHelper.Instance.Init());
            app.Phone.WaitIdle();
        }
    }
}
