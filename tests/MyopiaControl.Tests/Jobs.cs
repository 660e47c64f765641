using Headset;
using Server;
using Xunit;

namespace MyopiaControl.Tests;

/// <summary>
/// What the tests of several jobs share (test classes take it in with <c>using static</c>): the
/// paths of panels more than one job goes through, and the steps on the way there.
/// </summary>
public static class Jobs
{
    /// <summary>Seconds to wait for what the app, server or headset should do next.</summary>
    public const double Patience = 20;
    public const string Mac = "AA:BB:CC:00:00:01";

    /// <summary>The frame round the tabs once logged in: title (UpImg) and tab buttons (DownImg).</summary>
    public const string Frame = "Canvas/M_CommonPanel(Clone)";
    public const string PatientTab = "Canvas/UserMainPanel(Clone)";
    /// <summary>The patient list's rows: a lone row is ContentCeil(Clone), several are ContentCeil(Clone)[k].</summary>
    public const string Rows = PatientTab + "/WhiteBgImg/ToolContent/ContentCeil(Clone)";
    /// <summary>The patient form (add or edit mode) and its fields.</summary>
    public const string Form = "Canvas/AddUserPanel(Clone)";
    public const string Fields = Form + "/ScrollView/Viewport/Content";
    /// <summary>The panel that adds training sessions.</summary>
    public const string RechargeNum = "Canvas/RechargeNumPanel(Clone)/Bg";
    public const string Person = "Canvas/PersonMianPanel(Clone)/WhiteBgImg";
    /// <summary>The training and check record lists.</summary>
    public const string Train = "Canvas/TrianRecordPanel(Clone)";
    public const string TrainRows = Train + "/View/Viewport/Content";
    public const string Checks = "Canvas/CheckRecordPanel(Clone)";
    public const string CheckRows = Checks + "/View/Viewport/Content/grid";

    /// <summary>The control tab and its rows, one per headset.</summary>
    public const string Control = "Canvas/UserControlPanel(Clone)";
    public const string Row = Control + "/Content/ControlCell(Clone)";
    /// <summary>A row's state while its headset waits for a training to be chosen.</summary>
    public const string Choosing = "\"<color=#1a1a1a>训练选择中</color>\"";
    public const string Bind = "Canvas/BindPanel(Clone)/BindImg";
    /// <summary>The live view of a headset's session, and its control bar.</summary>
    public const string Training = "Canvas/TrainingPanel(Clone)";
    public const string Bar = "TopCanvas/GameItem(Clone)";

    /// <summary>A patient from a line of the server's seed format ("ACCOUNT PHONE NAME [training]").</summary>
    public static Patient Seed(TestServer server, string line)
    {
        string result = server.Host.Store.SeedPatient(line);
        Assert.StartsWith("patient ", result);
        return server.Host.Store.GetPatient(uint.Parse(result.Split(' ')[1]));
    }

    /// <summary>A patient of doctor01 with sessions left and a plan of (traintype, seconds) items.</summary>
    public static Patient AddPatient(TestServer server, string name = "张三", uint sessions = 5, params (uint Type, uint Seconds)[] plan)
    {
        var patient = new Patient { Realname = name, Telphone = "1390000" + (1000 + server.Host.Store.ListPatients(1, "", 1, 100, out _).Count), Trainnum = sessions };
        uint sort = 0;
        foreach (var (type, seconds) in plan)
            patient.Plan.Add(new PlanItem { Sort = ++sort, Traintype = type, Sumtime = seconds });
        Assert.True(server.Host.Store.AddPatient(1, patient));
        return patient;
    }

    /// <summary>A six-digit code other than the one sent.</summary>
    public static string Other(string code) => code == "000000" ? "111111" : "000000";

    /// <summary>Logs in, then waits for the patient tab with the first list reply in (the pager is set up then).</summary>
    public static void LogInToPatients(App app, string account = "doctor01", string password = "abc123")
    {
        app.LogIn(account, password);
        app.Expect(PatientTab + "/PageSet(Clone)");
    }

    /// <summary>
    /// A new app logged in on the patient tab. Discoverable: the tablet is made so first, else the
    /// app's Bluetooth visibility tip (every 10 s while no headset is connected) may cover the tips
    /// a test waits for.
    /// </summary>
    public static App LoggedIn(TestServer server, string folder = null, bool discoverable = false, string account = "doctor01", string password = "abc123")
    {
        var app = new App(server.Host, folder);
        if (discoverable)
            app.MakeDiscoverable();
        LogInToPatients(app, account, password);
        return app;
    }

    /// <summary>
    /// A new app with the headset connected (before logging in, as when the app starts with its
    /// headsets around), logged in as doctor01 on the patient tab.
    /// </summary>
    public static App LoggedIn(TestServer server, Device headset, string folder = null)
    {
        var app = new App(server.Host, folder);
        headset.ClearMessages();
        Connect(app, headset);
        LogInToPatients(app);
        return app;
    }

    /// <summary>Opens a tab by its button in the frame; returns what is shown once the text is.</summary>
    public static string OpenTab(App app, string button, string shows)
    {
        app.Run($"click {Frame}/DownImg/{button}");
        return app.Expect(shows);
    }

    /// <summary>Logs out from the personal centre's back button, confirming its question.</summary>
    public static void LogOut(App app)
    {
        OpenTab(app, "PersonManagerBt", Person + "/BackBt");
        app.Run($"click {Person}/BackBt");
        app.ConfirmTip("是否确认退出？");
    }

    /// <summary>Opens the control tab and waits for the (first) headset's row to wait for a training.</summary>
    public static void OpenControl(App app) => OpenTab(app, "ControlUIBt", $"{Row}/WorkStateingTx {Choosing}");

    /// <summary>A new headset that has connected and got its answer to 15008.</summary>
    public static Device Connected(App app, string name = "HS-01", string mac = Mac)
    {
        var headset = new Device(name, mac);
        Connect(app, headset);
        return headset;
    }

    /// <summary>Connects the headset and waits for the app's answer to its 15008.</summary>
    public static void Connect(App app, Device headset)
    {
        headset.Connect(app.BluetoothPort());
        Assert.NotNull(headset.WaitForReceived(25008, Patience));
    }

    /// <summary>Binds the patient found by name to the control row's headset through the bind panel.</summary>
    public static void BindPatient(App app, string name)
    {
        app.Run($"click {Row}/StateOffGo/AddUserBt");
        SearchToBind(app, name);
        // The first press loads the patient's plan (10141), the next binds; the app has the plan
        // once it has handled 20142, not when the server sends it.
        int plans = Count(app.Log(), "cmd resp:20142 ");
        app.Run($"click {Bind}/BindBt");
        Assert.True(TestServer.Until(() => Count(app.Log(), "cmd resp:20142 ") > plans, Patience));
        app.Run($"click {Bind}/BindBt");
        app.Expect($"{Row}/StateingGo/UserName \"{name}\"");
    }

    /// <summary>Finds the patient by name in the open bind panel (the first row found is selected).</summary>
    public static void SearchToBind(App app, string name)
    {
        app.Expect(Bind + "/Bindnput/FindBt");
        app.Run($"type {Bind}/Bindnput {name}");
        app.Run($"click {Bind}/Bindnput/FindBt");
        app.Expect(Bind + "/UserContent/UserChildImg/name \"" + name + "\"");
    }

    public static int Count(IEnumerable<Message> messages, int protocol) => messages.Count(m => m.Protocol == protocol);

    /// <summary>How often the part stands in the text (a log line, say).</summary>
    public static int Count(string text, string part) => text.Split(part).Length - 1;
}
