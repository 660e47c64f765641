// Stand-in for the Unity player's entry point: starts the host, then reads one command a line
// from standard input until `quit` or the end of input.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var host = Host.Start();
            string line;
            while (!host.HasQuit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                string output = host.Execute(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
            }
            host.Stop();
            return 0;
        }
    }
}
