/*
 * Drives the app through text commands (click, type, toggle) against a TestServer built
 * in-process, then checks two things: the text the app shows, where each object appears as a path
 * with its value, and what the server's Store holds. Every test builds its own server and app,
 * disposed by `using`, and first calls OpenPersonal to log in through the Jobs helpers and open a
 * centre tab. The log-upload test also connects an SFTP client configured from MYOPIA_SFTP_*
 * variables, and SftpFactAttribute skips that test when no host is set.
 */
using Renci.SshNet;
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>The personal centre (profile, nickname, avatar, password, phone, interaction control, copyright, log upload) and the hospital centre.</summary>
public class PersonalTests
{
    /// <summary>
    /// Panel paths as they appear in the shown text; tests append child names to them to build the
    /// targets of clicks, types and waits.
    /// </summary>
    private const string Hospital = "Canvas/HospitalMianPanel(Clone)/WhiteBgImg";
    private const string Heads = "Canvas/ChangeHeadPanel(Clone)/ChangeHead";
    private const string Password = "Canvas/PChangePasswordPanel(Clone)/PChangePasswordGo";
    private const string Phone = "Canvas/PChangePhonePanel(Clone)/PChangePhoneGo";
    /// <summary>
    /// Same child name as Phone but under a different panel, so the two steps of the phone change
    /// are told apart only by the panel part of the path.
    /// </summary>
    private const string NewPhone = "Canvas/PChangeNewPhonePanel(Clone)/PChangePhoneGo";
    private const string Input = "Canvas/InputSettingPanel(Clone)";
    private const string CopyRight = "Canvas/CopyRightPanel(Clone)/TitleImg/BackBt";

    /// <summary>Logs in and opens the personal-centre tab; returns what it shows.</summary>
    private static string OpenPersonal(App app, string account, string password, string panel = Person)
    {
        // The panel argument only changes the path the tab opening waits for, so the same helper
        // serves both the personal panel and the hospital panel, which both have a BanQuanBt.
        LogInToPatients(app, account, password);
        return OpenTab(app, "PersonManagerBt", panel + "/BanQuanBt");
    }

