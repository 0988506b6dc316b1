using LanriZo.Data;
using Xunit;

namespace LanriZo.Tests
{
    [Collection("app")]
    public class LoginJobTests
    {
        readonly AppFixture app;

        public LoginJobTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void LogInShowsHomeAndSavesTheSession()
        {
            var screen = app.LogIn();

            Assert.True(screen.Contains("== HomePage"), screen);
            Assert.NotNull(LocalSessionProvider.Instance.getLocalUser());
        }
    }
}
