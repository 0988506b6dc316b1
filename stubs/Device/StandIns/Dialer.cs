// Stands in for the phone's dialer (IDialer): prints and records the number; the call always starts.
using System.Collections.Generic;
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class DialerStandIn : IDialer
    {
        public static readonly List<string> Dialed = new();

        public bool Dial(string number)
        {
            lock (Dialed) Dialed.Add(number);
            Phone.Print("[dialer] " + number);
            return true;
        }
    }
}
