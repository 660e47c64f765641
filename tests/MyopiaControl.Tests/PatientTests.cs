/*
 * Tests the patient tab against a seeded server. Seed puts a patient into the store from a line of
 * account, phone, name and an optional training flag, and LoggedIn gives an app logged in on the
 * tab. Each test drives rows, forms and tip panels by path. Checks read the UI dump, the store's
 * objects and the server log, where a line with "<== " and a command number marks a request that
 * reached the server. The objects Seed returns are read after the app acts, so a test can check
 * fields such as Realname or Trainnum directly on them.
 */
using Server;
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>The patient tab (list, search, add, import, edit, delete, manual exam data, add sessions).</summary>
public class PatientTests
{
    /// <summary>
    /// Paths under the patient tab and its pager, the manual exam panel of the form, and the SMS
    /// code panel opened by import.
    /// </summary>
    private const string Tab = PatientTab + "/WhiteBgImg";
    private const string Pager = PatientTab + "/PageSet(Clone)/Container/Item";
    private const string Exam = Fields + "/LuRuPanel_f";
    private const string Code = "Canvas/SearchingPanel(Clone)/Bg";

    /// <summary>
    /// Staff by id. The default login is id 1, since patients added after it land in Staff(server,
    /// 1).
    /// </summary>
    private static Staff Staff(TestServer server, uint id) => server.Host.Store.GetStaff(id);

    [Fact]
    public void ListShowsSixPatientsAPageFiltersAndPages()
    {
        using var server = new TestServer();
        // Seven patients for one account and one for another, so page 1 is full at six and page 2
        // holds one.
        foreach (var (phone, name) in new[] { ("13900000001", "张三"), ("13900000002", "李四"), ("13900000003", "王五"), ("13900000004", "赵六"), ("13900000005", "孙七"), ("13900000006", "周八"), ("13900000007", "吴九") })
            Seed(server, $"doctor01 {phone} {name}");
        Seed(server, "doctor02 13900000008 郑十");
        using var app = LoggedIn(server, discoverable: true);

        // Newest comes first: the last seeded patient heads page 1 and the second seeded one ends
        // it at row 5. Each seeded patient shows 0 of 10 sessions.
        var shown = app.Expect(Rows + "[0]/nameTx \"吴九\"");
        Assert.Contains(Rows + "[0]/PhoneTx \"13900000007\"", shown);
        Assert.Contains(Rows + "[0]/TrainCount \"0/10\"", shown);
        Assert.Contains(Rows + "[0]/StartTrainBt/Text \"开始训练\"", shown);
        Assert.Contains(Rows + "[5]/nameTx \"李四\"", shown);
        Assert.Contains(Pager + "/TwoBt \"2\" [Button]", shown);

        // Page 2 holds only the first seeded patient; its second row is hidden.
        app.Run($"click {Pager}/TwoBt");
        shown = app.Expect(Rows + "[0]/nameTx \"张三\"");
        Assert.Contains(Rows + "[1] (hidden)", shown);

        // Search matches part of a name, then part of a phone. The other account's patient never
        // appears, even in a phone search.
        app.Run($"type {Tab}/FindGo/Input 李");
        app.Run($"click {Tab}/FindGo/Input/FindBt");
        shown = app.Expect(Rows + "[0]/nameTx \"李四\"");
        Assert.Contains(Rows + "[1] (hidden)", shown);

        app.Run($"type {Tab}/FindGo/Input 0000005");
        app.Run($"click {Tab}/FindGo/Input/FindBt");
        app.Expect(Rows + "[0]/nameTx \"孙七\"");
        Assert.DoesNotContain("郑十", app.Show());
    }

    [Fact]
    public void AddingAPatientListsItWithItsDetails()
    {
        using var server = new TestServer();
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Tab}/UserAddBt");
        app.Expect(Form + "/TitleImg/title \"添加用户\"");
        app.Run($"type {Fields}/NameGo/Input 钱一");
        app.Run($"type {Fields}/PhoneGo/Input 13911112222");
        // Dropdowns are set by index. Sex 1 and right-eye index 8 are stored as the labels checked
        // below, while the untouched left eye keeps its default label.
        app.Run($"select {Fields}/SexDropDown 1");
        app.Run($"select {Fields}/NudeEyeGo/RighyEYEDp 8");
        app.Run($"type {Fields}/LightStateGo/RightDSInput -1.5");
        app.Run($"type {Fields}/EyeDistance/Input 60");
        app.Run($"type {Fields}/JawDistance/Input 100.2");
        app.Run($"type {Fields}/TrainTime/Input 15");
        app.Run($"click {Form}/ConfirmBt");
        app.ConfirmTip("添加用户成功");

