// Stand-in for the update source (the HTTP side of the backend): serves the network
// Configuration.json at the config's Url and the apk files it names, with Content-Length.
// A small HTTP/1.1 server on a TcpListener: GET and HEAD, one request per connection.
// MYOPIA_UPDATE_CONFIG (environment) names a config file to serve instead, for console tries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Server
{
    /// <summary>Configuration.json as VersionCtr reads it (VersionConfig).</summary>
    public class UpdateConfig
    {
        public uint Version { get; set; }
        public string Url { get; set; }
        public Part Config { get; set; }

        public class Part
        {
            public string Host { get; set; }
            public int Port { get; set; }
            public Apk ApkA { get; set; }
            public Apk ApkB { get; set; }
        }

        public class Apk
        {
            public string AppVersionCode { get; set; }
            public int ForceUpdate { get; set; }
            public string Crc { get; set; }
            public string UpdateMsg { get; set; }
            public string ApkDownloadUrl { get; set; }
        }

        public static UpdateConfig Load(string path)
        {
            return JsonSerializer.Deserialize<UpdateConfig>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        public string ToJson()
        {
            return JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }
    }

    public class UpdateSource
    {
        private readonly ServerHost mHost;
        private TcpListener mListener;

        /// <summary>The network config served at its Url; tests may change it.</summary>
        public UpdateConfig Config { get; }

        /// <summary>Serve the config as an empty body.</summary>
        public bool EmptyConfig { get; set; }

        /// <summary>The tablet app (ApkA) and the headset app (ApkB): blank placeholder bytes.</summary>
        public byte[] ApkA { get; set; } = new byte[4096];
        public byte[] ApkB { get; set; } = new byte[8192];

        public int Port { get; private set; }

        /// <summary>
        /// The bundled config with each apk's Crc filled in. To try updates from the console, the
        /// environment variable MYOPIA_UPDATE_CONFIG may name a config file served in its place
        /// (ports set as for the bundled one): an empty file serves an empty body, and a Crc it
        /// gives is served as given.
        /// </summary>
        internal UpdateSource(ServerHost host, UpdateConfig bundled, int port)
        {
            mHost = host;
            string given = Environment.GetEnvironmentVariable("MYOPIA_UPDATE_CONFIG");
            EmptyConfig = !string.IsNullOrEmpty(given) && new FileInfo(given).Length == 0;
            Config = string.IsNullOrEmpty(given) || EmptyConfig
                ? JsonSerializer.Deserialize<UpdateConfig>(bundled.ToJson())
                : UpdateConfig.Load(given);
            if (string.IsNullOrEmpty(Config.Config.ApkA.Crc))
                Config.Config.ApkA.Crc = Wire.Crc.Of(ApkA);
            if (string.IsNullOrEmpty(Config.Config.ApkB.Crc))
                Config.Config.ApkB.Crc = Wire.Crc.Of(ApkB);
            Port = port;
        }

        internal void Start()
        {
            mListener = new TcpListener(IPAddress.Parse(new Uri(Config.Url).Host), Port);
            mListener.Start();
            Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
            ServerHost.Accept(mListener, "http", socket => ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    Serve(socket);
                }
                catch (IOException e)
                {
                    // The client went away before the whole answer was written.
                    mHost.Log($"http: {e.Message}");
                }
            }));
        }

        internal void Stop()
        {
            mListener?.Stop();
        }

        private void Serve(Socket socket)
        {
            using (socket)
            using (var stream = new NetworkStream(socket))
            {
                var head = new List<byte>();
                var one = new byte[1];
                while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
                {
                    if (stream.Read(one, 0, 1) == 0)
                        return;
                    head.Add(one[0]);
                }
                string[] requestLine = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n")[0].Split(' ');
                string method = requestLine[0];
                string path = requestLine[1];

                string status = "200 OK";
                string type = "application/octet-stream";
                byte[] body;
                if (path == new Uri(Config.Url).AbsolutePath)
                {
                    type = "application/json; charset=utf-8";
                    body = EmptyConfig ? Array.Empty<byte>() : Encoding.UTF8.GetBytes(Config.ToJson());
                }
                else if (path == new Uri(Config.Config.ApkA.ApkDownloadUrl).AbsolutePath)
                {
                    body = ApkA;
                }
                else if (path == new Uri(Config.Config.ApkB.ApkDownloadUrl).AbsolutePath)
                {
                    body = ApkB;
                }
                else
                {
                    status = "404 Not Found";
                    body = Array.Empty<byte>();
                }
                mHost.Log($"http {method} {path}: {status}, {body.Length} bytes");
                var header = $"HTTP/1.1 {status}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(header));
                if (method != "HEAD")
                    stream.Write(body);
            }
        }
    }
}
