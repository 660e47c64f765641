/*
 * Tests the app's handling of headsets. Each test builds its own TestServer, App and Device
 * objects, disposed by using blocks. A test drives the app with scripted commands (click, type,
 * select, wait) and then checks three things: the shown UI tree text returned by Show, Expect and
 * WaitFor, the protocol-numbered messages each headset has sent or received, and lines in the app
 * or server log. Shared paths and steps (LoggedIn, Connected, OpenTab, OpenControl, Count) come
 * from Jobs. Tests that restart the app keep app.Folder and pass it to the new App, so stored data
 * such as the paired list carries over.
 */
using Headset;
using Server;
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>
/// Headsets (stubs/Headset, in this process) reach the app through its Android Bluetooth
/// stand-in; the control tab's rows, the instrument tab, the headset app update and device errors.
/// </summary>
public class HeadsetTests
{
    /// <summary>
    /// The instrument tab's panel. As in the patient list, a lone row is addressed as ToolRow and
    /// several as ToolRow[k].
    /// </summary>
    private const string Tools = "Canvas/ToolMainPanel(Clone)/WhiteBgImg";
    private const string ToolRow = Tools + "/ToolContent/MainContentCell(Clone)";
    private const string ChangeName = "Canvas/ChangeNamePanel(Clone)";
    /// <summary>
    /// The row state text as the shown tree prints it, quotes and colour markup included, so it can
    /// be appended to a path in Expect and WaitFor.
    /// </summary>
    private const string Gone = "\"<color=#b2b2b2>已断开</color>\"";
    /// <summary>
    /// The tip shown when the app starts sending the headset app. The wrong-CRC test confirms it
    /// once for each send.
    /// </summary>
    private const string UpdateTip = "请将平板设备放置在需要更新的训练端设备的后盖上，开始更新。在更新过程中，请尽量避免进行其他操作。";

    [Fact]
    public void ConnectedHeadsetsShowInTheControlTabAndStayInTheInstrumentList()
    {
        using var server = new TestServer();
        string folder;
        using (var app = LoggedIn(server))
        {
            // Kept so the second app below opens the same stored data after this one is disposed.
            folder = app.Folder;
            OpenTab(app, "ControlUIBt", Control + "/NoFindTx");
            Assert.DoesNotContain("NoFindTx (hidden)", app.Show());

            // The rows follow the order the headsets connect in: the second connects once the first is answered.
            using var first = new Device("HS-01", Mac) { HeartbeatSeconds = 1 };
            first.Connect(app.BluetoothPort());
            Assert.NotNull(first.WaitForReceived(25000));
            // Update 0 means this headset's version needs no new app, unlike the 0.9.0 headsets
            // further down, which get 1.
            Assert.Equal((ushort)0, first.WaitForReceived(25008)?["Update"]);
            using var second = Connected(app, "HS-02", "AA:BB:CC:00:00:02");
            Assert.NotNull(first.WaitForReceived(24998));

            // The test waits for the last row's state, then asserts on that one snapshot, so every
            // check reads the same view.
            var shown = app.WaitFor($"{Row}[1]/WorkStateingTx {Choosing}");
            Assert.Contains($"{Row}[0]/ToolNameTx \"HS-01\"", shown);
            Assert.Contains($"{Row}[0]/WorkStateingTx {Choosing}", shown);
            Assert.Contains($"{Row}[1]/ToolNameTx \"HS-02\"", shown);
            Assert.Contains(Control + "/NoFindTx (hidden)", shown);

            OpenTab(app, "ToolManagerBt", ToolRow + "[1]/StateTx");
            shown = app.Show();
            Assert.Contains($"{ToolRow}[0]/ToolnameTx \"HS-01\"", shown);
            Assert.Contains($"{ToolRow}[0]/IpnameTx \"HS-01\"", shown);
            Assert.Contains($"{ToolRow}[1]/StateTx {Choosing}", shown);
        }
        // The paired list is kept: after a restart both are listed, disconnected.
        using (var app = LoggedIn(server, folder))
        {
            OpenTab(app, "ToolManagerBt", ToolRow + "[1]/StateTx");
            var shown = app.Show();
            Assert.Contains($"{ToolRow}[0]/ToolnameTx \"HS-01\"", shown);
            Assert.Contains($"{ToolRow}[1]/ToolnameTx \"HS-02\"", shown);
            Assert.Contains($"{ToolRow}[1]/StateTx {Gone}", shown);
        }
    }

