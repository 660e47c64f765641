using Headset;
using Server;
using Xunit;

namespace MyopiaControl.Tests;

/// <summary>
/// Issue 10: vision checks on a headset (stubs/Headset, in this process): configuring and starting
/// a check, its steps on the check views, the end and the record, ending a check early, a headset
/// that reconnects mid-check, and the patient list's check rules.
/// </summary>
public class CheckTests
{
    private const string Frame = "Canvas/M_CommonPanel(Clone)";
    private const string PatientTab = "Canvas/UserMainPanel(Clone)";
    private const string Rows = PatientTab + "/WhiteBgImg/ToolContent/ContentCeil(Clone)";
    private const string Control = "Canvas/UserControlPanel(Clone)";
    private const string Row = Control + "/Content/ControlCell(Clone)";
    private const string Choice = "Canvas/CheckChoisePanel(Clone)";
    private const string Items = Choice + "/Scroll View/Viewport/Content";
    private const string Training = "Canvas/TrainingPanel(Clone)";
    private const string Bar = "TopCanvas/GameItem(Clone)";
    private const string Mac = "AA:BB:CC:00:00:01";
    /// <summary>Seconds to wait for what the app, server or headset should do next.</summary>
    private const double Patience = 20;

    private static Patient Seed(TestServer server, string name = "张三")
    {
        var patient = new Patient { Realname = name, Telphone = "1390000" + (1000 + server.Host.Store.ListPatients(1, "", 1, 100, out _).Count), Trainnum = 5 };
        Assert.True(server.Host.Store.AddPatient(1, patient));
        return patient;
    }

    /// <summary>The app with the headset connected, logged in as doctor01 on the patient tab.</summary>
    private static App Open(TestServer server, Device headset, string folder = null)
    {
        var app = new App(server.Host, folder);
        headset.ClearMessages();
        headset.Connect(app.BluetoothPort());
        Assert.NotNull(headset.WaitForReceived(25008, Patience));
        app.LogIn("doctor01", "abc123");
        Expect(app, "/CheckBtn [Button]");
        return app;
    }

    private static string Expect(App app, string text, double seconds = Patience)
    {
        var shown = app.WaitFor(text, seconds);
        Assert.Contains(text, shown);
        return shown;
    }

    /// <summary>
    /// From the patient list's check button: the control tab opens with the patient ready, the
    /// row binds it to the headset, and its start button opens the check choice.
    /// </summary>
    private static void OpenChoice(App app, string name = "张三", string row = Rows)
    {
        app.Run($"click {row}/CheckBtn");
        Expect(app, $"{Row}/StateOffGo/AddUserBt");
        app.Run($"click {Row}/StateOffGo/AddUserBt");
        Expect(app, $"{Row}/StateingGo/UserName \"{name}\"");
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        Expect(app, Choice + "/ConfirmBt");
    }

    /// <summary>Starts a check of only the listed items (Adjust, Simultaneousvision, Blend, Stereo, NraPra, EyePos) from the choice.</summary>
    private static void StartOnly(App app, Device headset, params string[] items)
    {
        foreach (var item in new[] { "Adjust", "Simultaneousvision", "Blend", "Stereo", "NraPra", "EyePos" })
            app.Run($"toggle {Items}/{item}/Toggle {(items.Contains(item) ? "on" : "off")}");
        app.Run($"click {Choice}/ConfirmBt");
        Assert.NotNull(headset.WaitForReceived(25014, Patience));
    }

    /// <summary>The first message the headset sent with that protocol and matching, waiting for it; null if none came.</summary>
    private static Message Sent(Device headset, int protocol, Func<Message, bool> match) => First(() => headset.Sent, protocol, match);

    /// <summary>The first message the headset got with that protocol and matching, waiting for it; null if none came.</summary>
    private static Message Received(Device headset, int protocol, Func<Message, bool> match) => First(() => headset.Received, protocol, match);

