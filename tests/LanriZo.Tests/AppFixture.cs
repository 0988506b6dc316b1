using System;
using System.IO;
using LanriZo.DeviceStandIn;
using LanriZo.Server;
using Xunit;

namespace LanriZo.Tests
{
    /// <summary>
    /// The app is full of singletons, so one phone, one app and one server stand-in serve every
    /// test of the run; the tests that use them share the "app" collection and run one at a time.
    /// The phone keeps its data in a folder of its own, not the one a person's runs use.
    /// </summary>
    public sealed class AppFixture
    {
        public const string User = "agent@example.com";
        public const string Password = "Secret123";

        public Phone Phone { get; }

        public AppFixture()
        {
            var data = Path.Combine(Path.GetTempPath(), "lanrizo-tests-" + Guid.NewGuid().ToString("N"));
            Phone = Phone.Boot(data);
        }

        /// <summary>Runs each command in turn and returns what the last one printed.</summary>
        public string Run(params string[] commands)
        {
            string output = "";
            foreach (var command in commands)
            {
                output = Phone.Run(command);
            }
            return output;
        }

        /// <summary>
        /// Leaves any session the way the menu's log out does, with the store reset to its seed,
        /// closes any alert a failed test left open, and ends on the start screen.
        /// </summary>
        public string StartScreen()
        {
            Billing.Approve = false;
            Store.Reset();
            while (Phone.OpenAlerts.Count > 0)
            {
                Phone.Run("back");
            }
            Phone.OnMain(() => App.Master.logout());
            Phone.WaitIdle();
            return Phone.Screenshot();
        }

        /// <summary>From the start screen, logs in through the login page.</summary>
        public string LogIn(string user = User, string password = Password)
        {
            StartScreen();
            return Run("tap Log in", "type txtUser " + user, "type txtPassword " + password, "tap btnLogin");
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
