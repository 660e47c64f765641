/*
 * Drives the running app through a patient's record screens from start to finish. Each test seeds
 * a TestServer store, logs in an App, then clicks, types and toggles by scene path, and checks the
 * tree text that Show or Expect returns. The private helpers run in a fixed order: Seed fills the
 * store before LoggedIn, OpenRecords waits for the list searches, and Tab, ShowChecks and
 * ConnectPrinter build on the opened screen. Print jobs are read back as JSON files the app writes
 * under its data folder. Report images are found by scanning the app's log for saved paths, so
 * each test counts only the images it caused.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Server;
using Xunit;
using static MyopiaControl.Tests.Jobs;

namespace MyopiaControl.Tests;

/// <summary>A patient's records, check details, trend charts, recharge history, printing and report images.</summary>
public class RecordTests
{
    /// <summary>
    /// Scene paths of the record screen's panels, matched as text against the shown tree, so every
    /// segment, including the (Clone) suffixes and indexes, must match exactly.
    /// </summary>
    private const string Tabs = "Canvas/RecordPanel(Clone)/toggleGroup";
    private const string Info = "Canvas/CheckRecordInfoPanel(Clone)";
    /// <summary>
    /// Detail fields sit inside a scroll view's content, so every detail field path is built from
    /// this prefix.
    /// </summary>
    private const string InfoFields = Info + "/ScrollView/Viewport/Content";
    private const string SelfInfo = "Canvas/CheckSelfRecordInfoPanel(Clone)";
    private const string Chart = "Canvas/CheckRecordChartPanel(Clone)/WhiteBgImg";
    private const string Recharges = "Canvas/RechargeRecordPanel(Clone)/grid";
    private const string RechargePager = "Canvas/RechargeRecordPanel(Clone)/PageSet(Clone)/Container/Item";
    private const string PrinterPanel = "Canvas/PrinterConnectPanel(Clone)";
    /// <summary>
    /// The exact tip text shown after each report save; every save step passes it to ConfirmTip, so
    /// any change to the app's wording breaks all save tests.
    /// </summary>
    private const string Saved = "报告保存成功，请去SQ相册中查看！！";

    /// <summary>Where ReportViewScreenshot saves off Android: Application.dataPath + "\..\ReportScreenshot/", the app's folder being the test's.</summary>
    private static readonly string ReportFolder = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + "\\..\\ReportScreenshot/";

    /// <summary>Patient 张三 with the sample records (Store.SeedRecords) filed the given number of times.</summary>
    private static Patient Seed(TestServer server, int records = 1)
    {
        // The qualified call is needed because this class's own Seed hides the statically imported
        // Jobs.Seed. An unqualified call with a string argument would not compile. The patient
        // comes from one space-separated line.
        var p = Jobs.Seed(server, "doctor01 13900000001 张三");
        // With records: 0 the loop never runs and the patient has no records. With 2, the sample
        // set is filed twice and every list doubles, which the paging test relies on.
        for (int i = 0; i < records; i++)
            server.Host.Store.SeedRecords(p.Peopleid.ToString());
        return p;
    }

    /// <summary>
    /// The yyyy-MM-dd form is what the date pickers accept; Day(-30) is thirty days before today,
    /// worked out at run time so the seeded records stay in range.
    /// </summary>
    private static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    /// <summary>Visible rows under the path: each shows its time in tx_tm / TimeTx.</summary>
    private static int Listed(string shown, string under) =>
        Regex.Matches(shown, Regex.Escape(under) + "/[^\n]*/(tx_tm|TimeTx) \"").Count;

    /// <summary>
    /// Opens the patient's records on the training tab. The tab opens the list, and the reply to
    /// the patient's details (10121) opens it again, dates reset to today: both searches are
    /// answered before the screen is used.
    /// </summary>
    private static void OpenRecords(TestServer server, App app)
    {
        // Waits for the patient's row button first, so the click is only sent once the row is on
        // screen.
        app.Expect(Rows + "/TrainViewBt");
        app.Run($"click {Rows}/TrainViewBt");
        // Counts request lines in the server log instead of watching the screen. Both searches
        // must be answered first, or the second reply could redraw the list after a test's own
        // search and replace its results.
        Assert.True(TestServer.Until(() => server.Lines.Count(l => l.Contains("==> 20192")) >= 2));
        // The title showing the patient's name confirms that the details reply has arrived.
        app.Expect(Train + "/title/bg/tx_name \"张三\"");
    }

    /// <summary>Switches the record screen to the tab; its toggle group turns the old one off.</summary>
    private static void Tab(App app, string to) => app.Run($"toggle {Tabs}/{to} on");

    /// <summary>Opens the patient's records, then the check tab listing the last 30 days.</summary>
    private static string ShowChecks(TestServer server, App app)
    {
        OpenRecords(server, app);
        Tab(app, "CheckToggle");
        app.Expect(Checks + "/Top/SearchBt");
        // Opening resets the range to today, so the begin date is moved back thirty days to take
        // in the seeded checks before searching.
        app.Run($"type {Checks}/Top/Begin/DatePicker {Day(-30)}");
        app.Run($"click {Checks}/Top/SearchBt");
        // Returns the shown tree once at least one check row exists, so callers can assert on it
        // without another wait.
        return app.Expect(CheckRows + "/ContentCell(Clone)");
    }

    /// <summary>Types a well-formed MAC (lower case) into the open printer panel and connects.</summary>
    private static void ConnectPrinter(App app)
    {
        app.Expect(PrinterPanel + "/ConnectButton");
        // The lower-case pairs check that the app upper-cases them: the job later names the
        // printer as AB:12:CD:34:EF:56.
        string[] mac = { "ab", "12", "cd", "34", "ef", "56" };
        // The fields are named 1_InputField to 6_InputField, one per byte pair, hence i + 1
        // against the zero-based array.
        for (int i = 0; i < 6; i++)
            app.Run($"type {PrinterPanel}/{i + 1}_InputField {mac[i]}");
        app.Run($"click {PrinterPanel}/ConnectButton");
    }

    /// <summary>The n-th job the printer stand-in received: printer, type and content.</summary>
    private static JsonElement Job(App app, int n)
    {
        // Each print is written as job-n.json in the order the app sends it; the first is job-1,
        // so n also counts the prints so far.
        string path = Path.Combine(app.Folder, "data", "Printer", $"job-{n}.json");
        // Polls until the file appears, because printing finishes after the click returns; a
        // missing file fails with the job number.
        Assert.True(TestServer.Until(() => File.Exists(path)), $"no print job {n}");
        return JsonDocument.Parse(File.ReadAllText(path)).RootElement;
    }

    /// <summary>
    /// The report images this app saved, as its log names them ("截取报告单: PATH"); other test
    /// runs may save into the same folder.
    /// </summary>
    private static string[] Reports(App app)
    {
        string log = Path.Combine(app.Folder, "data", "Logs", "MyopiaControl_log.log");
        // No log yet means no images were saved, so an empty array is returned instead of an
        // error.
        if (!File.Exists(log))
            return new string[0];
        // Opened with ReadWrite and Delete sharing because the running app still holds the log
        // open for writing, and a read that allowed only readers would be refused.
        using var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
        // The lazy .*? stops at the first .png, so each log message yields one path; every save
        // this app logged is included, not only the latest.
        return Regex.Matches(reader.ReadToEnd(), "截取报告单: (.*?\\.png)").Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>Waits for the app to have saved this many report images, each a PNG where the code puts them.</summary>
    private static void ExpectReports(App app, int count)
    {
        // First waits for at least count, then demands exactly count, so an extra save also fails
        // the test.
        Assert.True(TestServer.Until(() => Reports(app).Length >= count), $"fewer than {count} report images");
        var files = Reports(app);
        Assert.Equal(count, files.Length);
        foreach (var file in files)
        {
            // Every path must start with ReportFolder, which checks where the app put each image.
            Assert.StartsWith(ReportFolder, file);
            // The first four bytes must begin the PNG signature: 0x89, then the letters P, N and
            // G.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
        }
    }

    /// <summary>
    /// Deletes only the images this app's log names, leaving other runs' files in the shared folder
    /// alone.
    /// </summary>
    private static void DeleteReports(App app)
    {
        foreach (var file in Reports(app))
            File.Delete(file);
    }

    [Fact]
    public void RecordsOpenOnTheTrainingTabAndSwitchTabs()
    {
        using var server = new TestServer();
        Seed(server);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        var shown = app.Show();
        // The training toggle is on straight after opening.
        Assert.Contains(Tabs + "/TrainToggle [Toggle on]", shown);
        Assert.Contains(Train + "/title/bg/tx_title \"示例眼科医院训练记录\"", shown);
        // The details reply was sent; it is the one that reopens the list.
        Assert.Contains(server.Lines, l => l.Contains("<== 10121"));

        Tab(app, "CheckToggle");
        // Expect returns the tree once the check tab's type dropdown shows with its first option
        // chosen; the training panel must then be gone.
        shown = app.Expect(Checks + "/Top/Type/Dropdown [Dropdown 0: *检查记录 | 自检记录]");
        Assert.DoesNotContain(Train, shown);
        Tab(app, "RechargeToggle");
        // No recharges are seeded, so the empty marker shows on the recharge tab.
        shown = app.Expect("Canvas/RechargeRecordPanel(Clone)/NoFind");
        Assert.DoesNotContain(Checks, shown);

        // Back closes the record screen together with whichever tab panel it had opened.
        app.Run("click Canvas/RecordPanel(Clone)/TitleImg/BackBt");
        shown = app.Show();
        Assert.DoesNotContain("RecordPanel", shown);
        Assert.DoesNotContain("RechargeRecordPanel", shown);
    }

    [Fact]
    public void TrainingRecordsAreSearchedByDatesAndKindAPageAtATime()
    {
        using var server = new TestServer();
        // Two sample sets give ten training rows in the five-day range: six on page one and four
        // on page two.
        Seed(server, records: 2);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);

        app.Run($"type {Train}/Top/Begin/DatePicker {Day(-5)}");
        app.Run($"click {Train}/Top/SearchBt");
        // A second page button appears only when the results exceed one page.
        var shown = app.Expect(Train + "/PageSet(Clone)/Container/Item/TwoBt \"2\" [Button]");
        Assert.Equal(6, Listed(shown, TrainRows));
        Assert.Contains(TrainRows + "/TrianRecordPanelCeil(Clone)[0]/tx_kind \"立体视训练\"", shown);
        Assert.Contains(TrainRows + "/TrianRecordPanelCeil(Clone)[0]/tx_stere \"100\"\"", shown);
        app.Run($"click {Train}/PageSet(Clone)/Container/Item/TwoBt");
        // Waiting for the first plain row to be hidden marks page two as drawn; the four rows
        // there are adjust rows.
        shown = app.Expect(TrainRows + "/TrianRecordPanelCeil(Clone)[0] (hidden)");
        Assert.Equal(4, Listed(shown, TrainRows));
        Assert.Contains(TrainRows + "/TrianRecordPanelAdjustCeil(Clone)[0]/tx_param_p \"L:-1.50D R:-2.0D\"", shown);

        // Kind option 3 narrows the results to two rows, which fit one page, so the second page
        // button hides.
        app.Run($"select {Train}/Top/TrianKindDropdown 3");
        app.Run($"click {Train}/Top/SearchBt");
        shown = app.Expect(TrainRows + "/TrianRecordPanelAdjustCeil(Clone)[0] (hidden)");
        Assert.Equal(2, Listed(shown, TrainRows));
        Assert.Contains(TrainRows + "/TrianRecordPanelCeil(Clone)[1]/tx_fucou \"+12Δ\"", shown);
        Assert.Contains(Train + "/PageSet(Clone)/Container/Item/TwoBt (hidden)", shown);

        app.Run($"select {Train}/Top/TrianKindDropdown 1");
        // Kind 1, with the end date moved to three days ago, leaves two rows, the first being an
        // adjust row for the left eye.
        app.Run($"type {Train}/Top/End/DatePicker {Day(-3)}");
        app.Run($"click {Train}/Top/SearchBt");
        shown = app.Expect(TrainRows + "/TrianRecordPanelCeil(Clone)[0] (hidden)");
        Assert.Equal(2, Listed(shown, TrainRows));
        Assert.Contains(TrainRows + "/TrianRecordPanelAdjustCeil(Clone)[0]/tx_eye \"左眼\"", shown);
    }

    [Fact]
    public void CheckRecordsShowTheirDetailsWithHistoryAndManualEntriesTheirs()
    {
        using var server = new TestServer();
        var p = Seed(server);
        // A later check of the right eye at another optotype (0.5).
        p.Exam_rightSightParam = 3;
        // This extra record gives the right eye a second optotype, which later appears as a second
        // choice in its chart dropdown.
        server.Host.Store.AddCheckRecord(p.Peopleid, new CheckRecord { Adjust_check = 1, Exam_leftperiod = 999, Exam_rightperiod = 4, Exam_eyesperiod = 999, Levelpos = "999" });
        server.Host.Store.AddManualEntry(p.Peopleid, new ManualEntry { Hirschbeng = 1, Hirschbengarg = "-1.25;;;;", Worth4 = 1, Worth4arg = "4;;;;;;" });
        using var app = LoggedIn(server, discoverable: true);

        var shown = ShowChecks(server, app);
        // The sample checks plus the added one make four rows in the thirty-day range.
        Assert.Equal(4, Listed(shown, CheckRows));
        Assert.Contains(CheckRows + "/ContentCell(Clone)[1]/RongHeTx \"8/18\"", shown);
        Assert.Contains(CheckRows + "/ContentCell(Clone)[1]/EyePosTx \"BI(-) 3Δ\"", shown);
        // Row [1] is opened, whose details show converted values, for example the sight shown as
        // 0.6 with 20/30 beside it.
        app.Run($"click {CheckRows}/ContentCell(Clone)[1]/ViewBt");
        shown = app.Expect(InfoFields + "/info/tx_Stere \"100\"\"");
        Assert.Contains(InfoFields + "/info/tx_RSightParam \"0.6(20/30)\"", shown);
        Assert.Contains(InfoFields + "/info/tx_Lperiod \"11cpm\"", shown);
        Assert.Contains(InfoFields + "/info/tx_LpassTime \"2.1/2.4\"", shown);
        Assert.Contains(InfoFields + "/info/tx_Fucou \"-/+18Δ/-\"", shown);

        // Turning the chart toggle on asks for the history; Expect waits for the left-eye series
        // in the chart text.
        app.Run($"toggle {Info}/IsInsertChartToggle on");
        shown = app.Expect("; 左眼: 6,8,11]");
        Assert.Contains("; 集合: 10,14,18; 散开: -4,-6,-8]", shown);
        Assert.Contains("; 立体视: 400,200,100]", shown);
        Assert.Contains(InfoFields + "/AdjustPanl/YanBieDropdown [Dropdown 0: *左眼 | 右眼 | 双眼]", shown);
        // Choosing the right eye redraws with its points and fills the optotype dropdown with the
        // values found for that eye.
        app.Run($"select {InfoFields}/AdjustPanl/YanBieDropdown 1");
        shown = app.Expect("; 右眼: 5,7,9]");
        Assert.Contains(InfoFields + "/AdjustPanl/ShiBiaoDropdown [Dropdown 0: *0.6(20/30) | 0.5(20/40)]", shown);
        // The second optotype shows only the points from records taken at it.
        app.Run($"select {InfoFields}/AdjustPanl/ShiBiaoDropdown 1");
        app.Expect("; 右眼: 4,4]");

        app.Run($"click {Info}/TitleImg/BackBt");
        // Type option 1 switches to manual entries, which use a different row cell and hide the
        // check rows.
        app.Run($"select {Checks}/Top/Type/Dropdown 1");
        app.Run($"click {Checks}/Top/SearchBt");
        shown = app.Expect(CheckRows + "/ContentSelfCell(Clone)/LuRuTimeTx");
        Assert.Contains(CheckRows + "/ContentCell(Clone)[0] (hidden)", shown);
        app.Run($"click {CheckRows}/ContentSelfCell(Clone)/ViewBt");
        // Manual values show the first part of their semicolon-separated argument: "-1.25;;;;"
        // shows as -1.25, and "4;;;;;;" as 4.
        shown = app.Expect(SelfInfo + "/ScrollView/Viewport/Content/info/tx_JMYGF_DSC \"-1.25\"");
        Assert.Contains(SelfInfo + "/ScrollView/Viewport/Content/info/tx_WORTH_33CM \"4\"", shown);
        Assert.Contains(SelfInfo + "/ScrollView/Viewport/Content/info/tx_birthday \"2015年06月01日\"", shown);
        // The creation time is today's date in a year, month and day format, so it is built at run
        // time.
        Assert.Contains($"{SelfInfo}/tx_creatTime \"{DateTime.Today:yyyy年MM月dd日}\"", shown);
    }

    [Fact]
    public void TrendChartsShowTheServersPointsPerTab()
    {
        using var server = new TestServer();
        Seed(server);
        using var app = LoggedIn(server, discoverable: true);
        ShowChecks(server, app);
        // The chart page opens on the left eye, at the only optotype seeded.
        app.Run($"click {Checks}/Top/ShowChartBt");
        var shown = app.Expect("; 左眼: 6,8,11]");
        Assert.Contains(Chart + "/YanBieDropdown [Dropdown 0: *左眼 | 右眼 | 双眼]", shown);
        Assert.Contains(Chart + "/ShiBiaoDropdown [Dropdown 0: *0.8]", shown);
        // Option 2 is both eyes, which has its own series.
        app.Run($"select {Chart}/YanBieDropdown 2");
        app.Expect("; 双眼: 8,10,12]");

        // Each other tab hides the eye and optotype filters it does not use.
        app.Run($"toggle {Chart}/toggleGroup/RongheToggle on");
        shown = app.Expect("; 集合: 10,14,18; 散开: -4,-6,-8]");
        Assert.Contains(Chart + "/AdjustPanl (hidden)", shown);
        Assert.Contains(Chart + "/YanBieDropdown (hidden)", shown);
        app.Run($"toggle {Chart}/toggleGroup/3DEyeToggle on");
        shown = app.Expect("; 立体视: 400,200,100]");
        Assert.Contains(Chart + "/RonghePanl (hidden)", shown);
        Assert.Contains(Chart + "/NoFind (hidden)", shown);
    }

    [Fact]
    public void RechargeHistoryListsNewestFirstAndRefreshesAfterAddingSessions()
    {
        using var server = new TestServer();
        var p = Seed(server, records: 0);
        // One recharge of five sessions is the only history row; a single clone shows without an
        // index in its path.
        server.Host.Store.Recharge(p.Peopleid, 5);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        Tab(app, "RechargeToggle");
        var shown = app.Expect(Recharges + "/ContentCell(Clone)/chargeNumTx \"5\"");
        Assert.Contains("Canvas/RechargeRecordPanel(Clone)/NoFind (hidden)", shown);

        // Adding three sessions goes through the row's recharge dialog; after the success tip the
        // history reloads with the newest first.
        app.Run($"click {Rows}/RechargeRMBBt");
        app.Run($"type {RechargeNum}/AddNumInput 3");
        app.Run($"click {RechargeNum}/ConfrimBt");
        app.ConfirmTip("添加训练次数成功！");
        shown = app.Expect(Recharges + "/ContentCell(Clone)[0]/chargeNumTx \"3\"");
        Assert.Contains(Recharges + "/ContentCell(Clone)[1]/chargeNumTx \"5\"", shown);
    }

    [Fact]
    public void RechargeHistoryReopensOnPageOne()
    {
        using var server = new TestServer();
        var p = Seed(server, records: 0);
        // Thirteen recharges of 1 to 13 sessions, newest last. Listed newest first, page one holds
        // 13 down to 8 and page two starts at 7, six per page.
        for (uint n = 1; n <= 13; n++)
            server.Host.Store.Recharge(p.Peopleid, n);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        Tab(app, "RechargeToggle");
        app.Expect(RechargePager + "/TwoBt \"2\" [Button]");
        app.Run($"click {RechargePager}/TwoBt");
        app.Expect(Recharges + "/ContentCell(Clone)[0]/chargeNumTx \"7\"");

        Tab(app, "CheckToggle");
        app.Expect(Checks + "/Top/SearchBt");
        // Leaving the tab and coming back reloads from page one, with the previous-page button
        // disabled.
        Tab(app, "RechargeToggle");
        var shown = app.Expect(Recharges + "/ContentCell(Clone)[0]/chargeNumTx \"13\"");
        Assert.Contains(RechargePager + "/FrontPageBt [Button disabled]", shown);
        app.Run($"click {RechargePager}/NextPageBt");
        app.Expect(Recharges + "/ContentCell(Clone)[0]/chargeNumTx \"7\"");
    }

    [Fact]
    public void AWellFormedMacConnectsThePrinterAndPrintsThePendingJob()
    {
        using var server = new TestServer();
        Seed(server);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        app.Run($"type {Train}/Top/Begin/DatePicker {Day(-5)}");
        // Printing before any printer is connected opens the MAC panel; the job is held and sent
        // once the connection is made.
        app.Run($"click {Train}/Top/PrintBt");
        ConnectPrinter(app);

        var job = Job(app, 1);
        // The job names the MAC in upper case joined by colons, and gives type 1 for a training
        // list.
        Assert.Equal("AB:12:CD:34:EF:56", job.GetProperty("printer").GetString());
        Assert.Equal(1, job.GetProperty("type").GetInt32());
        // Waits for the connecting tip to go; by then the panel must have closed.
        Assert.True(TestServer.Until(() => !app.Show().Contains("正在连接热敏打印机")));
        Assert.DoesNotContain(PrinterPanel, app.Show());

        // Connected now: the next job prints at once.
        app.Run($"click {Train}/Top/PrintBt");
        Assert.Equal(1, Job(app, 2).GetProperty("type").GetInt32());
        Assert.DoesNotContain(PrinterPanel, app.Show());
    }

    [Fact]
    public void PrintsCarryTheRecordsShown()
    {
        using var server = new TestServer();
        var p = Seed(server);
        // A manual entry with one value, which its print must carry as filed.
        server.Host.Store.AddManualEntry(p.Peopleid, new ManualEntry { Bcc = 1, Bccarg = "+0.50;" });
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        app.Run($"type {Train}/Top/Begin/DatePicker {Day(-5)}");
        app.Run($"click {Train}/Top/SearchBt");
        // Listed: the replies to the screen's own searches are in (a reply that comes after
        // the click is the one printed).
        app.Expect(TrainRows + "/TrianRecordPanelAdjustCeil(Clone)[1]/tx_tm");
        app.Run($"click {Train}/Top/PrintBt");
        ConnectPrinter(app);
        var train = Job(app, 1).GetProperty("content");
        Assert.Equal("张三", train.GetProperty("Name").GetString());
        Assert.Equal("示例眼科医院", train.GetProperty("HospitalName").GetString());
        var items = train.GetProperty("ItemList");
        // Five training rows come from one sample set in five days; the first has train type 41
        // and its accuracy as a percent string.
        Assert.Equal(5, items.GetArrayLength());
        Assert.Equal(41, items[0].GetProperty("traintype").GetInt32());
        Assert.Equal("95%", items[0].GetProperty("accuracy").GetString());

        Tab(app, "CheckToggle");
        app.Run($"type {Checks}/Top/Begin/DatePicker {Day(-30)}");
        app.Run($"click {Checks}/Top/SearchBt");
        app.Expect(CheckRows + "/ContentCell(Clone)[0]/ViewBt");
        app.Run($"click {CheckRows}/ContentCell(Clone)[0]/ViewBt");
        app.Expect(InfoFields + "/info/tx_Stere \"100\"\"");
        // The check details ask which way to print; the sure button takes the printer path used
        // above, giving job type 2.
        app.Run($"click {Info}/PrintBt");
        app.Run($"click {App.Tip}/group/SureButton");
        var check = Job(app, 2);
        Assert.Equal(2, check.GetProperty("type").GetInt32());
        Assert.Equal("示例眼科医院检查结果记录表", check.GetProperty("content").GetProperty("title").GetString());
        Assert.Equal("+18Δ", check.GetProperty("content").GetProperty("exam_rh_fucou").GetString());

        // A4 goes through PDFPrinter only on Android: here the page is saved and nothing printed.
        app.Run($"click {Info}/PrintBt");
        app.Expect(App.Tip + "/group/CancelButton/Text \"A4打印\"");
        app.Run($"click {App.Tip}/group/CancelButton");
        ExpectReports(app, 1);
        // Deleted at once so the saved page doesn't stay in the shared folder.
        DeleteReports(app);

        app.Run($"click {Info}/TitleImg/BackBt");
        app.Run($"select {Checks}/Top/Type/Dropdown 1");
        app.Run($"click {Checks}/Top/SearchBt");
        app.Expect(CheckRows + "/ContentSelfCell(Clone)/ViewBt");
        app.Run($"click {CheckRows}/ContentSelfCell(Clone)/ViewBt");
        app.Expect(SelfInfo + "/ScrollView/Viewport/Content/info/tx_BBC \"+0.50;\"");
        // Manual entry details print straight away with type 3, without the format choice.
        app.Run($"click {SelfInfo}/PrintBt");
        var self = Job(app, 3);
        Assert.Equal(3, self.GetProperty("type").GetInt32());
        Assert.Equal("示例眼科医院检查结果记录表", self.GetProperty("content").GetProperty("title").GetString());
        Assert.Equal("+0.50;", self.GetProperty("content").GetProperty("bccarg").GetString());
    }

    [Fact]
    public void ReportImagesAreSavedWithTheSavedTip()
    {
        using var server = new TestServer();
        var p = Seed(server);
        // An empty manual entry is enough to list one row whose details can be saved.
        server.Host.Store.AddManualEntry(p.Peopleid, new ManualEntry());
        // Decimal sizes past the 20/x table's four: "0.6" and "1.0".
        server.Host.Store.AddTrainRecord(p.Peopleid, new TrainRecord { Traintype = 11, Sumtime = 600, POriPicSize = 8, NOriPicSize = 8, Picsize = 12, NPicSize = 12 });
        using var app = LoggedIn(server, discoverable: true);
        // The finally block deletes the images even when an assertion fails.
        try
        {
            OpenRecords(server, app);
            app.Run($"type {Train}/Top/Begin/DatePicker {Day(-5)}");
            app.Run($"click {Train}/Top/SaveBt");
            app.ConfirmTip(Saved);
            // One image for the training list.
            ExpectReports(app, 1);

            Tab(app, "CheckToggle");
            app.Run($"type {Checks}/Top/Begin/DatePicker {Day(-30)}");
            app.Run($"click {Checks}/Top/SearchBt");
            app.Expect(CheckRows + "/ContentCell(Clone)[0]/ViewBt");
            app.Run($"click {CheckRows}/ContentCell(Clone)[0]/ViewBt");
            // The details are in (the toggle asks for the history with them).
            app.Expect(InfoFields + "/info/tx_Stere \"100\"\"");
            app.Run($"toggle {Info}/IsInsertChartToggle on");
            app.Expect("; 立体视: 400,200,100]");
            app.Run($"click {Info}/SaveBt");
            // The results page, then the history charts' page.
            app.ConfirmTip(Saved);
            // Two pages from the detail save bring the count to three.
            ExpectReports(app, 3);

            app.Run($"click {Info}/TitleImg/BackBt");
            app.Run($"click {Checks}/Top/ShowChartBt");
            app.Expect("; 左眼: 6,8,11]");
            app.Run($"click {Chart}/SaveBt");
            app.ConfirmTip(Saved);
            app.Run("click Canvas/CheckRecordChartPanel(Clone)/TitleImg/BackBt");

            app.Run($"select {Checks}/Top/Type/Dropdown 1");
            app.Run($"click {Checks}/Top/SearchBt");
            app.Expect(CheckRows + "/ContentSelfCell(Clone)/ViewBt");
            app.Run($"click {CheckRows}/ContentSelfCell(Clone)/ViewBt");
            app.Expect(SelfInfo + "/ScrollView/Viewport/Content/info/tx_name \"张三\"");
            app.Run($"click {SelfInfo}/SaveBt");
            app.ConfirmTip(Saved);
            // The chart page and the manual entry details add one image each, reaching five.
            ExpectReports(app, 5);
        }
        finally
        {
            DeleteReports(app);
        }
    }

    [Fact]
    public void PrintingOrSavingWithNothingListedOnlyTips()
    {
        using var server = new TestServer();
        Seed(server, records: 0);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        // The newline right after NoFind means the line carries no hidden flag, so the empty
        // marker is visible.
        app.Expect(Train + "/NoFind\n");
        app.Run($"click {Train}/Top/PrintBt");
        app.ConfirmTip("没有训练数据，请搜索出训练数据再试！！");
        app.Run($"click {Train}/Top/SaveBt");
        app.ConfirmTip("没有训练数据，请搜索出训练数据再试！！");
        // Neither button opened the printer panel or saved an image.
        Assert.DoesNotContain(PrinterPanel, app.Show());
        Assert.Empty(Reports(app));
    }

    [Fact]
    public void AFailedPrinterConnectionKeepsThePanelAndTheTypedMacForNextTime()
    {
        using var server = new TestServer();
        Seed(server);
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        app.Run($"type {Train}/Top/Begin/DatePicker {Day(-5)}");
        app.Run($"click {Train}/Top/PrintBt");
        app.Expect(PrinterPanel + "/ConnectButton");
        // Typing A: leaves the field empty, so input containing a colon is refused whole.
        app.Run($"type {PrinterPanel}/1_InputField A:");
        Assert.Contains(PrinterPanel + "/1_InputField [InputField \"\"]", app.Show());
        foreach (var (field, value) in new[] { (1, "AB"), (2, "12"), (3, "CD"), (4, "34"), (5, "EF") })
            app.Run($"type {PrinterPanel}/{field}_InputField {value}");
        // The sixth field stays empty for this connection attempt, which fails.
        app.Run($"click {PrinterPanel}/ConnectButton");

        Assert.True(TestServer.Until(() => !app.Show().Contains("正在连接热敏打印机")));
        Assert.Contains(PrinterPanel + "/ConnectButton", app.Show());
        // A failed connection writes no job, so the printer folder is never created.
        Assert.False(Directory.Exists(Path.Combine(app.Folder, "data", "Printer")));

        app.Run($"click {PrinterPanel}/BackBt");
        app.Run($"click {Train}/Top/PrintBt");
        // Reopening the panel shows the five typed pairs kept and the sixth still empty.
        var shown = app.Expect(PrinterPanel + "/5_InputField [InputField \"EF\"]");
        Assert.Contains(PrinterPanel + "/1_InputField [InputField \"AB\"]", shown);
        Assert.Contains(PrinterPanel + "/6_InputField [InputField \"\"]", shown);
    }

    /// <summary>The details logic dropped its reply handler by registering it again, so each opening added two more.</summary>
    [Fact]
    public void ManualEntryDetailsKeepOneReplyHandlerAcrossOpenings()
    {
        using var server = new TestServer();
        var p = Seed(server, records: 0);
        server.Host.Store.AddManualEntry(p.Peopleid, new ManualEntry { Worth4 = 1, Worth4arg = "4;;;;;;" });
        using var app = LoggedIn(server, discoverable: true);
        OpenRecords(server, app);
        Tab(app, "CheckToggle");
        app.Run($"select {Checks}/Top/Type/Dropdown 1");
        app.Run($"click {Checks}/Top/SearchBt");
        app.Expect(CheckRows + "/ContentSelfCell(Clone)/ViewBt");
        // Two openings are needed for an extra handler to show up; each pass waits for the field
        // to fill before going back.
        for (int i = 0; i < 2; i++)
        {
            app.Run($"click {CheckRows}/ContentSelfCell(Clone)/ViewBt");
            app.Expect(SelfInfo + "/ScrollView/Viewport/Content/info/tx_WORTH_33CM \"4\"");
            app.Run($"click {SelfInfo}/TitleImg/BackBt");
        }

        var bridge = app.Instance("InnerNetBridge");
        // Reflection reads the bridge's mMap field as a dictionary; the entry under 20421 must
        // report a Count of one after both openings.
        var map = (System.Collections.IDictionary)bridge.GetType().GetField("mMap").GetValue(bridge);
        Assert.Equal(1, (int)map[20421].GetType().GetProperty("Count").GetValue(map[20421]));
    }

    [Fact]
    public void ChartFiltersFollowTheEyeAndOptotypeThatComeBack()
    {
        using var server = new TestServer();
        var p = Seed(server, records: 0);
        // Only the right eye was checked, at optotype 0.6; the app first asks for left eye / 0.8.
        p.Exam_rightSightParam = 2;
        // The only period value is the right eye's 7, taken at the optotype set just above.
        server.Host.Store.AddCheckRecord(p.Peopleid, new CheckRecord { Adjust_check = 1, Exam_leftperiod = 999, Exam_rightperiod = 7, Exam_eyesperiod = 999, Levelpos = "999" });
        using var app = LoggedIn(server, discoverable: true);
        ShowChecks(server, app);
        app.Run($"click {CheckRows}/ContentCell(Clone)/ViewBt");
        app.Expect(InfoFields + "/info/tx_Rperiod \"7cpm\"");
        app.Run($"toggle {Info}/IsInsertChartToggle on");
        // The chart follows the eye and optotype in the history reply: each dropdown holds only
        // that one choice.
        var shown = app.Expect("; 右眼: 7,7]");
        Assert.Contains(InfoFields + "/AdjustPanl/YanBieDropdown [Dropdown 0: *右眼]", shown);
        Assert.Contains(InfoFields + "/AdjustPanl/ShiBiaoDropdown [Dropdown 0: *0.6(20/30)]", shown);

        app.Run($"click {Info}/TitleImg/BackBt");
        app.Run($"click {Checks}/Top/ShowChartBt");
        // The chart page shows the same choice, with the optotype listed without its 20/x suffix.
        shown = app.Expect("; 右眼: 7,7]");
        Assert.Contains(Chart + "/YanBieDropdown [Dropdown 0: *右眼]", shown);
        Assert.Contains(Chart + "/ShiBiaoDropdown [Dropdown 0: *0.6]", shown);
    }
}
