// Stand-in for the activity's Bluetooth calls (the Java plug-in behind AndroidBluetooth): the
// tablet's Bluetooth server. Headsets (stubs/Headset) connect over TCP to 127.0.0.1 at the port
// the setting MYOPIA_BT_PORT names (default 47020; "0" takes any free port, and the bound port is
// then written back to MYOPIA_BT_PORT with StandInSettings.Set). Listening starts with
// SetBluetoothListener. The listener is called back from this stand-in's own threads, as Java
// does, one call at a time.
//
// The link (the same on both sides, see stubs/Headset/Device.cs): a stream of envelopes
//   u8 type | u32 length (big-endian) | payload
// type 1 HELLO       headset -> tablet, first: name, MAC (each u32 UTF-8 byte count + bytes)
// type 2 DATA        both ways: bytes of the app's frames (what SendBluetoothData and
//                    ReceivedData carry)
// type 3 FILE_CHUNK  tablet -> headset: the next bytes of the file SendFileByMacToDevice sends
// type 4 FILE_END    tablet -> headset: the file is complete (empty payload)
// A HELLO makes OnConnectedMeListener(name, mac); the link closing, from either side, makes
// OnDisConeectedMeListener(mac). Discovery lists the headsets that have connected before, with
// bond state BOND_BONDED (12) once Pairing(mac) was called for them, else BOND_NONE (10).
// SetDiscoverableTimeout makes the tablet discoverable for 120 s; CheckDiscoverable answers it.
// SendFileByMacToDevice sends 1 KB every 250 ms (about 4 KB/s, a slow Bluetooth link), so the
// progress it reports can be seen.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Android
{
    public partial class Activity
    {
        private const byte BtHello = 1, BtData = 2, BtFileChunk = 3, BtFileEnd = 4;
        private const int BtFileChunkSize = 1024, BtFileChunkPauseMs = 250;

        private readonly object mBtLock = new object();
        private readonly object mBtCallbackLock = new object();
        private AndroidJavaProxy mBtListener;
        private TcpListener mBtServer;
        private readonly Dictionary<string, BtLink> mBtLinks = new Dictionary<string, BtLink>();
        private readonly Dictionary<string, string> mBtSeen = new Dictionary<string, string>();
        private readonly HashSet<string> mBtBonded = new HashSet<string>();
        private DateTime mBtDiscoverableUntil = DateTime.MinValue;

        /// <summary>One connected headset: its socket, name and MAC.</summary>
        private sealed class BtLink
        {
            public TcpClient Client;
            public NetworkStream Stream;
            public string Name, Mac;
        }

        public bool SetBluetoothListener(AndroidJavaProxy listener)
        {
            mBtListener = listener;
            return OpenBluetooth();
        }

        /// <summary>Starts the server socket (the adapter being on).</summary>
        private bool OpenBluetooth()
        {
            lock (mBtLock)
            {
                if (mBtServer != null)
                    return true;
                int port = int.Parse(StandInSettings.Get("MYOPIA_BT_PORT", "47020"));
                var server = new TcpListener(IPAddress.Loopback, port);
                server.Start();
                mBtServer = server;
                port = ((IPEndPoint)server.LocalEndpoint).Port;
                StandInSettings.Set("MYOPIA_BT_PORT", port.ToString());
                Debug.Log($"[bt] listening for headsets on 127.0.0.1:{port}");
                new Thread(() => AcceptHeadsets(server)) { IsBackground = true, Name = "bt-accept" }.Start();
                return true;
            }
        }

        private bool CloseBluetooth()
        {
            List<BtLink> links;
            lock (mBtLock)
            {
                mBtServer?.Stop();
                mBtServer = null;
                links = new List<BtLink>(mBtLinks.Values);
            }
            foreach (BtLink link in links)
                link.Client.Close();
            return true;
        }

        public bool DisposeAndroidNative()
        {
            mBtListener = null;
            return CloseBluetooth();
        }

        public bool StartDiscovery()
        {
            var found = new List<(string name, string mac, int status)>();
            lock (mBtLock)
            {
                foreach (var pair in mBtSeen)
                    found.Add((pair.Value, pair.Key, mBtBonded.Contains(pair.Key) ? 12 : 10));
            }
            new Thread(() =>
            {
                foreach (var device in found)
                    BtCallback("OnSearchListener", device.name, device.mac, -60, device.status);
                BtCallback("OnSearchListenerOver");
            }) { IsBackground = true, Name = "bt-discovery" }.Start();
            return true;
        }

        public bool Pairing(string mac)
        {
            lock (mBtLock)
            {
                if (!mBtSeen.ContainsKey(mac))
                    return false;
                mBtBonded.Add(mac);
                return true;
            }
        }

        public bool IsConnected(string mac)
        {
            lock (mBtLock)
                return mBtLinks.ContainsKey(mac);
        }

        /// <summary>Drops the link; the headset's reader then reports the disconnect.</summary>
        public bool StopByMac(string mac)
        {
            BtLink link = FindLink(mac);
            link?.Client.Close();
            return link != null;
        }

        public bool SendBluetoothData(string mac, sbyte[] data)
        {
            BtLink link = FindLink(mac);
            if (link == null)
                return false;
            var bytes = new byte[data.Length];
            Buffer.BlockCopy(data, 0, bytes, 0, data.Length);
            return WriteEnvelope(link, BtData, bytes);
        }

        /// <summary>Streams the file in chunks on its own thread, with SendProgress after each and SendFileOver at the end.</summary>
        public bool SendFileByMacToDevice(string mac, string path)
        {
            BtLink link = FindLink(mac);
            if (link == null || !File.Exists(path))
                return false;
            byte[] bytes = File.ReadAllBytes(path);
            Debug.Log($"[bt] sending {path} ({bytes.Length} bytes) to {mac}");
            new Thread(() =>
            {
                for (int sent = 0; sent < bytes.Length;)
                {
                    int n = Math.Min(BtFileChunkSize, bytes.Length - sent);
                    if (!WriteEnvelope(link, BtFileChunk, new ReadOnlySpan<byte>(bytes, sent, n).ToArray()))
                        return;
                    sent += n;
                    BtCallback("SendProgress", mac, (long)sent, (long)bytes.Length);
                    Thread.Sleep(BtFileChunkPauseMs);
                }
                if (WriteEnvelope(link, BtFileEnd, Array.Empty<byte>()))
                    BtCallback("SendFileOver", mac);
            }) { IsBackground = true, Name = "bt-file" }.Start();
            return true;
        }

        public bool SetDiscoverableTimeout()
        {
            mBtDiscoverableUntil = DateTime.UtcNow.AddSeconds(120);
            Debug.Log("[bt] discoverable for 120 s");
            return true;
        }

        public bool CheckDiscoverable()
        {
            return DateTime.UtcNow < mBtDiscoverableUntil;
        }

        private BtLink FindLink(string mac)
        {
            lock (mBtLock)
                return mac != null && mBtLinks.TryGetValue(mac, out BtLink link) ? link : null;
        }

        private void AcceptHeadsets(TcpListener server)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = server.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => ServeHeadset(client)) { IsBackground = true, Name = "bt-link" }.Start();
            }
        }

        /// <summary>Reads one headset's envelopes until the link closes.</summary>
        private void ServeHeadset(TcpClient client)
        {
            var link = new BtLink { Client = client, Stream = client.GetStream() };
            try
            {
                while (true)
                {
                    byte type = ReadExactly(link.Stream, 1)[0];
                    int length = (int)BinaryPrimitives.ReadUInt32BigEndian(ReadExactly(link.Stream, 4));
                    byte[] payload = ReadExactly(link.Stream, length);
                    if (type == BtHello && link.Mac == null)
                    {
                        int nameLength = (int)BinaryPrimitives.ReadUInt32BigEndian(payload);
                        link.Name = Encoding.UTF8.GetString(payload, 4, nameLength);
                        link.Mac = Encoding.UTF8.GetString(payload, 8 + nameLength,
                            (int)BinaryPrimitives.ReadUInt32BigEndian(new ReadOnlySpan<byte>(payload, 4 + nameLength, 4)));
                        Register(link);
                    }
                    else if (type == BtData && link.Mac != null)
                    {
                        var data = new sbyte[payload.Length];
                        Buffer.BlockCopy(payload, 0, data, 0, payload.Length);
                        BtCallback("ReceivedData", link.Mac, data);
                    }
                }
            }
            catch (Exception)
            {
                // The link closed (either side) or sent something unreadable.
            }
            client.Close();
            bool current;
            lock (mBtLock)
            {
                current = link.Mac != null && mBtLinks.TryGetValue(link.Mac, out BtLink now) && now == link;
                if (current)
                    mBtLinks.Remove(link.Mac);
            }
            if (current)
            {
                Debug.Log($"[bt] headset {link.Name} ({link.Mac}) disconnected");
                BtCallback("OnDisConeectedMeListener", link.Mac);
            }
        }

        /// <summary>A headset that connects again under the same MAC replaces its old link.</summary>
        private void Register(BtLink link)
        {
            BtLink old;
            lock (mBtLock)
            {
                mBtLinks.TryGetValue(link.Mac, out old);
                mBtLinks[link.Mac] = link;
                mBtSeen[link.Mac] = link.Name;
            }
            if (old != null)
            {
                old.Client.Close();
                BtCallback("OnDisConeectedMeListener", link.Mac);
            }
            Debug.Log($"[bt] headset {link.Name} ({link.Mac}) connected");
            BtCallback("OnConnectedMeListener", link.Name, link.Mac);
        }

        private static bool WriteEnvelope(BtLink link, byte type, byte[] payload)
        {
            var bytes = new byte[5 + payload.Length];
            bytes[0] = type;
            BinaryPrimitives.WriteUInt32BigEndian(new Span<byte>(bytes, 1, 4), (uint)payload.Length);
            payload.CopyTo(bytes, 5);
            try
            {
                lock (link)
                    link.Stream.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }

        /// <summary>Calls the app's listener, one callback at a time across all threads.</summary>
        private void BtCallback(string method, params object[] args)
        {
            lock (mBtCallbackLock)
            {
                AndroidJavaProxy listener = mBtListener;
                if (listener == null)
                    return;
                try
                {
                    listener.Invoke(method, args);
                }
                catch (Exception e)
                {
                    Debug.LogError($"[bt] {method} failed: {e}");
                }
            }
        }
    }
}