    [Fact]
    public void TheTabletIsMadeDiscoverableFromThePromptAndByAddInstrument()
    {
        using var server = new TestServer();
        using var app = LoggedIn(server);
        // Hidden with nothing connected: the check, every 10 s, asks.
        app.WaitFor("系统检测到您的蓝牙不可见", 20);
        app.ConfirmTip("系统检测到您的蓝牙不可见，是否启用蓝牙可见性以便其他设备更容易连接您的设备？");
        Assert.True(TestServer.Until(() => app.Log().Contains("[bt] discoverable for 120 s")));
        OpenTab(app, "ToolManagerBt", Tools + "/ToolAddBt");
        app.Run($"click {Tools}/ToolAddBt");
        // The add button logs the same line again, so the count, not the line's presence, shows
        // that the second call happened.
        Assert.True(TestServer.Until(() => Count(app.Log(), "[bt] discoverable for 120 s") == 2));
        // The next check finds the tablet visible and doesn't ask.
        Assert.True(TestServer.Until(() => app.Log().Contains("CheckDiscoverable isVisible:True,0"), 15));
        Assert.DoesNotContain(App.Tip, app.Show());
    }

    [Fact]
    public void TheDiscoverabilityCheckDoesNotAskWhileAHeadsetIsConnected()
    {
        using var server = new TestServer();
        // Not logged in: the check already runs before login.
        using var app = new App(server.Host);
        using var headset = Connected(app);
        Assert.True(TestServer.Until(() => app.Log().Contains("CheckDiscoverable isVisible:False,1"), 20));
        Assert.DoesNotContain("蓝牙不可见", app.Show());
    }

    [Fact]
    public void RenameAnInstrument()
    {
        using var server = new TestServer();
        string folder;
        using (var app = LoggedIn(server))
        {
            folder = app.Folder;
            using var headset = Connected(app);
            OpenTab(app, "ToolManagerBt", ToolRow + "/ChangeNameBt");
            app.Run($"click {ToolRow}/ChangeNameBt");
            app.WaitFor(ChangeName + "/Bg/ConfirmBt");
            app.Run($"click {ChangeName}/Bg/ConfirmBt");
            // An empty name is refused with a tip.
            app.ConfirmTip("名字不能为空");

            // The paired list's separators may be part of a name.
            app.Run($"type {ChangeName}/NameInput 一号机;2,3");
            app.Run($"click {ChangeName}/Bg/ConfirmBt");
            // The new name reaches the headset in the Name field of 25007.
            Assert.Equal("一号机;2,3", headset.WaitForReceived(25007)?["Name"]);
            // The headset's 15007 changes the Bluetooth name; the own name carries "LX".
            var shown = app.Expect($"{ToolRow}/IpnameTx \"一号机;2,3\"");
            Assert.Contains($"{ToolRow}/ToolnameTx \"LX一号机;2,3\"", shown);
            Assert.DoesNotContain(ChangeName, shown);
            OpenTab(app, "ControlUIBt", Row + "/ToolNameTx");
            Assert.Contains($"{Row}/ToolNameTx \"LX一号机;2,3\"", app.Show());
        }
        // After a restart the paired list still holds both names.
        using var again = LoggedIn(server, folder);
        var listed = OpenTab(again, "ToolManagerBt", $"{ToolRow}/ToolnameTx \"LX一号机;2,3\"");
        Assert.Contains($"{ToolRow}/IpnameTx \"一号机;2,3\"", listed);
    }

    [Fact]
    public void AnInstrumentIsDeletedOnlyOnceDisconnected()
    {
        using var server = new TestServer();
        using var app = LoggedIn(server);
        using var headset = Connected(app);
        OpenTab(app, "ToolManagerBt", ToolRow + "/DleteBt");
        app.Run($"click {ToolRow}/DleteBt");
        // The fixed wait gives a tip time to appear before its absence is asserted.
        app.Do("wait 0.5");
        Assert.DoesNotContain("确认要删除该仪器吗？", app.Show());

        headset.Disconnect();
        // Waiting for the disconnected state on the control tab first makes sure the app has seen
        // the drop before the delete is tried.
        OpenTab(app, "ControlUIBt", $"{Row}/WorkStateingTx {Gone}");
        OpenTab(app, "ToolManagerBt", $"{ToolRow}/StateTx {Gone}");
        app.Run($"click {ToolRow}/DleteBt");
        app.ConfirmTip("确认要删除该仪器吗？");
        app.Expect(ToolRow + " (hidden)");
    }

    [Fact]
    public void ADisconnectedHeadsetKeepsItsRowForThirtySecondsToReconnect()
    {
        using var server = new TestServer();
        using var app = LoggedIn(server);
        using var headset = Connected(app);
        OpenControl(app);

        headset.Disconnect();
        app.Expect($"{Row}/WorkStateingTx {Gone}");
        // Cleared so the waits below match the new handshake, not the messages from the first
        // connect.
        headset.ClearMessages();
        headset.Connect(app.BluetoothPort());
        Assert.NotNull(headset.WaitForReceived(25000));
        Assert.Equal((ushort)0, headset.WaitForReceived(25008)?["Update"]);
        app.Expect($"{Row}/WorkStateingTx {Choosing}");

        headset.Disconnect();
        app.WaitFor($"{Row}/WorkStateingTx {Gone}");
        // The 40 s wait outlasts the thirty-second window. With no row left, the no-headset text
        // shows again.
        var shown = app.Expect(Row + " (hidden)", 40);
        Assert.DoesNotContain("NoFindTx (hidden)", shown);
    }

