/*
 * Opens product information after login, checks the Basic and Premium plans are listed at indexes
 * 0 and 1, then opens the Premium Plan, taps one benefit and checks the page's title and that
 * benefit's description.
 */
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class ProductInfoTests
    {
        readonly AppFixture app;

        public ProductInfoTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void ProductInfoListsPlansAndOpensOnePlansBenefits()
        {
            app.LogIn();
            var list = app.Run("tap PRODUCT INFORMATION");
            Assert.True(list.Contains("[0] Basic Plan") && list.Contains("[1] Premium Plan"), list);

            // "select" picks the plan row by its name, then the benefit is tapped by its title.
            var benefits = app.Run("select PlansList Premium Plan", "tap Traffic Matters");
            Assert.True(benefits.Contains("== BenefitsPage") && benefits.Contains("lblTitle \"Premium Plan\"")
                && benefits.Contains("lblDesc \"Help with moving traffic violations.\""), benefits);

            // CLOSE returns from the benefits page to the plan list.
            Assert.Contains("== PlanOverviewPage", app.Run("tap CLOSE"));
            Assert.Contains("== BenefitsPage", app.Run("select PlansList Premium Plan"));  // the same plan opens again
            app.Run("tap CLOSE");
        }
    }
}
