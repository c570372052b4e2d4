/*
 * Collects leads in two phases over one persisted AppSession. The start button pages through the
 * category's list pages, gathering unique user ids into Session.Targets until the limit is reached
 * or a page comes back empty. GetDetail then fetches each unread target from the users API,
 * formats and filters its phone, and appends a Lead to the results grid. Checks of
 * Session.IsProcessing after the awaits are how a stop takes effect. The session, with its results
 * and logs, is written to data/ZalbeTix.session and can be merged into a named list file,
 * data/<name>.json.
 */
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using MiniExcelLibs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmZalbeTix
    {
        const string ToolName = "ZalbeTix";
        internal static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        static readonly string SessionFile = Path.Combine(DataDir, ToolName + ".session");
        /// <summary>
        /// One client is shared by the list and detail requests.
        /// </summary>
        static readonly HttpClient Http = new HttpClient();
        static readonly Random Rnd = new Random();
        /// <summary>
        /// Used only when no session file exists yet; a saved session replaces it whole in the
        /// constructor.
        /// </summary>
        internal AppSession Session = new AppSession(ToolName, ToolName, new AppSettings());
        /// <summary>
        /// Seconds left in the current Wait; TimerWaiting lowers it by one each second and Wait
        /// ends when it reaches zero.
        /// </summary>
        int WaitLeft;

        public FrmZalbeTix()
        {
            InitializeComponent();
            Directory.CreateDirectory(DataDir);
            if (File.Exists(SessionFile)) Session = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile));
            // A session saved mid-run still has IsProcessing true, so it is cleared here;
            // otherwise the form would open as if running.
            Session.IsProcessing = false;
            Category.Text = Session.Category;
            LimitResults.Value = Session.TargetLimit;
            IsDebug.Checked = Log.IsDebug = Session.IsDebug;
            IsLoadImages.Checked = Session.IsLoadImage;
            Result.Datas = Session.Results;
            Log.Datas = Session.Logs;
            // "com" marks a finished list phase with details still to fetch, so Continue can
            // resume it even after a restart.
            BtnContinue.Visible = Session.LastProcess == "com";
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            RefreshLists();
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private async void BtnProses_Click(object sender, EventArgs e)
        {
            // A second click during a run goes to SetRunningState and starts nothing new.
            if (Session.IsProcessing) { SetRunningState(); return; }
            Session.Category = Category.Text;
            Session.TargetLimit = (int)LimitResults.Value;
            Log.IsDebug = Session.IsDebug = IsDebug.Checked;
            Session.IsLoadImage = IsLoadImages.Checked;
            Session.IsProcessing = true;
            // A fresh run discards the previous targets, seen ids and results; ListIds is what
            // keeps one user from being added twice.
            Session.LastProcess = "";
            Session.JmlIgnored = 0;
            Session.Targets.Clear();
            Session.ListIds.Clear();
            Result.Datas.Clear();
            Result.Translate();
            Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnOtherOptions.Enabled = BtnActions.Enabled = false;
            BtnContinue.Visible = BtnExportToExcel.Visible = false;
            BtnProses.Text = FormText.Current.Stop;
            // The session is saved every 10 seconds, and merged into the chosen list every 60
            // seconds.
            timerSaveSetting.Enabled = timerSaveToDb.Enabled = true;
            ApplyFilterUrls();
            // The "*" filter in the Image context sends every image request to the blocking
            // handler.
            if (!Session.IsLoadImage) Browser.InitFilterUrl(new[] { "*" }, CoreWebView2WebResourceContext.Image);
            try
            {
                for (Session.Page = 1; ; Session.Page++)
                {
                    var url = App.SiteUrl + GetCategoryId(Session.Category) + "?page=" + Session.Page;
                    AddLog("Page " + url);
                    Browser.Navigate(url);
                    ScrollAndNextPage();
                    // The browser only shows the page; the ids come from a separate HTTP fetch of
                    // the same URL, parsed for elements carrying data-user-id.
                    var ads = new HtmlParser().ParseDocument(await Http.GetStringAsync(url)).QuerySelectorAll("[data-user-id]");
                    if (!Session.IsProcessing) return;
                    foreach (var ad in ads)
                    {
                        var id = ad.GetAttribute("data-user-id");
                        if (Session.Targets.Count < Session.TargetLimit && !Session.ListIds.Contains(id))
                        {
                            Session.ListIds.Add(id);
                            Session.Targets.Add(new LeadTarget { Id = id, Url = ad.GetAttribute("href") });
                        }
                    }
                    if (ads.Length == 0 || Session.Targets.Count >= Session.TargetLimit) break;
                    await Wait(Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
                    await Wait(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                    if (!Session.IsProcessing) return;
                }
            }
            catch (Exception ex) { AddLog(ex.Message, "Error"); SetRunningState(); return; }
            // Stored in the session so Continue can take up the detail phase later.
            Session.LastProcess = "com";
            UpdateControlStates();
        }

        private async void GetDetail()
        {
            Progres.Maximum = Session.Targets.Count;
            // Targets already read count as done, so a resumed run's bar starts part way.
            Progres.Value = Session.Targets.Count(t => t.IsRead);
            // ToList copies the unread targets, so changes to Session.Targets during the awaits do
            // not break the enumeration.
            foreach (var target in Session.Targets.Where(t => !t.IsRead).ToList())
            {
                try
                {
                    var user = JsonConvert.DeserializeObject<ZalbeTixUser>(await Http.GetStringAsync(App.SiteUrl + "api/users/" + target.Id)).data;
                    if (!Session.IsProcessing) return;
                    var phone = FormatPhone(user.phone);
                    // && binds before ||. A target is skipped when it has no phone and only phones
                    // are wanted, or when it has a phone that does not start with
                    // FilterPhoneInitial. Example: filter "+55 (2#)" skips "+55 (11) 91111-2222".
                    if (Session.Cfg.IsSaveOnlyHasPhone && phone == "" || phone != "" && !HasPhoneInitial(phone))
                    {
                        Session.JmlIgnored++;
                        AddLog(user.name + " ignored");
                    }
                    else
                    {
                        Result.Datas.Add(new Lead { Id = target.Id, Name = user.name, Phone = phone, City = user.showroom_address?.City });
                        Result.Translate();
                        AddLog($"{user.name} {phone}");
                    }
                }
                catch (Exception ex) { AddLog(target.Id + ": " + ex.Message, "Error"); }
                target.IsRead = true;
                NudgeProgress();
                await Wait(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                if (!Session.IsProcessing) return;
            }
            // The detail phase is finished, so Continue is no longer offered.
            Session.LastProcess = "";
            SetRunningState();
        }

        // Digits fill PhoneFormat's # places; the rest follow.
        string FormatPhone(string phone)
        {
            // Null gives "". Literal characters are copied only while digits remain, and leftover
            // digits are appended. Example: 5511911112222 with "+## (##) #####-####" gives "+55
            // (11) 91111-2222"; 123 with "(##) #####-####" gives "(12) 3".
            var digits = new Queue<char>((phone ?? "").Where(char.IsDigit));
            var text = "";
            foreach (var c in Session.Cfg.PhoneFormat)
                if (digits.Count > 0) text += c == '#' ? digits.Dequeue() : c;
            return text + string.Concat(digits);
        }

        // # in FilterPhoneInitial stands for any digit.
        bool HasPhoneInitial(string phone)
            => Regex.IsMatch(phone, "^" + Regex.Escape(Session.Cfg.FilterPhoneInitial ?? "").Replace("\\#", "\\d"));

        async Task Wait(int min, int max)
        {
            // The upper bound of Next is exclusive, so max is included: min 1 and max 3 give 1, 2
            // or 3. A max below min gives min, and 0/0 gives 0, so the loop below ends at once.
            WaitLeft = Rnd.Next(min, Math.Max(min, max) + 1);
            ShowWaiting(WaitLeft);
            Waiting.Visible = true;
            TimerWaiting.Start();
            while (WaitLeft > 0 && Session.IsProcessing) await Task.Delay(100);
            HideWaitingIndicator();
        }

        // Unless onlySession, first merges the results into the chosen list by id.
        private void SaveSession(bool onlySession)
        {
            // Hands the current results and logs to Session.SetData before the session is
            // serialized.
            Session.SetData(Result.Datas, Log.Datas);
            if (!onlySession && SaveToList.Text != "")
            {
                var file = ListFile(SaveToList.Text);
                var list = File.Exists(file) ? JsonConvert.DeserializeObject<List<Lead>>(File.ReadAllText(file)) : new List<Lead>();
                // Counts are for this save only. Example: list a holds Ana and Bruno, and the
                // results are Ana, Bruno, Carla and Eva; this gives 2 updated, 2 inserted and 4 in
                // the file.
                Session.JmlInsert = Session.JmlUpdate = 0;
                foreach (var lead in Result.Datas)
                {
                    var i = list.FindIndex(l => l.Id == lead.Id);
                    if (i < 0) { list.Add(lead); Session.JmlInsert++; }
                    else { list[i] = lead; Session.JmlUpdate++; }
                }
                File.WriteAllText(file, JsonConvert.SerializeObject(list));
                AddLog($"{SaveToList.Text}: {Session.JmlInsert} inserted, {Session.JmlUpdate} updated");
            }
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session));
        }

        /// <summary>
        /// Example: list "a" is data/a.json; the .session file never matches the "*.json" listing.
        /// </summary>
        static string ListFile(string name) => Path.Combine(DataDir, name + ".json");

        private void RefreshLists()
        {
            // Clearing the items can lose the typed name, so it is saved here and put back
            // afterwards.
            var name = SaveToList.Text;
            SaveToList.Items.Clear();
            SaveToList.Items.AddRange(Directory.GetFiles(DataDir, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray());
            SaveToList.Text = name;
        }

        private void BtnAddList_Click(object sender, EventArgs e)
        {
            // Only a missing file is created, as an empty JSON array, so an existing list keeps
            // its leads.
            if (SaveToList.Text != "" && !File.Exists(ListFile(SaveToList.Text))) File.WriteAllText(ListFile(SaveToList.Text), "[]");
            RefreshLists();
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = ToolName + ".xlsx" })
                if (dialog.ShowDialog(this) == DialogResult.OK) ExportToExcel(dialog.FileName);
        }

        internal void ExportToExcel(string file)
        {
            // Each Lead property becomes a column, and an existing file is replaced.
            MiniExcel.SaveAs(file, Result.Datas, overwriteFile: true);
            AddLog("Exported to " + file);
        }
    }
}
