// The phone: boots Xamarin.Forms and the app on one main thread, runs one command at a time,
// waits until the app has settled and shows the screen. Program.cs and the tests both use it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    /// <summary>An exception escaped the app's code: on a phone, the app would die here.</summary>
    public sealed class AppCrashException : Exception
    {
        public AppCrashException(Exception crash, string output) : base("CRASH: " + crash, crash) { Output = output; }

        /// <summary>What was printed before the crash.</summary>
        public string Output { get; }
    }

    public sealed class Phone
    {
        static readonly object bootLock = new();
        static readonly Sink output = new();
        static Phone booted;
        static AppCrashException bootCrash;

        readonly MainLoop loop = new();
        Application app;
        Renderer renderer;
        Commands commands;

        /// <summary>How long a command may keep the app busy before the phone shows the screen anyway.</summary>
        public static TimeSpan IdleLimit { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>What was printed while booting (the stand-ins' lines, the server's start).</summary>
        public string BootOutput { get; private set; }

        public Application App => app;

        /// <summary>
        /// Boots the phone once per process: the data folder as the app's personal folder (HOME),
        /// the server stand-in unless startServer is false or a server already listens, Xamarin.Forms
        /// and the phone's services, then `new App()` on the main thread. Later calls return the same phone.
        /// </summary>
        public static Phone Boot(string dataDir, bool startServer = true)
        {
            lock (bootLock)
            {
                if (bootCrash != null) throw bootCrash;
                if (booted != null) return booted;
                var home = Path.GetFullPath(dataDir);
                Directory.CreateDirectory(home);
                Environment.SetEnvironmentVariable("HOME", home);
                // The app's personal folder ($HOME/Documents on .NET for Unix) must exist, or GetFolderPath answers "".
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
                Console.SetOut(output);
                HttpWatch.Start();
                if (startServer) ServerHost.StartUnlessListening();
                var phone = new Phone();
                try
                {
                    phone.loop.Send(_ => phone.StartApp(), null);
                }
                catch (Exception e)
                {
                    throw bootCrash = new AppCrashException(e, output.Take());
                }
                phone.WaitIdle();
                try { phone.ThrowIfCrashed(); }
                catch (AppCrashException e) { throw bootCrash = e; }
                phone.BootOutput = output.Take();
                return booted = phone;
            }
        }

        void StartApp()
        {
            Xamarin.Forms.Device.PlatformServices = new PlatformServices(loop);
            Xamarin.Forms.Device.Info = new PhoneInfo();
            Xamarin.Forms.Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IAnalyticService, AnalyticsStandIn>();
            DependencyService.Register<IGAService, AnalyticsStandIn>();
            DependencyService.Register<IInfoService, AppInfoStandIn>();
            DependencyService.Register<IClipboardService, ClipboardStandIn>();
            DependencyService.Register<IDialer, DialerStandIn>();
            DependencyService.Register<IUserContactsService, ContactsStandIn>();
            LanriZo.Data.AuthenticationProvider.Instance.endPoints = 3;   // the server stand-in

            app = new App();
            renderer = new Renderer(app);
            commands = new Commands(app, renderer);
            renderer.EnableAll();
            renderer.SyncAppearing();
            loop.AfterEachItem = renderer.SyncAppearing;
            app.SendStart();
        }

        /// <summary>
        /// Runs one command line (see Commands), waits until the app is idle, and returns what was
        /// printed: the echoed command, the app's and the stand-ins' lines, then the screen.
        /// Throws AppCrashException when an exception escaped the app's code.
        /// </summary>
        public string Run(string commandLine)
        {
            Print("> " + commandLine);
            try
            {
                loop.Send(_ => { renderer.EnableAll(); commands.Execute(commandLine); }, null);
            }
            catch (DeviceError e)
            {
                Print("[device] " + e.Message);
            }
            catch (TimeoutException e)
            {
                throw new AppCrashException(e, output.Take());
            }
            catch (Exception e)
            {
                loop.Crash ??= e;
            }
            if (commandLine.Trim() == "quit")
                return output.Take();
            if (!WaitIdle())
                Print($"[device] the app is still busy after {IdleLimit.TotalSeconds} s");
            ThrowIfCrashed();
            string screen;
            try { screen = OnMain(() => { renderer.EnableAll(); return Screen.Show(app, renderer.Alerts); }); }
            catch (Exception e) { loop.Crash ??= e; screen = ""; }
            ThrowIfCrashed();
            return output.Take() + screen;
        }

        /// <summary>
        /// Waits until the main queue is empty, no animation runs, no HTTP request is in flight and
        /// no async void method is pending (or an alert waits for an answer), for 50 ms in a row.
        /// False when that did not happen within IdleLimit.
        /// </summary>
        public bool WaitIdle()
        {
            var clock = Stopwatch.StartNew();
            for (int calm = 0; calm < 5; Thread.Sleep(10))
            {
                if (loop.Crash != null) return true;
                if (clock.Elapsed > IdleLimit) return false;
                bool idle = loop.QueueEmpty && HttpWatch.InFlight == 0 && !LoopTicker.Running
                    && (loop.PendingAsyncVoids == 0 || renderer?.Alerts.Count > 0);
                calm = idle ? calm + 1 : 0;
            }
            return true;
        }

        void ThrowIfCrashed()
        {
            var crash = loop.Crash;
            if (crash == null) return;
            loop.Crash = null;   // the next test may go on with the same phone
            throw new AppCrashException(crash, output.Take());
        }

        /// <summary>Runs f on the main thread and returns its result; its exception comes to the caller.</summary>
        public T OnMain<T>(Func<T> f)
        {
            T result = default;
            loop.Send(_ => result = f(), null);
            return result;
        }

        public void OnMain(Action a) => loop.Send(_ => a(), null);

        /// <summary>The page on screen: the top modal page, else the menu when open, else the detail's current page.</summary>
        public Page CurrentPage => OnMain(() => Screen.CurrentPage(app));

        /// <summary>The visible element of the current page with that x:Name (or, failing that, showing that text); null when none.</summary>
        public Element Find(string name) => OnMain(() => Tree.Find(Screen.CurrentPage(app), name, byText: true));

        /// <summary>The screen as `show` prints it.</summary>
        public string Screenshot() => OnMain(() => Screen.Show(app, renderer.Alerts));

        /// <summary>The alerts on screen, oldest first.</summary>
        public IReadOnlyList<AlertArguments> OpenAlerts => OnMain(() => renderer.Alerts.ToList());

        /// <summary>Prints a line of the phone or of a stand-in into the current command's output.</summary>
        public static void Print(string line) => Console.Out.WriteLine(line);

        /// <summary>Collects what is written to the console while the phone runs.</summary>
        sealed class Sink : TextWriter
        {
            readonly StringBuilder text = new();
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char value) { lock (text) text.Append(value); }
            public override void Write(string value) { lock (text) text.Append(value); }

            public string Take()
            {
                lock (text)
                {
                    var s = text.ToString();
                    text.Clear();
                    return s;
                }
            }
        }
    }
}
