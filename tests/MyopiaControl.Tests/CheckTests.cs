using Headset;
using Server;
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>
/// Vision checks on a headset (stubs/Headset, in this process): configuring and starting
/// a check, its steps on the check views, the end and the record, ending a check early, a headset
/// that reconnects mid-check, and the patient list's check rules.
/// </summary>
public class CheckTests
{
    private const string Choice = "Canvas/CheckChoisePanel(Clone)";
    private const string Items = Choice + "/Scroll View/Viewport/Content";

    /// <summary>
    /// From the patient list's check button: the control tab opens with the patient ready, the
    /// row binds it to the headset, and its start button opens the check choice.
    /// </summary>
    private static void OpenChoice(App app, string name = "张三", string row = Rows)
    {
        app.Expect(row + "/CheckBtn [Button]");
        app.Run($"click {row}/CheckBtn");
        app.Expect($"{Row}/StateOffGo/AddUserBt");
        app.Run($"click {Row}/StateOffGo/AddUserBt");
        app.Expect($"{Row}/StateingGo/UserName \"{name}\"");
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        app.Expect(Choice + "/ConfirmBt");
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
        var patient = AddPatient(server);
        using var headset = new Device("HS-01", Mac);
        using var app = LoggedIn(server, headset);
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
        app.Expect($"{Row}/StateingGo/CheckText \"同时视检查\"");
    }

    [Fact]
    public void EachStepShowsOnItsViewAndSendsItsOwnMessages()
    {
        using var server = new TestServer();
        AddPatient(server);
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 6 };
        using var app = LoggedIn(server, headset);
        OpenChoice(app);
        app.Run($"toggle {Items}/EyePos/Toggle on");
        app.Run($"click {Choice}/ConfirmBt");

        // Accommodation: the guide, then the check; the E shows once the headset reports it, the
        // control bar answers for the patient.
        app.Expect($"{Row}/StateingGo/CheckText \"调节检查引导\"");
        app.Run($"click {Row}/ChangeSizeBt");
        app.Expect($"{Training}/TrainingAdjustItem(Clone)/ESign\n");
        app.Expect($"{Row}/StateingGo/CheckText \"调节检查\"");
        app.Expect($"{Training}/TrainingAdjustItem(Clone)/ESign\n");
        app.Run($"click {Training}/TrainingAdjustItem(Clone)/spreadBt");
        app.Expect(Bar + "/GameItemGo/eDirGo/upBt");
        app.Run($"click {Bar}/GameItemGo/eDirGo/upBt");
        Assert.Equal((ushort)3, headset.WaitForReceived(25012, Patience)?["Orientation"]);

        // Simultaneous vision: two questions, each answered on the view.
        const string Sim = Training + "/CheckSimultaneousItem(Clone)/DownItem/Toggles";
        app.Expect($"{Sim}/FourToggle/Label \"四个(向左)\"");
        app.Run($"toggle {Sim}/FourToggle on");
        app.Expect($"{Sim}/FourToggle/Label \"蓝灯在红灯上方(向左)\"");
        app.Run($"toggle {Sim}/TwoToggle on");
        // The first answer (four points seen) is the result.
        Assert.Contains("\"exam_tongshishi\":2", (string)Sent(headset, 15013, m => (ushort)m["GameType"] == 5)?["Content"]);
        Assert.Equal(new ushort[] { 3, 1, 3 }, headset.Received.Where(m => m.Protocol == 25012).Select(m => (ushort)m["Orientation"]));

        // Fusion (break points only): the view starts the headset's step (25015 State 0). The
        // divergence is stepped by hand (25022 each), then marked.
        const string Blend = Training + "/CheckBlendItem(Clone)";
        app.Expect($"{Blend}/Down/BeginButton/Text \"开始\"");
        Assert.NotNull(Received(headset, 25015, m => (ushort)m["State"] == 0));
        app.Run($"select {Blend}/Down/DownRight/ModeSelection/Dropdown 1");
        app.Run($"click {Blend}/Down/BeginButton");
        Assert.NotNull(Received(headset, 25015, m => (ushort)m["State"] == 1 && (int)m["A_BStartJihe"] == 0));
        app.Expect($"{Blend}/Down/SignButton/Text \"标记破裂点\"");
        for (int step = 1; step <= 2; step++)
        {
            app.Expect($"{Blend}/Down/LeftButton [Button]");
            app.Run($"click {Blend}/Down/LeftButton");
            Assert.True(TestServer.Until(() => headset.Sent.Count(m => m.Protocol == 15023 && (uint)m["State"] == 1) == step, Patience));
        }
        Assert.Equal(new[] { -12f, -24f }, headset.Received.Where(m => m.Protocol == 25022).Select(m => (float)m["RedEndX"]));
        app.Run($"click {Blend}/Down/SignButton");
        app.Expect($"{Blend}/SignTitalText/fenlie \"破裂 -2.31Δ\"");
        // The start button is back once the recovery has played (10 s); its press starts the
        // convergence and tells the headset so.
        app.Expect($"{Blend}/Down/BeginButton [Button]");
        app.Run($"click {Blend}/Down/BeginButton");
        Assert.NotNull(Received(headset, 25015, m => (ushort)m["State"] == 1 && (int)m["A_BStartJihe"] == 2));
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
        app.Expect($"{Blend}/Down/SignButton/Text \"标记破裂点\"");
        app.Do("wait 1");
        app.Run($"click {Blend}/Down/SignButton");
        var blend = (string)Sent(headset, 15013, m => (ushort)m["GameType"] == 6)?["Content"];
        Assert.Contains("\"exam_rh_divide_FL\":2,", blend);
        Assert.DoesNotContain("\"exam_rh_fucou_FL\":1000", blend);

