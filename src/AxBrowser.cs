/*
 * Wraps a WebView2 control and the DevTools driver over it. InitBrowser must run first: it creates
 * the core, hooks a handler that answers each filtered request with an empty 403 and reports its
 * address through ResponseFiltered, then opens the configured opening page. BrowserReady fires
 * once, on the first successful navigation. InitDriver needs that core; it creates Driver, which
 * NavigateAndWaitAsync then uses.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using WebView = Microsoft.Web.WebView2.WinForms.WebView2;

namespace Obsalin
{
    /// <summary>
    /// The tool's browser: the WebView2 control, its start, the request filters and the DevTools driver.
    /// </summary>
    public class AxBrowser
    {
        /// <summary>
        /// Set on the first successful navigation, so later loads don't raise BrowserReady again.
        /// </summary>
        private bool ready;

        public AxBrowser(ObsalinBrowserConfig cfg)
        {
            Cfg = cfg;
        }

        public ObsalinBrowserConfig Cfg { get; }
        public WebView WebView { get; } = new WebView { Dock = DockStyle.Fill };
        public WebView2DevToolsContext Driver { get; private set; }

        public event Action BrowserInitiated;
        public event Action BrowserReady;
        public event Action DriverInitiated;
        public event EventHandler<ObsalinEventArgs> ResponseFiltered;

        /// <summary>Starts the browser and opens the opening page; BrowserReady follows its first load.</summary>
        public async Task InitBrowser()
        {
            await WebView.EnsureCoreWebView2Async();
            var core = WebView.CoreWebView2;
            core.WebResourceRequested += (s, e) =>
            {
                // WebView2 raises this only for requests matching an added filter, so those
                // requests never reach the network.
                e.Response = core.Environment.CreateWebResourceResponse(null, 403, "Blocked", "");
                ResponseFiltered?.Invoke(this, new ObsalinEventArgs { Url = e.Request.Uri });
            };
            core.NavigationCompleted += (s, e) =>
            {
                if (!e.IsSuccess || ready) return;
                ready = true;
                BrowserReady?.Invoke();
            };
            BrowserInitiated?.Invoke();
            core.Navigate(Cfg.OpeningUrl);
        }

        /// <summary>Starts the driver, then opens the url when one is given.</summary>
        public async Task InitDriver(string url)
        {
            Driver = await WebView.CoreWebView2.CreateDevToolsContextAsync();
            if (!string.IsNullOrEmpty(url)) await NavigateAndWaitAsync(url, 30000);
            DriverInitiated?.Invoke();
        }

        public Task NavigateAndWaitAsync(string url, int timeout)
        {
            // Finishes at whichever comes first, the navigation or the timeout in milliseconds; a
            // timeout neither cancels the navigation nor throws.
            return Task.WhenAny(Driver.NavigateToAndDynamicRedirectionHandlingAsync(url), Task.Delay(timeout));
        }

        public void DisposeBrowser()
        {
            Driver = null;
            // Disposal is posted to the control's thread; a control without a handle is left
            // undisposed.
            if (WebView.IsHandleCreated) WebView.BeginInvoke(new Action(WebView.Dispose));
        }
    }
}
