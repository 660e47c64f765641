// Stand-in for a headset (the training device the app calls the "B machine"): its Bluetooth link
// to the tablet and the messages it exchanges. Used by the console
// program (Program.cs) and, in-process, by tests. Device.Session.cs holds what it does with each
// request.
//
// The link: a TCP connection to 127.0.0.1 at the port the tablet's Android stand-in listens on
// (setting MYOPIA_BT_PORT, default 47020). It carries envelopes, the same on both sides (see
// stubs/Android/Activity.Bluetooth.cs):
//   u8 type | u32 length (big-endian) | payload
// type 1 HELLO       headset -> tablet, first: name, MAC (each u32 UTF-8 byte count + bytes)
// type 2 DATA        both ways: bytes of the app's frames
// type 3 FILE_CHUNK  tablet -> headset: the next bytes of a file (the headset app update)
// type 4 FILE_END    tablet -> headset: the file is complete
// Frames use the app's framing (stubs/Server/Wire.cs). The headset's frames carry Version 2, so
// after the header comes its own u16 Index, then its MAC, then the fields; the tablet's frames
// then carry the tablet's index and the MAC too.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Headset
{
    /// <summary>One message on the link, with its fields in wire order: BtIndex (the sender's u16 index) and Mac first.</summary>
    public class Message
    {
        public int Protocol { get; }
        /// <summary>True for a message the headset sent, false for one it got.</summary>
        public bool Sent { get; }
        public IReadOnlyList<KeyValuePair<string, object>> Fields { get; }

        public Message(int protocol, bool sent, List<KeyValuePair<string, object>> fields)
        {
            Protocol = protocol;
            Sent = sent;
            Fields = fields;
        }

        /// <summary>The field of that name, or null.</summary>
        public object this[string name] => Fields.FirstOrDefault(f => f.Key == name).Value;

        public override string ToString()
        {
            var text = new StringBuilder(Sent ? "=> " : "<= ").Append(Protocol);
            foreach (var field in Fields)
            {
                string value = field.Value is float f ? f.ToString(CultureInfo.InvariantCulture) : Convert.ToString(field.Value, CultureInfo.InvariantCulture);
                text.Append(' ').Append(field.Key).Append('=').Append(value);
            }
            return text.ToString();
        }
    }

    public partial class Device : IDisposable
    {
        private const byte Hello = 1, Data = 2, FileChunk = 3, FileEnd = 4;

        /// <summary>Fields of each tablet request after its index and MAC: name:type, type h u16, u u32, i i32, f f32, q u64, s string.</summary>
        private static readonly Dictionary<int, string> RequestFields = new Dictionary<int, string>
        {
            [24998] = "",
            [25000] = "year:u month:u day:u hourOfDay:u minute:u second:u millisecond:u",
            [25001] = "GameType:h Json:s GameInfoJson:s",
            [25002] = "",
            [25005] = "",
            [25006] = "State:h",
            [25007] = "Name:s",
            [25008] = "Update:h Content:s",
            [25009] = "APKName:s APKLength:q",
            [25011] = "Crc32:s",
            [25012] = "Orientation:h",
            [25013] = "Pupillarydis:h Jawdis:h",
            [25015] = "State:h CurState:u ModeIndex:i JSLMD:f PictureType:i A_BStartJihe:i",
            [25016] = "",
            [25018] = "SoundValue:h EffectSound:h",
            [25019] = "",
            [25020] = "Voicecontrol:u Keyboardcontrol:u",
            [25021] = "dominanteye:u",
            [25022] = "MoveTime:f RedBeginX:f RedEndX:f BlueBeginX:f BlueEndX:f",
            [25024] = "",
            [25025] = "",
            [25026] = "",
            [25030] = "peopleid:u CheckIndex:u",
        };

        public string Name { get; private set; }
        public string Mac { get; }
        /// <summary>The headset app's version, sent in 15008.</summary>
        public string Version { get; set; } = "1.0.0";
        /// <summary>Real seconds a training game or a timed check step lasts.</summary>
        public double SessionSeconds { get; set; } = 10;
        public double HeartbeatSeconds { get; set; } = 5;
        /// <summary>The game the patient picks from the tablet's game list by id; null (or one not listed): the first.</summary>
        public ushort? Game { get; set; }
        /// <summary>When set, the next file received is damaged before its CRC is taken (then the flag clears).</summary>
        public bool CorruptNextFile { get; set; }
        /// <summary>The state last reported in 15006 (BLUETOOTH_DEVICE_STATE numbers).</summary>
        public int State { get; private set; }
        public bool IsConnected => mClient != null;
        /// <summary>One line for each message got or sent and each link event.</summary>
        public event Action<string> Output;

        private readonly BlockingCollection<Action> mWork = new BlockingCollection<Action>();
        private readonly Timer mTimer;
        private readonly Stopwatch mClock = Stopwatch.StartNew();
        private readonly List<Message> mMessages = new List<Message>();
        private TcpClient mClient;
        private Wire.FrameBuffer mFrames;
        private ushort mIndex;
        private double mLastTick, mNextHeartbeat;

        public Device(string name, string mac)
        {
            Name = name;
            Mac = mac;
            new Thread(Work) { IsBackground = true, Name = "headset-" + mac }.Start();
            mTimer = new Timer(_ => Post(Tick), null, 100, 100);
        }

        /// <summary>Connects to the tablet, retrying until it listens or the time is up; then says HELLO and sends 15000.</summary>
        public void Connect(int port, double timeoutSeconds = 30)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            TcpClient client;
            while (true)
            {
                client = new TcpClient();
                try
                {
                    client.Connect(IPAddress.Loopback, port);
                    break;
                }
                catch (SocketException)
                {
                    client.Dispose();
                    if (DateTime.UtcNow >= end)
                        throw new TimeoutException($"no tablet listening on 127.0.0.1:{port}");
                    Thread.Sleep(200);
                }
            }
            Do(() =>
            {
                mClient?.Close();
                mClient = client;
                mFrames = new Wire.FrameBuffer();
                mNextHeartbeat = mClock.Elapsed.TotalSeconds + HeartbeatSeconds;
                var hello = new Wire.Writer().Str(Name).Str(Mac).ToArray();
                WriteEnvelope(Hello, hello);
                Emit($"-- connected to the tablet on port {port} as {Name} ({Mac})");
                Send(15000, ("Name", Name));
            });
            new Thread(() => Read(client)) { IsBackground = true, Name = "headset-link-" + Mac }.Start();
        }

        /// <summary>Drops the link from the headset's side.</summary>
        public void Disconnect()
        {
            Do(() =>
            {
                if (mClient == null)
                    return;
                mClient.Close();
                mClient = null;
                EndSession();
                Emit("-- disconnected");
            });
        }

        /// <summary>Asks the clinician for help: 15012 with game type 6.</summary>
        public void RequestHelp() => Do(() => Send(15012, ("GameType", (ushort)6), ("GameId", (ushort)0)));

        public void SendSerialError(string text) => Do(() => Send(19999, ("ErrorMsg", text)));

        public void SendMotorError(ushort code) => Do(() => Send(15029, ("ErrorCode", code)));

        /// <summary>15027: other device info, e.g. a hardware error text, or "errorclear".</summary>
        public void SendOtherInfo(string info) => Do(() => Send(15027, ("OtherInfo", info)));

        /// <summary>Every message got and sent so far, oldest first.</summary>
        public IReadOnlyList<Message> Messages
        {
            get
            {
                lock (mMessages)
                    return mMessages.ToArray();
            }
        }

        public IReadOnlyList<Message> Received => Messages.Where(m => !m.Sent).ToArray();

        public IReadOnlyList<Message> Sent => Messages.Where(m => m.Sent).ToArray();

        public void ClearMessages()
        {
            lock (mMessages)
                mMessages.Clear();
        }

        /// <summary>The first message got with that protocol, waiting for it up to the timeout; null if none came.</summary>
        public Message WaitForReceived(int protocol, double timeoutSeconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (true)
            {
                Message message = Received.FirstOrDefault(m => m.Protocol == protocol);
                if (message != null || DateTime.UtcNow >= end)
                    return message;
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            mTimer.Dispose();
            Do(() =>
            {
                mClient?.Close();
                mClient = null;
            });
            mWork.CompleteAdding();
        }

        // Everything the device does runs on its one worker thread, in order.
        private void Work()
        {
            foreach (Action action in mWork.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Emit("-- error: " + e);
                }
            }
        }

        /// <summary>Queues the action for the worker thread; false once disposed.</summary>
        private bool Post(Action action)
        {
            try
            {
                mWork.Add(action);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>Runs the action on the worker thread and waits for it.</summary>
        private void Do(Action action)
        {
            using var done = new ManualResetEventSlim();
            Exception error = null;
            bool queued = Post(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            if (queued)
                done.Wait();
            if (error != null)
                throw error;
        }

        private void Read(TcpClient client)
        {
            try
            {
                Stream stream = client.GetStream();
                var header = new byte[5];
                while (true)
                {
                    stream.ReadExactly(header, 0, 5);
                    var payload = new byte[BinaryPrimitives.ReadUInt32BigEndian(new ReadOnlySpan<byte>(header, 1, 4))];
                    stream.ReadExactly(payload, 0, payload.Length);
                    byte type = header[0];
                    Post(() =>
                    {
                        if (client == mClient)
                            OnEnvelope(type, payload);
                    });
                }
            }
            catch (Exception)
            {
                // The link closed.
            }
            Post(() =>
            {
                if (client != mClient)
                    return;
                mClient.Close();
                mClient = null;
                EndSession();
                Emit("-- the tablet closed the link");
            });
        }

        private void OnEnvelope(byte type, byte[] payload)
        {
            switch (type)
            {
                case Data:
                    foreach (Wire.Frame frame in mFrames.Push(payload, payload.Length).ToList())
                        OnFrame(frame);
                    break;
                case FileChunk:
                    OnFileChunk(payload);
                    break;
                case FileEnd:
                    OnFileEnd();
                    break;
            }
        }

        private void OnFrame(Wire.Frame frame)
        {
            Wire.Reader r = frame.Body;
            var fields = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("BtIndex", r.U16()),
                new KeyValuePair<string, object>("Mac", r.Str()),
            };
            if (frame.Protocol == 25014)
            {
                ReadField(r, fields, "CheckIndex:u");
                int count = (ushort)ReadField(r, fields, "CheckCount:h");
                ReadField(r, fields, "CurCheckIndex:i");
                for (int k = 0; k < count; k++)
                {
                    ReadField(r, fields, $"GameType[{k}]:h");
                    ReadField(r, fields, $"Json[{k}]:s");
                }
                int saves = (ushort)ReadField(r, fields, "SaveCount:h");
                for (int k = 0; k < saves; k++)
                {
                    ReadField(r, fields, $"SaveType[{k}]:h");
                    ReadField(r, fields, $"SaveJson[{k}]:s");
                }
            }
            else if (RequestFields.TryGetValue(frame.Protocol, out string spec))
            {
                foreach (string field in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    ReadField(r, fields, field);
            }
            var message = new Message(frame.Protocol, false, fields);
            Record(message);
            if ((string)message["Mac"] != Mac)
            {
                Emit($"-- not for this headset ({message["Mac"]}): ignored");
                return;
            }
            Handle(message);
        }

        private static object ReadField(Wire.Reader r, List<KeyValuePair<string, object>> fields, string field)
        {
            string[] parts = field.Split(':');
            object value = parts[1] switch
            {
                "h" => r.U16(),
                "u" => r.U32(),
                "i" => r.I32(),
                "f" => r.F32(),
                "q" => r.U64(),
                _ => r.Str(),
            };
            fields.Add(new KeyValuePair<string, object>(parts[0], value));
            return value;
        }

        /// <summary>Sends one frame: Version 2, its own index, the MAC, then the fields written by their types.</summary>
        private void Send(int protocol, params (string name, object value)[] values)
        {
            if (mClient == null)
            {
                Emit($"-- no link: {protocol} not sent");
                return;
            }
            ushort index = ++mIndex;
            var body = new Wire.Writer().U16(index).Str(Mac);
            var fields = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("BtIndex", index),
                new KeyValuePair<string, object>("Mac", Mac),
            };
            foreach (var (name, value) in values)
            {
                switch (value)
                {
                    case ushort h: body.U16(h); break;
                    case uint u: body.U32(u); break;
                    case int i: body.I32(i); break;
                    case float f: body.F32(f); break;
                    case ulong q: body.U64(q); break;
                    default: body.Str((string)value); break;
                }
                fields.Add(new KeyValuePair<string, object>(name, value));
            }
            WriteEnvelope(Data, Wire.Writer.Frame(protocol, 0, 2, body.ToArray()));
            Record(new Message(protocol, true, fields));
        }

        private void WriteEnvelope(byte type, byte[] payload)
        {
            var bytes = new byte[5 + payload.Length];
            bytes[0] = type;
            BinaryPrimitives.WriteUInt32BigEndian(new Span<byte>(bytes, 1, 4), (uint)payload.Length);
            payload.CopyTo(bytes, 5);
            try
            {
                mClient.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (Exception)
            {
                // The reader notices the closed link.
            }
        }

        private void Record(Message message)
        {
            lock (mMessages)
                mMessages.Add(message);
            Emit(message.ToString());
        }

        private void Emit(string line)
        {
            Output?.Invoke(line);
        }

        private void Tick()
        {
            double now = mClock.Elapsed.TotalSeconds;
            double dt = now - mLastTick;
            mLastTick = now;
            if (mClient == null)
                return;
            if (now >= mNextHeartbeat)
            {
                mNextHeartbeat = now + HeartbeatSeconds;
                Send(19998);
            }
            SessionTick(dt);
        }
    }
}
