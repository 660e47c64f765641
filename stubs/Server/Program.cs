// Stand-in for the backend server and update source as a console program:
//   dotnet run --project stubs/Server [-- --frames]
// listens on the ports of src/StreamingAssets/Configuration.json and reads commands:
//   msg TEXT   push a server message (20003) to every logged-in app
//   quit       stop
// --frames adds each frame's bytes in hex to its line. With no console input it runs until killed.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var host = new ServerHost();
            host.LogFrames = Array.IndexOf(args, "--frames") >= 0;
            host.Output += line => Console.WriteLine($"{DateTime.Now:HH:mm:ss} {line}");
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit")
                {
                    host.Stop();
                    return 0;
                }
                if (line.StartsWith("msg "))
                    host.PushMessage(line.Substring(4).Trim());
                else if (line.Length > 0)
                    Console.WriteLine("commands: msg TEXT, quit");
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
