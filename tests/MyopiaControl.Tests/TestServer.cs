using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Server;

namespace MyopiaControl.Tests;

/// <summary>The server stand-in in this process on free ports, with its console lines kept.</summary>
public sealed class TestServer : IDisposable
{
    private readonly ConcurrentQueue<string> mLines = new ConcurrentQueue<string>();

    public ServerHost Host { get; } = new ServerHost(tcpPort: 0, httpPort: 0);

    public TestServer()
    {
        Host.Output += mLines.Enqueue;
        Host.Start();
    }

    public IEnumerable<string> Lines => mLines;

    /// <summary>The last SMS code the server sent to the phone; waits for it.</summary>
    public string SmsCode(string phone)
    {
        string code = null;
        Until(() => (code = mLines.Select(l => Regex.Match(l, $"^SMS to {phone}: .*(\\d{{6}})$"))
            .LastOrDefault(m => m.Success)?.Groups[1].Value) != null);
        return code;
    }

    /// <summary>Polls the condition until it holds or the time is up.</summary>
    public static bool Until(Func<bool> condition, double seconds = 10)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.UtcNow > end)
                return false;
            Thread.Sleep(50);
        }
        return true;
    }

    public void Dispose() => Host.Stop();
}
