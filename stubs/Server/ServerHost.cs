// Stand-in for the backend server the app logs in to, and its update source: TCP on
// Configuration.json's Host/Port speaking the app's framing (Wire.cs), replies computed from an
// in-memory Store; HTTP on the Url's port (UpdateSource). Usable in-process (tests) or from
// Program.cs (console).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Server
{
    public class ServerHost : IDisposable
    {
        private const int HeartbeatSeconds = 20;

        private readonly IPAddress mAddress;
        private readonly List<Session> mSessions = new List<Session>();
        private TcpListener mListener;
        private Timer mHeartbeat;

        public Store Store { get; }

        public UpdateSource Update { get; }

        public int TcpPort { get; private set; }

        public int HttpPort => Update.Port;

        /// <summary>Each console line: connections, messages, SMS codes (as the SMS would read).</summary>
        public event Action<string> Output;

        /// <summary>Add each frame's bytes in hex to its console line.</summary>
        public bool LogFrames { get; set; }

        /// <param name="configPath">The bundled Configuration.json; by default found beside the executable or in the repo's src/StreamingAssets.</param>
        /// <param name="accountsPath">The staff accounts to seed (JSON array); by default accounts.json beside the executable.</param>
        /// <param name="tcpPort">Default: the config's Port; 0: any free port.</param>
        /// <param name="httpPort">Default: the port of the config's Url; 0: any free port.</param>
        public ServerHost(string configPath = null, string accountsPath = null, int? tcpPort = null, int? httpPort = null)
        {
            var bundled = UpdateConfig.Load(configPath ?? FindBundledConfig());
            mAddress = IPAddress.Parse(bundled.Config.Host);
            TcpPort = tcpPort ?? bundled.Config.Port;
            Store = new Store(accountsPath ?? Path.Combine(AppContext.BaseDirectory, "accounts.json"));
            Update = new UpdateSource(this, bundled, httpPort ?? new Uri(bundled.Url).Port);
        }

        private static string FindBundledConfig()
        {
            string beside = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Configuration.json");
            if (File.Exists(beside))
                return beside;
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "src", "StreamingAssets", "Configuration.json");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("src/StreamingAssets/Configuration.json not found");
        }

        /// <summary>
        /// Listens on both ports. A port given as 0 becomes a free one, kept for a later restart;
        /// the network config then names the ports in use.
        /// </summary>
        public void Start()
        {
            mListener = new TcpListener(mAddress, TcpPort);
            mListener.Start();
            TcpPort = ((IPEndPoint)mListener.LocalEndpoint).Port;
            Update.Start();
            var config = Update.Config;
            config.Config.Port = TcpPort;
            config.Url = WithPort(config.Url, HttpPort);
            config.Config.ApkA.ApkDownloadUrl = WithPort(config.Config.ApkA.ApkDownloadUrl, HttpPort);
            config.Config.ApkB.ApkDownloadUrl = WithPort(config.Config.ApkB.ApkDownloadUrl, HttpPort);
            Accept(mListener, "tcp", socket =>
            {
                var session = new Session(this, socket);
                lock (mSessions)
                    mSessions.Add(session);
                new Thread(session.Run) { IsBackground = true, Name = "session " + session.Address }.Start();
            });
            mHeartbeat = new Timer(_ => SendHeartbeat(), null, HeartbeatSeconds * 1000, HeartbeatSeconds * 1000);
            Log($"listening: TCP {mAddress}:{TcpPort}, HTTP {config.Url}");
        }

        private static string WithPort(string url, int port)
        {
            return new UriBuilder(url) { Port = port }.Uri.ToString();
        }

        /// <summary>Stops listening and drops every connection; the store is kept for a restart.</summary>
        public void Stop()
        {
            mHeartbeat?.Dispose();
            mListener?.Stop();
            Update.Stop();
            List<Session> sessions;
            lock (mSessions)
            {
                sessions = mSessions.ToList();
                mSessions.Clear();
            }
            foreach (var session in sessions)
                session.Close();
            Log("stopped");
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>On a thread of its own, hands each connection the listener accepts to accepted, until the listener stops.</summary>
        internal static void Accept(TcpListener listener, string threadName, Action<Socket> accepted)
        {
            new Thread(() =>
            {
                while (true)
                {
                    Socket socket;
                    try
                    {
                        socket = listener.AcceptSocket();
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    catch (InvalidOperationException)
                    {
                        // stopped (disposed, or before this thread first waited)
                        return;
                    }
                    accepted(socket);
                }
            }) { IsBackground = true, Name = threadName }.Start();
        }

        internal void Remove(Session session)
        {
            lock (mSessions)
                mSessions.Remove(session);
        }

        private List<Session> Sessions()
        {
            lock (mSessions)
                return mSessions.ToList();
        }

        public IEnumerable<Session> SessionsOf(uint staffId)
        {
            return Sessions().Where(s => s.User != null && s.User.Id == staffId);
        }

        private void SendHeartbeat()
        {
            foreach (var session in Sessions())
                session.Send(0, 0);
        }

        /// <summary>Pushes a server message (20003) to every logged-in app; returns how many got it.</summary>
        public int PushMessage(string msg)
        {
            var sessions = Sessions().Where(s => s.User != null).ToList();
            foreach (var session in sessions)
                session.Send(20003, 0, new Wire.Writer().U32(session.User.Id).U32(Store.Now).Str(msg));
            Log($"message pushed to {sessions.Count} app(s): {msg}");
            return sessions.Count;
        }

        internal void Log(string line)
        {
            Output?.Invoke(line);
        }
    }
}