    private static Message First(Func<IEnumerable<Message>> messages, int protocol, Func<Message, bool> match)
    {
        Message found = null;
        TestServer.Until(() => (found = messages().FirstOrDefault(m => m.Protocol == protocol && match(m))) != null, Patience);
        return found;
    }

    private static IEnumerable<ushort> StepTypes(Message begin) =>
        Enumerable.Range(0, (ushort)begin["CheckCount"]).Select(k => (ushort)begin[$"GameType[{k}]"]);

    [Fact]
    public void ACheckNeedsAnItemAndADirectionAndRunsInTheRowsOrder()
    {
        using var server = new TestServer();
        var patient = Seed(server);
        using var headset = new Device("HS-01", Mac);
        using var app = Open(server, headset);
        OpenChoice(app);

        foreach (var item in new[] { "Adjust", "Simultaneousvision", "Blend", "Stereo", "NraPra" })
            app.Run($"toggle {Items}/{item}/Toggle off");
        app.Run($"click {Choice}/ConfirmBt");
        app.ConfirmTip("请至少选择一个检查项目");
        // Closing the tip puts the default choice back.
        Assert.Contains($"{Items}/Adjust/Toggle [Toggle on]", app.Show());

        app.Run($"toggle {Items}/EyePos/Toggle on");
        app.Run($"toggle {Items}/EyePos/Toggle/HorizontalTg off");
        app.Run($"click {Choice}/ConfirmBt");
        app.ConfirmTip("眼位检查未选检查项，请选择。");

        app.Run($"toggle {Items}/EyePos/Toggle/VerticalTg on");
        app.Run($"toggle {Items}/Adjust/AdjustParam/AdjustParamItem/PreAdjust off");
        app.Run($"select {Items}/Adjust/AdjustParam/AdjustParamItem/TmDropdown 0");
        app.Run($"click {Items}/Stereo/Up");
        app.Run($"click {Items}/Adjust/Down");
        app.Run($"click {Choice}/ConfirmBt");

        var begin = headset.WaitForReceived(25014, Patience);
        Assert.Equal(new ushort[] { 5, 4, 6, 7, 9, 8 }, StepTypes(begin));
        Assert.Contains("\"GameTotalSecond\":30", (string)begin["Json[1]"]);
        Assert.Contains("\"rightSort\":0,\"leftSort\":1,\"eyeSort\":2", (string)begin["Json[1]"]);
        Assert.Contains("\"isHorizontal\":0,\"isVertical\":1", (string)begin["Json[4]"]);
        Assert.Equal((1u, "5, 4, 6, 7, 9, 8", 30u), (patient.Checkstatus, patient.CheckPlan.Sort, patient.Adjusttime));
        Assert.DoesNotContain(Choice, app.Show());
        Expect(app, $"{Row}/StateingGo/CheckText \"同时视检查\"");
    }

    [Fact]
    public void EachStepShowsOnItsViewAndSendsItsOwnMessages()
    {
        using var server = new TestServer();
        Seed(server);
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 6 };
        using var app = Open(server, headset);
        OpenChoice(app);
        app.Run($"toggle {Items}/EyePos/Toggle on");
        app.Run($"click {Choice}/ConfirmBt");

        // Accommodation: the guide, then the check; the E shows once the headset reports it, the
        // control bar answers for the patient.
        Expect(app, $"{Row}/StateingGo/CheckText \"调节检查引导\"");
        app.Run($"click {Row}/ChangeSizeBt");
        Expect(app, $"{Training}/TrainingAdjustItem(Clone)/ESign\n");
        Expect(app, $"{Row}/StateingGo/CheckText \"调节检查\"");
        Expect(app, $"{Training}/TrainingAdjustItem(Clone)/ESign\n");
        app.Run($"click {Training}/TrainingAdjustItem(Clone)/spreadBt");
        Expect(app, Bar + "/GameItemGo/eDirGo/upBt");
        app.Run($"click {Bar}/GameItemGo/eDirGo/upBt");
        Assert.Equal((ushort)3, headset.WaitForReceived(25012, Patience)?["Orientation"]);

