using System.Reflection;
using System.Runtime.Loader;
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
        var player = mContext.LoadFromAssemblyName(new AssemblyName("Player"));
        var engine = mContext.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
        var set = engine.GetType("UnityEngine.StandInSettings").GetMethod("Set");
        set.Invoke(null, new object[] { "MYOPIA_DATA", Path.Combine(Folder, "data") });
        set.Invoke(null, new object[] { "MYOPIA_STREAMING_ASSETS", streaming });
        set.Invoke(null, new object[] { "MYOPIA_LOG", "none" });
        var hostType = player.GetType("Player.Host");
        mHost = hostType.GetMethod("Start").Invoke(null, null);
        mExecute = hostType.GetMethod("Execute");
    }

    /// <summary>Runs one Player command and returns what it shows.</summary>
    public string Do(string command) => (string)mExecute.Invoke(mHost, new object[] { command });

    public string Show() => Do("show");

    /// <summary>Lets frames run until show contains the text, or the time is up.</summary>
    public string WaitFor(string text, double seconds = 10)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        string shown;
        while (!(shown = Show()).Contains(text) && DateTime.UtcNow < end)
            Do("wait 0.1");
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
