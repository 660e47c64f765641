/*
 * Drives the clinician app against an in-process TestServer and a simulated headset Device to
 * check a patient's training from plan to record. Each test seeds patients on the server, connects
 * a headset, logs the app in and usually binds a patient through the Jobs helpers. It then issues
 * UI commands (click, select, type, slide) and checks three things: the shown element tree, the
 * app's log, and the protocol messages the headset received or sent. The local helpers build on
 * each other in order: Bound, then StartTraining, then OpenLiveView, then OpenBar, each waiting on
 * state the previous one creates. Waits are bounded by Patience unless a test gives its own limit.
 */
using Headset;
using Server;
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>
/// A patient's training on a headset (stubs/Headset, in this process): plan items, binding,
/// starting, the live views and the control bar, pause, pupil distance / jaw rest and sound,
/// training-time progress, the end of a session and a headset's help request.
/// </summary>
public class TrainingTests
{
    /// <summary>
    /// Element paths the tests read and click; child names are appended to them, so each constant
    /// is shared by every check under that panel.
    /// </summary>
    private const string Editor = "Canvas/AddProjectPanel(Clone)/Bg";
    private const string PJ = "TopCanvas/PupillarydisJawdisSettingPanel(Clone)";
    private const string Sound = "TopCanvas/SoundSettingPanel(Clone)";
    private const string Time = "Canvas/TrainingTimePanel(Clone)/content";
    /// <summary>
    /// The row's status text exactly as the app shows it, with quotes and color markup, so Expect
    /// can match it as a whole value.
    /// </summary>
    private const string Working = "\"<color=#19a70a>工作中</color>\"";

    /// <summary>The app with the headset connected and 张三 bound to it on the control tab.</summary>
    private static App Bound(TestServer server, Device headset)
    {
        // Binding needs the control tab open, and that tab needs the logged-in app with the
        // headset connected, hence this order.
        var app = LoggedIn(server, headset);
        OpenControl(app);
        BindPatient(app, "张三");
        return app;
    }

    /// <summary>Starts the bound patient's training from the row and waits until the headset plays.</summary>
    private static void StartTraining(App app, Device headset)
    {
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        // The row text is checked only after 25002 reaches the headset, so it reflects the running
        // state and not the press alone.
        Assert.NotNull(headset.WaitForReceived(25002, Patience));
        app.Expect($"{Row}/WorkStateingTx {Working}");
        // The live view picks its game's view by the game the headset reports it plays (15012).
        Assert.True(TestServer.Until(() => app.Log().Contains("SetGameID "), Patience));
    }

    /// <summary>Opens the live view from the row; returns what is shown once the text under it is.</summary>
    private static string OpenLiveView(App app, string shows)
    {
        // Expect returns the whole shown tree once the given path appears, so callers can assert
        // on other elements in that same snapshot.
        app.Run($"click {Row}/ChangeSizeBt");
        return app.Expect($"{Training}/{shows}");
    }

    /// <summary>Opens the control bar from the open live view's own button.</summary>
    private static void OpenBar(App app, string view)
    {
        // The click is sent only after the button is shown, so it lands on the view actually on
        // screen.
        app.Expect($"{Training}/{view}/spreadBt");
        app.Run($"click {Training}/{view}/spreadBt");
        app.Expect(Bar + "/GameItemGo/eDirGo/upBt");
    }

    /// <summary>
    /// Returns null when no message of that protocol was received; it picks the newest, for checks
    /// where an earlier message of the same protocol must be skipped.
    /// </summary>
    private static Message Last(Device headset, int protocol) => headset.Received.LastOrDefault(m => m.Protocol == protocol);

    [Fact]
    public void AnItemAddedFromTheEmptyPlanTipIsStoredAndTrained()
    {
        using var server = new TestServer();
        // 张三 starts with 5 sessions and an empty plan, so the first start press shows the no-items
        // tip instead of starting.
        var patient = AddPatient(server, "张三", 5);
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);

