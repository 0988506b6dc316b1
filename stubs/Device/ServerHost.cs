// Starts the server stand-in (stubs/Server) inside this process, unless something already
// listens on its address (a server started by hand, or by an earlier boot).
using System.Net.Sockets;

namespace LanriZo.DeviceStandIn
{
    static class ServerHost
    {
        public const string Url = "http://localhost:5080";

        public static void StartUnlessListening()
        {
            if (Listening())
            {
                Phone.Print($"[device] a server already answers on {Url}: the app uses it");
                return;
            }
            LanriZo.Server.ServerStandIn.Start(Url);
            Phone.Print($"[device] server stand-in started on {Url}");
        }

        static bool Listening()
        {
            try
            {
                using var client = new TcpClient();
                return client.ConnectAsync("localhost", 5080).Wait(500) && client.Connected;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