        // Eye position (horizontal): the view starts the line moving (25024); each "sure" (25025)
        // takes where it is, three per colour.
        const string EyePos = Training + "/CheckEyePosItem(Clone)";
        app.Expect($"{EyePos}/SureButton");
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
        app.Expect($"{Stereo}/endBtn [Button]");
        app.Run($"click {Stereo}/endBtn");
        Assert.NotNull(headset.WaitForReceived(25026, Patience));
        Assert.NotNull(Sent(headset, 15013, m => (ushort)m["GameType"] == 7));

        // NRA then PRA: each ended when the patient can't see the E, after a question (OVER_STEP).
        const string Nra = Training + "/TrainingAdjustItem(Clone)";
        for (int part = 1; part <= 2; part++)
        {
            app.Expect($"{Nra}/EndBtn [Button]");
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
        var patient = AddPatient(server);
        using var headset = new Device("HS-01", Mac);
        using var app = LoggedIn(server, headset);
        OpenChoice(app);
        StartOnly(app, headset, "Stereo");
        app.Expect($"{Row}/StateingGo/CheckText \"立体视检查\"");
        app.Run($"click {Row}/ChangeSizeBt");
        app.Run($"click {Training}/CheckStereoItem(Clone)/endBtn");

        app.ConfirmTip("所有检查已完成，是否查看检查报告");
        var end = headset.WaitForReceived(25030, Patience);
        var record = Assert.Single(patient.CheckRecords);
        Assert.Equal((1u, 1u, Mac), (record.Stereopsis_check, record.CheckIndex, record.CheckMac));
        Assert.Equal((1u, 1u), ((uint)end["peopleid"], (uint)end["CheckIndex"]));
        Assert.Equal((0u, Store.CheckIntervalDays), (patient.Checkstatus, patient.Checkdays));
        app.Expect(Checks + "/Top/SearchBt");
        app.Run($"click {Checks}/Top/SearchBt");
        var shown = app.Expect(CheckRows + "/ContentCell(Clone)/");
        Assert.Contains($"ContentCell(Clone)/LiTiShiTx \"{record.Exam_stere}\"\"", shown);
        OpenTab(app, "ControlUIBt", $"{Row}/StateOffGo/AddUserBt");
    }

    [Fact]
    public void ACheckEndedFromTheRowOrTheEditFormStopsTheHeadset()
    {
        using var server = new TestServer();
        var patient = AddPatient(server);
        using var headset = new Device("HS-01", Mac);
        using var app = LoggedIn(server, headset);
        OpenChoice(app);
        StartOnly(app, headset, "Stereo");
        app.Expect($"{Row}/StateingGo/CheckText \"立体视检查\"");
        app.Run($"click {Row}/StateingGo/PauseBt");
        app.ConfirmTip("确认要结束当前检查吗？");
        Assert.Equal((ushort)3, headset.WaitForReceived(25006, Patience)?["State"]);
        app.Expect($"{Row}/StateOffGo/AddUserBt");
        Assert.Equal(0u, patient.Checkstatus);

        // Checking again, then forced out from the patient's edit form.
        headset.ClearMessages();
        app.Run($"click {Frame}/DownImg/UserManagerBt");
        OpenChoice(app);
        StartOnly(app, headset, "Stereo");
        OpenTab(app, "UserManagerBt", $"{Rows}/StartTrainBt/Text \"检查中\"");
        app.Run($"click {Rows}/MessageChangeBt");
        const string State = Fields + "/TrainCheckState/CheckStateDown";
        app.Expect($"{State} [Dropdown 0: *检查中 | 退出检查]");
        app.Run($"select {State} 1");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("用户信息修改成功");
        Assert.Equal((ushort)3, headset.WaitForReceived(25006, Patience)?["State"]);
        Assert.Equal(0u, patient.Checkstatus);
        Assert.Empty(patient.CheckRecords);
        Assert.DoesNotContain("检查中", app.Expect($"{Rows}/StartTrainBt/Text"));
    }

    [Fact]
    public void AHeadsetThatReconnectsMidCheckResumesIt()
    {
        using var server = new TestServer();
        var patient = AddPatient(server);
        using var headset = new Device("HS-01", Mac);
        string folder;
        using (var app = LoggedIn(server, headset))
        {
            folder = app.Folder;
            OpenChoice(app);
            StartOnly(app, headset, "Stereo", "NraPra");
            app.Expect($"{Row}/StateingGo/CheckText \"立体视检查\"");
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
        AddPatient(server, "李四").Checkdays = 3;
        AddPatient(server, "张三");
        using var headset = new Device("HS-01", Mac);
        using var app = LoggedIn(server, headset);
        app.Expect($"{Rows}[1]/nameTx \"李四\"");
        app.Run($"click {Rows}[1]/CheckBtn");
        app.ConfirmTip("请再过3天后进行检查");

        OpenChoice(app, "张三", Rows + "[0]");
        StartOnly(app, headset, "Stereo");
        OpenTab(app, "UserManagerBt", $"{Rows}[0]/StartTrainBt/Text \"检查中\"");
        app.Run($"click {Rows}[0]/CheckBtn");
        app.ConfirmTip("当前正在检查，请勿重复检查");
    }
}
