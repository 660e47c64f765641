/*
 * Each test sets up the in-process server's update config or apk bytes, starts an App against it,
 * then waits on the update panel or tip, clicks through, and checks what lands in the app's
 * AppData and its log. Two apps in one test share the server, so the second sees the same offer
 * the first cancelled.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace MyopiaControl.Tests;

/// <summary>
/// The app's own update (VersionCtr, UpdatePanelView). On this platform (WindowsPlayer)
/// the install calls are compiled out (#elif UNITY_ANDROID), so the tests stop at the download,
/// its Crc check and the saved config.
/// </summary>
public class UpdateTests
{
    private const string Panel = "Canvas/UpdatePanel(Clone)";

    /// <summary>
    /// Where the app keeps a file under its folder; the downloaded apkA and apkB and the saved
    /// Configuration.json are all read through this.
    /// </summary>
    private static string AppData(App app, string name) => Path.Combine(app.Folder, "AppData", name);

    /// <summary>A new app folder with its AppData, for what an earlier run left there.</summary>
    private static string NewFolder()
    {
        // A fresh folder per call, with AppData made ahead so a test can plant files there before
        // the App starts.
        var folder = Directory.CreateTempSubdirectory("myopia-").FullName;
        Directory.CreateDirectory(Path.Combine(folder, "AppData"));
        return folder;
    }

    /// <summary>
    /// The offer line is matched whole, so the color tags and the size text must stay exactly as
    /// the app writes them.
    /// </summary>
    private static string Offer(string size) =>
        $"{Panel}/DownText \"<color=#808080>发现内容更新，共计需要下载<color=#237cf2>{size}</color>内容</color>\"";

    [Fact]
    public void OptionalUpdateCancelsToLoginOrDownloadsTheTabletApp()
    {
        using var server = new TestServer();
        var net = server.Host.Update.Config;
        net.Version = 2;
        net.Config.ApkA.AppVersionCode = "1.1.0";
        // The first app cancels: the panel goes, login is unmasked and no apkA is written.
        using (var app = new App(server.Host))
        {
            var shown = app.WaitFor(Panel + "/group/CancelButton [Button]");
            Assert.Contains(Offer("4.00KB"), shown);
            app.Run($"click {Panel}/group/CancelButton");
            shown = app.Expect(App.Unmasked);
            Assert.DoesNotContain(Panel, shown);
            Assert.False(File.Exists(AppData(app, "apkA")));
        }
        // A second app on the same server is offered the same update again and takes it.
        using (var app = new App(server.Host))
        {
            app.WaitFor(Panel + "/group/SureButton [Button]");
            app.Run($"click {Panel}/group/SureButton");
            app.Expect(App.Unmasked);
            // The config is saved once the download is done, which may be after the unmask, so its
            // file is polled for before apkA and it are read.
            Assert.True(TestServer.Until(() => File.Exists(AppData(app, "Configuration.json"))));
            Assert.Equal(server.Host.Update.ApkA, File.ReadAllBytes(AppData(app, "apkA")));
            var saved = JsonNode.Parse(File.ReadAllText(AppData(app, "Configuration.json")));
            Assert.Equal("1.1.0", (string)saved["Config"]["ApkA"]["AppVersionCode"]);
            string crc = net.Config.ApkA.Crc;
            // The app logs its own Crc beside the config's; the same value on both sides shows the
            // check passed.
            Assert.True(TestServer.Until(() => app.Log().Contains($"crc32A:{crc}，netCrc32A:{crc}")));
        }
    }

    [Fact]
    public void ForcedUpdateHasNoCancel()
    {
        using var server = new TestServer();
        server.Host.Update.Config.Config.ApkA.AppVersionCode = "1.1.0";
        // ForceUpdate set to 1 with a newer AppVersionCode; the offer stays but its cancel button
        // is hidden.
        server.Host.Update.Config.Config.ApkA.ForceUpdate = 1;
        using var app = new App(server.Host);
        var shown = app.WaitFor(Panel + "/group/SureButton [Button]");
        Assert.Contains(Offer("4.00KB"), shown);
        Assert.Contains(Panel + "/group/CancelButton (hidden)", shown);
    }

    [Fact]
    public void DownloadThatFailsItsCrcOffersARetry()
    {
        using var server = new TestServer();
        server.Host.Update.Config.Config.ApkA.AppVersionCode = "1.1.0";
        var good = server.Host.Update.ApkA;
        // The downloaded bytes then differ from those the config's ApkA.Crc was taken from, so the
        // check fails.
        server.Host.Update.ApkA = new byte[100];
        using var app = new App(server.Host);
        app.WaitFor(Panel + "/group/SureButton [Button]");
        app.Run($"click {Panel}/group/SureButton");
        var shown = app.WaitFor("更新存在异常，请确认重新更新！！");
        Assert.Contains(App.Tip + "/ContentText \"更新存在异常，请确认重新更新！！\"", shown);
        Assert.Contains(App.Tip + "/group/SureButton/Text \"重试\"", shown);
        Assert.DoesNotContain(App.Unmasked, shown);
        // Good bytes are served again before the retry, so the second download passes its check
        // and login unmasks.
        server.Host.Update.ApkA = good;
        app.Run($"click {App.Tip}/group/SureButton");
        app.Expect(App.Unmasked);
        Assert.Equal(good, File.ReadAllBytes(AppData(app, "apkA")));
    }

    [Fact]
    public void MissingOrChangedHeadsetAppIsFetchedAndChecked()
    {
        using var server = new TestServer();
        string crc = server.Host.Update.Config.Config.ApkB.Crc;
        // Two cases: no apkB on disk, and an apkB whose bytes differ from the server's; both must
        // lead to a fetch.
        foreach (var apkB in new[] { null, new byte[] { 1, 2, 3 } })
        {
            var folder = NewFolder();
            if (apkB != null)
                File.WriteAllBytes(Path.Combine(folder, "AppData", "apkB"), apkB);
            using var app = new App(server.Host, folder, headsetApp: false);
            // Only apkB is offered here, so the size shown is its own.
            Assert.Contains(Offer("8.00KB"), app.WaitFor(Panel + "/group/SureButton [Button]"));
            app.Run($"click {Panel}/group/SureButton");
            app.Expect(App.Unmasked);
            Assert.Equal(server.Host.Update.ApkB, File.ReadAllBytes(AppData(app, "apkB")));
            Assert.True(TestServer.Until(() => app.Log().Contains($"crc32B:{crc}，netCrc32B:{crc}")));
            // No apkA was fetched: its log line must get an empty Crc, not throw.
            Assert.True(TestServer.Until(() => app.Log().Contains("no installAPK pathA:")));
        }
    }

    [Fact]
    public void CachedVersionNewerThanTheBundledOneAsksToReinstall()
    {
        using var server = new TestServer();
        var net = server.Host.Update.Config;
        net.Version = 2;
        net.Config.ApkA.AppVersionCode = "1.1.0";
        // What a finished download of 1.1.0 leaves when its install did not take.
        var folder = NewFolder();
        // Saved config already at Version 2 and 1.1.0, with apkA bytes that match its Crc.
        File.WriteAllText(Path.Combine(folder, "AppData", "Configuration.json"), net.ToJson());
        File.WriteAllBytes(Path.Combine(folder, "AppData", "apkA"), server.Host.Update.ApkA);
        using var app = new App(server.Host, folder);
        var shown = app.WaitFor("即将重新安装");
        Assert.Contains(Panel + "/DownText \"<color=#808080>系统发现版本内容安装异常，即将重新安装</color>\"", shown);
        Assert.Contains(Panel + "/group/CancelButton (hidden)", shown);
        app.Run($"click {Panel}/group/SureButton");
        // The cached apkA matches its Crc, so nothing is downloaded (its install is Android-only).
        Assert.Contains(Panel + "/group/SureButton (hidden)", app.Show());
        // The server logs each http GET; none for /apkA shows the cached file was used.
        Assert.DoesNotContain(server.Lines, l => l.StartsWith("http GET /apkA"));
    }

    [Fact]
    public void EmptyNetworkConfigShowsATipWhoseOkCarriesOn()
    {
        using var server = new TestServer();
        // The server answers with an empty config; the tip is confirmed and login still unmasks.
        server.Host.Update.EmptyConfig = true;
        using var app = new App(server.Host);
        app.ConfirmTip("服务器配置表异常，请检查配置！！");
        app.Expect(App.Unmasked);
    }
}