        // Simultaneous vision: two questions, each answered on the view.
        const string Sim = Training + "/CheckSimultaneousItem(Clone)/DownItem/Toggles";
        Expect(app, $"{Sim}/FourToggle/Label \"四个(向左)\"");
        app.Run($"toggle {Sim}/FourToggle on");
        Expect(app, $"{Sim}/FourToggle/Label \"蓝灯在红灯上方(向左)\"");
        app.Run($"toggle {Sim}/TwoToggle on");
        // The first answer (four points seen) is the result.
        Assert.Contains("\"exam_tongshishi\":2", (string)Sent(headset, 15013, m => (ushort)m["GameType"] == 5)?["Content"]);
        Assert.Equal(new ushort[] { 3, 1, 3 }, headset.Received.Where(m => m.Protocol == 25012).Select(m => (ushort)m["Orientation"]));

        // Fusion (break points only): the view starts the headset's step (25015 State 0). The
        // divergence is stepped by hand (25022 each), then marked.
        const string Blend = Training + "/CheckBlendItem(Clone)";
        Expect(app, $"{Blend}/Down/BeginButton/Text \"开始\"");
        Assert.NotNull(Received(headset, 25015, m => (ushort)m["State"] == 0));
        app.Run($"select {Blend}/Down/DownRight/ModeSelection/Dropdown 1");
        app.Run($"click {Blend}/Down/BeginButton");
        Expect(app, $"{Blend}/Down/SignButton/Text \"标记破裂点\"");
        for (int step = 1; step <= 2; step++)
        {
            Expect(app, $"{Blend}/Down/LeftButton [Button]");
            app.Run($"click {Blend}/Down/LeftButton");
            Assert.True(TestServer.Until(() => headset.Sent.Count(m => m.Protocol == 15023 && (uint)m["State"] == 1) == step, Patience));
        }
        Assert.Equal(new[] { -12f, -24f }, headset.Received.Where(m => m.Protocol == 25022).Select(m => (float)m["RedEndX"]));
        app.Run($"click {Blend}/Down/SignButton");
        Expect(app, $"{Blend}/SignTitalText/fenlie \"破裂 -2.31Δ\"");
        // Left and opened again, the view asks the headset where its targets are (25016); the
        // convergence sweeps by itself until marked.
        app.Run($"click {Blend}/spreadBt");
        app.Run($"click {Bar}/GameItemGo/backFullScreenBt");
        app.ConfirmTip("检查过程中请勿退出");
        Assert.DoesNotContain(Training, app.Show());
        app.Run($"click {Row}/ChangeSizeBt");
        Assert.NotNull(headset.WaitForReceived(25016, Patience));
        app.Run($"click {Blend}/Down/BeginButton");
        Assert.NotNull(Received(headset, 25015, m => (ushort)m["State"] == 1 && (int)m["ModeIndex"] == 0));
        Expect(app, $"{Blend}/Down/SignButton/Text \"标记破裂点\"");
        app.Do("wait 1");
        app.Run($"click {Blend}/Down/SignButton");
        var blend = (string)Sent(headset, 15013, m => (ushort)m["GameType"] == 6)?["Content"];
        Assert.Contains("\"exam_rh_divide_FL\":2,", blend);
        Assert.DoesNotContain("\"exam_rh_fucou_FL\":1000", blend);

        // Eye position (horizontal): the view starts the line moving (25024); each "sure" (25025)
        // takes where it is, three per colour.
        const string EyePos = Training + "/CheckEyePosItem(Clone)";
        Expect(app, $"{EyePos}/SureButton");
        Assert.NotNull(headset.WaitForReceived(25024, Patience));
        for (int k = 0; k < 6; k++)
        {
            Assert.NotNull(Sent(headset, 15024, m => (uint)m["CheckCount"] == k));
            app.Run($"click {EyePos}/SureButton");
        }
        var eyePos = (string)Sent(headset, 15013, m => (ushort)m["GameType"] == 9)?["Content"];
        Assert.Contains("\"verticalpos\":\"999\",\"is_horizontal\":1,\"is_vertical\":0", eyePos);