        // A 20/20 choice left unsaved: the editor opens again at the first type and its sizes.
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        app.ConfirmTip("该用户暂无训练项目，请前往添加");
        // Index 1 is chosen but never confirmed; the check on the second opening shows that
        // closing the editor drops it.
        app.Run($"select {Editor}/AdjustGo/PicSizeTypeDropdown 1");
        app.Run($"click {Editor}/CloseBt");
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        app.ConfirmTip("该用户暂无训练项目，请前往添加");
        // Expect returns the reopened editor's tree, in which the size dropdown must be back at
        // index 0.
        var shown = app.Expect(Editor + "/TitleTx \"添加训练项目\"");
        Assert.Contains(Editor + "/AdjustGo/PicSizeTypeDropdown [Dropdown 0: *小数视力 | 20/20]", shown);
        app.Run($"select {Editor}/KindDropdown 3");
        app.Expect(Editor + "/StereoGo/StereInput");
        app.Run($"select {Editor}/EyeDropdown 1");
        // The time is typed in minutes and stored in seconds: 5 × 60 = 300, the Sumtime and
        // GameTotalSecond checked below.
        app.Run($"type {Editor}/TimeInput 5");
        app.Run($"type {Editor}/StereoGo/StereInput 100");
        app.Run($"click {Editor}/ConfirmBt");
        app.ConfirmTip("训练项目添加成功!!");
        // Confirming closes the editor, so no path under it may remain shown.
        Assert.DoesNotContain(Editor, app.Show());

