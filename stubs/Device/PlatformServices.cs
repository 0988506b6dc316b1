// What Xamarin.Forms asks of the platform (on a phone, Forms.Init in the Android project sets these up):
// the main thread, timers, the animation ticker, screen metrics and the system text styles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanriZo.DeviceStandIn
{
    sealed class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        static readonly HashSet<Timer> timers = new();   // kept alive while they run

        public PlatformServices(MainLoop loop) { this.loop = loop; }

        public string RuntimePlatform => Device.Android;
        public bool IsInvokeRequired => !loop.IsMainThread;
        /// <summary>
        /// Fixed at Light here; on Android, Xamarin.Forms reports the theme the system is set to.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
        public Ticker CreateTicker() => new LoopTicker(loop);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Post(__ =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else lock (timers) { timers.Remove(timer); timer.Dispose(); }
            }, null));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        /// <summary>
        /// Fixed sizes here, ignoring the element type and useOldSizes that Android's sizes depend
        /// on.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, _ => 18,
        };
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        /// <summary>
        /// Throws here; on Android this returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on this phone stand-in");
        /// <summary>
        /// Only printed here; on Android the URI is opened in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Print("[browser] " + uri);
        public void QuitApplication() => Phone.Print("[device] the app asked to quit");
        /// <summary>
        /// Every view measures 100 x 40 here, whatever its content and constraints; Android
        /// measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));
    }

    /// <summary>The animation clock: while an animation runs, it ticks from the main loop every 10 ms.</summary>
    sealed class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        Timer timer;
        public static volatile bool Running;

        public LoopTicker(MainLoop loop) { this.loop = loop; }

        protected override void EnableTimer()
        {
            Running = true;
            timer = new Timer(_ => loop.Post(__ => { if (Running) SendSignals(16); }, null), null, 10, 10);
        }

        protected override void DisableTimer()
        {
            Running = false;
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>A 360 x 640 dp phone screen at 3x.</summary>
    sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    /// <summary>The platform's text styles, which Device.Styles names.</summary>
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var styles = new ResourceDictionary();
            void Add(string key, double size) =>
                styles[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            Add(Device.Styles.TitleStyleKey, 22);
            Add(Device.Styles.SubtitleStyleKey, 18);
            Add(Device.Styles.BodyStyleKey, 14);
            Add(Device.Styles.CaptionStyleKey, 12);
            Add(Device.Styles.ListItemTextStyleKey, 16);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return styles;
        }
    }
}
