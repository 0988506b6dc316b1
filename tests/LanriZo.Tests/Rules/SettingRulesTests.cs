/*
 * Checks SettingViewModel's validation rules. validateField reports the first failing field of the
 * settings form, returns "" when all pass, and gives its message through an out parameter.
 * AccountInfoValidation and ZALTANEXCodeValidation check sign-up steps and leave their message on
 * ErrorMessageHelper.Instance.ValidatonError. Tests seed that field first to show that each call
 * overwrites it, even with an empty string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriZo.Data;
using LanriZo.ViewModels;
using Xunit;

namespace LanriZo.Tests.Rules
{
    [Collection("app")]
    public class SettingRulesTests
    {
        public SettingRulesTests(AppFixture app)
        {
        }

        /// <summary>
        /// Both out values are discarded; only the returned field name matters, and "" means every
        /// field passed.
        /// </summary>
        static string Field(SettingViewModel vm) => vm.validateField(out _, out _);

        [Fact]
        public void FormReportsTheFirstMissingFieldInOrder()
        {
            var vm = new SettingViewModel();
            var reported = new List<string>();
            // Each pass records what is reported before filling the next field, so the list shows
            // the order of the checks: "Name" while FirstName is empty, then "LastName", and so
            // on.
            foreach (var fill in new System.Action[] { () => vm.FirstName = "Ann", () => vm.LastName = "Lee", () => vm.Phone = "5551234567",
                () => vm.Email = "ann@example.com", () => vm.Password = "Abcdefg1", () => vm.ZALTANEXCode = "ANN1" })
            {
                reported.Add(Field(vm));
                fill();
            }
            Assert.Equal(new[] { "Name", "LastName", "Phone", "Email", "Password", "ZALTANEXCode" }, reported);
            // Once all six fields hold valid values, nothing is reported.
            Assert.Equal("", Field(vm));
        }

        // Each row breaks one password rule; the form and the sign-up's first step give their own wording.
        [Theory]
        [InlineData("Abcdef1", "Password must be between 8 to 50 characters in length", "Password must be between 8 to 50 characters in length")]
        [InlineData("Abcdefghijklmnopqrstuvwxyzabcdefghijklmnopqrstuvwx1", "Password must be between 8 to 50 characters in length", "Password must be between 8 to 50 characters in length")]
        [InlineData("Abcdefgh", "Password must contain at least one numeric (0-9) character", "Must contain at least one numeric (0-9) character")]
        [InlineData("ABCDEFG1", "Password must contain at least one lower case character", "Must contain at least one lower case character")]
        [InlineData("abcdefg1", "Password must contain at least one upper case character", "Must contain at least one upper case character")]
        [InlineData("Abcdefg1", "", null)]
        public async Task EachPasswordRuleHasItsMessage(string password, string formMessage, string signUpMessage)
        {
            // Only the password varies. "Abcdef1" has 7 characters, one under the minimum of 8,
            // and the long row has 51, one over the maximum of 50.
            var vm = new SettingViewModel { FirstName = "Ann", LastName = "Lee", Phone = "5551234567", Email = "rules.check@example.com", Password = password, ZALTANEXCode = "ANN1" };
            // A broken rule returns "Password" with the form's wording; the valid row returns ""
            // and an empty message.
            Assert.Equal(formMessage == "" ? "" : "Password", vm.validateField(out _, out var message));
            Assert.Equal(formMessage, message);

            // The sign-up step returns null when it passes and must then leave ValidatonError as
            // "", not as a message from an earlier row.
            Assert.Equal(signUpMessage == null ? null : "Password", await vm.AccountInfoValidation());
            Assert.Equal(signUpMessage ?? "", ErrorMessageHelper.Instance.ValidatonError);
        }

        [Theory]
        [InlineData("", "", "")]
        [InlineData(AppFixture.User, "Abcdefg1", "Username is invalid or already exists")]  // the server has it
        [InlineData("rules.check@example.com", "", "")]
        public async Task SignUpChecksTheUserBeforeThePassword(string email, string password, string message)
        {
            // Seeded so the assertion shows AccountInfoValidation replaces any earlier message.
            ErrorMessageHelper.Instance.ValidatonError = "an earlier message";
            var vm = new SettingViewModel { Email = email, Password = password };
            // Empty and already-registered emails stop at "User", and the empty one gets no
            // message. The unregistered address passes the user check and stops at "Password",
            // where the empty password also gets no message.
            Assert.Equal(email == "rules.check@example.com" ? "Password" : "User", await vm.AccountInfoValidation());
            Assert.Equal(message, ErrorMessageHelper.Instance.ValidatonError);
        }

        [Fact]
        public async Task EmptyZaltanexCodeIsRefusedWithoutAMessage()
        {
            ErrorMessageHelper.Instance.ValidatonError = "an earlier message";
            // An empty code returns "ZALTANEX" and clears the message instead of setting one.
            Assert.Equal("ZALTANEX", await new SettingViewModel { ZALTANEXCode = "" }.ZALTANEXCodeValidation());
            Assert.Equal("", ErrorMessageHelper.Instance.ValidatonError);
        }
    }
}
