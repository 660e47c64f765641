using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json.Nodes;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyopiaControl.Tests;

/// <summary>
/// Boots the app as the Player does (same scene builder, the real GameLogic) in its own
/// AssemblyLoadContext, so every test starts from fresh static state, in its own data folder.
/// Drives it with the Player's commands.
/// </summary>
public sealed class App : IDisposable
{
    private static readonly string[] OwnAssemblies = { "Player", "MyopiaControl", "UnityEngine", "Plugins", "Android" };
    private readonly AssemblyLoadContext mContext;
    private readonly object mHost;
    private readonly MethodInfo mExecute;
    private readonly string mOldDirectory;
    public string Folder { get; }

    /// <summary>
    /// An app that talks to the in-process server: its bundled config names the server's ports, and
    /// the headset app is already downloaded (AppData/apkB with the served Crc), so the update check
    /// finds nothing to fetch; with headsetApp false it is not (a fresh install).
    /// </summary>
    public App(ServerHost server, string folder = null, bool headsetApp = true) : this(folder, f => UseServer(f, server, headsetApp))
    {
    }

    private static void UseServer(string folder, ServerHost server, bool headsetApp)
    {
        var path = Path.Combine(folder, "StreamingAssets", "Configuration.json");
        var config = JsonNode.Parse(File.ReadAllText(path));
        config["Url"] = server.Update.Config.Url;
        config["Config"]["Port"] = server.TcpPort;
        File.WriteAllText(path, config.ToJsonString());
        Directory.CreateDirectory(Path.Combine(folder, "AppData"));
        if (headsetApp)
            File.WriteAllBytes(Path.Combine(folder, "AppData", "apkB"), server.Update.ApkB);
    }

    public App(string folder = null, Action<string> prepare = null)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("myopia-").FullName;
        var streaming = Path.Combine(Folder, "StreamingAssets");
        Directory.CreateDirectory(streaming);
        File.Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Configuration.json"),
            Path.Combine(streaming, "Configuration.json"), true);
        prepare?.Invoke(Folder);
        mOldDirectory = Environment.CurrentDirectory;
        // On this platform VersionCtr keeps its AppData under the current directory.
        Environment.CurrentDirectory = Folder;

        mContext = new OwnContext();
        var player = Load("Player");
        var engine = Load("UnityEngine");
        var set = engine.GetType("UnityEngine.StandInSettings").GetMethod("Set");
        set.Invoke(null, new object[] { "MYOPIA_DATA", Path.Combine(Folder, "data") });
        set.Invoke(null, new object[] { "MYOPIA_STREAMING_ASSETS", streaming });
        set.Invoke(null, new object[] { "MYOPIA_LOG", "none" });
        set.Invoke(null, new object[] { "MYOPIA_BT_PORT", "0" });
        var hostType = player.GetType("Player.Host");
        mHost = hostType.GetMethod("Start").Invoke(null, null);
        mExecute = hostType.GetMethod("Execute");
    }

    /// <summary>Runs one Player command and returns what it shows.</summary>
    public string Do(string command) => (string)mExecute.Invoke(mHost, new object[] { command });

    public string Show() => Do("show");

    /// <summary>Runs one Player command that must succeed.</summary>
    public void Run(string command)
    {
        string result = Do(command);
        if (result != "ok")
            throw new InvalidOperationException($"{command}: {result}");
    }

    /// <summary>One of the app's own assemblies as this app loaded it (each app has its own).</summary>
    public Assembly Load(string assembly) => mContext.LoadFromAssemblyName(new AssemblyName(assembly));

    /// <summary>The app's one instance of a singleton class of its own (its static Instance, from whichever base class).</summary>
    public object Instance(string type) => Load("MyopiaControl").GetType("MyopiaControl.Scripts." + type)
        .GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);

    /// <summary>Fires an app event through its Notifier on the app's main thread (no Player command does).</summary>
    public void Dispatch(string cmd)
    {
        var app = Load("MyopiaControl");
        var notifier = app.GetType("MyopiaControl.Scripts.PanelEventsCenter").GetField("sNotifier").GetValue(null);
        var dispatch = notifier.GetType().GetMethod("DispatchCmd", new[] { typeof(string), typeof(object) });
        var control = Instance("GameControl");
        Action action = () => dispatch.Invoke(notifier, new object[] { cmd, null });
        control.GetType().GetMethod("AddActionToMainThread").Invoke(control, new object[] { action });
    }

    /// <summary>The port the app's Bluetooth stand-in listens on for headsets; waits for Bluetooth to start (after the update check).</summary>
    public int BluetoothPort()
    {
        var get = Load("UnityEngine").GetType("UnityEngine.StandInSettings").GetMethod("Get");
        string port = "0";
        TestServer.Until(() => (port = (string)get.Invoke(null, new object[] { "MYOPIA_BT_PORT", "0" })) != "0", 20);
        return int.Parse(port);
    }

    /// <summary>
    /// Makes the tablet discoverable, as confirming the app's Bluetooth visibility tip would; else
    /// that tip (every 10 s while no headset is connected) covers the tips a test waits for.
    /// </summary>
    public void MakeDiscoverable()
    {
        var activity = Load("Android").GetType("Android.UnityPlayer").GetField("currentActivity").GetValue(null);
        activity.GetType().GetMethod("SetDiscoverableTimeout").Invoke(activity, null);
    }

    /// <summary>The app's own log file as written so far.</summary>
    public string Log()
    {
        using var stream = new FileStream(Path.Combine(Folder, "data", "Logs", "MyopiaControl_log.log"),
            FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        return new StreamReader(stream).ReadToEnd();
    }

    public const string Login = "Canvas/AccountPanel(Clone)";
    /// <summary>The login panel once the update check is done and it takes input.</summary>
    public const string Unmasked = Login + "/msk (hidden)";
    public const string Tip = "TopCanvas/TipPanel(Clone)/BgUpFrame";

    /// <summary>Waits for the login panel to be usable (update check done), then logs in.</summary>
    public void LogIn(string account, string password)
    {
        Expect(Unmasked);
        Run($"type {Login}/AccountInput {account}");
        Run($"type {Login}/PasswordInput {password}");
        Run($"click {Login}/LoginBt");
    }

    /// <summary>
    /// The last SMS code the server sent to the phone, once the app has taken the server's reply
    /// too: the views that ask for a code check it against the one the reply carries.
    /// </summary>
    public string SmsCode(TestServer server, string phone)
    {
        string code = server.SmsCode(phone);
        TestServer.Until(() => Log().Contains(code));
        return code;
    }

    /// <summary>Waits for a tip with the text, then closes it with its first button.</summary>
    public void ConfirmTip(string content)
    {
        Assert.Contains($"{Tip}/ContentText \"{content}\"", WaitFor(content));
        Run($"click {Tip}/group/SureButton");
    }

    /// <summary>Lets frames run until show contains the text, or the time is up.</summary>
    public string WaitFor(string text, double seconds = 10)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        string shown;
        while (!(shown = Show()).Contains(text) && DateTime.UtcNow < end)
            Do("wait 0.1");
        return shown;
    }

    /// <summary>Waits for the text (generously), then asserts it is shown; returns what is shown.</summary>
    public string Expect(string text, double seconds = Jobs.Patience)
    {
        var shown = WaitFor(text, seconds);
        Assert.Contains(text, shown);
        return shown;
    }

    public void Dispose()
    {
        Do("quit");
        Environment.CurrentDirectory = mOldDirectory;
    }

    private sealed class OwnContext : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(OwnAssemblies, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }
}
