// Stand-in for the backend server and update source as a console program:
//   dotnet run --project stubs/Server [-- --frames]
// listens on the ports of src/StreamingAssets/Configuration.json and reads commands:
//   msg TEXT   push a server message (20003) to every logged-in app
//   patient ACCOUNT PHONE NAME [training]   put a patient on file for a staff account
//   records PEOPLEID   file sample training records and checks for a patient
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
                else if (line.StartsWith("patient "))
                    Console.WriteLine(host.Store.SeedPatient(line.Substring(8)));
                else if (line.StartsWith("records "))
                    Console.WriteLine(host.Store.SeedRecords(line.Substring(8)));
                else if (line.Length > 0)
                    Console.WriteLine("commands: msg TEXT, patient ACCOUNT PHONE NAME [training], records PEOPLEID, quit");
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
