/*
 * Controls hosted by the main form: a log list that keeps Log records beside its items, a results
 * grid bound to a Lead list, and a WebView2 wrapper. The wrapper creates the browser core on first
 * use and can answer filtered requests with 403.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Obsalin
{
    public class LogView : ListBox
    {
        public List<Log> Datas = new List<Log>();
        public bool IsDebug;

        public void AddData(string tool, string message, string category, bool addToDebug)
        {
            var log = new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message };
            Datas.Add(log);
            Items.Add(log);
            // Log entries reach the console only when both the caller asks for it and debug is on.
            if (addToDebug && IsDebug) App.Debug(message, category);
        }

        public void Translate()
        {
            Items.Clear();
            Items.AddRange(Datas.ToArray());
        }
    }

    public class ResultView : DataGridView
    {
        public List<Lead> Datas = new List<Lead>();

        public void Translate()
        {
            // A List raises no change events, so the grid is unbound and rebound to show added or
            // cleared leads.
            DataSource = null;
            DataSource = Datas;
        }
    }

    public class BrowserView : UserControl
    {
        readonly WebView2 Web = new WebView2 { Dock = DockStyle.Fill };

        public string SessionId { get; } = Guid.NewGuid().ToString();

        public BrowserView() => Controls.Add(Web);

        /// <summary>
        /// Awaited before every browser call, so no operation runs before the core exists.
        /// </summary>
        async Task<CoreWebView2> Core()
        {
            await Web.EnsureCoreWebView2Async();
            return Web.CoreWebView2;
        }

        public async void Navigate(string url) => (await Core()).Navigate(url);

        public async void ClearCache() => await (await Core()).Profile.ClearBrowsingDataAsync();

        public async void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            var core = await Core();
            foreach (var url in urls)
                if (url.Trim() != "") core.AddWebResourceRequestedFilter(url.Trim(), context);
            // Removing the handler first keeps a single handler when filters are added more than
            // once.
            core.WebResourceRequested -= Block;
            core.WebResourceRequested += Block;
        }

        /// <summary>
        /// Every request that matches a filter gets a 403 with no body.
        /// </summary>
        void Block(object sender, CoreWebView2WebResourceRequestedEventArgs e)
            => e.Response = Web.CoreWebView2.Environment.CreateWebResourceResponse(null, 403, "Blocked", "");

        public Task InvokeAsync(Func<Task> action) => (Task)Invoke(action);

        /// <summary>
        /// Scrolls by one window height and gives true only if the position moved, so false means
        /// the bottom was reached.
        /// </summary>
        public async Task<bool> ScrollWindowAsync(string sessionId)
            => await (await Core()).ExecuteScriptAsync("(() => { const y = scrollY; scrollBy(0, innerHeight); return scrollY > y; })()") == "true";
    }
}
