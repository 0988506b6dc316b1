// Stands in for the phone's package manager (IInfoService): the installed app's package name and
// version, taken from the app assembly.
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class AppInfoStandIn : IInfoService
    {
        static readonly System.Version version = typeof(App).Assembly.GetName().Version ?? new System.Version(1, 0, 0);

        public string PackageName => typeof(App).Assembly.GetName().Name;
        public string AppVersionName => $"{version.Major}.{version.Minor}.{System.Math.Max(version.Build, 0)}";
        public string AppVersionCode => (version.Major * 10000 + version.Minor * 100 + System.Math.Max(version.Build, 0)).ToString();
    }
}