        // GetPlan reads page 1 with 10 per page; Single fails if the confirm stored no item or
        // several.
        var item = Assert.Single(server.Host.Store.GetPlan(patient.Peopleid, 1, 10, out _));
        Assert.Equal((1u, 42u, 300u, 1u, 100u), (item.Sort, item.Traintype, item.Sumtime, item.EyeNMT, item.Stere));
        // The patient's plan in the app holds it: the next press trains it.
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        var start = headset.WaitForReceived(25001, Patience);
        Assert.Equal((ushort)3, start?["GameType"]);
        // The item's settings reach the headset inside the Json string, so they are matched as
        // text.
        Assert.Contains("\"GameTotalSecond\":300", (string)start["Json"]);
        Assert.Contains("\"Stere\":100", (string)start["Json"]);
    }

    [Fact]
    public void BindingNeedsSessionsLeftAndSurvivesARestart()
    {
        using var server = new TestServer();
        // 李四 has no sessions left, so binding him must be refused and the recharge panel offered
        // instead.
        AddPatient(server, "李四", 0, (11, 600));
        AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac);
        string folder;
        using (var app = LoggedIn(server, headset))
        {
            // The second LoggedIn reuses this Folder, so it starts from the same saved state; that
            // is how the binding is shown to survive a restart.
            folder = app.Folder;
            OpenControl(app);
            app.Run($"click {Row}/StateOffGo/AddUserBt");
            SearchToBind(app, "李四");
            app.Run($"click {Bind}/BindBt");
            app.ConfirmTip("训练次数不足，请先添加训练次数！！");
            app.Expect($"{RechargeNum}/numTx \"您即将为李四用户增加训练次数\"");
            app.Run($"click {RechargeNum}/CloseBt");
            // After the refusal the row's bound state stays hidden, since nothing was bound.
            Assert.Contains($"{Row}/StateingGo (hidden)", app.Show());

            app.Run($"click {Bind}/CloseBt");
            BindPatient(app, "张三");
        }
        using (var app = LoggedIn(server, headset, folder))
        {
            OpenTab(app, "ControlUIBt", $"{Row}/StateingGo/UserName \"张三\"");
        }
    }

    [Fact]
    public void StartingFromTheControlTabPlaysTheFirstItemOnTheHeadset()
    {
        using var server = new TestServer();
        // Two plan items; only the first, type 11 for 600 s, is sent at start, as GameType 0.
        var patient = AddPatient(server, "张三", 5, (11, 600), (41, 300));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);

        var start = headset.WaitForReceived(25001, Patience);
        Assert.Equal((ushort)0, start["GameType"]);
        Assert.Contains("\"GameTotalSecond\":600", (string)start["Json"]);
        // The accommodation games the server lists go along for the headset's menu.
        Assert.Contains("\"GameId\":7", (string)start["GameInfoJson"]);
        // Only the start of the remaining-time text is matched because the seconds keep changing:
        // 600 s less a few elapsed seconds reads as 09 minutes and fifty-odd seconds.
        var shown = app.Expect($"{Row}/StateingGo/TrainGo/AlikeEyeTx/SliderValueTx \"≈09分5");
        Assert.Contains($"{Row}/StateingGo/TrainGo/AlikeEyeTx \"调节训练\"", shown);
        // Trainstatus 1 on the stored patient marks a running session.
        Assert.Equal(1u, patient.Trainstatus);
    }

    [Fact]
    public void ThePatientListStartsOnlyWithSessionsAPlanAndNoSessionRunning()
    {
        using var server = new TestServer();
        // Three patients, one per start rule: 王五 has no sessions, 赵六 no plan, 张三 both.
        AddPatient(server, "王五", 0, (11, 600));
        AddPatient(server, "赵六", 5);
        AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = LoggedIn(server, headset);
        // The list shows the last added patient first, which this check on row 2 confirms.
        app.Expect(Rows + "[2]/nameTx \"王五\"");

        app.Run($"click {Rows}[2]/StartTrainBt");
        app.ConfirmTip("训练次数不足，请添加训练次数！！");
        app.Run($"click {RechargeNum}/CloseBt");
        app.Run($"click {Rows}[1]/StartTrainBt");
        app.ConfirmTip("请先配置训练方案！！");

        // With sessions and a plan, the control tab opens with the patient ready to bind.
        app.Run($"click {Rows}[0]/StartTrainBt");
        app.Expect($"{Row}/StateOffGo/AddUserBt");
        app.Run($"click {Row}/StateOffGo/AddUserBt");
        app.Expect($"{Row}/StateingGo/UserName \"张三\"");
        StartTraining(app, headset);

        // Back on the patient list, the running patient's button reads as in training and a second
        // start is refused.
        OpenTab(app, "UserManagerBt", Rows + "[0]/StartTrainBt/Text \"训练中\"");
        app.Run($"click {Rows}[0]/StartTrainBt");
        app.ConfirmTip("当前正在训练，请勿重复训练");
    }

    /// <summary>
    /// Each case pairs a plan item type and the game the headset reports with an element that only
    /// that game's view holds.
    /// </summary>
    [Theory]
    [InlineData(11u, (ushort)6, "Game_BombDisposalExpert(Clone)/SecondRank (hidden)")]
    [InlineData(11u, (ushort)7, "Game_CubeGame(Clone)/Item_1/Cube_1/ESign")]
    [InlineData(31u, (ushort)0, "TrainingBlendItem(Clone)/ResultImg/content/Up (hidden)")]
    [InlineData(41u, (ushort)0, "TrainingStereoItem(Clone)/RandomPointGo (hidden)")]
    public void TheLiveViewShowsTheGameTheHeadsetPlays(uint traintype, ushort game, string shows)
    {
        using var server = new TestServer();
        AddPatient(server, "张三", 5, (traintype, 600));
        // Game sets which game the simulated headset reports playing, and so which view the app
        // builds.
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60, Game = game };
        using var app = Bound(server, headset);
        StartTraining(app, headset);

        // No loading panel may remain once the game's element is shown.
        Assert.DoesNotContain("Canvas/LoadingPanel(Clone)", OpenLiveView(app, shows));
    }

    [Fact]
    public void TheControlBarAnswersForThePatientAndExplainsTheGame()
    {
        using var server = new TestServer();
        AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);
        // The live view shows the game the headset plays, the adjust game's E.
        Assert.DoesNotContain("Canvas/LoadingPanel(Clone)", OpenLiveView(app, "TrainingAdjustItem(Clone)/ESign"));
        OpenBar(app, "TrainingAdjustItem(Clone)");

        app.Run($"click {Bar}/GameItemGo/eDirGo/upBt");
        // 25012 carries the pressed direction; 3 is what the up button sends.
        Assert.Equal((ushort)3, headset.WaitForReceived(25012, Patience)?["Orientation"]);
        // The headset counts it (its first E opens upwards) and reports the new state.
        Assert.True(TestServer.Until(() => headset.Sent.Any(m => m.Protocol == 15003 && ((string)m["Orientation"]).Contains("\"CorrectNumber\":1")), Patience));
        app.Run($"click {Bar}/GameItemGo/describeBt");
        // describeBt opens the tip holding the game's instructions, whose text is checked next.
        app.Expect(App.Tip + "/Title \"<b>操作说明</b>\"");
        Assert.Contains("请仔细观察视标，说出E视标的开口方向。", app.Show());
    }

    [Fact]
    public void TheDominantEyeSliderGoesToTheHeadsetThroughTheServer()
    {
        using var server = new TestServer();
        var patient = AddPatient(server, "张三", 5, (21, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);
        Assert.DoesNotContain("Canvas/LoadingPanel(Clone)", OpenLiveView(app, "TrainingSimultaneousItem(Clone)/ESignTwo"));
        OpenBar(app, "TrainingSimultaneousItem(Clone)");

        // The slider starts at 0 before any change.
        app.Expect(Bar + "/GameItemGo/YSYSlider [Slider 0]");
        app.Run($"slide {Bar}/GameItemGo/YSYSlider 0.66");
        // Shown and sent in steps of 10 %.
        Assert.Equal(70u, headset.WaitForReceived(25021, Patience)?["dominanteye"]);
        // The server also stores the value on the patient, so the headset message and the record
        // must agree.
        Assert.Equal(70u, patient.Dominanteye);
        app.Expect(Bar + "/GameItemGo/YSYSlider/Handle Slide Area/Handle/YSYCurText \"70%\"");
    }

    [Fact]
    public void PausingAsksFirstAndResumingDoesNot()
    {
        using var server = new TestServer();
        AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);

        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        app.ConfirmTip("确认要暂停仪器工作吗？");
        Assert.Equal((ushort)1, headset.WaitForReceived(25006, Patience)?["State"]);
        app.Expect($"{Row}/WorkStateingTx \"<color=#fe971e>暂停中</color>\"");
        // Cleared so the wait below cannot return the earlier State 1 message.
        headset.ClearMessages();
        app.Run($"click {Row}/StateingGo/PlayChangeBt");
        Assert.Equal((ushort)2, headset.WaitForReceived(25006, Patience)?["State"]);
        app.Expect($"{Row}/WorkStateingTx {Working}");
    }

    [Fact]
    public void PupilDistanceJawRestAndSoundAreSetDuringASession()
    {
        using var server = new TestServer();
        var patient = AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);
        OpenLiveView(app, "TrainingAdjustItem(Clone)");
        OpenBar(app, "TrainingAdjustItem(Clone)");

        // Cleared so the 25006 awaited below is the pause sent when the settings panel opens.
        headset.ClearMessages();
        app.Run($"click {Bar}/GameItemGo/settingBt");
        app.Expect(PJ + "/SureButton");
        Assert.Equal((ushort)1, headset.WaitForReceived(25006, Patience)?["State"]);
        app.Run($"type {PJ}/EyeDistance/Input 60");
        app.Run($"type {PJ}/JawDistance/Input 100.2");
        app.Run($"click {PJ}/SureButton");
        // 60 mm is 52 + 8; 100.2 mm rounds up to 100.5, 84 + 33 half-mm steps.
        var change = headset.WaitForReceived(25013, Patience);
        Assert.Equal(((ushort)8, (ushort)33), (change?["Pupillarydis"], change?["Jawdis"]));
        Assert.Equal((8u, 33u), (patient.Pupillarydis, patient.Jawdis));
        // The headset's 15019 closes the panel, and closing resumes the session.
        Assert.True(TestServer.Until(() => !app.Show().Contains(PJ), Patience));
        // Last is used because the earlier State 1 message is still in the list; only the newest
        // must be 2.
        Assert.True(TestServer.Until(() => Last(headset, 25006)?["State"] is ushort state && state == 2, Patience));

        app.Run($"click {Bar}/GameItemGo/soundBt");
        // The sound slider opens at 0.7; one AddBtn step makes 0.8, which the headset receives as
        // SoundValue 8.
        app.Expect($"{Sound}/Slider/Handle Slide Area/Handle/Num \"0.7\"");
        app.Run($"click {Sound}/Slider/AddBtn");
        app.Run($"click {Sound}/SureButton");
        var sound = headset.WaitForReceived(25018, Patience);
        Assert.Equal(((ushort)8, (ushort)1), (sound?["SoundValue"], sound?["EffectSound"]));
        app.ConfirmTip("声音设置成功！");
        Assert.DoesNotContain(Sound, app.Show());
    }

    [Fact]
    public void EachSoundChangeIsConfirmedOnce()
    {
        using var server = new TestServer();
        AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);
        OpenLiveView(app, "TrainingAdjustItem(Clone)");
        OpenBar(app, "TrainingAdjustItem(Clone)");
        // The log must hold the success tip exactly once per change, so its count equals the round
        // number: 1, then 2.
        for (int i = 1; i <= 2; i++)
        {
            app.Run($"click {Bar}/GameItemGo/soundBt");
            app.Expect(Sound + "/SureButton");
            app.Run($"click {Sound}/SureButton");
            app.ConfirmTip("声音设置成功！");
            Assert.True(TestServer.Until(() => !app.Show().Contains(Sound), Patience));
            Assert.Equal(i, Count(app.Log(), "content:声音设置成功！"));
        }
    }

    [Fact]
    public void TrainingTimeShowsTodaysProgressPerItemUntilTheHeadsetPlays()
    {
        using var server = new TestServer();
        var patient = AddPatient(server, "张三", 5, (11, 600), (41, 300));
        // A record for the adjust item with 600 s trained of 600.
        server.Host.Store.AddTrainRecord(patient.Peopleid, new TrainRecord { Traintype = 11, Traintime = 600, Sumtime = 600 });
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);

        // Before the headset plays, ChangeSizeBt shows the training-time panel instead of a live
        // view.
        app.Run($"click {Row}/ChangeSizeBt");
        var shown = app.Expect($"{Time}/trainProject/stereopsis/grid/TrainItem(Clone)/Text \"未开始\"");
        // 15 minutes is the plan's 600 + 300 s; the record covers 10 of them, leaving 5.
        Assert.Contains($"{Time}/time/minute \"15\"", shown);
        Assert.Contains($"{Time}/time/TrainTm/minute \"10\"", shown);
        Assert.Contains($"{Time}/time/TrainTmLeft/minute \"5\"", shown);
        Assert.Contains($"{Time}/trainProject/adjust/grid/TrainItem(Clone)/type \"左眼调节训练(10分钟)\"", shown);
        Assert.Contains($"{Time}/trainProject/adjust/grid/TrainItem(Clone)/Text \"已训练10\"", shown);

        // Once the headset plays, the view gives way to the live one.
        StartTraining(app, headset);
        shown = app.Expect($"{Training}/TrainingAdjustItem(Clone)");
        Assert.DoesNotContain("TrainingTimePanel", shown);
    }

    [Fact]
    public void ASessionRunsItsItemsThenEndsUnbindsAndIsRecorded()
    {
        using var server = new TestServer();
        var patient = AddPatient(server, "张三", 5, (11, 600), (41, 300));
        // Two-second items keep the whole session short; the wait below allows 30 rather than
        // Patience.
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 2 };
        using var app = Bound(server, headset);
        app.Run($"click {Row}/StateingGo/PlayChangeBt");

        // Each item's results (15005) are filed, acknowledged (25005), then the next item starts;
        // after the last the session ends (10241) and the headset is told OVER.
        Assert.True(TestServer.Until(() => headset.Received.Any(m => m.Protocol == 25006 && (ushort)m["State"] == 3), 30));
        // Item types 11 then 41 are sent as GameType 0 then 3, in plan order.
        Assert.Equal(new ushort[] { 0, 3 }, headset.Received.Where(m => m.Protocol == 25001).Select(m => (ushort)m["GameType"]));
        // One acknowledgement per item: two items, two 25005 messages.
        Assert.Equal(2, Count(headset.Received, 25005));
        Assert.Equal(new uint[] { 11, 41 }, patient.TrainRecords.Select(r => r.Traintype));
        // Sessions left fall from 5 to 4, completed sessions rise to 1, and Trainstatus returns to
        // 0.
        Assert.Equal((0u, 4u, 1u), (patient.Trainstatus, patient.Trainnum, patient.Comtimees));
        app.Expect($"{Row}/StateOffGo/AddUserBt");

        // The row reads completed over remaining, 1/4, matching the values just asserted.
        OpenTab(app, "UserManagerBt", Rows + "/TrainCount \"1/4\"");
        app.Run($"click {Rows}/TrainViewBt");
        var shown = app.Expect(TrainRows + "/TrianRecordPanelCeil(Clone)/tx_kind \"立体视训练\"");
        Assert.Contains(TrainRows + "/TrianRecordPanelAdjustCeil(Clone)/tx_kind \"调节训练\"", shown);
    }

    [Fact]
    public void EndingWithNothingRunningUnbindsAndEndingEarlyStopsTheSession()
    {
        using var server = new TestServer();
        var patient = AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        // PauseBt is the end button; with nothing running its tip differs from the one shown
        // during a session.
        app.Run($"click {Row}/StateingGo/PauseBt");
        app.ConfirmTip("确认要结束当前训练吗？");
        app.Expect($"{Row}/StateOffGo/AddUserBt");

        app.Run($"click {Row}/StateOffGo/AddUserBt");
        SearchToBind(app, "张三");
        app.Run($"click {Bind}/BindBt");
        app.Expect($"{Row}/StateingGo/UserName \"张三\"");
        StartTraining(app, headset);
        app.Run($"click {Row}/StateingGo/PauseBt");
        app.ConfirmTip("确认要结束训练吗？");
        // State 3 tells the headset the session is over.
        Assert.Equal((ushort)3, headset.WaitForReceived(25006, Patience)?["State"]);
        // The session ends (and counts) on the server; the patient stays bound for the next one.
        app.Expect($"{Row}/WorkStateingTx {Choosing}");
        Assert.Contains($"{Row}/StateingGo/UserName \"张三\"", app.Show());
        // The early end still uses a session (5 → 4) but files no record, as no item finished.
        Assert.Equal((0u, 4u, 1u), (patient.Trainstatus, patient.Trainnum, patient.Comtimees));
        Assert.Empty(patient.TrainRecords);
    }

    [Fact]
    public void AHeadsetsHelpRequestOpensItsLiveView()
    {
        using var server = new TestServer();
        AddPatient(server, "张三", 5, (11, 600));
        using var headset = new Device("HS-01", Mac) { SessionSeconds = 60 };
        using var app = Bound(server, headset);
        StartTraining(app, headset);

        // RequestHelp makes the simulated headset ask the app for help; the tip names the device
        // by its HS-01 id.
        headset.RequestHelp();
        app.ConfirmTip("当前机器HS-01需要您的协助,是否前往?");
        // Game type 6 is the fusion check, whose steps the clinician runs from its view.
        app.Expect($"{Training}/CheckBlendItem(Clone)/Down/BeginButton");
    }
}
