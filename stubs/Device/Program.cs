// The program's start: boots the phone stand-in with the app, then reads commands from standard
// input, one a line (so a file can be piped in), and prints what each did and the screen after it.
//   dotnet run --project stubs/Device [-- --data DIR] [--no-server]
using System;
using LanriZo.DeviceStandIn;

static class Program
{
    static int Main(string[] args)
    {
        string data = "run";
        bool server = true;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--no-server") server = false;
            else { Console.Error.WriteLine("usage: Device [--data DIR] [--no-server]   (commands on standard input)"); return 2; }
        }
        var stdout = Console.Out;
        AppDomain.CurrentDomain.UnhandledException += (s, e) => { stdout.WriteLine("CRASH: " + e.ExceptionObject); stdout.Flush(); };
        try
        {
            var phone = Phone.Boot(data, server);
            stdout.Write(phone.BootOutput);
            stdout.WriteLine("[device] ready; commands: show, type NAME TEXT, tap NAME|TEXT, pick NAME INDEX|TEXT, select NAME INDEX|TEXT, " +
                "menu TITLE, back, swipe left|right, answer BUTTON, link PATH, photo FILE, quit");
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                stdout.Write(phone.Run(line));
                stdout.WriteLine();
                stdout.Flush();
                if (line.Trim() == "quit") break;
            }
            return 0;
        }
        catch (AppCrashException crash)
        {
            stdout.Write(crash.Output);
            stdout.WriteLine(crash.Message);
            return 1;
        }
    }
}
