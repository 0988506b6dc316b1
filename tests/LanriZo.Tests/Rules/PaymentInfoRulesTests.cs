/*
 * Checks PaymentInfoViewModel's validation one rule at a time: card-number length, expiry, CVV,
 * the order other missing fields are reported in, and how picker indexes become month and year.
 * Filled gives a valid model, so each test changes one field and expects exactly that field's
 * "control: message".
 */
using System;
using System.Collections.Generic;
using LanriZo.ViewModels;
using Xunit;

namespace LanriZo.Tests.Rules
{
    [Collection("app")]
    public class PaymentInfoRulesTests
    {
        public PaymentInfoRulesTests(AppFixture app)
        {
        }

        /// <summary>
        /// The expiry is two years ahead so the date rule never fails by accident.
        /// </summary>
        static PaymentInfoViewModel Filled() => new PaymentInfoViewModel
        {
            CardNumber = "4111111111111111", ExpirationMonth = "01", ExpirationYear = (DateTime.Now.Year + 2).ToString(),
            CVV = "123", CardHolder = "Ann Lee", Address = "1 Main St", City = "Austin", State = "TX", ZipCode = "73301"
        };

        /// <summary>"" when valid, else "control: message".</summary>
        static string Check(PaymentInfoViewModel vm)
        {
            var message = vm.Validate(out var control);
            return message == "" ? "" : control + ": " + message;
        }

        [Theory]
        [InlineData("411111111111", false)]       // 12 digits
        [InlineData("4111111111111", true)]       // 13
        [InlineData("41111111111111111", false)]  // 17
        [InlineData("XXXX1234", true)]            // the masked number of a saved card
        [InlineData(null, false)]
        public void CardNumberNeeds13To16DigitsOrTheMask(string number, bool valid)
        {
            var vm = Filled();
            vm.CardNumber = number;
            Assert.Equal(valid ? "" : "txtCardNumber: Card Number required 13 to 16 digits number field.", Check(vm));
        }

        [Theory]
        [InlineData(0, "")]
        [InlineData(-1, "pikExpMonth: The credit card has expired.")]
        public void CardIsValidThroughItsPrintedMonth(int monthsFromNow, string expected)
        {
            var vm = Filled();
            // The current month still passes and the previous month is expired, so a card is valid
            // through its printed month.
            var date = DateTime.Now.AddMonths(monthsFromNow);
            vm.ExpirationMonth = date.Month.ToString("00");
            vm.ExpirationYear = date.Year.ToString();
            Assert.Equal(expected, Check(vm));
        }

        [Theory]
        [InlineData("", "2030", "pikExpMonth")]
        [InlineData("05", "", "pikExpYear")]
        [InlineData("13", "2030", "pikExpMonth")]  // both given but no date
        public void InvalidExpiryNamesItsPicker(string month, string year, string control)
        {
            var vm = Filled();
            vm.ExpirationMonth = month;
            vm.ExpirationYear = year;
            Assert.Equal(control + ": Invalid date", Check(vm));
        }

        [Theory]
        [InlineData("12", false)]
        [InlineData("12345", false)]
        [InlineData("12a", false)]
        [InlineData("1234", true)]
        public void CvvNeeds3Or4Digits(string cvv, bool valid)
        {
            var vm = Filled();
            vm.CVV = cvv;
            Assert.Equal(valid ? "" : "txtCVV: CVV optional 3 or 4 digits number field.", Check(vm));
        }

        [Fact]
        public void OtherFieldsAreReportedInScreenOrder()
        {
            var vm = Filled();
            // All six fields are blanked and refilled in screen order, so each Validate names the
            // first field still blank.
            vm.CVV = vm.CardHolder = vm.Address = vm.City = vm.State = vm.ZipCode = "";
            var reported = new List<string>();
            foreach (var fill in new Action[] { () => vm.CVV = "123", () => vm.CardHolder = "Ann Lee",
                () => vm.Address = "1 Main St", () => vm.City = "Austin", () => vm.State = "TX", () => vm.ZipCode = "73301" })
            {
                vm.Validate(out var control);
                reported.Add(control);
                fill();
            }
            Assert.Equal(new[] { "txtCVV", "txtCardHolder", "txtBillingAdd", "txtCity", "pikState", "txtZipCode" }, reported);
            Assert.Equal("", Check(vm));
        }

        [Fact]
        public void PickerIndexesBecomeMonthAndYear()
        {
            var vm = new PaymentInfoViewModel();
            // Month index 0 gives "01" and 11 gives "12"; year index 3 gives the current year plus
            // 3; the "Other" key changes neither.
            vm.setPikerData(0, "ExpMonth");
            Assert.Equal("01", vm.ExpirationMonth);
            vm.setPikerData(11, "ExpMonth");
            vm.setPikerData(3, "ExpYear");
            vm.setPikerData(5, "Other");
            Assert.Equal(("12", (DateTime.Now.Year + 3).ToString()), (vm.ExpirationMonth, vm.ExpirationYear));
        }
    }
}
