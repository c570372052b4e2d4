// Stand-in for Microsoft.Web.WebView2 (its runtime is Windows only): records address and filters, runs no script.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All, Image }

    public class CoreWebView2
    {
        public string Source;
        public List<string> Filters = new List<string>();
        public CoreWebView2Environment Environment = new CoreWebView2Environment();
        public CoreWebView2Profile Profile = new CoreWebView2Profile();
        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;

        public void Navigate(string uri) => Source = uri;
        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext context) => Filters.Add(context + " " + uri);
        /// <summary>
        /// Always returns "null" and runs no script, unlike WebView2, which returns the script's
        /// result as JSON; so ScrollWindowAsync is always false here.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string script) => Task.FromResult("null");
    }

    public class CoreWebView2Environment
    {
        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content, int status, string reason, string headers)
            => new CoreWebView2WebResourceResponse();
    }

    public class CoreWebView2Profile
    {
        public Task ClearBrowsingDataAsync() => Task.CompletedTask;
    }

    public class CoreWebView2WebResourceResponse { }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceResponse Response;
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : System.Windows.Forms.Control
    {
        public Core.CoreWebView2 CoreWebView2;

        public Task EnsureCoreWebView2Async()
        {
            CoreWebView2 = CoreWebView2 ?? new Core.CoreWebView2();
            return Task.CompletedTask;
        }
    }
}
