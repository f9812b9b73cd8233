// Stand-in for Microsoft.Web.WebView2 (WinForms control and Core; the served package is a Windows-only
// browser): pages are loaded with HttpClient, cookies kept in a CookieContainer, the page parsed with
// AngleSharp and shown as its address and text. It runs no scripts and presents itself as a mobile browser.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Dom;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : TextBox
    {
        public WebView2() { Multiline = true; ReadOnly = true; ScrollBars = ScrollBars.Vertical; }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get => CoreWebView2?.Source == null ? null : new Uri(CoreWebView2.Source);
            set => CoreWebView2.Navigate(value.AbsoluteUri);
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null) CoreWebView2 = new CoreWebView2(this);
            return Task.CompletedTask;
        }

        /// <summary>
        /// This stub always returns "null" and never runs the script; WebView2 runs it in the page
        /// and returns its JSON result.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string script) => Task.FromResult("null");

        protected override void Dispose(bool disposing)
        {
            CoreWebView2 = null;
            base.Dispose(disposing);
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All }

    public class CoreWebView2Environment
    {
        /// <summary>
        /// WebView2 gives the runtime's version number here; this stub gives a mobile user-agent
        /// string, which Navigate sends.
        /// </summary>
        public string BrowserVersionString => "Mozilla/5.0 (Linux; Android 13; Pixel 7) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Mobile Safari/537.36";

        /// <summary>
        /// This stub drops the body, reason phrase and headers and keeps only the status code.
        /// </summary>
        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content, int statusCode, string reasonPhrase, string headers)
            => new CoreWebView2WebResourceResponse { StatusCode = statusCode };
    }

    public class CoreWebView2WebResourceResponse
    {
        public int StatusCode { get; set; }
    }

    public class CoreWebView2WebResourceRequest
    {
        public string Uri { get; set; }
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceRequest Request { get; set; }
        public CoreWebView2WebResourceResponse Response { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; set; }
    }

    public class CoreWebView2Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
    }

    public class CoreWebView2CookieManager
    {
        internal CookieContainer Jar = new CookieContainer();

        public Task<List<CoreWebView2Cookie>> GetCookiesAsync(string uri) => Task.FromResult(Jar.GetCookies(new Uri(uri)).Cast<Cookie>()
            .Select(c => new CoreWebView2Cookie { Name = c.Name, Value = c.Value, Domain = c.Domain, Path = c.Path }).ToList());

        public CoreWebView2Cookie CreateCookie(string name, string value, string domain, string path)
            => new CoreWebView2Cookie { Name = name, Value = value, Domain = domain, Path = path };

        public void AddOrUpdateCookie(CoreWebView2Cookie cookie) => Jar.Add(new Cookie(cookie.Name, cookie.Value, cookie.Path, cookie.Domain));

        public void DeleteAllCookies() => Jar = new CookieContainer();
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 view;
        private readonly List<Regex> filters = new List<Regex>();

        internal IDocument Document;

        internal CoreWebView2(WinForms.WebView2 view)
        {
            this.view = view;
        }

        public CoreWebView2Environment Environment { get; } = new CoreWebView2Environment();
        public CoreWebView2CookieManager CookieManager { get; } = new CoreWebView2CookieManager();
        public string Source { get; private set; }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext context)
            => filters.Add(new Regex("^" + Regex.Escape(uri).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));

        public async void Navigate(string uri)
        {
            var ok = false;
            try
            {
                var request = new CoreWebView2WebResourceRequestedEventArgs { Request = new CoreWebView2WebResourceRequest { Uri = uri } };
                if (filters.Any(f => f.IsMatch(uri))) WebResourceRequested?.Invoke(this, request);
                if (request.Response == null)
                {
                    var http = new HttpClient(new HttpClientHandler { CookieContainer = CookieManager.Jar });
                    http.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", Environment.BrowserVersionString);
                    var html = await http.GetStringAsync(uri);
                    Document = await BrowsingContext.New().OpenAsync(r => r.Content(html).Address(uri));
                    Source = uri;
                    ok = true;
                }
            }
            catch (Exception)
            {
            }
            void Done()
            {
                if (ok) view.Text = Source + "\r\n\r\n" + Document.Body?.TextContent.Trim();
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = ok });
            }
            if (view.IsHandleCreated && view.InvokeRequired) view.BeginInvoke((Action)Done); else Done();
        }
    }
}
