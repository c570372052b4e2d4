using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Obsalin
{
    /// <summary>The log lines of a tool; with IsDebug on they also go to App.Debug.</summary>
    public class LogView : ListBox
    {
        public List<Log> Datas = new List<Log>();
        public bool IsDebug;

        public void AddData(string tool, string message, string category, bool addToDebug)
        {
            var log = new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message };
            Datas.Add(log);
            Items.Add(log);
            if (addToDebug && IsDebug) App.Debug(message, category);
        }

        public void Translate()
        {
            Items.Clear();
            Items.AddRange(Datas.ToArray());
        }
    }

    /// <summary>The collected leads.</summary>
    public class ResultView : DataGridView
    {
        public List<Lead> Datas = new List<Lead>();

        public ResultView() => ReadOnly = true;

        public void Translate()
        {
            DataSource = null;
            DataSource = Datas;
        }
    }

    /// <summary>The browser that shows the site's pages.</summary>
    public class BrowserView : UserControl
    {
        readonly WebView2 Web = new WebView2 { Dock = DockStyle.Fill };

        public CoreWebView2Session CoreWebView2Session { get; }

        public BrowserView()
        {
            Controls.Add(Web);
            CoreWebView2Session = new CoreWebView2Session(Core);
        }

        async Task<CoreWebView2> Core()
        {
            await Web.EnsureCoreWebView2Async();
            return Web.CoreWebView2;
        }

        public async void Navigate(string url) => (await Core()).Navigate(url);

        public async void ClearCache() => await (await Core()).Profile.ClearBrowsingDataAsync();

        /// <summary>Blocks every request of the given context whose address matches one of the urls.</summary>
        public async void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            var core = await Core();
            foreach (var url in urls)
                if (url.Trim() != "") core.AddWebResourceRequestedFilter(url.Trim(), context);
            core.WebResourceRequested -= Block;
            core.WebResourceRequested += Block;
        }

        void Block(object sender, CoreWebView2WebResourceRequestedEventArgs e)
            => e.Response = Web.CoreWebView2.Environment.CreateWebResourceResponse(null, 403, "Blocked", "");

        public Task InvokeAsync(Func<Task> action) => (Task)Invoke(action);
    }

    public class CoreWebView2Session
    {
        readonly Func<Task<CoreWebView2>> Core;

        public string SessionId { get; } = Guid.NewGuid().ToString();

        public CoreWebView2Session(Func<Task<CoreWebView2>> core) => Core = core;

        /// <summary>Scrolls the page down one screen; true while it still moved.</summary>
        public async Task<bool> JsES2022ScrollWindowAsync(string sessionId)
            => await (await Core()).ExecuteScriptAsync("(() => { const y = scrollY; scrollBy(0, innerHeight); return scrollY > y; })()") == "true";
    }
}