    [Fact]
    public void AReconnectingHeadsetKeepsItsPatientAndTheAppResumesTheTraining()
    {
        using var server = new TestServer();
        // Five sessions and a one-item plan, traintype 11 for 600 s, give the cached patient a
        // plan to resume.
        AddPatient(server, "张三", 5, (11, 600));
        using var app = LoggedIn(server);
        using var headset = Connected(app);
        OpenControl(app);
        BindPatient(app, "张三");
        // Asserted absent first, so the 10431 seen below can only come after the reconnect.
        Assert.DoesNotContain(server.Lines, l => l.Contains("<== 10431"));

        headset.Disconnect();
        app.WaitFor($"{Row}/WorkStateingTx {Gone}");
        headset.Connect(app.BluetoothPort());
        // 15008 finds the patient cached for this headset, with a plan: the training starts again.
        Assert.True(TestServer.Until(() => server.Lines.Any(l => l.Contains("<== 10431"))));
        app.Expect($"{Row}/StateingGo/UserName \"张三\"");
    }

    [Fact]
    public void AnOlderHeadsetGetsTheNewAppWithProgressInItsRow()
    {
        using var server = new TestServer();
        using var app = LoggedIn(server);
        OpenTab(app, "ControlUIBt", Control + "/NoFindTx");
        using var headset = new Device("HS-01", Mac) { Version = "0.9.0" };
        headset.Connect(app.BluetoothPort());
        Assert.Equal((ushort)1, headset.WaitForReceived(25008)?["Update"]);
        var begin = headset.WaitForReceived(25009);
        // Both values are put in one string, so a failure shows name and length together. The
        // length is the byte count of the server's ApkB.
        Assert.Equal($"apkB {server.Host.Update.ApkB.Length}", $"{begin?["APKName"]} {begin?["APKLength"]}");
        app.ConfirmTip(UpdateTip);

        // A slider value beginning "0." shows the transfer partway through.
        var shown = app.Expect($"{Row}/StateOffGo/UpdateGo/Slider [Slider 0.", 15);
        Assert.Contains($"{Row}/WorkStateingTx \"<color=#fe971e>更新中</color>\"", shown);
        // The end message carries the CRC from the server's update config for ApkB.
        Assert.Equal(server.Host.Update.Config.Config.ApkB.Crc, headset.WaitForReceived(25011, 20)?["Crc32"]);
        Assert.True(TestServer.Until(() => Count(headset.Sent, 15011) == 1));
        // The progress group hides once the row is back to waiting for a training.
        Assert.Contains($"{Row}/StateOffGo/UpdateGo (hidden)", app.WaitFor($"{Row}/WorkStateingTx {Choosing}"));
    }

    [Fact]
    public void AWrongCrcSendsTheAppAgainAndTheEndRepeatsUntilConfirmed()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        // CorruptNextFile spoils the headset's first received file, so the app has to send the
        // file again.
        using var headset = new Device("HS-01", Mac) { Version = "0.9.0", CorruptNextFile = true };
        headset.Connect(app.BluetoothPort());
        app.ConfirmTip(UpdateTip);
        Assert.True(TestServer.Until(() => Count(headset.Sent, 15009) == 1, 20));
        // Two 25009 begins: the first send and the resend.
        Assert.True(TestServer.Until(() => Count(headset.Received, 25009) == 2));
        app.ConfirmTip(UpdateTip);
        Assert.True(TestServer.Until(() => Count(headset.Sent, 15011) == 1, 20));
        // While the second file went, the end (with its CRC) was sent again every 2 s; the
        // confirmation stops it.
        app.Do("wait 0.5");
        // At least three ends by now means they repeated during the second send.
        int ends = Count(headset.Received, 25011);
        Assert.True(ends >= 3, $"25011 sent {ends} times");
        // The 2.5 s wait is longer than the 2 s repeat, so an unchanged count shows that the
        // repeats stopped.
        app.Do("wait 2.5");
        Assert.Equal(ends, Count(headset.Received, 25011));
    }

    [Fact]
    public void SerialErrorsShowATipMotorErrorsAndOtherInfoAreLogged()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        using var headset = Connected(app);
        headset.SendSerialError("COM3 timeout");
        // The tip quotes the serial error's text.
        app.ConfirmTip("串口数据异常COM3 timeout,请联系客服人员");
        headset.SendMotorError(7);
        headset.SendOtherInfo("12.5");
        // Motor errors and other info only reach the log. The doubled braces in the interpolated
        // string are literal JSON braces.
        Assert.True(TestServer.Until(() => app.Log().Contains($"Receive B:{Mac},Log:7")));
        Assert.True(TestServer.Until(() => app.Log().Contains($"{{\"OtherInfo\":\"12.5\",\"Mac\":\"{Mac}\"}}")));
    }
}
