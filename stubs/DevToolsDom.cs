// Stand-in for WebView2.DevTools.Dom (not served): a context over the stand-in browser's current
// document. CSS lookups go through AngleSharp, XPath through System.Xml over the page written as XHTML;
// no match gives null. There is no script engine, so EvaluateFunctionAsync throws.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Xhtml;
using Microsoft.Web.WebView2.Core;

namespace WebView2.DevTools.Dom
{
    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 core)
            => Task.FromResult(new WebView2DevToolsContext(core));
    }

    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 core;

        internal WebView2DevToolsContext(CoreWebView2 core) { this.core = core; }

        private IDocument Document => core.Document ?? throw new InvalidOperationException("No document is loaded.");

        public Task EnablePage() => Task.CompletedTask;

        public async Task NavigateToAndDynamicRedirectionHandlingAsync(string url)
        {
            var done = new TaskCompletionSource<bool>();
            EventHandler<CoreWebView2NavigationCompletedEventArgs> completed = (s, e) => done.TrySetResult(e.IsSuccess);
            core.NavigationCompleted += completed;
            core.Navigate(url);
            await done.Task;
            core.NavigationCompleted -= completed;
        }

        public Task<HtmlElement[]> QuerySelectorAllAsync(string selector)
            => Task.FromResult(Document.QuerySelectorAll(selector).Select(e => new HtmlElement(e)).ToArray());

        public Task<HtmlElement> WaitForXPathAsync(string xpath)
        {
            var xml = new XmlDocument();
            xml.LoadXml(Document.DocumentElement.ToHtml(XhtmlMarkupFormatter.Instance).Replace(" xmlns=\"http://www.w3.org/1999/xhtml\"", ""));
            var node = xml.DocumentElement.SelectSingleNode(xpath);
            if (node == null) return Task.FromResult<HtmlElement>(null);
            var path = new Stack<int>();
            for (; node.ParentNode is XmlElement parent; node = parent)
                path.Push(parent.ChildNodes.OfType<XmlElement>().ToList().IndexOf((XmlElement)node));
            var element = Document.DocumentElement;
            while (path.Count > 0) element = element.Children[path.Pop()];
            return Task.FromResult(new HtmlElement(element));
        }

        public Task DisposeAsync() => Task.CompletedTask;
    }

    public class HtmlElement
    {
        private readonly IElement element;

        internal HtmlElement(IElement element) { this.element = element; }

        public string Href => (element as IHtmlAnchorElement)?.Href;

        public string GetAttribute(string name) => element.GetAttribute(name);

        public Task<HtmlElement[]> QuerySelectorAllAsync(string selector)
            => Task.FromResult(element.QuerySelectorAll(selector).Select(e => new HtmlElement(e)).ToArray());

        public Task ScrollIntoViewIfNeededAsync() => Task.CompletedTask;

        public Task<T> EvaluateFunctionAsync<T>(string script, params object[] args)
            => throw new NotSupportedException("The stand-in browser has no script engine.");
    }
}