        // Stereo: ended from its view when the patient no longer sees the E (25026).
        const string Stereo = Training + "/CheckStereoItem(Clone)";
        Expect(app, $"{Stereo}/endBtn [Button]");
        app.Run($"click {Stereo}/endBtn");
        Assert.NotNull(headset.WaitForReceived(25026, Patience));
        Assert.NotNull(Sent(headset, 15013, m => (ushort)m["GameType"] == 7));

        // NRA then PRA: each ended when the patient can't see the E, after a question (OVER_STEP).
        const string Nra = Training + "/TrainingAdjustItem(Clone)";
        for (int part = 1; part <= 2; part++)
        {
            Expect(app, $"{Nra}/EndBtn [Button]");
            app.Run($"click {Nra}/EndBtn");
            app.ConfirmTip("是否确定看不清？");
            Assert.True(TestServer.Until(() => headset.Received.Count(m => m.Protocol == 25006 && (ushort)m["State"] == 4) == part, Patience));
        }
        Assert.NotNull(Sent(headset, 15013, m => (ushort)m["GameType"] == 8));
    }

    [Fact]
    public void AFinishedCheckIsFiledUnboundAndOffersItsRecord()
    {
        using var server = new TestServer();
        var patient = Seed(server);
        using var headset = new Device("HS-01", Mac);
        using var app = Open(server, headset);
        OpenChoice(app);
        StartOnly(app, headset, "Stereo");
        Expect(app, $"{Row}/StateingGo/CheckText \"立体视检查\"");
        app.Run($"click {Row}/ChangeSizeBt");
        app.Run($"click {Training}/CheckStereoItem(Clone)/endBtn");

        app.ConfirmTip("所有检查已完成，是否查看检查报告");
        var end = headset.WaitForReceived(25030, Patience);
        var record = Assert.Single(patient.CheckRecords);
        Assert.Equal((1u, 1u, Mac), (record.Stereopsis_check, record.CheckIndex, record.CheckMac));
        Assert.Equal((1u, 1u), ((uint)end["peopleid"], (uint)end["CheckIndex"]));
        Assert.Equal((0u, Store.CheckIntervalDays), (patient.Checkstatus, patient.Checkdays));
        Expect(app, "Canvas/CheckRecordPanel(Clone)/Top/SearchBt");
        app.Run("click Canvas/CheckRecordPanel(Clone)/Top/SearchBt");
        var shown = Expect(app, "Canvas/CheckRecordPanel(Clone)/View/Viewport/Content/grid/ContentCell(Clone)/");
        Assert.Contains($"ContentCell(Clone)/LiTiShiTx \"{record.Exam_stere}\"\"", shown);
        app.Run($"click {Frame}/DownImg/ControlUIBt");
        Expect(app, $"{Row}/StateOffGo/AddUserBt");
    }

    [Fact]
    public void ACheckEndedFromTheRowOrTheEditFormStopsTheHeadset()
    {
        using var server = new TestServer();
        var patient = Seed(server);
        using var headset = new Device("HS-01", Mac);
        using var app = Open(server, headset);
        OpenChoice(app);
        StartOnly(app, headset, "Stereo");
        Expect(app, $"{Row}/StateingGo/CheckText \"立体视检查\"");
        app.Run($"click {Row}/StateingGo/PauseBt");
        app.ConfirmTip("确认要结束当前检查吗？");
        Assert.Equal((ushort)3, headset.WaitForReceived(25006, Patience)?["State"]);
        Expect(app, $"{Row}/StateOffGo/AddUserBt");
        Assert.Equal(0u, patient.Checkstatus);

        // Checking again, then forced out from the patient's edit form.
        headset.ClearMessages();
        app.Run($"click {Frame}/DownImg/UserManagerBt");
        OpenChoice(app);
        StartOnly(app, headset, "Stereo");
        app.Run($"click {Frame}/DownImg/UserManagerBt");
        Expect(app, $"{Rows}/StartTrainBt/Text \"检查中\"");
        app.Run($"click {Rows}/MessageChangeBt");
        const string State = "Canvas/AddUserPanel(Clone)/ScrollView/Viewport/Content/TrainCheckState/CheckStateDown";
        Expect(app, $"{State} [Dropdown 0: *检查中 | 退出检查]");
        app.Run($"select {State} 1");
        app.Run("click Canvas/AddUserPanel(Clone)/SureBt");
        app.ConfirmTip("用户信息修改成功");
        Assert.Equal((ushort)3, headset.WaitForReceived(25006, Patience)?["State"]);
        Assert.Equal(0u, patient.Checkstatus);
        Assert.Empty(patient.CheckRecords);
        Assert.DoesNotContain("检查中", Expect(app, $"{Rows}/StartTrainBt/Text"));
    }

    [Fact]
    public void AHeadsetThatReconnectsMidCheckResumesIt()
    {
        using var server = new TestServer();
        var patient = Seed(server);
        using var headset = new Device("HS-01", Mac);
        string folder;
        using (var app = Open(server, headset))
        {
            folder = app.Folder;
            OpenChoice(app);
            StartOnly(app, headset, "Stereo", "NraPra");
            Expect(app, $"{Row}/StateingGo/CheckText \"立体视检查\"");
            app.Run($"click {Row}/ChangeSizeBt");
            app.Run($"click {Training}/CheckStereoItem(Clone)/endBtn");
            Assert.NotNull(Sent(headset, 15017, m => (ushort)m["GameType"] == 8));

            // The link drops and comes back: the tablet sends the plan again from the step the
            // headset had reached, with the results so far.
            headset.Disconnect();
            headset.ClearMessages();
            headset.Connect(app.BluetoothPort());
            var resume = headset.WaitForReceived(25014, Patience);
            Assert.Equal((1, (ushort)1, (ushort)7), ((int)resume["CurCheckIndex"], (ushort)resume["SaveCount"], (ushort)resume["SaveType[0]"]));
            Assert.Contains("\"Stere\":", (string)resume["SaveJson[0]"]);
            Assert.NotNull(Sent(headset, 15017, m => (ushort)m["GameType"] == 8));
        }

        // The app starts again: the patient still checking, it asks for the check (10121, 10335);
        // the headset coming back gets it.
        headset.Disconnect();
        headset.ClearMessages();
        int before = server.Lines.Count();
        using (var app = new App(server.Host, folder))
        {
            app.LogIn("doctor01", "abc123");
            Assert.True(TestServer.Until(() => server.Lines.Skip(before).Any(l => l.Contains("==> 20335")), Patience));
            Assert.Contains(server.Lines.Skip(before), l => l.Contains("<== 10121"));
            headset.Connect(app.BluetoothPort());
            var begin = headset.WaitForReceived(25014, Patience);
            Assert.Equal(new ushort[] { 7, 8 }, StepTypes(begin));
            Assert.Equal(1u, (uint)begin["CheckIndex"]);
        }
    }

    [Fact]
    public void TheListRefusesACheckTooSoonOrOneAlreadyRunning()
    {
        using var server = new TestServer();
        Seed(server, "李四").Checkdays = 3;
        Seed(server, "张三");
        using var headset = new Device("HS-01", Mac);
        using var app = Open(server, headset);
        Expect(app, $"{Rows}[1]/nameTx \"李四\"");
        app.Run($"click {Rows}[1]/CheckBtn");
        app.ConfirmTip("请再过3天后进行检查");

        OpenChoice(app, "张三", Rows + "[0]");
        StartOnly(app, headset, "Stereo");
        app.Run($"click {Frame}/DownImg/UserManagerBt");
        Expect(app, $"{Rows}[0]/StartTrainBt/Text \"检查中\"");
        app.Run($"click {Rows}[0]/CheckBtn");
        app.ConfirmTip("当前正在检查，请勿重复检查");
    }
}
