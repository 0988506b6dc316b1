// Stands in for the phone's clipboard (IClipboardService): keeps the last text copied and prints it.
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class ClipboardStandIn : IClipboardService
    {
        /// <summary>What the clipboard holds; null until the app copies something.</summary>
        public static string Text { get; set; }

        public void CopyToClipboard(string text)
        {
            Text = text;
            Phone.Print("[clipboard] " + text);
        }
    }
}
