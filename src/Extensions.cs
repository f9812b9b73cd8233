/*
 * Gathers small helpers: emptiness tests that accept null, case-blind comparison, string splitting
 * and removal, lenient JSON parsing, and DevTools element lookup over a WebView2. Most lookups
 * wait synchronously on the DevTools calls through .Result and hand back plain arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebView2.DevTools.Dom;
using WebView = Microsoft.Web.WebView2.WinForms.WebView2;

namespace Obsalin
{
    public static class Extensions
    {
        /// <summary>
        /// Null counts as empty; Any stops at the first element.
        /// </summary>
        public static bool IsListNullOrEmpty<T>(this IEnumerable<T> list) => list == null || !list.Any();

        public static bool AnyData<T>(this IEnumerable<T> list) => !list.IsListNullOrEmpty();

        public static bool EqualsIgnoreCase(this string text, string other) => string.Equals(text, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Removes each string of olds in turn; for example, "a-b_c" with {"-", "_"} gives "abc".
        /// </summary>
        public static string ReplaceByEmpty(this string text, string[] olds) => olds.Aggregate(text, (s, old) => s.Replace(old, ""));

        /// <summary>
        /// Splits on the whole separator string, not on its single characters.
        /// </summary>
        public static string[] Split(this string text, string separator, StringSplitOptions options) => text.Split(new[] { separator }, options);

        /// <summary>The text read as JSON, or null when it is not JSON.</summary>
        public static JToken ToJson(this string text)
        {
            try
            {
                return JToken.Parse(text);
            }
            catch (JsonException)
            {
                // Malformed text gives null instead of an exception.
                return null;
            }
        }

        public static Task WaitDocument(this WebView view) => view.EnsureCoreWebView2Async();

        public static Task<WebView2DevToolsContext> GetDocument(this WebView view) => view.CoreWebView2.CreateDevToolsContextAsync();

        /// <summary>
        /// Creates a new DevTools context on each call, then queries it.
        /// </summary>
        public static HtmlElement[] MySelect(this WebView view, string selector) => view.GetDocument().Result.MySelect(selector);

        public static HtmlElement[] MySelect(this WebView2DevToolsContext document, string selector) => document.QuerySelectorAllAsync(selector).Result;

        public static HtmlElement[] MySelect(this HtmlElement element, string selector) => element.QuerySelectorAllAsync(selector).Result;

        public static HtmlElement GetA(this HtmlElement element) => element.MySelect("a").FirstOrDefault();

        public static void ScrollIntoView(this HtmlElement element, FrmSyviTia.Options options) => element.ScrollIntoViewIfNeededAsync();

        /// <summary>The first element that the XPath (or CSS) selector finds, or null when none or on any error.</summary>
        public static async Task<HtmlElement> FindElementSafe(this WebView2DevToolsContext context, string selector, bool isXPath)
        {
            try
            {
                // XPath waits for a match through WaitForXPathAsync; CSS takes the first current
                // match at once.
                return isXPath ? await context.WaitForXPathAsync(selector) : context.MySelect(selector).FirstOrDefault();
            }
            catch (Exception)
            {
                // Any exception, including one from the wait, becomes null.
                return null;
            }
        }
    }
}