    [Fact]
    public void ProfileShowsNicknameVersionAndAvatar()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        // doctor01 is staff 1 in the store, which the later GetStaff(1) checks rely on.
        var shown = OpenPersonal(app, "doctor01", "abc123");
        Assert.Contains(Person + "/GrayBGimg/Name \"张医生\"", shown);
        Assert.Contains(Person + "/VersionBt/Text \"Res V:1.0.0\"", shown);
        // The avatar is the account's FaceId 1, the second head, which the chooser marks.
        app.Run($"click {Person}/GrayBGimg/HeadImg");
        Assert.Contains(Heads + "/HeadGridGroup/head2/selectHeadObj(Clone)", app.WaitFor(Heads));
    }

    [Fact]
    public void ChangeNicknameIsShownAndKeptByTheServer()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/GrayBGimg/ChangeNameBt");
        // The fragment includes the field's current value, so this wait also proves the input is
        // prefilled with the present nickname before anything is typed.
        app.WaitFor("PChangeDataPanel(Clone)/PChangeDataGo/UserNameInput [InputField \"张医生\"]");
        app.Run("type Canvas/PChangeDataPanel(Clone)/PChangeDataGo/UserNameInput 张主任");
        app.Run("click Canvas/PChangeDataPanel(Clone)/PChangeDataGo/ConfirmBt");
        // Expect returns the shown text once the new name appears, so the same text can also show
        // that the edit panel has closed.
        var shown = app.Expect(Person + "/GrayBGimg/Name \"张主任\"");
        Assert.DoesNotContain("PChangeDataPanel", shown);
        Assert.Equal("张主任", server.Host.Store.GetStaff(1).RealName);
    }

    [Fact]
    public void ChangeAvatarIsKeptByTheServer()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/GrayBGimg/HeadImg");
        app.WaitFor(Heads + "/ConfirmBt");
        app.Run($"click {Heads}/HeadGridGroup/head5");
        app.Run($"click {Heads}/ConfirmBt");
        // Waits for the chooser to close before reading the store, so the FaceId check sees the
        // saved value rather than racing the save.
        Assert.True(TestServer.Until(() => !app.Show().Contains(Heads)));
        // head5 is stored as 4, because heads count from 1 and FaceId from 0; the profile test's
        // FaceId 1 showing as head2 is the same offset.
        Assert.Equal(4u, server.Host.Store.GetStaff(1).FaceId);
        app.Run($"click {Person}/GrayBGimg/HeadImg");
        Assert.Contains(Heads + "/HeadGridGroup/head5/selectHeadObj(Clone)", app.WaitFor(Heads));
    }

    [Fact]
    public void ChangePasswordThenTheNewOneLogsIn()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/GrayBGimg/ChangePasswordBt");
        FillPassword(app, "abc123", "newpw1", "newpw1");
        // Each step must get past its tip: the success tip, then the logout question, before the
        // login screen is reached.
        app.ConfirmTip("修改密码成功");
        app.WaitFor(Person + "/BackBt");
        app.Run($"click {Person}/BackBt");
        app.ConfirmTip("是否确认退出？");
        app.LogIn("doctor01", "newpw1");
        // Reaching the patient tab with the new password proves the server stored it, not just the
        // app.
        Assert.Contains(Frame + "/UpImg/UpTx \"用户管理\"", app.WaitFor(PatientTab));
    }

    [Fact]
    public void ChangePasswordChecksTheOldOneHereAndOnTheServer()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/GrayBGimg/ChangePasswordBt");
        // The first two failures never reach the server: a wrong old password is caught against
        // the app's copy, and a mismatched confirmation is caught locally.
        FillPassword(app, "abc124", "newpw1", "newpw1");
        app.ConfirmTip("原密码不正确");
        FillPassword(app, "abc123", "newpw1", "newpw2");
        app.ConfirmTip("确认密码与新密码不一致");
        // Changed elsewhere since this login: the app's copy still matches, the server's does not.
        server.Host.Store.ChangePassword(1, "other1");
        FillPassword(app, "abc123", "newpw1", "newpw1");
        app.ConfirmTip("原始密码错误");
        // The refused change leaves the server's password as it was set directly on the store.
        Assert.Equal("other1", server.Host.Store.GetStaff(1).Password);
    }

    private static void FillPassword(App app, string original, string password, string confirm)
    {
        // Waiting for the confirm button each time lets this be called again after a tip has been
        // dismissed on the same panel.
        app.WaitFor(Password + "/ConfirmBt");
        app.Run($"type {Password}/OriginalPasswordInput {original}");
        app.Run($"type {Password}/NewPasswordInput {password}");
        app.Run($"type {Password}/ConfirmPasswordInput {confirm}");
        app.Run($"click {Password}/ConfirmBt");
    }

    [Fact]
    public void ChangePhoneWithCodesForTheOldAndTheNewNumber()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/GrayBGimg/ChangeTelePhoneBt");
        app.WaitFor(Phone + "/LastBt");
        app.Run($"type {Phone}/TelephoneInput 13800000001");
        app.Run($"click {Phone}/FindCodeBt");
        // SmsCode asks the server for the code it issued to this number, so it has to come after
        // FindCodeBt has requested one.
        app.Run($"type {Phone}/CodeInput {app.SmsCode(server, "13800000001")}");
        app.Run($"click {Phone}/LastBt");
        app.WaitFor(NewPhone + "/ConfirmBt");
        app.Run($"type {NewPhone}/TelephoneInput 13900000011");
        app.Run($"click {NewPhone}/FindCodeBt");
        app.Run($"type {NewPhone}/CodeInput {app.SmsCode(server, "13900000011")}");
        app.Run($"click {NewPhone}/ConfirmBt");
        Assert.Contains("Canvas/SuccsePhonePanel(Clone)/SuccsePhoneGo/BackBt", app.WaitFor("SuccsePhonePanel"));
        // The server holds the new number once the success panel appears; the back button then
        // returns to the personal panel.
        Assert.Equal("13900000011", server.Host.Store.GetStaff(1).Telphone);
        app.Run("click Canvas/SuccsePhonePanel(Clone)/SuccsePhoneGo/BackBt");
        Assert.DoesNotContain("SuccsePhonePanel", app.WaitFor(Person + "/BanQuanBt"));
    }

    [Fact]
    public void ChangePhoneRefusesOtherOrSameNumbersAndWrongCodes()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/GrayBGimg/ChangeTelePhoneBt");
        app.WaitFor(Phone + "/LastBt");
        // Not the account's own number (staff 1 has 13800000001), so no code is requested and a
        // tip asks for the original number.
        app.Run($"type {Phone}/TelephoneInput 13800000002");
        app.Run($"click {Phone}/FindCodeBt");
        app.ConfirmTip("请输入原来的手机号码");
        app.Run($"type {Phone}/TelephoneInput 13800000001");
        app.Run($"click {Phone}/FindCodeBt");
        string code = app.SmsCode(server, "13800000001");
        // Other gives a code different from the issued one, so the old-number step must refuse it
        // and stay on the same panel.
        app.Run($"type {Phone}/CodeInput {Other(code)}");
        app.Run($"click {Phone}/LastBt");
        app.ConfirmTip("请输正确的验证码");
        app.Run($"type {Phone}/CodeInput {code}");
        app.Run($"click {Phone}/LastBt");
        app.WaitFor(NewPhone + "/ConfirmBt");
        // Ten digits, one short of the eleven-digit numbers used everywhere else, so the format
        // check refuses it.
        app.Run($"type {NewPhone}/TelephoneInput 1390000001");
        app.Run($"click {NewPhone}/FindCodeBt");
        app.ConfirmTip("请输入正确的手机号码");
        // The account's current number is refused as the new one.
        app.Run($"type {NewPhone}/TelephoneInput 13800000001");
        app.Run($"click {NewPhone}/FindCodeBt");
        app.ConfirmTip("请输入不同的手机号码");
        app.Run($"type {NewPhone}/TelephoneInput 13900000011");
        app.Run($"click {NewPhone}/FindCodeBt");
        app.Run($"type {NewPhone}/CodeInput {Other(app.SmsCode(server, "13900000011"))}");
        app.Run($"click {NewPhone}/ConfirmBt");
        app.ConfirmTip("请输正确的验证码");
        app.Run($"type {NewPhone}/CodeInput {app.SmsCode(server, "13900000011")}");
        // The code is right for 13900000011 but the number is changed afterwards, so confirming
        // must fail; the code is checked against the number typed at confirm time.
        app.Run($"type {NewPhone}/TelephoneInput 13900000012");
        app.Run($"click {NewPhone}/ConfirmBt");
        app.ConfirmTip("请输正确的验证码");
        // None of the refused attempts changed the stored number.
        Assert.Equal("13800000001", server.Host.Store.GetStaff(1).Telphone);
    }

    [Fact]
    public void InteractionControlGoesToTheServerAndEachConnectedHeadset()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        using var headset = Connected(app, "H1", "AA:BB:CC:DD:EE:01");
        // The headset must already have received a 25000 message, so the 25020 message awaited
        // after the save is the one the settings change caused.
        Assert.NotNull(headset.WaitForReceived(25000));
        app.Run($"click {Person}/SettingBt");
        app.WaitFor(Input + "/SureButton");
        app.Run($"toggle {Input}/VoiceToggle off");
        app.Run($"click {Input}/SureButton");
        var message = headset.WaitForReceived(25020);
        // Keys stays 1 because only the voice toggle was switched off; joining the values into one
        // string shows all of them in a single failure message.
        Assert.Equal("25020 voice 0, keys 1", $"{message?.Protocol} voice {message?["Voicecontrol"]}, keys {message?["Keyboardcontrol"]}");
        Assert.Equal(0u, server.Host.Store.GetStaff(1).VoiceControl);
        Assert.DoesNotContain("InputSettingPanel", app.Show());
    }

    [Fact]
    public void InteractionControlAsksForAtLeastOneWay()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/SettingBt");
        app.WaitFor(Input + "/SureButton");
        app.Run($"toggle {Input}/VoiceToggle off");
        app.Run($"toggle {Input}/KeyboardToggle off");
        // Switching off the second way is refused with a tip, and afterwards both toggles read on,
        // including the voice toggle that was switched off first.
        app.ConfirmTip("请至少选择一种交互控制方式");
        var shown = app.Show();
        Assert.Contains(Input + "/VoiceToggle [Toggle on]", shown);
        Assert.Contains(Input + "/KeyboardToggle [Toggle on]", shown);
    }


    [Fact]
    public void CopyrightPageOpensAndCloses()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/BanQuanBt");
        app.WaitFor(CopyRight);
        app.Run($"click {CopyRight}");
        var shown = app.WaitFor(Person + "/BanQuanBt");
        Assert.DoesNotContain("CopyRightPanel", shown);
    }

    [SftpFact]
    public void UploadTheLogFileToTheSftpServer()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        // doctor03 logs in with is_msg 1; its nickname names the upload folder.
        OpenPersonal(app, "doctor03", "abc789");
        // The SFTP settings come from the same environment variables the app uses for the upload,
        // so the test reads the folder the app writes to.
        using var sftp = new SftpClient(Environment.GetEnvironmentVariable("MYOPIA_SFTP_HOST"),
            int.Parse(Environment.GetEnvironmentVariable("MYOPIA_SFTP_PORT")),
            Environment.GetEnvironmentVariable("MYOPIA_SFTP_USER"), Environment.GetEnvironmentVariable("MYOPIA_SFTP_PASSWORD"));
        sftp.Connect();
        const string folder = "/data/download/Log_Software/MyopiaControl/王医生/";
        // Names already present are recorded so the new upload can be recognised even when the
        // folder holds earlier logs.
        var before = sftp.Exists(folder) ? sftp.ListDirectory(folder).Select(f => f.Name).ToList() : new List<string>();
        app.Run($"click {Person}/VersionBt");
        app.ConfirmTip("是否提交日志文件？");
        string uploaded = null;
        // Polls until a regular file appears that was not there before, capturing its name as a
        // side effect of the condition.
        Assert.True(TestServer.Until(() => (uploaded = sftp.Exists(folder)
            ? sftp.ListDirectory(folder).Where(f => f.IsRegularFile).Select(f => f.Name).FirstOrDefault(n => !before.Contains(n)) : null) != null));
        // The name is the nickname, an eight-digit date, hour, minute, second and three-digit
        // milliseconds, then the app name and "log".
        Assert.Matches(@"^王医生_\d{8}_\d\d_\d\d_\d\d_\d{3}_MyopiaControl_log\.log$", uploaded);
        // The uploaded log already records the personal panel's logic becoming active.
        Assert.Contains("LogicName:PersonMianLogic,Active", sftp.ReadAllText(folder + uploaded));
        // A second upload soon after is asked about differently.
        app.Run($"click {Person}/VersionBt");
        // A second click soon after the first upload shows the recent-upload question instead of
        // the plain one.
        Assert.Contains("系统检测到您近期提交了日志，是否继续提交日志文件？", app.WaitFor("近期提交"));

        // An upload that fails (nothing listens on the port) leaves the app's log going.
        string port = Environment.GetEnvironmentVariable("MYOPIA_SFTP_PORT");
        // Port 1 has nothing listening, so the confirmed upload fails; the finally block restores
        // the port even if confirming the tip throws.
        Environment.SetEnvironmentVariable("MYOPIA_SFTP_PORT", "1");
        try
        {
            app.ConfirmTip("系统检测到您近期提交了日志，是否继续提交日志文件？");
        }
        finally
        {
            Environment.SetEnvironmentVariable("MYOPIA_SFTP_PORT", port);
        }
        app.Run($"click {Person}/GrayBGimg/ChangeNameBt");
        // Opening another panel after the failed upload must still show up in the app's log, so
        // the log keeps being written.
        Assert.True(TestServer.Until(() => app.Log().Contains("LogicName:PChangeDataLogic,Active")));
    }

    [Fact]
    public void TheLogUploadIsOfferedOnlyWhenTheLoginAsksForIt()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenPersonal(app, "doctor01", "abc123");
        app.Run($"click {Person}/VersionBt");
        // Half a second gives any prompt time to appear; doctor01's login does not ask for log
        // uploads, so none should.
        app.Do("wait 0.5");
        Assert.DoesNotContain("TipPanel", app.Show());
    }

    [Fact]
    public void HospitalCentreOpensCopyrightAndInteractionControl()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        // hospital01 lands on the hospital panel, so OpenPersonal is told to wait on that panel's
        // path instead of the personal one.
        OpenPersonal(app, "hospital01", "abc000", Hospital);
        app.Run($"click {Hospital}/BanQuanBt");
        app.WaitFor(CopyRight);
        app.Run($"click {CopyRight}");
        app.Run($"click {Hospital}/SettingBt");
        var shown = app.WaitFor(Input + "/SureButton");
        Assert.Contains(Input + "/VoiceToggle [Toggle on]", shown);
        Assert.DoesNotContain("CopyRightPanel", shown);
        Assert.DoesNotContain("PersonMianPanel", shown);
    }

    /// <summary>Runs only with an SFTP server to upload to (MYOPIA_SFTP_*, which .ci/run and run.sh set from stubs/sftp-setup.sh).</summary>
    private sealed class SftpFactAttribute : FactAttribute
    {
        public SftpFactAttribute()
        {
            // xUnit skips a fact whose Skip is set, so without a host the test is reported as
            // skipped with this message rather than failing.
            if (Environment.GetEnvironmentVariable("MYOPIA_SFTP_HOST") == null)
                Skip = "no SFTP server for the log upload: MYOPIA_SFTP_HOST is not set (run .ci/run, or eval \"$(stubs/sftp-setup.sh)\" first, as root or with sudo)";
        }
    }
}
