/*
 * Drives the real main form against the local Site stub on port 8731, one test at a time. A
 * background STA thread runs Program.Main once for each signal. Each test wipes the data folder,
 * waits for the new form and zeroes every interval. All form access is marshalled through Invoke,
 * and Until polls a condition for up to 10 seconds before asserting it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MiniExcelLibs;
using Newtonsoft.Json;
using Obsalin;
using Obsalin.Shared;
using Obsalin.Stubs;
using Sunny.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as Program.Main does.
public class Tests : IDisposable
{
    FrmZalbeTix F;

    /// <summary>
    /// Each Set lets the thread start one Program.Main, which blocks until that form closes.
    /// </summary>
    static readonly AutoResetEvent Start = new AutoResetEvent(false);

    static Tests()
    {
        // users.json sits in the base directory, one level above data.
        new Site(8731, Path.Combine(FrmZalbeTix.DataDir, "../users.json"));
        var thread = new Thread(() => { while (Start.WaitOne()) Program.Main(); }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public Tests()
    {
        App.SiteUrl = "http://127.0.0.1:8731/";
        // Deleting data removes the session and list files, so every form opens with default
        // state.
        if (Directory.Exists(FrmZalbeTix.DataDir)) Directory.Delete(FrmZalbeTix.DataDir, true);
        Open();
    }

    public void Dispose() => UI(F.Close);

    void Open()
    {
        Start.Set();
        // Polls up to 200 times at 50 ms, about 10 seconds, for the visible form.
        for (var i = 0; i < 200 && (F = Application.OpenForms.OfType<FrmZalbeTix>().FirstOrDefault(f => f.Visible)) == null; i++) Thread.Sleep(50);
        var c = F.Session.Cfg;
        // Zero intervals make every Wait finish at once.
        c.IntervalListMin = c.IntervalListMax = c.IntervalNextPageMin = c.IntervalNextPageMax = c.IntervalDetailMin = c.IntervalDetailMax = 0;
    }

    /// <summary>
    /// Invoke runs the action on the form's thread and blocks until it returns.
    /// </summary>
    void UI(Action action) => F.Invoke(action);

    void Until(Func<bool> done)
    {
        for (var i = 0; i < 200 && !(bool)F.Invoke(done); i++) Thread.Sleep(50);
        Assert.True((bool)F.Invoke(done));
    }

    void Run(int limit)
    {
        UI(() => { F.LimitResults.Value = limit; F.BtnProses.PerformClick(); });
        Until(() => !F.Session.IsProcessing);
    }

    string Names() => string.Join(",", F.Result.Datas.Select(l => l.Name));

    [Fact]
    public void StartShowsTextsAndLogs()
    {
        var t = FormText.Current;
        UI(() => F.AddLog("hello"));
        Assert.Equal(new[] { t.Category, t.Start, t.OtherOptions, t.ClearCache, t.Logs },
            new[] { F.LblCategory.Text, F.BtnProses.Text, F.BtnOtherOptions.Text, F.MnClearCache.Text, F.TabLogs.Text });
        Assert.EndsWith("hello", F.Log.Items[0].ToString());
    }

    [Fact]
    public void HashAndGetBetween()
    {
        Assert.Equal(0xE40C292Cu, Fnv1aHasher.ComputeStringHash("a"));
        Assert.Equal("55", StringHelper.GetBetween("+55 (11)", "+", " ("));
        Assert.Equal("", StringHelper.GetBetween("+55 (11)", "+", "]"));
    }

    [Fact]
    public void RunCollectsLeadsAndExportsThem()
    {
        Run(5);
        // Five targets give four leads, so one of the first five targets produces no lead.
        Assert.Equal(5, F.Session.Targets.Count);
        Assert.Equal("Ana,Bruno,Carla,Eva", Names());
        Assert.Equal("+55 (11) 91111-2222 Sao Paulo", F.Result.Datas[0].Phone + " " + F.Result.Datas[0].City);
        Assert.True(F.BtnExportToExcel.Visible);
        var file = Path.Combine(FrmZalbeTix.DataDir, "x.xlsx");
        UI(() => F.ExportToExcel(file));
        Assert.Equal("Ana,Bruno,Carla,Eva", string.Join(",", MiniExcel.Query<Lead>(file).Select(l => l.Name)));
    }

    [Fact]
    public void RunSkipsPhonesAndEndsAtEmptyPageAndUnknownUser()
    {
        F.Session.Cfg.IsSaveOnlyHasPhone = true;
        Run(20);
        // With three ads per page, eight targets against a limit of 20 mean the stub ran out of
        // users and an empty page ended the list.
        Assert.Equal(8, F.Session.Targets.Count);
        UI(() =>
        {
            // The stub answers 404 for id 99, so its detail request throws and is logged under
            // Error.
            F.Session.Targets.Add(new LeadTarget { Id = "99" });
            F.Session.LastProcess = "com";
            F.BtnContinue.Visible = true;
            F.BtnContinue.PerformClick();
        });
        Until(() => !F.Session.IsProcessing);
        Assert.Contains(F.Log.Datas, l => l.Category == "Error" && l.Message.StartsWith("99"));
        Assert.Equal("Ana,Bruno,Eva,Fabio,Hugo", Names());
        Assert.Equal(3, F.Session.JmlIgnored);
    }

    [Fact]
    public void StopThenContinueAfterRestart()
    {
        // A 30-second detail wait keeps the run inside Wait after the first lead, so the stop
        // click lands there.
        F.Session.Cfg.IntervalDetailMax = F.Session.Cfg.IntervalDetailMin = 30;
        UI(() => { F.LimitResults.Value = 5; F.BtnProses.PerformClick(); });
        Until(() => F.Result.Datas.Count == 1);
        UI(F.BtnProses.PerformClick);
        Assert.Equal("Start", F.BtnProses.Text);
        UI(F.Close);
        // The reopened form reads the session file, so Continue depends on the saved LastProcess.
        Open();
        Assert.True(F.BtnContinue.Visible);
        UI(F.BtnContinue.PerformClick);
        Until(() => !F.Session.IsProcessing);
        Assert.Equal("Ana,Bruno,Carla,Eva", Names());
    }

    [Fact]
    public void SaveToListInsertsThenUpdates()
    {
        UI(() => { F.SaveToList.Text = "a"; F.BtnAddList.PerformClick(); });
        Run(2);
        Assert.Equal(2, F.Session.JmlInsert);
        // The second run finds the two earlier leads again as updates and adds two more as
        // inserts.
        Run(5);
        Assert.Equal(new[] { 2, 2 }, new[] { F.Session.JmlInsert, F.Session.JmlUpdate });
        Assert.Equal(4, JsonConvert.DeserializeObject<Lead[]>(File.ReadAllText(Path.Combine(FrmZalbeTix.DataDir, "a.json"))).Length);
        File.WriteAllText(Path.Combine(FrmZalbeTix.DataDir, "b.json"), "[]");
        UI(F.BtnRefreshList.PerformClick);
        Assert.Equal(new[] { "a", "b" }, F.SaveToList.Items.Cast<string>());
    }

    void Options(Action<FrmZalbeTixSetting> edit)
    {
        // ShowDialog blocks inside the click, so the click is posted with BeginInvoke; the
        // dialog's own message loop still serves Invoke, and EndInvoke waits for the dialog to
        // close.
        var click = F.BeginInvoke(new Action(F.BtnOtherOptions.PerformClick));
        FrmZalbeTixSetting d = null;
        Until(() => (d = Application.OpenForms.OfType<FrmZalbeTixSetting>().FirstOrDefault(f => f.Visible)) != null);
        UI(() => edit(d));
        F.EndInvoke(click);
    }

    /// <summary>
    /// The settings controls are private instance fields, so reflection reads them by name.
    /// </summary>
    static T Get<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    [Fact]
    public void OptionsOkKeepsFields()
    {
        Options(d =>
        {
            Get<UITextBox>(d, "Username").Text = "bob";
            Get<UITextBox>(d, "Password").Text = "pw";
            Get<UITextBox>(d, "IntervalDetailMax").Text = "7";
            d.AcceptButton.PerformClick();
        });
        Assert.Equal(new[] { "bob", "7" }, new[] { F.Session.Cfg.Username, "" + F.Session.Cfg.IntervalDetailMax });
        // The stored password must differ from the typed text, while the reopened dialog shows it
        // as typed.
        Assert.NotEqual("pw", F.Session.Cfg.Password);
        Options(d =>
        {
            Assert.Equal("pw", Get<UITextBox>(d, "Password").Text);
            d.CancelButton.PerformClick();
        });
    }

    [Fact]
    public void OptionsPreviewResetAndCancel()
    {
        Options(d =>
        {
            var info = Get<UILabel>(d, "FilterPhoneInitialInfo");
            var before = info.Text;
            Get<UITextBox>(d, "FilterPhoneInitial").Text = "+55 (2#)";
            Assert.NotEqual(before, info.Text);
            Get<UITextBox>(d, "IntervalListMin").Text = "9";
            Get<UISymbolButton>(d, "BtnReset").PerformClick();
            // Reset restores the default of 1 before Cancel, and the session keeps the zero set by
            // Open.
            Assert.Equal("1", Get<UITextBox>(d, "IntervalListMin").Text);
            d.CancelButton.PerformClick();
        });
        Assert.Equal(0, F.Session.Cfg.IntervalListMin);
    }
}
