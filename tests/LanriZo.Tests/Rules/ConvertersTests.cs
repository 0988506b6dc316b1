/*
 * Checks three value converters in both directions: card numbers, month numbers and state
 * abbreviations. The state case relies on the eight seeded states, with the picker's blank item at
 * index 0.
 */
using System.Globalization;
using LanriZo.Converters;
using LanriZo.Plumbing.DependendyStructs;
using Xunit;

namespace LanriZo.Tests.Rules
{
    [Collection("app")]
    public class ConvertersTests
    {
        /// <summary>
        /// Requesting AppFixture makes the shared phone and app exist before these tests run.
        /// </summary>
        public ConvertersTests(AppFixture app)
        {
        }

        [Fact]
        public void CardNumberIsShownInGroupsOfFourAndReadBackAsDigits()
        {
            var converter = new CreditCardConverter();
            // Dashes and spaces are dropped and the 13 digits regrouped in fours, giving "4111
            // 1111 1111 1"; ConvertBack strips the spaces again.
            Assert.Equal("4111 1111 1111 1", converter.Convert("4111-1111 1111 1", typeof(string), null, null));
            Assert.Equal("411111111", converter.ConvertBack("4111 1111 1", typeof(string), null, null));
        }

        [Fact]
        public void MonthNumberIsShownAsItsAbbreviationAndReadBack()
        {
            // With the invariant culture the abbreviation is "MAR" whatever the machine's culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var converter = new MonthNameConverter();
            Assert.Equal("MAR", converter.Convert(3, typeof(string), null, null));
            Assert.Equal(3, converter.ConvertBack("MAR", typeof(int), null, null));
        }

        // The seeded states: AZ CA FL GA IL NY TX WA; the picker's index 0 is its blank item.
        [Theory]
        [InlineData("TX", 7)]
        [InlineData("ZZ", 0)]  // not a state the server knows: the blank item
        public void StateAbbreviationIsThePickerIndexAndBack(string state, int index)
        {
            var converter = new StatesConverter();
            // TX is the seventh state after the blank, so index 7; an unknown state gives 0, and
            // index 0 converts back to "".
            Assert.Equal(index, converter.Convert(state, typeof(int), null, null));
            Assert.Equal(index == 0 ? "" : state, converter.ConvertBack(index, typeof(string), null, null));
        }
    }
}
