/*
 * Drives the app's account flows end to end. Each test starts a TestServer and one or more App
 * instances on its host and steps through the UI with text commands (type, click, toggle) on
 * object paths. It then checks the dumped UI, the server's log lines or its store. Most flows
 * first wait for App.Unmasked. Tips are confirmed in the order they appear, so a test's sequence
 * of ConfirmTip calls pins the order in which the app makes its checks. The register helpers keep
 * the panel's repeated steps in one place.
 */
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>The update check at start, log in and out, register, reset a password, reconnect.</summary>
public class AccountTests
{
    /// <summary>
    /// Paths of panels built from prefabs; "(Clone)" is the name Unity gives an instantiated
    /// prefab.
    /// </summary>
    private const string Register = "Canvas/RegisterPanel(Clone)/RegisterGO";
    private const string Password = "Canvas/PasswordPanel(Clone)/PasswordGo";
    private const string AgainPassword = "Canvas/AgainPasswordPanel(Clone)/AgainPasswordGO";
    private const string SuccsePassword = "Canvas/SuccsePasswordPanel(Clone)";

    [Fact]
    public void StartFetchesTheNetworkConfigAndUnmasksLogin()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        // A plain start shows no update panel, and the server log shows the configuration file
        // answered with 200.
        var shown = app.Expect(App.Unmasked);
        Assert.DoesNotContain("UpdatePanel", shown);
        Assert.Contains(server.Lines, l => l.StartsWith("http GET /Configuration.json: 200 OK"));
    }

    [Fact]
    public void LogInReachesThePatientTabAndRemembersTheAccount()
    {
        using var server = new TestServer();
        // Kept so the second App can start on the same data folder and find what the first one
        // saved.
        string folder;
        using (var app = new App(server.Host))
        {
            folder = app.Folder;
            app.Expect(App.Unmasked);
            // Remember is on for the first account, so its password should come back in the next
            // run.
            app.Run($"toggle {App.Login}/RememberPasswordTg on");
            app.LogIn("doctor01", "abc123");
            var shown = app.WaitFor(PatientTab);
            Assert.Contains(Frame + "/UpImg/UpTx \"用户管理\"", shown);
            Assert.Contains(PatientTab + "/WhiteBgImg/UserAddBt [Button]", shown);
            Assert.DoesNotContain(App.Login, shown);
        }
        // A second run on the first run's folder: the login panel must come up filled with the
        // remembered account, its password and the toggle on.
        using (var app = new App(server.Host, folder))
        {
            var shown = app.WaitFor("[Dropdown 0: *doctor01");
            Assert.Contains(App.Login + "/AccountDropdown [Dropdown 0: *doctor01]", shown);
            Assert.Contains(App.Login + "/PasswordInput [InputField \"abc123\"]", shown);
            Assert.Contains(App.Login + "/RememberPasswordTg [Toggle on]", shown);
            // Remember is off for another account, whose password then must not reach the saved
            // file checked at the end.
            app.Run($"toggle {App.Login}/RememberPasswordTg off");
            app.LogIn("doctor02", "abc456");
            app.WaitFor(PatientTab);
        }
        // An account logged in without remembering leaves no password in the remembered logins.
        Assert.DoesNotContain("abc456", File.ReadAllText(Path.Combine(folder, "data", "welritro.xml")));
    }

    [Fact]
    public void LogInFailuresShowTheirTips()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        app.Expect(App.Unmasked);
        // The server is down before the first attempt, so the first tip is the network one.
        server.Host.Stop();
        app.LogIn("nobody01", "abc123");
        // The retry the tip offers connects again, once the server is back.
        server.Host.Start();
        app.ConfirmTip("网络连接异常，请检查网络，并尝试再次连接");
        // After the retry, the server answers the unknown account; next comes a known account with
        // a wrong password. The login button is still shown after both.
        app.ConfirmTip("您的帐号不存在，请查证后再次尝试登录！");
        app.LogIn("doctor01", "wrong1");
        app.ConfirmTip("您的密码输入有误，请查证后再次尝试登录！");
        Assert.Contains(App.Login + "/LoginBt", app.Show());
    }

    [Fact]
    public void LogOutReturnsToTheLoginPanel()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        app.Expect(App.Unmasked);
        app.Run($"toggle {App.Login}/RememberPasswordTg on");
        app.LogIn("doctor01", "abc123");
        app.WaitFor(PatientTab);
        // The remembered account from this login is what the rebuilt login panel is checked for
        // below.
        LogOut(app);
        var shown = app.WaitFor(App.Login + "/LoginBt");
        Assert.Contains(App.Unmasked, shown);
        Assert.DoesNotContain(Frame, shown);
        // The login panel was destroyed on login, so it is built afresh with the remembered account.
        Assert.Contains(App.Login + "/AccountDropdown [Dropdown 0: *doctor01]", shown);
    }

    [Fact]
    public void ASecondLoginSqueezesTheFirstAndServerMessagesReachTheApp()
    {
        using var server = new TestServer();
        using var first = new App(server.Host);
        first.Expect(App.Unmasked);
        // Two apps on one server with the same account: the first one's session is pushed out once
        // the second logs in.
        using var second = new App(server.Host);
        second.Expect(App.Unmasked);
        first.LogIn("doctor01", "abc123");
        first.WaitFor(PatientTab);
        second.LogIn("doctor01", "abc123");
        second.WaitFor(PatientTab);
        Assert.Contains("账号在另一台设备上登录已被挤下线", first.WaitFor("挤下线"));

        // Longer than the app's 2048-byte reads, so it arrives in pieces.
        string message = "今晚系统维护，请提前保存训练记录。" + new string('请', 1000);
        // The message is 1017 characters, 17 readable ones followed by one repeated character. It
        // must appear whole in the tip of the app still logged in, even though it is read in
        // pieces.
        Assert.Equal(1, server.Host.PushMessage(message));
        Assert.Contains($"{App.Tip}/ContentText \"{message}\"", second.WaitFor("今晚系统维护"));
    }

    [Fact]
    public void RegisterThenLogInWithTheNewAccount()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        // Register end to end: fill the form, request and type the SMS code, submit, then log in
        // with the new account.
        OpenRegister(app);
        FillRegister(app, "nurse001", "王护士", "abc123", "13900000009");
        TakeCode(app, server, "13900000009");
        app.Run($"click {Register}/RegisterBt");
        app.ConfirmTip("注册成功！！");
        app.LogIn("nurse001", "abc123");
        Assert.Contains(Frame + "/UpImg/UpTx \"用户管理\"", app.WaitFor(PatientTab));
    }

    [Fact]
    public void RegisterChecksItsInputAndRefusesTakenPhonesAndNames()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        OpenRegister(app);
        // The refusals come in this order: an empty account, a password under six characters
        // (three here), a missing code, then a phone already registered.
        FillRegister(app, "", "王护士", "abc123", "13800000001");
        app.Run($"click {Register}/RegisterBt");
        app.ConfirmTip("请输入账户名");
        FillRegister(app, "nurse001", "王护士", "abc", "13800000001");
        app.Run($"click {Register}/RegisterBt");
        app.ConfirmTip("请输入不少于6个字符的密码");
        FillRegister(app, "nurse001", "王护士", "abc123", "13800000001");
        app.Run($"click {Register}/RegisterBt");
        app.ConfirmTip("请输正确的验证码");

        TakeCode(app, server, "13800000001");
        app.Run($"click {Register}/RegisterBt");
        app.ConfirmTip("手机号码已注册");
        // The code was sent to 13800000001: another number is not taken with it.
        FillRegister(app, "doctor01", "王护士", "abc123", "13900000009");
        app.Run($"click {Register}/RegisterBt");
        app.ConfirmTip("请输正确的验证码");

        // A second tablet, as this one waits a minute before it sends another code.
        using var other = new App(server.Host);
        OpenRegister(other);
        FillRegister(other, "doctor01", "王护士", "abc123", "13900000009");
        TakeCode(other, server, "13900000009");
        // With a fresh code for a free phone, the only refusal left is the taken account name.
        other.Run($"click {Register}/RegisterBt");
        other.ConfirmTip("已存在该用户名");
    }

    /// <summary>Waits for the login panel, then opens the register panel by its event (its button is hidden).</summary>
    private static void OpenRegister(App app)
    {
        app.Expect(App.Unmasked);
        app.Dispatch("PANEL_REGISTER_VIEW_OPEN");
        // Later commands need the panel built, so this waits for its register button.
        app.WaitFor(Register + "/RegisterBt");
    }

    /// <summary>Asks for a code for the phone typed, then types the code the server sent.</summary>
    private static void TakeCode(App app, TestServer server, string phone)
    {
        // A code exists only after FindCodeBt is clicked, so the click must come first; the code
        // for this phone is then typed in.
        app.Run($"click {Register}/FindCodeBt");
        app.Run($"type {Register}/CodeInput {app.SmsCode(server, phone)}");
    }

    private static void FillRegister(App app, string account, string name, string password, string phone)
    {
        // Every call types all four fields over what was there, so each step of a check test sets
        // the whole form.
        app.Run($"type {Register}/RegisterInput {account}");
        app.Run($"type {Register}/NickNameInput {name}");
        app.Run($"type {Register}/PasswordInput {password}");
        app.Run($"type {Register}/TelephoneInput {phone}");
    }

    [Fact]
    public void ResetAForgottenPasswordThenOnlyTheNewOneLogsIn()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        app.Expect(App.Unmasked);
        // Forgotten-password path: phone, code, the new password twice, then the success panel's
        // confirm.
        app.Run($"click {App.Login}/MissPasswordBt");
        app.Run($"type {Password}/TelephoneInput 13800000001");
        app.Run($"click {Password}/FindCodeBt");
        app.Run($"type {Password}/CodeInput {app.SmsCode(server, "13800000001")}");
        app.Run($"click {Password}/LastBt");
        app.WaitFor(AgainPassword + "/ConfirmBt");
        app.Run($"type {AgainPassword}/NewPasswordInput newpw1");
        app.Run($"type {AgainPassword}/ConfirmPasswordInput newpw1");
        app.Run($"click {AgainPassword}/ConfirmBt");
        app.WaitFor(SuccsePassword + "/SuccsePasswordGO/ConfirmBt");
        app.Run($"click {SuccsePassword}/SuccsePasswordGO/ConfirmBt");
        // The old password now fails and only the new one logs in.
        app.LogIn("doctor01", "abc123");
        app.ConfirmTip("您的密码输入有误，请查证后再次尝试登录！");
        app.LogIn("doctor01", "newpw1");
        Assert.Contains(Frame + "/UpImg/UpTx \"用户管理\"", app.WaitFor(PatientTab));
    }

    [Fact]
    public void ResetPasswordChecksThePhoneCodeAndConfirmationAndGoesBackFromSuccess()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        app.Expect(App.Unmasked);
        app.Run($"click {App.Login}/MissPasswordBt");
        // Ten digits: refused before any code is sent.
        app.Run($"type {Password}/TelephoneInput 1380000000");
        app.Run($"click {Password}/FindCodeBt");
        app.ConfirmTip("请输入正确的手机号码");
        app.Run($"type {Password}/TelephoneInput 13800000001");
        app.Run($"click {Password}/FindCodeBt");
        string code = app.SmsCode(server, "13800000001");
        // A code other than the one sent must give the wrong-code tip; the right code then moves
        // on to the new-password panel.
        app.Run($"type {Password}/CodeInput {Other(code)}");
        app.Run($"click {Password}/LastBt");
        app.ConfirmTip("验证码错误");
        app.Run($"type {Password}/CodeInput {code}");
        app.Run($"click {Password}/LastBt");
        app.WaitFor(AgainPassword + "/ConfirmBt");
        app.Run($"type {AgainPassword}/NewPasswordInput newpw1");
        // A mismatched confirmation is refused and the panel stays, so only the confirmation is
        // retyped below.
        app.Run($"type {AgainPassword}/ConfirmPasswordInput newpw2");
        app.Run($"click {AgainPassword}/ConfirmBt");
        app.ConfirmTip("确认密码与新密码不一致");

        // Back from the success panel opens the new-password panel again, for the same account.
        app.Run($"type {AgainPassword}/ConfirmPasswordInput newpw1");
        app.Run($"click {AgainPassword}/ConfirmBt");
        app.WaitFor(SuccsePassword + "/TitleImg/BackBt");
        app.Run($"click {SuccsePassword}/TitleImg/BackBt");
        app.WaitFor(AgainPassword + "/ConfirmBt");
        app.Run($"type {AgainPassword}/NewPasswordInput newpw3");
        app.Run($"type {AgainPassword}/ConfirmPasswordInput newpw3");
        app.Run($"click {AgainPassword}/ConfirmBt");
        app.WaitFor(SuccsePassword + "/TitleImg/BackBt");
        // The later reset replaces newpw1 for the same account, so the store must hold newpw3.
        Assert.Equal("newpw3", server.Host.Store.FindStaffByPhone("13800000001").Password);
    }

    [Fact]
    public void ADroppedLinkReconnectsAndLogsInAgain()
    {
        using var server = new TestServer();
        using var app = new App(server.Host);
        app.LogIn("doctor01", "abc123");
        app.WaitFor(PatientTab);
        // Restarting the host drops the app's link, and the assert below confirms no session is
        // left for id 1.
        server.Host.Stop();
        server.Host.Start();
        Assert.Empty(server.Host.SessionsOf(1));
        // The next request finds the link down: the app connects again and sends the stored login.
        app.Run($"click {PatientTab}/WhiteBgImg/RefreshBtn");
        // The refresh click must bring a new session for id 1 within the limit of 15 given to
        // Until, and the tab title must still be shown, so the app did not fall back to the login
        // panel.
        Assert.True(TestServer.Until(() => server.Host.SessionsOf(1).Any(), 15));
        Assert.Contains(Frame + "/UpImg/UpTx \"用户管理\"", app.Show());
    }
}
