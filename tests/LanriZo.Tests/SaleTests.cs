/*
 * Drives the client-sale screens through app.Run. Run takes scripted UI commands and returns the
 * resulting screen as text, which tests search for "== Page" markers, labels and alerts. The tests
 * then check what Store.Current recorded. A paid sale goes from the contact form through the plan
 * list, payment terms, payment info and confirmation to SuccessPage. A free trial ends on
 * SuccessMessageModalPage. Billing.Approve and edits to Store decide how the server answers.
 */
using System.Linq;
using LanriZo.Data;
using LanriZo.Server;
using Xamarin.Forms;
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class SaleTests
    {
        readonly AppFixture app;

        public SaleTests(AppFixture app)
        {
            this.app = app;
        }

        string AddContact(string email)
        {
            // Only the email varies between callers. The form accepts "jane" with no domain, and
            // the refusal comes later from the server.
            return app.Run("tap REGISTER A CLIENT", "type txtUser " + email, "type txtName Jane",
                "type txtLastName Doe", "type txtPhone 5551234567", "tap btnNext");
        }

        [Fact]
        public void SellingAPlanStoresContactClientAndPaymentThenShowsSuccess()
        {
            app.LogIn();
            // Set so the card payment is accepted and the flow can reach SuccessPage.
            Billing.Approve = true;
            AddContact("jane@example.com");
            Assert.Contains("lblTitle \"Basic Plan\"", app.Run("tap info"));
            // back from the terms, the same plan is chosen again
            app.Run("tap CLOSE", "select PlansList Premium Plan", "back", "select PlansList Premium Plan", "tap lblTitle1", "type txtCardNumber 4111111111111111");

            // The expiry pickers are still unset, so Next stays on PaymentInfoPage and shows
            // "Invalid date".
            var noExpiry = app.Run("tap btnNext");
            Assert.True(noExpiry.Contains("== PaymentInfoPage") && noExpiry.Contains("\"Invalid date\""), noExpiry);

            app.Run("pick pikExpMonth 4", "pick pikExpYear 3", "type txtCVV 123", "type txtCardHolder Jane Doe",
                "type txtBillingAdd 1 Main St", "type txtCity Austin", "pick pikState Texas", "type txtZipCode 78701");
            var confirmation = app.Run("tap btnNext");
            // The Premium plan chosen on the terms page is confirmed as a one-time payment of
            // $349.00.
            Assert.True(confirmation.Contains("== PaymentConfirmationPage") && confirmation.Contains("\"$349.00 One-Time Payment\""), confirmation);
            var screen = app.Run("tap btnConfirm");

            Assert.True(screen.Contains("== SuccessPage"), screen);
            var store = Store.Current;
            Assert.Contains(store.Contacts, c => c.Email == "jane@example.com");
            var client = Assert.Single(store.Clients);
            // The client is tied to the Premium plan's ANU row, the one picked through lblTitle1.
            Assert.Equal("wfg-premium-anu", client.Plan.Id);
            var payment = Assert.Single(store.Payments);
            // The stored payment request carries the new client's user id and the billing address
            // typed on the payment page.
            Assert.Equal(client.UserId, payment.Request.UserId);
            Assert.Equal("1 Main St", payment.Request.Payment.CreditCard.Address.Address1);
            Assert.Contains("== HomePage", app.Run("tap btnOk"));
        }

        [Fact]
        public void FreeTrialWithOnePlanShowsTheRefusalThenSucceeds()
        {
            app.LogIn("solo@example.com");
            var terms = AddContact("jane");
            // For this login the terms page offers "Pay Later" in the third slot.
            Assert.True(terms.Contains("== PaymentTermsPage") && terms.Contains("lblTitle3 \"Pay Later\""), terms);

            var refused = app.Run("tap lblTitle3");
            // The server refuses the contact's email only when the trial is requested, and the app
            // shows the message in an alert.
            Assert.True(refused.Contains("A valid email address is required"), refused);

            // After dismissing the alert, the test goes back, corrects the email and asks for the
            // trial again.
            var screen = app.Run("answer Ok", "back", "type txtUser jane@example.com", "tap btnNext", "tap lblTitle3");
            Assert.True(screen.Contains("== SuccessMessageModalPage"), screen);
            Assert.Contains(Store.Current.FreeTrials, t => t.Email == "jane@example.com");
            // A free trial records a trial entry but no client.
            Assert.Empty(Store.Current.Clients);
        }

        [Fact]
        public void RegisteringAClientSaysSoWhenThePlansFailOrThereAreNone()
        {
            app.LogIn();
            var partner = Store.Current.AgentByLogin(AppFixture.User).PartnerId;
            // PlanHelper is cleared next so the app asks the server again instead of reusing plans
            // it already holds.
            Store.Current.Plans.Remove(partner);  // the partner's plan table now answers 404
            PlanHelper.Instance.clear();
            var screen = app.Run("tap REGISTER A CLIENT");
            // When loading fails, the app stays on HomePage with an alert, leaves no Loading
            // indicator, and keeps the menu gesture enabled.
            Assert.True(screen.Contains("== HomePage") && screen.Contains("[alert] \"Alert\"") && !screen.Contains("Loading"), screen);
            Assert.True(App.Master.IsGestureEnabled);

            Store.Current.Plans[partner] = new Server.Models.PartnerPlan();  // a plan table with no plan
            app.Run("answer Ok");
            screen = AddContact("jane@example.com");
            // With an empty table, the contact form stays open and says no plans are available.
            Assert.True(screen.Contains("== ContactAddPage") && screen.Contains("No plans are available"), screen);
            app.Run("answer Ok");
        }

        [Fact]
        public void AMissingContactFieldTurnsItsLabelRedAndStays()
        {
            app.LogIn();
            // Only the email is filled, so Next stays on the form and marks the first missing
            // field.
            var screen = app.Run("tap REGISTER A CLIENT", "type txtUser jane@example.com", "tap btnNext");

            Assert.True(screen.Contains("== ContactAddPage"), screen);
            var label = (Label)app.Phone.Find("lblName");
            // The label's color is read on the main thread through OnMain.
            Assert.Equal(Color.Red, app.Phone.OnMain(() => label.TextColor));
        }
    }
}
