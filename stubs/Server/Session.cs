// Part of the backend server stand-in: one connected app. Frames are cut by Wire.FrameBuffer;
// each request goes to the method marked [Handles(protocol)] in one of the partial files
// (Session.Account.cs, ...), so each domain lives in its own file and adding one touches no other.
// Request: header words, u16 Index, u32 Timestamp, [u32 UserId], body. Reply and push: header
// words, u16 Index (the request's), u32 Timestamp, u16 Code, body.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace Server
{
    public partial class Session
    {
        [AttributeUsage(AttributeTargets.Method)]
        protected sealed class HandlesAttribute : Attribute
        {
            public readonly int Protocol;

            /// <summary>False for requests the app sends as a plain TcpRequest: no UserId after the timestamp.</summary>
            public bool UserId = true;

            public HandlesAttribute(int protocol)
            {
                Protocol = protocol;
            }
        }

        public class Request
        {
            public int Protocol;
            public ushort Index;
            public uint UserId;
            public Wire.Reader Body;
        }

        /// <summary>Code bits the app acts on (Error.DealWithTCPCode): 0x80 shows a tip, the low 7 bits pick its text.</summary>
        protected const ushort TipPhoneNotRegistered = 0x80 | 21;

        private static readonly Dictionary<int, (HandlesAttribute Handles, MethodInfo Method)> sHandlers =
            typeof(Session).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(m => (Handles: m.GetCustomAttribute<HandlesAttribute>(), Method: m))
                .Where(h => h.Handles != null)
                .ToDictionary(h => h.Handles.Protocol);

        private readonly ServerHost mHost;
        private readonly Socket mSocket;
        private readonly object mSendLock = new object();

        public string Address { get; }

        public string Ip { get; }

        /// <summary>The staff account logged in on this connection, or null.</summary>
        public Staff User { get; set; }

        protected Store Store => mHost.Store;

        internal Session(ServerHost host, Socket socket)
        {
            mHost = host;
            mSocket = socket;
            Address = socket.RemoteEndPoint.ToString();
            Ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
        }

        /// <summary>Reads and handles requests until the app or the server closes the link.</summary>
        internal void Run()
        {
            Log("connected");
            var frames = new Wire.FrameBuffer();
            var data = new byte[4096];
            try
            {
                int count;
                while ((count = mSocket.Receive(data)) > 0)
                {
                    foreach (var frame in frames.Push(data, count))
                        Handle(frame);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            mHost.Remove(this);
            Log("disconnected");
        }

        internal void Close()
        {
            try
            {
                mSocket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            mSocket.Close();
        }

        private void Handle(Wire.Frame frame)
        {
            var request = new Request
            {
                Protocol = frame.Protocol,
                Index = frame.Body.U16(),
                Body = frame.Body,
            };
            request.Body.U32(); // Timestamp
            if (request.Protocol != 0)
                LogFrame("<==", request.Protocol, request.Index, frame.Bytes);
            if (!sHandlers.TryGetValue(request.Protocol, out var handler))
            {
                Log($"no handler for {request.Protocol}");
                return;
            }
            try
            {
                if (handler.Handles.UserId)
                    request.UserId = request.Body.U32();
                handler.Method.Invoke(this, new object[] { request });
            }
            catch (Exception e)
            {
                Log($"{request.Protocol} failed: {(e as TargetInvocationException)?.InnerException ?? e}");
            }
        }

        /// <summary>The app answers the server's heartbeat with protocol 0, sub 1 and no body.</summary>
        [Handles(0, UserId = false)]
        private void OnHeart(Request request)
        {
        }

        /// <summary>Sends a frame: protocol, sub 0, version 8, then Index, Timestamp, Code and the body.</summary>
        public void Send(int protocol, ushort index, Wire.Writer body = null, ushort code = 0)
        {
            var payload = new Wire.Writer().U16(index).U32(Store.Now).U16(code).Raw(body?.ToArray() ?? Array.Empty<byte>());
            byte[] bytes = Wire.Writer.Frame(protocol, 0, 8, payload.ToArray());
            try
            {
                lock (mSendLock)
                    mSocket.Send(bytes);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Log($"could not send {protocol}: {e.Message}");
                return;
            }
            if (protocol != 0)
                LogFrame("==>", protocol, index, bytes, code);
        }

        /// <summary>Answers a request: the reply carries the request's Index.</summary>
        public void Reply(Request request, int protocol, Wire.Writer body = null, ushort code = 0)
        {
            Send(protocol, request.Index, body, code);
        }

        /// <summary>A list reply: the _suc frame with the items when there are any, then the _over frame.</summary>
        private void ReplyList(Request request, int sucProtocol, int count, Wire.Writer items, int overProtocol, Wire.Writer over)
        {
            if (count > 0)
                Reply(request, sucProtocol, items);
            Reply(request, overProtocol, over);
        }

        public void Log(string line)
        {
            mHost.Log($"[{Address}] {line}");
        }

        private void LogFrame(string direction, int protocol, ushort index, byte[] bytes, ushort code = 0)
        {
            string line = $"{direction} {protocol} index {index}" + (code != 0 ? $" code 0x{code:x}" : "") + $" ({bytes.Length} bytes)";
            if (mHost.LogFrames)
                line += ": " + string.Join(" ", bytes.Select(b => b.ToString("x2")));
            Log(line);
        }
    }
}
