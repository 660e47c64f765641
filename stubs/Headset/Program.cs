// Stand-in for one headset, as a console program:
//   dotnet run --project stubs/Headset -- NAME MAC [--port N] [--version V] [--session SECONDS] [--heartbeat SECONDS] [--game ID]
// It connects to the tablet's Android stand-in (port: --port, else the setting MYOPIA_BT_PORT,
// else 47020), waiting until the tablet listens, prints each message it gets and sends, and takes
// typed commands for what happens on the device's side:
//   assist        ask the clinician for help (15012 with game type 6)
//   serial TEXT   serial port error (19999)
//   motor CODE    motor error (15029)
//   info TEXT     other device info (15027), e.g. a hardware error text or errorclear
//   corrupt       damage the next app file received, so its CRC check fails
//   disconnect    drop the link (it stays down)        connect   connect again
//   quit
// It reconnects by itself when the tablet closes the link (e.g. the app quits). --game ID picks
// the game the patient plays from the list the tablet sends with a training item (default: the
// first listed; the accommodation games are 0 E chart, 1-4, 6 and 7, src/TRAINING_GAME_ID.cs).
using System;
using System.Globalization;
using System.Threading;

namespace Headset
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Headset NAME MAC [--port N] [--version V] [--session SECONDS] [--heartbeat SECONDS] [--game ID]");
                return 2;
            }
            int port = int.Parse(Environment.GetEnvironmentVariable("MYOPIA_BT_PORT") ?? "47020");
            using var device = new Device(args[0], args[1]);
            for (int i = 2; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); break;
                    case "--version": device.Version = value; break;
                    case "--session": device.SessionSeconds = double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "--heartbeat": device.HeartbeatSeconds = double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "--game": device.Game = ushort.Parse(value); break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            device.Output += line => Console.WriteLine(line);
            // The headset keeps its link to the tablet up (reconnecting when the tablet closes
            // it) until told to disconnect.
            bool keepLink = true;
            new Thread(() =>
            {
                while (true)
                {
                    if (keepLink && !device.IsConnected)
                        Connect(device, port);
                    Thread.Sleep(1000);
                }
            }) { IsBackground = true }.Start();

            string command;
            while ((command = Console.ReadLine()) != null)
            {
                string[] parts = command.Trim().Split(' ', 2);
                string rest = parts.Length > 1 ? parts[1] : "";
                switch (parts[0])
                {
                    case "":
                        break;
                    case "assist": device.RequestHelp(); break;
                    case "serial": device.SendSerialError(rest); break;
                    case "motor": device.SendMotorError(ushort.Parse(rest)); break;
                    case "info": device.SendOtherInfo(rest); break;
                    case "corrupt":
                        device.CorruptNextFile = true;
                        Console.WriteLine("-- the next file received will be damaged");
                        break;
                    case "disconnect":
                        keepLink = false;
                        device.Disconnect();
                        break;
                    case "connect":
                        keepLink = true;
                        break;
                    case "quit": return 0;
                    default:
                        Console.WriteLine("-- commands: assist, serial TEXT, motor CODE, info TEXT, corrupt, disconnect, connect, quit");
                        break;
                }
            }
            // Input ended (e.g. started in the background): go on until stopped.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void Connect(Device device, int port)
        {
            Console.WriteLine($"-- connecting to the tablet on 127.0.0.1:{port}");
            while (true)
            {
                try
                {
                    device.Connect(port);
                    return;
                }
                catch (TimeoutException)
                {
                    Console.WriteLine("-- still waiting for the tablet");
                }
            }
        }
    }
}