        // A new patient shows 0/0 sessions, unlike the 10 of a seeded one, and the form is gone
        // from the dump.
        var shown = app.Expect(Rows + "/nameTx \"钱一\"");
        Assert.Contains(Rows + "/PhoneTx \"13911112222\"", shown);
        Assert.Contains(Rows + "/TrainCount \"0/0\"", shown);
        Assert.DoesNotContain(Form, shown);
        var p = Assert.Single(Staff(server, 1).Patients);
        // The typed -1.5 is stored with two decimals.
        Assert.Equal(("女", "0.6", "1.5", "-1.50"), (p.Sex, p.Lrighteye, p.Llefteye, p.Rds));
        // Stored as the form encodes them: 60 mm is 52 + 8, 100.5 mm is 84 + 33 half-mm steps, 15 min is 900 s.
        Assert.Equal((8u, 33u, 900u), (p.Pupillarydis, p.Jawdis, p.Intervalbreaktime));
    }

    [Fact]
    public void AddingRefusesAMissingNameABadPhoneAndAPhoneOnFile()
    {
        using var server = new TestServer();
        Seed(server, "doctor02 13900000008 郑十");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Tab}/UserAddBt");
        app.Expect(Form + "/ConfirmBt");
        // The refusals come in this order: empty name, a seven-digit phone, then a phone already
        // held by another account's patient. Nothing is added, and that patient keeps its name.
        app.Run($"click {Form}/ConfirmBt");
        app.ConfirmTip("姓名不能为空！！");
        app.Run($"type {Fields}/NameGo/Input 钱一");
        app.Run($"type {Fields}/PhoneGo/Input 1391111");
        app.Run($"click {Form}/ConfirmBt");
        app.ConfirmTip("请输入正确的电话号码");
        app.Run($"type {Fields}/PhoneGo/Input 13900000008");
        app.Run($"click {Form}/ConfirmBt");
        app.ConfirmTip("已存在该手机号码用户，请使用检索导入数据");
        Assert.Empty(Staff(server, 1).Patients);
        Assert.Equal("郑十", server.Host.Store.FindPatientByPhone("13900000008").Realname);
    }

    [Fact]
    public void ImportingByPhoneAndSmsCodeBindsAnotherAccountsPatient()
    {
        using var server = new TestServer();
        var p = Seed(server, "doctor02 13900000008 郑十");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Tab}/UserAddBt");
        app.Expect(Fields + "/searchingBt");
        // Import: the name and phone of a patient held by another account, then the SMS code sent
        // to that phone.
        app.Run($"type {Fields}/NameGo/Input 郑十");
        app.Run($"type {Fields}/PhoneGo/Input 13900000008");
        app.Run($"click {Fields}/searchingBt");
        // The panel shows the phone masked to its first three and last four digits.
        app.Expect(Code + "/phoneChangeTx \"我们已将手机号“<color=#0F76FC>139****0008</color>”");
        string code = server.SmsCode("13900000008");

        // A wrong code is refused first. The right one fills one box per digit, so box 5 shows
        // code[5], the sixth digit.
        app.Run($"type {Code}/InputField {Other(code)}");
        app.Run($"click {Code}/ConfirmBt");
        app.ConfirmTip("验证码错误");
        app.Run($"type {Code}/InputField {code}");
        Assert.Contains($"{Code}/codeTxs/5 \"{code[5]}\"", app.Show());
        app.Run($"click {Code}/ConfirmBt");
        app.ConfirmTip("验证码正确，用户添加绑定成功");

        var shown = app.Expect(Rows + "/nameTx \"郑十\"");
        Assert.DoesNotContain(Code, shown);
        Assert.DoesNotContain(Form, shown);
        // Importing binds rather than moves: the patient stays with staff 2 and is added to staff
        // 1.
        Assert.Contains(p, Staff(server, 1).Patients);
        Assert.Contains(p, Staff(server, 2).Patients);
    }

    [Fact]
    public void ImportingAnUnknownPhoneOrAShortCodeFails()
    {
        using var server = new TestServer();
        Seed(server, "doctor02 13900000008 郑十");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Tab}/UserAddBt");
        app.Expect(Fields + "/searchingBt");
        // A phone no patient has opens the not-found panel, whose confirm returns to the add form.
        app.Run($"type {Fields}/PhoneGo/Input 13955556666");
        app.Run($"click {Fields}/searchingBt");
        app.Expect("Canvas/NoSearchingPanel(Clone)/Bg/ConfirmBt");
        app.Run("click Canvas/NoSearchingPanel(Clone)/Bg/ConfirmBt");
        var shown = app.Expect(Form + "/TitleImg/title \"添加用户\"");
        Assert.DoesNotContain("NoSearchingPanel", shown);

        // The code panel asks for six digits and sends nothing for fewer.
        app.Run($"type {Fields}/PhoneGo/Input 13900000008");
        app.Run($"click {Fields}/searchingBt");
        app.Expect(Code + "/ConfirmBt");
        app.Run($"type {Code}/InputField 1234");
        app.Run($"click {Code}/ConfirmBt");
        app.ConfirmTip("验证码错误");
        // No 10311 line appears, so the four-digit code never reached the server and nothing was
        // bound.
        Assert.DoesNotContain(server.Lines, l => l.Contains("<== 10311"));
        Assert.Empty(Staff(server, 1).Patients);
    }

    [Fact]
    public void EditingSavesTheChangedFields()
    {
        using var server = new TestServer();
        var p = Seed(server, "doctor01 13900000001 张三");
        (p.Lasttraintime, p.Intervalbreaktime) = (Store.Now - 30, 1800);
        // The last training was 30 s ago with an 1800 s rest, which leaves 1770 s; the tip shows
        // this as 29 minutes.
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Rows}/StartTrainBt");
        app.ConfirmTip("训练间隔时间剩余29分钟。如需调整，请在用户信息中修改训练间隔时间。");
        app.Run($"click {Rows}/MessageChangeBt");
        var shown = app.Expect(Form + "/TitleImg/title \"信息修改\"");
        // The form opens filled from the patient: 10 sessions, and the eye distance shown as 60
        // while stored as 8, as in the add test.
        Assert.Contains(Fields + "/NameGo/Input [InputField \"张三\"]", shown);
        Assert.Contains(Fields + "/tx_times/Text \"10次\"", shown);
        Assert.Contains(Fields + "/EyeDistance/Input [InputField \"60\"]", shown);
        app.Run($"type {Fields}/NameGo/Input 张三丰");
        app.Run($"type {Fields}/PhoneGo/Input 13900000009");
        // One minute of rest is stored as 60, with the pupil distance still 8.
        app.Run($"type {Fields}/TrainTime/Input 1");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("用户信息修改成功");

        shown = app.Expect(Rows + "/nameTx \"张三丰\"");
        Assert.Contains(Rows + "/PhoneTx \"13900000009\"", shown);
        Assert.Equal(("张三丰", "13900000009", 8u, 60u), (p.Realname, p.Telphone, p.Pupillarydis, p.Intervalbreaktime));
        // The list's reply carries the shorter rest, so the old wait is over and the start goes on.
        app.Run($"click {Rows}/StartTrainBt");
        app.Expect($"{App.Tip}/ContentText \"请先配置训练方案！！\"");
    }

    [Fact]
    public void EditingRefusesNoChangeAndAPhoneInUse()
    {
        using var server = new TestServer();
        var p = Seed(server, "doctor01 13900000001 张三");
        Seed(server, "doctor02 13900000008 郑十");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Rows}/MessageChangeBt");
        app.Expect(Form + "/SureBt");
        // Across both refusals the log holds a single 10111 line, and the patient keeps the old
        // phone.
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("信息未修改，请修改信息后再提交！！");
        app.Run($"type {Fields}/PhoneGo/Input 13900000008");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("修改的电话号码已存在");
        Assert.Equal("13900000001", p.Telphone);
        Assert.Single(server.Lines, l => l.Contains("<== 10111"));
    }

    [Fact]
    public void DeletingAsksThenTakesThePatientOffTheList()
    {
        using var server = new TestServer();
        Seed(server, "doctor01 13900000001 张三");
        Seed(server, "doctor01 13900000002 李四");
        using var app = LoggedIn(server, discoverable: true);
        // Row 0 is the newer patient, so the second seeded one is deleted. Two tips follow: the
        // question, then the result.
        app.Run($"click {Rows}[0]/MessageChangeBt");
        app.Expect(Form + "/DelBt [Button]");
        app.Run($"click {Form}/DelBt");
        app.ConfirmTip("确认删除用户吗?");
        app.ConfirmTip("用户删除成功");

        var shown = app.Expect(Rows + "[0]/nameTx \"张三\"");
        Assert.Contains(Rows + "[1] (hidden)", shown);
        Assert.Null(server.Host.Store.FindPatientByPhone("13900000002"));
    }

    /// <summary>
    /// Opens the edit form from the row of a patient in training. The list asks for the running
    /// session (10121, 10141, 10145); the form shows it once that is in.
    /// </summary>
    private static void EditPatientInTraining(App app, string row)
    {
        app.Expect(row + "/nameTx");
        // The form shows the running state only after reply 20146 is in the log, so the click
        // waits for it.
        Assert.True(TestServer.Until(() => app.Log().Contains("cmd resp:20146 ")));
        app.Run($"click {row}/MessageChangeBt");
        app.Expect(Fields + "/TrainCheckState/TrainStateDown/Label \"训练中\"");
    }

    [Fact]
    public void DeletingAPatientInTrainingIsRefused()
    {
        using var server = new TestServer();
        Seed(server, "doctor01 13900000001 张三 training");
        using var app = LoggedIn(server, discoverable: true);
        EditPatientInTraining(app, Rows);
        // Refused inside the app: no 10321 line reaches the server and the patient stays.
        app.Run($"click {Form}/DelBt");
        app.ConfirmTip("该用户正在训练中，请终止训练后再删除！！");
        Assert.DoesNotContain(server.Lines, l => l.Contains("<== 10321"));
        Assert.Single(Staff(server, 1).Patients);
    }

    [Fact]
    public void ForcingAPatientOutOfTrainingLeavesTheNextPatientsFormAtItsFirstState()
    {
        using var server = new TestServer();
        Seed(server, "doctor01 13900000001 张三 training");
        var other = Seed(server, "doctor01 13900000002 李四");
        using var app = LoggedIn(server, discoverable: true);
        // The training patient is the older one, so it sits in row 1 and offers to continue rather
        // than start.
        app.Expect(Rows + "[1]/StartTrainBt/Text \"继续训练\"");
        EditPatientInTraining(app, Rows + "[1]");
        // State index 1 ends the training: a 10241 line is logged and the row goes back to start.
        app.Run($"select {Fields}/TrainCheckState/TrainStateDown 1");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("用户信息修改成功");
        Assert.Contains(server.Lines, l => l.Contains("<== 10241"));
        app.Expect(Rows + "[1]/StartTrainBt/Text \"开始训练\"");
        // The session's end names no connected headset: nothing is there to stop.
        Assert.DoesNotContain("NullReferenceException", app.Log());

        // The next form opens on the other patient's data and saves an edit, so nothing from the
        // ended session carries over.
        app.Run($"click {Rows}[0]/MessageChangeBt");
        app.Expect(Fields + "/NameGo/Input [InputField \"李四\"]");
        app.Run($"type {Fields}/NameGo/Input 李四丰");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("用户信息修改成功");
        Assert.Equal("李四丰", other.Realname);
    }

    [Fact]
    public void ManualExamDataIsSavedWithThePatient()
    {
        using var server = new TestServer();
        var p = Seed(server, "doctor01 13900000001 张三");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Rows}/MessageChangeBt");
        // Manual entry is off until toggled.
        app.Expect(Fields + "/SelfLuRuToggle_f [Toggle off]");
        app.Run($"toggle {Fields}/SelfLuRuToggle_f on");
        app.Run($"type {Exam}/JMYGFGo/DSCInput_f -1.25");
        app.Run($"type {Exam}/BCCGo/BCCInput_f +0.50");
        app.Run($"type {Exam}/JJRXFWGo/50CMBI01Input_f 8");
        app.Run($"type {Exam}/Worth4DotsGo/Worth33CMInput_f 4");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("录入检查数据修改成功");

        // Each filled group sets its flag to 1, and the untouched one stays 0. Each argument
        // string keeps one slot per field, joined by semicolons, and the prism field gets Δ
        // appended (8 becomes 8Δ).
        var entry = Assert.Single(p.ManualEntries);
        Assert.Equal((1u, 1u, 1u, 1u, 0u), (entry.Hirschbeng, entry.Bcc, entry.Crfr, entry.Worth4, entry.Npc));
        Assert.Equal("-1.25;;;;", entry.Hirschbengarg);
        Assert.Equal("+0.50;", entry.Bccarg);
        Assert.Equal("8Δ;;;;;;", entry.Crfrarg);
        Assert.Equal("4;;;;;;", entry.Worth4arg);
        // Only exam data changed, and no 10111 line appears.
        Assert.DoesNotContain(server.Lines, l => l.Contains("<== 10111"));
    }

    [Fact]
    public void ManualExamFieldsCheckTheirRanges()
    {
        using var server = new TestServer();
        Seed(server, "doctor01 13900000001 张三");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Rows}/MessageChangeBt");
        app.Expect(Fields + "/SelfLuRuToggle_f");
        app.Run($"toggle {Fields}/SelfLuRuToggle_f on");
        // Each out-of-range value shows its tip and leaves the field empty.
        foreach (var (field, value, tip) in new[]
        {
            ("JJRXFWGo/50CMBI02Input_f", "3", "请输入小于等于零的参数"),
            ("JJRXFWGo/50CMBO02Input_f", "-2", "请输入大于等于零的参数"),
            ("TJLMDGo/TJLMDODInput_f", "-1", "请输入大于等于零的参数"),
            ("Worth4DotsGo/Worth33CMInput_f", "6", "请输入正确的参数的参数[2,5]"),
        })
        {
            app.Run($"type {Exam}/{field} {value}");
            app.ConfirmTip(tip);
            Assert.Contains($"{Exam}/{field} [InputField \"\"]", app.Show());
        }
        // A value in range stays, with Δ appended.
        app.Run($"type {Exam}/JJRXFWGo/50CMBI02Input_f -3");
        Assert.Contains($"{Exam}/JJRXFWGo/50CMBI02Input_f [InputField \"-3Δ\"]", app.Show());
    }

    [Fact]
    public void ManualExamDataNeedsTheAccountsFlag()
    {
        using var server = new TestServer();
        Seed(server, "doctor02 13900000008 郑十");
        var p = Seed(server, "doctor01 13900000001 张三");
        // The other account lacks the flag, so the toggle and the exam panel are hidden.
        using var app = LoggedIn(server, discoverable: true, account: "doctor02", password: "abc456");
        app.Run($"click {Rows}/MessageChangeBt");
        var shown = app.Expect(Form + "/TitleImg/title \"信息修改\"");
        Assert.Contains(Fields + "/SelfLuRuToggle_f (hidden)", shown);
        Assert.Contains(Fields + "/LuRuPanel_f (hidden)", shown);

        // The form, first built for doctor02, serves doctor01's section after a new login.
        app.Run($"click {Form}/TitleImg/BackBt");
        LogOut(app);
        app.Expect(App.Unmasked);
        // The next login is back on the account with the flag. The same form must now show the
        // toggle, save the entry and log no null reference.
        LogInToPatients(app);
        app.Run($"click {Rows}/MessageChangeBt");
        app.Expect(Fields + "/NameGo/Input [InputField \"张三\"]");
        app.Run($"toggle {Fields}/SelfLuRuToggle_f on");
        app.Run($"type {Exam}/BCCGo/BCCInput_f +0.50");
        app.Run($"click {Form}/SureBt");
        app.ConfirmTip("录入检查数据修改成功");
        Assert.Equal("+0.50;", Assert.Single(p.ManualEntries).Bccarg);
        Assert.DoesNotContain("NullReferenceException", app.Log());
    }

    [Fact]
    public void AddingSessionsRaisesTheCount()
    {
        using var server = new TestServer();
        var p = Seed(server, "doctor01 13900000001 张三");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Rows}/RechargeRMBBt");
        app.Expect(RechargeNum + "/numTx \"您即将为张三用户增加训练次数\"");
        app.Run($"type {RechargeNum}/AddNumInput 5");
        app.Run($"click {RechargeNum}/ConfrimBt");
        app.ConfirmTip("添加训练次数成功！");

        // 10 seeded + 5 added = 15 sessions, with one recharge record of 5.
        var shown = app.Expect(Rows + "/TrainCount \"0/15\"");
        Assert.DoesNotContain("RechargeNumPanel", shown);
        Assert.Equal(15u, p.Trainnum);
        Assert.Equal(5u, Assert.Single(p.Recharges).Paynum);
    }

    [Fact]
    public void AddingSessionsRefusesBadCounts()
    {
        using var server = new TestServer();
        var p = Seed(server, "doctor01 13900000001 张三");
        using var app = LoggedIn(server, discoverable: true);
        app.Run($"click {Rows}/RechargeRMBBt");
        app.Expect(RechargeNum + "/ConfrimBt");
        // Empty, negative and fractional counts share one tip, and zero has its own. The seeded 10
        // is kept and no 10211 line appears.
        foreach (var (input, tip) in new[] { ("", "请正确输入增加次数"), ("-3", "请正确输入增加次数"), ("2.5", "请正确输入增加次数"), ("0", "增加训练的次数需大于0") })
        {
            app.Run($"type {RechargeNum}/AddNumInput {input}");
            app.Run($"click {RechargeNum}/ConfrimBt");
            app.ConfirmTip(tip);
        }
        Assert.Equal(10u, p.Trainnum);
        Assert.DoesNotContain(server.Lines, l => l.Contains("<== 10211"));
    }
}
