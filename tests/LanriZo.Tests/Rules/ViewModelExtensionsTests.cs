/*
 * Checks the mapping between domain models and view models. It covers the phone in
 * CopyModelToViewModel and ViewModelToModel, ToViewModel on a PartnerPlan table and on single Plan
 * rows, and the three fixed slots of PaymentTermsViewModel. Row builds plans that differ only in
 * id, name and type code, all with price "$9" and no features.
 */
using System.Collections.Generic;
using System.Linq;
using LanriZo.Domain;
using LanriZo.Plumbing.Translation;
using LanriZo.ViewModels;
using Xunit;

namespace LanriZo.Tests.Rules
{
    [Collection("app")]
    public class ViewModelExtensionsTests
    {
        public ViewModelExtensionsTests(AppFixture app)
        {
        }

        [Theory]
        [InlineData("5551234567", "555-123-4567")]
        [InlineData("555-1234567", "555-1234567")]  // already dashed: kept as it is
        public void PhoneIsShownSplit3_3_RestAndSentWithoutDashes(string stored, string shown)
        {
            var vm = new SettingViewModel();
            // Ten digits are shown as 3-3-4 with dashes; a value that already contains a dash is
            // shown unchanged.
            vm.CopyModelToViewModel(new AgentProfile { Phone = stored });
            Assert.Equal(shown, vm.Phone);
            // On the way back dashes are stripped, so both rows send digits only.
            Assert.Equal(stored.Replace("-", ""), vm.ViewModelToModel().Phone);
        }

        static Plan Row(string id, string name, string type) =>
            new Plan { Id = id, Name = name, IdPlanType = type, Price = "$9", Features = new List<PlanFeature>() };

        [Fact]
        public void PlansAreGroupedByNameWithTheirPriceRowsAndSorted()
        {
            // Plan1, Plan2 and Plan4 are filled and Plan3 is left empty, so an unfilled slot is
            // skipped.
            var table = new PartnerPlan { Plan1 = Row("z-anu", "Zeta", "ANU"), Plan2 = Row("a-anu", "Alpha<br>Plus", "ANU"), Plan4 = Row("z-mon", "Zeta", "MON") };
            var details = table.ToViewModel().ToList();
            // "<br>" in a name becomes a newline, and groups are sorted by title, so Alpha comes
            // before Zeta even though it sits in Plan2.
            Assert.Equal(new[] { "Alpha\nPlus", "Zeta" }, details.Select(d => d.Title));
            var zeta = (PaymentTermsViewModel)details[1].Prices;
            // Zeta's ANU and MON rows fill the first two slots, and the unused third slot is
            // hidden.
            Assert.Equal(new[] { "z-anu", "z-mon" }, new[] { zeta.FirstPlan.Id, zeta.SecondPlan.Id });
            Assert.False(zeta.ThirdPlan.ControlVisible);
        }

        [Theory]
        [InlineData("ANU", "$9 One-Time Payment")]
        [InlineData("MON", "$9 / Month for 12 Months")]
        [InlineData("TRI", "Pay Later")]
        [InlineData("XYZ", "")]
        public void EachPlanTypeHasItsTitle(string type, string title)
        {
            var vm = Row("p", "Basic", type).ToViewModel();
            Assert.Equal(title, vm.Title);
            // Each flag matches one type code; "XYZ" sets none and gets an empty title.
            Assert.Equal(new[] { type == "ANU", type == "MON", type == "TRI" }, new[] { vm.yearly, vm.monthly, vm.Trial });
        }

        [Theory]
        [InlineData(1, "p1 hidden hidden")]
        [InlineData(4, "p1 p2 p3")]
        public void PaymentTermsHaveThreeSlotsWithHiddenPlaceholders(int rows, string slots)
        {
            // One row leaves two hidden placeholders; with four rows only the first three are
            // shown.
            var terms = new PaymentTermsViewModel(Enumerable.Range(1, rows).Select(i => Row("p" + i, "Basic", "ANU")).ToList());
            var shown = new[] { terms.FirstPlan, terms.SecondPlan, terms.ThirdPlan }.Select(p => p.ControlVisible ? p.Id : "hidden");
            Assert.Equal(slots, string.Join(" ", shown));
        }
    }
}
