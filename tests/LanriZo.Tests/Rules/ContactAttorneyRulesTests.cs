/*
 * Checks the order in which the contact and attorney forms report missing fields, and how the
 * contact model's Save stores a contact and a client. Reported validates, records the control
 * named, then fills the next field, so with the four fills given it must return User, Name,
 * LastName and Phone in turn. The Save tests use the app's own repository after login, so their
 * results are read back from Store.Current.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriZo.Data;
using LanriZo.Plumbing;
using LanriZo.Server;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using Xunit;

namespace LanriZo.Tests.Rules
{
    [Collection("app")]
    public class ContactAttorneyRulesTests
    {
        readonly AppFixture app;

        public ContactAttorneyRulesTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>Validates, then fills the next field, in turn; returns the controls named on the way.</summary>
        static string[] Reported(IDataValidation form, params System.Action[] fills)
        {
            // Each pass records the control before its fill, so the first report is for an
            // all-empty form and the last for a form missing only Phone; after the final fill
            // Validate must return "".
            var reported = new List<string>();
            foreach (var fill in fills)
            {
                form.Validate(out var control);
                reported.Add(control);
                fill();
            }
            Assert.Equal("", form.Validate(out _));
            return reported.ToArray();
        }

        static readonly string[] Order = { "User", "Name", "LastName", "Phone" };

        [Fact]
        public void ContactReportsTheFirstMissingFieldInOrder()
        {
            // A null repository is passed because only validation runs here.
            var vm = new ContactViewModel(null);
            Assert.Equal(Order, Reported(vm, () => vm.Email = "ann@example.com", () => vm.FirstName = "Ann",
                () => vm.LastName = "Lee", () => vm.Phone = "555-123-4567"));
        }

        [Fact]
        public void AttorneyReportsTheFirstMissingFieldInOrder()
        {
            var vm = new AttorneyViewModel(null);
            Assert.Equal(Order, Reported(vm, () => vm.Email = "law@example.com", () => vm.FirstName = "Sam",
                () => vm.LastName = "Poe", () => vm.Phone = "555-123-4567"));
        }

        static ContactViewModel Contact(string email) => new ContactViewModel(Initializer.Instance.Container.Resolve<ContactRepository>())
        {
            Email = email, FirstName = "Ann", LastName = "Lee", Phone = "555-123-4567"
        };

        /// <summary>
        /// The Id must name a plan row in the seed: "wfg-basic-anu" does, "no-such-plan" doesn't.
        /// </summary>
        static PaymentInfoViewModel Plan(string id) => new PaymentInfoViewModel { Id = id, Name = "Basic Plan", IdPlanType = "ANU" };

        [Fact]
        public async Task SaveStoresTheContactAndTheClientOnce()
        {
            app.LogIn();
            var vm = Contact("ann@example.com");
            var client = await vm.Save(Plan("wfg-basic-anu"));
            Assert.NotNull(client);
            // A second Save returns the same client object and stores nothing more, as the Single
            // checks below show.
            Assert.Same(client, await vm.Save(Plan("wfg-basic-anu")));
            Assert.Equal("5551234567", Assert.Single(Store.Current.Contacts).Phone);
            Assert.Equal("wfg-basic-anu", Assert.Single(Store.Current.Clients).Plan.Id);
        }

        [Fact]
        public async Task SaveRetriesAfterTheContactOrTheClientFails()
        {
            app.LogIn();
            var vm = Contact("not-an-email");
            // The server refuses an address that fails its email pattern, so no contact is stored.
            Assert.Null(await vm.Save(Plan("wfg-basic-anu")));   // contact refused
            Assert.Empty(Store.Current.Contacts);
            vm.Email = "ann@example.com";
            Assert.Null(await vm.Save(Plan("no-such-plan")));    // contact stored, client refused
            Assert.Single(Store.Current.Contacts);
            Assert.NotNull(await vm.Save(Plan("wfg-basic-anu")));
            // The retry stores a second contact rather than reusing the first, and only this retry
            // stores a client.
            Assert.Equal(2, Store.Current.Contacts.Count);
            Assert.Single(Store.Current.Clients);
        }
    }
}
