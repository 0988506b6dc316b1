/*
 * Exercises the provider singletons and checks how refusals and failed statuses surface: as a null
 * or false result, and as fields on the shared ErrorMessageHelper. Each test first puts the shared
 * fixture in a known state with StartScreen or LogIn. Some tests then edit Store.Current so that a
 * server route answers with an error status. Tests clear Errors before a call because the helper
 * keeps its fields between calls, including across tests.
 */
using System.Threading.Tasks;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.Server;
using Xunit;

namespace LanriZo.Tests.Rules
{
    /// <summary>NorvetixProvider and AuthenticationProvider against the server stand-in.</summary>
    [Collection("app")]
    public class ProvidersTests
    {
        readonly AppFixture app;
        /// <summary>
        /// Shared singleton, so values written by earlier tests stay unless cleared.
        /// </summary>
        static ErrorMessageHelper Errors => ErrorMessageHelper.Instance;

        public ProvidersTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public async Task RefusalWithoutAFieldRecordsTheMessageAndTheItemsType()
        {
            app.StartScreen();
            Errors.clear();
            // The malformed email refuses the item as a whole rather than one field: Error and
            // ObjectType are set, and ValidatonError stays empty.
            var sent = await NorvetixProvider.Instance.PostItem(new Attorney { Email = "not-an-email" }, Constants.getUrl(ConstantType.Agent), "Attorney");
            Assert.Null(sent);
            Assert.Equal(("A valid attorney email address is required", "Attorney"), (Errors.Error, Errors.ObjectType));
            Assert.Equal("", Errors.ValidatonError);
        }

        [Fact]
        public async Task RefusalOfAFieldRecordsTheValidation()
        {
            app.StartScreen();
            Errors.clear();
            // AppFixture.User is already registered, so the refusal is tied to a field: the
            // message goes to ValidatonError with the field name "UserName", and Error stays
            // empty.
            var message = await AuthenticationProvider.Instance.registerAgent(new AgentProfile { UserName = AppFixture.User, Password = AppFixture.Password });
            Assert.Equal("Username is invalid or already exists", message);
            Assert.Equal((message, "UserName"), (Errors.ValidatonError, Errors.ValidatedObject));
            Assert.Equal("", Errors.Error);
        }

        [Fact]
        public async Task FailedStatusGivesNull()
        {
            app.LogIn();
            Store.Current.Plans.Clear();  // the partner's plan table now answers 404
            Assert.Null(await Initializer.Instance.Container.Resolve<PlanRepository>().lookUp());
        }

        [Theory]
        [InlineData("friend@example.com", true)]  // the server answers "ok"
        [InlineData("not-an-email", false)]       // the server refuses it
        public async Task SendInviteIsTrueOnlyForOk(string mail, bool sent)
        {
            app.LogIn();
            Assert.Equal(sent, await NorvetixProvider.Instance.SendInvite(mail));
            // Invitations counts what reached the server, so a refused address leaves it at zero.
            Assert.Equal(sent ? 1 : 0, Store.Current.Invitations.Count);
        }

        [Fact]
        public async Task InviteAndFreeTrialAreFalseOnAFailedStatus()
        {
            app.LogIn();
            Assert.False(await NorvetixProvider.Instance.SendFreeTrialInvite(null));  // no body: the route answers 400
            Store.Current.Agents.RemoveAll(a => a.Email == AppFixture.User);  // the invitation route now answers 404
            Assert.False(await NorvetixProvider.Instance.SendInvite("friend@example.com"));
        }

        [Fact]
        public async Task ExternalLoginIsNotLoggedInWhenTheCodeGetsNoToken()
        {
            var login = new ExternalLoginHelper { tockenUrl = Constants.PartnerUrl + "/oauth/token", redirectUrl = "https://agent-service.example/callback" };
            // The callback URL carries a code, but exchanging it yields no token, so the action
            // resolves to CANCELED instead of a login.
            Assert.Equal(Action.CANCELED, await login.ProccessAction("https://agent-service.example/callback?state=s&code=abc"));
        }
    }
}
